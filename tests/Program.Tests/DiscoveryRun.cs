// Helpers for the discovery end-to-end test: network namespaces, and programs run under mono whose output is collected.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Program.Tests
{
    /// <summary>
    /// Runs one program and gathers its stdout and stderr, line by line, into a single buffer that
    /// the test can poll.
    /// </summary>
    internal class DiscoveryRun : IDisposable
    {
        private Process _process;
        private StringBuilder _output = new StringBuilder();

        // Starts "mono <exe> <args>", inside the network namespace when one is given.
        internal DiscoveryRun(string netns, string exe, string args, string workingDirectory)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = netns == null ? "mono" : "ip";
            // Only the exe path is quoted, so a path with spaces stays one argument. Args are
            // passed on as typed.
            info.Arguments = (netns == null ? "" : "netns exec " + netns + " mono ") + "\"" + exe + "\" " + args;
            info.WorkingDirectory = workingDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            _process = new Process();
            _process.StartInfo = info;
            // The data handlers run on threads of their own, so every touch of the StringBuilder
            // takes the lock. At end of stream Data is null, and AppendLine then adds only a
            // newline.
            _process.OutputDataReceived += (sender, e) => { lock (_output) { _output.AppendLine(e.Data); } };
            _process.ErrorDataReceived += (sender, e) => { lock (_output) { _output.AppendLine(e.Data); } };
            _process.Start();
            // The asynchronous reads can begin only after Start. Without them a full stdout or
            // stderr buffer could stall the child.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        internal string Output
        {
            get { lock (_output) { return _output.ToString(); } }
        }

        internal void Send(string line)
        {
            _process.StandardInput.WriteLine(line);
            _process.StandardInput.Flush();
        }

        // Waits up to the given seconds for the text in the output.
        internal bool WaitFor(string text, int seconds)
        {
            return Until(() => Output.Contains(text), seconds);
        }

        // Waits up to the given seconds for the condition.
        internal static bool Until(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the deadline, so one that turns true late still
            // counts. It is polled every 50 ms.
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Thread.Sleep(50);
            }
            return true;
        }

        // Closes stdin (the programs stop on that) and kills what has not ended after 10 s.
        public void Dispose()
        {
            try
            {
                _process.StandardInput.Close();
                if (!_process.WaitForExit(10000))
                {
                    _process.Kill();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        internal static void Ip(string args)
        {
            Process p = Process.Start(new ProcessStartInfo("ip", args) { UseShellExecute = false });
            p.WaitForExit(10000);
        }

        // The output folder of a project of the repository, built with the same configuration as the tests.
        internal static string ProjectOutput(string project, string exe)
        {
            // BaseDirectory ends in the build configuration folder, so .../bin/Debug gives
            // "Debug". Other projects are looked up under that same name.
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string configuration = Path.GetFileName(dir);
            // Walks up from the test output until the folder that holds Program.sln, taken as the
            // repository root.
            while (!File.Exists(Path.Combine(dir, "Program.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, project, "bin", configuration, exe);
        }
    }
}
