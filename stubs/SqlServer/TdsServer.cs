// Stand-in for Microsoft SQL Server, the store database host that no registry serves and that is not
// rebuilt. It listens on the loopback addresses and speaks enough TDS 7.4 for System.Data.SqlClient
// (Mono, managed SNI): PRELOGIN (no encryption), LOGIN7 (any user, any password), SQL batches, RPCs
// (sp_executesql, stored procedures), transaction-manager requests and attention. It prints each
// statement it receives and answers it with no result set and 0 rows: it keeps no data and invents
// no rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public sealed class TdsServer : IDisposable
    {
        private const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06,
            TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        private const ushort DoneCount = 0x0010, DoneAttention = 0x0020;

        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly TextWriter _log;
        private int _sessions;
        private long _transactions;

        public TdsServer(int port, TextWriter log)
        {
            Port = port;
            _log = log;
        }

        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1 (and ::1 where the machine has it) and serves each client on its own thread.</summary>
        public void Start()
        {
            var v4 = new TcpListener(IPAddress.Loopback, Port);
            v4.Start();
            Port = ((IPEndPoint)v4.LocalEndpoint).Port;
            _listeners.Add(v4);
            try
            {
                var v6 = new TcpListener(IPAddress.IPv6Loopback, Port);
                v6.Start();
                _listeners.Add(v6);
            }
            catch (SocketException) { }
            foreach (TcpListener listener in _listeners)
                new Thread(() => Accept(listener)) { IsBackground = true, Name = "tds-accept" }.Start();
            Write(0, "listening on port " + Port);
        }

        public void Dispose()
        {
            foreach (TcpListener listener in _listeners)
                listener.Stop();
        }

        private void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                int session = Interlocked.Increment(ref _sessions);
                new Thread(() => Serve(client, session)) { IsBackground = true, Name = "tds-session" }.Start();
            }
        }

        private void Serve(TcpClient client, int session)
        {
            var state = new Session { Id = session };
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    byte type, status;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type, out status)) != null)
                    {
                        var reply = new MemoryStream();
                        // A reset request is only acknowledged here: nothing in the session, such
                        // as an open transaction, is cleared, while SQL Server resets the
                        // connection's session state before running the request.
                        if ((status & 0x18) != 0)
                            EnvChange(reply, 18, new byte[0], new byte[0], false); // reset connection acknowledged
                        Answer(state, type, message, reply);
                        Send(stream, reply.ToArray(), state.PacketSize);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Write(session, "closed");
        }

        private void Answer(Session state, byte type, byte[] message, MemoryStream reply)
        {
            int at = HeadersLength(message);           // requests open with ALL_HEADERS
            switch (type)
            {
                case PreLogin:
                    // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), terminator; then their values.
                    reply.Write(new byte[]
                    {
                        0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
                        11, 0, 0x08, 0x34, 0, 0, 0x02, 0x00, 0x00
                    }, 0, 30);
                    break;
                case Login7:
                    LogIn(state, message, reply);
                    break;
                case SqlBatch:
                    Write(state.Id, Encoding.Unicode.GetString(message, at, message.Length - at));
                    Done(reply, 0xFD, DoneCount);
                    break;
                case Rpc:
                    Write(state.Id, RpcText(message, at));
                    // An RPC gets only a DONEPROC token, with no RETURNSTATUS token or output
                    // parameters, where SQL Server sends the procedure's return status first.
                    Done(reply, 0xFE, DoneCount);
                    break;
                case TransactionManager:
                    Transaction(state, message, at, reply);
                    break;
                case Attention:
                    Done(reply, 0xFD, DoneAttention);
                    break;
                default:
                    Write(state.Id, "message type " + type + " answered DONE");
                    Done(reply, 0xFD, 0);
                    break;
            }
        }

        private void LogIn(Session state, byte[] login, MemoryStream reply)
        {
            int packetSize = BitConverter.ToInt32(login, 8);
            if (packetSize >= 512 && packetSize <= 32767)
                state.PacketSize = packetSize;
            string user = LoginText(login, 40), database = LoginText(login, 68);
            // Any database name is accepted and reported back as the current one. SQL Server
            // instead refuses a login to a database it does not have (error 4060).
            if (database.Length == 0)
                database = "master";
            Write(state.Id, "login " + user + " to " + database);
            EnvChange(reply, 1, Encoding.Unicode.GetBytes(database), Encoding.Unicode.GetBytes("master"), true);
            // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, no sort id.
            EnvChange(reply, 7, new byte[] { 0x04, 0x08, 0xD0, 0x00, 0x00 }, new byte[0], false);
            byte[] name = Encoding.Unicode.GetBytes("SqlServer stand-in");
            reply.WriteByte(0xAD);
            WriteUInt16(reply, 1 + 4 + 1 + name.Length + 4);
            reply.WriteByte(1);                                              // SQL_TSQL
            reply.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);        // TDS 7.4
            reply.WriteByte((byte)(name.Length / 2));
            reply.Write(name, 0, name.Length);
            reply.Write(new byte[] { 11, 0, 0x08, 0x34 }, 0, 4);             // 11.0.2100
            string size = state.PacketSize.ToString();
            EnvChange(reply, 4, Encoding.Unicode.GetBytes(size), Encoding.Unicode.GetBytes(size), true);
            Done(reply, 0xFD, 0);
        }

        private void Transaction(Session state, byte[] message, int at, MemoryStream reply)
        {
            int request = BitConverter.ToUInt16(message, at);
            if (request == 5)
            {
                state.Transaction = BitConverter.GetBytes(Interlocked.Increment(ref _transactions));
                Write(state.Id, "begin transaction");
                EnvChange(reply, 8, state.Transaction, new byte[0], false);
            }
            else if ((request == 7 || request == 8) && state.Transaction != null)
            {
                Write(state.Id, request == 7 ? "commit transaction" : "rollback transaction");
                EnvChange(reply, (byte)(request == 7 ? 9 : 10), new byte[0], state.Transaction, false);
                state.Transaction = null;
            }
            Done(reply, 0xFD, 0);
        }

        /// <summary>The statement of an RPC: sp_executesql's first parameter, else the procedure's name.</summary>
        private static string RpcText(byte[] m, int at)
        {
            int nameLength = BitConverter.ToUInt16(m, at);
            string procedure;
            if (nameLength == 0xFFFF)
            {
                int id = BitConverter.ToUInt16(m, at + 2);
                procedure = id == 10 ? "sp_executesql" : "procedure #" + id;
                at += 4;
            }
            else
            {
                procedure = Encoding.Unicode.GetString(m, at + 2, nameLength * 2);
                at += 2 + nameLength * 2;
            }
            if (procedure != "sp_executesql")
                return "exec " + procedure;
            at += 2;                                   // option flags
            at += 1 + m[at] * 2 + 1;                   // parameter name, status
            if (m[at] == 0x63)                         // NTEXT: max length, collation, length, text
                return Encoding.Unicode.GetString(m, at + 14, BitConverter.ToInt32(m, at + 10));
            if (m[at] != 0xE7 && m[at] != 0xEF)        // NVARCHAR / NCHAR
                return procedure;
            bool plp = BitConverter.ToUInt16(m, at + 1) == 0xFFFF;
            at += 1 + 2 + 5;                           // type, max length, collation
            if (!plp)
                return Encoding.Unicode.GetString(m, at + 2, BitConverter.ToUInt16(m, at));
            var text = new MemoryStream();
            for (at += 8; ; )
            {
                int chunk = BitConverter.ToInt32(m, at);
                if (chunk <= 0)
                    return Encoding.Unicode.GetString(text.ToArray());
                text.Write(m, at + 4, chunk);
                at += 4 + chunk;
            }
        }

        private static string LoginText(byte[] login, int offsetAt)
        {
            return Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, offsetAt), BitConverter.ToUInt16(login, offsetAt + 2) * 2);
        }

        /// <summary>Length of the ALL_HEADERS block that opens a request (0 where there is none).</summary>
        private static int HeadersLength(byte[] m)
        {
            if (m.Length < 4)
                return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length ? total : 0;
        }

        private static void EnvChange(MemoryStream reply, byte type, byte[] newValue, byte[] oldValue, bool text)
        {
            reply.WriteByte(0xE3);
            WriteUInt16(reply, 1 + 1 + newValue.Length + 1 + oldValue.Length);
            reply.WriteByte(type);
            reply.WriteByte((byte)(text ? newValue.Length / 2 : newValue.Length));
            reply.Write(newValue, 0, newValue.Length);
            reply.WriteByte((byte)(text ? oldValue.Length / 2 : oldValue.Length));
            reply.Write(oldValue, 0, oldValue.Length);
        }

        private static void Done(MemoryStream reply, byte token, ushort status)
        {
            reply.WriteByte(token);
            WriteUInt16(reply, status);
            WriteUInt16(reply, 0);                      // current command
            reply.Write(new byte[8], 0, 8);             // row count 0
        }

        private static void WriteUInt16(Stream s, int value)
        {
            s.WriteByte((byte)value);
            s.WriteByte((byte)(value >> 8));
        }

        /// <summary>One whole message (all its packets); null when the client has gone.</summary>
        private static byte[] ReadMessage(Stream stream, out byte type, out byte status)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            bool first = true;
            while (true)
            {
                if (!ReadExactly(stream, header, 8))
                    return null;
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(stream, body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                    return false;
            return true;
        }

        private static void Send(Stream stream, byte[] data, int packetSize)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(packetSize - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                var packet = new byte[length + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                // Every session is reported with the same SPID, unlike SQL Server, which gives
                // each session its own.
                packet[5] = 0x33;                       // SPID
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < data.Length);
        }

        private void Write(int session, string text)
        {
            lock (_log)
                _log.WriteLine("[{0:HH:mm:ss}] #{1} {2}", DateTime.Now, session, text);
        }

        private sealed class Session
        {
            public int Id;
            public int PacketSize = 4096;
            public byte[] Transaction;
        }
    }
}
