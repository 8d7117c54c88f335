/*
 * Runs the Communication.Core socket client and server over loopback: message exchange, concurrent
 * senders, disconnection, idle expiry, the connection limit and failure reporting. Servers bind
 * port 0, and PortOf reads back the port the system picked. Messages travel as MessageContent
 * JSON, UTF-8 encoded and compressed by Pack; Unpack reverses those steps on the receiving side.
 * Events arrive on other threads, so each test waits on a ManualResetEventSlim or a spin bounded
 * by Wait. Each test stops client and server in finally, server first where the order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Communication.Core.Compress;
using Communication.Core.Socket.Client;
using Communication.Core.Socket.Enums;
using Communication.Core.Socket.HandlerEvent;
using Communication.Core.Socket.Message;
using Communication.Core.Socket.Server;
using Newtonsoft.Json;
using Xunit;

namespace Store.Tests
{
    public class CommunicationCoreTests
    {
        /// <summary>
        /// This is the upper bound for every event wait; a test fails with its message when the
        /// event has not come by then.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private static CommunicationServer StartServer(int maxClients)
        {
            var server = new CommunicationServer(IPAddress.Loopback, 0, maxClients);
            server.Start();
            return server;
        }

        private static int PortOf(CommunicationServer server)
        {
            return ((IPEndPoint)server.NetSocket.LocalEndPoint).Port;
        }

        private static byte[] Pack(SocketMassageType type, string content)
        {
            var msg = new MessageContent { SocketMassageType = type, Content = content };
            // Encoding comes before compression, so Unpack must decompress first, then decode,
            // then parse: the mirror order.
            return CompressByte.Compression(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg)));
        }

        private static MessageContent Unpack(byte[] data)
        {
            return JsonConvert.DeserializeObject<MessageContent>(Encoding.UTF8.GetString(CompressByte.Decompress(data)));
        }

        [Fact]
        public void ClientAndServer_ExchangeMessageOnLoopback()
        {
            var server = StartServer(10);
            var client = new CommunicationClient(IPAddress.Loopback, PortOf(server));
            try
            {
                MessageContent atServer = null, atClient = null;
                var serverGot = new ManualResetEventSlim();
                var clientGot = new ManualResetEventSlim();
                var connected = new ManualResetEventSlim();
                server.Received += (s, e) =>
                {
                    atServer = Unpack(e.Data);
                    // The handler answers on the same socket with a Notify that echoes the
                    // received text after ack:, so the client's reply proves the server-to-client
                    // direction.
                    server.SendToClient(e.Socket, Pack(SocketMassageType.Notify, "ack:" + atServer.Content));
                    serverGot.Set();
                };
                client.Connected += (s, e) => connected.Set();
                client.Received += (s, e) => { atClient = Unpack(e.Data); clientGot.Set(); };

                client.Start();
                Assert.True(connected.Wait(Wait), "client did not connect");
                Assert.Equal(SocketState.Connected, client.SocketState);
                // The send comes only after the client's Connected event and its Connected state
                // have both been seen.
                client.Send(Pack(SocketMassageType.Message, "hello"));

                Assert.True(serverGot.Wait(Wait), "server got nothing");
                Assert.Equal(SocketMassageType.Message, atServer.SocketMassageType);
                Assert.Equal("hello", atServer.Content);
                Assert.True(clientGot.Wait(Wait), "client got no reply");
                Assert.Equal(SocketMassageType.Notify, atClient.SocketMassageType);
                Assert.Equal("ack:hello", atClient.Content);
                // The server's table holds exactly one session, for the one client.
                Assert.Single(server.SocketAbsorberDic);
            }
            finally
            {
                client.Stop();
                server.Stop();
            }
        }

        // Two clients at a time send at once, one only 'A' bytes and the other only 'B' (eight
        // rounds, as the overlap comes by chance): the server must hand on all bytes, each
        // client's under its own socket and no other's.
        [Fact]
        public void Server_ClientsSendingAtOnce_KeepEachClientsBytes()
        {
            // Each client writes 1000 chunks of 4096 bytes per round, so 4,096,000 bytes per
            // client and 8,192,000 per round.
            const int rounds = 8, chunks = 1000;
            // Every connection stays open until finally, so the limit must fit 2 clients times 8
            // rounds, 16 in all.
            var server = StartServer(2 * rounds);
            // For each socket this holds the set of distinct byte values seen, so a correct socket
            // ends with only A or only B.
            var seen = new Dictionary<System.Net.Sockets.Socket, HashSet<byte>>();
            int total = 0;
            server.Received += (s, e) =>
            {
                // Received can be raised from several threads at once, so the dictionary and the
                // total are updated under one lock.
                lock (seen)
                {
                    if (!seen.ContainsKey(e.Socket)) seen[e.Socket] = new HashSet<byte>();
                    seen[e.Socket].UnionWith(e.Data);
                    total += e.Data.Length;
                }
            };
            var clients = new List<System.Net.Sockets.TcpClient>();
            try
            {
                for (int r = 1; r <= rounds; r++)
                {
                    var pair = new[] { new System.Net.Sockets.TcpClient(), new System.Net.Sockets.TcpClient() };
                    clients.AddRange(pair);
                    // Both threads connect first and then wait here, so their writes overlap as
                    // much as chance allows.
                    var start = new Barrier(2);
                    var senders = pair.Select((c, n) => new Thread(() =>
                    {
                        c.Connect(IPAddress.Loopback, PortOf(server));
                        // n is 0 or 1, giving a chunk of 4096 'A' or 4096 'B' characters.
                        var chunk = Encoding.ASCII.GetBytes(new string((char)('A' + n), 4096));
                        start.SignalAndWait();
                        for (int i = 0; i < chunks; i++) c.GetStream().Write(chunk, 0, chunk.Length);
                    })).ToList();
                    senders.ForEach(t => t.Start());
                    senders.ForEach(t => t.Join());
                    // Totals add up across rounds: after round 3 the target is 3 × 2 × 1000 × 4096
                    // = 24,576,000 bytes. A lost byte keeps the total short, and extra bytes
                    // overshoot the target, so either case fails the spin.
                    Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref total) == r * 2 * chunks * 4096, Wait), "bytes missing");
                }

                // With 16 sockets, the sorted strings must be eight A followed by eight B; a
                // socket that received bytes from both clients would show AB and break the match.
                lock (seen)
                    Assert.Equal(Enumerable.Repeat("A", rounds).Concat(Enumerable.Repeat("B", rounds)),
                        seen.Values.Select(v => new string(v.Select(b => (char)b).OrderBy(c => c).ToArray())).OrderBy(x => x));
            }
            finally
            {
                server.Stop();
                clients.ForEach(c => c.Close());
            }
        }

        [Fact]
        public void Server_ClientClosing_EndsSessionAsSocketDisconnection()
        {
            var server = StartServer(10);
            var client = new CommunicationClient(IPAddress.Loopback, PortOf(server));
            try
            {
                var connected = new ManualResetEventSlim();
                var gone = new ManualResetEventSlim();
                int mode = -1;
                server.Connected += (s, e) => connected.Set();
                // DisconnectedMode is an int, so it is compared below with the cast
                // DisconnectionType value.
                server.Disconnected += (s, e) => { mode = e.DisconnectedMode; gone.Set(); };
                // The server can accept before the client's own connect callback has run; a Stop
                // in that window cannot shut down a socket Mono does not yet count as connected.
                var clientConnected = new ManualResetEventSlim();
                client.Connected += (s, e) => clientConnected.Set();

                client.Start();
                Assert.True(connected.Wait(Wait), "server saw no client");
                Assert.True(clientConnected.Wait(Wait), "client saw no connection");
                client.Stop();

                Assert.True(gone.Wait(Wait), "server saw no disconnect");
                // A client closing its own end is reported as SocketDisconnection, and its session
                // leaves the table.
                Assert.Equal((int)DisconnectionType.SocketDisconnection, mode);
                Assert.Empty(server.SocketAbsorberDic);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Server_ExpireVerify_ClosesIdleClientAndEndsItsSession()
        {
            var server = new CommunicationServer(IPAddress.Loopback, 0, 10) { EnableExpireVerify = true };
            // The idle limit has no setter; 1 s keeps the test short (the check runs every 1 ms).
            typeof(CommunicationServer).GetField("_BEATTIM", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, 1);
            // The idle limit is in place before Start, and the client below sends nothing, so its
            // session is idle from the moment it connects.
            server.Start();
            var client = new CommunicationClient(IPAddress.Loopback, PortOf(server));
            try
            {
                var gone = new ManualResetEventSlim();
                int mode = -1;
                server.Disconnected += (s, e) => { mode = e.DisconnectedMode; gone.Set(); };

                client.Start();

                Assert.True(gone.Wait(Wait), "idle client was not closed");
                // The server closing an idle client is reported as ClientDisconnection, unlike the
                // SocketDisconnection of a client that closes itself.
                Assert.Equal((int)DisconnectionType.ClientDisconnection, mode);
                Assert.Empty(server.SocketAbsorberDic);
            }
            finally
            {
                client.Stop();
                server.Stop();
            }
        }

        [Fact]
        public void Server_OverMaxClientCount_RejectsAndKeepsAccepting()
        {
            // A limit of one connection, so the second client is over it.
            var server = StartServer(1);
            var first = new CommunicationClient(IPAddress.Loopback, PortOf(server));
            var second = new CommunicationClient(IPAddress.Loopback, PortOf(server));
            try
            {
                var accepted = new ManualResetEventSlim();
                var rejected = new ManualResetEventSlim();
                string error = null;
                server.Connected += (s, e) => accepted.Set();
                server.Errored += (s, e) => { error = e.Message; rejected.Set(); };

                first.Start();
                Assert.True(accepted.Wait(Wait), "first client not accepted");
                // The second client starts only after the first is accepted, so it is always the
                // second one that goes over the limit.
                second.Start();

                Assert.True(rejected.Wait(Wait), "second client not rejected");
                // The rejection comes only through Errored with the limit message, and the first
                // client's session stays the only one in the table.
                Assert.Contains("最大连接数", error);
                Assert.Single(server.SocketAbsorberDic);
                // Errored is raised inside the accept callback, before it closes the rejected socket
                // and re-arms BeginAccept; a Stop in that window makes BeginAccept throw
                // ObjectDisposedException on a pool thread, which ends the whole test process.
                Thread.Sleep(300);
            }
            finally
            {
                // The server first: a client closing first ends its session on a pool thread
                // while Stop enumerates the sessions.
                server.Stop();
                first.Stop();
                second.Stop();
            }
        }

        [Fact]
        public void Client_PeerClosingTheConnection_ReportsClosed()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A plain TcpListener acts as the peer, so the test decides when the accepted socket
            // closes.
            var client = new CommunicationClient(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                var closed = new ManualResetEventSlim();
                // Only the Closed state sets the event; any other state change along the way is
                // ignored.
                client.ConnectionStateChanged += (s, e) => { if (e.State == SocketState.Closed) closed.Set(); };

                client.Start();
                // The peer accepts and closes at once: the client's next receive reads zero bytes.
                listener.AcceptSocket().Close();

                Assert.True(closed.Wait(Wait), "client did not report the closed connection");
                Assert.Equal(SocketState.Closed, client.SocketState);
            }
            finally
            {
                client.Stop();
                listener.Stop();
            }
        }

        [Fact]
        public void Client_SendNull_ReportsFailedSendInsteadOfThrowing()
        {
            // The client is never started and points at port 1, so no connection exists for the
            // send.
            var client = new CommunicationClient(IPAddress.Loopback, 1);
            SendState state = SendState.Unknown;
            string error = null;
            // State starts as Unknown, so the Failed check below proves that Sended fired.
            client.Sended += (s, e) => state = e.State;
            client.Errored += (s, e) => error = e.Message;

            client.Send(null);

            Assert.Equal(SendState.Failed, state);
            // A null payload is reported through both Sended and Errored; a throw from Send would
            // fail the test instead.
            Assert.NotNull(error);
        }
    }
}
