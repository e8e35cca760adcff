// Stand-in Rooster device: serves Ops (TCP 4993) and meters (TCP 4992/4995) on the address given
// as the first argument, e.g. mono RoosterDevice.exe 127.0.0.23
using System;
using System.Net;
using System.Threading;

namespace RoosterDevice
{
    public class Program
    {
        public static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args[0]);
            var ops = new OpsService();
            ops.Start(address);
            var meters = new MeterService();
            meters.Start(address);
            Console.WriteLine("RoosterDevice: Ops and meters on " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
