// Runs test code with its sockets in a network namespace: a thread of its own joins the namespace (setns) and runs it,
// so what the code connects to is reached inside the namespace, never through the machine's own addresses.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Program.Tests
{
    internal static class NetworkNamespace
    {
        /// <summary>
        /// The namespace type given to setns, so only a network namespace is accepted.
        /// </summary>
        private const int CLONE_NEWNET = 0x40000000;
        private const int O_RDONLY = 0;

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int setns(int fd, int nstype);

        [DllImport("libc")]
        private static extern int close(int fd);

        // Runs the action on a thread in the namespace (made by "ip netns add"); fails when it does not end in time.
        internal static void Run(string name, int seconds, Action action)
        {
            Exception failure = null;
            // setns moves only the calling thread, so the action runs on a new thread and the
            // caller's namespace stays untouched.
            Thread thread = new Thread(() =>
            {
                try
                {
                    join(name);
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            // A background thread cannot keep the process alive if it is left running after a
            // timeout.
            thread.IsBackground = true;
            thread.Start();
            // On a timeout the thread is left running in the namespace, and the timeout is thrown
            // without waiting for it.
            if (!thread.Join(seconds * 1000))
            {
                throw new TimeoutException("The test code in the network namespace " + name + " did not end within " + seconds + " s");
            }
            if (failure != null)
            {
                // Rethrown on the calling thread with the stack trace from the namespace thread.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        // The calling thread joins the namespace.
        private static void join(string name)
        {
            // Named namespaces appear as files under this directory.
            int fd = open("/var/run/netns/" + name, O_RDONLY);
            if (fd < 0)
            {
                // With SetLastError set, GetLastWin32Error returns errno on Unix.
                throw new InvalidOperationException("Cannot open the network namespace " + name + ": errno " + Marshal.GetLastWin32Error());
            }
            try
            {
                if (setns(fd, CLONE_NEWNET) != 0)
                {
                    throw new InvalidOperationException("Cannot join the network namespace " + name + ": errno " + Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // The descriptor is closed either way. A thread that joined stays in the
                // namespace.
                close(fd);
            }
        }

        // Runs each task on a thread of its own in the namespace; the tasks a task of it starts with Task.Factory.StartNew
        // (as the view models do) run there too.
        internal class Scheduler : TaskScheduler
        {
            private readonly string _name;

            internal Scheduler(string name)
            {
                _name = name;
            }

            protected override void QueueTask(Task task)
            {
                // Each task gets a new thread, since only a thread that has joined the namespace
                // may run it.
                new Thread(() =>
                {
                    join(_name);
                    TryExecuteTask(task);
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Running a task inline would run it on the caller's thread, outside the namespace.
            /// </summary>
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return false;
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                // Queued tasks are handed straight to threads, so there are none held here to
                // report.
                return new Task[0];
            }
        }
    }
}
