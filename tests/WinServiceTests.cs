using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Ixdenex.MiddleWare.WinService;
using Xunit;

namespace Store.Tests
{
    public class WinServiceTests
    {
        private class Host : Service1
        {
            public void Start() { OnStart(new string[0]); }
        }

        private static int Runs(string file)
        {
            return File.Exists(file) ? File.ReadAllLines(file).Length : 0;
        }

        // The service starts StartSport.exe from its own folder and starts it again each time it
        // exits, until the service is closing. OnStop is not called here: it also closes processes
        // by name, which on this machine would reach processes the test did not start.
        [Fact]
        public void Service_relaunches_its_companion_each_time_it_exits_until_closing()
        {
            string companion = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StartSport.exe");
            string runs = Path.Combine(Path.GetTempPath(), "part013_runs_" + Process.GetCurrentProcess().Id + ".txt");
            File.Delete(runs);
            File.WriteAllText(companion, "#!/bin/sh\necho run >> '" + runs + "'\nsleep 1\n");
            Process.Start("chmod", "+x '" + companion + "'").WaitForExit();
            FieldInfo isClose = typeof(Service1).GetField("isClose", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                new Host().Start();
                TestSupport.WaitFor(() => Runs(runs) >= 2, 20);
                Assert.True(Runs(runs) >= 2, "the companion was not started again after it exited");
            }
            finally
            {
                // What OnStop sets first: no exit after this starts the companion again (one
                // relaunch already waiting out its pause may still run).
                isClose.SetValue(null, true);
            }
            Thread.Sleep(8000);
            int settled = Runs(runs);
            Thread.Sleep(7000);
            Assert.Equal(settled, Runs(runs));
            File.Delete(companion);
            File.Delete(runs);
        }
    }
}
