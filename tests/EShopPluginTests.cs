using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.eShop.Abstracts;
using Ixdenex.eShop.Abstracts.Rpc;
using Ixdenex.eShop.DbSchema.Models;
using Ixdenex.Middleware.Plugins.EShop;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The old eShop plug-in (009): run by the plug-in host (027) from its "eshop" folder, and the
    /// store-database service it attaches to its RPC client.
    /// </summary>
    public class EShopPluginTests
    {
        /// <summary>The eShop server's plug-in service: nothing to update; records the plug-in's report.</summary>
        private sealed class NoUpdatePluginServer : IPluginServer
        {
            public readonly ManualResetEventSlim Synced = new ManualResetEventSlim();
            public Task<PluginFileMeta[]> GetPluginMetas() => Task.FromResult(new PluginFileMeta[0]);
            public Task<byte[]> GetPluginFileBody(string dir, string name, int offset, int count) => Task.FromResult(new byte[0]);
            public Task ReportPluginSynced() { Synced.Set(); return Task.FromResult(0); }
        }

        /// <summary>Connection string of an in-process SQL Server stand-in on a free loopback port.</summary>
        private static string StandIn(SqlServer.TdsServer sql)
        {
            sql.Start();
            return "Data Source=127.0.0.1," + sql.Port + ";Initial Catalog=store;User ID=sa;Password=x;Connect Timeout=5";
        }

        [Fact]
        public async Task Host_RunsThePlugin_ItAsksTheServerForItsPort_ConnectsAndChecksForUpdates_AndServesTheStoreDatabase()
        {
            // The eShop server on loopback: its HTTP side tells the RPC port, its RPC side serves the
            // plug-in update check and calls the store-database service the plug-in attaches.
            int rpcPort = TestSupport.FreePort();
            int httpPort = TestSupport.FreePort();
            var plugins = new NoUpdatePluginServer();
            RpcChannel channel = null;
            var options = new RpcTcpOptions(new IPEndPoint(IPAddress.Loopback, rpcPort),
                (c, token) => Task.FromResult(ValidateResponse.Succed(token))) { AllowSynchronizeInvoke = true };
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            string asked = null;
            var statements = new StringWriter();
            using (var sql = new SqlServer.TdsServer(0, statements))
            using (var server = new RpcTcpServer(options))
            using (http)
            {
                server.AttachService<IPluginServer>(plugins);
                server.RegisterRemote<IEShopClientDb>();
                server.ChannelConnected += (o, e) => channel = e.Channel;
                server.Start();
                http.Start();
                http.BeginGetContext(ar =>
                {
                    try
                    {
                        var ctx = http.EndGetContext(ar);
                        asked = ctx.Request.Url.AbsolutePath;
                        byte[] body = Encoding.UTF8.GetBytes("{\"Port\":" + rpcPort + "}");
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The listener was closed before the plug-in asked.
                    }
                }, null);

                string dir = PluginHost.PluginFolder(typeof(EShopPlugin).Assembly);
                var console = new StringBuilder();
                string args = "-t 1 -s SN0009 -c \"" + StandIn(sql) + "\" -p -h 127.0.0.1:" + httpPort + " -l \""
                    + Path.Combine(dir, "Ixdenex.Middleware.Plugins.EShop.dll") + "\"";
                using (var p = PluginHost.Start(args, console))
                {
                    try
                    {
                        // Init runs through its log set-up (the hidden folder name and level tags are
                        // the marker) and the plug-in asks for the port, connects and finds no update.
                        Assert.True(PluginHost.WaitFor(p, console, "EShop插件无更新"), console.ToString());
                        Assert.True(plugins.Synced.Wait(TimeSpan.FromSeconds(15)), console.ToString());
                        Assert.Equal("/eshopserver/api/port", asked);
                        Assert.Contains("初始化插件", console.ToString());
                        Assert.Contains("EShopClient开始启动（主机：127.0.0.1,端口：" + rpcPort + "）", console.ToString());

                        // The server's calls on the store database reach the plug-in's service, which
                        // answers them from the database (the stand-in has no rows).
                        for (int i = 0; i < 50 && channel == null; i++) await Task.Delay(100);
                        Assert.NotNull(channel);
                        var db = channel.GetRemoteProxy<IEShopClientDb>();
                        Assert.Empty(await db.GetSysOptionsAsync(new[] { "schoolNo" }));
                        byte[] reply = db.ExecuteNonQuery("delete from es_test where id=@id", ((IParameterContainer)new ParameterContainer(new { id = 1 })).Serialize(), null);
                        Assert.Equal(0, BitConverter.ToInt32(reply, 0));
                        lock (statements) Assert.Contains("delete from es_test where id=@id", statements.ToString());
                        Assert.False(p.HasExited);
                    }
                    finally
                    {
                        TestSupport.Stop(p);
                        http.Close();
                    }
                }
            }
        }

        [Fact]
        public void UpdateDb_DecodesTheServersCompressedBatchAndRunsItAgainstTheStoreDatabase()
        {
            // The eShop server packs an update batch as Ixdenex.eShop DbProxy.UpdateDb does: serialized, then
            // Snappy-compressed, in a MemoryStream.
            var data = new DbUpdateData
            {
                EshopDbVer = 3,
                MaxEshopDbVer = 4,
                EShopUpdateSqls = new List<SqlUpdateInfo> { new SqlUpdateInfo { ExecuteIndex = 1, UpdateSQL = "select 1" } },
                EshopDbObjects = new List<DbObject> { new ViewInfo { Name = "v_es_test", ExecuteIndex = 1, CreateSQL = "create view v_es_test as select 1 as a" } },
            };
            byte[] raw;
            using (var ms = new MemoryStream())
            {
                data.Serialize(ms);
                raw = ms.ToArray();
            }
            var packed = new byte[Snappier.Snappy.GetMaxCompressedLength(raw.Length)];
            int size = Snappier.Snappy.Compress(raw, packed);

            var statements = new StringWriter();
            using (var sql = new SqlServer.TdsServer(0, statements))
            {
                var service = new EShopClientDbService(Ixdenex.Abstracts.SystemType.tigerv81, StandIn(sql));
                var result = service.UpdateDb(new MemoryStream(packed, 0, size, false, true));

                // The batch was decoded and run in one transaction: the installed objects are read,
                // the update SQL runs, the new view is created and its record inserted.
                Assert.True(result.Succed, result.ErrorMsg);
                string log;
                lock (statements) log = statements.ToString();
                Assert.Contains("where type in ('p', 'tr', 'fn', 'v')\nunion \nselect", log.Replace("\r", ""));
                Assert.Contains("create view v_es_test as select 1 as a", log);
                Assert.Contains("insert into eshop_dbobjects(Name, MD5) values (@name0, @md50)", log);
                Assert.Contains("commit transaction", log);
            }
        }
    }
}
