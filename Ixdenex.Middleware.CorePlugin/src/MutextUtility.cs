using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdenex.Middleware.CorePlugin
{
    /// <summary>
    /// Named-mutex locks that keep one host per system type and one copy per plug-in; the mutexes
    /// taken stay held for the life of the process.
    /// </summary>
    static class MutextUtility
    {
        private static readonly List<Mutex> heldMutexes = new List<Mutex>();

        /// <summary>
        /// Takes the named mutex; returns true when another copy already holds it.
        /// </summary>
        public static bool InstallMutex(string name)
        {
            bool createdNew;
            var mutex = new Mutex(true, name, out createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                return true;
            }
            lock (heldMutexes)
            {
                heldMutexes.Add(mutex);
            }
            return false;
        }

        /// <summary>
        /// Waits up to timeout for the copy holding the named mutex to exit; returns true once
        /// this process holds it.
        /// </summary>
        public static bool InstallMutexUtilAnotherExit(string name, TimeSpan timeout)
        {
            var mutex = new Mutex(false, name);
            bool acquired;
            try
            {
                acquired = mutex.WaitOne(timeout);
            }
            catch (AbandonedMutexException)
            {
                acquired = true;
            }
            if (!acquired)
            {
                mutex.Dispose();
                return false;
            }
            lock (heldMutexes)
            {
                heldMutexes.Add(mutex);
            }
            return true;
        }

        /// <summary>
        /// True when some process holds the named mutex; this process does not take it.
        /// </summary>
        public static bool HasAnotherInstance(string name)
        {
            Mutex mutex;
            if (Mutex.TryOpenExisting(name, out mutex))
            {
                mutex.Dispose();
                return true;
            }
            return false;
        }
    }
}
