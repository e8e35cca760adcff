// A resource record of the answer section of a DNS message.
using Type = Elsalix.NorteVik.Type;

namespace Elsalix.common.messages.discovery
{
    public class Answer
    {
        private Type _type;
        private ResponseData _responseData;

        /// <summary>
        /// Parses one resource record starting at offset and leaves offset at the next record, so
        /// Message.FromBytes can call it in a loop.
        /// </summary>
        internal Answer(byte[] data, ref int offset)
        {
            Message.ReadName(data, ref offset);
            _type = (Type)Message.ReadUInt16(data, offset);
            // type, class and time to live come before the data length
            int length = Message.ReadUInt16(data, offset + 8);
            // Record data begins 10 bytes after the name: type (2), class (2), TTL (4) and length
            // (2). If the name ends at 50, the length is read at 58 and the data starts at 60.
            int start = offset + 10;
            switch (_type)
            {
                case Type.PTR:
                    _responseData = new Ptr(data, start);
                    break;
                case Type.TXT:
                    _responseData = new Txt(data, start, length);
                    break;
                case Type.SRV:
                    _responseData = new Srv(data, start);
                    break;
                default:
                    _responseData = new ResponseData();
                    break;
            }
            // Moving by the declared length, not by what the record parser read, keeps the next
            // record aligned for every type.
            offset = start + length;
        }

        public Type Type
        {
            get { return _type; }
        }

        public ResponseData ResponseData
        {
            get { return _responseData; }
        }
    }
}
