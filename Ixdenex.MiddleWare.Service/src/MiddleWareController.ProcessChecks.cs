using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

// Pieces MiddleWareController.RunMiddleWareOperation calls: the DLL checksum record, the
// domain-address service and the function console.
namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareController
    {
        /// <summary>
        /// Records the MD5 of each library beside the middleware in the log, so a changed file can
        /// be told apart afterwards. The reference list the maker checked against is not in the first
        /// commit; nothing is compared or refused here.
        /// </summary>
        private static void CheckDLLMd5()
        {
            try
            {
                var sb = new StringBuilder();
                foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").OrderBy(f => f))
                {
                    sb.Append(Path.GetFileName(file)).Append('=')
                      .Append(Ixdenex.Global.MD5Helper.GetMD5HashFromByte(File.ReadAllBytes(file))).Append(';');
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("CheckDLLMd5", sb.ToString());
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("CheckDLLMd5", ex.ToString());
            }
        }

        /// <summary>
        /// The processes of a program by name (KillProcess, CheckRunning), as
        /// Process.GetProcessesByName gives them; under Mono a managed .exe started by Process.Start
        /// runs in a process of the runtime ("mono-sgen"), so those whose program (ProgramFile) has
        /// the name are added.
        /// </summary>
        internal static Process[] GetProcessesByName(string name)
        {
            var list = new System.Collections.Generic.List<Process>(Process.GetProcessesByName(name));
            if (Type.GetType("Mono.Runtime") == null)
                return list.ToArray();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string file = p.ProcessName.StartsWith("mono") ? ProgramFile(p) : null;
                    // The program's file name without ".exe"; its folder may be written with '\'.
                    if (file != null && string.Equals(Path.GetFileNameWithoutExtension(file.Substring(file.LastIndexOfAny(new[] { '/', '\\' }) + 1)), name, StringComparison.OrdinalIgnoreCase))
                        list.Add(p);
                }
                catch (Exception)
                {
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// The program file of a process: its main module, or under Mono, for a process of the
        /// runtime, the .exe its command line runs.
        /// </summary>
        internal static string ProgramFile(Process p)
        {
            if (Type.GetType("Mono.Runtime") != null && p.ProcessName.StartsWith("mono") && File.Exists("/proc/" + p.Id + "/cmdline"))
            {
                string exe = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0').Skip(1).FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
                if (exe != null)
                    return exe;
            }
            return p.MainModule.FileName;
        }
    }

    /// <summary>
    /// Stand-in: the maker's domain-address service, which looks the cloud servers' addresses up
    /// (modes "readonly", "nogeoip") on the maker's cloud, not reachable from here. Run records the
    /// modes asked for; the cloud addresses stay the settings' own.
    /// </summary>
    public class DomainAddressService
    {
        private static readonly DomainAddressService instance = new DomainAddressService();

        public static DomainAddressService Instance
        {
            get { return instance; }
        }

        public string[] Types { get; private set; } = new string[0];

        public void Run(string[] types)
        {
            Types = types ?? new string[0];
            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("DomainAddressService", "modes: " + string.Join(",", Types) + "; domain-address cloud not available");
        }
    }

    /// <summary>
    /// Starts the function console (Tiger.Function.Console.exe beside the middleware, named like
    /// GlobalConsoleHandler's Tiger.Global.Console.exe) with the database firewall and fake-port
    /// arguments, each Base64 text; the program is not part of this suite, so where it is missing
    /// that is logged.
    /// </summary>
    public static class FunctionConsoleHandler
    {
        public static void RunFunctionConsole(string firewall, string fakeport)
        {
            try
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tiger.Function.Console.exe");
                if (!File.Exists(exe))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("FunctionConsole", exe + " not found");
                    return;
                }
                if (MiddleWareController.CheckRunning("Tiger.Function.Console"))
                    return;
                var p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = exe;
                p.StartInfo.Arguments = firewall + " " + fakeport;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("FunctionConsole", ex.ToString());
            }
        }
    }
}
