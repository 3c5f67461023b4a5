// Stand-in for Microsoft SQL Server, which cannot be installed here. It listens on 127.0.0.1, speaks the
// part of TDS 7.4 that System.Data.SqlClient uses (pre-login, login, SQL batches, sp_executesql RPCs,
// transactions) and keeps the data in SQLite through Microsoft.Data.Sqlite (see Database.cs).
// Arguments: port (14330), data file, init script (run when the data file is new).
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string dataFile = args.Length > 1 ? args[1] : "GZ.db";
            string initScript = args.Length > 2 ? args[2] : null;
            SQLitePCL.Batteries_V2.Init();
            bool isNew = !File.Exists(dataFile);
            if (isNew && initScript != null)
                Database.RunScript(dataFile, File.ReadAllText(initScript));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1,{0}, data {1}", port, dataFile);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, dataFile).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One TDS connection, with its own SQLite connection.</summary>
    class Session
    {
        const byte Reply = 0x04;
        readonly TcpClient client;
        readonly Stream stream;
        readonly Database db;
        long transactionId;

        public Session(TcpClient client, string dataFile)
        {
            this.client = client;
            stream = client.GetStream();
            db = new Database(dataFile);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    byte[] message = ReadMessage(out type, out status);
                    if (message == null) break;
                    // A reset-connection flag only rolls back the open transaction. SQL Server
                    // also restores session settings and drops temporary objects.
                    if ((status & 0x08) != 0) db.Reset();
                    switch (type)
                    {
                        case 0x12: Send(PreLogin()); break;
                        // Any login is accepted without checking the user or password, unlike SQL
                        // Server.
                        case 0x10: Send(LoginAck()); break;
                        case 0x01: Send(Batch(message)); break;
                        case 0x03: Send(Rpc(message)); break;
                        case 0x0E: Send(Transaction(message)); break;
                        case 0x06: var w = new TokenWriter(); w.Done(0xFD, 0x20, 0, 0); Send(w.ToArray()); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                db.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            type = 0; status = 0;
            var body = new MemoryStream();
            byte[] header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                if (first) { type = header[0]; status = header[1]; first = false; }
                int length = (header[2] << 8) | header[3];
                byte[] part = new byte[length - 8];
                if (!ReadFull(part, part.Length)) return null;
                body.Write(part, 0, part.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            const int size = 4096;
            byte packetId = 1;
            int offset = 0;
            do
            {
                int chunk = Math.Min(size - 8, data.Length - offset);
                bool last = offset + chunk >= data.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)((chunk + 8) & 0xFF);
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < data.Length);
            stream.Flush();
        }

        static byte[] PreLogin()
        {
            // version, encryption (not supported), instance, thread id, MARS off
            byte[] data = { 0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 0, 0x04, 0, 34, 0, 1, 0xFF,
                            14, 0, 0, 0, 0, 0, 0x02, 0x00, 0x00 };
            return data;
        }

        static byte[] LoginAck()
        {
            var w = new TokenWriter();
            w.EnvChange(1, "GZ", "master");
            w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(TokenWriter.Collation); w.Byte(0);
            w.EnvChange(4, "4096", "4096");
            const string program = "SQL Server stand-in";
            w.Byte(0xAD); w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
            w.Byte(0x01); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar(program); w.Bytes(new byte[] { 14, 0, 0, 0 });
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        static int SkipHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        byte[] Batch(byte[] message)
        {
            int start = SkipHeaders(message);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            var w = new TokenWriter();
            Execute(w, sql, new Dictionary<string, object>(), false);
            return w.ToArray();
        }

        byte[] Rpc(byte[] message)
        {
            var r = new TokenReader(message, SkipHeaders(message));
            int nameLength = r.UShort();
            bool executeSql;
            if (nameLength == 0xFFFF) executeSql = r.UShort() == 10;
            else executeSql = r.Unicode(nameLength).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            r.UShort();
            var w = new TokenWriter();
            // Only sp_executesql runs. Any other RPC, sp_prepare and sp_execute included, gets
            // error 2812, where SQL Server would run it.
            if (!executeSql)
            {
                w.Error(2812, "只支持 sp_executesql。");
                w.Done(0xFE, 0x02, 0, 0);
                return w.ToArray();
            }
            string sql = null;
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int index = 0; !r.End; index++)
            {
                string name = r.Unicode(r.Byte());
                r.Byte();
                object value = r.Value();
                if (index == 0) sql = (string)value;
                else if (index > 1) parameters[name.StartsWith("@") ? name : "@" + name] = value;
            }
            bool ok = Execute(w, sql, parameters, true);
            w.Int32Token(0x79, 0);
            w.Done(0xFE, (ushort)(ok ? 0 : 0x02), 0, 0);
            return w.ToArray();
        }

        /// <summary>Runs the statements; false when one failed (the error is written).</summary>
        bool Execute(TokenWriter w, string sql, Dictionary<string, object> parameters, bool inProc)
        {
            byte done = inProc ? (byte)0xFF : (byte)0xFD;
            try
            {
                var results = db.Execute(sql, parameters);
                for (int i = 0; i < results.Count; i++)
                {
                    bool more = inProc || i < results.Count - 1;
                    ushort status = (ushort)(0x10 | (more ? 0x01 : 0));
                    Result result = results[i];
                    if (result.Columns != null)
                    {
                        w.Result(result);
                        w.Done(done, status, 0xC1, result.Rows.Count);
                    }
                    else
                        w.Done(done, status, 0, result.RowsAffected);
                }
                if (results.Count == 0) w.Done(done, (ushort)(inProc ? 0x01 : 0), 0, 0);
                return true;
            }
            catch (Exception ex) when (ex is Microsoft.Data.Sqlite.SqliteException || ex is FormatException || ex is InvalidCastException)
            {
                // Every SQLite constraint failure, unique and NOT NULL included, is reported as
                // 547. SQL Server gives 2627, 2601 or 515 for those.
                w.Error(ex is Microsoft.Data.Sqlite.SqliteException s && s.SqliteErrorCode == 19 ? 547 : 50000, ex.Message);
                w.Done(done, (ushort)(inProc ? 0x03 : 0x02), 0, 0);
                return false;
            }
        }

        byte[] Transaction(byte[] message)
        {
            int start = SkipHeaders(message);
            int request = BitConverter.ToUInt16(message, start);
            var w = new TokenWriter();
            if (request == 5)
            {
                // A second begin while one is open fails in SQLite, where SQL Server nests
                // transactions and counts them.
                db.Begin();
                transactionId++;
                w.Byte(0xE3); w.UShort(11); w.Byte(8); w.Byte(8); w.Bytes(BitConverter.GetBytes(transactionId)); w.Byte(0);
            }
            else if (request == 7 || request == 8)
            {
                if (request == 7) db.Commit(); else db.Rollback();
                w.Byte(0xE3); w.UShort(11); w.Byte((byte)(request == 7 ? 9 : 10)); w.Byte(0); w.Byte(8); w.Bytes(BitConverter.GetBytes(transactionId));
            }
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }
    }

    /// <summary>Reads RPC parameters: TYPE_INFO followed by the value.</summary>
    class TokenReader
    {
        readonly byte[] data;
        int pos;

        public TokenReader(byte[] data, int pos) { this.data = data; this.pos = pos; }
        public bool End { get { return pos >= data.Length; } }
        public byte Byte() { return data[pos++]; }
        public int UShort() { int v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(data, pos, b, 0, n); pos += n; return b; }
        public string Unicode(int chars) { string s = Encoding.Unicode.GetString(data, pos, chars * 2); pos += chars * 2; return s; }

        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0xE7: case 0xA7: case 0xA5: case 0xAD:
                    {
                        int max = UShort();
                        if (type == 0xE7 || type == 0xA7) Bytes(5);
                        byte[] bytes;
                        if (max == 0xFFFF)
                        {
                            long total = BitConverter.ToInt64(data, pos); pos += 8;
                            if (total == -1) return null;
                            var ms = new MemoryStream();
                            for (int n = Int(); n != 0; n = Int()) ms.Write(Bytes(n), 0, n);
                            bytes = ms.ToArray();
                        }
                        else
                        {
                            int n = UShort();
                            if (n == 0xFFFF) return null;
                            bytes = Bytes(n);
                        }
                        if (type == 0xE7) return Encoding.Unicode.GetString(bytes);
                        if (type == 0xA7) return Encoding.UTF8.GetString(bytes);
                        return bytes;
                    }
                case 0x63: case 0x23:
                    {
                        Int(); Bytes(5);
                        int n = Int();
                        if (n == -1) return null;
                        byte[] bytes = Bytes(n);
                        return type == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.UTF8.GetString(bytes);
                    }
                case 0x6C: case 0x6A:
                    {
                        Byte(); Byte(); int scale = Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        bool positive = Byte() == 1;
                        var magnitude = new BigInteger(Bytes(n - 1), isUnsigned: true);
                        decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                        return positive ? value : -value;
                    }
                default:
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        byte[] b = Bytes(n);
                        switch (type)
                        {
                            case 0x24: return new Guid(b);
                            case 0x26: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                            case 0x68: return b[0] != 0;
                            case 0x6D: return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x6F:
                                if (n == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
                            default: throw new InvalidCastException("不支持的参数类型 0x" + type.ToString("X2"));
                        }
                    }
            }
        }
    }

    /// <summary>Builds reply tokens.</summary>
    class TokenWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() { return ms.ToArray(); }
        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            Byte(token); UShort(status); UShort(command); Bytes(BitConverter.GetBytes(count));
        }

        public void Int32Token(byte token, int value) { Byte(token); Bytes(BitConverter.GetBytes(value)); }

        public void Error(int number, string message)
        {
            const string server = "GZ";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Bytes(BitConverter.GetBytes(number)); Byte(1); Byte(16);
            USVarChar(message); BVarChar(server); BVarChar(""); Bytes(BitConverter.GetBytes(1));
        }

        public void Result(Result result)
        {
            Byte(0x81); UShort(result.Columns.Count);
            foreach (Column c in result.Columns)
            {
                Bytes(new byte[4]); UShort(0x0009);
                switch (c.Type)
                {
                    case ColumnType.Guid: Byte(0x24); Byte(16); break;
                    case ColumnType.Int: Byte(0x26); Byte(4); break;
                    case ColumnType.BigInt: Byte(0x26); Byte(8); break;
                    case ColumnType.Bit: Byte(0x68); Byte(1); break;
                    case ColumnType.DateTime: Byte(0x6F); Byte(8); break;
                    case ColumnType.Decimal: Byte(0x6A); Byte(17); Byte((byte)c.Precision); Byte((byte)c.Scale); break;
                    case ColumnType.Float: Byte(0x6D); Byte(8); break;
                    // Every text column is described as nvarchar(4000) with one fixed collation,
                    // whatever its declared size. SQL Server reports the declared size and sends
                    // nvarchar(max) values in chunks.
                    default: Byte(0xE7); UShort(8000); Bytes(Collation); break;
                }
                BVarChar(c.Name);
            }
            foreach (object[] row in result.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(result.Columns[i], row[i]);
            }
        }

        void Value(Column c, object value)
        {
            if (value == null)
            {
                if (c.Type == ColumnType.Text) UShort(0xFFFF); else Byte(0);
                return;
            }
            switch (c.Type)
            {
                case ColumnType.Guid: Byte(16); Bytes(Guid.Parse(Convert.ToString(value)).ToByteArray()); break;
                case ColumnType.Int: Byte(4); Bytes(BitConverter.GetBytes(Convert.ToInt32(value))); break;
                case ColumnType.BigInt: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToInt64(value))); break;
                case ColumnType.Bit: Byte(1); Byte((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
                case ColumnType.Float: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); break;
                case ColumnType.DateTime:
                    {
                        DateTime d = DateTime.Parse(Convert.ToString(value), System.Globalization.CultureInfo.InvariantCulture);
                        int days = (int)(d.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        Byte(8); Bytes(BitConverter.GetBytes(days)); Bytes(BitConverter.GetBytes(ticks));
                        break;
                    }
                case ColumnType.Decimal:
                    {
                        decimal d = Math.Round(Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture), c.Scale);
                        BigInteger magnitude = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, c.Scale));
                        byte[] bytes = new byte[16];
                        magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                        Byte(17); Byte((byte)(d < 0 ? 0 : 1)); Bytes(bytes);
                        break;
                    }
                default:
                    {
                        byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                        UShort(bytes.Length); Bytes(bytes);
                        break;
                    }
            }
        }
    }
}
