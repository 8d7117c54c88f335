using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Store.Tests
{
    /// <summary>Helpers that several test classes share.</summary>
    internal static class TestSupport
    {
        /// <summary>No SQL Server here: a loopback port that refuses the connection.</summary>
        internal const string NoSqlServer = "Data Source=127.0.0.1,1;Initial Catalog=store;User ID=sa;Password=x;Connect Timeout=2";

        /// <summary>A loopback port that was free a moment ago.</summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Reads one SQLite row of "k as id, 'pk' as name" pairs (k = 1 .. the proxy's type count), as
        /// joined tables return their keys, through the multi-mapping proxy type's ReadAndMapItems.
        /// </summary>
        internal static string MapRepeatedIds(Type proxy, Delegate map, string splitOn)
        {
            using (var cn = new System.Data.SQLite.SQLiteConnection("Data Source=:memory:"))
            {
                cn.Open();
                var cmd = cn.CreateCommand();
                cmd.CommandText = "select " + string.Join(", ", Enumerable.Range(1, proxy.GetGenericArguments().Length).Select(i => i + " as id, 'p" + i + "' as name"));
                var method = proxy.GetMethod("ReadAndMapItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).MakeGenericMethod(typeof(string));
                return string.Join(";", (System.Collections.Generic.IEnumerable<string>)method.Invoke(null, new object[] { cmd.ExecuteReader(), map, splitOn, true }));
            }
        }

        /// <summary>A new empty folder under the temporary path.</summary>
        internal static string TempDir(string prefix)
        {
            string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Waits (bounded) until done holds; false if it still does not after the seconds.</summary>
        internal static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime deadline = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > deadline)
                    return false;
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// The named log file's text from each "log" folder beside the program, read while the
        /// program may still write it. Where "Log" (010's own loggers) stands beside "log" (042
        /// LogHelper), Mono's MONO_IOMAP=all may append to the file in either; on Windows they are one.
        /// </summary>
        internal static string ReadLogs(string name)
        {
            var text = new StringBuilder();
            foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
            {
                string file = Path.Combine(dir, name);
                if (!string.Equals(Path.GetFileName(dir), "log", StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
                    continue;
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(fs, Encoding.UTF8))
                    text.Append(reader.ReadToEnd());
            }
            return text.ToString();
        }

        /// <summary>How many times part stands in text.</summary>
        internal static int Count(string text, string part)
        {
            int n = 0;
            for (int i = text.IndexOf(part, StringComparison.Ordinal); i >= 0; i = text.IndexOf(part, i + part.Length, StringComparison.Ordinal))
                n++;
            return n;
        }

        /// <summary>Ends a process the test started, if it still runs, and waits (bounded) for its end.</summary>
        internal static void Stop(Process p)
        {
            try
            {
                if (!p.HasExited) p.Kill();
                p.WaitForExit(10000);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Runs the job in an application domain of its own with the given settings file;
        /// unloading it ends whatever the job left running and drops its static state.
        /// </summary>
        internal static T InDomain<TRunner, T>(string config, Func<TRunner, T> job) where TRunner : MarshalByRefObject
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain(typeof(TRunner).FullName, null, setup);
            try
            {
                return job((TRunner)domain.CreateInstanceAndUnwrap(typeof(TRunner).Assembly.FullName, typeof(TRunner).FullName));
            }
            finally
            {
                // A thread the job started a moment before is let start first: Mono's unload can
                // abort a thread still starting in the domain, which ends the whole process
                // (an assertion on its ThreadAbortException, seen in CI).
                Thread.Sleep(500);
                AppDomain.Unload(domain);
            }
        }
    }
}
