/*
 * Runs a GalriDex RpcTcpServer and RpcTcpClient on loopback and checks calls in both directions.
 * Start builds a Pair. The server attaches ReportServer for IMbobileReportServerRpc, registers
 * IMobileReportClient as a remote it can call back, and keeps the channel it gets from
 * ChannelConnected. The client attaches ReportClient and signals reset events when it connects or
 * disconnects. Tests first wait on Connected and then poll separately for the server's channel
 * before calling back. Two tests work at a lower level: one plays the server by hand over a raw
 * TcpListener using frames from Frame, and another injects a peer's type list into a channel
 * through reflection.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.MobileReport.Abstracts;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// GalriDex RPC over TCP on loopback, joined as the mobile-report console joins it: the client
    /// attaches IMobileReportClient and calls the server's IMbobileReportServerRpc; the server
    /// calls back into the client through its channel.
    /// </summary>
    public class GalriDexTests
    {
        /// <summary>
        /// Upper bound for the connect and disconnect waits.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        public class ReportServer : IMbobileReportServerRpc
        {
            /// <summary>
            /// The serial "bad" throws, which the error test relies on. Any other serial echoes
            /// SerialNo:DbVersion in ErrorMsg, so S001 and 7 come back as "S001:7".
            /// </summary>
            public Task<ClientSignInResponse> SignIn(ClientSignInRequest request)
            {
                if (request.SerialNo == "bad")
                    throw new InvalidOperationException("serial refused");
                return Task.FromResult(new ClientSignInResponse { Succed = true, ErrorMsg = request.SerialNo + ":" + request.DbVersion });
            }

            /// <summary>
            /// Returns true only when msg_type is "sheet".
            /// </summary>
            public Task<bool> SendSheetWechatMessage(string msg_type, string openIdJson, string contentJson) => Task.FromResult(msg_type == "sheet");
            public Task<PluginFileMeta[]> GetPluginMetas() => Task.FromResult(new PluginFileMeta[0]);
            /// <summary>
            /// Returns count zero bytes, so the reply's length shows the argument crossed the wire:
            /// 5 gives 5 bytes.
            /// </summary>
            public Task<byte[]> GetPluginFileBody(string dir, string name, int offset, int count) => Task.FromResult(new byte[count]);
            public Task ReportPluginSynced() => Task.FromResult(0);
        }

        public class ReportClient : IMobileReportClient
        {
            /// <summary>
            /// Repeats the request twice and adds 1 to every byte, with the byte cast wrapping 255
            /// to 0. For example, {1} gives {2,2} and {1,2} gives {2,3,2,3}.
            /// </summary>
            public byte[] InvokeSqlAction(byte[] request) => request.Concat(request).Select(b => (byte)(b + 1)).ToArray();
        }

        /// <summary>
        /// Holds both ends of a connection. Channel is written from the server's ChannelConnected
        /// handler, so it can still be null just after Connected fires.
        /// </summary>
        private sealed class Pair : IDisposable
        {
            public RpcTcpServer Server;
            public RpcTcpClient Client;
            public RpcChannel Channel;
            public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Disconnected = new ManualResetEventSlim();

            public void Dispose()
            {
                Client?.Dispose();
                Server?.Dispose();
            }
        }

        private static Pair Start(bool accept)
        {
            int port = TestSupport.FreePort();

            var pair = new Pair();
            // The validator answers every connecting channel the same way: accept set to false
            // drives the refused-token test.
            var options = new RpcTcpOptions(new IPEndPoint(IPAddress.Loopback, port),
                (channel, token) => Task.FromResult(accept ? ValidateResponse.Succed(token) : ValidateResponse.Error("refused")))
            { AllowSynchronizeInvoke = true };
            pair.Server = new RpcTcpServer(options);
            pair.Server.AttachService<IMbobileReportServerRpc>(new ReportServer());
            // Registering the client's interface as a remote is what lets the server obtain a
            // proxy for it from the channel.
            pair.Server.RegisterRemote<IMobileReportClient>();
            pair.Server.ChannelConnected += (o, e) => { pair.Channel = e.Channel; };
            pair.Server.Start();

            pair.Client = new RpcTcpClient("tenant-1", "127.0.0.1", port);
            // InvokeSqlAction is synchronous, so synchronous invocation is enabled on both sides.
            pair.Client.SupportSynchronizeInvoke = true;
            pair.Client.AttachService<IMobileReportClient>(new ReportClient());
            pair.Client.Connected += (o, e) => pair.Connected.Set();
            pair.Client.Disconnected += (o, e) => pair.Disconnected.Set();
            // This call is not awaited. The connection proceeds in the background and is reported
            // through the Connected event.
            pair.Client.StartServiceAsync();
            return pair;
        }

        [Fact]
        public async Task Client_and_server_invoke_each_other_over_loopback()
        {
            using (var pair = Start(true))
            {
                Assert.True(pair.Connected.Wait(Wait), "client did not connect");

                var server = pair.Client.GetRemoteProxy<IMbobileReportServerRpc>();
                var r = await server.SignIn(new ClientSignInRequest { SerialNo = "S001", DbVersion = 7 });
                Assert.True(r.Succed);
                Assert.Equal("S001:7", r.ErrorMsg);
                Assert.True(await server.SendSheetWechatMessage("sheet", "[]", "{}"));
                // A method of the inherited IPluginServer goes through the same proxy.
                Assert.Equal(5, (await server.GetPluginFileBody("d", "n", 0, 5)).Length);

                // The server calls back a synchronous, compressed-response method on the client.
                for (int i = 0; i < 50 && pair.Channel == null; i++) await Task.Delay(100);
                Assert.NotNull(pair.Channel);
                var client = pair.Channel.GetRemoteProxy<IMobileReportClient>();
                // 30,000 bytes cycling through the values 0 to 6, which ReportClient turns into a
                // 60,000-byte reply.
                var request = Enumerable.Range(0, 30000).Select(i => (byte)(i % 7)).ToArray();
                // The proxy call is synchronous, so it runs on a pool thread instead of blocking
                // the test.
                var reply = await Task.Run(() => client.InvokeSqlAction(request));
                // The expected reply is computed by calling ReportClient locally on the same
                // request.
                Assert.Equal(new ReportClient().InvokeSqlAction(request), reply);
            }
        }

        [Fact]
        public async Task Remote_errors_come_back_as_RpcException()
        {
            using (var pair = Start(true))
            {
                Assert.True(pair.Connected.Wait(Wait), "client did not connect");

                var server = pair.Client.GetRemoteProxy<IMbobileReportServerRpc>();
                // The server's exception text travels back inside an RpcException marked
                // ExecuteError.
                var thrown = await Assert.ThrowsAsync<RpcException>(() => server.SignIn(new ClientSignInRequest { SerialNo = "bad" }));
                Assert.Equal(RpcError.ExecuteError, thrown.Error);
                Assert.Contains("serial refused", thrown.Message);

                // The server attached IMbobileReportServerRpc only, not IPluginServer by its own name.
                var plugin = pair.Client.GetRemoteProxy<IPluginServer>();
                // Asking for IPluginServer by its own name fails with InterfaceNotFound, even
                // though the attached service implements it.
                var missing = await Assert.ThrowsAsync<RpcException>(() => plugin.GetPluginMetas());
                Assert.Equal(RpcError.InterfaceNotFound, missing.Error);
            }
        }

        [Fact]
        public async Task Server_json_invoke_runs_client_method_and_refuses_unknown_ones()
        {
            using (var pair = Start(true))
            {
                Assert.True(pair.Connected.Wait(Wait), "client did not connect");
                for (int i = 0; i < 50 && pair.Channel == null; i++) await Task.Delay(100);

                // The byte[] arguments travel as base64. The request {1,2} is answered with
                // {2,3,2,3}, returned as a JSON string.
                var ok = await pair.Channel.InvokeRawJsonAsync("IMobileReportClient", "InvokeSqlAction", "{\"request\":\"AQI=\"}");
                Assert.True(ok.Succed, ok.Exception?.Message);
                Assert.Equal("\"AgMCAw==\"", ok.Result);

                // An unknown method does not throw. It comes back as a failed result whose
                // exception carries MethodNotFound.
                var unknown = await pair.Channel.InvokeRawJsonAsync("IMobileReportClient", "NoSuchMethod", "{}");
                Assert.False(unknown.Succed);
                Assert.Equal(RpcError.MethodNotFound, ((RpcException)unknown.Exception).Error);
            }
        }

        /// <summary>A server message as RpcTcpServer frames it: length with header, type, no compression.</summary>
        private static byte[] Frame(int type, string body)
        {
            var b = System.Text.Encoding.UTF8.GetBytes(body);
            int len = b.Length + 8;
            // The first four bytes hold the body length plus 8, big-endian, followed by a zero
            // byte, the type byte and two zero bytes. A 13-byte body gives a length of 21.
            return new byte[] { (byte)(len >> 24), (byte)(len >> 16), (byte)(len >> 8), (byte)len, 0, (byte)type, 0, 0 }.Concat(b).ToArray();
        }

        [Fact]
        public void Client_reconnects_after_the_link_drops_inside_a_message()
        {
            // The server's side is played on the socket: handshake response (5), then connect response (1).
            var hello = Frame(5, "**rpc handshake response**").Concat(Frame(1, "{\"MsgType\":1,\"Value\":1}")).ToArray();
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A semaphore counts each Connected event, so the second wait needs a second, separate
            // connect.
            var connected = new SemaphoreSlim(0);
            using (var client = new RpcTcpClient("tenant-1", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
            {
                client.Connected += (o, e) => connected.Release();
                client.StartServiceAsync();
                using (var first = listener.AcceptTcpClient())
                {
                    var ns = first.GetStream();
                    ns.Write(hello, 0, hello.Length);
                    Assert.True(connected.Wait(Wait), "first connect");
                    // The link drops after 4 bytes of a 13-byte call result.
                    ns.Write(Frame(4, new string('x', 13)), 0, 12);
                    // Stopping sends here cuts the stream partway through a message.
                    first.Client.Shutdown(System.Net.Sockets.SocketShutdown.Send);
                    ns.ReadTimeout = 15000;
                    // Reads until the client closes its side and Read returns 0. The 15-second
                    // timeout bounds this wait.
                    while (ns.Read(new byte[4096], 0, 4096) > 0) { }
                }
                // The client must dial again by itself. Replaying the handshake on the new socket
                // must raise Connected a second time.
                using (var second = listener.AcceptTcpClient())
                {
                    second.GetStream().Write(hello, 0, hello.Length);
                    Assert.True(connected.Wait(TimeSpan.FromSeconds(5)), "client did not reconnect");
                }
            }
            listener.Stop();
        }

        [Fact]
        public async Task Refused_token_leaves_the_client_disconnected()
        {
            using (var pair = Start(false))
            {
                // With accept set to false, the server refuses the token and the client ends up
                // disconnected.
                Assert.True(pair.Disconnected.Wait(Wait), "refused client was not disconnected");
                Assert.False(pair.Client.IsConnected);
                var server = pair.Client.GetRemoteProxy<IMbobileReportServerRpc>();
                var thrown = await Assert.ThrowsAsync<RpcException>(() => server.SignIn(new ClientSignInRequest()));
                // A call made after the refusal fails at once with ConnectionDisconnected.
                Assert.Equal(RpcError.ConnectionDisconnected, thrown.Error);
            }
        }

        [Fact]
        public async Task Remote_return_types_this_side_lacks_are_marked_unloaded()
        {
            using (var pair = Start(true))
            {
                Assert.True(pair.Connected.Wait(Wait), "client did not connect");
                for (int i = 0; i < 50 && pair.Channel == null; i++) await Task.Delay(100);
                // A peer's list naming an assembly this side never loaded, and an entry without its type part.
                var realInstance = typeof(RpcChannel).Assembly.GetType("GalriDex.Models._RealInstance");
                var types = Array.CreateInstance(realInstance, 1);
                var ri = Activator.CreateInstance(realInstance);
                realInstance.GetProperty("Name").SetValue(ri, "IMobileReportClient");
                realInstance.GetProperty("Methods").SetValue(ri, new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>
                {
                    new System.Collections.Generic.KeyValuePair<string, string>("InvokeSqlAction", "Report.Plugin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null;Report.Plugin.Reply"),
                    new System.Collections.Generic.KeyValuePair<string, string>("Other", "Report.Plugin"),
                });
                types.SetValue(ri, 0);
                // SetRemoteTypes is non-public. It replaces the types the client reported with
                // this crafted list.
                typeof(RpcChannel).GetMethod("SetRemoteTypes", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(pair.Channel, new object[] { types });

                // The call falls back to the interface's return type.
                var client = pair.Channel.GetRemoteProxy<IMobileReportClient>();
                // {2,2} is ReportClient's reply to {1}, read back as the interface's declared
                // byte[].
                Assert.Equal(new byte[] { 2, 2 }, await Task.Run(() => client.InvokeSqlAction(new byte[] { 1 })));
            }
        }
    }
}
