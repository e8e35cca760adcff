/*
 * Groups a host's record, its network interface and a located flag.
 */
using Elsalix.common.messages.discovery;

namespace Elsalix.NorteVik
{
    public struct StoredHost
    {
        public HostRecord hostRecord;
        public System.Net.NetworkInformation.NetworkInterface nic;
        public bool located;
    }
}
