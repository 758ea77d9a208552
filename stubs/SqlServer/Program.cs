// Stand-in for Microsoft SQL Server: speaks the part of TDS 7.4 that System.Data.SqlClient uses and runs the
// T-SQL on a SQLite file (Engine.cs, Tsql.cs). Usage: SqlServer --port N --db FILE --schema FILE
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Accepts loopback TCP connections and serves each one on its own background thread. A Session
/// reads TDS messages, handles each by its packet type and answers through Reply, which buffers
/// tokens and splits them into packets of the size the client negotiated. SQL text from plain
/// batches and from sp_executesql calls goes to Engine, and requests the code does not handle come
/// back as SQL error tokens.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        int port = 14330; string db = null, schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i]) { case "--port": port = int.Parse(args[i + 1]); break; case "--db": db = args[i + 1]; break; case "--schema": schema = args[i + 1]; break; }
        if (db == null) { Console.Error.WriteLine("usage: SqlServer --port N --db FILE --schema FILE"); return 2; }
        try { Engine.Init(Path.GetFullPath(db), schema); }
        catch (Exception e) { Console.Error.WriteLine("schema: " + e.Message); return 1; }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>Builds a server reply (tokens) and sends it cut into packets.</summary>
sealed class Reply
{
    readonly MemoryStream ms = new();
    public void B(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { B(v); B(v >> 8); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void Bytes(byte[] b) => ms.Write(b);
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public int Length => (int)ms.Length;
    public byte[] ToBytes() => ms.ToArray();

    public void Done(int token, int status, int curCmd, long count) { B(token); U16(status); U16(curCmd); I64(count); }
    public void Error(int number, string msg, int cls = 16)
    {
        var body = new Reply();
        body.I32(number); body.B(1); body.B(cls); body.UsVar(msg); body.BVar("CRMSYS"); body.BVar(""); body.I32(1);
        B(0xAA); U16(body.Length); Bytes(body.ToBytes());
    }
    public void EnvChange(int type, byte[] payload) { B(0xE3); U16(payload.Length + 1); B(type); Bytes(payload); }

    public void Send(Stream s, int packetSize)
    {
        var data = ms.ToArray(); int max = packetSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
            var h = new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, id++, 0 };
            s.Write(h); s.Write(data, off, n); off += n;
        } while (off < data.Length);
        s.Flush();
    }
}

/// <summary>Reads the request payloads that a client sends.</summary>
sealed class Rd
{
    public readonly byte[] D; public int P;
    public Rd(byte[] d) { D = d; }
    public bool End => P >= D.Length;
    public byte B() => D[P++];
    public int U16() { int v = D[P] | D[P + 1] << 8; P += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(D, P); P += 4; return v; }
    public long I64() { long v = BitConverter.ToInt64(D, P); P += 8; return v; }
    public byte[] Take(int n) { var r = D.AsSpan(P, n).ToArray(); P += n; return r; }
    public string Uni(int chars) { var s = Encoding.Unicode.GetString(D, P, chars * 2); P += chars * 2; return s; }
    public string BVar() => Uni(B());
    public void SkipAllHeaders() { if (D.Length >= 4) P += BitConverter.ToInt32(D, 0); }
}

sealed class Session
{
    static int nextDescriptor;
    readonly TcpClient client; readonly Stream net;
    int packetSize = 4096;
    Engine engine;
    long txDescriptor;

    public Session(TcpClient c) { client = c; net = c.GetStream(); }

    public void Run()
    {
        try
        {
            engine = new Engine { Cancelled = () => client.Available > 0 };
            while (true)
            {
                var (type, data) = ReadMessage();
                if (data == null) break;
                var r = new Reply();
                try { Handle(type, data, r); }
                catch (SqlError e) when (e.Number == 0) { continue; } // interrupted by an attention: its answer follows
                catch (SqlError e) { r.Error(e.Number, e.Message); r.Done(0xFD, 0x02, 0, 0); }
                catch (Exception e) { Console.Error.WriteLine(e); r.Error(50000, e.Message); r.Done(0xFD, 0x02, 0, 0); }
                if (r.Length > 0) r.Send(net, packetSize);
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { engine?.Dispose(); client.Close(); }
    }

    (int, byte[]) ReadMessage()
    {
        var buf = new MemoryStream(); var h = new byte[8]; int type = 0;
        while (true)
        {
            if (!Fill(h)) return (0, null);
            type = h[0]; int len = h[2] << 8 | h[3];
            var body = new byte[len - 8];
            if (!Fill(body)) return (0, null);
            buf.Write(body);
            if ((h[1] & 1) != 0) return (type, buf.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int o = 0; o < b.Length;) { int n = net.Read(b, o, b.Length - o); if (n <= 0) return false; o += n; }
        return true;
    }

    void Handle(int type, byte[] data, Reply r)
    {
        switch (type)
        {
            case 0x12: PreLogin(r); break;
            case 0x10: Login(data, r); break;
            case 0x01:
                {
                    var rd = new Rd(data); rd.SkipAllHeaders();
                    engine.Batch(rd.Uni((data.Length - rd.P) / 2), null, r, this);
                    break;
                }
            case 0x03: Rpc(data, r); break;
            case 0x0E: TransactionManager(data, r); break;
            case 0x07: engine.BulkLoad(new Rd(data), r); break;
            case 0x06: r.Done(0xFD, 0x20, 0, 0); break;
            default: throw new SqlError(50000, $"TDS packet type {type} is not supported by this stand-in.");
        }
    }

    void PreLogin(Reply r)
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS
        var opts = new (int type, byte[] val)[] { (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (t, v) in opts) { r.B(t); r.B(off >> 8); r.B(off); r.B(v.Length >> 8); r.B(v.Length); off += v.Length; }
        r.B(0xFF);
        foreach (var (_, v) in opts) r.Bytes(v);
    }

    /// <summary>
    /// The user name and password in the login record are never read, so any credentials are
    /// accepted, unlike SQL Server, which rejects a failed login.
    /// </summary>
    void Login(byte[] d, Reply r)
    {
        int size = BitConverter.ToInt32(d, 8);
        if (size >= 512 && size <= 32767) packetSize = size;
        int dbOff = BitConverter.ToUInt16(d, 68), dbLen = BitConverter.ToUInt16(d, 70);
        string db = dbLen > 0 ? Encoding.Unicode.GetString(d, dbOff, dbLen * 2) : "CRMSYS";
        bool featureExt = (d[27] & 0x10) != 0;
        var env = new Reply(); env.BVar(db); env.BVar("master"); r.EnvChange(1, env.ToBytes());
        env = new Reply(); env.B(5); env.Bytes(Engine.Collation); env.B(0); r.EnvChange(7, env.ToBytes());
        env = new Reply(); env.BVar(packetSize.ToString()); env.BVar("4096"); r.EnvChange(4, env.ToBytes());
        var ack = new Reply();
        ack.B(1); ack.Bytes(new byte[] { 0x74, 0, 0, 4 }); ack.BVar("Microsoft SQL Server"); ack.Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
        r.B(0xAD); r.U16(ack.Length); r.Bytes(ack.ToBytes());
        if (featureExt) { r.B(0xAE); r.B(0xFF); } // FEATUREEXTACK: no features
        r.Done(0xFD, 0, 0, 0);
    }

    void Rpc(byte[] d, Reply r)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        int nameLen = rd.U16();
        string proc = nameLen == 0xFFFF ? (rd.U16() == 10 ? "sp_executesql" : "?") : rd.Uni(nameLen);
        rd.U16(); // option flags
        // Only sp_executesql is run and any other procedure name gives error 2812, while SQL
        // Server runs any procedure that exists.
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
        var ps = new List<Param>();
        while (!rd.End)
        {
            string name = rd.BVar(); int status = rd.B();
            var ti = TdsType.ReadInfo(rd);
            ps.Add(new Param(name, ti.Hint, TdsType.ReadValue(rd, ti), (status & 2) != 0));
        }
        string sql = ps.Count > 0 ? ps[0].Value as string : null;
        var named = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in ps.Skip(2)) named[p.Name] = p;
        engine.Batch(sql ?? "", named, r, this);
    }

    void TransactionManager(byte[] d, Reply r)
    {
        var rd = new Rd(d); rd.SkipAllHeaders();
        int req = rd.U16();
        // Only begin, commit and rollback are handled, while SQL Server also accepts other
        // transaction manager requests such as save points.
        string verb = req switch { 5 => "begin", 7 => "commit", 8 => "rollback", _ => throw new SqlError(50000, $"Transaction manager request {req} is not supported by this stand-in.") };
        TextTransaction(verb, r);
        r.Done(0xFD, 0, 0, 0);
    }

    /// <summary>Begins, commits or rolls back, and tells the client with the ENVCHANGE that carries the descriptor.</summary>
    public void TextTransaction(string verb, Reply r)
    {
        var env = new Reply();
        if (verb == "begin")
        {
            engine.Begin(); txDescriptor = Interlocked.Increment(ref nextDescriptor);
            env.B(8); env.I64(txDescriptor); env.B(0); r.EnvChange(8, env.ToBytes());
            return;
        }
        if (verb == "commit") engine.Commit(); else engine.Rollback();
        env.B(0); env.B(8); env.I64(txDescriptor); r.EnvChange(verb == "commit" ? 9 : 10, env.ToBytes());
    }
}

sealed class SqlError : Exception
{
    public readonly int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}
