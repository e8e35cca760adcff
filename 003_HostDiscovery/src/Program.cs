/*
 * Runs an interactive console loop that reads one-letter commands and drives an ElsalixLinkClient.
 * 's' creates the client, subscribes the event handlers and starts listening. 'f', 'l' and 'r'
 * each parse three space-separated fields and forward them as a manual add, a locate request or a
 * display-name change. Those three commands need 's' first: while the static client field is null
 * they print a hint and send nothing. Results come back through the event handlers, which print
 * what was reported and then show the prompt again.
 */
using System;

using Elsalix.common.messages.discovery;
using System.Net.Sockets;
using DiscoClientMessages;
using Elsalix.VelveTia.Network;

namespace Elsalix.Rooster.TestHarness.HostDiscovery
{
    class Program
    {
        private static bool _listening = false;
        static ElsalixLinkClient _elsalixLinkClient;

        /// <summary>
        /// Only the first character is checked, so "start" acts like 's'. Input matching no
        /// command, including an empty line, does nothing and the loop prompts again.
        /// </summary>
        static void Main(string[] args)
        {
            while (true)
            {
                prompt();
                string input = Console.ReadLine();
                if (input.StartsWith("q"))
                    return;
                else if (input.StartsWith("h"))
                    printHelp();
                else if (input.StartsWith("s"))
                    startListening();
                else if (input.StartsWith("f"))
                    find(input);
                else if (input.StartsWith("l"))
                    locate(input);
                else if (input.StartsWith("r"))
                    rename(input);
            }
        }

        private static void prompt()
        {
            Console.Write("cmd>");
        }

        private static void printHelp()
        {
            Console.WriteLine("Available commands:");
            Console.WriteLine("h\t\t - print this helpful message");
            Console.WriteLine("s\t\t - start listening for Roosters");
            Console.WriteLine("f <IP> <timeout> - find a Rooster at <IP>, waiting max <timeout> seconds");
            Console.WriteLine("l <mac> <on|off> - set the locate LED on the Rooster at <mac> on or off");
            Console.WriteLine("r <mac> <name> - set the display name of the Rooster at <mac> to <name>");
            Console.WriteLine("q\t\t - quit");
        }

        /// <summary>
        /// The _listening flag makes repeated 's' commands do nothing, so no second client is
        /// created and no handler is subscribed twice.
        /// </summary>
        private static void startListening()
        {
            if (!_listening)
            {
                _elsalixLinkClient = new ElsalixLinkClient();
                _elsalixLinkClient.OnAddHost += _elsalixLinkClient_OnAddHost;
                _elsalixLinkClient.OnUpdateHost += _elsalixLinkClient_OnUpdateHost;
                _elsalixLinkClient.OnRemoveHost += _elsalixLinkClient_OnRemoveHost;
                _elsalixLinkClient.OnManualAddComplete += _elsalixLinkClient_OnManualAddComplete;
                _elsalixLinkClient.OnLocate += _elsalixLinkClient_OnLocate;

                // The handlers are attached before StartListening so that events raised once
                // listening begins reach them.
                _elsalixLinkClient.StartListening(new int[] { 301 });
                _listening = true;
            }
        }

        private static void find(string input)
        {
            // A bare "f" (length under 2) is replaced by a built-in default command, which is then
            // echoed.
            if (input.Length < 2)
                input = "f 10.0.0.13 5";
            Console.WriteLine(input);
            string[] args = input.Split(' ');

            if (args.Length != 3)
            {
                Console.WriteLine("bad input string; arg count = " + args.Length);
                return;
            }

            string ip = args[1];
            string sTimeout = args[2];

            uint timeout = 0;
            try
            {
                // Convert.ToUInt32 throws on non-numeric or negative text such as "-1", which the
                // catch reports and ignores. The help text gives the unit as seconds.
                timeout = Convert.ToUInt32(sTimeout);
            }
            catch
            {
                Console.WriteLine("bad timeout: " + sTimeout);
                return;
            }

            // Arguments are parsed before the client check, so format errors are reported even
            // when not listening.
            if (_elsalixLinkClient == null)
            {
                Console.WriteLine("not listening; use s first");
                return;
            }
            _elsalixLinkClient.ManualAdd(ip, timeout);
        }

        private static void locate(string input)
        {
            if (input.Length < 2)
            {
                input = "l 00:e0:4b:23:9d:e8 on";
                Console.WriteLine(input);
            }
            string[] args = input.Split(' ');

            if (args.Length != 3)
            {
                Console.WriteLine("bad input string; arg count = " + args.Length);
                return;
            }

            string MAC = args[1];
            string sLocateOn = args[2];

            bool locateOn = false;
            // Only the exact lowercase "on" turns the LED on. "ON", "yes" or anything else sends
            // off.
            if (sLocateOn == "on")
                locateOn = true;

            if (_elsalixLinkClient == null)
            {
                Console.WriteLine("not listening; use s first");
                return;
            }
            _elsalixLinkClient.SendLocate(MAC, locateOn);
        }

        private static void rename(string input)
        {
            if (input.Length < 2)
            {
                input = "f 00:e0:4b:23:9d:e8 newName";
                Console.WriteLine(input);
            }
            // A display name containing spaces splits into more than 3 fields and is rejected, so
            // names must be a single word.
            string[] args = input.Split(' ');

            if (args.Length != 3)
            {
                Console.WriteLine("bad input string; arg count = " + args.Length);
                return;
            }

            string MAC = args[1];
            string displayName = args[2];

            if (_elsalixLinkClient == null)
            {
                Console.WriteLine("not listening; use s first");
                return;
            }
            _elsalixLinkClient.SendDisplayName(MAC, displayName);
        }

        /// <summary>
        /// Each handler prints its event and then calls prompt(), so "cmd&gt;" appears again after
        /// the event output.
        /// </summary>
        static void _elsalixLinkClient_OnLocate(string MAC, bool locateOn)
        {
            string locate = "off";
            if (locateOn)
                locate = "on";
            Console.WriteLine("Locate on HAL at " + MAC + " is now " + locate);
            prompt();

        }
        static void _elsalixLinkClient_OnManualAddComplete(ManualAddComplete macMsg)
        {
            Console.WriteLine("Manually Add " + macMsg.address + ": " + macMsg.result);
            prompt();
        }

        static void _elsalixLinkClient_OnRemoveHost(string MAC)
        {
            Console.WriteLine("Removed Host: " + MAC);
            prompt();
        }

        static void _elsalixLinkClient_OnUpdateHost(HostRecord hostRecord)
        {
            Console.WriteLine("Updated Host: " + hostRecord.mac + ", " + hostRecord.llAddress + ", " + hostRecord.displayName + ", " + hostRecord.healthStatus);
            prompt();
        }

        /// <summary>
        /// Unlike the update handler, this also prints the host version as
        /// major.minor.revision.build.
        /// </summary>
        static void _elsalixLinkClient_OnAddHost(HostRecord hostRecord)
        {
            Console.WriteLine("Added Host: " + hostRecord.mac + ", " + hostRecord.llAddress + ", " + hostRecord.displayName + ", " + hostRecord.healthStatus + ", " + hostRecord.version.major + "." + hostRecord.version.minor + "." + hostRecord.version.revision + "." + hostRecord.version.build);
            prompt();
        }
    }
}
