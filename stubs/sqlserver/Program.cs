// Zenravel: stand-in for SQL Server (stub), written for this project.
// This is NOT SQL Server. It is a small TDS 7.4 server that Mono's System.Data.SqlClient
// talks to unchanged; the SQL work is done by SQLite (Microsoft.Data.Sqlite), after the
// site's T-SQL is translated (Sql.cs). It serves only what the Zenravel site needs:
// PRELOGIN (no encryption), LOGIN7 (any user/password), SQL batches, RPC sp_executesql,
// ATTENTION. One thread and one SQLite connection per TDS connection.
//
// Usage: SqlServerStub [--port 1433] [--db site.db] [--schema db/schema.sql]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

static class Program
{
    static int Main(string[] args)
    {
        int port = 1433; string host = "127.0.0.1", db = "site.db", schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--db": db = args[i + 1]; break;
                case "--schema": schema = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        try { Store.Init(Path.GetFullPath(db), schema); }
        catch (Exception e) { Console.Error.WriteLine("database setup failed: " + e.Message); return 1; }
        var listener = new TcpListener(IPAddress.Parse(host), port);
        listener.Start();
        Console.WriteLine("listening on " + host + ":" + port);
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

// Little-endian token writer.
class W
{
    public readonly MemoryStream S = new MemoryStream();
    public void U8(int v) => S.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(uint v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
    public void I32(int v) => U32((uint)v);
    public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
    public void Bytes(byte[] b) => S.Write(b, 0, b.Length);
    public void BVar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public long Pos => S.Position;
}

class Session
{
    // Collation sent to the client: SQL_Latin1_General_CP1_CI_AS (only used for varchar, which we never send).
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const int DONE_MORE = 1, DONE_ERROR = 2, DONE_COUNT = 0x10, DONE_ATTN = 0x20;

    readonly TcpClient client;
    NetworkStream ns;
    SqliteConnection db;
    int packetSize = 4096, newPacketSize = 4096;
    string database = "zenravel";

    public Session(TcpClient c) { client = c; }

    public void Run()
    {
        try
        {
            client.NoDelay = true;
            ns = client.GetStream();
            while (true)
            {
                byte[] msg = ReadMessage(out byte type);
                if (msg == null) break;
                switch (type)
                {
                    case 0x12: Send(Prelogin()); break;                 // PRELOGIN
                    case 0x10: Send(Login(msg)); packetSize = newPacketSize; break; // LOGIN7
                    case 0x01: Send(Batch(msg)); break;                 // SQL batch
                    case 0x03: Send(Rpc(msg)); break;                   // RPC
                    case 0x06: { var w = new W(); Done(w, 0xFD, DONE_ATTN, 0, 0); Send(w); break; } // ATTENTION
                    default: Console.Error.WriteLine("ignored TDS packet type " + type); break;
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.Error.WriteLine("session error: " + e); }
        finally { db?.Dispose(); client.Close(); }
    }

    bool ReadFull(byte[] b, int n)
    {
        int got = 0;
        while (got < n) { int r = ns.Read(b, got, n - got); if (r <= 0) return false; got += r; }
        return true;
    }

    // Reads one message (all packets up to the EOM status bit).
    byte[] ReadMessage(out byte type)
    {
        var ms = new MemoryStream(); var hdr = new byte[8]; type = 0;
        while (true)
        {
            if (!ReadFull(hdr, 8)) return null;
            type = hdr[0];
            int len = hdr[2] << 8 | hdr[3];
            var body = new byte[Math.Max(0, len - 8)];
            if (!ReadFull(body, body.Length)) return null;
            ms.Write(body, 0, body.Length);
            if ((hdr[1] & 1) != 0) return ms.ToArray();
        }
    }

    void Send(W w)
    {
        byte[] data = w.S.ToArray(); int max = packetSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(off + n >= data.Length ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
            Buffer.BlockCopy(data, off, p, 8, n);
            ns.Write(p, 0, p.Length);
            off += n;
        } while (off < data.Length);
        ns.Flush();
    }

    W Prelogin()
    {
        var w = new W();
        // option, offset (BE), length (BE): VERSION, ENCRYPTION, INSTOPT, THREADID, MARS, terminator
        int[][] opts = { new[] { 0, 26, 6 }, new[] { 1, 32, 1 }, new[] { 2, 33, 1 }, new[] { 3, 34, 0 }, new[] { 4, 34, 1 } };
        foreach (var o in opts) { w.U8(o[0]); w.U8(o[1] >> 8); w.U8(o[1]); w.U8(o[2] >> 8); w.U8(o[2]); }
        w.U8(0xFF);
        w.Bytes(new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }); // version 12.0.2000
        w.U8(2);   // ENCRYPT_NOT_SUP
        w.U8(0);   // INSTOPT: ok
        w.U8(0);   // MARS off
        return w;
    }

    W Login(byte[] m)
    {
        int requested = BitConverter.ToInt32(m, 4);
        int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
        if (cch > 0 && ib + cch * 2 <= m.Length) database = Encoding.Unicode.GetString(m, ib, cch * 2);
        db = Store.Open();
        var w = new W();
        EnvChange(w, 1, database, "master");
        // collation ENVCHANGE: new value 5 bytes, old value empty
        w.U8(0xE3); w.U16(1 + 1 + 5 + 1); w.U8(7); w.U8(5); w.Bytes(Collation); w.U8(0);
        EnvChange(w, 2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        w.U8(0xAD); w.U16(1 + 4 + 1 + prog.Length * 2 + 4);
        w.U8(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        w.BVar(prog); w.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });
        newPacketSize = requested >= 512 && requested <= 32767 ? requested : 4096; // applies after this answer
        EnvChange(w, 4, newPacketSize.ToString(), packetSize.ToString());
        Done(w, 0xFD, 0, 0, 0);
        return w;
    }

    static void EnvChange(W w, int type, string nv, string ov)
    {
        w.U8(0xE3); w.U16(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2); w.U8(type); w.BVar(nv); w.BVar(ov);
    }

    static void Done(W w, int token, int status, int curCmd, long count)
    {
        w.U8(token); w.U16(status); w.U16(curCmd); w.U64((ulong)count);
    }

    static void Error(W w, string msg, int number = 50000)
    {
        if (msg.Length > 2000) msg = msg.Substring(0, 2000);
        const string server = "zenravel-stub";
        w.U8(0xAA); w.U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4);
        w.I32(number); w.U8(1); w.U8(16); w.USVar(msg); w.BVar(server); w.BVar(""); w.I32(1);
    }

    static int SkipHeaders(byte[] m)
    {
        if (m.Length < 4) return 0;
        int total = BitConverter.ToInt32(m, 0);
        return total >= 4 && total <= m.Length ? total : 0;
    }

    W Batch(byte[] m)
    {
        int p = SkipHeaders(m);
        return Execute(Encoding.Unicode.GetString(m, p, m.Length - p), new Dictionary<string, object>(), false);
    }

    W Rpc(byte[] m)
    {
        int p = SkipHeaders(m);
        int nameLen = BitConverter.ToUInt16(m, p); p += 2;
        string proc;
        if (nameLen == 0xFFFF) { proc = BitConverter.ToUInt16(m, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, p); p += 2; }
        else { proc = Encoding.Unicode.GetString(m, p, nameLen * 2); p += nameLen * 2; }
        p += 2; // option flags
        var vals = new List<KeyValuePair<string, object>>();
        try
        {
            while (p < m.Length && m[p] != 0xFF && m[p] != 0x80)
            {
                int nl = m[p++]; string name = Encoding.Unicode.GetString(m, p, nl * 2); p += nl * 2;
                p++; // status flags
                vals.Add(new KeyValuePair<string, object>(name, ReadParam(m, ref p)));
            }
        }
        catch (Exception e) { var ew = new W(); Error(ew, "stub: cannot read RPC parameters: " + e.Message); Done(ew, 0xFE, DONE_ERROR, 0, 0); return ew; }
        if (!proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) || vals.Count == 0)
        {
            var ew = new W(); Error(ew, "Could not find stored procedure '" + proc + "'.", 2812); Done(ew, 0xFE, DONE_ERROR, 0, 0); return ew;
        }
        var ps = new Dictionary<string, object>();
        for (int i = 2; i < vals.Count; i++) ps[vals[i].Key.ToLowerInvariant()] = vals[i].Value;
        return Execute(vals[0].Value as string ?? "", ps, true);
    }

    // Decodes one RPC parameter (TYPE_INFO + value) into string/long/double/null.
    static object ReadParam(byte[] m, ref int p)
    {
        byte t = m[p++];
        switch (t)
        {
            case 0x1F: return null;                                                       // NULLTYPE
            case 0x30: return (long)m[p++];                                               // TINYINT
            case 0x32: return (long)m[p++];                                               // BIT
            case 0x34: { long v = BitConverter.ToInt16(m, p); p += 2; return v; }         // SMALLINT
            case 0x38: { long v = BitConverter.ToInt32(m, p); p += 4; return v; }         // INT
            case 0x7F: { long v = BitConverter.ToInt64(m, p); p += 8; return v; }         // BIGINT
            case 0x3B: { double v = BitConverter.ToSingle(m, p); p += 4; return v; }      // REAL
            case 0x3E: { double v = BitConverter.ToDouble(m, p); p += 8; return v; }      // FLOAT
            case 0x3D: { var v = DecodeDateTime(m, p); p += 8; return v; }                // DATETIME
        }
        if (t == 0x26 || t == 0x68 || t == 0x6D || t == 0x6F)  // INTN BITN FLTN DATETIMN
        {
            p++; int len = m[p++]; int at = p; p += len;
            if (len == 0) return null;
            switch (t)
            {
                case 0x26: return len == 1 ? m[at] : len == 2 ? BitConverter.ToInt16(m, at) : len == 4 ? BitConverter.ToInt32(m, at) : BitConverter.ToInt64(m, at);
                case 0x68: return (long)(m[at] != 0 ? 1 : 0);
                case 0x6D: return len == 4 ? BitConverter.ToSingle(m, at) : BitConverter.ToDouble(m, at);
                case 0x6F:
                    if (len == 8) return DecodeDateTime(m, at);
                    return Sql.Iso(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, at)).AddMinutes(BitConverter.ToUInt16(m, at + 2)));
            }
        }
        if (t == 0xE7 || t == 0xEF || t == 0xA7 || t == 0xAF)  // N/VAR/CHAR
        {
            int max = BitConverter.ToUInt16(m, p); p += 2;
            p += 5; // collation
            byte[] data;
            if (max == 0xFFFF)
            {
                ulong total = BitConverter.ToUInt64(m, p); p += 8;
                if (total == ulong.MaxValue) return null;
                var ms = new MemoryStream();
                while (true) { int n = BitConverter.ToInt32(m, p); p += 4; if (n == 0) break; ms.Write(m, p, n); p += n; }
                data = ms.ToArray();
            }
            else
            {
                int n = BitConverter.ToUInt16(m, p); p += 2;
                if (n == 0xFFFF) return null;
                data = new byte[n]; Buffer.BlockCopy(m, p, data, 0, n); p += n;
            }
            return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
        }
        throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
    }

    static string DecodeDateTime(byte[] m, int at)
    {
        int days = BitConverter.ToInt32(m, at); uint ticks = BitConverter.ToUInt32(m, at + 4);
        return Sql.Iso(new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0)));
    }

    // Runs every statement of a batch (or of sp_executesql) and writes the answer tokens.
    W Execute(string sql, Dictionary<string, object> ps, bool rpc)
    {
        var w = new W(); long lastDone = -1; bool failed = false; string st = null;
        int doneTok = rpc ? 0xFF : 0xFD;
        try
        {
            foreach (var toks in Sql.Split(sql))
            {
                st = Sql.Rewrite(toks, ps);
                if (st == null) continue;
                var one = new W();   // one statement's tokens, appended only when complete
                long done = RunOne(one, st, ps, doneTok);
                lastDone = w.Pos + done; w.Bytes(one.S.ToArray());
                if (st.StartsWith("create ", StringComparison.OrdinalIgnoreCase) || st.StartsWith("alter ", StringComparison.OrdinalIgnoreCase)
                    || st.StartsWith("drop ", StringComparison.OrdinalIgnoreCase)) Store.LoadMeta(db);
            }
        }
        catch (Exception e)
        {
            failed = true;
            var m = System.Text.RegularExpressions.Regex.Match(e.Message, @"^SQLite Error \d+: '(.*)'\.$", System.Text.RegularExpressions.RegexOptions.Singleline);
            Error(w, m.Success ? m.Groups[1].Value : e.Message);
            Console.Error.WriteLine("error: " + e.Message + "\n  in: " + sql + "\n  as: " + st);
        }
        if (rpc)
        {
            w.U8(0x79); w.I32(failed ? -6 : 0);                       // RETURNSTATUS
            Done(w, 0xFE, failed ? DONE_ERROR : 0, 0xE0, 0);          // DONEPROC
        }
        else if (failed || lastDone < 0) Done(w, 0xFD, failed ? DONE_ERROR : 0, 0, 0);
        else w.S.GetBuffer()[lastDone] &= unchecked((byte)~DONE_MORE);   // the last DONE ends the answer
        return w;
    }

    // Runs one translated statement; returns the stream position of its DONE status field.
    long RunOne(W w, string st, Dictionary<string, object> ps, int doneTok)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = st;
        foreach (var kv in ps)
            if (st.Contains(kv.Key, StringComparison.Ordinal)) cmd.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
        using var r = cmd.ExecuteReader();
        if (r.FieldCount == 0)
        {
            r.Close();
            string verb = st.Split(' ')[0].ToLowerInvariant();
            int cur = verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : verb == "update" ? 0xC5 : 0;
            w.U8(doneTok); long pos = w.Pos;
            w.U16(DONE_MORE | (cur != 0 ? DONE_COUNT : 0)); w.U16(cur); w.U64((ulong)Math.Max(0, cur != 0 ? r.RecordsAffected : 0));
            return pos;
        }
        int n = r.FieldCount;
        var rows = new List<object[]>();
        var decl = new string[n];
        for (int i = 0; i < n; i++) { try { decl[i] = r.GetDataTypeName(i); } catch { decl[i] = "BLOB"; } }
        bool first = true;
        while (r.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            if (first) { for (int i = 0; i < n; i++) decl[i] = r.GetDataTypeName(i); first = false; }
            rows.Add(row);
        }
        var cols = new Sql.ColType[n];
        for (int i = 0; i < n; i++) cols[i] = Sql.ResultType(decl[i], rows, i);
        // COLMETADATA
        w.U8(0x81); w.U16(n);
        for (int i = 0; i < n; i++)
        {
            var c = cols[i];
            w.U32(0); w.U16(0x0001);
            switch (c.Kind)
            {
                case Sql.K.Int: w.U8(0x26); w.U8(4); break;
                case Sql.K.BigInt: w.U8(0x26); w.U8(8); break;
                case Sql.K.Bit: w.U8(0x68); w.U8(1); break;
                case Sql.K.Float: w.U8(0x6D); w.U8(8); break;
                case Sql.K.Date: w.U8(0x6F); w.U8(8); break;
                default: w.U8(0xE7); w.U16(0xFFFF); w.Bytes(Collation); break;
            }
            string name = r.GetName(i);   // unnamed expressions have no name in SQL Server
            if (name.Length > 128 || name.Contains('(') || name.Contains(' ')) name = "";
            w.BVar(name);
        }
        foreach (var row in rows)
        {
            w.U8(0xD1);
            for (int i = 0; i < n; i++) WriteValue(w, cols[i], row[i]);
        }
        w.U8(doneTok); long at = w.Pos;
        w.U16(DONE_MORE | DONE_COUNT); w.U16(0xC1); w.U64((ulong)rows.Count);
        return at;
    }

    static void WriteValue(W w, Sql.ColType c, object v)
    {
        if (c.Kind == Sql.K.Text)
        {
            if (v == null) { w.U64(ulong.MaxValue); return; }
            byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(Sql.Str(v));
            w.U64((ulong)b.Length);
            if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
            w.U32(0);
            return;
        }
        if (v == null) { w.U8(0); return; }
        switch (c.Kind)
        {
            case Sql.K.Int: w.U8(4); w.I32((int)Sql.ToLong(v)); break;
            case Sql.K.BigInt: w.U8(8); w.U64((ulong)Sql.ToLong(v)); break;
            case Sql.K.Bit: w.U8(1); w.U8(Sql.ToLong(Sql.ToBit(v)) != 0 ? 1 : 0); break;
            case Sql.K.Float: w.U8(8); w.Bytes(BitConverter.GetBytes(Sql.ToDouble(v))); break;
            case Sql.K.Date:
                {
                    DateTime? d = v is string s ? Sql.ParseDate(s) : (DateTime?)null;
                    if (d == null || d.Value.Year < 1753) { w.U8(0); break; }
                    var base0 = new DateTime(1900, 1, 1);
                    int days = (int)Math.Floor((d.Value - base0).TotalDays);
                    long t300 = (long)Math.Round((d.Value - base0.AddDays(days)).TotalMilliseconds * 0.3);
                    if (t300 >= 300L * 86400) { days++; t300 = 0; }
                    w.U8(8); w.I32(days); w.U32((uint)t300);
                    break;
                }
        }
    }
}
