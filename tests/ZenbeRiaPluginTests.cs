using System;
using System.IO;
using System.Text;
using System.Threading;
using Ixdenex.Middleware.Plugins.ZenbeRia;
using Xunit;

namespace Store.Tests
{
    /// <summary>The ZenbeRia (mobile business) plug-in (030) as the plug-in host loads it from its "zenberia" folder.</summary>
    public class ZenbeRiaPluginTests
    {
        [Fact]
        public void Host_LoadsThePluginWhichUpdatesTheStoreDatabaseBeforeConnecting()
        {
            string dir = PluginHost.PluginFolder(typeof(ZenbeRiaClientService).Assembly);
            var console = new StringBuilder();
            string args = "-t 4 -s SN0000000030 -c \"" + TestSupport.NoSqlServer + "\" -p -h 127.0.0.1 -l \""
                + Path.Combine(dir, "Ixdenex.Middleware.Plugins.ZenbeRia.dll") + "\"";
            using (var p = PluginHost.Start(args, console))
            {
                try
                {
                    // The update of the module's procedures runs on the store database first; without
                    // SQL Server it fails, is logged and retried, and no socket client is started.
                    Assert.True(PluginHost.WaitFor(p, console, "更新数据库时失败"), console.ToString());
                    Assert.Contains("ZenbeRiaClientService Init options.SerialNoSN0000000030", console.ToString());
                    Assert.DoesNotContain("启动Socket客户端", console.ToString());
                    Assert.False(p.HasExited);
                }
                finally
                {
                    TestSupport.Stop(p);
                }
            }
        }

        [Fact]
        public void ClientDb_CommitAndRollback_CloseTheTransactionsConnection()
        {
            var log = new StringWriter();
            using (var sql = new SqlServer.TdsServer(0, log))
            {
                sql.Start();
                var db = new ClientDbService(Ixdenex.Abstracts.SystemType.tigerv81, "Data Source=127.0.0.1," + sql.Port
                    + ";Initial Catalog=store;User ID=sa;Password=x;Connect Timeout=5;Pooling=false");
                var commit = new Ixdenex.ZenbeRia.Abstracts.OfflineSystem.DbTransProxy { Id = Guid.NewGuid() };
                db.ExecuteNonQuery("update t_a set a = 1", new byte[2], commit);
                db.CommitTrans(commit);
                var rollback = new Ixdenex.ZenbeRia.Abstracts.OfflineSystem.DbTransProxy { Id = Guid.NewGuid() };
                db.ExecuteNonQuery("update t_a set a = 2", new byte[2], rollback);
                db.RollbackTrans(rollback);

                // Without pooling, closing a connection ends its session on the stand-in.
                Func<int> closed = () => { lock (log) return log.ToString().Split(new[] { " closed" }, StringSplitOptions.None).Length - 1; };
                for (int i = 0; i < 50 && closed() < 2; i++) Thread.Sleep(100);
                Assert.True(closed() == 2, log.ToString());
            }
        }

        [Fact]
        public void DiscountCode_GetsTheEan13CheckDigit()
        {
            // The discount code (prefix, branch, 8-digit counter) is printed as an EAN-13 barcode.
            Assert.Equal("6901234567892", BusinessClientUtil.GenerateEAN13("690123456789"));
        }
    }
}
