// DNS resource record types that MongooseDetector reads (the same codes as Elsalix.NorteVik.Type in DnsClient.cs).
namespace Elsalix.common.messages.discovery
{
    public enum Type
    {
        PTR = 12,
        TXT = 16,
        SRV = 33
    }
}
