using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Elsalix.NorteVik
{
    /// <summary>
    /// This class contains the methods to manage network adapters.  It can retrieve a list of network
    /// adapters configured on thecomputer.  No functions are provided to change network adapter configurations.
    /// </summary>
    public static class ManageNetworkAdapters
    {
        //Used to get a list of configured network adapters on the computer
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pBufOutLen);

        /// <summary>
        /// Gets a list of all the network adapters on the computer.
        /// </summary>
        /// <returns>The list of network adapters</returns>
        public static IP_ADAPTER_INFO[] getAdaptersInfo()
        {
            NorteVikrary.log(false, "ManageNetworkAdapters.getAdaptersInfo", new String[0]);
            // The first call is sized for one adapter. On ERROR_BUFFER_OVERFLOW the API writes the
            // size it needs back into buffSize, and the realloc below uses that size.
            Int64 buffSize = Marshal.SizeOf(typeof(IP_ADAPTER_INFO)); //Buffer return
            IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(buffSize));
            // The array grows in steps of 10, so its Length is not the adapter count. For example,
            // 3 adapters give an array of 10 whose last 7 entries keep their default value.
            IP_ADAPTER_INFO[] retTable = new IP_ADAPTER_INFO[10]; //Room for 10 adapters, grown as needed

           //Call GetAdaptersInfo
            int returned = GetAdaptersInfo(buffer, ref buffSize);

            //Need more memory, try reallocing
            if (returned == 111) //ERROR_BUFFER_OVERFLOW
            {
                buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(buffSize));
                returned = GetAdaptersInfo(buffer, ref buffSize);
            }

            if (returned == 0)//ERROR_SUCCESS
            {
                IntPtr currentBuff = buffer;

                IP_ADAPTER_INFO returnedInfo;
                int count = 0;
                // The adapters form a linked chain inside the one buffer, with each Next pointing
                // further into it. The buffer must stay allocated until this walk ends.
                do //Append each returned info to the return collection
                {
                    //Get the adapter Info
                    returnedInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(currentBuff, typeof(IP_ADAPTER_INFO));
                    if (count == retTable.Length) Array.Resize(ref retTable, count + 10);
                    retTable[count] = returnedInfo;
                    count++;
                    
                    //Get the next addapter info
                    currentBuff = returnedInfo.Next;
                    
                }while (currentBuff != IntPtr.Zero); //Until it's null, this is how we know it's the last one
                // This frees every entry at once, so the Next pointers in the copied structs no
                // longer point at valid memory.
                Marshal.FreeHGlobal(buffer);
            }
            else
            {
                Marshal.FreeHGlobal(buffer);
                throw new InvalidOperationException("ManageNetworkAdapters.GetAdaptersInfo failed: " + returned);
            }
            return retTable;
        }

       
    }//class
}//namespace
