using System.IO;
using System.Text;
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
        public void DiscountCode_GetsTheEan13CheckDigit()
        {
            // The discount code (prefix, branch, 8-digit counter) is printed as an EAN-13 barcode.
            Assert.Equal("6901234567892", BusinessClientUtil.GenerateEAN13("690123456789"));
        }
    }
}
