using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Melralix.UI.Services
{
    /// <summary>
    /// Makes sure only one copy of the application keeps running by using a named system mutex and
    /// a check of running processes with the same name. A copy that cannot take the mutex shuts
    /// itself down.
    /// </summary>
    public static class SingleInstanceService
    {
        static Mutex applicationMutex;
        /// <summary>
        /// This is the global ID of the application entered in Mutex.
        /// </summary>
        private const string mutexID = "BravoTor_k22h3j05g5jdj";
        public static void EnforceSingleInstance(Application currentApp)
        {
            bool isOwn = false;

            try
            {
                // WaitOne with a zero timeout returns at once; if creating or waiting on the mutex
                // throws, isOwn stays false and this copy shuts down.
                applicationMutex = new Mutex(false, mutexID);
                isOwn = applicationMutex.WaitOne(0, false);
            }
            catch (Exception)
            {
            }

            if (isOwn == true)
            {
                // Even the mutex owner checks for other processes with this executable's name, in
                // case one runs without holding the mutex.
                Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
                if (processes.Length > 1)
                {
                    // Processes are sorted by start time so the first one is the oldest.
                    processes = processes.OrderBy(x => x.StartTime).ToArray();
                    var firstProcess = processes.First();
                    // If the oldest process still responds, this copy exits; if it hangs, it is
                    // killed and this copy keeps running.
                    if (firstProcess.Responding == true)
                    {
                        currentApp.Shutdown();
                    }
                    else
                    {
                        firstProcess.Kill();
                    }
                }
                // Allow single instance code to perform cleanup operations
                applicationMutex.ReleaseMutex();
            }
            else
            {
                currentApp.Shutdown();
            }
        }

    }

}
