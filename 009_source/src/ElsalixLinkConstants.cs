/*
 * Groups the link's compile-time constants: the log file name and size limit, two model numbers,
 * the mDNS service type and endpoint, the rebroadcast and network-change wait values, a UDP
 * broadcast port, and the named-pipe count, name and creation-attempt limit.
 */
namespace Elsalix.NorteVik
{
    internal class ElsalixLinkConstants
    {
        internal const string LOGFILE_NAME = "ElsalixLink.log";
        internal const int MAX_LOGFILE_LENGTH = 100000;
        internal const int MONGOOSE_MODEL = 101;
        internal const int ROOSTER_MODEL = 150;
        internal const string MONGOOSE_SERVICE_TYPE = "_mongoose._tcp";
        internal const string MULTICAST_DNS_ADDRESS = "224.0.0.251";
        internal const int MDNS_PORT = 5353;
        internal const int MAX_MDNS_REBROADCAST_WAIT_TIME = 300000;
        internal const int NET_CHANGE_WAIT_TIME = 5000;
        internal const int UDP_BROADCAST_PORT = 4994;

        internal const int PIPE_COUNT = 8;
        internal const string PIPE_NAME = "ElsalixPipe";
        internal const int MAX_PIPE_CREATE_ATTEMPTS = 5;
    }
}
