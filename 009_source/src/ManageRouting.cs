/*
 * Reads and changes the IPv4 routing table through the Windows IP Helper API. getGateway and
 * deleteRoute both fetch the whole forward table in two calls. The first GetIpForwardTable call,
 * with a null buffer, only reports the size needed; the second fills a buffer of that size, which
 * is then parsed as a row count followed by packed MIB_IPFORWARDROW rows. createRoute builds one
 * row from scratch, choosing its metrics by the OS version from Utilities.GetOS, and GetBestRoute
 * asks the OS which interface it would use for a destination. Addresses are passed as UInt32
 * values whose bytes in memory are the address bytes in network order, as BitConverter.ToUInt32
 * over IPAddress.GetAddressBytes produces.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Elsalix.NorteVik
{
    public class ManageRouting
    {
        #region Native Functions

        /// <summary>
        /// OS routing table
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetIpForwardTable(IntPtr pIpForwardTable,
           [MarshalAs(UnmanagedType.U4)] ref int pdwSize, bool bOrder);


        /// <summary>
        /// Adds the route described by a filled-in row; createRoute is its only caller here.
        /// </summary>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern int CreateIpForwardEntry(ref MIB_IPFORWARDROW pRoute);

        /// <summary>
        /// Removes an existing route, so it needs the row's fields as the OS reported them.
        /// </summary>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern int DeleteIpForwardEntry(ref MIB_IPFORWARDROW pRoute);

        /// <summary>
        /// Reads an interface's settings; createRoute uses it for the interface metric on non-XP
        /// systems.
        /// </summary>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern int GetIpInterfaceEntry(ref MIB_IPINTERFACE_ROW Row);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern int GetBestRoute(UInt32 destAddr, UInt32 sourceAddr, ref MIB_IPFORWARDROW pRoute);
        
        #endregion


        /// <summary>
        /// Returns either the IPv4 address of the adapter whose gateway matches the next hop of a
        /// route on InterfaceIndex, or that next hop itself when no adapter lists it as a gateway.
        /// It returns 0 when any step fails, and its bytes are in network order.
        /// </summary>
        public static UInt32 getGateway(int InterfaceIndex)
        {
            NorteVikrary.log(false, "ManageRouting.getGateway: Interface Index = {0}", new String[] { InterfaceIndex.ToString() });
            UInt32 retVal = 0;
            int bytesNeeded = 0;

            //First, get the # of bytes needed
            int result = GetIpForwardTable(IntPtr.Zero, ref bytesNeeded, false);

            // Only 0 and 122 lead on to reading the table; any other result skips the case and
            // reaches the error log after the switch.
            switch (result)//Check result
            {
                case 0:    // NO_ERROR 
                // 122 is the normal answer to the first call, because a zero-sized buffer can't
                // hold the table and bytesNeeded comes back holding the size required.
                case 122:  // ERROR_INSUFFICIENT_BUFFER    
                    IntPtr buffer = IntPtr.Zero;
                    try
                    {
                        // From here on, every exit path frees this buffer with FreeCoTaskMem,
                        // matching the allocator.
                        buffer = Marshal.AllocCoTaskMem(bytesNeeded); //Allocate the needed memory
                    }
                    catch (OutOfMemoryException e)
                    {
                        NorteVikrary.log(false, "ManageRoutinggetGateway: error allocating memory: {0}", new String[] { e.Message });
                        return retVal;
                    }
                    //Retrieve the table
                    result = GetIpForwardTable(buffer, ref bytesNeeded, false);
                    if (result != 0) //We have an error
                    {
                        NorteVikrary.log(false, "ManageRouting.getGateway: error, GetIpForwardTable (2nd call) returned = {0}", new String[] { result.ToString() });
                        Marshal.FreeCoTaskMem(buffer);
                        return 0;
                    }

                    //Get the number of entries in the table
                    int entries;
                    try
                    {
                        // The table begins with a 32-bit row count, and the rows follow
                        // immediately after it.
                        entries = Marshal.ReadInt32(buffer);
                    }
                    catch (AccessViolationException e)
                    {
                        NorteVikrary.log(false, "ManageRouting.getGateway: error reading buffer: {0}", new String[] { e.Message });
                        Marshal.FreeCoTaskMem(buffer);
                        return retVal;
                    }

                    IntPtr rows;
                    //Create a buffer in which to store the rows
                    try
                    {
                        // Marshal.SizeOf(0) is the size of an Int32, 4 bytes, so rows points just
                        // past the count; for a buffer at 0x1000, row i starts at 0x1004 + i *
                        // sizeof(MIB_IPFORWARDROW).
                        rows = new IntPtr(buffer.ToInt64() + Marshal.SizeOf(0));
                    }
                    catch (OverflowException e)
                    {
                        NorteVikrary.log(false, "ManageRouting.getGateway: overflow reading buffer: {0}", new String[] { e.Message });
                        Marshal.FreeCoTaskMem(buffer);
                        return retVal;
                    }

                    //Create the table
                    MIB_IPFORWARDROW[] table = new MIB_IPFORWARDROW[entries];
                    for (int i = 0; i < entries; i++)
                    {//For each entry
                        try
                        {
                            // Copying each row into a managed array lets the unmanaged buffer be
                            // freed before the slower interface lookup below.
                            table[i] = (MIB_IPFORWARDROW)Marshal.PtrToStructure(new IntPtr(rows.ToInt64() + (i  * Marshal.SizeOf(typeof(MIB_IPFORWARDROW)))), typeof(MIB_IPFORWARDROW));
                        }
                        catch (Exception e)
                        {
                            NorteVikrary.log(false, "ManageRouting.getGateway: error creating table entry: {0}", new String[] { e.Message });
                            Marshal.FreeCoTaskMem(buffer);
                            return retVal;
                        }
                    }

                    //Find our gateway
                    for (int i = 0; i < entries; i++)
                    {
                        try
                        {
                            String gateway = table[i].dwForwardNextHop.ToString("X8");
                            // There is no break, so when several routes use this interface, the
                            // next hop of the last one in table order is kept.
                            if (table[i].dwForwardIfIndex == InterfaceIndex)
                            {
                                retVal = table[i].dwForwardNextHop;
                            }
                        }
                        catch (Exception e)
                        {
                            NorteVikrary.log(false, "ManageRouting.getGateway: dwForwardNextHop error: {0}", new String[] { e.Message });
                            Marshal.FreeCoTaskMem(buffer);
                            return 0;
                        }
                    }

                    // The table was already copied, so nothing after this point reads the buffer.
                    Marshal.FreeCoTaskMem(buffer);

                    //Get the network interfaces
                    NetworkInterface[] interfaces;
                    try
                    {
                        interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    }
                    catch (NetworkInformationException e)
                    {
                        NorteVikrary.log(false, "ManageRouting.getGateway: error getting NetworkInterfaces: {0}", new String[] { e.Message });
                        return 0;
                    }

                    //Find the interface using this gateway and take its IPv4 address
                    foreach (NetworkInterface adapter in interfaces)
                    {
                        bool found = false;
                        GatewayIPAddressInformationCollection gateways;
                        try
                        {
                            gateways = adapter.GetIPProperties().GatewayAddresses;
                        }
                        catch (Exception e)
                        {
                            NorteVikrary.log(false, "ManageRouting.getGateway: error getting IPAddressInformationCollection: {0}", new String[] { e.Message });
                            return 0;
                        }

                        foreach (GatewayIPAddressInformation gatewayInfo in gateways)
                        {
                            byte[] gatewayBytes = gatewayInfo.Address.GetAddressBytes();
                            if (BitConverter.ToUInt32(gatewayBytes, 0) == retVal)
                            {
                                // On a match, retVal is replaced by this adapter's first four-byte
                                // (IPv4) unicast address; if the adapter has none, retVal keeps
                                // the next-hop value.
                                foreach (UnicastIPAddressInformation unicastInfo in adapter.GetIPProperties().UnicastAddresses)
                                {
                                    byte[] addressBytes = unicastInfo.Address.GetAddressBytes();
                                    if (addressBytes.Length == 4)
                                    {
                                        retVal = BitConverter.ToUInt32(addressBytes, 0);
                                        break;
                                    }
                                }
                                // found ends the outer loop at the first adapter whose gateway
                                // matches, so later adapters can't overwrite retVal.
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }

                    return retVal; 
            }

            // Reached only when the first GetIpForwardTable call returned neither 0 nor 122.
            NorteVikrary.log(true, "ManageRoutinggetGateway: error, GetIpForwardTable (1st call) returned = {0}", new String[] { result.ToString() });
            return retVal;
        }

        /// <summary>
        /// Deletes a route
        /// </summary>
        /// <param name="IPAddress">The address of the route to delete</param>
        /// <returns>True if suceessful, false if not</returns>
        public static bool deleteRoute(UInt32 IPAddress)
        {
            // Deletes the first routing table row whose destination equals IPAddress, compared as
            // a raw UInt32. Returns true when the table was read and either nothing matched or the
            // deletion succeeded, and false when any step fails.
            bool retVal = false; //Assume failure
            NorteVikrary.log(false, "ManageRouting.deleteRoute: IPAddress = {0}",new String[]{IPAddress.ToString()});

            //First we need to determine the number of bytes
            int bytesNeeded = 0;
            int result = GetIpForwardTable(IntPtr.Zero, ref bytesNeeded, false);
            switch (result)
            {
                case 0:    // NO_ERROR
                case 122:  // ERROR_INSUFFICIENT_BUFFER    

                    //Create a buffer
                    IntPtr buffer = IntPtr.Zero;
                   
                    try
                    {
                        buffer = Marshal.AllocCoTaskMem(bytesNeeded);
                    }
                    catch (Exception e)
                    {
                        NorteVikrary.log(false, "ManageRouting.deleteRoute: error allocating buffer: ", new String[] { e.Message });
                        return retVal; //Error
                    }

                    //Retrieve all the routes
                    result = GetIpForwardTable(buffer, ref bytesNeeded, false);
                    if (result != 0) //Error
                    {
                        NorteVikrary.log(false, "ManageRouting.deleteRoute: error, GetIpForwardTable (2nd call) returned = {0}", new String[] { result.ToString() });
                        Marshal.FreeCoTaskMem(buffer);
                        return retVal;
                    }

                    int entryCount;
                    //Get the number of entries
                    try
                    {

                        // The first 32-bit value of the buffer is the number of rows that follow.
                        entryCount = Marshal.ReadInt32(buffer);
                    }
                    catch (AccessViolationException e)
                    {
                        NorteVikrary.log(false, "ManageRouting.deleteRoute: error reading buffer: {0}", new String[] { e.Message });
                        Marshal.FreeCoTaskMem(buffer);
                        return retVal;
                    }

                    //Create an Intptr to hold the entries
                    IntPtr rows;
                    try
                    {
                        // Skips the 4-byte count, the same layout getGateway reads.
                        rows = new IntPtr(buffer.ToInt64() + Marshal.SizeOf(0));
                    }
                    catch (OverflowException e)
                    {
                        NorteVikrary.log(false, "ManageRouting.deleteRoute: overflow reading buffer: {0}", new String[] { e.Message });
                        Marshal.FreeCoTaskMem(buffer);
                        return retVal;
                    }

                    //Create a table to hold the entries
                    MIB_IPFORWARDROW[] entries = new MIB_IPFORWARDROW[entryCount];
                  
                    for (int i = 0; i < entryCount; i++)
                    {//For each row
                        try
                        {
                            // Row i lies at rows + i * sizeof(MIB_IPFORWARDROW); a failed copy
                            // aborts the whole delete with false.
                            entries[i] = (MIB_IPFORWARDROW)Marshal.PtrToStructure(new IntPtr(rows.ToInt64() + (i * Marshal.SizeOf(typeof(MIB_IPFORWARDROW)))), typeof(MIB_IPFORWARDROW));
                        }
                        catch (Exception e)
                        {
                            NorteVikrary.log(false, "ManageRouting.deleteRoute: error creating table entry: {0}", new String[] { e.Message });
                            Marshal.FreeCoTaskMem(buffer);
                            return false;
                        }
                    }

                    //See if the route is in the routing table
                    for (int i = 0; i < entryCount; i++)
                    {
                        // Only the destination is compared, not the mask, gateway or interface, so
                        // just the first row with this destination is removed and any others stay.
                        if (entries[i].dwForwardDest == IPAddress)
                        { //We found the route, delete it
                            // Passing the row exactly as the table returned it gives
                            // DeleteIpForwardEntry all the fields of the existing route.
                            result = DeleteIpForwardEntry(ref entries[i]);
                            if (result != 0)
                            {
                                NorteVikrary.log(false, "ManageRouting.deleteRoute: error, DeleteIpForwardEntry returned = {0}", new String[] { result.ToString() });
                                Marshal.FreeCoTaskMem(buffer);
                                return false;
                            }
                            //if we get here, it was deleted
                            break;
                        }
                    }
                    Marshal.FreeCoTaskMem(buffer);
                    // Both the not-found and deleted cases end here, after the buffer is freed.
                    return true; //The route was or was not found, but either way, there should be no net entry for this address.
            }

            // Reached only when the first GetIpForwardTable call returned neither 0 nor 122.
            NorteVikrary.log(false, "ManageRouting.deleteRoute: error, GetIpForwardTable (1st call) returned = {0}", new String[] { result.ToString() });
            return retVal;
        }

        /// <summary>
        /// Creates a route
        /// </summary>
        /// <param name="IPAddress">Address for route</param>
        /// <param name="Gateway">IP of the gateway</param>
        /// <param name="InterfaceIndex">Index of the local network interface to create route on</param>
        /// <param name="NetMask">Netmask of the route</param>
        /// <returns>0 if successful, otherwise the error code</returns>
        public static int createRoute(UInt32 IPAddress, UInt32 Gateway, int InterfaceIndex, UInt32 NetMask)
        {
            NorteVikrary.log(false, "ManageRouting.createRoute: IPAddress = {0}, Gateway = {1}, InterfaceIndex = {2}, NetMask = {3}", new String[] {IPAddress.ToString(),Gateway.ToString(),InterfaceIndex.ToString(),NetMask.ToString()});
            int result;
            // Returns 0 on success, otherwise the error code from GetIpInterfaceEntry or
            // CreateIpForwardEntry; no exception is thrown, so callers must check the value.
            MIB_IPFORWARDROW Route = new MIB_IPFORWARDROW(); 

            //Set the new route structure
            if (Utilities.GetOS() == OS.XP) //For Xp these are the settings
            {
                Route.dwForwardDest = IPAddress;
                Route.dwForwardMask = NetMask;
                Route.dwForwardPolicy = 0;
                Route.dwForwardNextHop = Gateway;
                Route.dwForwardIfIndex = InterfaceIndex;
                Route.dwForwardType = 3; // MIB_IPROUTE_TYPE_DIRECT;
                Route.dwForwardProto = IPHelperConstants.MIB_IPPROTO_NETMGMT;
                Route.dwForwardAge = 0;
                Route.dwForwardNextHopAS = 0;
                // On XP, metric 1 is fixed at 1 and the other four metrics are set to -1, which
                // marks them as not used.
                Route.dwForwardMetric1 = 1;
                Route.dwForwardMetric2 = -1;
                Route.dwForwardMetric3 = -1;
                Route.dwForwardMetric4 = -1;
                Route.dwForwardMetric5 = -1;
            }
            else //Vista +
            {
                MIB_IPINTERFACE_ROW row = new MIB_IPINTERFACE_ROW();
                // Family 2 is AF_INET; GetIpInterfaceEntry needs Family and InterfaceIndex set to
                // find the IPv4 row. Every OS value other than XP, including Other, takes this
                // branch.
                row.Family = 2;
                row.InterfaceIndex = InterfaceIndex;
                result = GetIpInterfaceEntry(ref row);
                if (result != 0)
                {
                    NorteVikrary.log(false, "ManageRouting.createRoute: GetIpInterfaceEntry returned: {0}", new String[] { result.ToString() });
                    return result;
                }
                Route.dwForwardDest = IPAddress;
                Route.dwForwardMask = NetMask;
                Route.dwForwardPolicy = 0;
                Route.dwForwardNextHop = Gateway;
                Route.dwForwardIfIndex = InterfaceIndex;
                Route.dwForwardType = 3; // MIB_IPROUTE_TYPE_DIRECT;
                Route.dwForwardProto = IPHelperConstants.MIB_IPPROTO_NETMGMT;
                Route.dwForwardAge = 0;
                Route.dwForwardNextHopAS = 0;
                // The route metric is one above the interface metric, so an interface metric of 25
                // gives 26.
                Route.dwForwardMetric1 = row.Metric + 1;
                Route.dwForwardMetric2 = 0;
                Route.dwForwardMetric3 = 0;
                Route.dwForwardMetric4 = 0;
                Route.dwForwardMetric5 = 0;
            }

            // The row built by whichever branch ran is submitted here, and its result is returned
            // unchanged.
            result = CreateIpForwardEntry(ref Route);

            if (result != 0)
            {
                NorteVikrary.log(false, "ManageRouting.createRoute: CreateIpForwardEntry returned: {0}", new String[] { result.ToString() });
            }

            return result;
        }//createRoute

        /// <summary>
        /// This function gets the best route for a specific address from the OS routing table and returns
        /// the best interface for that route.
        /// </summary>
        /// <param name="address">IP address to get the best route for</param>
        /// <returns>The interface index for the best route</returns>
        public static int GetBestRoute(String address)
        {
            NorteVikrary.log(false, "ManageRouting.GetBestRoute: Address = {0}", new String[] { address });
            // IPAddress.Parse throws on text that isn't an address, and this method doesn't catch
            // it; the parsed address bytes become destAddr in network order.
            UInt32 destAddr = BitConverter.ToUInt32(IPAddress.Parse(address).GetAddressBytes(), 0);
           
            int result;
            MIB_IPFORWARDROW routeRow = new MIB_IPFORWARDROW();

            result = GetBestRoute(destAddr, 0, ref routeRow);

            // A failure is reported as interface index 0 rather than as an exception.
            if (result != 0) //Failure
            {
                NorteVikrary.log(true, "ManageRouting.GetBestRoute: Failure: Address = {0}, getBestRoute returned {1}", new String[] { address, result.ToString() });
                return 0;
            }

            //Success
            int InterfaceIndex = routeRow.dwForwardIfIndex;
            NorteVikrary.log(false, "ManageRouting.GetBestRoute: Success: InterfaceIndex = {0}", new String[] { InterfaceIndex.ToString() });

            return InterfaceIndex;
        }

       
    }
}
