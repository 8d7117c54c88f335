using System;
using System.Collections.Generic;
using System.Threading;
using Ixdenex.MiddleWare.Business.LogService;
using Xunit;

namespace Store.Tests
{
    public class LoggerTests
    {
        // The middleware service's threads (e.g. InvoiceController.LoadInvoiceConfig's at start-up) write platform and
        // function logs at once. A map lookup that overlaps another thread's add (most often the
        // map's first add) threw NullReferenceException in Dictionary.FindEntry. The logs go to the
        // logger's own folders beside the test binaries; the ids are fixed, so reruns reuse the files.
        [Fact]
        public void Platform_and_function_logs_of_many_ids_are_written_from_several_threads_at_once()
        {
            var errors = new List<Exception>();
            var start = new ManualResetEvent(false);
            var threads = new List<Thread>();
            for (int t = 0; t < 16; t++)
            {
                var thread = new Thread(() =>
                {
                    start.WaitOne();
                    try
                    {
                        for (int i = 0; i < 200; i++)
                        {
                            Logger.WriteTOBPLog("race" + i, "t", "m");
                            Logger.WriteFuncLog("race" + i, "t", "m");
                            Logger.WriteFuncErrorLog("race" + i, "t", "m");
                        }
                    }
                    catch (Exception ex)
                    {
                        lock (errors) errors.Add(ex);
                    }
                });
                thread.Start();
                threads.Add(thread);
            }
            start.Set();
            threads.ForEach(thread => thread.Join());
            Assert.Empty(errors);
        }
    }
}
