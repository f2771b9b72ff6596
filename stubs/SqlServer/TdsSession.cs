/*
 * Serves one client connection, one request at a time. Each request message is read whole,
 * answered into a TdsWriter and sent back in packets of the size the login asked for (4096 if it
 * asked for less than 512). Login opens the session's MariaDB connection, which batches, RPCs and
 * transaction requests then share along with any open transaction.
 */
using System.Data;
using System.Text;
using MySqlConnector;

namespace SqlServerStub;

/// <summary>
/// One client connection: reads TDS requests, runs each on this session's own MariaDB connection
/// and writes the answer back as TDS tokens.
/// </summary>
sealed class TdsSession
{
    const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login = 0x10, TransactionManager = 0x0E, Prelogin = 0x12;
    const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20, SelectCommand = 0xC1, UpdateCommand = 0xC5;

    readonly Stream _stream;
    readonly string _mariaDbHost;
    readonly int _mariaDbPort;
    int _packetSize = 4096;
    MySqlConnection _db;
    MySqlTransaction _transaction;
    long _transactionId;

    public TdsSession(Stream stream, string mariaDbHost, int mariaDbPort)
    {
        _stream = stream;
        _mariaDbHost = mariaDbHost;
        _mariaDbPort = mariaDbPort;
    }

    public async Task RunAsync()
    {
        try
        {
            while (true)
            {
                var (type, status, payload) = await ReadMessageAsync();
                // A pooled connection's first request after reuse carries the reset flag: what the
                // previous user left open is rolled back.
                if ((status & 0x08) != 0 && _transaction != null) await EndTransactionAsync(commit: false);
                var reply = new TdsWriter();
                switch (type)
                {
                    case Prelogin: WritePrelogin(reply); break;
                    case Login:
                        if (!await LoginAsync(new TdsReader(payload), reply)) { await SendAsync(reply); return; }
                        break;
                    case SqlBatch: await BatchAsync(new TdsReader(payload), reply); break;
                    case Rpc: await RpcAsync(new TdsReader(payload), reply); break;
                    case TransactionManager: await TransactionAsync(new TdsReader(payload), reply); break;
                    // The next request is read only after the previous reply is sent, so nothing
                    // is left running when an attention arrives, whereas SQL Server stops the
                    // running request.
                    case Attention: reply.Done(DoneToken, DoneAttention, 0, 0); break;
                    default: return;
                }
                await SendAsync(reply);
            }
        }
        finally
        {
            if (_db != null) await _db.DisposeAsync();
        }
    }

    async Task<(byte type, byte status, byte[] payload)> ReadMessageAsync()
    {
        var payload = new MemoryStream();
        var header = new byte[8];
        byte type = 0, firstStatus = 0;
        bool first = true;
        while (true)
        {
            await _stream.ReadExactlyAsync(header);
            var length = (header[2] << 8) | header[3];
            var body = new byte[length - 8];
            await _stream.ReadExactlyAsync(body);
            payload.Write(body);
            if (first) { type = header[0]; firstStatus = header[1]; first = false; }
            if ((header[1] & 0x01) != 0) return (type, firstStatus, payload.ToArray());
        }
    }

    async Task SendAsync(TdsWriter reply)
    {
        var data = reply.ToArray();
        var chunk = _packetSize - 8;
        byte packetId = 1;
        var offset = 0;
        do
        {
            var size = Math.Min(chunk, data.Length - offset);
            var last = offset + size >= data.Length;
            var packet = new byte[size + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)(packet.Length >> 8);
            packet[3] = (byte)packet.Length;
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, size);
            await _stream.WriteAsync(packet);
            offset += size;
        } while (offset < data.Length);
        await _stream.FlushAsync();
    }

    static void WritePrelogin(TdsWriter w)
    {
        // VERSION, ENCRYPTION (not supported: the login then comes in clear), INSTOPT, MARS.
        byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
        var offset = tokens.Length * 5 + 1;
        for (var i = 0; i < tokens.Length; i++)
        {
            w.Byte(tokens[i]);
            w.UInt16BigEndian(offset);
            w.UInt16BigEndian(data[i].Length);
            offset += data[i].Length;
        }
        w.Byte(0xFF);
        foreach (var d in data) w.Bytes(d);
    }

    async Task<bool> LoginAsync(TdsReader r, TdsWriter w)
    {
        var packetSize = r.Int32At(8);
        if (packetSize >= 512) _packetSize = packetSize;
        var user = r.UnicodeAt(r.UInt16At(40), r.UInt16At(42));
        var passwordBytes = r.BytesAt(r.UInt16At(44), r.UInt16At(46) * 2);
        for (var i = 0; i < passwordBytes.Length; i++)
        {
            var b = passwordBytes[i] ^ 0xA5;
            passwordBytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
        }
        var database = r.UnicodeAt(r.UInt16At(68), r.UInt16At(70));

        var builder = new MySqlConnectionStringBuilder
        {
            Server = _mariaDbHost,
            Port = (uint)_mariaDbPort,
            UserID = user,
            Password = Encoding.Unicode.GetString(passwordBytes),
            Database = database,
            AllowUserVariables = true
        };
        try
        {
            _db = new MySqlConnection(builder.ConnectionString);
            await _db.OpenAsync();
        }
        catch (MySqlException ex)
        {
            w.Error(18456, $"Login failed for user '{user}'. {ex.Message}", 14);
            w.Done(DoneToken, DoneError, 0, 0);
            return false;
        }

        w.EnvChange(7, Prefixed(TdsType.DefaultCollation), new byte[] { 0 });
        w.EnvChange(1, w.BVarChar(database), w.BVarChar(database));
        var ack = new TdsWriter();
        ack.Byte(0x01);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Bytes(ack.BVarChar("SqlServerStub"));
        ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Byte(0xAD);
        w.UInt16(ack.Length);
        w.Bytes(ack.ToArray());
        w.Done(DoneToken, 0, 0, 0);
        return true;
    }

    async Task BatchAsync(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        var text = r.UnicodeRest();
        // The batch text goes to MariaDB unchanged, so T-SQL that MariaDB doesn't accept fails
        // with a MariaDB error.
        await using var command = new MySqlCommand(text, _db, _transaction);
        await RunAsync(command, w, inProc: false);
    }

    async Task RpcAsync(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        var nameLength = r.UInt16();
        var name = nameLength == 0xFFFF ? (r.UInt16() == 10 ? "sp_executesql" : null) : r.Unicode(nameLength);
        r.UInt16(); // option flags
        var parameters = new List<(string name, bool output, TdsType type, object value)>();
        while (!r.AtEnd)
        {
            var paramName = r.Unicode(r.Byte());
            var status = r.Byte();
            var type = r.TypeInfo();
            parameters.Add((paramName, (status & 0x01) != 0, type, r.Value(type)));
        }

        await using var command = new MySqlCommand { Connection = _db, Transaction = _transaction };
        var bound = new List<(int ordinal, string name, TdsType type, MySqlParameter parameter)>();
        if (name == "sp_executesql")
        {
            // @stmt, then the declarations, then the values: run as text with the same names.
            command.CommandText = (string)parameters[0].value;
            // The declarations in the second parameter are skipped, so types come from the values
            // and sp_executesql output parameters are never returned.
            foreach (var p in parameters.Skip(2)) command.Parameters.AddWithValue(p.name, p.value ?? DBNull.Value);
        }
        else
        {
            command.CommandText = name;
            command.CommandType = CommandType.StoredProcedure;
            for (var i = 0; i < parameters.Count; i++)
            {
                var p = parameters[i];
                var parameter = new MySqlParameter(p.name.TrimStart('@'), p.value ?? DBNull.Value)
                {
                    Direction = p.output ? ParameterDirection.Output : ParameterDirection.Input
                };
                command.Parameters.Add(parameter);
                if (p.output) bound.Add((i, p.name, p.type, parameter));
            }
        }

        if (!await RunAsync(command, w, inProc: true)) return;
        w.Byte(0x79);
        // The return status is always 0, where SQL Server sends the procedure's RETURN value.
        w.Int32(0);
        foreach (var (ordinal, paramName, type, parameter) in bound)
        {
            w.Byte(0xAC);
            w.UInt16(ordinal);
            w.Bytes(w.BVarChar(paramName));
            w.Byte(0x01);
            w.Int32(0);
            w.UInt16(0);
            w.TypeInfo(type);
            w.Value(type, parameter.Value is DBNull ? null : parameter.Value);
        }
        w.Done(DoneProcToken, 0, 0, 0);
    }

    /// <summary>
    /// Runs the command and writes its result sets; a MariaDB error becomes an ERROR token with
    /// the same number. Returns false when the command failed (the closing DONE is written).
    /// </summary>
    async Task<bool> RunAsync(MySqlCommand command, TdsWriter w, bool inProc)
    {
        var done = inProc ? DoneInProcToken : DoneToken;
        int affected;
        try
        {
            await using var reader = await command.ExecuteReaderAsync();
            do
            {
                if (reader.FieldCount == 0) continue;
                var columns = reader.GetColumnSchema().Select(TdsType.ForColumn).ToArray();
                w.ColumnMetadata(columns, reader);
                long rows = 0;
                while (await reader.ReadAsync())
                {
                    w.Byte(0xD1);
                    for (var i = 0; i < columns.Length; i++) w.Value(columns[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
                    rows++;
                }
                w.Done(done, DoneMore | DoneCount, SelectCommand, rows);
            } while (await reader.NextResultAsync());
            affected = reader.RecordsAffected;
        }
        catch (MySqlException ex)
        {
            // Error numbers are MariaDB's own, so code testing SqlException.Number against SQL
            // Server numbers sees different values.
            w.Error(ex.Number, ex.Message, 16);
            w.Done(inProc ? DoneProcToken : DoneToken, DoneError, 0, 0);
            return false;
        }

        if (inProc)
        {
            if (affected >= 0) w.Done(DoneInProcToken, DoneMore | DoneCount, UpdateCommand, affected);
        }
        else
        {
            w.Done(DoneToken, (ushort)(affected >= 0 ? DoneCount : 0), UpdateCommand, Math.Max(affected, 0));
        }
        return true;
    }

    async Task TransactionAsync(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        var request = r.UInt16();
        try
        {
            // Only begin, commit and rollback act, and a begin request's isolation level is
            // ignored; other requests, such as save points, just get DONE.
            if (request == 5)
            {
                _transaction = await _db.BeginTransactionAsync();
                var descriptor = BitConverter.GetBytes(++_transactionId);
                w.EnvChange(8, Prefixed(descriptor), new byte[] { 0 });
            }
            else if (request == 7 || request == 8)
            {
                var descriptor = BitConverter.GetBytes(_transactionId);
                await EndTransactionAsync(commit: request == 7);
                w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[] { 0 }, Prefixed(descriptor));
            }
            w.Done(DoneToken, 0, 0, 0);
        }
        catch (Exception ex) when (ex is MySqlException || ex is InvalidOperationException)
        {
            w.Error(ex is MySqlException my ? my.Number : 3902, ex.Message, 16);
            w.Done(DoneToken, DoneError, 0, 0);
        }
    }

    async Task EndTransactionAsync(bool commit)
    {
        var transaction = _transaction ?? throw new InvalidOperationException("The transaction request has no corresponding BEGIN TRANSACTION.");
        _transaction = null;
        if (commit) await transaction.CommitAsync();
        else await transaction.RollbackAsync();
        await transaction.DisposeAsync();
    }

    static byte[] Prefixed(byte[] value) => new[] { (byte)value.Length }.Concat(value).ToArray();
}
