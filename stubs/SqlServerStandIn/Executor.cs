// Part of the SQL Server stand-in: runs the statements of one batch on MariaDB and streams the results as TDS tokens.
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Lanvoza.Stubs.SqlServerStandIn
{
    internal sealed class Executor
    {
        private static readonly Regex RoutineDdl = new Regex(@"^(\s|--[^\n]*\n|/\*.*?\*/)*CREATE\s+(OR\s+REPLACE\s+)?(DEFINER\s*=\s*\S+\s+)?(PROCEDURE|FUNCTION|TRIGGER)\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// SET options named here are accepted and ignored, so NOCOUNT, XACT_ABORT, ROWCOUNT and
        /// the rest change nothing, while SQL Server applies each of them (NOCOUNT drops the row
        /// counts of DONE tokens, XACT_ABORT rolls the transaction back on an error).
        /// </summary>
        private static readonly HashSet<string> IgnoredSets = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOCOUNT", "ANSI_NULLS", "ANSI_PADDING", "ANSI_WARNINGS", "ANSI_NULL_DFLT_ON", "QUOTED_IDENTIFIER", "ARITHABORT", "XACT_ABORT",
            "CONCAT_NULL_YIELDS_NULL", "DATEFORMAT", "LANGUAGE", "ROWCOUNT", "DEADLOCK_PRIORITY", "LOCK_TIMEOUT", "TEXTSIZE",
            "IMPLICIT_TRANSACTIONS", "NUMERIC_ROUNDABORT", "FMTONLY", "STATISTICS", "DATEFIRST", "CURSOR_CLOSE_ON_COMMIT", "IDENTITY_INSERT",
        };

        private readonly Session session;
        private readonly CancellationToken ct;
        private readonly bool rpc;
        private readonly Dictionary<string, object> inputs;
        private readonly HashSet<string> outputs;
        private readonly HashSet<string> declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Rewriter rewriter;
        private long lastCount;
        private bool returned;

        public Executor(Session session, CancellationToken ct, bool rpc, Dictionary<string, object> inputs, HashSet<string> outputs)
        {
            this.session = session;
            this.ct = ct;
            this.rpc = rpc;
            this.inputs = inputs;
            this.outputs = outputs;
            this.rewriter = new Rewriter(this.Variable, this.SystemVariable);
        }

        private TdsWriter W => this.session.Writer;
        private byte DoneToken => this.rpc ? TdsWriter.TokDoneInProc : TdsWriter.TokDone;

        private string Variable(string name)
        {
            string key = name.TrimStart('@');
            if (this.declared.Contains(key) || this.outputs.Contains(key)) return null;
            return this.inputs.TryGetValue(key, out object v) ? Literal(v) : null;
        }

        private string SystemVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@IDENTITY": return "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))";
                // @@ERROR is always 0 here, whereas SQL Server gives the error number of the last
                // statement.
                case "@@ERROR": return "0";
                case "@@ROWCOUNT": return this.lastCount.ToString(CultureInfo.InvariantCulture);
                // @@TRANCOUNT is only ever 0 or 1, whereas SQL Server counts each nested BEGIN
                // TRANSACTION.
                case "@@TRANCOUNT": return this.session.InTransaction ? "1" : "0";
                case "@@SPID": return "CONNECTION_ID()";
                case "@@VERSION": return "'Microsoft SQL Server 2019 - 15.0.2000 (stand-in on MariaDB)'";
                case "@@SERVERNAME": return "'LANVOZA'";
                // @@FETCH_STATUS is always -1 here, while SQL Server gives 0 after a successful
                // FETCH.
                case "@@FETCH_STATUS": return "-1";
            }
            return name;
        }

        /// <summary>A value as MariaDB literal text (strings quoted for NO_BACKSLASH_ESCAPES).</summary>
        public static string Literal(object v)
        {
            switch (v)
            {
                case null: case DBNull: return "NULL";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "1" : "0";
                case DateTime d: return "TIMESTAMP'" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
                case TimeSpan t: return "TIME'" + t.ToString("c", CultureInfo.InvariantCulture) + "'";
                case Guid g: return "'" + g.ToString() + "'";
                case byte[] a: return a.Length == 0 ? "X''" : "X'" + Convert.ToHexString(a) + "'";
                case decimal m: return m.ToString(CultureInfo.InvariantCulture);
                case double f: { string r = f.ToString("R", CultureInfo.InvariantCulture); return r.Contains('E') ? r : r + "E0"; }
                case float f4: { string r = ((double)f4).ToString("R", CultureInfo.InvariantCulture); return r.Contains('E') ? r : r + "E0"; }
                case IFormattable i: return i.ToString(null, CultureInfo.InvariantCulture);
            }
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        /// <summary>Runs a T-SQL text batch; false after an error (already written).</summary>
        public async Task<bool> RunTextAsync(string sql)
        {
            // Any failing statement ends the whole batch here, while in SQL Server most statement
            // errors, such as a duplicate key, end only that statement and the rest of the batch
            // still runs.
            try
            {
                if (RoutineDdl.IsMatch(sql))
                {
                    // a procedure / function / trigger batch from the SQL scripts goes to MariaDB unchanged
                    await this.QueryAsync(sql.Trim(), false, 0);
                    return true;
                }
                var stmts = BatchParser.Parse(sql);
                foreach (var s in stmts)
                {
                    await this.RunAsync(s);
                    if (this.returned) break;
                }
                return true;
            }
            catch (Exception ex) when (ex is not OperationCanceledException && ex is not IOException)
            {
                if (this.ct.IsCancellationRequested) throw new OperationCanceledException(this.ct);
                WriteError(this.W, ex);
                return false;
            }
        }

        /// <summary>Runs one MariaDB statement as it is.</summary>
        public async Task<bool> RunRawAsync(string sql, bool discard, bool countRows = false)
        {
            try
            {
                // a CALL reports the rows its statements changed (MariaDB: those of all its statements), or @lzn_RowCount
                await this.QueryAsync(sql, discard, countRows ? 0xE0 : 0);
                return true;
            }
            catch (Exception ex) when (ex is not OperationCanceledException && ex is not IOException)
            {
                if (this.ct.IsCancellationRequested) throw new OperationCanceledException(this.ct);
                WriteError(this.W, ex);
                return false;
            }
        }

        public static void WriteError(TdsWriter w, Exception ex)
        {
            int number = 50000;
            // Severity stays 16 for every mapped error except a deadlock, whereas SQL Server gives
            // some of these other levels, such as 14 for error 2627.
            byte severity = 16;
            if (ex is MySqlException my)
            {
                switch ((int)my.ErrorCode)
                {
                    case 1062: number = 2627; break;
                    case 1146: number = 208; break;
                    case 1054: number = 207; break;
                    case 1064: number = 102; break;
                    case 1451: case 1452: number = 547; break;
                    case 1213: number = 1205; severity = 13; break;
                    case 1205: number = 1222; break;
                    case 1048: number = 515; break;
                    case 1406: number = 8152; break;
                    case 1305: number = 2812; break;
                    case 1318: number = 8144; break;
                    case 1049: number = 911; break;
                    case 1644: number = 50000; break;
                    default: number = 50000; break;
                }
            }
            Console.Error.WriteLine("error " + number + ": " + ex.Message);
            w.Message(true, number, 1, severity, ex.Message);
        }

        private async Task RunAsync(Stmt s)
        {
            if (this.returned) return;
            switch (s)
            {
                case NoopStmt: return;
                case BlockStmt b:
                    foreach (var x in b.Body) { await this.RunAsync(x); if (this.returned) return; }
                    return;
                case IfStmt i:
                    if (await this.ConditionAsync(i.Cond)) await this.RunAsync(i.Then);
                    else if (i.Else != null) await this.RunAsync(i.Else);
                    return;
                case WhileStmt wh:
                    // WHILE stops after 1,000,000 iterations, a limit that SQL Server does not
                    // have.
                    for (int n = 0; n < 1000000 && !this.returned && await this.ConditionAsync(wh.Cond); n++) await this.RunAsync(wh.Body);
                    return;
                case TranStmt t:
                    if (t.What == "begin") await this.session.BeginAsync(this.ct);
                    else if (t.What == "commit") await this.session.CommitAsync(this.ct);
                    else await this.session.RollbackAsync(this.ct);
                    return;
                case ReturnStmt:
                    this.returned = true;
                    return;
                case DeclareStmt d:
                    foreach (var v in d.Vars)
                    {
                        string key = v.Name.TrimStart('@');
                        string init = v.Init == null ? "NULL" : this.rewriter.Expression(v.Init);
                        this.declared.Add(key);
                        // DECLARE makes a MariaDB user variable, which lasts for the whole
                        // connection, unlike a T-SQL local variable, which ends with its batch.
                        await this.QueryAsync("SET @" + key + " = " + init, true, 0);
                    }
                    return;
                case SqlStmt q:
                    await this.RunSqlAsync(q.Toks);
                    return;
            }
        }

        private async Task<bool> ConditionAsync(List<Tok> cond)
        {
            string sql = "SELECT CASE WHEN (" + this.rewriter.Expression(cond) + ") THEN 1 ELSE 0 END";
            await using var cmd = new MySqlCommand(sql, this.session.Db);
            object v = await cmd.ExecuteScalarAsync(this.ct);
            return Convert.ToInt32(v, CultureInfo.InvariantCulture) == 1;
        }

        private async Task RunSqlAsync(List<Tok> toks)
        {
            var sig = toks.Where(x => x.Kind != TokKind.Ws).ToList();
            string first = sig[0].Kind == TokKind.Word ? sig[0].Text.ToUpperInvariant() : "";
            switch (first)
            {
                // PRINT sends nothing, whereas SQL Server returns its text to the client as an
                // informational message.
                case "PRINT":
                    return;
                case "SET":
                    if (sig.Count > 1 && sig[1].Kind == TokKind.Word && IgnoredSets.Contains(sig[1].Text)) return;
                    if (sig.Count > 1 && sig[1].Is("TRANSACTION"))
                    {
                        // SNAPSHOT isolation becomes REPEATABLE READ, so the row versioning that
                        // SQL Server uses for it does not take place.
                        await this.QueryAsync(Lexer.Join(toks).Replace("SNAPSHOT", "REPEATABLE READ", StringComparison.OrdinalIgnoreCase), true, 0);
                        return;
                    }
                    break;
                case "CREATE": case "ALTER": case "DROP": case "TRUNCATE": case "RENAME": case "GRANT": case "REVOKE":
                    await this.QueryAsync(Lexer.Join(toks), false, 0);
                    return;
                case "EXEC": case "EXECUTE":
                    {
                        // EXEC name arg, arg -> CALL name(arg, arg)
                        int k = 1;
                        var nameToks = new List<Tok>();
                        while (k < sig.Count && (sig[k].Kind == TokKind.Word || sig[k].Kind == TokKind.Quoted || sig[k].Kind == TokKind.Dot)) nameToks.Add(sig[k++]);
                        string name = Lexer.Join(nameToks.SkipWhile(x => x.Is("dbo") || x.Text == "`dbo`" || x.Kind == TokKind.Dot));
                        var rest = toks.SkipWhile(x => !ReferenceEquals(x, k < sig.Count ? sig[k] : null)).ToList();
                        var args = rest.Count == 0 ? new List<string>() : BatchParser.SplitTopLevel(rest, TokKind.Comma).Select(a => this.rewriter.Expression(a)).ToList();
                        await this.QueryAsync("CALL " + name + "(" + string.Join(", ", args) + ")", false, 0);
                        return;
                    }
            }
            string sql = this.rewriter.Statement(toks, out bool assignment);
            int curCmd = first switch { "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, "SELECT" => 0xC1, "MERGE" => 0x117, _ => 0 };
            await this.QueryAsync(sql, assignment, curCmd);
        }

        /// <summary>Runs one MariaDB statement: result sets become COLMETADATA / ROW / DONE, DML counts a DONE with its row count.</summary>
        private async Task QueryAsync(string sql, bool discard, int curCmd)
        {
            await using var cmd = new MySqlCommand(sql, this.session.Db);
            if (Program.Trace) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " run " + sql);
            await using var reader = await cmd.ExecuteReaderAsync(this.ct);
            bool anyResult = false;
            do
            {
                if (reader.FieldCount == 0) continue;
                anyResult = true;
                long rows = 0;
                if (discard)
                {
                    while (await reader.ReadAsync(this.ct)) rows++;
                    this.lastCount = rows;
                    continue;
                }
                var columns = reader.GetColumnSchema();
                var types = columns.Select(MapColumn).ToArray();
                var w = this.W;
                w.Byte(0x81);
                w.UShort(types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    w.UInt(0);
                    // Every column is marked nullable, whereas SQL Server reports whether each
                    // column can actually hold NULL.
                    w.UShort(0x0001 | 0x0008);
                    types[i].WriteTypeInfo(w);
                    w.BVarChar(columns[i].ColumnName);
                }
                var values = new object[types.Length];
                while (await reader.ReadAsync(this.ct))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        try { values[i] = reader.GetValue(i); }
                        catch (Exception ex) when (ex is MySqlConversionException || ex is InvalidCastException || ex is FormatException) { values[i] = null; }
                    }
                    w.Byte(0xD1);
                    for (int i = 0; i < values.Length; i++) types[i].WriteValue(w, values[i] is DBNull ? null : values[i]);
                    rows++;
                }
                w.Done(this.DoneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC1, rows);
                this.lastCount = rows;
            }
            while (await reader.NextResultAsync(this.ct));
            if (!anyResult || curCmd == 0xC3 || curCmd == 0xC4 || curCmd == 0xC5 || curCmd == 0xE0)
            {
                long affected = reader.RecordsAffected;
                if (curCmd == 0xE0)
                {
                    await reader.DisposeAsync();
                    affected = await this.ProcedureRowCountAsync(affected);
                }
                if (curCmd != 0 && curCmd != 0xC1 && affected >= 0)
                {
                    this.W.Done(this.DoneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, curCmd, affected);
                    this.lastCount = affected;
                }
                else if (!anyResult)
                {
                    this.lastCount = Math.Max(0, affected);
                }
            }
        }

        /// <summary>
        /// A CALL changes the rows of all its statements (MariaDB counts them all); a procedure that sets @lzn_RowCount reports
        /// that many instead, as SET NOCOUNT ON around its other statements makes a SQL Server procedure do.
        /// </summary>
        private async Task<long> ProcedureRowCountAsync(long affected)
        {
            await using var cmd = new MySqlCommand("SELECT @lzn_RowCount; SET @lzn_RowCount = NULL", this.session.Db);
            object v = await cmd.ExecuteScalarAsync(this.ct);
            return v == null || v is DBNull ? affected : Convert.ToInt64(v, CultureInfo.InvariantCulture);
        }

        private static TdsType MapColumn(DbColumn c)
        {
            Type t = c.DataType ?? typeof(string);
            bool computed = string.IsNullOrEmpty(c.BaseTableName);
            if (t == typeof(bool)) return new TdsType { Type = TdsType.BitN, MaxLength = 1 };
            if (t == typeof(sbyte) || t == typeof(byte)) return TdsType.ForInt(1);
            if (t == typeof(short)) return TdsType.ForInt(2);
            if (t == typeof(ushort) || t == typeof(int)) return TdsType.ForInt(4);
            if (t == typeof(uint)) return TdsType.ForInt(8);
            if (t == typeof(long)) return TdsType.ForInt(computed ? 4 : 8);
            if (t == typeof(ulong))
            {
                if (string.Equals(c.DataTypeName, "BIT", StringComparison.OrdinalIgnoreCase) && (c.ColumnSize ?? 1) <= 1) return new TdsType { Type = TdsType.BitN, MaxLength = 1 };
                return TdsType.ForInt(computed ? 4 : 8);
            }
            if (t == typeof(decimal))
            {
                int scale = c.NumericScale ?? 0;
                int precision = c.NumericPrecision ?? 38;
                // SUM / arithmetic over int columns: SQL Server answers int (bigint for bigint columns)
                if (computed && scale == 0 && precision == 32) return TdsType.ForInt(4);
                if (computed && scale == 0 && precision == 41) return TdsType.ForInt(8);
                // AVG of an int column, int / int: SQL Server answers int (MariaDB DECIMAL(14,4))
                if (computed && scale == 4 && precision == 14) return TdsType.ForInt(4);
                // Decimals always report precision 38, whereas SQL Server reports the precision of
                // the column itself.
                return new TdsType { Type = TdsType.DecimalN, Precision = 38, Scale = (byte)Math.Min(38, Math.Max(0, scale)) };
            }
            if (t == typeof(double)) return new TdsType { Type = TdsType.FltN, MaxLength = 8 };
            if (t == typeof(float)) return new TdsType { Type = TdsType.FltN, MaxLength = 4 };
            if (t == typeof(DateTime) || t == typeof(DateOnly) || t == typeof(DateTimeOffset)) return new TdsType { Type = TdsType.DateTimeN, MaxLength = 8 };
            if (t == typeof(Guid)) return new TdsType { Type = TdsType.Guid, MaxLength = 16 };
            if (t == typeof(byte[]))
            {
                int size = c.ColumnSize ?? 0;
                return new TdsType { Type = TdsType.BigVarBinary, MaxLength = size > 0 && size <= 8000 ? 8000 : 0xFFFF };
            }
            if (t == typeof(string))
            {
                int size = c.ColumnSize ?? 0;
                return TdsType.ForNVarChar(size > 0 && size <= 4000 ? 4000 : 0);
            }
            return TdsType.ForNVarChar(0);
        }
    }
}
