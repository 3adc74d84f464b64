// Part of the SQL Server stand-in: turns the T-SQL forms the shop's SqlClient code sends into MariaDB statements.
using System.Text;

namespace Lanvoza.Stubs.SqlServerStandIn
{
    internal enum TokKind { Ws, Word, Quoted, Str, Num, Var, SysVar, Op, LParen, RParen, Comma, Semi, Dot }

    internal sealed class Tok
    {
        public TokKind Kind;
        public string Text;
        public Tok(TokKind kind, string text) { this.Kind = kind; this.Text = text; }
        public bool Is(string word) => (this.Kind == TokKind.Word) && string.Equals(this.Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsAny(params string[] words) => this.Kind == TokKind.Word && words.Any(w => string.Equals(this.Text, w, StringComparison.OrdinalIgnoreCase));
        public override string ToString() => this.Text;
    }

    internal static class Lexer
    {
        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Tok(TokKind.Ws, " "));
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    list.Add(new Tok(TokKind.Ws, " "));
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Tok(TokKind.Ws, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder("'");
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { sb.Append("''"); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i]);
                        i++;
                    }
                    sb.Append('\'');
                    list.Add(new Tok(TokKind.Str, sb.ToString()));
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == ']') { if (i + 1 < n && sql[i + 1] == ']') { sb.Append(']'); i += 2; continue; } i++; break; }
                        sb.Append(sql[i]);
                        i++;
                    }
                    list.Add(new Tok(TokKind.Quoted, "`" + sb.ToString().Replace("`", "``") + "`"));
                }
                else if (c == '"' || c == '`')
                {
                    i++;
                    while (i < n && sql[i] != c) i++;
                    i++;
                    string inner = sql.Substring(start + 1, Math.Max(0, Math.Min(i, n) - start - 2));
                    list.Add(new Tok(TokKind.Quoted, "`" + inner.Replace("`", "``") + "`"));
                }
                else if (c == '@')
                {
                    i++;
                    bool sys = i < n && sql[i] == '@';
                    if (sys) i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#' || sql[i] == '@')) i++;
                    list.Add(new Tok(sys ? TokKind.SysVar : TokKind.Var, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    }
                    else
                    {
                        while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                        if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                        {
                            i += 2;
                            while (i < n && char.IsDigit(sql[i])) i++;
                        }
                    }
                    list.Add(new Tok(TokKind.Num, sql.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c > 127)
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] > 127)) i++;
                    list.Add(new Tok(TokKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    switch (c)
                    {
                        case '(': list.Add(new Tok(TokKind.LParen, "(")); break;
                        case ')': list.Add(new Tok(TokKind.RParen, ")")); break;
                        case ',': list.Add(new Tok(TokKind.Comma, ",")); break;
                        case ';': list.Add(new Tok(TokKind.Semi, ";")); break;
                        case '.': list.Add(new Tok(TokKind.Dot, ".")); break;
                        default:
                            if (i < n)
                            {
                                string two = sql.Substring(start, 2);
                                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == ":=" || two == "!<" || two == "!>" || two == "+=" || two == "-=")
                                {
                                    i++;
                                    list.Add(new Tok(TokKind.Op, two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                                    break;
                                }
                            }
                            list.Add(new Tok(TokKind.Op, c.ToString()));
                            break;
                    }
                }
            }
            return list;
        }

        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                // T-SQL ends a number at its last digit ("Upselling = 1ORDER BY"); MariaDB would read "1ORDER" as one name.
                if (prev != null && prev.Kind == TokKind.Num && t.Kind == TokKind.Word) sb.Append(' ');
                sb.Append(t.Text);
                prev = t;
            }
            return sb.ToString().Trim();
        }
    }

    // ---- the statements of one batch ----
    internal abstract class Stmt { }
    internal sealed class SqlStmt : Stmt { public List<Tok> Toks; public override string ToString() => Lexer.Join(this.Toks); }
    internal sealed class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then; public Stmt Else; }
    internal sealed class WhileStmt : Stmt { public List<Tok> Cond; public Stmt Body; }
    internal sealed class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    internal sealed class TranStmt : Stmt { public string What; }   // begin / commit / rollback
    internal sealed class ReturnStmt : Stmt { public List<Tok> Value; }
    internal sealed class DeclareStmt : Stmt { public List<(string Name, List<Tok> Init)> Vars = new List<(string, List<Tok>)>(); }
    internal sealed class NoopStmt : Stmt { }

    /// <summary>Splits a T-SQL batch into statements (with or without semicolons) and IF / BEGIN..END / WHILE structure.</summary>
    internal sealed class BatchParser
    {
        private static readonly HashSet<string> StartWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "WHILE", "RETURN", "EXEC", "EXECUTE",
            "PRINT", "CREATE", "DROP", "ALTER", "TRUNCATE", "COMMIT", "ROLLBACK", "MERGE", "GRANT", "USE", "CALL", "REPLACE", "RAISERROR",
        };

        private readonly List<Tok> t;   // significant tokens, whitespace kept as flags
        private int p;

        public BatchParser(List<Tok> tokens)
        {
            // keep whitespace tokens but let the parser look only at significant ones
            this.t = tokens;
        }

        public static List<Stmt> Parse(string sql)
        {
            var parser = new BatchParser(Lexer.Tokenize(sql));
            var list = new List<Stmt>();
            while (true)
            {
                parser.SkipWsAndSemis();
                if (parser.Eof) break;
                list.Add(parser.ParseStatement());
            }
            return list;
        }

        private bool Eof { get { this.SkipWs(); return this.p >= this.t.Count; } }
        private void SkipWs() { while (this.p < this.t.Count && this.t[this.p].Kind == TokKind.Ws) this.p++; }
        private void SkipWsAndSemis() { while (this.p < this.t.Count && (this.t[this.p].Kind == TokKind.Ws || this.t[this.p].Kind == TokKind.Semi)) this.p++; }
        private Tok Peek(int ahead = 0)
        {
            int i = this.p, seen = 0;
            while (i < this.t.Count)
            {
                if (this.t[i].Kind != TokKind.Ws) { if (seen == ahead) return this.t[i]; seen++; }
                i++;
            }
            return null;
        }
        private Tok Next() { this.SkipWs(); return this.p < this.t.Count ? this.t[this.p++] : null; }

        private Stmt ParseStatement()
        {
            Tok first = this.Peek();
            if (first.Is("IF"))
            {
                this.Next();
                var cond = this.ReadUntilStatementStart();
                var s = new IfStmt { Cond = cond };
                this.SkipWsAndSemis();
                s.Then = this.Eof ? new NoopStmt() : this.ParseStatement();
                this.SkipWsAndSemis();
                if (this.Peek() != null && this.Peek().Is("ELSE"))
                {
                    this.Next();
                    this.SkipWsAndSemis();
                    s.Else = this.ParseStatement();
                }
                return s;
            }
            if (first.Is("WHILE"))
            {
                this.Next();
                var cond = this.ReadUntilStatementStart();
                this.SkipWsAndSemis();
                return new WhileStmt { Cond = cond, Body = this.ParseStatement() };
            }
            if (first.Is("BEGIN"))
            {
                Tok second = this.Peek(1);
                if (second != null && second.IsAny("TRAN", "TRANSACTION", "DISTRIBUTED"))
                {
                    this.ReadSimple();
                    return new TranStmt { What = "begin" };
                }
                if (second != null && second.IsAny("TRY", "CATCH")) { this.Next(); this.Next(); }
                else this.Next();
                var block = new BlockStmt();
                while (true)
                {
                    this.SkipWsAndSemis();
                    if (this.Eof) break;
                    if (this.Peek().Is("END"))
                    {
                        this.Next();
                        if (this.Peek() != null && this.Peek().IsAny("TRY", "CATCH")) this.Next();
                        break;
                    }
                    block.Body.Add(this.ParseStatement());
                }
                return block;
            }
            if (first.IsAny("COMMIT", "ROLLBACK"))
            {
                var toks = this.ReadSimple();
                return new TranStmt { What = first.Is("COMMIT") ? "commit" : "rollback" };
            }
            if (first.Is("RETURN"))
            {
                this.Next();
                Tok value = this.Peek();
                bool hasValue = value != null && value.Kind != TokKind.Semi && !(value.Kind == TokKind.Word && StartWords.Contains(value.Text));
                return new ReturnStmt { Value = hasValue ? this.ReadSimple() : new List<Tok>() };
            }
            if (first.Is("DECLARE"))
            {
                this.Next();
                return this.ParseDeclare(this.ReadSimple());
            }
            var simple = this.ReadSimple();
            if (simple.Count == 0) { this.Next(); return new NoopStmt(); }
            return new SqlStmt { Toks = simple };
        }

        private DeclareStmt ParseDeclare(List<Tok> toks)
        {
            var d = new DeclareStmt();
            foreach (var part in SplitTopLevel(toks, TokKind.Comma))
            {
                var sig = part.Where(x => x.Kind != TokKind.Ws).ToList();
                if (sig.Count == 0 || sig[0].Kind != TokKind.Var) continue;
                int eq = part.FindIndex(x => x.Kind == TokKind.Op && x.Text == "=");
                d.Vars.Add((sig[0].Text, eq >= 0 ? part.Skip(eq + 1).ToList() : null));
            }
            return d;
        }

        /// <summary>The tokens of an IF / WHILE condition: up to the first statement word at paren depth 0.</summary>
        private List<Tok> ReadUntilStatementStart()
        {
            var list = new List<Tok>();
            int depth = 0, caseDepth = 0;
            while (this.p < this.t.Count)
            {
                Tok tok = this.t[this.p];
                if (tok.Kind == TokKind.LParen) depth++;
                else if (tok.Kind == TokKind.RParen) depth--;
                else if (tok.Is("CASE")) caseDepth++;
                else if (tok.Is("END") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0 && tok.Kind == TokKind.Word && StartWords.Contains(tok.Text) && list.Any(x => x.Kind != TokKind.Ws)) break;
                list.Add(tok);
                this.p++;
            }
            return list;
        }

        /// <summary>One plain statement: up to ';' or the word that starts the next statement.</summary>
        private List<Tok> ReadSimple()
        {
            var list = new List<Tok>();
            int depth = 0, caseDepth = 0;
            string firstWord = null;
            bool sawValuesOrSelect = false, sawSet = false;
            Tok prev = null;
            while (this.p < this.t.Count)
            {
                Tok tok = this.t[this.p];
                if (tok.Kind == TokKind.Ws) { list.Add(tok); this.p++; continue; }
                if (tok.Kind == TokKind.Semi && depth == 0) { this.p++; break; }
                if (tok.Kind == TokKind.LParen) depth++;
                else if (tok.Kind == TokKind.RParen) depth--;
                else if (tok.Is("CASE")) caseDepth++;
                else if (tok.Is("END") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0 && tok.Kind == TokKind.Word && firstWord != null && StartWords.Contains(tok.Text)
                    && !this.Continues(firstWord, tok, prev, sawValuesOrSelect, sawSet))
                {
                    break;
                }
                if (firstWord == null) firstWord = tok.Kind == TokKind.Word ? tok.Text.ToUpperInvariant() : "?";
                else if (depth == 0 && (tok.Is("VALUES") || tok.Is("SELECT") || tok.Is("DEFAULT") || tok.Is("EXEC") || tok.Is("EXECUTE"))) sawValuesOrSelect = true;
                else if (depth == 0 && tok.Is("SET")) sawSet = true;
                list.Add(tok);
                prev = tok;
                this.p++;
            }
            while (list.Count > 0 && list[list.Count - 1].Kind == TokKind.Ws) list.RemoveAt(list.Count - 1);
            return list;
        }

        private bool Continues(string first, Tok tok, Tok prev, bool sawValuesOrSelect, bool sawSet)
        {
            if (first == "CREATE" || first == "ALTER" || first == "GRANT") return true;
            if (first == "WITH" && !sawValuesOrSelect) return true;   // WITH cte AS (...) SELECT ...
            if (prev != null && prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT", "ON", "TABLE", "PROCEDURE", "VIEW", "FUNCTION", "DATABASE", "TRIGGER", "INDEX", "OR")) return true;
            string w = tok.Text.ToUpperInvariant();
            if (w == "SELECT" && (first == "INSERT" || first == "REPLACE") && !sawValuesOrSelect) return true;
            if ((w == "EXEC" || w == "EXECUTE") && first == "INSERT" && !sawValuesOrSelect) return true;
            if (w == "SET" && first == "UPDATE" && !sawSet) return true;
            if (w == "SET" && first == "SET") return false;
            if (w == "INSERT" && first == "REPLACE") return true;
            if (w == "REPLACE" && prev != null && prev.Kind != TokKind.Word) return true;   // REPLACE( ... ) function
            if (w == "REPLACE") return this.Peek(1) != null && this.Peek(1).Kind == TokKind.LParen;
            return false;
        }

        public static List<List<Tok>> SplitTopLevel(List<Tok> toks, TokKind sep)
        {
            var parts = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var x in toks)
            {
                if (x.Kind == TokKind.LParen) depth++;
                else if (x.Kind == TokKind.RParen) depth--;
                if (x.Kind == sep && depth == 0) { parts.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(x);
            }
            parts.Add(cur);
            return parts;
        }
    }

    /// <summary>Translates a whole T-SQL text into MariaDB text, statement by statement, variables left as they are
    /// (for SQL text that a procedure receives as a value and runs itself).</summary>
    internal static class SqlTranslator
    {
        public static string Translate(string sql)
        {
            var rewriter = new Rewriter(name => null, name => name);
            var parts = new List<string>();
            foreach (var s in BatchParser.Parse(sql))
            {
                if (s is not SqlStmt q) return sql;   // IF / DECLARE / ... : no such text is handed over; leave it as it is
                parts.Add(rewriter.Statement(q.Toks, out _));
            }
            return string.Join("; ", parts);
        }
    }

    /// <summary>Rewrites the tokens of one statement or expression into MariaDB text.</summary>
    internal sealed class Rewriter
    {
        private readonly Func<string, string> variable;   // @name -> text (parameter literal) or null to keep
        private readonly Func<string, string> sysVar;     // @@name -> text

        public Rewriter(Func<string, string> variable, Func<string, string> sysVar)
        {
            this.variable = variable;
            this.sysVar = sysVar;
        }

        private static readonly HashSet<string> Breakers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "THEN", "ELSE", "WHEN", "END", "CASE", "LIKE", "IN", "IS", "BETWEEN",
            "ON", "SET", "VALUES", "ORDER", "GROUP", "BY", "HAVING", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "UNION", "DISTINCT",
            "INTO", "UPDATE", "INSERT", "DELETE", "WITH", "LIMIT", "ASC", "DESC", "EXISTS", "TOP", "ESCAPE", "CROSS", "FULL",
        };

        public static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LTRIM", "RTRIM", "STR", "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "UPPER", "LOWER", "CONCAT", "CHAR", "NCHAR", "REPLICATE", "SPACE",
        };

        /// <summary>Rewrites a whole statement; isAssignment tells a SELECT that only sets variables (no result set).</summary>
        public string Statement(List<Tok> toks, out bool isAssignment)
        {
            isAssignment = false;
            var list = toks.ToList();
            var first = list.FirstOrDefault(x => x.Kind != TokKind.Ws);
            if (first != null && first.Is("SELECT"))
            {
                // SELECT @x = expr, @y = expr FROM ...  ->  SELECT @x := expr, @y := expr FROM ...
                int depth = 0;
                Tok prevSig = null;
                for (int i = 0; i < list.Count; i++)
                {
                    var x = list[i];
                    if (x.Kind == TokKind.Ws) continue;
                    if (x.Kind == TokKind.LParen) depth++;
                    else if (x.Kind == TokKind.RParen) depth--;
                    if (depth == 0 && x.Is("FROM")) break;
                    if (depth == 0 && x.Kind == TokKind.Var && prevSig != null && (prevSig.Is("SELECT") || prevSig.Kind == TokKind.Comma))
                    {
                        int j = i + 1;
                        while (j < list.Count && list[j].Kind == TokKind.Ws) j++;
                        if (j < list.Count && list[j].Kind == TokKind.Op && list[j].Text == "=")
                        {
                            list[i] = new Tok(TokKind.Word, x.Text);   // keep the variable itself, do not substitute
                            list[j] = new Tok(TokKind.Op, ":=");
                            isAssignment = true;
                        }
                    }
                    prevSig = x;
                }
            }
            return this.Expression(list);
        }

        public string Expression(List<Tok> toks)
        {
            var list = this.Rewrite(toks);
            return Lexer.Join(list);
        }

        private List<Tok> Rewrite(List<Tok> input)
        {
            var toks = input.ToList();
            RemoveHints(toks);
            var outp = new List<Tok>();
            for (int i = 0; i < toks.Count; i++)
            {
                Tok x = toks[i];
                int next = NextSig(toks, i + 1);
                if (x.Kind == TokKind.Var)
                {
                    string v = this.variable(x.Text);
                    outp.Add(v != null ? new Tok(v.StartsWith("'", StringComparison.Ordinal) ? TokKind.Str : TokKind.Num, v) : x);
                    continue;
                }
                if (x.Kind == TokKind.SysVar)
                {
                    outp.Add(new Tok(TokKind.Word, this.sysVar(x.Text)));
                    continue;
                }
                if (x.Kind == TokKind.Op && x.Text == "~")
                {
                    outp.Add(new Tok(TokKind.Word, "NOT "));   // ~ flips a bit column; MariaDB's ~ is a 64-bit complement
                    continue;
                }
                if ((x.Is("dbo") || x.Text == "`dbo`") && next >= 0 && toks[next].Kind == TokKind.Dot)
                {
                    i = next;   // drop the schema prefix
                    continue;
                }
                if ((x.Kind == TokKind.Word) && next >= 0 && toks[next].Kind == TokKind.LParen)
                {
                    int close = MatchParen(toks, next);
                    var args = BatchParser.SplitTopLevel(toks.GetRange(next + 1, close - next - 1), TokKind.Comma);
                    string call = this.Call(x.Text, args);
                    if (call != null)
                    {
                        outp.Add(new Tok(TokKind.Word, call));
                        i = close;
                        continue;
                    }
                }
                if (x.Kind == TokKind.LParen)
                {
                    int close = MatchParen(toks, i);
                    var inner = this.Rewrite(toks.GetRange(i + 1, close - i - 1));
                    outp.Add(x);
                    outp.AddRange(inner);
                    outp.Add(toks[close]);
                    i = close;
                    continue;
                }
                outp.Add(x);
            }
            ApplyTop(outp);
            ApplyUnionOrder(outp);
            ApplyConcat(outp);
            return outp;
        }

        private string Call(string name, List<List<Tok>> args)
        {
            string A(int k) => k < args.Count ? this.Expression(args[k]) : "";
            string up = name.ToUpperInvariant();
            switch (up)
            {
                case "ISNULL": return args.Count == 2 ? "IFNULL(" + A(0) + ", " + A(1) + ")" : null;
                case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": return args.Count <= 1 && A(0) == "" ? "NOW(3)" : null;
                case "GETUTCDATE": case "SYSUTCDATETIME": return "UTC_TIMESTAMP(3)";
                case "LEN": return "CHAR_LENGTH(RTRIM(" + A(0) + "))";
                // For nvarchar values SQL Server's DATALENGTH counts two bytes per character,
                // while LENGTH counts the bytes of the value in its MariaDB character set, so the
                // two can differ for the same text.
                case "DATALENGTH": return "LENGTH(" + A(0) + ")";
                case "CHARINDEX": return "LOCATE(" + string.Join(", ", args.Select((_, k) => A(k))) + ")";
                case "NEWID": return "UUID()";
                case "SCOPE_IDENTITY": return "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))";
                // The table-name argument is ignored here: the result is the last id this
                // connection inserted. SQL Server's IDENT_CURRENT gives the last identity value of
                // the named table, from any session.
                case "IDENT_CURRENT": return "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))";
                case "CEILING": return "CEIL(" + A(0) + ")";
                // SQL Server's STR right-justifies the number in a field of the given length (ten
                // characters by default), padding with spaces. Here the length argument is ignored
                // and the rounded number comes back as text with no padding.
                case "STR": return args.Count >= 3 ? "CAST(ROUND(" + A(0) + ", " + A(2) + ") AS CHAR)" : "CAST(ROUND(" + A(0) + ", 0) AS CHAR)";
                case "DATEADD":
                    return "TIMESTAMPADD(" + DatePart(Lexer.Join(args[0])) + ", " + A(1) + ", " + A(2) + ")";
                case "DATEDIFF":
                    {
                        string part = DatePart(Lexer.Join(args[0]));
                        if (part == "DAY") return "DATEDIFF(" + A(2) + ", " + A(1) + ")";
                        if (part == "MONTH") return "(PERIOD_DIFF(EXTRACT(YEAR_MONTH FROM " + A(2) + "), EXTRACT(YEAR_MONTH FROM " + A(1) + ")))";
                        if (part == "YEAR") return "(YEAR(" + A(2) + ") - YEAR(" + A(1) + "))";
                        // Units other than DAY, MONTH and YEAR go to TIMESTAMPDIFF, which counts
                        // whole elapsed units. SQL Server's DATEDIFF counts the unit boundaries
                        // crossed instead: from 10:59 to 11:01, HOUR gives 0 here and 1 in SQL
                        // Server.
                        return "TIMESTAMPDIFF(" + part + ", " + A(1) + ", " + A(2) + ")";
                    }
                case "DATEPART": return "EXTRACT(" + DatePart(Lexer.Join(args[0])) + " FROM " + A(1) + ")";
                // SQL Server's DATENAME gives names for the month and weekday parts, such as
                // 'January'. Here every part comes back as its number in text, such as '1'.
                case "DATENAME": return "CAST(EXTRACT(" + DatePart(Lexer.Join(args[0])) + " FROM " + A(1) + ") AS CHAR)";
                case "CONVERT":
                    {
                        string type = Lexer.Join(args[0]);
                        string expr = A(1);
                        if (args.Count >= 3 && IsCharType(type))
                        {
                            // SQL Server's style 126 puts a T between date and time, and styles
                            // 121 and 126 give three fractional digits. Here both use a
                            // space-separated format whose %f gives six digits unless the char
                            // length cuts it. Any style not listed falls back to a plain CAST,
                            // which drops the style's layout.
                            string fmt = Lexer.Join(args[2]) switch
                            {
                                "120" or "20" => "%Y-%m-%d %H:%i:%s",
                                "121" or "21" or "126" => "%Y-%m-%d %H:%i:%s.%f",
                                "23" => "%Y-%m-%d",
                                "111" => "%Y/%m/%d",
                                "112" => "%Y%m%d",
                                "102" => "%Y.%m.%d",
                                "101" => "%m/%d/%Y",
                                "108" or "8" or "24" => "%H:%i:%s",
                                _ => null,
                            };
                            if (fmt != null)
                            {
                                int len = CharLength(type);
                                string f = "DATE_FORMAT(" + expr + ", '" + fmt + "')";
                                return len > 0 ? "LEFT(" + f + ", " + len + ")" : f;
                            }
                        }
                        return "CAST(" + expr + " AS " + MapType(type) + ")";
                    }
                case "CAST":
                    {
                        if (args.Count != 1) return null;
                        var inner = args[0];
                        int asIdx = -1, depth = 0;
                        for (int k = 0; k < inner.Count; k++)
                        {
                            if (inner[k].Kind == TokKind.LParen) depth++;
                            else if (inner[k].Kind == TokKind.RParen) depth--;
                            else if (depth == 0 && inner[k].Is("AS")) asIdx = k;
                        }
                        if (asIdx < 0) return null;
                        return "CAST(" + this.Expression(inner.GetRange(0, asIdx)) + " AS " + MapType(Lexer.Join(inner.Skip(asIdx + 1))) + ")";
                    }
            }
            return null;
        }

        private static bool IsCharType(string type) => type.Contains("char", StringComparison.OrdinalIgnoreCase) || type.Contains("text", StringComparison.OrdinalIgnoreCase);

        private static int CharLength(string type)
        {
            int a = type.IndexOf('('), b = type.IndexOf(')');
            return a > 0 && b > a && int.TryParse(type.Substring(a + 1, b - a - 1).Trim(), out int n) ? n : 0;
        }

        private static string MapType(string type)
        {
            string t = type.Trim().Trim('`').ToLowerInvariant();
            string baseName = t.Split('(')[0].Trim().Trim('`');
            switch (baseName)
            {
                case "int": case "bigint": case "smallint": case "tinyint": return "SIGNED";
                // CAST(5 AS bit) gives 1 in SQL Server, while CAST(5 AS UNSIGNED) keeps 5, so only
                // 0 and 1 come through the same.
                case "bit": return "UNSIGNED";
                case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "sysname":
                    {
                        int n = CharLength(t);
                        return n > 0 ? "CHAR(" + n + ")" : "CHAR";
                    }
                case "money": case "smallmoney": return "DECIMAL(19,4)";
                case "decimal": case "numeric": return t.Contains('(') ? "DECIMAL" + t.Substring(t.IndexOf('(')) : "DECIMAL(18,0)";
                case "float": case "real": return "DOUBLE";
                // SQL Server's datetime2 keeps up to seven fractional digits; here it is cut to
                // three.
                case "datetime": case "smalldatetime": case "datetime2": return "DATETIME(3)";
                case "date": return "DATE";
                case "time": return "TIME";
                case "uniqueidentifier": return "CHAR(36)";
                case "varbinary": case "binary": case "image": return "BINARY";
            }
            return type;
        }

        private static string DatePart(string part)
        {
            switch (part.Trim().Trim('`', '\'').ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "YEAR";
                case "qq": case "q": case "quarter": return "QUARTER";
                case "mm": case "m": case "month": return "MONTH";
                // In DATEPART, dayofyear (dy, y) here gives the day of the month, not SQL Server's
                // day of the year from 1 to 366. In DATEADD both add days, as SQL Server also
                // does.
                case "dy": case "y": case "dd": case "d": case "day": case "dayofyear": return "DAY";
                case "wk": case "ww": case "week": return "WEEK";
                // In DATEPART, SQL Server's weekday part gives the day of the week from 1 to 7;
                // mapping it to DAY gives the day of the month instead. In DATEADD it adds days,
                // which matches SQL Server.
                case "dw": case "weekday": return "DAY";
                case "hh": case "hour": return "HOUR";
                case "mi": case "n": case "minute": return "MINUTE";
                case "ss": case "s": case "second": return "SECOND";
                // SQL Server counts ms in milliseconds. Mapping it to MICROSECOND makes
                // DATEADD(ms, 5, d) add 5 microseconds and DATEPART(ms, d) return microseconds
                // from 0 to 999999.
                case "ms": case "millisecond": return "MICROSECOND";
            }
            return part.ToUpperInvariant();
        }

        private static int NextSig(List<Tok> toks, int from)
        {
            for (int i = from; i < toks.Count; i++) if (toks[i].Kind != TokKind.Ws) return i;
            return -1;
        }

        private static int MatchParen(List<Tok> toks, int open)
        {
            int depth = 0;
            for (int i = open; i < toks.Count; i++)
            {
                if (toks[i].Kind == TokKind.LParen) depth++;
                else if (toks[i].Kind == TokKind.RParen && --depth == 0) return i;
            }
            return toks.Count - 1;
        }

        /// <summary>Drops table hints: WITH (NOLOCK) and (NOLOCK) after a table name.</summary>
        private static void RemoveHints(List<Tok> toks)
        {
            // Locking hints such as UPDLOCK, HOLDLOCK or TABLOCKX are dropped along with the
            // others. The locks SQL Server would take for them are therefore not requested here.
            string[] hints = { "NOLOCK", "READPAST", "UPDLOCK", "ROWLOCK", "HOLDLOCK", "READUNCOMMITTED", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK", "READCOMMITTED", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD" };
            for (int i = 0; i < toks.Count; i++)
            {
                if (toks[i].Kind != TokKind.LParen) continue;
                int j = NextSig(toks, i + 1);
                if (j < 0 || !toks[j].IsAny(hints)) continue;
                int close = MatchParen(toks, i);
                int start = i;
                int k = i - 1;
                while (k >= 0 && toks[k].Kind == TokKind.Ws) k--;
                if (k >= 0 && toks[k].Is("WITH")) start = k;
                toks.RemoveRange(start, close - start + 1);
                toks.Insert(start, new Tok(TokKind.Ws, " "));
                i = start;
            }
        }

        /// <summary>SELECT [DISTINCT] TOP n / TOP (n) ... -> SELECT ... LIMIT n at the end of the same parenthesis level.</summary>
        private static void ApplyTop(List<Tok> toks)
        {
            for (int i = 0; i < toks.Count; i++)
            {
                if (!toks[i].Is("TOP")) continue;
                int prev = i - 1;
                while (prev >= 0 && toks[prev].Kind == TokKind.Ws) prev--;
                if (prev < 0 || !toks[prev].IsAny("SELECT", "DISTINCT", "ALL", "DELETE", "UPDATE")) continue;
                int a = NextSig(toks, i + 1);
                if (a < 0) continue;
                int end;
                string count;
                if (toks[a].Kind == TokKind.LParen)
                {
                    end = MatchParen(toks, a);
                    count = Lexer.Join(toks.GetRange(a + 1, end - a - 1));
                }
                else
                {
                    end = a;
                    count = toks[a].Text;
                }
                bool percent = false;
                int after = NextSig(toks, end + 1);
                // With PERCENT, TOP is removed and no LIMIT is added, so every row comes back
                // where SQL Server returns that share of the rows. WITH TIES is removed too, so
                // rows tied with the last one are cut off by the plain LIMIT.
                if (after >= 0 && toks[after].Is("PERCENT")) { percent = true; end = after; after = NextSig(toks, end + 1); }
                if (after >= 0 && toks[after].Is("WITH") && NextSig(toks, after + 1) >= 0 && toks[NextSig(toks, after + 1)].Is("TIES")) end = NextSig(toks, after + 1);
                toks.RemoveRange(i, end - i + 1);
                toks.Insert(i, new Tok(TokKind.Ws, " "));
                if (percent) continue;
                // the end of this SELECT: the end of the list (this method runs on one parenthesis level),
                // or a UNION after it: then TOP limits this SELECT alone, as (SELECT ... LIMIT n) UNION ...
                int depth = 0, pos = toks.Count;
                bool union = false;
                for (int k = i; k < toks.Count; k++)
                {
                    if (toks[k].Kind == TokKind.LParen) depth++;
                    else if (toks[k].Kind == TokKind.RParen) { if (depth == 0) { pos = k; break; } depth--; }
                    else if (depth == 0 && toks[k].IsAny("UNION", "EXCEPT", "INTERSECT")) { pos = k; union = true; break; }
                }
                toks.Insert(pos, new Tok(TokKind.Word, " LIMIT " + count + (union ? ") " : " ")));
                if (union)
                {
                    int select = prev;
                    while (select > 0 && !toks[select].Is("SELECT")) select--;
                    toks.Insert(select, new Tok(TokKind.LParen, "("));
                    i++;
                }
            }
        }

        /// <summary>... UNION SELECT ... ORDER BY p.Col -> ORDER BY Col: MariaDB takes no table name in the ORDER BY of a UNION.</summary>
        private static void ApplyUnionOrder(List<Tok> toks)
        {
            int depth = 0, union = -1, order = -1;
            for (int k = 0; k < toks.Count; k++)
            {
                if (toks[k].Kind == TokKind.LParen) depth++;
                else if (toks[k].Kind == TokKind.RParen) depth--;
                else if (depth == 0 && toks[k].Is("UNION")) { union = k; order = -1; }
                else if (depth == 0 && union >= 0 && toks[k].Is("ORDER")) order = k;
            }
            if (order < 0) return;
            depth = 0;
            for (int k = order; k < toks.Count; k++)
            {
                if (toks[k].Kind == TokKind.LParen) depth++;
                else if (toks[k].Kind == TokKind.RParen) depth--;
                int dot = NextSig(toks, k + 1);
                if (depth == 0 && (toks[k].Kind == TokKind.Word || toks[k].Kind == TokKind.Quoted) && dot >= 0 && toks[dot].Kind == TokKind.Dot)
                {
                    toks.RemoveRange(k, dot - k + 1);
                    k--;
                }
            }
        }

        /// <summary>'a' + x + 'b' -> 'a' || x || 'b' (PIPES_AS_CONCAT) in a chain that holds a string literal.</summary>
        private static void ApplyConcat(List<Tok> toks)
        {
            int chainStart = 0;
            for (int i = 0; i <= toks.Count; i++)
            {
                bool boundary = i == toks.Count;
                if (!boundary)
                {
                    var x = toks[i];
                    boundary = x.Kind == TokKind.Comma || x.Kind == TokKind.Semi
                        || (x.Kind == TokKind.Op && x.Text != "+" && x.Text != "-" && x.Text != "*" && x.Text != "/" && x.Text != "%" && x.Text != "||")
                        || (x.Kind == TokKind.Word && Breakers.Contains(x.Text));
                }
                if (!boundary) continue;
                bool hasPlus = false, hasString = false;
                for (int k = chainStart; k < i; k++)
                {
                    var y = toks[k];
                    if (y.Kind == TokKind.Op && y.Text == "+") hasPlus = true;
                    if (y.Kind == TokKind.Str && !y.Text.StartsWith("TIMESTAMP", StringComparison.Ordinal)) hasString = true;
                    if (y.Kind == TokKind.Word && (y.Text.StartsWith("'", StringComparison.Ordinal)
                        || y.Text.StartsWith("DATE_FORMAT(", StringComparison.Ordinal) || y.Text.StartsWith("LEFT(DATE_FORMAT(", StringComparison.Ordinal)
                        || (y.Text.StartsWith("CAST(", StringComparison.Ordinal) && y.Text.EndsWith("AS CHAR)", StringComparison.Ordinal))
                        || y.Text.Contains(" AS CHAR(", StringComparison.Ordinal) || y.Text.StartsWith("UUID(", StringComparison.Ordinal))) hasString = true;
                    if (y.Kind == TokKind.Word && StringFunctions.Contains(y.Text)) hasString = true;
                }
                if (hasPlus && hasString)
                {
                    for (int k = chainStart; k < i; k++)
                        if (toks[k].Kind == TokKind.Op && toks[k].Text == "+") toks[k] = new Tok(TokKind.Op, "||");
                }
                chainStart = i + 1;
            }
        }
    }
}
