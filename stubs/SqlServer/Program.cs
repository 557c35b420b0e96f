// A stand-in for SQL Server, so that the classes in src/ can run and be tested without one. It is not a
// SQL Server: it speaks the part of TDS 7.4 that System.Data.SqlClient uses (PRELOGIN without encryption,
// LOGIN7, SQL batches, RPC sp_executesql with NVarChar and VarChar parameters) and hands the T-SQL of src/
// and src/PMIS.sql to one in-memory SQLite database shared by every connection, rewriting only what SQLite
// lacks: TOP, ISNULL, CONVERT, dbo., DECLARE @v TYPE = (subquery), and CREATE PROCEDURE / EXECUTE.
// Start: dotnet run --project stubs/SqlServer -- src/PMIS.sql [more .sql files] [port, 1433 unless given]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Outcome = (System.Collections.Generic.List<(string[] Names, System.Collections.Generic.List<object[]> Rows)> Results, int Changed);

/// <summary>
/// Speaks enough of SQL Server's TDS protocol on a loopback port for SqlClient to connect, and
/// backs it with one in-memory SQLite database that the constructor fills from the given .sql
/// files. Each client gets a background thread running Serve, which reads a message, builds the
/// reply and sends it in packets. SQL batches and sp_executesql calls go through Execute to Run,
/// which handles stored procedures and DECLARE subqueries, rewrites the rest with Translate for
/// SQLite, and passes the rows to WriteResult. A lock on the database lets only one statement run
/// at a time across all clients, whereas SQL Server runs sessions side by side.
/// </summary>
public class SqlServerStandIn
{
    const RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    const string Lead = @"^(?:\s|--[^\n]*)*"; // blanks and comments before a statement
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

    readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    readonly Dictionary<string, (string[] Params, string Body)> procs = new(StringComparer.OrdinalIgnoreCase);
    public readonly TcpListener Listener;

    public static void Main(string[] args)
    {
        int port = args.Where(a => a.All(char.IsDigit)).Select(int.Parse).DefaultIfEmpty(1433).First();
        var server = new SqlServerStandIn(port, args.Where(a => !a.All(char.IsDigit)).ToArray());
        Console.WriteLine("SQL Server stand-in listening on " + server.Listener.LocalEndpoint);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Runs the .sql files (batches split at GO lines), then listens on 127.0.0.1:port (0: any free port).</summary>
    public SqlServerStandIn(int port, params string[] sqlFiles)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        db.Open();
        foreach (var file in sqlFiles)
            foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                if (batch.Trim() != "") Run(batch, new Dictionary<string, object>());
        Listener = new TcpListener(IPAddress.Loopback, port);
        Listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = Listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    class TsqlError(int number, string message) : Exception(message)
    {
        public readonly int Number = number;
    }

    void Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        try
        {
            while (true)
            {
                var (type, msg) = ReadMessage(stream);
                var reply = new MemoryStream();
                var w = new BinaryWriter(reply);
                // Any other message type, such as an attention sent to cancel a command, gets no
                // reply at all here; SQL Server answers an attention with a DONE token carrying
                // the attention flag.
                if (type == 0x12) // PRELOGIN: VERSION 15.0.2000, ENCRYPTION not supported
                    w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 });
                else if (type == 0x10) // LOGIN7: whoever logs in is let in
                {
                    Token(w, 0xE3, new byte[] { 1 }, BVarChar("PMIS"), BVarChar("master"));
                    Token(w, 0xE3, new byte[] { 7, 5 }, Collation, new byte[] { 0 });
                    Token(w, 0xAD, new byte[] { 1, 0x74, 0, 0, 4 }, BVarChar("SQL Server stand-in"), new byte[] { 15, 0, 0x07, 0xD0 });
                    Done(w, 0xFD, 0, 0, 0);
                }
                else if (type == 0x01) // SQL batch: ALL_HEADERS, then the text
                {
                    int headers = BitConverter.ToInt32(msg, 0);
                    Execute(w, () => Run(Encoding.Unicode.GetString(msg, headers, msg.Length - headers), new Dictionary<string, object>()), false);
                }
                else if (type == 0x03)
                    Execute(w, () => Rpc(msg), true);
                else
                    continue;
                Send(stream, reply.ToArray());
            }
        }
        catch (IOException) { } // the client went away
    }

    static (byte Type, byte[] Payload) ReadMessage(Stream s)
    {
        var payload = new MemoryStream();
        var head = new byte[8];
        do
        {
            s.ReadExactly(head);
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            s.ReadExactly(part);
            payload.Write(part);
        } while ((head[1] & 1) == 0);
        return (head[0], payload.ToArray());
    }

    static void Send(Stream s, byte[] data)
    {
        int off = 0, id = 1;
        do
        {
            int n = Math.Min(4088, data.Length - off);
            bool last = off + n == data.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
            s.Write(data, off, n);
            off += n;
        } while (off < data.Length);
    }

    /// <summary>An RPC request, as SqlClient sends every command with parameters: sp_executesql @stmt, @params, @name = value ...</summary>
    Outcome Rpc(byte[] msg)
    {
        var r = new BinaryReader(new MemoryStream(msg));
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
        if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10) throw new TsqlError(2812, "Only sp_executesql is served.");
        r.ReadUInt16(); // option flags
        var values = new List<(string Name, object Value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte(); // status flags
            byte type = r.ReadByte();
            if (type != 0xE7 && type != 0xA7) throw new TsqlError(8016, $"Parameter {name}: only NVarChar and VarChar are served.");
            int maxLength = r.ReadUInt16();
            r.ReadBytes(5); // collation: the one announced at login, code page 1252
            var encoding = type == 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(1252);
            byte[] data = null;
            if (maxLength == 0xFFFF) // PLP: total length, then chunks until an empty one
            {
                if (r.ReadUInt64() != ulong.MaxValue)
                {
                    var chunks = new MemoryStream();
                    for (int n; (n = r.ReadInt32()) > 0;) chunks.Write(r.ReadBytes(n));
                    data = chunks.ToArray();
                }
            }
            else if (r.ReadUInt16() is var length && length != 0xFFFF)
                data = r.ReadBytes(length);
            values.Add((name, data == null ? DBNull.Value : encoding.GetString(data)));
        }
        return Run((string)values[0].Value, values.Skip(2).ToDictionary(v => v.Name, v => v.Value));
    }

    void Execute(BinaryWriter w, Func<Outcome> run, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD, last = rpc ? (byte)0xFE : (byte)0xFD; // DONEINPROC / DONEPROC inside an RPC, else DONE
        try
        {
            Outcome outcome;
            lock (db) outcome = run();
            foreach (var (names, rows) in outcome.Results)
                WriteResult(w, names, rows, done);
            if (outcome.Changed >= 0) Done(w, done, 0x11, 0xC3, outcome.Changed); // MORE | COUNT
            if (rpc)
            {
                w.Write((byte)0x79); // RETURNSTATUS
                w.Write(0);
            }
            Done(w, last, 0, 0, 0);
        }
        catch (Exception e)
        {
            Token(w, 0xAA, BitConverter.GetBytes(e is TsqlError t ? t.Number : 50000), new byte[] { 1, 16 },
                BitConverter.GetBytes((ushort)e.Message.Length), Encoding.Unicode.GetBytes(e.Message),
                BVarChar("SQL Server stand-in"), BVarChar(""), BitConverter.GetBytes(1));
            Done(w, last, 2, 0, 0); // ERROR
        }
    }

    /// <summary>A result set: each column typed by what SQLite gave: BIGINT, FLOAT or NVARCHAR.</summary>
    static void WriteResult(BinaryWriter w, string[] names, List<object[]> rows, byte done)
    {
        var types = names.Select((_, i) =>
        {
            var values = rows.Select(row => row[i]).Where(v => v is not DBNull).ToList();
            // SQL Server describes a column by its declared type, such as int, decimal or
            // datetime. Here a column is BIGINT, FLOAT or NVARCHAR, chosen from the values SQLite
            // returned, and a column with no non-null value is NVARCHAR. An int column therefore
            // arrives as Int64, and SqlDataReader.GetInt32 on it throws InvalidCastException.
            return values.Count == 0 || values.Any(v => v is string) ? 0xE7 : values.Any(v => v is double) ? 0x6D : 0x26;
        }).ToArray();
        w.Write((byte)0x81); // COLMETADATA
        w.Write((ushort)names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            w.Write(0); // user type
            w.Write((ushort)1); // nullable
            w.Write((byte)types[i]);
            if (types[i] == 0xE7)
            {
                w.Write((ushort)8000);
                w.Write(Collation);
            }
            else
                w.Write((byte)8);
            w.Write(BVarChar(names[i]));
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1); // ROW
            for (int i = 0; i < row.Length; i++)
            {
                if (types[i] == 0xE7)
                {
                    var text = row[i] is DBNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
                    w.Write((ushort)(text?.Length ?? 0xFFFF));
                    if (text != null) w.Write(text);
                }
                else if (row[i] is DBNull)
                    w.Write((byte)0);
                else
                {
                    w.Write((byte)8);
                    if (types[i] == 0x26) w.Write(Convert.ToInt64(row[i]));
                    else w.Write(Convert.ToDouble(row[i]));
                }
            }
        }
        Done(w, done, 0x11, 0xC1, rows.Count);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    static void Token(BinaryWriter w, byte token, params byte[][] parts)
    {
        w.Write(token);
        w.Write((ushort)parts.Sum(p => p.Length));
        foreach (var p in parts) w.Write(p);
    }

    static byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();

    /// <summary>Runs one T-SQL batch with the given variables: its result sets, and the rows it changed (-1: none).</summary>
    Outcome Run(string sql, Dictionary<string, object> vars)
    {
        sql = Translate(sql);
        var m = Regex.Match(sql, Lead + @"CREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)$", Opts);
        if (m.Success)
        {
            procs[m.Groups[1].Value] = (Regex.Matches(m.Groups[2].Value, @"@\w+").Select(p => p.Value).ToArray(), m.Groups[3].Value);
            return (new(), -1);
        }
        while ((m = Regex.Match(sql, Lead + @"DECLARE\s+(@\w+)\s+[\w\s(),]*?=\s*\(", Opts)).Success)
        {
            int close = Close(sql, m.Index + m.Length);
            vars[m.Groups[1].Value] = Run("SELECT " + sql[(m.Index + m.Length - 1)..(close + 1)], vars).Results[0].Rows[0][0];
            sql = sql[(close + 1)..];
        }
        m = Regex.Match(sql, Lead + @"EXEC(?:UTE)?\s+(\w+)(.*)$", Opts);
        if (m.Success)
        {
            string name = m.Groups[1].Value;
            if (!procs.TryGetValue(name, out var proc)) throw new TsqlError(2812, $"Could not find stored procedure '{name}'.");
            var args = Regex.Matches(m.Groups[2].Value, @"@\w+").Select(a => vars[a.Value]).ToArray();
            if (args.Length != proc.Params.Length)
                throw new TsqlError(8144, $"Procedure or function {name} expects {proc.Params.Length} arguments, and {args.Length} were given.");
            return Run(proc.Body, proc.Params.Zip(args).ToDictionary(p => p.First, p => p.Second));
        }
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var v in vars) cmd.Parameters.AddWithValue(v.Key, v.Value);
        using var reader = cmd.ExecuteReader();
        var results = new List<(string[] Names, List<object[]> Rows)>();
        do
        {
            if (reader.FieldCount == 0) continue;
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            results.Add((Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), rows));
        } while (reader.NextResult());
        return (results, reader.RecordsAffected);
    }

    /// <summary>T-SQL to SQLite: dbo. goes, ISNULL is IFNULL, CONVERT(type, x) is CAST(x AS type), TOP n is LIMIT n.</summary>
    static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
        for (Match m; (m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase)).Success;)
        {
            int start = m.Index + m.Length, close = Close(sql, start), comma = start;
            for (int depth = 0; sql[comma] != ',' || depth > 0; comma++)
                depth += sql[comma] == '(' ? 1 : sql[comma] == ')' ? -1 : 0;
            sql = sql[..m.Index] + "CAST(" + sql[(comma + 1)..close].Trim() + " AS " + sql[start..comma].Trim() + ")" + sql[(close + 1)..];
        }
        for (Match m; (m = Regex.Match(sql, @"\bTOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", RegexOptions.IgnoreCase)).Success;)
        {
            int end = Close(sql, m.Index);
            sql = sql[..m.Index] + sql[(m.Index + m.Length)..end] + " LIMIT " + m.Groups[1].Value + m.Groups[2].Value + sql[end..];
        }
        return sql;
    }

    /// <summary>The index of the ')' that closes the level that i stands in, or the end of s.</summary>
    static int Close(string s, int i)
    {
        for (int depth = 0; i < s.Length; i++)
            if (s[i] == '(') depth++;
            else if (s[i] == ')' && depth-- == 0) return i;
        return s.Length;
    }
}
