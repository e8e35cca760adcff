// A DNS SRV record: its target host name, as its labels.
namespace Elsalix.common.messages.discovery
{
    public class Srv : ResponseData
    {
        private string[] _target;

        internal Srv(byte[] data, int offset)
        {
            // priority, weight and port come before the target
            offset += 6;
            // Moves only the local copy of offset; the caller's position is unchanged.
            _target = Message.ReadName(data, ref offset);
        }

        public string[] Target
        {
            get { return _target; }
        }
    }
}
