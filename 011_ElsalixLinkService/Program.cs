// Runs the ElsalixLink service under the service control manager or, started from a console, until Enter.
// Argument: the path of the link local address configuration file (default: ElsalixLinkServiceConfig.xml beside the exe).
using System;
using System.IO;
using System.ServiceProcess;

namespace Elsalix.NorteVik
{
    static class Program
    {
        static void Main(string[] args)
        {
            string configFileName = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElsalixLinkServiceConfig.xml");
            ElsalixLinkService service = new ElsalixLinkService(configFileName);

            // Mono says a console is never interactive, and runs services with mono-service instead.
            if (Environment.UserInteractive || System.Type.GetType("Mono.Runtime") != null)
            {
                service.StartService();
                Console.WriteLine("ElsalixLink service running, press Enter to stop.");
                Console.ReadLine();
                service.StopService();
            }
            else
            {
                ServiceBase.Run(service);
            }
            // The connections to the devices run on their own threads.
            Environment.Exit(0);
        }
    }
}
