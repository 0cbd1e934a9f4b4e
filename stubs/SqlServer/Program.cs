// Stand-in for SQL Server, which can't be had here: a small TDS server on 127.0.0.1:1433. It signs a
// Windows (SSPI) login in through Negotiate (GSSAPI), and runs every SQL batch and sp_executesql call
// on SQLite, one file per catalog in the folder it is given, created from the schema when new.
// Only what the program's SQL needs: no encryption, no transactions, no MARS.
using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

// Starts a server that loops forever, accepting loopback clients and running a Session for each
// one on its own task. Each session opens its own SQLite connection to the catalog named at login
// and answers every TDS message in turn.
if (args.Length != 2)
{
    Console.Error.WriteLine("usage: SqlServer <data folder> <schema.sql>");
    return 2;
}
Directory.CreateDirectory(args[0]);
string schema = File.ReadAllText(args[1]);
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client.GetStream(), args[0], schema).Run());
}

/// <summary>One client connection: its TDS messages in, its SQLite catalog, its tokens out.</summary>
class Session(NetworkStream stream, string folder, string schema)
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    SqliteConnection? db;
    int packetSize = 4096;

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = Read();
                switch (type)
                {
                    case 0x12: Prelogin(); break;
                    case 0x10: if (!Login(data)) return; break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    // The attention is acknowledged at once and nothing is cancelled. Run handles
                    // one message at a time, so any batch has already finished by then, whereas
                    // SQL Server stops the running request.
                    case 0x06: var attention = new Tokens(); attention.Done(0xFD, 0x20, 0); Send(attention); break;
                    default: return;
                }
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException)
        {
        }
        finally
        {
            db?.Dispose();
            stream.Dispose();
        }
    }

    /// <summary>Reads one message, joining its packets up to the one marked end of message.</summary>
    (byte, byte[]) Read()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        return (header[0], message.ToArray());
    }

    /// <summary>Sends a tabular result, split into packets of the negotiated size.</summary>
    void Send(Tokens tokens)
    {
        byte[] payload = tokens.ToArray();
        int max = packetSize - 8;
        for (int offset = 0, id = 1; offset == 0 || offset < payload.Length; offset += max, id++)
        {
            int length = Math.Min(max, payload.Length - offset);
            var packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + length >= payload.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = (byte)id;
            payload.AsSpan(offset, length).CopyTo(packet.AsSpan(8));
            stream.Write(packet);
        }
    }

    /// <summary>Answers with version, no encryption, no instance, no thread id, no MARS.</summary>
    void Prelogin()
    {
        byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        var reply = new Tokens();
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            reply.WriteByte((byte)i);
            reply.U16BigEndian(offset);
            reply.U16BigEndian(options[i].Length);
            offset += options[i].Length;
        }
        reply.WriteByte(0xFF);
        foreach (byte[] option in options)
            reply.Write(option);
        Send(reply);
    }

    /// <summary>
    /// Takes a LOGIN7 message: hands its SSPI blob to Negotiate, trading tokens until it completes,
    /// then opens the catalog it names. Logins without SSPI are refused.
    /// </summary>
    bool Login(byte[] data)
    {
        uint version = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(4));
        packetSize = (int)BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(8));
        string catalog = Encoding.Unicode.GetString(data, U16(data, 68), U16(data, 70) * 2);
        byte[] blob = data.AsSpan(U16(data, 78), U16(data, 80)).ToArray();
        // SQL Server can also accept SQL Server logins made with a name and password. Here a
        // LOGIN7 without an SSPI blob is always refused with error 18456.
        if (blob.Length == 0)
            return Refuse("only Windows logins are served here");
        using var auth = new NegotiateAuthentication(new NegotiateAuthenticationServerOptions { Package = "Negotiate" });
        while (true)
        {
            byte[]? outgoing = auth.GetOutgoingBlob(blob, out NegotiateAuthenticationStatusCode status);
            if (status == NegotiateAuthenticationStatusCode.Completed)
                break;
            if (status != NegotiateAuthenticationStatusCode.ContinueNeeded)
                return Refuse(status.ToString());
            var challenge = new Tokens();
            challenge.WriteByte(0xED);
            challenge.U16(outgoing!.Length);
            challenge.Write(outgoing);
            Send(challenge);
            blob = Read().Item2;
        }
        Console.WriteLine($"login: {auth.RemoteIdentity.Name}, catalog {catalog}");
        db = Open(catalog.Length == 0 ? "master" : catalog);

        var reply = new Tokens();
        reply.EnvChange(1, catalog);
        reply.EnvChange(7, (byte)Collation.Length, Collation);
        reply.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture));
        var ack = new Tokens();
        ack.WriteByte(1);
        ack.U32BigEndian(version);
        ack.BVarChar("Microsoft SQL Server");
        ack.Write(new byte[] { 16, 0, 0, 0 });
        reply.WriteByte(0xAD);
        reply.U16((int)ack.Length);
        ack.WriteTo(reply);
        reply.Done(0xFD, 0, 0);
        Send(reply);
        return true;
    }

    bool Refuse(string why)
    {
        var reply = new Tokens();
        reply.Error(18456, 14, "Login failed: " + why + ".");
        reply.Done(0xFD, 0x02, 0);
        Send(reply);
        return false;
    }

    SqliteConnection Open(string catalog)
    {
        lock (typeof(Session))
        {
            string path = Path.Combine(folder, catalog + ".db");
            // SQL Server fails a login to a database that does not exist. Here an unknown catalog
            // becomes a new file filled from the schema.
            bool isNew = !File.Exists(path);
            var connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            if (isNew)
            {
                using var create = connection.CreateCommand();
                create.CommandText = schema;
                create.ExecuteNonQuery();
            }
            return connection;
        }
    }

    /// <summary>A SQL batch: ALL_HEADERS, then the statement text.</summary>
    void Batch(byte[] data)
    {
        int headers = (int)BinaryPrimitives.ReadUInt32LittleEndian(data);
        Execute(Encoding.Unicode.GetString(data, headers, data.Length - headers), new List<SqliteParameter>(), false);
    }

    /// <summary>
    /// An RPC call of sp_executesql (procedure id 10): the statement, its parameter declarations,
    /// then the values, which SQLite binds by name.
    /// </summary>
    void Rpc(byte[] data)
    {
        int pos = (int)BinaryPrimitives.ReadUInt32LittleEndian(data);
        // SQL Server runs any procedure an RPC names. Here every call other than sp_executesql
        // gets error 2812 and nothing runs.
        if (U16(data, pos) != 0xFFFF || U16(data, pos + 2) != 10)
        {
            var reply = new Tokens();
            reply.Error(2812, 16, "Only sp_executesql is served here.");
            reply.Done(0xFE, 0x02, 0);
            Send(reply);
            return;
        }
        pos += 6;
        var values = new List<SqliteParameter>();
        while (pos < data.Length)
        {
            string name = Encoding.Unicode.GetString(data, pos + 1, data[pos] * 2);
            pos += 1 + data[pos] * 2 + 1;
            byte type = data[pos++];
            object value;
            if (type == 0xE7 || type == 0xA7)
            {
                int length = U16(data, pos + 7);
                Encoding encoding = type == 0xE7 ? Encoding.Unicode : Encoding.Latin1;
                value = length == 0xFFFF ? DBNull.Value : encoding.GetString(data, pos + 9, length);
                pos += 9 + (length == 0xFFFF ? 0 : length);
            }
            else if (type == 0x26)
            {
                int length = data[pos + 1];
                value = length == 0 ? DBNull.Value : length == 8 ? BitConverter.ToInt64(data, pos + 2) : BitConverter.ToInt32(data, pos + 2);
                pos += 2 + length;
            }
            else
                throw new NotSupportedException($"parameter type 0x{type:X2}");
            values.Add(new SqliteParameter(name, value));
        }
        Execute((string)values[0].Value!, values.Skip(2), true);
    }

    /// <summary>
    /// Runs the statements and sends each result set as COLMETADATA, ROWs and DONE (DONEINPROC in an
    /// RPC), then the closing DONE or DONEPROC with the rows changed; a failure goes back as ERROR.
    /// </summary>
    void Execute(string sql, IEnumerable<SqliteParameter> parameters, bool rpc)
    {
        var reply = new Tokens();
        byte done = rpc ? (byte)0xFE : (byte)0xFD;
        try
        {
            using var command = db!.CreateCommand();
            command.CommandText = sql;
            command.Parameters.AddRange(parameters);
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0)
                    continue;
                bool more = reader.Read();
                var kinds = new char[reader.FieldCount];
                reply.WriteByte(0x81);
                reply.U16(kinds.Length);
                for (int i = 0; i < kinds.Length; i++)
                {
                    string declared = reader.GetDataTypeName(i).ToLowerInvariant();
                    // Column types come only from SQLite's declared type name. Anything containing
                    // bit or int goes out as bit or a 4-byte int, and everything else as Unicode
                    // text, whatever type SQL Server would report.
                    kinds[i] = declared.Contains("bit") ? 'b' : declared.Contains("int") ? 'i' : 's';
                    reply.U32(0);
                    reply.U16(1);
                    if (kinds[i] == 's')
                    {
                        reply.WriteByte(0xE7);
                        reply.U16(8000);
                        reply.Write(Collation);
                    }
                    else
                    {
                        reply.WriteByte(kinds[i] == 'b' ? (byte)0x68 : (byte)0x26);
                        reply.WriteByte(kinds[i] == 'b' ? (byte)1 : (byte)4);
                    }
                    reply.BVarChar(reader.GetName(i));
                }
                long rows = 0;
                for (; more; more = reader.Read(), rows++)
                {
                    reply.WriteByte(0xD1);
                    for (int i = 0; i < kinds.Length; i++)
                    {
                        bool isNull = reader.IsDBNull(i);
                        if (kinds[i] == 's')
                        {
                            byte[] text = isNull ? Array.Empty<byte>() : Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)!);
                            reply.U16(isNull ? 0xFFFF : text.Length);
                            reply.Write(text);
                        }
                        else if (isNull)
                            reply.WriteByte(0);
                        else if (kinds[i] == 'b')
                        {
                            reply.WriteByte(1);
                            reply.WriteByte(reader.GetInt64(i) != 0 ? (byte)1 : (byte)0);
                        }
                        else
                        {
                            reply.WriteByte(4);
                            reply.U32((uint)reader.GetInt32(i));
                        }
                    }
                }
                reply.Done(rpc ? (byte)0xFF : (byte)0xFD, 0x11, rows);
            } while (reader.NextResult());
            if (rpc)
            {
                reply.WriteByte(0x79);
                reply.U32(0);
            }
            reply.Done(done, reader.RecordsAffected >= 0 ? (ushort)0x10 : (ushort)0, Math.Max(0, reader.RecordsAffected));
        }
        catch (SqliteException e)
        {
            // Errors carry 50000 plus the SQLite error code and SQLite's own message, rather than
            // SQL Server's error numbers and texts.
            reply.Error(50000 + e.SqliteErrorCode, 16, e.Message);
            reply.Done(done, 0x02, 0);
        }
        Send(reply);
    }

    static int U16(byte[] data, int offset) => BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset));
}

/// <summary>A token stream being written, little-endian unless a method says otherwise.</summary>
class Tokens : MemoryStream
{
    public void U16(int value) => Write(BitConverter.GetBytes((ushort)value));
    public void U32(uint value) => Write(BitConverter.GetBytes(value));
    public void U16BigEndian(int value) { WriteByte((byte)(value >> 8)); WriteByte((byte)value); }
    public void U32BigEndian(uint value) { U16BigEndian((int)(value >> 16)); U16BigEndian((int)value); }

    public void BVarChar(string text)
    {
        WriteByte((byte)text.Length);
        Write(Encoding.Unicode.GetBytes(text));
    }

    /// <summary>ENVCHANGE with a new text value and an empty old one.</summary>
    public void EnvChange(byte type, string value) => EnvChange(type, (byte)value.Length, Encoding.Unicode.GetBytes(value));

    /// <summary>ENVCHANGE with a new value, led by its length (in characters for text), and an empty old one.</summary>
    public void EnvChange(byte type, byte length, byte[] value)
    {
        WriteByte(0xE3);
        U16(3 + value.Length);
        WriteByte(type);
        WriteByte(length);
        Write(value);
        WriteByte(0);
    }

    public void Done(byte token, ushort status, long rows)
    {
        WriteByte(token);
        U16(status);
        U16(0);
        Write(BitConverter.GetBytes(rows));
    }

    public void Error(int number, byte severity, string message)
    {
        var body = new Tokens();
        body.U32((uint)number);
        body.WriteByte(1);
        body.WriteByte(severity);
        body.U16(message.Length);
        body.Write(Encoding.Unicode.GetBytes(message));
        body.BVarChar(Environment.MachineName);
        body.BVarChar("");
        body.U32(1);
        WriteByte(0xAA);
        U16((int)body.Length);
        body.WriteTo(this);
    }
}
