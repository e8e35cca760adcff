// The device stand-in's TCP servers share this: accept clients until the listener stops, serve each
// on its own thread, and close them all when the service stops.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace RoosterDevice
{
    internal static class Connections
    {
        internal static void Start(TcpListener listener, List<TcpClient> clients, Action<TcpClient> serve)
        {
            // a rebooted device binds its ports again while its old connections linger
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(() => accept(listener, clients, serve)) { IsBackground = true }.Start();
        }

        internal static void Stop(TcpListener listener, List<TcpClient> clients)
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        private static void accept(TcpListener listener, List<TcpClient> clients, Action<TcpClient> serve)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }
    }
}
