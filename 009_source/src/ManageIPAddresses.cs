using System;
using System.Net;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime.InteropServices;
namespace Elsalix.NorteVik
{
    /// <summary>
    /// This class contains the methods to manage IP addresses on a network adapter.
    /// </summary>
    public static class ManageIPAddresses
    {
        //Used to add an IP address to a network adapter
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int AddIPAddress(IPAddr Address, IPAddr IpMask, int IfIndex, ref int NTEContext, ref int NTEInstance);

        //Used to delete an IP address from a network adapter
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int DeleteIPAddress(int NTEContext);

        //Used to get a table (list) of configured IP addresses
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetIpAddrTable(IntPtr pIpAddrTable, [MarshalAs(UnmanagedType.U4)] ref int pdwSize, bool bOrder);

        //Used to get information on network adapters
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pBufOutLen);

        /// <summary>
        /// Adds an IP address to a network adapter
        /// </summary>
        /// <param name="IPAddress">The IP address to add.</param>
        /// <param name="NetMask">The subnet mask to add.</param>
        /// <param name="Index">The index of the network adapter to add this IP address to.</param>
        public static void addIPAddress(IPAddr IPAddress, IPAddr NetMask, int Index)
        {
            //Generate text strings of the IP Address, Netmask and Index.  For logging purposes only.
            String IPAddressText = IPAddress.b1.ToString() + "." + IPAddress.b2.ToString() + "." + IPAddress.b3.ToString() + "." + IPAddress.b4.ToString();
            // Both strings only feed the log lines, including the error log before the throw.
            String NetmaskText = NetMask.b1.ToString() + "." + NetMask.b2.ToString() + "." + NetMask.b3.ToString() + "." + NetMask.b4.ToString();

            //Log the parameters

            NorteVikrary.log(false, "ManageIPAddresses.addIPAddress: IPAddress={0}, NetMask={1}, Index={2}", new String[] { IPAddressText, NetmaskText, Index.ToString() });

            // Context stays 0 unless AddIPAddress assigns one, and the cleanup below relies on
            // that to tell a partial add.
            int Context = 0;
            int Instance = 0;

            //Add the IP address and get the return value.  0 = ok
            int Returned = AddIPAddress(IPAddress, NetMask, Index, ref Context, ref Instance);

            //Error checking
            if (Returned == 0 || Returned == 5010) //ok
            {
                // A return of 5010 is treated the same as 0, so the caller gets no exception for
                // either.
                return; //We're done
            }
            else
            { //Error adding IP

                // Only 1221 and 55 get a named log line; any other code appears only in the
                // exception message.
                NorteVikrary.log(true, "ManageIPAddresses.addIPAddress: error adding IPAddress={0}, NetMask={1}, Index={2}", new String[] { IPAddressText, NetmaskText, Index.ToString() });

                //Translate error codes for easier diagnosis

                if (Returned == 1221) NorteVikrary.log(true, "ManageIPAddresses.addIPAddress: ERROR_DUP_DOMAINNAME", new String[0]);
                else if (Returned == 55) NorteVikrary.log(true, "ManageIPAddresses.addIPAddress: ERROR_DEV_NOT_EXIST", new String[0]);
                
                
                //Clean up (tidyness)
                
                if (Context != 0) //We have a context, this is a partial add
                { 
                    NorteVikrary.log(false, "ManageIPAddresses.addIPAddress: deleting address={0}", new String[] { IPAddressText });

                    // The result of this delete is ignored, so the exception below always carries
                    // the AddIPAddress code.
                    DeleteIPAddress(Context); //Delete the partial add (free up context)
                }

                //Generate an exception for calling code to trap
                throw new InvalidOperationException("AddIPAddress failed: " + Returned.ToString());
            }

        }

        //  
        // ManageIPAddresses.deleteIPAddress
        //
        // This function deletes an IP Address from a network Adapter
        //
        // Parameter:   int context - a value that is assigned when an IP Address is added
        // Returns:     Nothing
        //
        // Exception:   Thrown if Windows operation returns an error
        //
        public static void deleteIPAddress(int context)
        {
            int returned;

            //Log the parameters
            NorteVikrary.log(false, "ManageIPAddresses.deleteIPAddress: context={0}", new String[] { context.ToString() });

            // The context is the NTEContext value given out when the address was added, as
            // returned by getContextForIPAddress.
            returned = DeleteIPAddress(context); //Delete the IP Address
            if (returned != 0) //If non-zero, error was returned
            {
                NorteVikrary.log(true, "deleteIPAddress: error deleting address, return value = {0}", new String[] { returned.ToString() });
                // Any non-zero result is logged and then thrown.
                throw new InvalidOperationException("DeleteIPAddress failed: " + returned.ToString());
            }
        }//deleteIPAddress

        //  
        // ManageIPAddresses.getIPAddressTable
        //
        // This function gets the entire IP Address Table
        //
        // Parameter:   Nothing
        //  
        // Returns:     MIB_IPADDRROW[] - the IP Address table
        //
        // Exception:   Thrown if Windows operation returns an error
        //
        public static MIB_IPADDRROW[] getIPAddressTable()
        {
            NorteVikrary.log(false, "ManageIPAddresses.getIPAddressTable", new String[0]);

            IntPtr plist = IntPtr.Zero;
            int count = 0;
            MIB_IPADDRROW[] retVal = null;

            
        // Find out about all the IP addresses
            GetIpAddrTable(IntPtr.Zero, ref count, false);

            // Allocate global buffer of that size
            plist = Marshal.AllocHGlobal(count);

            //Call GetIpAddTable.  Non-zero = failure
            int returned = GetIpAddrTable(plist, ref count, false);
            // The first call, made with no buffer, only fills count with the size needed; this
            // second call is the one that reads the table.
            if (returned != 0)
            {
                NorteVikrary.log(true, "getIPAddressTable error, return value: {0}", new String[] { returned.ToString() });
                throw new Win32Exception(returned);
            }
            else
            {
                //Get size of each row
                int rowSize = Marshal.SizeOf(typeof(MIB_IPADDRROW));

                //Get the number of entries
                int entryCount = Marshal.ReadInt32(plist); // The number of IP addresses

                //Get list offset ptr
                Int64 listOffsetPtr = plist.ToInt64() + 4; 

                //New return table
                retVal = new MIB_IPADDRROW[entryCount];

                //Add each entry to the table
                for (int i = 0; i < entryCount; i++)
                {
                    //Create a pointer into the list
                    IntPtr curRowPtr = (IntPtr)(listOffsetPtr + i*rowSize);
                    //Create the row from the pointer
                    try
                    {
                        // The buffer holds a 4-byte entry count followed by rows packed back to
                        // back; if rowSize were 24, row 2 would start at plist + 4 + 48.
                        MIB_IPADDRROW row = (MIB_IPADDRROW)Marshal.PtrToStructure(curRowPtr, typeof(MIB_IPADDRROW));
                        //Add it to the table
                        retVal[i] = row;
                    }
                    catch (Exception e)
                    {
                        // A row that fails to marshal keeps its default value, so the array length
                        // still equals entryCount.
                        NorteVikrary.log(false, "getIPAddressTable error getting row: {0}", new String[] { e.Message });
                    }
                }
                if (plist != IntPtr.Zero)
                {
                    //Free the list
                    try
                    {
                        // Every row has already been copied into retVal, so the native buffer is
                        // no longer read after this.
                        Marshal.FreeHGlobal(plist);
                    }
                    catch (Exception e)
                    {
                        NorteVikrary.log(false, "getIPAddressTable error freeing buffer: {0}", new String[] { e.Message });
                    }
                }
                return retVal;
            }
        }

        //  
        // ManageIPAddresses.getContextForIPAddress
        //
        // This function retrieve the context value (unique id) for a specified IP Address
        //
        // Parameter:   string ipAddress - address in question
        // Returns:     int - the context for the specified address, 0 if not found (Not found can only
        //              happen if the address passed is incorrectly spelled, because this function is
        //              normally used only with the address specified in managecontrol.xml, which are by
        //              definition the address that all the Elsalix Link software knows about.
        //
        // Exception:   Nothing thrown
        //
        public static int getContextForIPAddress(String ipAddress)
        {
            NorteVikrary.log(false, "ManageIPAddresses.getContextForIPAddress: ip={0}", new String[] { ipAddress });

            // Start with room for one IP_ADAPTER_INFO; if that is too small, the call returns 111
            // and sets adapterInfoSize to the size needed.
            Int64 adapterInfoSize = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            IntPtr pointer = Marshal.AllocHGlobal(new IntPtr(adapterInfoSize));
            int ret = GetAdaptersInfo(pointer, ref adapterInfoSize);

            if (ret == 111) //ERROR_BUFFER_OVERFLOW
            {
                // Grow to the reported size and retry once only.
                pointer = Marshal.ReAllocHGlobal(pointer, new IntPtr(adapterInfoSize));
                ret = GetAdaptersInfo(pointer, ref adapterInfoSize);
            }

            // Any other result, including a second failure after the retry, skips the walk and
            // returns 0.
            if (ret == 0)//ERROR_SUCCESS           
            {
                IntPtr ptrCurrentAdapterInfo = pointer;
                IP_ADAPTER_INFO adapterInfo;
                do
                {
                    //Create the adapter info object
                    adapterInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(
                         ptrCurrentAdapterInfo, typeof(IP_ADAPTER_INFO));
                    // Zero marks the first pass: the first address is stored inside the adapter
                    // record, and later ones are reached through Next pointers.
                    IntPtr ptrCurrentIpAddress = IntPtr.Zero;
                    IP_ADDR_STRING currentIPAddress;
                    //For each IP address configured on the adapter...
                    do
                    {
                        if (ptrCurrentIpAddress == IntPtr.Zero)
                        { //this is the first one, we have to use a different approach to get it
                            currentIPAddress = adapterInfo.IpAddressList;
                        }
                        else
                        {//get the next one
                            currentIPAddress = (IP_ADDR_STRING)Marshal.PtrToStructure(
                     ptrCurrentIpAddress, typeof(IP_ADDR_STRING));

                        }

                        // This is an exact string match, so the text must be spelled the same way
                        // as the adapter reports it.
                        if (ipAddress == currentIPAddress.IpAddress.Address)//if this is what we are looking for
                        {
                            NorteVikrary.log(false, "ManageIPAddresses.getContextForIPAddress: context found for ip={0}", new String[] { ipAddress });

                            // Context has already been copied into the managed struct, so the
                            // buffer can be freed before returning.
                            Marshal.FreeHGlobal(pointer); //Done with buffer
                            return currentIPAddress.Context; //We're done
                        }
                        ptrCurrentIpAddress = currentIPAddress.Next; //Get next address on the adapter
                    } while (ptrCurrentIpAddress != IntPtr.Zero); //Until it's null, this is how we know if it's the last one

                    // Next points inside the same buffer, so the walk stays valid until the buffer
                    // is freed.
                    ptrCurrentAdapterInfo = adapterInfo.Next; //Get next adapter
                } while (ptrCurrentAdapterInfo != IntPtr.Zero); //Until it's null, this is how we know it's the last one

                Marshal.FreeHGlobal(pointer); //Done with buffer
            }
            else
            {
                Marshal.FreeHGlobal(pointer);
            }
            // Zero means either the address was not found or the adapter query failed; the caller
            // cannot tell these apart.
            return 0; //If we get here, we didn't find the IP Address!
        }//getConextForIPAddress
    }//class
}//namespace
