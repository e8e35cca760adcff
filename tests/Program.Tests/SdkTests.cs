/*
 * Integration tests for the device client run against a device fixture that xUnit builds once for
 * the SdkTests class and disposes after the class's last test. The fixture starts an ops service
 * and a meter service on one address. Each test opens its own RemoteAdapter or MeterChannel to
 * that address and disconnects it in a finally block, so a failed assertion still leaves the
 * services free for the next test. OpsRequest builds a bare ops envelope whose reference id comes
 * from the adapter. One test stops the ops service and starts it again before returning, so the
 * shared fixture is running again for the tests after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.common.messages;
using Elsalix.common.messages.exception;
using Elsalix.common.messages.ops;
using Elsalix.Rooster.Comm;
using RoosterDevice;
using Xunit;

namespace Program.Tests
{
    // The stand-in device serves Ops and meters on ROOSTER_DEVICE_ADDRESS (default 127.0.0.23).
    public class SdkDeviceFixture : IDisposable
    {
        /// <summary>
        /// Read once per fixture. When the environment variable is set, it must hold text that
        /// IPAddress.Parse accepts; otherwise building the fixture throws and every test in the
        /// class fails.
        /// </summary>
        public IPAddress Address = IPAddress.Parse(Environment.GetEnvironmentVariable("ROOSTER_DEVICE_ADDRESS") ?? "127.0.0.23");
        public OpsService Ops = new OpsService();
        public MeterService Meters = new MeterService();

        /// <summary>
        /// Both services start on the one address before any test runs, and the remote adapters and
        /// the meter channel connect to it.
        /// </summary>
        public SdkDeviceFixture()
        {
            Ops.Start(Address);
            Meters.Start(Address);
        }

        /// <summary>
        /// xUnit calls this after the class's last test; the ops service stops first, then the
        /// meters.
        /// </summary>
        public void Dispose()
        {
            Ops.Stop();
            Meters.Stop();
        }
    }

    public class SdkTests : IClassFixture<SdkDeviceFixture>
    {
        private readonly SdkDeviceFixture _device;

        public SdkTests(SdkDeviceFixture device)
        {
            _device = device;
        }

        /// <summary>
        /// Builds an envelope carrying one ops message of the given type, with a reference id taken
        /// from the adapter so a reply can be matched to it by refId. Callers fill the message's
        /// payload (debug, config, blocks and so on) afterwards through opsMessages[0].
        /// </summary>
        private static Envelope OpsRequest(Adapter adapter, Envelope.Command command, OpsMessage.MessageType type)
        {
            var opsMessage = new OpsMessage();
            opsMessage.messageType = type;
            opsMessage.refId = adapter.GetNextRefId();
            var env = new Envelope();
            env.command = command;
            env.messageType = Envelope.MessageType.ops;
            env.opsMessages.Add(opsMessage);
            return env;
        }

        [Fact]
        public void RemoteAdapterSubscribesAndGetsSynchronousReply()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            try
            {
                // A synchronous round trip must echo the request's refId and SQL text in a
                // WriteResponse; a different refId would mean the adapter handed back some other
                // reply.
                Envelope request = adapter.CreateSyncUpdateMsg("UPDATE Parameter SET WorkingValue = 1");
                Envelope reply = adapter.SendSynchMsg(request);

                Assert.Equal(Envelope.MessageType.ops, reply.messageType);
                Assert.Equal(Envelope.Command.WriteResponse, reply.command);
                Assert.Equal(request.opsMessages[0].refId, reply.opsMessages[0].refId);
                Assert.Equal("UPDATE Parameter SET WorkingValue = 1", reply.opsMessages[0].syncUpdates[0].sql);
            }
            finally
            {
                adapter.Disconnect();
            }
        }

        [Fact]
        public void UnansweredRequestTimesOutWithAdapterException()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            try
            {
                // The device leaves a Debug DumpAllObjs request unanswered, so SendSynchMsg waits
                // out its timeout and returns an exception envelope at Error severity instead of
                // throwing.
                Envelope request = OpsRequest(adapter, Envelope.Command.WriteRequest, OpsMessage.MessageType.Debug);
                request.opsMessages[0].debug = new Debug { action = Debug.Action.DumpAllObjs };

                Envelope reply = adapter.SendSynchMsg(request);

                Assert.Equal(Envelope.MessageType.exception, reply.messageType);
                Assert.Equal("Synchronous Message Timed Out.", reply.exceptionMessage.exception.message);
                Assert.Equal(ExceptionSeverity.Error, reply.exceptionMessage.exception.severity);
            }
            finally
            {
                adapter.Disconnect();
            }
        }

        [Fact]
        public void QueuedWritesAreSentMergedAndReadBack()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            try
            {
                // Each Queue call appends one ops message to the queue and returns it for the
                // caller to fill. Send delivers them together, and the device keeps what it
                // received as LastRequest.
                var queue = new OpsMsgSendQueue(adapter);
                var block = new Block { action = Block.Action.Value, blockId = 21 };
                block.parameters.Add(new Block.Parameter { parameterId = 3, value = -12.5f });
                queue.QueueWriteReqMsg(OpsMessage.MessageType.blockControl).blocks.Add(block);
                queue.QueueControlWriteReqMsg(4, 9, Device.Action.Sync).sql = "UPDATE Control SET Value = 2";
                queue.QueueLinkWriteReqMsg(5, Link.Action.Value).value = 0.25f;
                queue.QueuePresetWriteReqMsg(6, Preset.Action.Value).value = true;
                queue.Send();

                Envelope received = _device.Ops.LastRequest;
                // The device must see the four messages in the order they were queued.
                Assert.Equal(new[] { OpsMessage.MessageType.Block, OpsMessage.MessageType.Device, OpsMessage.MessageType.Link, OpsMessage.MessageType.Preset },
                    received.opsMessages.Select(m => m.messageType).ToArray());

                // One read message asks for the same ids that were written: block 21 parameter 3,
                // device 4 control 9, link 5 and preset 6. The reply must carry back each written
                // value, so the queued writes were applied before this read.
                Envelope read = OpsRequest(adapter, Envelope.Command.ReadRequest, OpsMessage.MessageType.blockControl);
                var readBlock = new Block { action = Block.Action.Value, blockId = 21 };
                readBlock.parameters.Add(new Block.Parameter { parameterId = 3 });
                read.opsMessages[0].blocks.Add(readBlock);
                var readDevice = new Device { action = Device.Action.Sync, deviceId = 4 };
                readDevice.controls.Add(new Device.Control { controlId = 9 });
                read.opsMessages[0].devices.Add(readDevice);
                read.opsMessages[0].links.Add(new Link { action = Link.Action.Value, linkId = 5 });
                read.opsMessages[0].presets.Add(new Preset { action = Preset.Action.Value, presetId = 6 });

                Envelope reply = adapter.SendSynchMsg(read);

                Assert.Equal(Envelope.Command.ReadResponse, reply.command);
                Assert.Equal(-12.5f, reply.opsMessages[0].blocks[0].parameters[0].value);
                Assert.Equal("UPDATE Control SET Value = 2", reply.opsMessages[0].devices[0].controls[0].sql);
                Assert.Equal(0.25f, reply.opsMessages[0].links[0].value);
                Assert.True(reply.opsMessages[0].presets[0].value);
            }
            finally
            {
                adapter.Disconnect();
            }
        }

        [Fact]
        public void UnsolicitedDeviceMessageRaisesOnOpsMessage()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            try
            {
                var arrived = new ManualResetEvent(false);
                OpsMessage message = null;
                // The handler may run on another thread, so the event lets the test wait up to
                // three seconds before it reads message.
                adapter.OnOpsMessage += m => { message = m; arrived.Set(); };

                // The device pushes a change to block 30, parameter 1, value -6, with no request
                // from the adapter; it must reach the adapter as an OnOpsMessage event.
                _device.Ops.ChangeBlockParameter(30, 1, -6f);

                Assert.True(arrived.WaitOne(3000));
                Assert.Equal(OpsMessage.MessageType.blockControl, message.messageType);
                Assert.Equal(30u, message.blocks[0].blockId);
                Assert.Equal(-6f, message.blocks[0].parameters[0].value);
            }
            finally
            {
                adapter.Disconnect();
            }
        }

        [Fact]
        public void UnprocessableRequestRaisesOnExceptionMessage()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            try
            {
                ExceptionMessage exception = null;
                // The assertion follows SendSynchMsg with no wait, so the exception event must
                // already have been raised when the call returns; the reply itself is ignored.
                adapter.OnExceptionMessage += m => exception = m;
                Envelope request = OpsRequest(adapter, Envelope.Command.WriteRequest, OpsMessage.MessageType.Configuration);
                // A load of missing.rcf is expected to come back as an exception whose message
                // contains UnableToProcess.
                request.opsMessages[0].config = new Configuration { action = Configuration.Action.Load, filename = "missing.rcf" };

                adapter.SendSynchMsg(request);

                Assert.NotNull(exception);
                Assert.Contains("UnableToProcess", exception.exception.message);
            }
            finally
            {
                adapter.Disconnect();
            }
        }

        [Fact]
        public void DeviceClosingTheConnectionRaisesOnErrorOnce()
        {
            var adapter = new RemoteAdapter(_device.Address.ToString());
            int errors = 0;
            // Interlocked is used because the error handler can run on a thread other than the
            // test's.
            adapter.OnError += e => Interlocked.Increment(ref errors);
            try
            {
                // Stopping the ops service closes the adapter's connection from the device side.
                _device.Ops.Stop();
                // Polls until the first error arrives, giving up at the limit passed. The second's
                // sleep after it lets a duplicate OnError raised late be counted before the check
                // for exactly one.
                Assert.True(DiscoveryRun.Until(() => errors > 0, 10));
                Thread.Sleep(1000);

                Assert.Equal(1, errors);
            }
            finally
            {
                adapter.Disconnect();
                // Restarts the ops service so later tests sharing the fixture find it running;
                // being in finally, this happens even when an assertion fails.
                _device.Ops.Start(_device.Address);
            }
        }

        [Fact]
        public void MeterChannelDeliversDataForEnabledMeters()
        {
            var channel = new MeterChannel();
            var updated = new ManualResetEvent(false);
            var arrived = new ManualResetEvent(false);
            MeterData data = null;
            // Both handlers are attached before Connect, so no event raised during connection or
            // setup is missed.
            channel.OnActiveMeterListUpdated += r => updated.Set();
            channel.OnMeterDataArrived += d => { data = d; arrived.Set(); };
            try
            {
                channel.Connect(_device.Address);
                var setup = new MeterEnableSetup();
                setup.meterIds.Add(11);
                setup.meterIds.Add(12);
                // Enables meters 11 and 12. The data that arrives must carry the setup's refId and
                // list the meters in the order their ids were added.
                channel.UpdateActiveMeterList(setup);

                Assert.True(updated.WaitOne(3000));
                Assert.True(arrived.WaitOne(3000));
                Assert.Equal(setup.refId, data.refId);
                Assert.Equal(new uint[] { 11, 12 }, data.meterData.Select(m => m.meterId).ToArray());
            }
            finally
            {
                channel.Disconnect();
            }
            // Reached only when the assertions above passed; after Disconnect the channel must
            // report that it is not connected.
            Assert.False(channel.IsConnected);
        }

        [Fact]
        public void NullAdapterAnswersRequestWithRequestOffline()
        {
            var adapter = new NullAdapter();
            // Assert.Same: the null adapter hands back the very request object, not a new reply.
            Envelope request = adapter.CreateSyncUpdateMsg("UPDATE Block SET X = 1");

            Assert.Same(request, adapter.SendSynchMsg(request));
        }

        [Fact]
        public void ConnectingWhereNothingListensThrows()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once, so nothing
            // listens on that port when LocalAdapter connects.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The constructor connects straight away, so the SocketException comes from new
            // itself.
            Assert.Throws<SocketException>(() => new LocalAdapter(port));
        }
    }
}
