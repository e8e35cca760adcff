/*
 * Runs the thBroadcastReceiver program under mono and checks, over UDP, that it reports
 * announcements and nothing else. The test serializes two discovery messages with protobuf-net: a
 * connection request and a broadcast announcement carrying a known MAC. It sends both to local
 * port 4994 in rounds until the receiver's output shows a broadcast line or fifty rounds pass. It
 * then kills the receiver and checks the lines collected from its output. The static message
 * helper is also used by ConnectionTests to build its own announcement.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elsalix.common.messages.discovery;
using ProtoBuf;
using Xunit;

namespace Program.Tests
{
    public class BroadcastReceiverTests
    {
        /// <summary>
        /// Returns the whole serialized buffer through ToArray, so each result is the exact payload
        /// of one datagram.
        /// </summary>
        internal static byte[] message(HostDiscoveryMessage m)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, m);
            return stream.ToArray();
        }

        [Fact]
        public void PrintsTheMacOfEachAnnouncementOnly()
        {
            string exe = DiscoveryRun.ProjectOutput("006_thBroadcastReceiver", "thBroadcastReceiver.exe");
            // thBroadcastReceiver waits for a key in its console: run it in one (script gives it a terminal)
            ProcessStartInfo info = new ProcessStartInfo("script", "-qfc \"mono " + exe + "\" /dev/null");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            StringBuilder output = new StringBuilder();
            using (Process receiver = Process.Start(info))
            {
                receiver.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                receiver.BeginOutputReadLine();

                HostDiscoveryMessage other = new HostDiscoveryMessage();
                other.messageType = HostDiscoveryMessage.MessageType.ConnectionRequest;
                other.connectionRequest = new ConnectionRequest();
                HostDiscoveryMessage announcement = new HostDiscoveryMessage();
                announcement.messageType = HostDiscoveryMessage.MessageType.BroadcastAnnouncement;
                announcement.broadcastAnnouncement = new BroadcastAnnouncement();
                announcement.broadcastAnnouncement.mac = "00:0e:f1:aa:bb:cc";

                byte[] otherBytes = message(other);
                byte[] announcementBytes = message(announcement);
                using (UdpClient sender = new UdpClient())
                {
                    // Each round sends the non-announcement first, so a receiver that reported
                    // every message would also print a Broadcast line without the MAC, which the
                    // last assertion catches; fifty rounds of 200 ms bound the wait to about ten
                    // seconds.
                    for (int i = 0; i < 50 && !output.ToString().Contains("Broadcast message"); i++)
                    {
                        sender.Send(otherBytes, otherBytes.Length, "127.0.0.1", 4994);
                        sender.Send(announcementBytes, announcementBytes.Length, "127.0.0.1", 4994);
                        Thread.Sleep(200);
                    }
                }
                receiver.Kill();
            }
            string[] lines = output.ToString().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains(lines, l => l.EndsWith("Broadcast message received from: 00:0e:f1:aa:bb:cc"));
            // Every line that mentions Broadcast must end with the announced MAC; the offending
            // line itself is the failure message.
            Assert.All(lines, l => Assert.True(!l.Contains("Broadcast") || l.EndsWith("00:0e:f1:aa:bb:cc"), l));
        }
    }
}
