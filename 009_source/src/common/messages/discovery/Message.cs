// A DNS (mDNS) message read from the bytes of a datagram: its answer section.
using System.Collections.Generic;
using System.Text;

namespace Elsalix.common.messages.discovery
{
    public class Message
    {
        private List<Answer> _answers = new List<Answer>();

        public static Message FromBytes(byte[] data)
        {
            Message m = new Message();
            // The question and answer counts are big-endian 16-bit values at bytes 4 and 6 of the
            // 12-byte header. Records begin right after the header, at 12.
            int questions = ReadUInt16(data, 4);
            int answers = ReadUInt16(data, 6);
            int offset = 12;
            for (int i = 0; i < questions; i++)
            {
                ReadName(data, ref offset);
                // question type and class
                offset += 4;
            }
            // Only the answer section is parsed; later sections are left unread. Counts larger
            // than the datagram holds end in an IndexOutOfRangeException from the array reads.
            for (int i = 0; i < answers; i++)
            {
                m._answers.Add(new Answer(data, ref offset));
            }
            return m;
        }

        public int AnswerEntries
        {
            get { return _answers.Count; }
        }

        public List<Answer> Answers
        {
            get { return _answers; }
        }

        internal static int ReadUInt16(byte[] data, int offset)
        {
            return (data[offset] << 8) | data[offset + 1];
        }

        // Reads a domain name as its labels, following compression pointers; offset moves past the name.
        internal static string[] ReadName(byte[] data, ref int offset)
        {
            List<string> labels = new List<string>();
            int position = offset;
            bool jumped = false;
            int limit = 0;
            while (data[position] != 0)
            {
                if ((data[position] & 0xC0) == 0xC0)
                {
                    int target = ((data[position] & 0x3F) << 8) | data[position + 1];
                    // Each pointer must land strictly below the previous target, or below itself
                    // for the first pointer. Positions therefore fall with every jump, so a
                    // pointer loop cannot repeat. A pointer at 40 to 12 passes; one at 40 to 40
                    // throws.
                    if (target >= (jumped ? limit : position))
                    {
                        throw new System.FormatException("Invalid name compression pointer");
                    }
                    if (!jumped)
                    {
                        // Only the first pointer sets the caller's offset, to just past its two
                        // bytes, because the name ends there in place.
                        offset = position + 2;
                        jumped = true;
                    }
                    limit = target;
                    position = target;
                }
                else
                {
                    labels.Add(Encoding.UTF8.GetString(data, position + 1, data[position]));
                    position += data[position] + 1;
                }
            }
            if (!jumped)
            {
                offset = position + 1;
            }
            return labels.ToArray();
        }
    }
}
