// Stand-in for Microsoft SQL Server: one client connection speaking TDS 7.4 (pre-login with TLS inside its
// packets when the client asks for encryption, login7, SQL batches, sp_executesql calls and attention), over
// SMP sessions after the login when the client asks for MARS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Text;

namespace SqlServerStandIn
{
    internal sealed class TdsSession
    {
        private const byte TabularResult = 4;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        private readonly MemoryStream _Buffer = new MemoryStream();
        private readonly BinaryWriter _Out;
        private Stream _Stream;
        private int _PacketSize = 4096;
        private string _LoginDatabase;
        private bool _Mars;
        private readonly Dictionary<ushort, SmpSession> _Sessions = new Dictionary<ushort, SmpSession>();
        private SmpSession _Current;

        public TdsSession(SqlServer server, Stream stream)
        {
            Server = server;
            _Stream = stream;
            _Out = new BinaryWriter(_Buffer);
        }

        public SqlServer Server { get; }

        public SqlLogin Login { get; private set; }

        /// <summary>The current database of the connection.</summary>
        public string Database { get; set; }

        public void Run()
        {
            PreLogin(ReadMessage(out _, out _));
            if (!LogIn(ReadMessage(out _, out _)))
            {
                return;
            }

            while (true)
            {
                byte[] request = ReadMessage(out byte type, out byte status);
                if ((status & 0x08) != 0)
                {
                    // RESETCONNECTION: a pooled connection starts again in its login database.
                    Database = _LoginDatabase;
                }

                switch (type)
                {
                    case 1: Batch(request); break;
                    case 3: Rpc(request); break;
                    case 6: Done(0xFD, 0x20, 0); Send(); break;
                    // Any other message type ends the connection here without a reply, including a
                    // transaction manager request (type 14), which SQL Server answers.
                    default: return;
                }
            }
        }

        private void PreLogin(byte[] request)
        {
            byte encryption = 2, mars = 0;
            for (int i = 0; request[i] != 0xFF; i += 5)
            {
                int at = (request[i + 1] << 8) | request[i + 2];
                if (request[i] == 1)
                {
                    encryption = request[at];
                }
                else if (request[i] == 4)
                {
                    mars = request[at];
                }
            }

            // ENCRYPT_ON or ENCRYPT_REQ: the whole connection goes through TLS; otherwise ENCRYPT_NOT_SUP.
            bool encrypt = (encryption & 0x7F) == 1 || (encryption & 0x7F) == 3;
            Version version = Server.ProductVersion;
            int build = Math.Max(version.Build, 0);
            _Out.Write(new byte[]
            {
                0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                (byte)version.Major, (byte)version.Minor, (byte)(build >> 8), (byte)build, 0, 0,
                (byte)(encrypt ? 1 : 2), 0, mars
            });
            Send();
            _Mars = mars == 1;

            if (encrypt)
            {
                PreLoginStream handshake = new PreLoginStream(_Stream);
                SslStream ssl = new SslStream(handshake);
                ssl.AuthenticateAsServer(Server.Certificate, false, SslProtocols.Tls12, false);
                handshake.Handshaking = false;
                _Stream = ssl;
            }
        }

        private bool LogIn(byte[] request)
        {
            string user = Field(request, 40);
            int at = BitConverter.ToUInt16(request, 44);
            byte[] password = new byte[BitConverter.ToUInt16(request, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = request[at + i] ^ 0xA5;
                password[i] = (byte)((b << 4) | (b >> 4));
            }

            string database = Field(request, 68);
            if (database.Length == 0)
            {
                database = "master";
            }

            SqlLogin login = Server.FindLogin(user);
            if (login == null || login.Password != Encoding.Unicode.GetString(password))
            {
                Error(18456, 14, $"Login failed for user '{user}'.");
                Done(0xFD, 0x02, 0);
                Send();
                return false;
            }

            if (!Server.DatabaseExists(database))
            {
                Error(4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
                Done(0xFD, 0x02, 0);
                Send();
                return false;
            }

            Login = login;
            Database = _LoginDatabase = database;
            int packetSize = Math.Clamp(BitConverter.ToInt32(request, 8), 512, 32767);

            EnvChange(1, database, "master");
            _Out.Write((byte)0xE3);
            _Out.Write((ushort)(3 + Collation.Length));
            _Out.Write((byte)7);
            _Out.Write((byte)Collation.Length);
            _Out.Write(Collation);
            _Out.Write((byte)0);
            EnvChange(2, "us_english", "");

            Version version = Server.ProductVersion;
            int build = Math.Max(version.Build, 0);
            const string name = "SQL Server stand-in";
            _Out.Write((byte)0xAD);
            _Out.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            _Out.Write((byte)1);
            _Out.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name);
            _Out.Write(new byte[] { (byte)version.Major, (byte)version.Minor, (byte)(build >> 8), (byte)build });

            EnvChange(4, packetSize.ToString(), _PacketSize.ToString());
            Done(0xFD, 0, 0);
            Send();
            _PacketSize = packetSize;
            return true;
        }

        private void Batch(byte[] request)
        {
            int at = BitConverter.ToInt32(request, 0); // ALL_HEADERS
            Execute(Encoding.Unicode.GetString(request, at, request.Length - at), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false);
        }

        /// <summary>An RPC request: sp_executesql with the statement, the parameter declarations and the parameters.</summary>
        private void Rpc(byte[] request)
        {
            int at = BitConverter.ToInt32(request, 0); // ALL_HEADERS
            int nameLength = BitConverter.ToUInt16(request, at);
            at += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2; // procedure id or name, option flags

            List<string> values = new List<string>();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (at < request.Length)
            {
                string name = Encoding.Unicode.GetString(request, at + 1, request[at] * 2);
                at += 1 + request[at] * 2 + 1; // name, status flags
                byte type = request[at++];
                if (type != 0xE7 || BitConverter.ToUInt16(request, at) == 0xFFFF)
                {
                    throw new NotSupportedException($"The SQL Server stand-in reads only NVARCHAR(n) parameters, not type 0x{type:X2}.");
                }

                at += 2 + Collation.Length; // NVARCHAR(n): maximum length, collation
                int length = BitConverter.ToUInt16(request, at);
                string value = length == 0xFFFF ? null : Encoding.Unicode.GetString(request, at + 2, length);
                at += 2 + (length == 0xFFFF ? 0 : length);
                values.Add(value);
                if (name.Length > 0)
                {
                    parameters[name.StartsWith("@") ? name : "@" + name] = value;
                }
            }

            // Whatever procedure the request names or numbers, the first parameter runs as the
            // statement, as sp_executesql would take it; SQL Server runs the procedure the request
            // names.
            Execute(values[0], parameters, true);
        }

        private void Execute(string sql, IDictionary<string, object> parameters, bool rpc)
        {
            string database = Database;
            try
            {
                ResultSet result = Statements.Run(this, sql, parameters);
                if (Database != database)
                {
                    EnvChange(1, Database, database);
                }

                if (result != null)
                {
                    Columns(result);
                    foreach (object[] row in result.Rows)
                    {
                        Row(result, row);
                    }
                }

                Done(rpc ? (byte)0xFF : (byte)0xFD, (ushort)(result != null ? 0x10 : 0), result?.Rows.Count ?? 0);
                if (rpc)
                {
                    _Out.Write((byte)0x79); // RETURNSTATUS
                    _Out.Write(0);
                    Done(0xFE, 0, 0);
                }
            }
            catch (StatementException ex)
            {
                Error(ex.Number, 16, ex.Message);
                Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0);
            }

            Send();
        }

        private void Columns(ResultSet result)
        {
            _Out.Write((byte)0x81); // COLMETADATA
            _Out.Write((ushort)result.Columns.Length);
            foreach ((string name, Type type) in result.Columns)
            {
                _Out.Write(0); // user type
                _Out.Write((ushort)1); // nullable
                // Each column is described as NVARCHAR(4000) or as a nullable INT or TINYINT,
                // whatever its real type; SQL Server describes each column with its own type.
                if (type == typeof(string))
                {
                    _Out.Write((byte)0xE7);
                    _Out.Write((ushort)8000);
                    _Out.Write(Collation);
                }
                else
                {
                    _Out.Write((byte)0x26);
                    _Out.Write((byte)(type == typeof(byte) ? 1 : 4));
                }

                BVarChar(name);
            }
        }

        private void Row(ResultSet result, object[] row)
        {
            _Out.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (result.Columns[i].Type == typeof(string))
                {
                    byte[] bytes = row[i] == null ? null : Encoding.Unicode.GetBytes((string)row[i]);
                    _Out.Write((ushort)(bytes?.Length ?? 0xFFFF));
                    _Out.Write(bytes ?? Array.Empty<byte>());
                }
                else if (row[i] == null)
                {
                    _Out.Write((byte)0);
                }
                else if (row[i] is byte value)
                {
                    _Out.Write((byte)1);
                    _Out.Write(value);
                }
                else
                {
                    _Out.Write((byte)4);
                    _Out.Write((int)row[i]);
                }
            }
        }

        private void EnvChange(byte type, string newValue, string oldValue)
        {
            _Out.Write((byte)0xE3);
            _Out.Write((ushort)(3 + (newValue.Length + oldValue.Length) * 2));
            _Out.Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        private void Error(int number, byte @class, string message)
        {
            string server = Server.MachineName ?? "";
            _Out.Write((byte)0xAA);
            _Out.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            _Out.Write(number);
            _Out.Write((byte)1); // state
            _Out.Write(@class);
            _Out.Write((ushort)message.Length);
            _Out.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(server);
            BVarChar("");
            _Out.Write(1); // line
        }

        private void Done(byte token, ushort status, long count)
        {
            _Out.Write(token);
            _Out.Write(status);
            _Out.Write((ushort)0xC1); // current command: SELECT
            _Out.Write(count);
        }

        private void BVarChar(string value)
        {
            _Out.Write((byte)value.Length);
            _Out.Write(Encoding.Unicode.GetBytes(value));
        }

        private static string Field(byte[] login, int at) => Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, at), BitConverter.ToUInt16(login, at + 2) * 2);

        private byte[] ReadMessage(out byte type, out byte status)
        {
            if (_Mars && Login != null)
            {
                return ReadSmpMessage(out type, out status);
            }

            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            _Stream.ReadExactly(header);
            type = header[0];
            status = header[1];
            while (true)
            {
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                _Stream.ReadExactly(body);
                message.Write(body);
                if ((header[1] & 0x01) != 0)
                {
                    return message.ToArray();
                }
                _Stream.ReadExactly(header);
            }
        }

        /// <summary>
        /// Reads SMP packets (MARS) until one of the sessions holds a whole TDS message; each DATA packet carries one
        /// TDS packet, as the clients send them.
        /// </summary>
        private byte[] ReadSmpMessage(out byte type, out byte status)
        {
            byte[] header = new byte[16];
            while (true)
            {
                _Stream.ReadExactly(header);
                ushort sid = BitConverter.ToUInt16(header, 2);
                byte[] payload = new byte[BitConverter.ToInt32(header, 4) - 16];
                _Stream.ReadExactly(payload);
                switch (header[1])
                {
                    case 0x01: _Sessions[sid] = new SmpSession(sid); continue; // SYN
                    case 0x04: _Sessions.Remove(sid); continue; // FIN
                }

                if (header[1] != 0x08) // ACK: no window is kept, the answers are one packet each
                {
                    continue;
                }

                SmpSession session = _Sessions[sid];
                session.Received = BitConverter.ToUInt32(header, 8);
                if (session.Message.Length == 0)
                {
                    session.Type = payload[0];
                    session.Status = payload[1];
                }
                session.Message.Write(payload, 8, payload.Length - 8);
                if ((payload[1] & 0x01) != 0)
                {
                    _Current = session;
                    type = session.Type;
                    status = session.Status;
                    byte[] message = session.Message.ToArray();
                    session.Message.SetLength(0);
                    return message;
                }
            }
        }

        /// <summary>Sends what was written as one tabular-result message, split into packets of the negotiated size.</summary>
        private void Send()
        {
            byte[] data = _Buffer.ToArray();
            _Buffer.SetLength(0);
            int offset = 0;
            byte id = 1;
            do
            {
                int length = Math.Min(_PacketSize - 8, data.Length - offset);
                int smp = _Current == null ? 0 : 16;
                byte[] packet = new byte[smp + 8 + length];
                if (_Current != null)
                {
                    // SMP DATA: session id, length, sequence number and the highest sequence number this side accepts.
                    packet[0] = 0x53;
                    packet[1] = 0x08;
                    BitConverter.TryWriteBytes(packet.AsSpan(2), _Current.Id);
                    BitConverter.TryWriteBytes(packet.AsSpan(4), packet.Length);
                    BitConverter.TryWriteBytes(packet.AsSpan(8), ++_Current.Sent);
                    BitConverter.TryWriteBytes(packet.AsSpan(12), _Current.Received + 4);
                }

                packet[smp] = TabularResult;
                packet[smp + 1] = (byte)(offset + length == data.Length ? 1 : 0);
                packet[smp + 2] = (byte)((length + 8) >> 8);
                packet[smp + 3] = (byte)(length + 8);
                // SQL Server gives each connection its own session id; every connection here
                // reports 51.
                packet[smp + 5] = 51; // spid
                packet[smp + 6] = id++;
                Buffer.BlockCopy(data, offset, packet, smp + 8, length);
                _Stream.Write(packet);
                offset += length;
            }
            while (offset < data.Length);
            _Stream.Flush();
        }

        private sealed class SmpSession
        {
            public SmpSession(ushort id)
            {
                Id = id;
            }

            public ushort Id { get; }
            public uint Sent { get; set; }
            public uint Received { get; set; }
            public MemoryStream Message { get; } = new MemoryStream();
            public byte Type { get; set; }
            public byte Status { get; set; }
        }

        /// <summary>
        /// Carries the TLS handshake inside pre-login packets, as TDS 7 does; after the handshake the TLS records
        /// pass through as they are.
        /// </summary>
        private sealed class PreLoginStream : Stream
        {
            private readonly Stream _Inner;
            private int _Left;

            public PreLoginStream(Stream inner)
            {
                _Inner = inner;
            }

            public bool Handshaking { get; set; } = true;

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (!Handshaking)
                {
                    return _Inner.Read(buffer, offset, count);
                }

                if (_Left == 0)
                {
                    byte[] header = new byte[8];
                    _Inner.ReadExactly(header);
                    _Left = ((header[2] << 8) | header[3]) - 8;
                }

                int read = _Inner.Read(buffer, offset, Math.Min(count, _Left));
                _Left -= read;
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (!Handshaking)
                {
                    _Inner.Write(buffer, offset, count);
                    return;
                }

                while (count > 0)
                {
                    int length = Math.Min(count, 4088);
                    _Inner.Write(new byte[] { 0x12, 1, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 0, 0 });
                    _Inner.Write(buffer, offset, length);
                    offset += length;
                    count -= length;
                }
            }

            public override void Flush() => _Inner.Flush();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}
