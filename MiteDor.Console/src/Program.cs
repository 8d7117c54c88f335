using System.Reflection;
using System.Threading;

[assembly: AssemblyFileVersion("5.3.23.1911")]

namespace MiteDor.Console
{
    static class Program
    {
        /// <summary>
        /// Arguments as the middleware passes them (GlobalConsoleHandler.RunMiteDoronsole):
        /// product type, console guid, product serial, port, TLS flag ("True"/"False"), base64 JSON
        /// of the database. The host serves until the process is ended.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length > 4) ZenraVexHostService.httpTls = args[4] == "True";
            PayUtilService.Instance.StartService();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
