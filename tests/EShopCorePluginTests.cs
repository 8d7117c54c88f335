using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Ixdenex.Middleware.Plugins.EShopCore;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// A plug-in run by the plug-in host as its own process under Mono, from a folder that
    /// holds the plug-in library and the libraries it uses; what the plug-in logs is read from the
    /// host's console.
    /// </summary>
    internal static class PluginHost
    {
        internal const string HostExeName = "Ixdenex.Middleware.CorePlugin.exe";
        private static readonly string[] HostFiles = { HostExeName, "CommandLine.dll", "Newtonsoft.Json.dll", "Ixdenex.Abstracts.dll", "Dapper.dll" };
        private static string Bin => AppDomain.CurrentDomain.BaseDirectory;

        internal static string CopyHost()
        {
            string dir = TestSupport.TempDir("part027_host_");
            foreach (var f in HostFiles)
            {
                File.Copy(Path.Combine(Bin, f), Path.Combine(dir, f));
            }
            return dir;
        }

        /// <summary>A plug-in folder: the plug-in's library and every library of this build it uses.</summary>
        internal static string PluginFolder(Assembly plugin)
        {
            string dir = TestSupport.TempDir("part027_plugin_");
            var pending = new Stack<Assembly>(new[] { plugin });
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            while (pending.Count > 0)
            {
                var a = pending.Pop();
                string file = Path.Combine(Bin, Path.GetFileName(a.Location));
                if (!seen.Add(file) || !File.Exists(file)) continue;
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
                foreach (var name in a.GetReferencedAssemblies())
                {
                    try { pending.Push(Assembly.Load(name)); }
                    catch (FileNotFoundException) { }
                }
            }
            return dir;
        }

        /// <summary>The host in hostDir under Mono, with its streams redirected.</summary>
        internal static ProcessStartInfo StartInfo(string hostDir, string args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(hostDir, HostExeName) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = hostDir,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return info;
        }

        /// <summary>Starts a fresh copy of the host; what it writes to stdout and stderr goes to console.</summary>
        internal static Process Start(string args, StringBuilder console)
        {
            var p = new Process { StartInfo = StartInfo(CopyHost(), args) };
            p.OutputDataReceived += (s, e) => { lock (console) console.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { lock (console) console.AppendLine(e.Data); };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>Waits (bounded) until the console shows the text or the host has ended.</summary>
        internal static bool WaitFor(Process p, StringBuilder console, string text, int seconds = 60)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < until)
            {
                lock (console)
                {
                    if (console.ToString().Contains(text)) return true;
                }
                if (p.HasExited)
                {
                    p.WaitForExit();
                    lock (console) return console.ToString().Contains(text);
                }
                System.Threading.Thread.Sleep(200);
            }
            return false;
        }
    }

    /// <summary>The eShop-core plug-in (029) as the plug-in host loads it from its "eshopcore" folder.</summary>
    public class EShopCorePluginTests
    {
        private static string Args(string dir, string hostServer)
        {
            // System type 6 is eShopCore, the kind this plug-in serves.
            return "-t 6 -s SN0029 -c \"" + TestSupport.NoSqlServer + "\" -p -h \"" + hostServer + "\" -l \""
                + Path.Combine(dir, "Ixdenex.Middleware.Plugins.EShopCore.dll") + "\"";
        }

        [Fact]
        public void Host_LoadsThePluginWhichRunsTheLocalDbUpdateFirst()
        {
            string dir = PluginHost.PluginFolder(typeof(EShopCoreClientService).Assembly);
            var console = new StringBuilder();
            using (var p = PluginHost.Start(Args(dir, "127.0.0.1;127.0.0.1"), console))
            {
                try
                {
                    // The DB update executor runs its steps on the store database before any server
                    // is reached, and retries while that database cannot be had.
                    Assert.True(PluginHost.WaitFor(p, console, "UpdateDbAsync"), console.ToString());
                    Assert.Contains("开始数据库升级", console.ToString());
                    Assert.Contains("更新数据库时失败", console.ToString());
                    Assert.False(p.HasExited);
                }
                finally
                {
                    TestSupport.Stop(p);
                }
            }
        }

        [Fact]
        public void OneServerAddressOnly_InitFailsAndTheHostEndsWithOne()
        {
            string dir = PluginHost.PluginFolder(typeof(EShopCoreClientService).Assembly);
            var console = new StringBuilder();
            using (var p = PluginHost.Start(Args(dir, "127.0.0.1"), console))
            {
                try
                {
                    Assert.True(p.WaitForExit(60000), "the host did not end");
                    p.WaitForExit();
                    Assert.Equal(1, p.ExitCode);
                    Assert.Contains("没有提供足够的服务器数据", console.ToString());
                }
                finally
                {
                    TestSupport.Stop(p);
                }
            }
        }
    }
}
