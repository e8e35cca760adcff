// Stand-in for a Rooster HAL device (hardware, not served by any registry), for runs and tests under Mono.
// Arguments: <mac> <name> <model> <own address> <announce address> [<firmware version>, default 1.0.0.1]; it serves
// discovery (UDP/TCP 4994), Ops (TCP 4993) and meters (TCP 4992/4995) on its own address, until stdin closes or a line
// starting with 'q'. On stdin, as the device would by itself (a panel, a wall remote): "set <blockId> <parameterId>
// <value>" changes a parameter, "preset <presetId> on|off" turns a preset on or off, "selector <presetGroupId> <index>"
// chooses a selector's preset (-1: none), "link <linkId> <value>" moves a link, "control <deviceId> <controlId> <value>"
// changes a control's value. A reboot (asked for, or after a firmware update, which brings firmware 1.0.0 with the next
// build number) closes every connection and serves again a second later.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;

namespace RoosterDevice
{
    class Program
    {
        private const int REBOOT_TIME = 1000;

        private static readonly object _lock = new object();
        private static DiscoveryService _discovery;
        private static OpsService _ops;
        private static MeterService _meters;
        private static DeviceState _state;
        private static IPAddress _address;

        static void Main(string[] args)
        {
            if (args.Length != 5 && args.Length != 6)
            {
                Console.WriteLine("usage: RoosterDevice <mac> <name> <model> <own address> <announce address> [<firmware version>]");
                return;
            }

            _address = IPAddress.Parse(args[3]);
            _state = new DeviceState(args[0], args[1], Convert.ToInt32(args[2]), _address, args.Length == 6 ? args[5].Split('.').Select(uint.Parse).ToArray() : null);
            ConfigStore store = new ConfigStore();
            _discovery = new DiscoveryService(_state, IPAddress.Parse(args[4]));
            _ops = new OpsService(_state, store);
            _ops.RebootRequested += reboot;
            _meters = new MeterService();
            start();
            Console.WriteLine("Rooster device " + args[0] + " running at " + args[3]);

            string line;
            while ((line = Console.ReadLine()) != null && !line.StartsWith("q"))
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                uint blockId, parameterId;
                float value;
                int index;
                if (words.Length == 4 && words[0] == "set" && uint.TryParse(words[1], out blockId) && uint.TryParse(words[2], out parameterId) &&
                    float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    _ops.ChangeBlockParameter(blockId, parameterId, value);
                    Console.WriteLine("parameter " + parameterId + " set to " + value.ToString(CultureInfo.InvariantCulture));
                }
                else if (words.Length == 3 && words[0] == "preset" && uint.TryParse(words[1], out blockId) && (words[2] == "on" || words[2] == "off"))
                {
                    _ops.ChangePreset(blockId, words[2] == "on");
                }
                else if (words.Length == 3 && words[0] == "selector" && uint.TryParse(words[1], out blockId) && int.TryParse(words[2], out index))
                {
                    _ops.ChangeSelector(blockId, index);
                }
                else if (words.Length == 3 && words[0] == "link" && uint.TryParse(words[1], out blockId) &&
                    float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    _ops.ChangeLink(blockId, value);
                }
                else if (words.Length == 4 && words[0] == "control" && uint.TryParse(words[1], out blockId) && uint.TryParse(words[2], out parameterId))
                {
                    _ops.ChangeControl(blockId, parameterId, words[3]);
                }
            }

            lock (_lock)
            {
                stop();
            }
            store.Dispose();
        }

        private static void start()
        {
            _discovery.Start();
            _ops.Start(_address);
            _meters.Start(_address);
        }

        private static void stop()
        {
            _meters.Stop();
            _ops.Stop();
            _discovery.Stop();
        }

        private static void reboot()
        {
            lock (_lock)
            {
                Console.WriteLine("rebooting");
                stop();
                _state.Reset();
                Thread.Sleep(REBOOT_TIME);
                start();
                Console.WriteLine("Rooster device " + _state.Mac + " running again at " + _address);
            }
        }
    }
}
