// Stand-in for a Rooster HAL device (hardware, not served by any registry), for runs and tests under Mono.
// Arguments: <mac> <name> <model> <own address> <announce address>; it serves discovery (UDP/TCP 4994),
// Ops (TCP 4993) and meters (TCP 4992/4995) on its own address, until stdin closes or a line starting with 'q'.
using System;
using System.Net;

namespace RoosterDevice
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.WriteLine("usage: RoosterDevice <mac> <name> <model> <own address> <announce address>");
                return;
            }

            IPAddress address = IPAddress.Parse(args[3]);
            DiscoveryService discovery = new DiscoveryService(args[0], args[1], Convert.ToInt32(args[2]), address, IPAddress.Parse(args[4]));
            discovery.Start();
            OpsService ops = new OpsService();
            ops.Start(address);
            MeterService meters = new MeterService();
            meters.Start(address);
            Console.WriteLine("Rooster device " + args[0] + " running at " + args[3]);

            string line;
            while ((line = Console.ReadLine()) != null && !line.StartsWith("q"))
            {
            }

            meters.Stop();
            ops.Stop();
            discovery.Stop();
        }
    }
}
