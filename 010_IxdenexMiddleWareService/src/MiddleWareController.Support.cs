using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

// Pieces MiddleWareController.RunMiddleWareOperation calls and the first commit lacks, written from
// that caller: the DLL checksum record, the domain-address service and the function console.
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
                using (var md5 = MD5.Create())
                {
                    foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").OrderBy(f => f))
                    {
                        sb.Append(Path.GetFileName(file)).Append('=')
                          .Append(BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLower()).Append(';');
                    }
                }
                GlobalHelper.WriterErrorLogToDataBase("CheckDLLMd5", sb.ToString());
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("CheckDLLMd5", ex.ToString());
            }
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
            GlobalHelper.WriterErrorLogToDataBase("DomainAddressService", "modes: " + string.Join(",", Types) + "; domain-address cloud not available");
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
                    GlobalHelper.WriterErrorLogToDataBase("FunctionConsole", exe + " not found");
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
                GlobalHelper.WriterErrorLogToDataBase("FunctionConsole", ex.ToString());
            }
        }
    }
}
