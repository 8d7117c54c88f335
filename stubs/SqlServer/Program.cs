// Stand-in for Microsoft SQL Server (see TdsServer.cs): mono SqlServer.exe [port], 1433 by default.
using System;
using System.Threading;

namespace SqlServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            new TdsServer(port, Console.Out).Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
