/*
 * Connects an Adapter to the given port on the loopback address, then subscribes.
 */
using System.Net;

namespace Elsalix.Rooster.Comm
{
    public class LocalAdapter : Adapter
    {
        public LocalAdapter(int port)
        {
            connect(IPAddress.Loopback, port);
            subscribe();
        }
    }
}
