using System;
using System.Runtime.InteropServices;

namespace Elsalix.NorteVik
{
    #region Win32 (API & DLL) definitions

    /// <summary>
    /// Specifies IP address and mask
    /// typedef struct _IP_ADDR_STRING {
    ///   struct _IP_ADDR_STRING* Next;
    ///   IP_ADDRESS_STRING IpAddress;
    ///   IP_MASK_STRING IpMask;
    ///   DWORD Context;
    /// } IP_ADDR_STRING, *PIP_ADDR_STRING;
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADDR_STRING
    {
        /// <summary>
        /// Sequential layout in native field order. The marshaller maps fields by position, so they
        /// must not be reordered or inserted. Next points to the next entry in unmanaged memory and
        /// is IntPtr.Zero at the end of the list.
        /// </summary>
        public IntPtr Next;
        public IP_ADDRESS_STRING IpAddress;
        /// <summary>
        /// Named Mask here; marshalling matches by position, not by name.
        /// </summary>
        public IP_ADDRESS_STRING Mask;
        public Int32 Context;
    }


    /// <summary>
    /// Specifies an IP address string
    /// typedef struct {
    ///   char String[4 * 4];
    /// } IP_ADDRESS_STRING, *PIP_ADDRESS_STRING, IP_MASK_STRING, *PIP_MASK_STRING;
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADDRESS_STRING
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Address;
    }

    /// <summary>
    /// Holds the settings of an IP interface (MIB_IPINTERFACE_ROW).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPINTERFACE_ROW
    {
        public UInt32 Family;
        /// <summary>
        /// A UInt64 after a 32-bit field; sequential layout pads 4 bytes before it to keep 8-byte
        /// alignment.
        /// </summary>
        public UInt64 InterfaceLuid;
        public Int32 InterfaceIndex;
        public UInt32 MaxReassemblySize;
        public UInt64 InterfaceIdentifier; /* read-write */
        public UInt32 MinRouterAdvertisementInterval; /* read-write */
        public UInt32 MaxRouterAdvertisementInterval; /* read-write */
        public bool AdvertisingEnabled; /* read-write */
        public bool ForwardingEnabled; /* read-write */
        public bool WeakHostSend; /* read-write */
        public bool WeakHostReceive; /* read-write */
        public bool UseAutomaticMetric; /* read-write */
        public bool UseNeighborUnreachabilityDetection; /* read-write */
        public bool ManagedAddressConfigurationSupported;
        public bool OtherStatefulConfigurationSupported;
        public bool AdvertiseDefaultRoute; /* read-write */
        public UInt32 RouterDiscoveryBehavior; /* read-write */
        public UInt32 DadTransmits; /* read-write */
        public UInt32 BaseReachableTime; /* read-write */
        public UInt32 RetransmitTime; /* read-write */
        public UInt32 PathMtuDiscoveryTimeout; /* read-write */
        public UInt32 LinkLocalAddressBehavior; /* read-write */
        public UInt32 LinkLocalAddressTimeout; /* read-write */
        /// <summary>
        /// SizeConst 10 must equal IPHelperConstants.SCOPE_LEVEL_COUNT.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public UInt32[] ZoneIndices; /* read-write */
        public UInt32 SitePrefixLength; /* read-write */
        public Int32 Metric; /* read-write */
        public UInt32 NlMtu;
        public bool Connected;
        public bool SupportsWakeUpPatterns;
        public bool SupportsNeighborDiscovery;
        public bool SupportsRouterDiscovery;
        public UInt32 ReachableTime;
        /// <summary>
        /// Embedded by value, so its field order also fixes the layout of this row.
        /// </summary>
        public NL_INTERFACE_OFFLOAD_ROD TransmitOffload;
        public NL_INTERFACE_OFFLOAD_ROD ReceiveOffload;
        public bool DisableDefaultRoutes;
    }

    /// <summary>
    /// Describes the offload capabilities of an IP interface.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NL_INTERFACE_OFFLOAD_ROD
    {
        public bool NlChecksumSupported; // Nl layer - options only.
        public bool NlOptionsSupported;
        public bool TlDatagramChecksumSupported; // TCP/UDP layer - checksum.
        public bool TlStreamChecksumSupported;
        public bool TlStreamOptionsSupported; // None yet.
        public bool TlStreamFastPathCompatible; // None yet.
        public bool TlDatagramFastPathCompatible; // None yet.
        public bool TlLargeSendOffloadSupported; // NIC/driver capabilities.
        public bool TlGiantSendOffloadSupported;
    }

    /// <summary>
    /// IP route entry
    /// typedef struct _MIB_IPFORWARDROW {
    ///   DWORD             dwForwardDest;
    ///   DWORD             dwForwardMask;
    ///   DWORD             dwForwardPolicy;
    ///   DWORD             dwForwardNextHop;
    ///   DWORD             dwForwardIfIndex;
    ///   DWORD             dwForwardType;
    ///   DWORD             dwForwardProto;
    ///   DWORD             dwForwardAge;
    ///   DWORD             dwForwardNextHopAS;
    ///   DWORD             dwForwardMetric1;
    ///   DWORD             dwForwardMetric2;
    ///   DWORD             dwForwardMetric3;
    ///   DWORD             dwForwardMetric4;
    ///   DWORD             dwForwardMetric5;
    /// } MIB_IPFORWARDROW, *PMIB_IPFORWARDROW;
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPFORWARDROW
    {
        public UInt32 dwForwardDest;
        public UInt32 dwForwardMask;
        public UInt32 dwForwardPolicy;
        public UInt32 dwForwardNextHop;
        /// <summary>
        /// DWORD in native code. Int32 keeps the same 4 bytes and only reads them as signed, e.g.
        /// 0xFFFFFFFF reads as -1.
        /// </summary>
        public Int32 dwForwardIfIndex;
        public UInt32 dwForwardType;
        public UInt32 dwForwardProto;
        public UInt32 dwForwardAge;
        public UInt32 dwForwardNextHopAS;
        public Int32 dwForwardMetric1;
        public Int32 dwForwardMetric2;
        public Int32 dwForwardMetric3;
        public Int32 dwForwardMetric4;
        public Int32 dwForwardMetric5;
    }

    /// <summary>
    /// Stores information about a particular IPv4 address.
    /// typedef struct _MIB_IPADDRROW {
    ///   DWORD dwAddr;
    ///   DWORD dwIndex;
    ///   DWORD dwMask;
    ///   DWORD dwBCastAddr;
    ///   DWORD dwReasmSize;
    ///   unsigned short unused1;
    ///   unsigned short unused2;
    /// } MIB_IPADDRROW, *PMIB_IPADDRROW;
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPADDRROW
    {
        /// <summary>
        /// Five 4-byte fields and two 2-byte fields: 5 × 4 + 2 × 2 = 24 bytes per row.
        /// </summary>
        public UInt32 dwAddr;
        public UInt32 dwIndex;
        public UInt32 dwMask;
        public UInt32 dwBCastAddr;
        public UInt32 dwReasmSize;
        public UInt16 unused1;
        public UInt16 wType;
    }

    /// <summary>
    /// Specifies structure of IPV4 address table
    /// typedef struct _MIB_IPADDRTABLE {
    ///   DWORD dwNumEntries;   
    ///   MIB_IPADDRROW table[];
    /// } MIB_IPADDRTABLE, *PMIB_IPADDRTABLE;
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPADDRTABLE
    {
        /// <summary>
        /// dwNumEntries gives how many rows follow in the native table.
        /// </summary>
        public UInt32 dwNumEntries;
        public MIB_IPADDRROW[] table;
    }

    /// <summary>
    /// Constants used with the IP Helper API
    /// </summary>
    public static class IPHelperConstants
    {
        /// <summary>
        /// In decimal: 0x37 = 55, 0x6F = 111, 0x1392 = 5010, 0x04DD = 1245.
        /// </summary>
        public const Int32 ERROR_DEV_NOT_EXIST = 0x37;
        /// <summary>
        /// Returned when the supplied buffer is too small. The call is then repeated with the size
        /// it reported.
        /// </summary>
        public const Int32 ERROR_BUFFER_OVERFLOW = 0x6F;
        public const Int32 ERROR_OBJECT_ALREADY_EXISTS = 0x1392;
        public const Int32 ERROR_DUP_DOMAINNAME = 0x04DD;
        /// <summary>
        /// IP_ADAPTER_INFO embeds these with 4 extra characters: 256 + 4 = 260 for the name and 128
        /// + 4 = 132 for the description.
        /// </summary>
        public const Int32 MAX_ADAPTER_NAME_LENGTH = 256;
        public const Int32 MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        /// <summary>
        /// Buffer size for a physical address; AddressLength says how many of these bytes are used,
        /// e.g. 6 of 8 for Ethernet.
        /// </summary>
        public const Int32 MAX_ADAPTER_ADDRESS_LENGTH = 8;
        public const Int32 MIB_IF_TYPE_ETHERNET = 6;
        public const Int32 MIB_IF_TYPE_TOKENRING = 9;
        public const Int32 MIB_IF_TYPE_FDDI = 15;
        public const Int32 MIB_IF_TYPE_PPP = 23;
        public const Int32 MIB_IF_TYPE_LOOPBACK = 24;
        public const Int32 MIB_IF_TYPE_SLIP = 28;
        public const Int32 MAX_INTERFACE_NAME_LEN = 256;
        public const Int32 MAXLEN_PHYSADDR = 8;
        public const Int32 MAXLEN_IFDESCR = 256;
        public const Int32 MIB_IPROUTE_TYPE_INDIRECT = 0x00000004;
        public const Int32 MIB_IPPROTO_NETMGMT = 0x00000003;
        public const Int32 ERROR_GEN_FAILURE = 31;
        public const Int32 ERROR_BAD_NET_NAME = 67;

        /// <summary>
        /// Matches the ZoneIndices array length in MIB_IPINTERFACE_ROW.
        /// </summary>
        public const Int32 SCOPE_LEVEL_COUNT = 10;

        /// <summary>
        /// The system cannot find the file specified.
        /// </summary>
        public const Int32 ERROR_SYSTEM_CANNOT_FIND_THE_FILE_SPECIFIED = 2;

        /// <summary>
        /// The data area passed to a system call is too small.
        /// </summary>
        public const Int32 ERROR_INSUFFICIENT_BUFFER = 122;
    }

    /// <summary>
    /// Encapsulated information about a network adaptor
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphelp/ip_adapter_info_str.asp
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADAPTER_INFO
    {
        //! Pointer to next adapter in list
        public IntPtr Next;
        //! Combination index
        public Int32 ComboIndex;
        //! Adapter name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IPHelperConstants.MAX_ADAPTER_NAME_LENGTH + 4)]
        public string AdapterName;
        //! Adapter description
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IPHelperConstants.MAX_ADAPTER_DESCRIPTION_LENGTH + 4)]
        public string AdapterDescription;
        //! Length of physical address
        public UInt32 AddressLength;
        //! Physical address
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = IPHelperConstants.MAX_ADAPTER_ADDRESS_LENGTH)]
        public byte[] Address;
        //! Index
        public Int32 Index;
        //! Adapter type
        public UInt32 Type;
        //! DHCP enabled
        public UInt32 DhcpEnabled;
        //! "Current IP Address" = necessary for dialup adapters
        public IntPtr CurrentIpAddress;
        //! IP Address
        public IP_ADDR_STRING IpAddressList;
        //! Gateway address
        public IP_ADDR_STRING GatewayList;
        //! DHCP server address
        public IP_ADDR_STRING DhcpServer;
        //! Have Wins
        public bool HaveWins;
        //! Primary Wins server address
        public IP_ADDR_STRING PrimaryWinsServer;
        //! Secondary Wins server address
        public IP_ADDR_STRING SecondaryWinsServer;
        //! Lease obtained time (seconds since 1-Jan-1970)
        public Int32 LeaseObtained;
        //! Lease expires time (seconds since 1-Jan-1970)
        public Int32 LeaseExpires;
    }

    #endregion
}
