// Stand-in for a Rooster HAL device (hardware, not served by any registry), for runs and tests under Mono.
// Arguments: <mac> <name> <model> <own address> <announce address>; runs until stdin closes or a line starting with 'q'.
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

            DiscoveryService discovery = new DiscoveryService(args[0], args[1], Convert.ToInt32(args[2]), IPAddress.Parse(args[3]), IPAddress.Parse(args[4]));
            discovery.Start();
            Console.WriteLine("Rooster device " + args[0] + " running at " + args[3]);

            string line;
            while ((line = Console.ReadLine()) != null && !line.StartsWith("q"))
            {
            }

            discovery.Stop();
        }
    }
}
