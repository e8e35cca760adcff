// A DNS PTR record: the domain name it points to, as its labels.
namespace Elsalix.common.messages.discovery
{
    public class Ptr : ResponseData
    {
        private string[] _domainName;

        internal Ptr(byte[] data, int offset)
        {
            // offset is a local copy, so the caller's position is left unchanged.
            _domainName = Message.ReadName(data, ref offset);
        }

        public string[] DomainName
        {
            get { return _domainName; }
        }
    }
}
