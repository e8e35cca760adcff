using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using Elsalix.common.messages.discovery;
using System.Net.NetworkInformation;
using ProtoBuf;

namespace thBroadcastReceiver
{
    class Program
    {
        
        /// <summary>
        /// Creates one receiver for each IPv4 address on every interface that is up, supports
        /// multicast, and is neither loopback nor tunnel. It then waits for a key press and stops
        /// them all.
        /// </summary>
        static void Main(string[] args)
        {
            Console.WriteLine( "This application listens for Discovery packets on UDP port 4994 on all available NICs.");
            int i;

            try
            {
                // Fixed capacity of 100. index counts the receivers actually created and bounds
                // the shutdown loop.
                receiver[] r = new receiver[100];
                int index= 0;

                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface n in interfaces)
                {
                    // only connect to "real" network hardware, not various loopback interfaces and tunnels
                    // and stay away from any interfaces that aren't ready for use.
                    if ((n.NetworkInterfaceType != NetworkInterfaceType.Loopback) && (n.NetworkInterfaceType != NetworkInterfaceType.Tunnel) &&
                        (n.OperationalStatus == OperationalStatus.Up) && (n.SupportsMulticast))
                    {
                        // loop through the addresses assigned to each NIC
                        IPInterfaceProperties ipProps = n.GetIPProperties();
                        foreach (UnicastIPAddressInformation address in ipProps.UnicastAddresses)
                        {
                            // only use IPv4 addresses
                            if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Port 0 here: the endpoint only carries the interface address to
                                // the receiver.
                                IPEndPoint e = new IPEndPoint(address.Address, 0);
                                // The receiver starts listening inside its constructor; there is
                                // no separate start call.
                                r[index] = new receiver(e);
                                index++;
                            }
                        }
                    }
                }
                // wait until a key is pressed, in which case we exit
                Console.ReadKey();

                // time to shut down.
                for (i = 0; i < index; i++)
                {
                    r[i].stop();
                }

            }
            catch (Exception e)
            {

            }
        }

        
        /// <summary>
        /// this class implements a receiver that is bound to a specific network interface, specified by the endpoint address given in the constructor.
        /// An instance of this class starts receiving UDP datagrams, ad infinitum, until the instance is stopped.
        /// 
        /// This receiver doesn't do anything with the incoming datagrams other than output a message to the console.
        /// </summary>
        class receiver
        {
            UdpClient uc;

            /// <summary>
            /// create an listener for UDP Discovery packets. The endpoint defines which network to listen on.
            /// </summary>
            /// <param name="endpoint"></param>
            public receiver(IPEndPoint endpoint)
            {
                // start this in its own thread; allows more than one receiver to be created.
                d dd = new d(receive);
                // BeginInvoke runs receive on a thread-pool thread and returns at once, so the
                // constructor never blocks. receive catches its own exceptions.
                dd.BeginInvoke(endpoint, null, null);

            }

            /// <summary>
            /// stop this receiver.
            /// </summary>
            public void stop()
            {
                // Closing the client makes the blocking Receive throw, which ends the loop through
                // the outer catch in receive.
                uc.Close();
                uc = null;
            }


            /// <summary>
            /// this delegate is defined to allow the receive method to be started in its own thread.
            /// </summary>
            /// <param name="endpoint">the IP address of the NIC to listen to</param>
            private delegate void d(IPEndPoint endpoint);     // define a delegate to start receive in its own thread. This allows us to have more than one receiver.

            /// <summary>
            /// This is the background listener function that receives UDP Datagrams
            /// </summary>
            private void receive(IPEndPoint endpoint)
            {
                try
                {
                    uc = new UdpClient(4994);
                    // Receive overwrites e with each sender's address, which the error message
                    // below reports.
                    IPEndPoint e = new IPEndPoint(IPAddress.Any, 0);

                    // Runs until Receive throws, normally because stop closed the client.
                    while (true)
                    {
                        // receive buffer from UDP client
                        byte[] buf = uc.Receive(ref e);
                        
                        // Determine what type of message it is
                        HostDiscoveryMessage m;
                        MemoryStream ms = new MemoryStream(buf);
                        // A datagram that fails to parse is only logged and the loop continues, so
                        // one bad packet does not stop the receiver.
                        try
                        {
                            m = ProtoBuf.Serializer.Deserialize<HostDiscoveryMessage>(ms);
                            // Messages that parse but carry no broadcastAnnouncement are ignored
                            // without output.
                            if (m.broadcastAnnouncement != null)
                            {
                                Console.WriteLine("Broadcast message received from: " + m.broadcastAnnouncement.mac);
                            }
                        }
                        catch (Exception pe)
                        {
                            Console.WriteLine("Unreadable datagram received from " + e + ": " + pe.Message);
                        }

                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Receiver stopped: " + ex.Message);
                }
            }
        }
    }
}
