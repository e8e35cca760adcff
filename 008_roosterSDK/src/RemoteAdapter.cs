/*
 * Connects an Adapter to the address parsed from the given string on fixed port 4993, then
 * subscribes; an unparsable string throws.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Elsalix.Rooster.Comm
{
    public class RemoteAdapter : Adapter
    {
        #region Private Constants
        private const int REMOTE_PORT = 4993;
        #endregion

        #region Constructor
        public RemoteAdapter(String address)
        {
            connect(IPAddress.Parse(address), REMOTE_PORT);
            subscribe();
        }
        #endregion
    }
}
