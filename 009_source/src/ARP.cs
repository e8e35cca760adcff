/*
 * Sends an ARP request through the Windows iphlpapi SendARP call to find out whether an IPv4
 * address is already held by a device on the local network. It returns the replying device's MAC
 * as lowercase dash-separated hex, or an empty string when no device answers. Any other failure is
 * thrown as an exception.
 */
namespace Elsalix.NorteVik
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    public static class ARP
    {
        [DllImport("iphlpapi.dll", EntryPoint = "SendARP", SetLastError = true)]
        private static extern int SendARP(IPAddr Address, IPAddr SrcIP, ref ulong MacAddr, ref ulong PhyAddrLen);

        // send an ARP request from source IP 0.0.0.0 to the client IP
        public static string sendArp(IPAddr destinationIP)
        {
            // The dotted text form is built from the four octets and is used only in the log
            // lines.
            string aip = "" + destinationIP.b1 + "." + destinationIP.b2 + "." + destinationIP.b3 + "." + destinationIP.b4;
            NorteVikrary.log(false, "sendArp: {0}", aip);
            
            IPAddr sourceIP = new IPAddr();
            sourceIP.b1 = 0;
            sourceIP.b2 = 0;
            sourceIP.b3 = 0;
            sourceIP.b4 = 0;
            
            ulong macAddr = 0;
            // This passes the size of the macAddr buffer in bytes, 8 for a ulong. SendARP
            // overwrites it with the number of bytes it actually wrote, which the loop below uses.
            ulong macAddrLen = 8;

            int result = ARP.SendARP(destinationIP, sourceIP, ref macAddr, ref macAddrLen);

            // These two codes are taken to mean that no device replied. That is reported as a free
            // address, not as an error.
            if ((result == 67) || (result == 31))
            {
                // 67 is error number for ERROR_BAD_NET_NAME (network path was not found)
                // 31 is error number for ERROR_GEN_FAILURE (a device attached to the system is not functioning)
                NorteVikrary.log(false, "sendArp: address is available, Result: {0}", result.ToString());
                return "";
            }
            if (result != 0)
            {
                NorteVikrary.log(false, "sendArp Error, Result: {0}", result.ToString());
                // Win32Exception turns the code into the system message text. It is kept as the
                // inner exception so the numeric code is not lost.
                Win32Exception exception = new Win32Exception(result);
                throw new Exception(exception.Message, exception);
            }

            String str = "";
            ulong bitMask = 0xff;
            int numBytes = (int)macAddrLen;
            // Takes one byte per pass, lowest-order byte first, which is the first byte SendARP
            // wrote on a little-endian host. For example, with macAddrLen 6 and bytes 00 1A 2B 3C
            // 4D 5E, the result is "00-1a-2b-3c-4d-5e".
            for (int i = 0; i < numBytes; i++)
            {
                ulong val = (macAddr & bitMask) >> (i * 8);
                str += val.ToString("x2");
                if (i != numBytes - 1)
                {
                    str += "-";
                }
                bitMask = bitMask << 8;   // use next bits from value
            }

            NorteVikrary.log(false, "sendArp: Address ({0}) not available, in use on: {1}", aip, str);
            return str;
        }
    }
}
