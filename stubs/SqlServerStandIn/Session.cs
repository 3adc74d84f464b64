// Part of the SQL Server stand-in: one client connection (login, batches, RPCs, transactions, attention).
using System.Data.Common;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Threading.Channels;
using MySqlConnector;

namespace Lanvoza.Stubs.SqlServerStandIn
{
    internal sealed class Session
    {
        private const string SessionSqlMode = "MSSQL,NO_BACKSLASH_ESCAPES,NO_ENGINE_SUBSTITUTION";
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly TdsWriter w;
        private readonly Channel<TdsMessage> inbox = Channel.CreateUnbounded<TdsMessage>();
        private volatile CancellationTokenSource current = new CancellationTokenSource();
        private MySqlConnection db;
        private string database;
        private bool inTransaction;
        private long transactionId;
        private static long transactionCounter;

        public Session(TcpClient client)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.w = new TdsWriter(this.stream);
        }

        public async Task RunAsync()
        {
            var reader = Task.Run(this.ReadLoopAsync);
            try
            {
                await foreach (var m in this.inbox.Reader.ReadAllAsync())
                {
                    if (m.Type == 0x06)
                    {
                        this.w.Discard();
                        this.w.Done(TdsWriter.TokDone, TdsWriter.DoneAttn, 0, 0);
                        this.w.EndMessage();
                        continue;
                    }
                    var cts = new CancellationTokenSource();
                    this.current = cts;
                    if (this.client.Client == null || !this.client.Connected) break;
                    bool keep = await this.HandleAsync(m, cts.Token);
                    if (!keep) break;
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                this.current.Cancel();
                if (this.db != null) await this.db.DisposeAsync();
                this.client.Close();
                await reader;
            }
        }

        private async Task ReadLoopAsync()
        {
            try
            {
                while (true)
                {
                    var m = await TdsReader.ReadMessageAsync(this.stream, CancellationToken.None);
                    if (m == null) break;
                    if (m.Type == 0x06) this.current.Cancel();
                    await this.inbox.Writer.WriteAsync(m);
                }
            }
            catch (Exception) { }
            finally
            {
                // a client that drops its socket (or times a command out) ends the running MariaDB query
                this.current.Cancel();
                this.inbox.Writer.TryComplete();
            }
        }

        private async Task<bool> HandleAsync(TdsMessage m, CancellationToken ct)
        {
            switch (m.Type)
            {
                case 0x12: this.PreLogin(); return true;
                case 0x10: return await this.LoginAsync(m);
            }
            if (this.db == null) return false;
            // A connection reset only rolls back an open transaction; SQL Server also clears SET
            // options, temporary tables and other session state, and here MariaDB user variables
            // set by earlier batches remain.
            if (m.ResetConnection && this.inTransaction)
            {
                await this.ExecAsync("ROLLBACK", CancellationToken.None);
                this.inTransaction = false;
            }
            try
            {
                switch (m.Type)
                {
                    case 0x01: await this.BatchAsync(m, ct); break;
                    case 0x03: await this.RpcAsync(m, ct); break;
                    case 0x0E: await this.TransactionManagerAsync(m, ct); break;
                    default:
                        // Bulk load and every other message type not listed above get error 50000
                        // here, while SQL Server accepts them.
                        this.w.Message(true, 50000, 1, 16, "Unsupported TDS message type 0x" + m.Type.ToString("X2"));
                        this.w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
                        this.w.EndMessage();
                        break;
                }
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // answered by DONE(attention) when the attention message is taken from the inbox
                this.w.Discard();
            }
            // a MariaDB connection that broke ends this client connection too
            return this.db.State == System.Data.ConnectionState.Open;
        }

        // ---------------- login ----------------
        private void PreLogin()
        {
            // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS, terminator
            var options = new (byte Token, byte[] Data)[]
            {
                (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[] { 0, 0, 0, 0 }),
                (0x04, new byte[] { 0x00 }),
            };
            // With ENCRYPT_NOT_SUP and MARS off, neither TLS nor multiple active result sets are
            // offered, so a client that requires encryption cannot connect, as it could to SQL
            // Server.
            int offset = options.Length * 5 + 1;
            var header = new MemoryStream();
            var data = new MemoryStream();
            foreach (var o in options)
            {
                header.WriteByte(o.Token);
                header.WriteByte((byte)(offset >> 8)); header.WriteByte((byte)offset);
                header.WriteByte((byte)(o.Data.Length >> 8)); header.WriteByte((byte)o.Data.Length);
                data.Write(o.Data);
                offset += o.Data.Length;
            }
            header.WriteByte(0xFF);
            this.w.Bytes(header.ToArray());
            this.w.Bytes(data.ToArray());
            this.w.EndMessage();
        }

        private async Task<bool> LoginAsync(TdsMessage m)
        {
            byte[] d = m.Data;
            int Off(int pos) => BitConverter.ToUInt16(d, pos);
            int Len(int pos) => BitConverter.ToUInt16(d, pos + 2);
            string Str(int pos) => Encoding.Unicode.GetString(d, Off(pos), Len(pos) * 2);
            int packetSize = BitConverter.ToInt32(d, 8);
            string user = Str(40);
            var pw = new byte[Len(44) * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                int b = d[Off(44) + i] ^ 0xA5;
                pw[i] = (byte)(((b << 4) & 0xF0) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            this.database = Str(68);
            // A login that names no database gets a fixed one here, whereas SQL Server uses the
            // default database of the login.
            if (string.IsNullOrEmpty(this.database)) this.database = "Lanvoza";

            var csb = new MySqlConnectionStringBuilder
            {
                Server = Program.MariaDbHost,
                Port = (uint)Program.MariaDbPort,
                UserID = user,
                Password = password,
                Database = this.database,
                AllowUserVariables = true,
                Pooling = false,
                CharacterSet = "utf8mb4",
                ConvertZeroDateTime = true,
                DefaultCommandTimeout = 0,
                IgnoreCommandTransaction = true,
                SslMode = MySqlSslMode.None,
                AllowPublicKeyRetrieval = true,
                ConnectionTimeout = 15,
                // The scripts keep BOOLEAN as TINYINT(1) and uniqueidentifier as CHAR(36) (utf8mb4 tables; every CHAR(36) there holds a
                // GUID). Read as bool / Guid, such columns reach the client as bit / uniqueidentifier (Executor.MapColumn), so
                // (bool)reader["IsApproved"] and (Guid)reader["UserId"] work. A CHAR(36) value that is no GUID is sent as NULL.
                TreatTinyAsBoolean = true,
                GuidFormat = MySqlGuidFormat.Char36,
            };
            try
            {
                this.db = new MySqlConnection(csb.ConnectionString);
                try
                {
                    await this.db.OpenAsync();
                }
                catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.UnknownDatabase)
                {
                    // the installer names a database in its connection test and runs its scripts there: create it on first login
                    await this.db.DisposeAsync();
                    // SQL Server answers an unknown database with error 4060 instead of creating
                    // it.
                    var bare = new MySqlConnectionStringBuilder(csb.ConnectionString) { Database = "" };
                    await using (var admin = new MySqlConnection(bare.ConnectionString))
                    {
                        await admin.OpenAsync();
                        await using var create = new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + this.database.Replace("`", "``") + "` CHARACTER SET utf8mb4", admin);
                        await create.ExecuteNonQueryAsync();
                    }
                    this.db = new MySqlConnection(csb.ConnectionString);
                    await this.db.OpenAsync();
                }
                await this.ExecAsync("SET SESSION sql_mode = '" + SessionSqlMode + "', SESSION wait_timeout = 31536000", CancellationToken.None);
            }
            catch (MySqlException ex)
            {
                this.db = null;
                Console.Error.WriteLine("login to " + this.database + " failed: " + ex.Message);
                int number = ex.ErrorCode == MySqlErrorCode.UnknownDatabase ? 4060 : 18456;
                string text = number == 4060
                    ? "Cannot open database \"" + this.database + "\" requested by the login. The login failed."
                    : "Login failed for user '" + user + "'.";
                // Both login errors use severity 14, while SQL Server reports error 4060 at level
                // 11.
                this.w.Message(true, number, 1, 14, text);
                this.w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
                this.w.EndMessage();
                return false;
            }

            this.w.EnvChange(1, this.database, "master");
            this.w.Message(false, 5701, 2, 0, "Changed database context to '" + this.database + "'.");
            this.w.EnvChange(7, Collations.Default, Array.Empty<byte>(), true);
            this.w.EnvChange(2, "us_english", "");
            this.w.Message(false, 5703, 1, 0, "Changed language setting to us_english.");
            // LOGINACK: interface 1, TDS 7.4, program name, version 15.0.2000
            var ack = new MemoryStream();
            ack.WriteByte(1);
            // LOGINACK always names TDS 7.4, while SQL Server answers with the version it
            // negotiated with the client.
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            string prog = "Microsoft SQL Server";
            ack.WriteByte((byte)prog.Length);
            ack.Write(Encoding.Unicode.GetBytes(prog));
            ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            this.w.Byte(0xAD);
            this.w.UShort((int)ack.Length);
            this.w.Bytes(ack.ToArray());
            int size = packetSize >= 512 && packetSize <= 32767 ? packetSize : 8000;
            this.w.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), "4096");
            this.w.Done(TdsWriter.TokDone, 0, 0, 0);
            this.w.EndMessage();
            this.w.PacketSize = size;
            return true;
        }

        // ---------------- requests ----------------
        private static int SkipAllHeaders(byte[] data)
        {
            if (data.Length < 4) return 0;
            int total = BitConverter.ToInt32(data, 0);
            return total >= 4 && total <= data.Length ? total : 0;
        }

        private async Task BatchAsync(TdsMessage m, CancellationToken ct)
        {
            int start = SkipAllHeaders(m.Data);
            string sql = Encoding.Unicode.GetString(m.Data, start, m.Data.Length - start);
            var exec = new Executor(this, ct, rpc: false, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            bool ok = await exec.RunTextAsync(sql);
            this.w.Done(TdsWriter.TokDone, ok ? 0 : TdsWriter.DoneError, 0, 0);
            this.w.EndMessage();
        }

        private sealed class RpcParam
        {
            public string Name;
            public bool Output;
            public TdsType Type;
            public object Value;
            public int Ordinal;
        }

        private async Task RpcAsync(TdsMessage m, CancellationToken ct)
        {
            byte[] data = m.Data;
            var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
            r.BaseStream.Position = SkipAllHeaders(data);
            bool first = true;
            while (r.BaseStream.Position < data.Length)
            {
                if (!first)
                {
                    byte sep = r.ReadByte();
                    if (sep != 0xFF && sep != 0x80) break;
                }
                first = false;
                string name = null;
                int procId = 0;
                int nameLen = r.ReadUInt16();
                if (nameLen == 0xFFFF) procId = r.ReadUInt16();
                else name = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
                r.ReadUInt16();   // option flags
                var ps = new List<RpcParam>();
                string error = null;
                try
                {
                    while (r.BaseStream.Position < data.Length)
                    {
                        byte next = data[r.BaseStream.Position];
                        if (next == 0xFF || next == 0x80) break;
                        int pl = r.ReadByte();
                        var p = new RpcParam { Name = Encoding.Unicode.GetString(r.ReadBytes(pl * 2)), Ordinal = ps.Count };
                        byte status = r.ReadByte();
                        p.Output = (status & 0x01) != 0;
                        p.Type = TdsType.ReadTypeInfo(r);
                        p.Value = p.Type.ReadValue(r);
                        ps.Add(p);
                    }
                }
                catch (NotSupportedException ex)
                {
                    error = ex.Message;
                }
                bool last = r.BaseStream.Position >= data.Length || error != null;
                int more = last ? 0 : TdsWriter.DoneMore;
                if (error != null)
                {
                    this.w.Message(true, 8016, 1, 16, error);
                    this.w.Done(TdsWriter.TokDoneProc, TdsWriter.DoneError | more, 0, 0);
                    break;
                }
                bool ok;
                // Among procedure ids only 10 (sp_executesql) is run; sp_prepare, sp_execute,
                // sp_prepexec and the cursor procedures that SQL Server offers get error 2812
                // here.
                if (procId == 10 || string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase) || (name != null && name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase)))
                    ok = await this.ExecuteSqlAsync(ps, ct);
                else if (name != null)
                    ok = await this.CallProcedureAsync(name, ps, ct);
                else
                {
                    this.w.Message(true, 2812, 62, 16, "Could not find stored procedure id " + procId + ".");
                    ok = false;
                }
                this.w.Done(TdsWriter.TokDoneProc, (ok ? 0 : TdsWriter.DoneError) | more, 0, 0);
                if (last) break;
            }
            this.w.EndMessage();
        }

        private async Task<bool> ExecuteSqlAsync(List<RpcParam> ps, CancellationToken ct)
        {
            string sql = ps.Count > 0 ? ps[0].Value as string ?? "" : "";
            var inputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var outs = new List<RpcParam>();
            // Skip(2) passes over the parameter declaration string, which is never read, whereas
            // SQL Server uses it to type the parameters.
            foreach (var p in ps.Skip(2))
            {
                string key = p.Name.TrimStart('@');
                if (p.Output) { outputs.Add(key); outs.Add(p); }
                else inputs[key] = p.Value;
            }
            var exec = new Executor(this, ct, rpc: true, inputs, outputs);
            foreach (var p in outs)
                await exec.RunRawAsync("SET @" + p.Name.TrimStart('@') + " = " + Executor.Literal(p.Value), discard: true);
            bool ok = await exec.RunTextAsync(sql);
            if (!ok) return false;
            // The return status of sp_executesql is always 0 here.
            this.w.Byte(0x79); this.w.Int(0);
            if (outs.Count > 0)
                await this.SendOutputsAsync(outs, "SELECT " + string.Join(", ", outs.Select(p => "@" + p.Name.TrimStart('@'))), 0, ct);
            return true;
        }

        private async Task<bool> CallProcedureAsync(string name, List<RpcParam> ps, CancellationToken ct)
        {
            string proc = NormalizeName(name);
            var exec = new Executor(this, ct, rpc: true, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            var formal = new List<(string Name, string Mode, string Type)>();
            bool exists = false;
            await using (var cmd = new MySqlCommand(
                "SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE, p.DTD_IDENTIFIER FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p"
                + " ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' AND p.ORDINAL_POSITION > 0"
                + " WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_TYPE = 'PROCEDURE' AND r.ROUTINE_NAME = " + Executor.Literal(proc)
                + " ORDER BY p.ORDINAL_POSITION", this.db))
            await using (var rd = await cmd.ExecuteReaderAsync(ct))
            {
                while (await rd.ReadAsync(ct))
                {
                    exists = true;
                    proc = rd.GetString(0);
                    if (!rd.IsDBNull(1)) formal.Add((rd.GetString(1), rd.GetString(2), rd.IsDBNull(3) ? "" : rd.GetString(3)));
                }
            }
            if (!exists)
            {
                this.w.Message(true, 2812, 62, 16, "Could not find stored procedure '" + name + "'.");
                return false;
            }
            var byName = new Dictionary<string, RpcParam>(StringComparer.OrdinalIgnoreCase);
            // Parameters are matched by name only, so positional parameters sent without names,
            // which SQL Server accepts, never match, and their formal parameters get NULL.
            foreach (var p in ps) byName[p.Name.TrimStart('@')] = p;
            var args = new List<string>();
            var pre = new StringBuilder("SET @RETURN_VALUE = 0");
            foreach (var f in formal)
            {
                byName.TryGetValue(f.Name, out RpcParam p);
                object given = p?.Value;
                // SQL text handed over as a value ("SqlPopulate" / "sqlPopulate" / "SqlPopulateValue", built by the SqlGenerator
                // classes) is T-SQL that the procedure runs with PREPARE inside MariaDB, where no rewriting reaches it: translate it
                // here, as a text batch is translated.
                if (given is string text && p.Name.TrimStart('@').StartsWith("SqlPopulate", StringComparison.OrdinalIgnoreCase))
                    given = SqlTranslator.Translate(text);
                // A formal parameter that the client leaves out is passed as NULL, whereas SQL
                // Server uses the declared default or fails with error 201.
                string value = p == null ? "NULL" : Executor.Literal(ConvertForParameter(given, f.Type));
                if (string.Equals(f.Mode, "IN", StringComparison.OrdinalIgnoreCase))
                {
                    args.Add(value);
                }
                else
                {
                    pre.Append(", @`").Append(f.Name.Replace("`", "``")).Append("` = ").Append(value);
                    args.Add("@`" + f.Name.Replace("`", "``") + "`");
                }
            }
            await exec.RunRawAsync(pre.ToString(), discard: true);
            bool ok = await exec.RunRawAsync("CALL `" + proc.Replace("`", "``") + "`(" + string.Join(", ", args) + ")", discard: false, countRows: true);
            if (!ok) return false;
            var outs = ps.Where(p => p.Output).ToList();
            var select = new StringBuilder("SELECT @RETURN_VALUE");
            foreach (var p in outs)
            {
                string key = p.Name.TrimStart('@');
                bool known = formal.Any(f => string.Equals(f.Name, key, StringComparison.OrdinalIgnoreCase) && !string.Equals(f.Mode, "IN", StringComparison.OrdinalIgnoreCase));
                select.Append(", ").Append(known ? "@`" + key.Replace("`", "``") + "`" : Executor.Literal(p.Value));
            }
            await this.SendOutputsAsync(outs, select.ToString(), 1, ct);
            return true;
        }

        /// <summary>Reads the output values (first column = return status when statusColumn is 1) and sends RETURNSTATUS / RETURNVALUE.</summary>
        private async Task SendOutputsAsync(List<RpcParam> outs, string select, int statusColumn, CancellationToken ct)
        {
            var values = new object[outs.Count + statusColumn];
            await using (var cmd = new MySqlCommand(select, this.db))
            await using (var rd = await cmd.ExecuteReaderAsync(ct))
            {
                if (await rd.ReadAsync(ct)) rd.GetValues(values);
            }
            if (statusColumn == 1)
            {
                int status = 0;
                if (values[0] != null && values[0] is not DBNull)
                    status = Convert.ToInt32(values[0] is byte[] b0 ? Encoding.UTF8.GetString(b0) : values[0], CultureInfo.InvariantCulture);
                this.w.Byte(0x79); this.w.Int(status);
            }
            for (int i = 0; i < outs.Count; i++)
            {
                var p = outs[i];
                object v = values[i + statusColumn];
                if (v is byte[] raw && p.Type.Type != TdsType.BigVarBinary && p.Type.Type != TdsType.BigBinary && p.Type.Type != TdsType.Image)
                    v = Encoding.UTF8.GetString(raw);   // user variables holding text come back as bytes
                var t = p.Type.ForReply();
                this.w.Byte(0xAC);
                this.w.UShort(p.Ordinal);
                this.w.BVarChar(p.Name);
                this.w.Byte(0x01);
                this.w.UInt(0);
                this.w.UShort(0x0001);
                t.WriteTypeInfo(this.w);
                try
                {
                    t.WriteValue(this.w, v is DBNull ? null : v);
                }
                catch (FormatException)
                {
                    t.WriteValue(this.w, null);
                }
            }
        }

        /// <summary>
        /// Text sent for a DATETIME / DATE or TINYINT(1) (bit) procedure parameter is converted the way SQL Server converts it
        /// (language us_english: month/day/year, 'true' / 'false'); MariaDB would take '12/14/2026 23:06:20' as a zero date.
        /// </summary>
        private static object ConvertForParameter(object value, string formalType)
        {
            if (value is not string s) return value;
            string t = formalType.ToLowerInvariant();
            if (t.StartsWith("datetime", StringComparison.Ordinal) || t.StartsWith("timestamp", StringComparison.Ordinal) || t == "date")
            {
                if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime d)) return d;
            }
            else if (t == "tinyint(1)" || t.StartsWith("bit", StringComparison.Ordinal))
            {
                if (bool.TryParse(s.Trim(), out bool b)) return b;
            }
            return value;
        }

        private static string NormalizeName(string name)
        {
            string n = name.Trim();
            int semi = n.IndexOf(';');
            if (semi > 0) n = n.Substring(0, semi);
            var parts = n.Split('.');
            n = parts[parts.Length - 1];
            return n.Trim('[', ']', '`', '"');
        }

        private async Task TransactionManagerAsync(TdsMessage m, CancellationToken ct)
        {
            byte[] data = m.Data;
            var r = new BinaryReader(new MemoryStream(data));
            r.BaseStream.Position = SkipAllHeaders(data);
            int request = r.ReadUInt16();
            string ReadName()
            {
                if (r.BaseStream.Position >= data.Length) return "";
                int len = r.ReadByte();
                return Encoding.Unicode.GetString(r.ReadBytes(len * 2));
            }
            try
            {
                switch (request)
                {
                    case 5:
                        {
                            int level = r.ReadByte();
                            ReadName();
                            // Snapshot (5) becomes REPEATABLE READ, with none of the row
                            // versioning that SQL Server gives it.
                            string iso = level switch { 1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", 3 => "REPEATABLE READ", 4 => "SERIALIZABLE", 5 => "REPEATABLE READ", _ => null };
                            if (iso != null) await this.ExecAsync("SET TRANSACTION ISOLATION LEVEL " + iso, ct);
                            await this.BeginAsync(ct);
                            break;
                        }
                    case 7:
                        {
                            ReadName();
                            int flags = r.BaseStream.Position < data.Length ? r.ReadByte() : 0;
                            await this.CommitAsync(ct);
                            if ((flags & 0x01) != 0) await this.BeginAsync(ct);
                            break;
                        }
                    case 8:
                        {
                            string savepoint = ReadName();
                            int flags = r.BaseStream.Position < data.Length ? r.ReadByte() : 0;
                            if (!string.IsNullOrEmpty(savepoint))
                            {
                                await this.ExecAsync("ROLLBACK TO SAVEPOINT `" + savepoint.Replace("`", "``") + "`", ct);
                                break;
                            }
                            await this.RollbackAsync(ct);
                            if ((flags & 0x01) != 0) await this.BeginAsync(ct);
                            break;
                        }
                    case 9:
                        await this.ExecAsync("SAVEPOINT `" + ReadName().Replace("`", "``") + "`", ct);
                        break;
                    default:
                        // Requests other than begin, commit, rollback and save fail here,
                        // including the distributed-transaction requests that SQL Server supports.
                        throw new NotSupportedException("Distributed transactions are not supported by the stand-in.");
                }
                this.w.Done(TdsWriter.TokDone, 0, 0, 0);
            }
            catch (Exception ex) when (ex is MySqlException || ex is NotSupportedException)
            {
                Executor.WriteError(this.w, ex);
                this.w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
            }
            this.w.EndMessage();
        }

        public async Task BeginAsync(CancellationToken ct)
        {
            // MariaDB's START TRANSACTION commits any transaction that is already open, so a
            // nested begin is not counted as it is in SQL Server.
            await this.ExecAsync("START TRANSACTION", ct);
            this.inTransaction = true;
            this.transactionId = Interlocked.Increment(ref transactionCounter);
            this.w.EnvChange(8, BitConverter.GetBytes(this.transactionId), Array.Empty<byte>(), true);
        }

        public async Task CommitAsync(CancellationToken ct)
        {
            await this.ExecAsync("COMMIT", ct);
            this.EndTransaction(9);
        }

        public async Task RollbackAsync(CancellationToken ct)
        {
            await this.ExecAsync("ROLLBACK", ct);
            this.EndTransaction(10);
        }

        private void EndTransaction(byte envType)
        {
            if (!this.inTransaction) return;
            this.inTransaction = false;
            this.w.EnvChange(envType, Array.Empty<byte>(), BitConverter.GetBytes(this.transactionId), true);
        }

        public bool InTransaction => this.inTransaction;
        public MySqlConnection Db => this.db;
        public TdsWriter Writer => this.w;

        private async Task ExecAsync(string sql, CancellationToken ct)
        {
            await using var cmd = new MySqlCommand(sql, this.db);
            await cmd.ExecuteNonQueryAsync(ct);
        }
    }
}
