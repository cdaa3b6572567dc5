// Stand-in for Microsoft SQL Server: the TDS side (prelogin, login, batches, RPC, transactions, results).
using System.Net.Sockets;
using System.Text;

namespace SqlServer;

// The TDS type of a column, parameter or return value, with the value codecs.
class TypeInfo
{
    public byte Type;
    public int MaxLen;
    public byte Prec, Scale;
    public byte[] Collation;

    public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, MONEYN = 0x6E, DATETIMN = 0x6F, DECIMALN = 0x6A, NUMERICN = 0x6C,
        GUID = 0x24, NVARCHAR = 0xE7, NCHAR = 0xEF, VARCHAR = 0xA7, CHAR = 0xAF, VARBINARY = 0xA5, BINARY = 0xAD,
        NTEXT = 0x63, TEXT = 0x23, IMAGE = 0x22, DATE = 0x28, TIME = 0x29, DATETIME2 = 0x2A, DATETIMEOFFSET = 0x2B,
        INT1 = 0x30, BIT = 0x32, INT2 = 0x34, INT4 = 0x38, INT8 = 0x7F, FLT4 = 0x3B, FLT8 = 0x3E, DATETIME = 0x3D,
        DATETIM4 = 0x3A, MONEY = 0x3C, MONEY4 = 0x7A, XML = 0xF1;

    // Chinese_PRC_CI_AS
    public static readonly byte[] DefaultCollation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

    public bool IsPlp => MaxLen == 0xFFFF && (Type == NVARCHAR || Type == VARCHAR || Type == VARBINARY || Type == NCHAR);

    public static TypeInfo Read(TdsReader r)
    {
        var t = new TypeInfo { Type = r.Byte() };
        switch (t.Type)
        {
            case INTN: case BITN: case FLTN: case MONEYN: case DATETIMN: case GUID:
                t.MaxLen = r.Byte(); break;
            case DECIMALN: case NUMERICN:
                t.MaxLen = r.Byte(); t.Prec = r.Byte(); t.Scale = r.Byte(); break;
            case NVARCHAR: case NCHAR: case VARCHAR: case CHAR:
                t.MaxLen = r.UShort(); t.Collation = r.Bytes(5); break;
            case VARBINARY: case BINARY:
                t.MaxLen = r.UShort(); break;
            case NTEXT: case TEXT:
                t.MaxLen = r.Int(); t.Collation = r.Bytes(5); break;
            case IMAGE:
                t.MaxLen = r.Int(); break;
            case TIME: case DATETIME2: case DATETIMEOFFSET:
                t.Scale = r.Byte(); break;
            case XML:
                if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); }
                break;
            case DATE: case INT1: case BIT: case INT2: case INT4: case INT8: case FLT4: case FLT8: case DATETIME:
            case DATETIM4: case MONEY: case MONEY4:
                break;
            default:
                throw new SqlError(8016, "Unsupported parameter type 0x" + t.Type.ToString("X2"));
        }
        return t;
    }

    public void Write(TdsWriter w)
    {
        w.Byte(Type);
        switch (Type)
        {
            case INTN: case BITN: case FLTN: case MONEYN: case DATETIMN: case GUID:
                w.Byte((byte)MaxLen); break;
            case DECIMALN: case NUMERICN:
                w.Byte((byte)MaxLen); w.Byte(Prec); w.Byte(Scale); break;
            case NVARCHAR: case NCHAR: case VARCHAR: case CHAR:
                w.UShort((ushort)MaxLen); w.Bytes(Collation ?? DefaultCollation); break;
            case VARBINARY: case BINARY:
                w.UShort((ushort)MaxLen); break;
            case TIME: case DATETIME2: case DATETIMEOFFSET:
                w.Byte(Scale); break;
            default:
                throw new InvalidOperationException("type " + Type);
        }
    }

    static Encoding AnsiEncoding(byte[] collation)
    {
        // Only the locale 0x804 picks code page 936; every other collation falls back to code page
        // 1252, whereas SQL Server takes the code page from the collation itself.
        int lcid = collation == null ? 0x804 : (collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16);
        try { return Encoding.GetEncoding(lcid == 0x804 ? 936 : 1252); } catch { return Encoding.Latin1; }
    }

    public object ReadValue(TdsReader r)
    {
        switch (Type)
        {
            case INT1: return (int)r.Byte();
            case BIT: return r.Byte() != 0;
            case INT2: return (int)r.Short();
            case INT4: return r.Int();
            case INT8: return r.Long();
            case FLT4: return (double)r.Float();
            case FLT8: return r.Double();
            case DATETIME: return ReadDateTime(r, 8);
            case DATETIM4: return ReadDateTime(r, 4);
            case MONEY: return ReadMoney(r, 8);
            case MONEY4: return ReadMoney(r, 4);
        }
        if (IsPlp)
        {
            ulong total = r.ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.Int();
                if (chunk == 0) break;
                ms.Write(r.Bytes(chunk));
            }
            return Decode(ms.ToArray());
        }
        switch (Type)
        {
            case NVARCHAR: case NCHAR: case VARCHAR: case CHAR: case VARBINARY: case BINARY:
                {
                    int len = r.UShort();
                    if (len == 0xFFFF) return null;
                    return Decode(r.Bytes(len));
                }
            case NTEXT: case TEXT: case IMAGE:
                {
                    int len = r.Int();
                    if (len == -1) return null;
                    return Decode(r.Bytes(len));
                }
            case XML:
                {
                    ulong total = r.ULong();
                    if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    int chunk;
                    while ((chunk = r.Int()) != 0) ms.Write(r.Bytes(chunk));
                    return Encoding.Unicode.GetString(ms.ToArray());
                }
        }
        int n = r.Byte();
        if (n == 0) return null;
        switch (Type)
        {
            case INTN:
                return n switch { 1 => (int)r.Byte(), 2 => (int)r.Short(), 4 => r.Int(), _ => (object)r.Long() };
            case BITN: return r.Byte() != 0;
            case FLTN: return n == 4 ? (double)r.Float() : r.Double();
            case MONEYN: return ReadMoney(r, n);
            case DATETIMN: return ReadDateTime(r, n);
            case GUID: return new Guid(r.Bytes(16));
            case DECIMALN: case NUMERICN:
                {
                    bool pos = r.Byte() == 1;
                    var mag = r.Bytes(n - 1);
                    var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                    decimal d = (decimal)big;
                    for (int i = 0; i < Scale; i++) d /= 10m;
                    return pos ? d : -d;
                }
            case DATE:
                {
                    var b = r.Bytes(3);
                    return DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
                }
            case TIME: case DATETIME2: case DATETIMEOFFSET:
                {
                    int tlen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    var tb = r.Bytes(tlen);
                    long t = 0;
                    for (int i = tlen - 1; i >= 0; i--) t = t << 8 | tb[i];
                    for (int i = Scale; i < 7; i++) t *= 10;
                    if (Type == TIME) return new TimeSpan(t);
                    var b = r.Bytes(3);
                    var dt = DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16).AddTicks(t);
                    if (Type == DATETIMEOFFSET) { int off = r.Short(); return dt.AddMinutes(off); }
                    return dt;
                }
        }
        throw new SqlError(8016, "Unsupported parameter type 0x" + Type.ToString("X2"));
    }

    object Decode(byte[] b)
    {
        switch (Type)
        {
            case NVARCHAR: case NCHAR: case NTEXT: return Encoding.Unicode.GetString(b);
            case VARCHAR: case CHAR: case TEXT: return AnsiEncoding(Collation).GetString(b);
            default: return b;
        }
    }

    static decimal ReadMoney(TdsReader r, int n)
    {
        long v = n == 4 ? r.Int() : ((long)r.Int() << 32) | (uint)r.Int();
        return v / 10000m;
    }

    static DateTime ReadDateTime(TdsReader r, int n)
    {
        if (n == 4)
        {
            int days4 = r.UShort(), mins = r.UShort();
            return Base1900.AddDays(days4).AddMinutes(mins);
        }
        int days = r.Int();
        uint ticks = (uint)r.Int();
        long ms = (long)(ticks / 0.3 + 0.5);
        return Base1900.AddDays(days).AddTicks(ms * TimeSpan.TicksPerMillisecond);
    }

    public void WriteValue(TdsWriter w, object v)
    {
        if (IsPlp)
        {
            if (v == null) { w.ULong(ulong.MaxValue); return; }
            byte[] data = Type == VARBINARY ? ToBytes(v) : Encoding.Unicode.GetBytes(ToText(v));
            w.ULong((ulong)data.Length);
            if (data.Length > 0) { w.Int(data.Length); w.Bytes(data); }
            w.Int(0);
            return;
        }
        switch (Type)
        {
            case NVARCHAR: case NCHAR: case VARCHAR: case CHAR: case VARBINARY: case BINARY:
                {
                    if (v == null) { w.UShort(0xFFFF); return; }
                    byte[] data = Type == VARBINARY || Type == BINARY ? ToBytes(v)
                        : Type == VARCHAR || Type == CHAR ? AnsiEncoding(Collation).GetBytes(ToText(v)) : Encoding.Unicode.GetBytes(ToText(v));
                    if (data.Length > MaxLen) Array.Resize(ref data, MaxLen);
                    w.UShort((ushort)data.Length); w.Bytes(data);
                    return;
                }
        }
        if (v == null) { w.Byte(0); return; }
        switch (Type)
        {
            case INTN:
                w.Byte((byte)MaxLen);
                long l = Convert.ToInt64(v is bool bb ? (bb ? 1 : 0) : v);
                if (MaxLen == 1) w.Byte((byte)l);
                else if (MaxLen == 2) w.Short((short)l);
                else if (MaxLen == 4) w.Int((int)l);
                else w.Long(l);
                return;
            case BITN:
                w.Byte(1); w.Byte((byte)(ToBool(v) ? 1 : 0)); return;
            case FLTN:
                w.Byte((byte)MaxLen);
                if (MaxLen == 4) w.Float(Convert.ToSingle(v)); else w.Double(Convert.ToDouble(v));
                return;
            case MONEYN:
                {
                    long m = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                    w.Byte((byte)MaxLen);
                    if (MaxLen == 4) w.Int((int)m); else { w.Int((int)(m >> 32)); w.Int((int)m); }
                    return;
                }
            case DATETIMN:
                {
                    var dt = ToDateTime(v);
                    w.Byte(8);
                    int days = (int)(dt.Date - Base1900).TotalDays;
                    long ticks = (long)(dt.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3 + 0.5);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.Int(days); w.Int((int)ticks);
                    return;
                }
            case GUID:
                w.Byte(16); w.Bytes(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray()); return;
            case DECIMALN: case NUMERICN:
                {
                    decimal d = Math.Round(Convert.ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                    var big = new System.Numerics.BigInteger(Math.Abs(d) * Pow10(Scale));
                    int size = MaxLen - 1;
                    var mag = new byte[size];
                    var raw = big.ToByteArray(isUnsigned: true, isBigEndian: false);
                    Array.Copy(raw, mag, Math.Min(raw.Length, size));
                    w.Byte((byte)MaxLen); w.Byte((byte)(d < 0 ? 0 : 1)); w.Bytes(mag);
                    return;
                }
            case DATE:
                {
                    int days = (int)(ToDateTime(v).Date - DateTime.MinValue).TotalDays;
                    w.Byte(3); w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                    return;
                }
            case TIME: case DATETIME2:
                {
                    int tlen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    long t = v is TimeSpan ts ? ts.Ticks : ToDateTime(v).TimeOfDay.Ticks;
                    for (int i = Scale; i < 7; i++) t /= 10;
                    w.Byte((byte)(Type == TIME ? tlen : tlen + 3));
                    for (int i = 0; i < tlen; i++) w.Byte((byte)(t >> (8 * i)));
                    if (Type == DATETIME2)
                    {
                        int days = (int)(ToDateTime(v).Date - DateTime.MinValue).TotalDays;
                        w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                    }
                    return;
                }
        }
        throw new InvalidOperationException("type " + Type);
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

    public static string ToText(object v) => v switch
    {
        string s => s,
        bool b => b ? "1" : "0",
        DateTime dt => dt.ToString("yyyy-MM-dd HH:mm:ss.fff"),
        Guid g => g.ToString().ToUpperInvariant(),
        byte[] bytes => Encoding.UTF8.GetString(bytes),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    static byte[] ToBytes(object v) => v is byte[] b ? b : Encoding.Unicode.GetBytes(ToText(v));
    static bool ToBool(object v) => v is bool b ? b : v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDecimal(v) != 0;
    static DateTime ToDateTime(object v) => v is DateTime d ? d : v is DateTimeOffset o ? o.DateTime : DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
}

class TdsReader
{
    readonly byte[] b;
    public int Pos;
    public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
    public bool Eof => Pos >= b.Length;
    public byte Byte() => b[Pos++];
    public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
    public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
    public short Short() { var v = BitConverter.ToInt16(b, Pos); Pos += 2; return v; }
    public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
    public long Long() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
    public ulong ULong() { var v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
    public float Float() { var v = BitConverter.ToSingle(b, Pos); Pos += 4; return v; }
    public double Double() { var v = BitConverter.ToDouble(b, Pos); Pos += 8; return v; }
    public string Chars(int n) { var s = Encoding.Unicode.GetString(b, Pos, n * 2); Pos += n * 2; return s; }
    public string BVarChar() => Chars(Byte());
    public string UsVarChar() => Chars(UShort());
}

class TdsWriter
{
    public readonly MemoryStream Ms = new MemoryStream();
    public void Byte(byte v) => Ms.WriteByte(v);
    public void Bytes(byte[] v) => Ms.Write(v, 0, v.Length);
    public void UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
    public void Short(short v) => Bytes(BitConverter.GetBytes(v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
    public void Float(float v) => Bytes(BitConverter.GetBytes(v));
    public void Double(double v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
}

// One client connection: reads TDS messages, runs them in a Session, writes the token stream back.
class TdsConnection
{
    const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    readonly NetworkStream stream;
    readonly Session session;
    int packetSize = 4096;
    long txId;

    public TdsConnection(TcpClient client, string pg)
    {
        client.NoDelay = true;
        stream = client.GetStream();
        session = new Session(pg);
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var msg = ReadMessage(out byte type, out byte status);
                if (msg == null) break;
                // Both reset flags lead to the same Reset call, whereas SQL Server keeps the open
                // transaction when only the skip-transaction reset flag (0x10) is set.
                if ((status & 0x18) != 0) session.Reset();
                switch (type)
                {
                    case 0x12: Prelogin(); break;
                    case 0x10: Login(msg); break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x0E: TransactionManager(msg); break;
                    case 0x06:
                        {
                            var w = new TdsWriter();
                            Done(w, DONE, 0x20, null);
                            Send(w);
                            break;
                        }
                    default: throw new InvalidOperationException("TDS message type " + type);
                }
                session.Release();
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("connection: " + e); }
        finally { session.Dispose(); stream.Dispose(); }
    }

    byte[] ReadMessage(out byte type, out byte firstStatus)
    {
        type = 0; firstStatus = 0;
        var ms = new MemoryStream();
        var hdr = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadFull(hdr, 8)) return null;
            int len = hdr[2] << 8 | hdr[3];
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return null;
            ms.Write(body);
            if (first) { type = hdr[0]; firstStatus = hdr[1]; first = false; }
            if ((hdr[1] & 0x01) != 0) break;
        }
        return ms.ToArray();
    }

    bool ReadFull(byte[] buf, int n)
    {
        int off = 0;
        while (off < n)
        {
            int k = stream.Read(buf, off, n - off);
            if (k <= 0) return false;
            off += k;
        }
        return true;
    }

    void Send(TdsWriter w)
    {
        var data = w.Ms.ToArray();
        int max = packetSize - 8, off = 0;
        byte id = 1;
        var outMs = new MemoryStream();
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            int len = n + 8;
            outMs.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 0, id++, 0 });
            outMs.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        var bytes = outMs.ToArray();
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// The client's PRELOGIN options are never read, so this reply is the same for every client,
    /// whereas SQL Server answers according to what the client asked for.
    /// </summary>
    void Prelogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
        var opts = new List<(byte, byte[])>
        {
            (0, new byte[] { 16, 0, 0x10, 0x00, 0, 0 }),
            (1, new byte[] { 2 }),
            (2, new byte[] { 0 }),
            (3, new byte[0]),
            (4, new byte[] { 0 }),
        };
        var w = new TdsWriter();
        int off = opts.Count * 5 + 1;
        foreach (var (tok, data) in opts)
        {
            w.Byte(tok); w.Byte((byte)(off >> 8)); w.Byte((byte)off); w.Byte((byte)(data.Length >> 8)); w.Byte((byte)data.Length);
            off += data.Length;
        }
        w.Byte(0xFF);
        foreach (var (_, data) in opts) w.Bytes(data);
        Send(w);
    }

    /// <summary>
    /// No user name or password is read or checked, and the login always succeeds, whereas SQL
    /// Server validates the credentials and sends a login failure error instead of LOGINACK when
    /// they are wrong.
    /// </summary>
    void Login(byte[] msg)
    {
        var r = new TdsReader(msg, 8);
        int size = r.Int();
        if (size >= 512 && size <= 32767) packetSize = size;
        // ibDatabase at offset 68
        var rdb = new TdsReader(msg, 68);
        int dbOff = rdb.UShort(), dbLen = rdb.UShort();
        string db = new TdsReader(msg, dbOff).Chars(dbLen);
        // An empty database name is replaced by a fixed name here, whereas SQL Server opens the
        // login's default database.
        if (db == "") db = "SGGL";
        var w = new TdsWriter();
        EnvChange(w, 1, db, "master");
        EnvChange(w, 2, "us_english", "");
        // collation
        w.Byte(0xE3); w.UShort(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(TypeInfo.DefaultCollation); w.Byte(0);
        // LOGINACK
        var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Byte(0xAD); w.UShort((ushort)(1 + 4 + 1 + prog.Length + 4));
        // The acknowledged protocol version is fixed whatever the client's login asked for,
        // whereas SQL Server answers with a version based on the one the client requested.
        w.Byte(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.Byte((byte)(prog.Length / 2)); w.Bytes(prog);
        w.Bytes(new byte[] { 16, 0, 0x10, 0x00 });
        EnvChange(w, 4, packetSize.ToString(), packetSize.ToString());
        Done(w, DONE, 0, null);
        Send(w);
    }

    static void EnvChange(TdsWriter w, byte type, string nv, string ov)
    {
        w.Byte(0xE3);
        w.UShort((ushort)(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2));
        w.Byte(type); w.BVarChar(nv); w.BVarChar(ov);
    }

    static void TxEnvChange(TdsWriter w, byte type, long newId, long oldId)
    {
        w.Byte(0xE3);
        int len = 1 + 1 + (newId != 0 ? 8 : 0) + 1 + (oldId != 0 ? 8 : 0);
        w.UShort((ushort)len); w.Byte(type);
        if (newId != 0) { w.Byte(8); w.Long(newId); } else w.Byte(0);
        if (oldId != 0) { w.Byte(8); w.Long(oldId); } else w.Byte(0);
    }

    static void Done(TdsWriter w, byte token, ushort status, long? count, ushort curCmd = 0xC1)
    {
        if (count != null) status |= 0x10;
        w.Byte(token); w.UShort(status); w.UShort(curCmd); w.Long(count ?? 0);
    }

    static int SkipAllHeaders(byte[] msg)
    {
        if (msg.Length < 4) return 0;
        int total = BitConverter.ToInt32(msg, 0);
        return total >= 4 && total <= msg.Length ? total : 0;
    }

    void Batch(byte[] msg)
    {
        // The ALL_HEADERS block is only skipped, so its transaction descriptor is never checked
        // against the open transaction, as SQL Server does.
        var r = new TdsReader(msg, SkipAllHeaders(msg));
        string sql = r.Chars((msg.Length - r.Pos) / 2);
        var w = new TdsWriter();
        var evs = new List<Ev>();
        SqlError err = null;
        try { session.RunBatch(sql, evs); }
        catch (SqlError e) { err = e; }
        WriteEvents(w, evs, false);
        if (err != null) { WriteError(w, err); Done(w, DONE, 0x02, null); }
        else Done(w, DONE, 0, null);
        Send(w);
    }

    void Rpc(byte[] msg)
    {
        var r = new TdsReader(msg, SkipAllHeaders(msg));
        var w = new TdsWriter();
        while (!r.Eof)
        {
            string name;
            int nameLen = r.UShort();
            if (nameLen == 0xFFFF)
            {
                int id = r.UShort();
                // Ids other than those listed get an invented "proc" name, whereas SQL Server maps
                // them to its own system procedures, such as ids 1 to 9 to the cursor procedures.
                name = id switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "proc" + id };
            }
            else name = r.Chars(nameLen);
            // The option flags are ignored, so a request for no result metadata still gets full
            // COLMETADATA, unlike SQL Server.
            r.UShort(); // option flags
            var ps = new List<RpcParam>();
            while (!r.Eof && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
            {
                var p = new RpcParam { Name = r.BVarChar() };
                byte st = r.Byte();
                p.Output = (st & 1) != 0;
                p.Type = TypeInfo.Read(r);
                p.Value = p.Type.ReadValue(r);
                ps.Add(p);
            }
            var evs = new List<Ev>();
            SqlError err = null;
            int ret = 0;
            try { ret = session.RunRpc(name, ps, evs); }
            catch (SqlError e) { err = e; }
            WriteEvents(w, evs, true);
            if (err != null)
            {
                WriteError(w, err);
                Done(w, DONEPROC, 0x02, null);
            }
            else
            {
                w.Byte(0x79); w.Int(ret);
                for (int i = 0; i < ps.Count; i++)
                {
                    var p = ps[i];
                    if (!p.Output) continue;
                    w.Byte(0xAC); w.UShort((ushort)i); w.BVarChar(p.Name); w.Byte(1); w.Int(0); w.UShort(0x0001);
                    var ti = p.Type;
                    if (ti.Type == TypeInfo.NTEXT || ti.Type == TypeInfo.TEXT) ti = new TypeInfo { Type = TypeInfo.NVARCHAR, MaxLen = 0xFFFF };
                    if (ti.Type == TypeInfo.IMAGE) ti = new TypeInfo { Type = TypeInfo.VARBINARY, MaxLen = 0xFFFF };
                    ti = FixedToNullable(ti);
                    ti.Write(w);
                    ti.WriteValue(w, p.Value);
                }
                Done(w, DONEPROC, 0, null);
            }
            if (!r.Eof) { byte sep = r.Byte(); if (sep == 0xFE) continue; }
        }
        Send(w);
    }

    static TypeInfo FixedToNullable(TypeInfo t) => t.Type switch
    {
        TypeInfo.INT1 => new TypeInfo { Type = TypeInfo.INTN, MaxLen = 1 },
        TypeInfo.INT2 => new TypeInfo { Type = TypeInfo.INTN, MaxLen = 2 },
        TypeInfo.INT4 => new TypeInfo { Type = TypeInfo.INTN, MaxLen = 4 },
        TypeInfo.INT8 => new TypeInfo { Type = TypeInfo.INTN, MaxLen = 8 },
        TypeInfo.BIT => new TypeInfo { Type = TypeInfo.BITN, MaxLen = 1 },
        TypeInfo.FLT4 => new TypeInfo { Type = TypeInfo.FLTN, MaxLen = 4 },
        TypeInfo.FLT8 => new TypeInfo { Type = TypeInfo.FLTN, MaxLen = 8 },
        TypeInfo.DATETIME => new TypeInfo { Type = TypeInfo.DATETIMN, MaxLen = 8 },
        TypeInfo.DATETIM4 => new TypeInfo { Type = TypeInfo.DATETIMN, MaxLen = 8 },
        TypeInfo.MONEY => new TypeInfo { Type = TypeInfo.MONEYN, MaxLen = 8 },
        TypeInfo.MONEY4 => new TypeInfo { Type = TypeInfo.MONEYN, MaxLen = 8 },
        TypeInfo.DATETIMN => new TypeInfo { Type = TypeInfo.DATETIMN, MaxLen = 8 },
        _ => t
    };

    void TransactionManager(byte[] msg)
    {
        var r = new TdsReader(msg, SkipAllHeaders(msg));
        int req = r.UShort();
        var w = new TdsWriter();
        try
        {
            switch (req)
            {
                case 5: // begin
                    session.Begin();
                    txId++;
                    TxEnvChange(w, 8, txId, 0);
                    break;
                case 7: // commit
                    session.Commit();
                    TxEnvChange(w, 9, 0, txId);
                    break;
                // Any savepoint name in the request is not read, so this always rolls back the
                // whole transaction, whereas SQL Server rolls back only to the named savepoint.
                case 8: // rollback
                    session.Rollback();
                    TxEnvChange(w, 10, 0, txId);
                    break;
                // No savepoint is recorded; the request just gets a DONE, whereas SQL Server
                // creates a named savepoint that a later rollback can return to.
                case 9: // save
                    break;
                default:
                    throw new SqlError(8016, "Unsupported transaction manager request " + req);
            }
            Done(w, DONE, 0, null);
        }
        catch (SqlError e)
        {
            WriteError(w, e);
            Done(w, DONE, 0x02, null);
        }
        Send(w);
    }

    void WriteEvents(TdsWriter w, List<Ev> evs, bool inProc)
    {
        foreach (var ev in evs)
        {
            switch (ev)
            {
                case RowsEv re:
                    WriteRows(w, re);
                    Done(w, inProc ? DONEINPROC : DONE, 0x01, re.Rows.Count);
                    break;
                case DoneEv de:
                    Done(w, inProc ? DONEINPROC : DONE, 0x01, de.Count, 0xC3);
                    break;
                case TxEv te:
                    if (te.Kind == 8) { txId++; TxEnvChange(w, 8, txId, 0); }
                    else TxEnvChange(w, te.Kind, 0, txId);
                    break;
                case InfoEv ie:
                    WriteMessage(w, 0xAB, 0, 0, ie.Message);
                    break;
            }
        }
    }

    static void WriteRows(TdsWriter w, RowsEv re)
    {
        var types = new TypeInfo[re.Cols.Count];
        w.Byte(0x81); w.UShort((ushort)re.Cols.Count);
        for (int i = 0; i < re.Cols.Count; i++)
        {
            types[i] = ColumnType(re.Cols[i], re.Rows, i);
            // Every column is flagged nullable whatever its data, whereas SQL Server reports each
            // column's real nullability.
            w.Int(0); w.UShort(0x0009);
            types[i].Write(w);
            w.BVarChar(re.Cols[i].Name);
        }
        foreach (var row in re.Rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, row[i]);
        }
    }

    // Chooses the TDS type a result column is sent as, from the PostgreSQL type and the values.
    static TypeInfo ColumnType(Col c, List<object[]> rows, int i)
    {
        var t = c.Type;
        if (t == typeof(int)) return new TypeInfo { Type = TypeInfo.INTN, MaxLen = 4 };
        if (t == typeof(short)) return new TypeInfo { Type = TypeInfo.INTN, MaxLen = 2 };
        if (t == typeof(long))
        {
            bool fits = !c.BigInt && rows.All(r => r[i] == null || ((long)r[i] >= int.MinValue && (long)r[i] <= int.MaxValue));
            return new TypeInfo { Type = TypeInfo.INTN, MaxLen = fits ? 4 : 8 };
        }
        if (t == typeof(bool)) return new TypeInfo { Type = TypeInfo.BITN, MaxLen = 1 };
        if (t == typeof(double)) return new TypeInfo { Type = TypeInfo.FLTN, MaxLen = 8 };
        if (t == typeof(float)) return new TypeInfo { Type = TypeInfo.FLTN, MaxLen = 4 };
        if (t == typeof(decimal))
        {
            int scale = c.Scale;
            if (scale < 0)
            {
                scale = 0;
                foreach (var r in rows)
                    if (r[i] is decimal d) scale = Math.Max(scale, (int)((decimal.GetBits(d)[3] >> 16) & 0xFF));
                scale = Math.Min(scale, 18);
            }
            int prec = c.Precision > 0 ? c.Precision : 38;
            int len = prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;
            return new TypeInfo { Type = TypeInfo.DECIMALN, MaxLen = len, Prec = (byte)prec, Scale = (byte)scale };
        }
        if (t == typeof(DateTime)) return new TypeInfo { Type = TypeInfo.DATETIMN, MaxLen = 8 };
        if (t == typeof(Guid)) return new TypeInfo { Type = TypeInfo.GUID, MaxLen = 16 };
        if (t == typeof(byte[])) return new TypeInfo { Type = TypeInfo.VARBINARY, MaxLen = 0xFFFF };
        // Text and any other unlisted type goes out as nvarchar, and the length depends on the
        // values in this result, so one column can switch between 8000 bytes and max across
        // queries, unlike SQL Server, which reports the column's declared type.
        bool longText = rows.Any(r => r[i] != null && TypeInfo.ToText(r[i]).Length > 4000);
        return new TypeInfo { Type = TypeInfo.NVARCHAR, MaxLen = longText ? 0xFFFF : 8000, Collation = TypeInfo.DefaultCollation };
    }

    static void WriteError(TdsWriter w, SqlError e) => WriteMessage(w, 0xAA, e.Number, e.Class, e.Message);

    static void WriteMessage(TdsWriter w, byte token, int number, byte cls, string msg)
    {
        msg ??= "";
        if (msg.Length > 4000) msg = msg.Substring(0, 4000);
        var inner = new TdsWriter();
        inner.Int(number); inner.Byte(1); inner.Byte(cls);
        // The state is always 1, the server name fixed, the procedure name empty and the line
        // number 1, whereas SQL Server fills these from where the error arose.
        inner.UsVarChar(msg); inner.BVarChar("SGGL"); inner.BVarChar(""); inner.Int(1);
        var b = inner.Ms.ToArray();
        w.Byte(token); w.UShort((ushort)b.Length); w.Bytes(b);
    }
}

class RpcParam
{
    public string Name;
    public bool Output;
    public TypeInfo Type;
    public object Value;
}

static class TdsReaderExt
{
    public static byte Peek(this TdsReader r) { byte b = r.Byte(); r.Pos--; return b; }
}
