/*
 * Exercises host discovery at three depths: an mDNS response assembled byte by byte and parsed by
 * Message.FromBytes, a DiscoServerInstance talked to over a named pipe with protobuf messages
 * behind a four-byte length, and whole processes (service, two devices and the console harness)
 * started through DiscoveryRun inside Linux network namespaces joined by a veth pair. The
 * end-to-end test drives the harness by typed commands and checks the lines it prints, so each
 * step waits on output text with a timeout and passes the collected output as the failure message.
 * The private helpers build DNS names, host records and framed pipe messages; write and read must
 * agree on the little-endian length prefix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;
using DiscoClientMessages;
using Elsalix.common.messages.discovery;
using Elsalix.NorteVik;
using ProtoBuf;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Tests that share an xunit collection run one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("ElsalixLink service")]
    public class DiscoveryTests
    {
        [Fact]
        public void MongooseAnnouncementIsReadFromMdnsPacket()
        {
            // The packet is built in a list so that its current length gives the offset each name
            // starts at, which the compression pointers below refer to.
            List<byte> p = new List<byte>();
            // header: response, no questions, 3 answers
            p.AddRange(new byte[] { 0, 0, 0x84, 0, 0, 0, 0, 3, 0, 0, 0, 0 });
            // PTR _mongoose._tcp.local -> HAL1._mongoose._tcp.local (the service name by a pointer to offset 12)
            name(p, "_mongoose", "_tcp", "local");
            p.AddRange(new byte[] { 0, 12, 0, 1, 0, 0, 0x11, 0x94, 0, 7 });
            // Offset of the instance label, used later as a one-byte pointer target by the SRV and
            // TXT records: the header is 12 bytes, the service name 22 (1+9 for _mongoose, 1+4 for
            // _tcp, 1+5 for local, one closing zero) and 10 bytes follow it, so this is 44;
            // writing it as (byte)instance needs the offset to stay below 256.
            int instance = p.Count;
            name(p, "HAL1");
            // Drops the name's closing zero so that the two-byte pointer to offset 12, where the
            // service name starts right after the 12-byte header, ends the name instead, making
            // HAL1._mongoose._tcp.local.
            p.RemoveAt(p.Count - 1);
            p.AddRange(new byte[] { 0xC0, 12 });
            // SRV HAL1._mongoose._tcp.local -> HAL1.local
            p.AddRange(new byte[] { 0xC0, (byte)instance, 0, 33, 0x80, 1, 0, 0, 0, 120, 0, 18, 0, 0, 0, 0, 0x12, 0x2E });
            // The SRV target is written out in full, not compressed, and keeps the closing zero
            // from name.
            name(p, "HAL1", "local");
            // TXT HAL1._mongoose._tcp.local: MAC=..., txtvers=1
            p.AddRange(new byte[] { 0xC0, (byte)instance, 0, 16, 0x80, 1, 0, 0, 0x11, 0x94, 0, 32 });
            // TXT data is a run of length-prefixed strings, the same layout as DNS labels, so name
            // writes it; its closing zero is removed next because TXT data has no terminator.
            name(p, "MAC=00:0e:f1:00:00:01", "txtvers=1");
            p.RemoveAt(p.Count - 1);

            // Parses the whole packet, including following the compression pointers back into
            // earlier bytes.
            Message m = Message.FromBytes(p.ToArray());

            Assert.Equal(3, m.AnswerEntries);
            // The three record types are compared as arrays, so a wrong order fails as well as a
            // wrong type.
            Assert.Equal(new[] { Elsalix.NorteVik.Type.PTR, Elsalix.NorteVik.Type.SRV, Elsalix.NorteVik.Type.TXT },
                new[] { m.Answers[0].Type, m.Answers[1].Type, m.Answers[2].Type });
            // The PTR target comes back as its full label list, so the pointer to offset 12 was
            // followed and the service labels were joined after HAL1.
            Assert.Equal(new[] { "HAL1", "_mongoose", "_tcp", "local" }, ((Ptr)m.Answers[0].ResponseData).DomainName);
            // Only the first label of the SRV target is checked.
            Assert.Equal("HAL1", ((Srv)m.Answers[1].ResponseData).Target[0]);
            // The TXT strings come back keyed by the text before '=', with the rest as the value.
            Assert.Equal("00:0e:f1:00:00:01", ((Txt)m.Answers[2].ResponseData).Properties["MAC"]);
            Assert.Equal("1", ((Txt)m.Answers[2].ResponseData).Properties["txtvers"]);
        }

        [Fact]
        public void PipeServerSendsSubscribedHostsAndManualAddResultWithLengthPrefix()
        {
            // The process id in the pipe name keeps test runs in different processes on different
            // pipes.
            string pipeName = "DiscoveryTests" + Process.GetCurrentProcess().Id;
            DiscoServerInstance server = new DiscoServerInstance(pipeName, 1);
            // The handler runs when the client's manualAdd arrives: it adds two hosts of different
            // models and then reports on the manual add through the callback it is given.
            server.OnDiscoManualAdd += (address, mar) =>
            {
                server.AddHost(host("00:0e:f1:00:00:09", (int)HostModel.eto_mongoose));
                server.AddHost(host("00:0e:f1:00:00:01", (int)HostModel.master_rooster));
                // Reported as Succeeded with the eto_mongoose model, yet the client below expects
                // UnsupportedModel back for this address, while its subscription lists only
                // master_rooster.
                mar(address, ManualAddComplete.Result.Succeeded, (int)HostModel.eto_mongoose);
            };
            server.Start();

            using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                // Waits at most 5000 ms for the server's pipe; a timeout throws and fails the
                // test.
                client.Connect(5000);
                DiscoMessage subscription = new DiscoMessage();
                subscription.messageType = DiscoMessage.MessageType.subscription;
                subscription.subscriptionMsg = new Subscription();
                // Subscribes to master_rooster hosts only.
                subscription.subscriptionMsg.hostModels.Add((int)HostModel.master_rooster);
                // The subscription goes out before the manual add, so it is in force by the time
                // the handler adds hosts.
                write(client, subscription);
                DiscoMessage manualAdd = new DiscoMessage();
                manualAdd.messageType = DiscoMessage.MessageType.manualAdd;
                manualAdd.manualAddMsg = new ManualAdd();
                manualAdd.manualAddMsg.ipAddress = "169.254.1.2";
                write(client, manualAdd);

                // The first frame back must be the master_rooster host; the eto_mongoose host
                // added just before it is expected not to reach this client at all.
                DiscoMessage added = read(client);
                Assert.Equal(DiscoMessage.MessageType.addHost, added.messageType);
                Assert.Equal("00:0e:f1:00:00:01", added.addHostMsg.host.mac);
                // Completion arrives after the host add, in the order the handler acted.
                DiscoMessage complete = read(client);
                Assert.Equal(DiscoMessage.MessageType.manualAddComplete, complete.messageType);
                Assert.Equal("169.254.1.2", complete.manualAddCompleteMsg.address);
                Assert.Equal(ManualAddComplete.Result.UnsupportedModel, complete.manualAddCompleteMsg.result);
            }
        }

        // Service, two device stand-ins and the harness: the service in one network namespace, the devices in another.
        // Device 1 announces itself to the service; device 2 announces to itself and is found by manual add.
        [Fact]
        public void HarnessFindsLocatesRenamesAndLosesDevicesInNetworkNamespaces()
        {
            // Linux limits interface names to 15 characters; 'eldt', a process id of up to seven
            // digits and one letter stay within it, and the id keeps namespaces, links and folder
            // apart between runs.
            string id = Process.GetCurrentProcess().Id.ToString();
            string svcNs = "eldt" + id + "s", devNs = "eldt" + id + "d";
            // The folder is the working directory of every process, and the service is given
            // config.xml inside it; it is deleted with its contents at the end.
            string dir = Path.Combine(Path.GetTempPath(), "eldt" + id);
            Directory.CreateDirectory(dir);
            // Both namespaces exist from here on; the finally block deletes them.
            DiscoveryRun.Ip("netns add " + svcNs);
            DiscoveryRun.Ip("netns add " + devNs);
            List<DiscoveryRun> runs = new List<DiscoveryRun>();
            try
            {
                // A veth pair is a link with two ends: one end goes into each namespace, so
                // service and devices share one link-local segment.
                DiscoveryRun.Ip("link add eldt" + id + "a type veth peer name eldt" + id + "b");
                DiscoveryRun.Ip("link set eldt" + id + "a netns " + svcNs);
                DiscoveryRun.Ip("link set eldt" + id + "b netns " + devNs);
                DiscoveryRun.Ip("-n " + svcNs + " addr add 169.254.1.1/16 dev eldt" + id + "a");
                DiscoveryRun.Ip("-n " + devNs + " addr add 169.254.1.2/16 dev eldt" + id + "b");
                DiscoveryRun.Ip("-n " + devNs + " addr add 169.254.1.3/16 dev eldt" + id + "b");
                // lo up: the host unreachable error of a failed connect comes back through it
                DiscoveryRun.Ip("-n " + svcNs + " link set lo up");
                // Both ends must be up before any process starts sending.
                DiscoveryRun.Ip("-n " + svcNs + " link set eldt" + id + "a up");
                DiscoveryRun.Ip("-n " + devNs + " link set eldt" + id + "b up");

                // Both devices run the same executable; each gets its own MAC, name, a number, its
                // own address and the address it announces to.
                string device = DiscoveryRun.ProjectOutput(Path.Combine("stubs", "RoosterDevice"), "RoosterDevice.exe");
                // The config path is quoted because the temp folder may contain spaces.
                DiscoveryRun service = new DiscoveryRun(svcNs, DiscoveryRun.ProjectOutput("011_ElsalixLinkService", "ElsalixLinkService.exe"), "\"" + Path.Combine(dir, "config.xml") + "\"", dir);
                runs.Add(service);
                // Nothing else starts until the service prints 'running', so device1's
                // announcement has a receiver.
                Assert.True(service.WaitFor("running", 20), service.Output);
                DiscoveryRun device1 = new DiscoveryRun(devNs, device, "00:11:22:33:44:01 Dev1 301 169.254.1.2 169.254.1.1", dir);
                runs.Add(device1);
                DiscoveryRun device2 = new DiscoveryRun(devNs, device, "00:11:22:33:44:02 Dev2 301 169.254.1.3 169.254.1.3", dir);
                runs.Add(device2);
                // The && stops at the first failure, so device2 is only waited for once device1 is
                // running.
                Assert.True(device1.WaitFor("running", 20) && device2.WaitFor("running", 20), device1.Output + device2.Output);
                // The harness runs outside both namespaces, as no namespace is passed.
                DiscoveryRun harness = new DiscoveryRun(null, DiscoveryRun.ProjectOutput("003_HostDiscovery", "HostDiscovery.exe"), "", dir);
                // Placed first in the list so the finally block disposes the harness before the
                // service and devices.
                runs.Insert(0, harness);

                // 's' starts listening; device1's announcement must then show up as an added host
                // with its MAC, address and name.
                harness.Send("s");
                Assert.True(harness.WaitFor("Added Host: 00:11:22:33:44:01, 169.254.1.2, Dev1", 20), harness.Output);
                // Manual add of device2's address with 5 as the last argument; once the success
                // line is seen, the host line must already be in the output.
                harness.Send("f 169.254.1.3 5");
                Assert.True(harness.WaitFor("Manually Add 169.254.1.3: Succeeded", 20), harness.Output);
                Assert.Contains("Added Host: 00:11:22:33:44:02, 169.254.1.3, Dev2", harness.Output);
                // No address in either namespace is .99, so this add must report Failed within 20
                // s.
                harness.Send("f 169.254.1.99 5");
                Assert.True(harness.WaitFor("Manually Add 169.254.1.99: Failed", 20), harness.Output);
                // Locate is switched on and then off, each change confirmed by the harness within
                // 10 s.
                harness.Send("l 00:11:22:33:44:01 on");
                Assert.True(harness.WaitFor("Locate on HAL at 00:11:22:33:44:01 is now on", 10), harness.Output);
                harness.Send("l 00:11:22:33:44:01 off");
                Assert.True(harness.WaitFor("Locate on HAL at 00:11:22:33:44:01 is now off", 10), harness.Output);
                // The rename must come back as an updated host with the same MAC and address.
                harness.Send("r 00:11:22:33:44:01 NewName");
                Assert.True(harness.WaitFor("Updated Host: 00:11:22:33:44:01, 169.254.1.2, NewName", 10), harness.Output);
                // Ending device1 through its stdin must make the harness report the host removed.
                device1.Send("q");
                Assert.True(harness.WaitFor("Removed Host: 00:11:22:33:44:01", 10), harness.Output);
                // 'q' ends the harness; Dispose still closes stdin, waits and kills it after 10 s
                // if it has not ended.
                harness.Send("q");
            }
            finally
            {
                // Every started process is disposed even after a failed assert: stdin closed, then
                // killed if still running after 10 s.
                foreach (DiscoveryRun run in runs)
                {
                    run.Dispose();
                }
                DiscoveryRun.Ip("netns delete " + svcNs);
                DiscoveryRun.Ip("netns delete " + devNs);
                // Deletes the folder recursively, with whatever the processes wrote into it.
                Directory.Delete(dir, true);
            }
        }

        // Find, locate and rename typed before s: the harness says so and takes the next command.
        [Fact]
        public void HarnessCommandsBeforeStartListeningLeaveItRunning()
        {
            // A separate folder, named by process id, serves as the harness's working directory.
            string dir = Path.Combine(Path.GetTempPath(), "eldh" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            DiscoveryRun harness = new DiscoveryRun(null, DiscoveryRun.ProjectOutput("003_HostDiscovery", "HostDiscovery.exe"), "", dir);
            try
            {
                harness.Send("f 169.254.1.3 5");
                harness.Send("l 00:11:22:33:44:01 on");
                harness.Send("r 00:11:22:33:44:01 NewName");
                // None of the commands before this has a listener behind it; if any of them ended
                // the harness, 'h' would go unanswered, so the help text awaited below shows it
                // kept reading commands.
                harness.Send("h");
                Assert.True(harness.WaitFor("Available commands:", 20), harness.Output);
            }
            finally
            {
                // Dispose closes stdin, which ends the harness, or kills it after 10 s.
                harness.Dispose();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Writes a DNS name: each label as one length byte then its ASCII bytes, then a closing
        /// zero byte; callers that follow the name with a pointer or use it as TXT data remove that
        /// zero.
        /// </summary>
        private static void name(List<byte> packet, params string[] labels)
        {
            foreach (string label in labels)
            {
                packet.Add((byte)label.Length);
                packet.AddRange(Encoding.ASCII.GetBytes(label));
            }
            packet.Add(0);
        }

        /// <summary>
        /// Builds a host record with only a MAC, a model number and a default-constructed version.
        /// </summary>
        private static HostRecord host(string mac, int model)
        {
            HostRecord h = new HostRecord();
            h.mac = mac;
            h.hostModel = model;
            h.version = new Elsalix.common.messages.discovery.Version();
            return h;
        }

        // 4-byte little-endian length, then the message
        private static void write(Stream pipe, DiscoMessage msg)
        {
            // The message is serialised into memory first so its length is known before the prefix
            // is written.
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, msg);
            int n = (int)body.Length;
            // The length goes out little-endian by shifting: a 300-byte body gives 0x2C, 0x01, 0,
            // 0.
            pipe.Write(new byte[] { (byte)n, (byte)(n >> 8), (byte)(n >> 16), (byte)(n >> 24) }, 0, 4);
            pipe.Write(body.ToArray(), 0, n);
            // Flushes so the server sees the whole frame now rather than when a buffer fills.
            pipe.Flush();
        }

        private static DiscoMessage read(Stream pipe)
        {
            // The read runs on a task so a missing reply fails the test after 5 s instead of
            // blocking forever on pipe.Read.
            Task<DiscoMessage> reading = Task.Run(() =>
            {
                byte[] prefix = readExactly(pipe, 4);
                // Reassembles the little-endian length that write produces: 0x2C, 0x01, 0, 0 gives
                // 300.
                int n = prefix[0] | (prefix[1] << 8) | (prefix[2] << 16) | (prefix[3] << 24);
                // Reads exactly that many bytes, so the protobuf parser sees one message and
                // nothing of the next.
                return Serializer.Deserialize<DiscoMessage>(new MemoryStream(readExactly(pipe, n)));
            });
            Assert.True(reading.Wait(5000));
            return reading.Result;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until all n are in; a read
        /// of 0 means the other end closed and becomes EndOfStreamException rather than a short
        /// array.
        /// </summary>
        private static byte[] readExactly(Stream pipe, int n)
        {
            byte[] bytes = new byte[n];
            int done = 0;
            while (done < n)
            {
                int count = pipe.Read(bytes, done, n - done);
                if (count == 0)
                {
                    throw new EndOfStreamException();
                }
                done += count;
            }
            return bytes;
        }
    }
}
