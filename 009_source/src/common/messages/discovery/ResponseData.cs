// The data part of a DNS resource record; Ptr, Txt and Srv hold the kinds MongooseDetector reads.
namespace Elsalix.common.messages.discovery
{
    /// <summary>
    /// Has no members; it only gives the record kinds a common type.
    /// </summary>
    public class ResponseData
    {
    }
}
