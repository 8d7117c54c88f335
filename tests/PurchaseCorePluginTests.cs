using System.IO;
using System.Text;
using Ixdenex.Middleware.Plugins.EShopCore;
using Xunit;

namespace Store.Tests
{
    /// <summary>The purchase-mall plug-in (031) as the plug-in host loads it from its "purchasecore" folder.</summary>
    public class PurchaseCorePluginTests
    {
        [Fact]
        public void Host_LoadsThePurchasePluginWhichRunsTheLocalDbUpdateFirst()
        {
            string dir = PluginHost.PluginFolder(typeof(PurchaseCoreClientService).Assembly);
            var console = new StringBuilder();
            string args = "-t 0 -s SN0031 -c \"" + TestSupport.NoSqlServer + "\" -p -h \"127.0.0.1;127.0.0.1\" -l \""
                + Path.Combine(dir, "Ixdenex.Middleware.Plugins.PurchaseCore.dll") + "\"";
            using (var p = PluginHost.Start(args, console))
            {
                try
                {
                    // The store database is updated before the mall servers are reached; without
                    // SQL Server the update fails and is retried.
                    Assert.True(PluginHost.WaitFor(p, console, "UpdateDbAsync 更新数据库失败"), console.ToString());
                    Assert.DoesNotContain("开始连接EShop服务器", console.ToString());
                    Assert.False(p.HasExited);
                }
                finally
                {
                    TestSupport.Stop(p);
                }
            }
        }
    }
}
