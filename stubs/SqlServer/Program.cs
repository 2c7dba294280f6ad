// Stand-in for SQL Server, which can't be had here: listens on 127.0.0.1 (port from its first argument),
// speaks the part of TDS 7.4 that System.Data.SqlClient uses with this back end, and hands every
// statement to one SQLite database in memory. The further arguments are SQL files run at start.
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

static class Program
{
    /// <summary>
    /// All connections share one SQLite database that exists only in memory, so its data is lost
    /// when the process ends, unlike SQL Server, which keeps databases on disk.
    /// </summary>
    static readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const byte INTN = 0x26, FLTN = 0x6D, NVARCHAR = 0xE7;

    static void Main(string[] args)
    {
        db.Open();
        foreach (string file in args.Skip(1))
        {
            var cmd = db.CreateCommand();
            // The scripts are run by SQLite rather than parsed as T-SQL. Only the INT
            // IDENTITY(1,1) form is rewritten, and any other T-SQL-only syntax reaches SQLite
            // unchanged.
            cmd.CommandText = Regex.Replace(File.ReadAllText(file), @"\bINT\s+IDENTITY\s*\(1,\s*1\)", "INTEGER", RegexOptions.IgnoreCase);
            cmd.ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (Stream net = client.GetStream())
        {
            var head = new byte[8];
            try
            {
                while (true)
                {
                    var message = new MemoryStream();
                    do
                    {
                        net.ReadExactly(head);
                        var body = new byte[(head[2] << 8 | head[3]) - 8];
                        net.ReadExactly(body);
                        message.Write(body, 0, body.Length);
                    } while ((head[1] & 1) == 0);
                    byte[] reply = Answer(head[0], message.ToArray());
                    if (reply != null) Send(net, reply);
                }
            }
            catch (Exception) { } // the client went away, or sent what this stand-in does not speak
        }
    }

    // A reply goes out as tabular-result packets of at most 4096 bytes.
    static void Send(Stream net, byte[] data)
    {
        for (int at = 0; ; at += 4088)
        {
            int n = Math.Min(4088, data.Length - at);
            bool last = at + n == data.Length;
            net.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0 }, 0, 8);
            net.Write(data, at, n);
            if (last) return;
        }
    }

    static byte[] Answer(byte type, byte[] message)
    {
        var o = new BinaryWriter(new MemoryStream());
        var r = new BinaryReader(new MemoryStream(message));
        switch (type)
        {
            // SQL Server can negotiate TLS, but this stub never does, so a client that requires
            // encryption cannot connect.
            case 0x12: // PRELOGIN: VERSION 15.0.2000, ENCRYPTION = ENCRYPT_NOT_SUP
                o.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 });
                break;
            case 0x10: // LOGIN7: ENVCHANGE collation, LOGINACK for TDS 7.4, DONE
                o.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
                o.Write(collation);
                o.Write((byte)0);
                o.Write((byte)0xAD);
                o.Write((short)(10 + 2 * "SQL Server".Length));
                o.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                Name(o, "SQL Server");
                o.Write(new byte[] { 15, 0, 0x07, 0xD0 });
                Done(o, 0, 0);
                break;
            case 0x01: // SQL batch: ALL_HEADERS, then the text
                r.ReadBytes(r.ReadInt32() - 4);
                Execute(o, Text(r.ReadBytes(message.Length)), new Dictionary<string, object>(), null);
                break;
            case 0x03: // RPC of sp_executesql: the statement, its declaration, then the parameters
                r.ReadBytes(r.ReadInt32() - 4);
                r.ReadBytes(r.ReadUInt16() == 0xFFFF ? 4 : 0);
                var values = new Dictionary<string, object>();
                var given = new List<object>();
                string missing = null;
                while (r.BaseStream.Position < message.Length)
                {
                    string name = Text(r.ReadBytes(2 * r.ReadByte()));
                    bool byDefault = (r.ReadByte() & 2) != 0;
                    object value = Value(r);
                    if (given.Count < 2) given.Add(value);
                    else values[name.ToLowerInvariant()] = value ?? DBNull.Value;
                    if (byDefault && missing == null) missing = name;
                }
                Execute(o, (string)given[0], values, missing == null ? null
                    : "The parameterized query '(" + given[1] + ")' expects the parameter '" + missing + "', which was not supplied.");
                break;
            default:
                // Other packet types, such as an attention sent to cancel a request, get no reply
                // here, whereas SQL Server acknowledges an attention with a DONE token.
                return null;
        }
        return ((MemoryStream)o.BaseStream).ToArray();
    }

    static string Text(byte[] ucs2) => Encoding.Unicode.GetString(ucs2);

    static void Name(BinaryWriter o, string name)
    {
        o.Write((byte)name.Length);
        o.Write(Encoding.Unicode.GetBytes(name));
    }

    // A parameter's TYPE_INFO and value, for the types AddWithValue gives here: INTN, FLTN, NVARCHAR.
    static object Value(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == INTN || type == FLTN)
        {
            r.ReadByte();
            byte[] b = r.ReadBytes(r.ReadByte());
            if (b.Length == 0) return null;
            return type == FLTN ? BitConverter.ToDouble(b, 0) : BitConverter.ToInt32(b, 0);
        }
        // A datetime, bit or other parameter type throws here and ends the connection, whereas SQL
        // Server accepts it.
        if (type != NVARCHAR) throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
        r.ReadBytes(7);
        int n = r.ReadUInt16();
        return n == 0xFFFF ? null : Text(r.ReadBytes(n));
    }

    // Runs one statement on SQLite, with names of parameters compared without regard to case,
    // and writes its result set or its count; a failure becomes ERROR and DONE with the error bit.
    static void Execute(BinaryWriter o, string sql, Dictionary<string, object> values, string error)
    {
        try
        {
            if (error != null) throw new InvalidOperationException(error);
            lock (db)
            {
                var cmd = db.CreateCommand();
                cmd.CommandText = Regex.Replace(sql, @"@\w+", p => p.Value.ToLowerInvariant());
                foreach (var value in values) cmd.Parameters.AddWithValue(value.Key, value.Value);
                using (SqliteDataReader rd = cmd.ExecuteReader())
                {
                    if (rd.FieldCount == 0)
                    {
                        Done(o, 0x10, rd.RecordsAffected);
                        return;
                    }
                    var types = new byte[rd.FieldCount];
                    for (int i = 0; i < types.Length; i++)
                    {
                        string declared = rd.GetDataTypeName(i).ToUpperInvariant();
                        // Only declared INT*, FLOAT and REAL columns are sent as numbers; a date
                        // or bit column reaches the client as nvarchar text, whereas SQL Server
                        // sends each column's own type.
                        types[i] = declared.StartsWith("INT") ? INTN : declared == "FLOAT" || declared == "REAL" ? FLTN : NVARCHAR;
                    }
                    var rows = new List<object[]>();
                    while (rd.Read())
                    {
                        var row = new object[types.Length];
                        rd.GetValues(row);
                        rows.Add(row);
                    }
                    o.Write((byte)0x81);
                    o.Write((short)types.Length);
                    for (int i = 0; i < types.Length; i++)
                    {
                        o.Write(0);
                        o.Write((short)1);
                        o.Write(types[i]);
                        if (types[i] == NVARCHAR)
                        {
                            o.Write((short)8000);
                            o.Write(collation);
                        }
                        else o.Write((byte)(types[i] == INTN ? 4 : 8));
                        Name(o, rd.GetName(i));
                    }
                    foreach (object[] row in rows)
                    {
                        o.Write((byte)0xD1);
                        for (int i = 0; i < row.Length; i++)
                        {
                            if (row[i] is DBNull)
                            {
                                if (types[i] == NVARCHAR) o.Write((ushort)0xFFFF);
                                else o.Write((byte)0);
                            }
                            else if (types[i] == INTN)
                            {
                                o.Write((byte)4);
                                o.Write(Convert.ToInt32(row[i], CultureInfo.InvariantCulture));
                            }
                            else if (types[i] == FLTN)
                            {
                                o.Write((byte)8);
                                o.Write(Convert.ToDouble(row[i], CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
                                o.Write((short)text.Length);
                                o.Write(text);
                            }
                        }
                    }
                    Done(o, 0x10, rows.Count);
                }
            }
        }
        catch (Exception e)
        {
            byte[] text = Encoding.Unicode.GetBytes(e.Message);
            o.Write((byte)0xAA);
            o.Write((short)(14 + text.Length));
            // Every failure goes out with one fixed error number and severity, whereas SQL Server
            // reports each error with its own number.
            o.Write(50000);
            o.Write(new byte[] { 1, 16 });
            o.Write((short)(text.Length / 2));
            o.Write(text);
            o.Write(new byte[] { 0, 0 });
            o.Write(1);
            Done(o, 2, 0);
        }
    }

    static void Done(BinaryWriter o, short status, long count)
    {
        o.Write((byte)0xFD);
        o.Write(status);
        o.Write((short)0);
        o.Write(count);
    }
}
