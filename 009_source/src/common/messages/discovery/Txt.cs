// A DNS TXT record: its "key=value" strings.
using System.Collections.Generic;
using System.Text;

namespace Elsalix.common.messages.discovery
{
    public class Txt : ResponseData
    {
        private Dictionary<string, string> _properties = new Dictionary<string, string>();

        internal Txt(byte[] data, int offset, int length)
        {
            // Reads length-prefixed strings until the record's declared data length is used up.
            int end = offset + length;
            while (offset < end)
            {
                string text = Encoding.UTF8.GetString(data, offset + 1, data[offset]);
                offset += data[offset] + 1;
                // Splits at the first '=' only: "a=b=c" gives key "a" and value "b=c". A string
                // without '=' becomes a key with an empty value, and a repeated key keeps its last
                // value.
                int equals = text.IndexOf('=');
                if (equals < 0)
                {
                    _properties[text] = "";
                }
                else
                {
                    _properties[text.Substring(0, equals)] = text.Substring(equals + 1);
                }
            }
        }

        public Dictionary<string, string> Properties
        {
            get { return _properties; }
        }
    }
}
