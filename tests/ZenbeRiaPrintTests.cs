/*
 * Tests the ZenbeRia plug-in in two ways. A barcode element is drawn by PriceTagHelp into a base64
 * image, which ZXing then decodes to check the symbology and the text. The plug-in is also started
 * through the host process against a local TDS server and an RPC TCP server on loopback port 9997,
 * and the test drops its server link to watch it start over.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GalriDex;
using Ixdenex.Middleware.Plugins.ZenbeRia;
using Xunit;

namespace Store.Tests
{
    /// <summary>The ZenbeRia plug-in: its price tag drawing and its link to the ZenbeRia server.</summary>
    public class ZenbeRiaPrintTests
    {
        [Fact]
        public void PriceTag_BarcodeElementPrintsItsConfiguredSymbology()
        {
            // The element is a Code 39 barcode whose value comes from the member path
            // item.item_subno.
            var ele = PriceTagHelp.EleHandle(new PriceTagHelp.PriceEle
            {
                ele_type = 3, display = "1", member = "item.item_subno", barcode_format = "code39",
                x = 2, y = 2, width = 46, height = 20
            });
            // The outer key matches the first part of the member path, so the barcode should carry
            // the item_subno value "6901234567892".
            var data = new Dictionary<string, Dictionary<string, object>>
            {
                ["item"] = new Dictionary<string, object> { ["item_no"] = "00001", ["item_name"] = "测试商品", ["item_subno"] = "6901234567892" }
            };

            var tag = PriceTagHelp.Realize(new List<PriceTagHelp.PriceEle> { ele }, data, true, 50, 30, 80, 0, false);

            // Decoding the drawn bitmap checks the rendered pixels rather than just the element
            // settings.
            using (var bmp = new Bitmap(new MemoryStream(System.Convert.FromBase64String(tag.img64))))
            {
                // Decode returns null when no barcode is found, so a failed render shows up as a
                // NullReferenceException on the next line rather than as an assertion failure.
                var read = new ZXing.BarcodeReader().Decode(bmp);
                Assert.Equal(ZXing.BarcodeFormat.CODE_39, read.BarcodeFormat);
                Assert.Equal("6901234567892", read.Text);
            }
        }

        [Fact]
        public void ClientService_ReconnectsWhenTheServerLinkDrops()
        {
            string dir = PluginHost.PluginFolder(typeof(ZenbeRiaClientService).Assembly);
            var console = new StringBuilder();
            // Set by the ChannelConnected handler once the plug-in connects, so it stays null
            // until the wait for the connect message succeeds.
            RpcChannel channel = null;
            var options = new RpcTcpOptions(new IPEndPoint(IPAddress.Loopback, 9997),
                (c, token) => Task.FromResult(ValidateResponse.Succed(token))) { AllowSynchronizeInvoke = true };
            using (var sql = new SqlServer.TdsServer(0, new StringWriter()))
            using (var server = new RpcTcpServer(options))
            {
                server.ChannelConnected += (o, e) => channel = e.Channel;
                server.Start();
                sql.Start();
                string args = "-t 4 -s SN0000000030 -c \"Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x;Connect Timeout=5\" -p -h 127.0.0.1 -l \""
                    + Path.Combine(dir, "Ixdenex.Middleware.Plugins.ZenbeRia.dll") + "\"";
                using (var p = PluginHost.Start(args, console))
                {
                    try
                    {
                        // The link drops after the client's 6-second connect check has passed.
                        Assert.True(PluginHost.WaitFor(p, console, "连接到服务器"), console.ToString());
                        // Closing the server side of the channel is what drops the link.
                        channel.Close();
                        // The client starts over: the database update, then a new connection (under Mono
                        // the update then fails on the "Asynchronous Processing" the first run added).
                        Assert.True(TestSupport.WaitFor(() => { lock (console) return TestSupport.Count(console.ToString(), "开始数据库升级") == 2; }, 30), console.ToString());
                    }
                    finally
                    {
                        // Stopping inside finally ends the host process even when an assertion
                        // fails.
                        TestSupport.Stop(p);
                    }
                }
            }
        }
    }
}
