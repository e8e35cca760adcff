/*
 * Builds a discovery envelope that carries a host record, writes it with protobuf-net behind a
 * Base128 length prefix, checks the first field bytes of the encoding, then reads it back and
 * compares the record's fields.
 */
using System.IO;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using ProtoBuf;
using Xunit;

namespace Program.Tests
{
    public class MessageTests
    {
        [Fact]
        public void EnvelopeWithHostRecordRoundTrips()
        {
            Envelope envelope = new Envelope();
            envelope.command = Envelope.Command.ReadResponse;
            envelope.messageType = Envelope.MessageType.Discovery;
            envelope.discoveryMessage = new HostDiscoveryMessage();
            envelope.discoveryMessage.messageType = HostDiscoveryMessage.MessageType.HostRecord;
            envelope.discoveryMessage.hostRecord = new HostRecord();
            envelope.discoveryMessage.hostRecord.mac = "00:0e:f1:00:00:01";
            envelope.discoveryMessage.hostRecord.hostModel = (int)HostModel.master_rooster;
            envelope.discoveryMessage.hostRecord.displayName = "HAL1";
            envelope.discoveryMessage.hostRecord.version = new Version { major = 1, minor = 2, revision = 3, build = 4 };

            MemoryStream stream = new MemoryStream();
            // SerializeWithLengthPrefix writes a varint length before the body, so bytes[0] is
            // that prefix and the checked field bytes begin at index 1; this holds while the body
            // fits a one-byte length.
            Serializer.SerializeWithLengthPrefix(stream, envelope, PrefixStyle.Base128);
            byte[] bytes = stream.ToArray();
            // Envelope field 1 (command, varint) then field 2 (messageType) then field 3 (discoveryMessage, length-delimited)
            Assert.Equal(new byte[] { 0x08, 0x02, 0x10, 0x00, 0x1a }, new byte[] { bytes[1], bytes[2], bytes[3], bytes[4], bytes[5] });

            // Writing left the position at the end of the stream, so it must be rewound before
            // reading.
            stream.Position = 0;
            Envelope read = Serializer.DeserializeWithLengthPrefix<Envelope>(stream, PrefixStyle.Base128);
            Assert.Equal(HostDiscoveryMessage.MessageType.HostRecord, read.discoveryMessage.messageType);
            Assert.Equal("00:0e:f1:00:00:01", read.discoveryMessage.hostRecord.mac);
            // hostModel was set from the enum cast to int, so this also pins that enum member's
            // number.
            Assert.Equal(301, read.discoveryMessage.hostRecord.hostModel);
            Assert.Equal("HAL1", read.discoveryMessage.hostRecord.displayName);
            Assert.Equal(4u, read.discoveryMessage.hostRecord.version.build);
        }
    }
}
