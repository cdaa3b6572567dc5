// Stand-in for Microsoft SQL Server: one client session. Runs T-SQL batches, stored procedures and
// sp_executesql statement by statement on PostgreSQL, keeping T-SQL variables on this side.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlServer;

class SqlError : Exception
{
    public int Number;
    /// <summary>
    /// Errors raised here carry severity 16 unless RAISERROR sets a lower one, so a syntax error is
    /// class 16 here, while SQL Server gives each error its own severity (15 for a syntax error).
    /// </summary>
    public byte Class = 16;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

abstract class Ev { }
class RowsEv : Ev { public List<Col> Cols = new(); public List<object[]> Rows = new(); }
class DoneEv : Ev { public long? Count; }
class TxEv : Ev { public byte Kind; }
class InfoEv : Ev { public string Message; }

class Col
{
    public string Name;
    public Type Type;
    public int Precision, Scale = -1;
    public bool BigInt;
}

class Var
{
    public string Kind;
    public int Len, Prec, Scale;
    public object Value;
}

class Frame
{
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<string> Temps = new();
    public readonly Dictionary<string, (SelectStatement sel, List<object[]> rows, int pos)> Cursors = new(StringComparer.OrdinalIgnoreCase);
}

class ReturnSignal : Exception { public object Value; }
class BreakSignal : Exception { }
class ContinueSignal : Exception { }

class Session : IDisposable
{
    // lower-case name -> name as CREATE TABLE/VIEW wrote it
    static readonly ConcurrentDictionary<string, string> Names = new();
    static readonly ConcurrentDictionary<string, bool> BigIntCols = new();
    static readonly ConcurrentDictionary<string, string> IdentityCols = new();
    static readonly ConcurrentDictionary<string, TSqlStatement> ParsedModules = new();
    static bool setupDone;
    static readonly object setupLock = new();

    readonly string connString;
    NpgsqlConnection conn;
    public bool NoCount;
    int tranCount;
    long rowCount;
    object identity;
    int fetchStatus = -1;
    string lastError;
    bool usedTemps;

    // The PostgreSQL connection, opened when needed and given back to the pool between requests
    // unless a transaction or temp tables keep it.
    NpgsqlConnection pg
    {
        get
        {
            if (conn == null) { conn = new NpgsqlConnection(connString); conn.Open(); }
            return conn;
        }
    }

    public void Release()
    {
        if (conn != null && tranCount == 0 && !usedTemps) { conn.Dispose(); conn = null; }
    }

    public Session(string connString)
    {
        this.connString = connString;
        lock (setupLock)
        {
            if (!setupDone)
            {
                using (var cmd = new NpgsqlCommand(PgSetup.Sql, pg)) cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand("SELECT lname, name, kind FROM tsql_names", pg))
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        Names[r.GetString(0)] = r.GetString(1);
                        if (!r.IsDBNull(2) && r.GetString(2) == "bigint") BigIntCols[r.GetString(0)] = true;
                    }
                setupDone = true;
            }
        }
    }

    public void Dispose() => conn?.Dispose();

    public void Reset()
    {
        if (tranCount > 0) { Pg("ROLLBACK"); tranCount = 0; }
        if (usedTemps) { Pg("DISCARD TEMP"); usedTemps = false; }
        NoCount = false;
    }

    // ---------- entry points ----------

    public void RunBatch(string sql, List<Ev> evs)
    {
        var frame = new Frame();
        try { RunText(sql, frame, evs); }
        finally { DropTemps(frame, true); }
    }

    static TSqlScript Parse(string sql)
    {
        var parser = new TSql160Parser(true);
        var script = (TSqlScript)parser.Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0)
            throw new SqlError(102, "Incorrect syntax: " + errors[0].Message + " (line " + errors[0].Line + ")");
        return script;
    }

    void RunText(string sql, Frame frame, List<Ev> evs)
    {
        var script = Parse(sql);
        try
        {
            foreach (var b in script.Batches)
                foreach (var s in b.Statements) Exec(s, frame, evs);
        }
        catch (ReturnSignal) { }
    }

    public int RunRpc(string name, List<RpcParam> ps, List<Ev> evs)
    {
        string n = ProcName(name);
        if (n == "sp_reset_connection") { Reset(); return 0; }
        if (n == "sp_executesql")
        {
            var frame = new Frame();
            try
            {
                string decl = ps.Count > 1 ? ps[1].Value as string : null;
                DeclareParams(frame, decl);
                foreach (var p in ps.Skip(2)) if (frame.Vars.TryGetValue(p.Name, out var v)) Assign(v, p.Value);
                RunText((string)ps[0].Value, frame, evs);
                foreach (var p in ps.Skip(2)) if (p.Output && frame.Vars.TryGetValue(p.Name, out var v)) p.Value = v.Value;
            }
            finally { DropTemps(frame); }
            return 0;
        }
        var args = ps.Select(p => (p.Name, p.Value, p.Output)).ToList();
        var (ret, outputs) = CallProc(n, args, evs);
        foreach (var p in ps) if (p.Output && outputs.TryGetValue(p.Name, out var val)) p.Value = val;
        return ret;
    }

    // "@p0 int,@p1 nvarchar(4000) output" -> variables in the frame
    static void DeclareParams(Frame frame, string decl)
    {
        if (string.IsNullOrWhiteSpace(decl)) return;
        var script = Parse("DECLARE " + System.Text.RegularExpressions.Regex.Replace(decl, @"\s+(output|out)\b", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        foreach (var d in ((DeclareVariableStatement)script.Batches[0].Statements[0]).Declarations)
            frame.Vars[d.VariableName.Value] = NewVar(d.DataType);
    }

    static Var NewVar(DataTypeReference dt)
    {
        var (kind, len, p, s) = Translator.TypeOf(dt);
        return new Var { Kind = kind, Len = len, Prec = p, Scale = s };
    }

    static string ProcName(string name)
    {
        var parts = name.Split('.');
        return parts[^1].Trim('[', ']', '"').ToLowerInvariant();
    }

    public void Begin() { if (tranCount == 0) Pg("BEGIN"); tranCount++; }
    public void Commit() { if (tranCount > 0 && --tranCount == 0) Pg("COMMIT"); }
    public void Rollback() { if (tranCount > 0) Pg("ROLLBACK"); tranCount = 0; }

    // ---------- PostgreSQL access ----------

    int Pg(string sql)
    {
        try
        {
            using var cmd = new NpgsqlCommand(sql, pg);
            return cmd.ExecuteNonQuery();
        }
        catch (PostgresException e) { throw PgError(e, sql); }
    }

    static SqlError PgError(PostgresException e, string sql)
    {
        // PostgreSQL SQLSTATE codes are mapped to the nearest SQL Server error numbers, and any
        // code not listed becomes 50000. The message is PostgreSQL's text with the failing SQL
        // appended, not SQL Server's wording.
        int number = e.SqlState switch
        {
            "23505" => 2627, "23503" => 547, "23502" => 515, "22001" => 8152, "42P01" => 208, "42703" => 207,
            "22012" => 8134, "22P02" => 245, "22007" => 241, "22008" => 242, "42883" => 402, _ => 50000
        };
        if (Program.Verbose) Console.Error.WriteLine("PG error: " + e.MessageText + "\n  SQL: " + sql);
        return new SqlError(number, e.MessageText + (e.Detail != null ? " (" + e.Detail + ")" : "") + " [SQL: " + (sql.Length > 600 ? sql.Substring(0, 600) + "..." : sql) + "]");
    }

    RowsEv Query(string sql, TSqlFragment source, IList<SelectElement> elements)
    {
        var hints = new Dictionary<string, string>();
        if (elements != null)
            foreach (var el in elements)
                if (el is SelectScalarExpression sc)
                {
                    if (sc.ColumnName != null) hints.TryAdd(sc.ColumnName.Value.ToLowerInvariant(), sc.ColumnName.Value);
                    else if (sc.Expression is ColumnReferenceExpression c && c.MultiPartIdentifier != null)
                    {
                        var v = c.MultiPartIdentifier.Identifiers.Last().Value;
                        hints.TryAdd(v.ToLowerInvariant(), v);
                    }
                }
        if (source?.ScriptTokenStream != null)
            for (int i = source.FirstTokenIndex; i <= source.LastTokenIndex; i++)
            {
                var t = source.ScriptTokenStream[i];
                if (t.TokenType == TSqlTokenType.Identifier || t.TokenType == TSqlTokenType.QuotedIdentifier)
                {
                    string v = t.Text.Trim('[', ']', '"');
                    string lv = v.ToLowerInvariant();
                    if (!hints.ContainsKey(lv) && !Names.ContainsKey(lv)) hints[lv] = v;
                }
            }
        var ev = new RowsEv();
        try
        {
            using var cmd = new NpgsqlCommand(sql, pg);
            using var r = cmd.ExecuteReader();
            for (int i = 0; i < r.FieldCount; i++)
            {
                string n = r.GetName(i);
                var col = new Col { Type = r.GetFieldType(i) };
                if (col.Type == typeof(DateOnly)) col.Type = typeof(DateTime);
                col.Name = n.StartsWith("__c") || n.StartsWith("__v") || n == "?column?" ? ""
                    : hints.TryGetValue(n, out var h) ? h : Names.TryGetValue(n, out var h2) ? h2 : n;
                col.BigInt = BigIntCols.ContainsKey(n);
                string tn = r.GetDataTypeName(i);
                if (tn.StartsWith("numeric(") && tn.EndsWith(")"))
                {
                    var ps = tn.Substring(8, tn.Length - 9).Split(',');
                    col.Precision = int.Parse(ps[0]);
                    col.Scale = ps.Length > 1 ? int.Parse(ps[1]) : 0;
                }
                ev.Cols.Add(col);
            }
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    if (r.IsDBNull(i)) continue;
                    try { row[i] = r.GetValue(i); }
                    catch (InvalidCastException) { row[i] = (decimal)r.GetFieldValue<double>(i); }
                    catch (OverflowException) { row[i] = (decimal)r.GetFieldValue<double>(i); }
                    if (row[i] is char ch) row[i] = ch.ToString();
                    else if (row[i] is DateOnly dOnly) row[i] = dOnly.ToDateTime(TimeOnly.MinValue);
                    else if (row[i] is TimeOnly tOnly) row[i] = tOnly.ToTimeSpan();
                }
                ev.Rows.Add(row);
            }
            if (ev.Cols.Count == 0) ev = null;
        }
        catch (PostgresException e) { throw PgError(e, sql); }
        return ev;
    }

    object Scalar(string sql)
    {
        var ev = Query("SELECT " + sql, null, null);
        return ev.Rows.Count > 0 ? ev.Rows[0][0] : null;
    }

    // ---------- values ----------

    public static string Lit(object v)
    {
        switch (v)
        {
            case null: return "NULL";
            case string s: return Translator.Lit(s);
            case bool b: return b ? "true" : "false";
            case int or long or short or byte or decimal:
                {
                    string t = ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
                    return t.StartsWith("-") ? "(" + t + ")" : t;
                }
            case double or float:
                return "(" + ((IFormattable)v).ToString("R", CultureInfo.InvariantCulture) + ")::float8";
            case DateTime d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'::timestamp";
            case DateTimeOffset o: return Lit(o.DateTime);
            case Guid g: return "'" + g + "'";
            case byte[] bytes: return "'\\x" + Convert.ToHexString(bytes) + "'::bytea";
            case TimeSpan ts: return "'" + ts.ToString("c") + "'::time";
        }
        return Translator.Lit(v.ToString());
    }

    static void Assign(Var v, object value) => v.Value = Coerce(v, value);

    static object Coerce(Var v, object value)
    {
        if (value == null) return null;
        var ci = CultureInfo.InvariantCulture;
        switch (v.Kind)
        {
            case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "xml": case "sysname":
                {
                    string s = value switch
                    {
                        string x => x,
                        bool b => b ? "1" : "0",
                        Guid g => g.ToString().ToUpperInvariant(),
                        DateTime d => d.ToString("MMM d yyyy h:mmtt", ci),
                        byte[] bytes => Encoding.UTF8.GetString(bytes),
                        IFormattable f => f.ToString(null, ci),
                        _ => value.ToString()
                    };
                    if (v.Len > 0 && s.Length > v.Len) s = s.Substring(0, v.Len);
                    return s;
                }
            case "int": case "smallint": case "tinyint": case "bigint":
                {
                    decimal d = value switch
                    {
                        bool b => b ? 1 : 0,
                        string s => s.Trim() == "" ? 0 : decimal.Parse(s.Trim(), NumberStyles.Float, ci),
                        _ => Convert.ToDecimal(value, ci)
                    };
                    // A string such as '1.5' is parsed and truncated to 1 here, while SQL Server
                    // refuses to convert it to an integer type. A blank string gives 0 in both.
                    d = decimal.Truncate(d);
                    return v.Kind == "bigint" ? (object)(long)d : (int)d;
                }
            case "decimal": case "numeric": case "money": case "smallmoney":
                {
                    decimal d = value is bool b ? (b ? 1 : 0) : value is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, ci) : Convert.ToDecimal(value, ci);
                    return Math.Round(d, v.Kind.EndsWith("money") ? 4 : v.Scale, MidpointRounding.AwayFromZero);
                }
            case "float": case "real":
                return value is string fs ? double.Parse(fs, ci) : Convert.ToDouble(value, ci);
            case "bit":
                return value switch
                {
                    bool b => b,
                    string s => s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase),
                    _ => Convert.ToDecimal(value, ci) != 0
                };
            case "datetime": case "datetime2": case "smalldatetime": case "date":
                {
                    var d = value is DateTime dt ? dt : value is DateTimeOffset o ? o.DateTime : ParseDate(value.ToString());
                    return v.Kind == "date" ? d.Date : d;
                }
            case "uniqueidentifier":
                return value is Guid ? value : Guid.Parse(value.ToString());
        }
        return value;
    }

    static DateTime ParseDate(string s)
    {
        s = s.Trim();
        // Dates are read with the invariant culture plus three fixed compact formats, so SET
        // DATEFORMAT and SET LANGUAGE never change how a string is read, unlike in SQL Server.
        if (s == "") return new DateTime(1900, 1, 1);
        if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
        if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
    }

    Translator Tr(Frame frame) => new Translator
    {
        Var = name => frame.Vars.TryGetValue(name, out var v) ? Lit(v.Value)
            : throw new SqlError(137, "Must declare the scalar variable \"" + name + "\"."),
        Global = Global,
        InlineTvf = InlineTvf,
    };

    string Global(string name) => name.ToUpperInvariant() switch
    {
        "@@ROWCOUNT" => rowCount.ToString(CultureInfo.InvariantCulture),
        "@@IDENTITY" => Lit(identity),
        "@@ERROR" => "0",
        "@@FETCH_STATUS" => fetchStatus.ToString(CultureInfo.InvariantCulture),
        "@@TRANCOUNT" => tranCount.ToString(CultureInfo.InvariantCulture),
        "@@SPID" => "51",
        "@@DATEFIRST" => "7",
        "@@VERSION" => "'Microsoft SQL Server stand-in'",
        "@@SERVERNAME" => "'SGGL'",
        "ERROR_MESSAGE" => Lit(lastError),
        _ => "NULL"
    };

    object Eval(ScalarExpression e, Frame frame)
    {
        switch (e)
        {
            case NullLiteral: return null;
            case IntegerLiteral i: return long.TryParse(i.Value, out var l) && l >= int.MinValue && l <= int.MaxValue ? (int)l : (object)decimal.Parse(i.Value, CultureInfo.InvariantCulture);
            case StringLiteral s: return s.Value;
            case NumericLiteral n: return decimal.Parse(n.Value, CultureInfo.InvariantCulture);
            case VariableReference v:
                return frame.Vars.TryGetValue(v.Name, out var var) ? var.Value : throw new SqlError(137, "Must declare the scalar variable \"" + v.Name + "\".");
        }
        return Scalar(Tr(frame).Expr(e));
    }

    bool EvalBool(BooleanExpression b, Frame frame)
    {
        var v = Scalar("CASE WHEN " + Tr(frame).Bool(b) + " THEN 1 ELSE 0 END");
        return v is int i && i == 1;
    }

    void Done(List<Ev> evs, long count)
    {
        rowCount = count;
        evs.Add(new DoneEv { Count = NoCount ? null : count });
    }

    // ---------- statements ----------

    void ExecList(IList<TSqlStatement> list, Frame frame, List<Ev> evs)
    {
        foreach (var s in list) Exec(s, frame, evs);
    }

    void Exec(TSqlStatement s, Frame frame, List<Ev> evs)
    {
        switch (s)
        {
            case SelectStatement sel:
                Select(sel, frame, evs);
                return;
            case InsertStatement ins:
                Insert(ins, frame, evs);
                return;
            case UpdateStatement up:
                {
                    var tr = Tr(frame);
                    string sql = tr.WithCtes(up.WithCtesAndXmlNamespaces) + tr.Update(up.UpdateSpecification);
                    Done(evs, Pg(sql));
                    return;
                }
            case DeleteStatement del:
                {
                    var tr = Tr(frame);
                    string sql = tr.WithCtes(del.WithCtesAndXmlNamespaces) + tr.Delete(del.DeleteSpecification);
                    Done(evs, Pg(sql));
                    return;
                }
            case DeclareVariableStatement dv:
                foreach (var d in dv.Declarations)
                {
                    var v = NewVar(d.DataType);
                    frame.Vars[d.VariableName.Value] = v;
                    if (d.Value != null) Assign(v, Eval(d.Value, frame));
                }
                return;
            case DeclareTableVariableStatement dt:
                {
                    string name = dt.Body.VariableName.Value;
                    Pg("DROP TABLE IF EXISTS " + Translator.Id(name));
                    // A table variable becomes a PostgreSQL temp table, so ROLLBACK undoes changes
                    // to it. SQL Server table variables are left as they were by a rollback.
                    Pg(Tr(frame).CreateTable(name, dt.Body.Definition, true, _ => { }));
                    frame.Temps.Add(name);
                    usedTemps = true;
                    return;
                }
            case SetVariableStatement sv:
                {
                    if (!frame.Vars.TryGetValue(sv.Variable.Name, out var v))
                        throw new SqlError(137, "Must declare the scalar variable \"" + sv.Variable.Name + "\".");
                    if (sv.Expression == null) throw new SqlError(40000, "Not supported: " + Translator.Text(sv));
                    object val = Eval(sv.Expression, frame);
                    Assign(v, Combine(sv.AssignmentKind, v.Value, val));
                    return;
                }
            case IfStatement ifs:
                if (EvalBool(ifs.Predicate, frame)) Exec(ifs.ThenStatement, frame, evs);
                else if (ifs.ElseStatement != null) Exec(ifs.ElseStatement, frame, evs);
                return;
            case WhileStatement ws:
                while (EvalBool(ws.Predicate, frame))
                {
                    try { Exec(ws.Statement, frame, evs); }
                    catch (BreakSignal) { break; }
                    catch (ContinueSignal) { }
                }
                return;
            case BreakStatement:
                throw new BreakSignal();
            case ContinueStatement:
                throw new ContinueSignal();
            case BeginEndBlockStatement be:
                ExecList(be.StatementList.Statements, frame, evs);
                return;
            case ReturnStatement rs:
                throw new ReturnSignal { Value = rs.Expression != null ? Eval(rs.Expression, frame) : null };
            case ExecuteStatement ex:
                Execute(ex.ExecuteSpecification, frame, evs);
                return;
            case PredicateSetStatement ps:
                if ((ps.Options & SetOptions.NoCount) != 0) NoCount = ps.IsOn;
                return;
            case SetIdentityInsertStatement si:
                // SET IDENTITY_INSERT ON is ignored here, while SQL Server records it per session
                // and allows it for one table at a time. OFF only moves the identity sequence past
                // the table's highest value.
                if (!si.IsOn) SyncIdentity(si.Table.BaseIdentifier.Value);
                return;
            case BeginTransactionStatement:
                if (tranCount == 0) { Pg("BEGIN"); evs.Add(new TxEv { Kind = 8 }); }
                tranCount++;
                return;
            // COMMIT with no open transaction is silently ignored here, and so is ROLLBACK. SQL
            // Server raises errors 3902 and 3903 for them.
            case CommitTransactionStatement:
                if (tranCount > 0 && --tranCount == 0) { Pg("COMMIT"); evs.Add(new TxEv { Kind = 9 }); }
                return;
            // ROLLBACK always ends the whole transaction here, even when it names a savepoint,
            // because SAVE TRANSACTION does nothing. SQL Server would undo only back to that
            // savepoint.
            case RollbackTransactionStatement:
                if (tranCount > 0) { Pg("ROLLBACK"); evs.Add(new TxEv { Kind = 10 }); }
                tranCount = 0;
                return;
            case SaveTransactionStatement:
                return;
            case CreateTableStatement ct:
                {
                    string name = ct.SchemaObjectName.BaseIdentifier.Value;
                    bool temp = name.StartsWith("#");
                    if (!temp) Remember(name, null);
                    var sql = Tr(frame).CreateTable(name, ct.Definition, temp, c =>
                    {
                        if (!temp) Remember(c, ct.Definition.ColumnDefinitions.First(d => d.ColumnIdentifier.Value == c).DataType is SqlDataTypeReference sd && sd.SqlDataTypeOption == SqlDataTypeOption.BigInt ? "bigint" : null);
                        else Names.TryAdd(c.ToLowerInvariant(), c);
                    });
                    Pg(sql);
                    if (temp) { frame.Temps.Add(name); usedTemps = true; }
                    IdentityCols.Clear();
                    return;
                }
            case ViewStatementBody vs:
                CreateView(vs, frame);
                return;
            case ProcedureStatementBody pb:
                // CREATE PROCEDURE overwrites any module of that name, while SQL Server raises
                // error 2714 and needs ALTER. The body is only stored, so statements it cannot run
                // show up when it is called.
                SaveModule(pb.ProcedureReference.Name.BaseIdentifier.Value, "P", pb);
                return;
            case FunctionStatementBody fb:
                CreateFunction(fb);
                return;
            case DropObjectsStatement dos:
                Drop(dos);
                return;
            case TruncateTableStatement tt:
                Pg("TRUNCATE TABLE " + Translator.Id(tt.TableName.BaseIdentifier.Value) + " RESTART IDENTITY");
                return;
            case AlterTableAddTableElementStatement at:
                {
                    var tr = Tr(frame);
                    string t = Translator.Id(at.SchemaObjectName.BaseIdentifier.Value);
                    foreach (var c in at.Definition.ColumnDefinitions)
                    {
                        var create = tr.CreateTable("x", new TableDefinition { ColumnDefinitions = { c } }, false, n => Remember(n, null));
                        string coldef = create.Substring(create.IndexOf('(') + 1);
                        Pg("ALTER TABLE " + t + " ADD COLUMN " + coldef.Substring(0, coldef.Length - 1));
                    }
                    foreach (var con in at.Definition.TableConstraints)
                    {
                        if (con is DefaultConstraintDefinition df)
                            Pg("ALTER TABLE " + t + " ALTER COLUMN " + Translator.Id(df.Column.Value) + " SET DEFAULT " + tr.Expr(df.Expression));
                        else
                            Pg("ALTER TABLE " + t + " ADD " + tr.Constraint(con, false));
                    }
                    IdentityCols.Clear();
                    return;
                }
            case AlterTableAlterColumnStatement ac:
                Pg("ALTER TABLE " + Translator.Id(ac.SchemaObjectName.BaseIdentifier.Value) + " ALTER COLUMN " + Translator.Id(ac.ColumnIdentifier.Value)
                    + " TYPE " + Translator.PgType(ac.DataType) + (Translator.PgType(ac.DataType) is var pt && (pt == "text" || pt.StartsWith("varchar") || pt.StartsWith("char")) ? " COLLATE tsql_ci" : ""));
                return;
            // CHECK or NOCHECK CONSTRAINT is accepted and ignored, so constraints stay enforced as
            // PostgreSQL created them.
            case AlterTableConstraintModificationStatement:
                return;
            case CreateIndexStatement ci:
                {
                    string table = ci.OnName.BaseIdentifier.Value;
                    // PostgreSQL index names are shared across a schema, so the table name is
                    // built into the index name. Only column names are passed on, so sort
                    // direction and INCLUDE columns, which SQL Server honours, are dropped.
                    string ixName = Translator.Id("ix_" + table + "_" + ci.Name.Value);
                    Pg("DROP INDEX IF EXISTS " + ixName);
                    Pg("CREATE " + (ci.Unique ? "UNIQUE " : "") + "INDEX " + ixName + " ON " + Translator.Id(table) + " ("
                        + string.Join(", ", ci.Columns.Select(c => Translator.Id(c.Column.MultiPartIdentifier.Identifiers.Last().Value)))
                        + ")" + (ci.FilterPredicate != null ? " WHERE " + Tr(frame).Bool(ci.FilterPredicate) : ""));
                    return;
                }
            case PrintStatement pr:
                evs.Add(new InfoEv { Message = Coerce(new Var { Kind = "nvarchar" }, Eval(pr.Expression, frame)) as string });
                return;
            case RaiseErrorStatement re:
                {
                    string msg = Coerce(new Var { Kind = "nvarchar" }, Eval(re.FirstParameter, frame)) as string ?? "";
                    var args = re.OptionalParameters.Select(p => Eval(p, frame)).ToList();
                    int k = 0;
                    // Each printf-style placeholder becomes the plain text of the next argument,
                    // ignoring width, precision and type letter. For example, '%x' with 255 gives
                    // '255' here, where SQL Server writes 'ff'.
                    msg = System.Text.RegularExpressions.Regex.Replace(msg, "%[-+ 0#]*\\d*(?:\\.\\d+)?[dsiuxXo]", m => k < args.Count ? TypeInfo.ToText(args[k++]) ?? "" : "");
                    int sev = System.Convert.ToInt32(Eval(re.SecondParameter, frame) ?? 16);
                    if (sev <= 10) { evs.Add(new InfoEv { Message = msg }); return; }
                    // Severities above 16 are reported as 16 here, while SQL Server keeps the
                    // given severity.
                    throw new SqlError(50000, msg) { Class = (byte)Math.Min(sev, 16) };
                }
            case ThrowStatement th:
                // A bare THROW re-raises only the last caught message, as number 50000. SQL Server
                // rethrows the caught error with its original number and state.
                if (th.Message == null) throw new SqlError(50000, lastError ?? "");
                throw new SqlError(System.Convert.ToInt32(Eval(th.ErrorNumber, frame)), Eval(th.Message, frame) as string);
            case TryCatchStatement tc:
                try { ExecList(tc.TryStatements.Statements, frame, evs); }
                catch (SqlError e)
                {
                    lastError = e.Message;
                    ExecList(tc.CatchStatements.Statements, frame, evs);
                }
                return;
            // Cursor options such as SCROLL or FOR UPDATE are not read. OPEN buffers every row at
            // once and FETCH only moves forward, so later table changes are not seen. SQL Server
            // scroll cursors also allow FETCH PRIOR, FIRST, LAST, ABSOLUTE and RELATIVE.
            case DeclareCursorStatement dc:
                frame.Cursors[dc.Name.Value] = (dc.CursorDefinition.Select, null, 0);
                return;
            case OpenCursorStatement oc:
                {
                    var c = frame.Cursors[oc.Cursor.Name.Value];
                    var tr = Tr(frame);
                    var ev = Query(tr.WithCtes(c.sel.WithCtesAndXmlNamespaces) + tr.Query(c.sel.QueryExpression), null, null);
                    frame.Cursors[oc.Cursor.Name.Value] = (c.sel, ev?.Rows ?? new List<object[]>(), 0);
                    return;
                }
            case FetchCursorStatement fc:
                {
                    string cname = fc.Cursor.Name.Value;
                    var c = frame.Cursors[cname];
                    // Fetching from a cursor never opened sets @@FETCH_STATUS to -1 here, instead
                    // of raising an error as SQL Server does.
                    if (c.rows == null || c.pos >= c.rows.Count) { fetchStatus = -1; return; }
                    var row = c.rows[c.pos];
                    frame.Cursors[cname] = (c.sel, c.rows, c.pos + 1);
                    for (int i = 0; i < fc.IntoVariables.Count && i < row.Length; i++)
                        Assign(frame.Vars[fc.IntoVariables[i].Name], row[i]);
                    fetchStatus = 0;
                    return;
                }
            // CLOSE does nothing, so later FETCHes keep reading the buffered rows, whereas SQL
            // Server refuses a fetch on a closed cursor.
            case CloseCursorStatement:
                return;
            case DeallocateCursorStatement dcs:
                frame.Cursors.Remove(dcs.Cursor.Name.Value);
                return;
            case BackupDatabaseStatement bd:
                BackupDatabase(bd, frame);
                return;
            // These statements are accepted with no effect. USE does not switch databases, SET
            // ROWCOUNT limits nothing, the isolation level is unchanged and WAITFOR returns at
            // once.
            case UseStatement:
            case SetTransactionIsolationLevelStatement:
            case SetCommandStatement:
            case SetRowCountStatement:
            case SetStatisticsStatement:
            case SetOffsetsStatement:
            case SetErrorLevelStatement:
            case WaitForStatement:
                return;
        }
        throw new SqlError(40000, "Not supported by the SQL Server stand-in: " + s.GetType().Name + " '" + Translator.Text(s) + "'");
    }

    // BACKUP DATABASE [name] TO DISK = 'path': the PostgreSQL database behind the stand-in, written to that file by pg_dump.
    void BackupDatabase(BackupDatabaseStatement bd, Frame frame)
    {
        var b = new NpgsqlConnectionStringBuilder(connString);
        // Only the first device is used and WITH options are not read. The file is a pg_dump
        // script of the PostgreSQL database, which SQL Server's RESTORE cannot read.
        string path = TypeInfo.ToText(Eval(bd.Devices[0].PhysicalDevice, frame));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        var psi = new System.Diagnostics.ProcessStartInfo("pg_dump") { RedirectStandardError = true };
        foreach (var a in new[] { "-h", b.Host, "-p", b.Port.ToString(), "-U", b.Username, "-f", path, b.Database })
            psi.ArgumentList.Add(a);
        if (!string.IsNullOrEmpty(b.Password)) psi.Environment["PGPASSWORD"] = b.Password;
        using var p = System.Diagnostics.Process.Start(psi);
        string err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new SqlError(3201, "Cannot open backup device '" + path + "': " + err.Trim());
    }

    static object Combine(AssignmentKind k, object old, object val)
    {
        if (k == AssignmentKind.Equals) return val;
        if (old == null || val == null) return null;
        if (k == AssignmentKind.AddEquals && (old is string || val is string)) return TypeInfo.ToText(old) + TypeInfo.ToText(val);
        decimal a = Convert.ToDecimal(old), b = Convert.ToDecimal(val);
        return k switch
        {
            AssignmentKind.AddEquals => a + b,
            AssignmentKind.SubtractEquals => a - b,
            AssignmentKind.MultiplyEquals => a * b,
            AssignmentKind.DivideEquals => a / b,
            _ => throw new SqlError(40000, "Not supported: compound assignment " + k)
        };
    }

    void Select(SelectStatement sel, Frame frame, List<Ev> evs)
    {
        var tr = Tr(frame);
        string ctes = tr.WithCtes(sel.WithCtesAndXmlNamespaces);
        var spec = sel.QueryExpression as QuerySpecification;
        if (spec != null && spec.SelectElements.Any(e => e is SelectSetVariable))
        {
            // SELECT @a = x, @b = y FROM ...: the last row wins; no row leaves the variables as they were
            // SELECT @s = @s + x FROM t (or @s += x) adds up over the rows
            var targets = spec.SelectElements.Cast<SelectSetVariable>().ToList();
            var kinds = new List<AssignmentKind>();
            var exprs = new Dictionary<SelectSetVariable, ScalarExpression>();
            foreach (var t in targets)
            {
                var rest = t.AssignmentKind == AssignmentKind.Equals ? WithoutLeading(t.Expression, t.Variable.Name) : null;
                kinds.Add(rest != null ? AssignmentKind.AddEquals : t.AssignmentKind);
                exprs[t] = rest ?? t.Expression;
            }
            tr.SetVariableExpression = sv => exprs[sv];
            bool perRow = kinds.Any(k => k != AssignmentKind.Equals);
            var ev = Query(ctes + tr.Query(sel.QueryExpression), null, null);
            if (ev == null) return;
            foreach (var row in perRow ? ev.Rows : ev.Rows.Skip(Math.Max(0, ev.Rows.Count - 1)))
                for (int i = 0; i < targets.Count; i++)
                {
                    var v = frame.Vars.TryGetValue(targets[i].Variable.Name, out var vv) ? vv
                        : throw new SqlError(137, "Must declare the scalar variable \"" + targets[i].Variable.Name + "\".");
                    Assign(v, Combine(kinds[i], v.Value, row[i]));
                }
            rowCount = ev.Rows.Count;
            return;
        }
        if (sel.Into != null)
        {
            string name = sel.Into.BaseIdentifier.Value;
            bool temp = name.StartsWith("#");
            int n = Pg(ctes.Length > 0 ? "CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Id(name) + " AS " + ctes + tr.Query(sel.QueryExpression)
                : "CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Id(name) + " AS " + tr.Query(sel.QueryExpression));
            if (spec != null)
                foreach (var el in spec.SelectElements.OfType<SelectScalarExpression>())
                {
                    string cn = el.ColumnName?.Value ?? (el.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value;
                    if (cn != null) Names.TryAdd(cn.ToLowerInvariant(), cn);
                }
            if (temp) { frame.Temps.Add(name); usedTemps = true; }
            Done(evs, n);
            return;
        }
        var rows = Query(ctes + tr.Query(sel.QueryExpression), sel, FirstSpec(sel.QueryExpression)?.SelectElements);
        if (rows != null) { evs.Add(rows); rowCount = rows.Rows.Count; }
    }

    // @v + a + b -> a + b (null when the expression does not start with @v)
    static ScalarExpression WithoutLeading(ScalarExpression e, string name)
    {
        if (e is not BinaryExpression { BinaryExpressionType: BinaryExpressionType.Add } b) return null;
        if (b.FirstExpression is VariableReference v && v.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) return b.SecondExpression;
        var inner = WithoutLeading(b.FirstExpression, name);
        return inner == null ? null : new BinaryExpression { BinaryExpressionType = BinaryExpressionType.Add, FirstExpression = inner, SecondExpression = b.SecondExpression };
    }

    static QuerySpecification FirstSpec(QueryExpression q) => q switch
    {
        QuerySpecification qs => qs,
        QueryParenthesisExpression p => FirstSpec(p.QueryExpression),
        BinaryQueryExpression b => FirstSpec(b.FirstQueryExpression),
        _ => null
    };

    void Insert(InsertStatement ins, Frame frame, List<Ev> evs)
    {
        var spec = ins.InsertSpecification;
        var tr = Tr(frame);
        string ctes = tr.WithCtes(ins.WithCtesAndXmlNamespaces);
        if (spec.InsertSource is ExecuteInsertSource eis)
        {
            // INSERT INTO t EXEC proc: run the procedure, insert its rows
            var inner = new List<Ev>();
            Execute(eis.Execute, frame, inner);
            long total = 0;
            string target = spec.Target is NamedTableReference nt ? Translator.Id(nt.SchemaObject.BaseIdentifier.Value)
                : Translator.Id(((VariableTableReference)spec.Target).Variable.Name);
            string cols = spec.Columns.Count > 0 ? " (" + string.Join(", ", spec.Columns.Select(c => Translator.Id(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
            foreach (var rs in inner.OfType<RowsEv>())
                foreach (var row in rs.Rows)
                    total += Pg("INSERT INTO " + target + cols + " VALUES (" + string.Join(", ", row.Select(Lit)) + ")");
            Done(evs, total);
            return;
        }
        string idcol = null;
        string tname = (spec.Target as NamedTableReference)?.SchemaObject.BaseIdentifier.Value;
        if (tname != null && spec.OutputClause == null) idcol = IdentityColumn(tname);
        string sql = ctes + tr.Insert(spec, idcol != null ? Translator.Id(idcol) : null);
        if (spec.OutputClause != null)
        {
            var rows = Query(sql, ins, spec.OutputClause.SelectColumns);
            evs.Add(rows);
            rowCount = rows.Rows.Count;
            return;
        }
        if (idcol == null) { Done(evs, Pg(sql)); return; }
        var ev = Query(sql, null, null);
        if (ev.Rows.Count > 0) identity = ev.Rows[^1][0];
        if (spec.Columns.Any(c => c.MultiPartIdentifier.Identifiers.Last().Value.Equals(idcol, StringComparison.OrdinalIgnoreCase)))
            SyncIdentity(tname);
        Done(evs, ev.Rows.Count);
    }

    string IdentityColumn(string table)
    {
        string key = table.ToLowerInvariant();
        if (!key.StartsWith("#") && IdentityCols.TryGetValue(key, out var c)) return c == "" ? null : c;
        var ev = Query("SELECT attname::text FROM pg_attribute WHERE attrelid = to_regclass(" + Translator.Lit(Translator.Id(table)) + ") AND attidentity <> '' AND NOT attisdropped", null, null);
        string col = ev.Rows.Count > 0 ? (string)ev.Rows[0][0] : "";
        if (!key.StartsWith("#")) IdentityCols[key] = col;
        return col == "" ? null : col;
    }

    void SyncIdentity(string table)
    {
        string col = IdentityColumn(table);
        if (col == null) return;
        string t = Translator.Id(table), c = Translator.Id(col);
        Pg("SELECT setval(pg_get_serial_sequence(" + Translator.Lit(t) + ", " + Translator.Lit(col) + "), coalesce(max(" + c + "), 0) + 1, false) FROM " + t);
    }

    void Remember(string name, string kind)
    {
        string l = name.ToLowerInvariant();
        Names[l] = name;
        if (kind == "bigint") BigIntCols[l] = true;
        Pg("INSERT INTO tsql_names (lname, name, kind) VALUES (" + Translator.Lit(l) + ", " + Translator.Lit(name) + ", " + Lit(kind)
            + ") ON CONFLICT (lname) DO UPDATE SET name = EXCLUDED.name, kind = coalesce(tsql_names.kind, EXCLUDED.kind)");
    }

    void CreateView(ViewStatementBody vs, Frame frame)
    {
        string name = vs.SchemaObjectName.BaseIdentifier.Value;
        Remember(name, null);
        var tr = Tr(frame);
        foreach (var c in vs.Columns) Remember(c.Value, null);
        var spec = FirstSpec(vs.SelectStatement.QueryExpression);
        if (spec != null)
            foreach (var el in spec.SelectElements.OfType<SelectScalarExpression>())
            {
                string cn = el.ColumnName?.Value ?? (el.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value;
                if (cn != null && !Names.ContainsKey(cn.ToLowerInvariant())) Remember(cn, null);
            }
        string body = tr.WithCtes(vs.SelectStatement.WithCtesAndXmlNamespaces) + tr.Query(vs.SelectStatement.QueryExpression);
        string cols = vs.Columns.Count > 0 ? " (" + string.Join(", ", vs.Columns.Select(c => Translator.Id(c.Value))) + ")" : "";
        if (!(vs is CreateViewStatement)) Pg("DROP VIEW IF EXISTS " + Translator.Id(name));
        Pg("CREATE VIEW " + Translator.Id(name) + cols + " AS " + body);
    }

    void Drop(DropObjectsStatement dos)
    {
        foreach (var o in dos.Objects)
        {
            string name = o.BaseIdentifier.Value;
            string id = Translator.Id(name);
            switch (dos)
            {
                case DropTableStatement:
                    Pg("DROP TABLE " + (dos.IsIfExists ? "IF EXISTS " : "") + id);
                    IdentityCols.Clear();
                    break;
                case DropViewStatement:
                    Pg("DROP VIEW " + (dos.IsIfExists ? "IF EXISTS " : "") + id);
                    break;
                case DropProcedureStatement:
                    // Dropping a procedure that does not exist raises no error here, with or
                    // without IF EXISTS. SQL Server raises error 3701 unless IF EXISTS is given.
                    Pg("DELETE FROM tsql_modules WHERE name = " + Translator.Lit(name.ToLowerInvariant()));
                    break;
                case DropFunctionStatement:
                    Pg("DELETE FROM tsql_modules WHERE name = " + Translator.Lit(name.ToLowerInvariant()));
                    DropPgFunction(name);
                    break;
                default:
                    throw new SqlError(40000, "Not supported: " + dos.GetType().Name);
            }
        }
    }

    // a batch keeps its #temp tables for the session; procedures and dynamic SQL drop theirs
    void DropTemps(Frame frame, bool keepHash = false)
    {
        foreach (var t in frame.Temps.Where(t => !keepHash || t.StartsWith("@")))
            try { Pg("DROP TABLE IF EXISTS " + Translator.Id(t)); } catch (SqlError) { }
    }

    // ---------- modules (procedures and functions) ----------

    void SaveModule(string name, string kind, TSqlFragment body)
    {
        var sb = new StringBuilder();
        for (int i = body.FirstTokenIndex; i <= body.LastTokenIndex; i++) sb.Append(body.ScriptTokenStream[i].Text);
        Pg("INSERT INTO tsql_modules (name, kind, definition) VALUES (" + Translator.Lit(name.ToLowerInvariant()) + ", " + Translator.Lit(kind) + ", "
            + Translator.Lit(sb.ToString()) + ") ON CONFLICT (name) DO UPDATE SET kind = EXCLUDED.kind, definition = EXCLUDED.definition");
    }

    TSqlStatement LoadModule(string name, out string kind)
    {
        var ev = Query("SELECT kind, definition FROM tsql_modules WHERE name = " + Translator.Lit(name.ToLowerInvariant()), null, null);
        kind = null;
        if (ev.Rows.Count == 0) return null;
        kind = (string)ev.Rows[0][0];
        string def = (string)ev.Rows[0][1];
        return ParsedModules.GetOrAdd(def, d => Parse(d).Batches[0].Statements[0]);
    }

    (List<string>, QueryExpression)? InlineTvf(string name)
    {
        var st = LoadModule(name, out var kind);
        if (kind != "IF") return null;
        var fb = (FunctionStatementBody)st;
        return (fb.Parameters.Select(p => p.VariableName.Value).ToList(), ((SelectFunctionReturnType)fb.ReturnType).SelectStatement.QueryExpression);
    }

    void CreateFunction(FunctionStatementBody fb)
    {
        string name = fb.Name.BaseIdentifier.Value;
        switch (fb.ReturnType)
        {
            case SelectFunctionReturnType sf:
                foreach (var el in (FirstSpec(sf.SelectStatement.QueryExpression)?.SelectElements ?? new List<SelectElement>()).OfType<SelectScalarExpression>())
                {
                    string cn = el.ColumnName?.Value ?? (el.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value;
                    if (cn != null && !Names.ContainsKey(cn.ToLowerInvariant())) Remember(cn, null);
                }
                SaveModule(name, "IF", fb);
                return;
            case ScalarFunctionReturnType:
            case TableValuedFunctionReturnType:
                {
                    if (fb.ReturnType is TableValuedFunctionReturnType tv)
                        foreach (var c in tv.DeclareTableVariableBody.Definition.ColumnDefinitions)
                            if (!Names.ContainsKey(c.ColumnIdentifier.Value.ToLowerInvariant())) Remember(c.ColumnIdentifier.Value, null);
                    string sql = new FunctionCompiler().Compile(fb);
                    DropPgFunction(name);
                    Pg(sql);
                    SaveModule(name, fb.ReturnType is ScalarFunctionReturnType ? "FN" : "TF", fb);
                    return;
                }
        }
        throw new SqlError(40000, "Not supported: function " + name);
    }

    void DropPgFunction(string name)
    {
        Pg("DO $$DECLARE r record; BEGIN FOR r IN SELECT oid::regprocedure AS sig FROM pg_proc WHERE proname = " + Translator.Lit(name.ToLowerInvariant())
            + " AND pronamespace = 'public'::regnamespace LOOP EXECUTE 'DROP FUNCTION ' || r.sig; END LOOP; END$$");
    }

    (int ret, Dictionary<string, object> outputs) CallProc(string name, List<(string name, object value, bool output)> args, List<Ev> evs)
    {
        var st = LoadModule(name, out var kind) as ProcedureStatementBody;
        if (st == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
        var frame = new Frame();
        int pos = 0;
        foreach (var p in st.Parameters)
        {
            var v = NewVar(p.DataType);
            frame.Vars[p.VariableName.Value] = v;
            // Arguments match parameters by name, ignoring case, and otherwise by position. An
            // unknown name is ignored, and a parameter with no argument and no default stays NULL,
            // where SQL Server raises errors 8145 and 201.
            int idx = args.FindIndex(a => a.name != null && a.name.Equals(p.VariableName.Value, StringComparison.OrdinalIgnoreCase));
            if (idx < 0 && pos < args.Count && string.IsNullOrEmpty(args[pos].name)) idx = pos++;
            if (idx >= 0) Assign(v, args[idx].value);
            else if (p.Value != null) Assign(v, Eval(p.Value, frame));
        }
        int ret = 0;
        bool noCount = NoCount;
        try
        {
            ExecList(st.StatementList.Statements, frame, evs);
        }
        catch (ReturnSignal r) { ret = r.Value == null ? 0 : Convert.ToInt32(r.Value); }
        finally { DropTemps(frame); NoCount = noCount; }
        var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in st.Parameters)
            if (p.Modifier == ParameterModifier.Output) outputs[p.VariableName.Value] = frame.Vars[p.VariableName.Value].Value;
        return (ret, outputs);
    }

    void Execute(ExecuteSpecification spec, Frame frame, List<Ev> evs)
    {
        switch (spec.ExecutableEntity)
        {
            case ExecutableStringList sl:
                {
                    var sb = new StringBuilder();
                    foreach (var s in sl.Strings) sb.Append(TypeInfo.ToText(Eval(s, frame)));
                    var inner = new Frame();
                    try { RunText(sb.ToString(), inner, evs); }
                    finally { DropTemps(inner); }
                    return;
                }
            case ExecutableProcedureReference pr:
                {
                    string name = pr.ProcedureReference.ProcedureReference != null
                        ? pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value
                        : TypeInfo.ToText(Eval(pr.ProcedureReference.ProcedureVariable, frame));
                    name = ProcName(name);
                    var ps = pr.Parameters;
                    if (name == "sp_executesql")
                    {
                        var inner = new Frame();
                        try
                        {
                            string sql = TypeInfo.ToText(Eval(ps[0].ParameterValue, frame));
                            if (ps.Count > 1) DeclareParams(inner, TypeInfo.ToText(Eval(ps[1].ParameterValue, frame)));
                            foreach (var p in ps.Skip(2))
                                if (p.Variable != null && inner.Vars.TryGetValue(p.Variable.Name, out var v)) Assign(v, Eval(p.ParameterValue, frame));
                            RunText(sql, inner, evs);
                            foreach (var p in ps.Skip(2))
                                if (p.IsOutput && p.ParameterValue is VariableReference vr && p.Variable != null)
                                    Assign(frame.Vars[vr.Name], inner.Vars[p.Variable.Name].Value);
                        }
                        finally { DropTemps(inner); }
                        return;
                    }
                    var args = ps.Select(p => (p.Variable?.Name, p.ParameterValue is DefaultLiteral ? null : Eval(p.ParameterValue, frame), p.IsOutput)).ToList();
                    var (ret, outputs) = CallProc(name, args, evs);
                    foreach (var p in ps)
                        if (p.IsOutput && p.ParameterValue is VariableReference vr && p.Variable != null && outputs.TryGetValue(p.Variable.Name, out var val))
                            Assign(frame.Vars[vr.Name], val);
                    if (spec.Variable != null) Assign(frame.Vars[spec.Variable.Name], ret);
                    return;
                }
        }
        throw new SqlError(40000, "Not supported: EXEC form");
    }

    // ---------- script mode ----------

    public static int RunScripts(string pg, List<string> files)
    {
        using var s = new Session(pg);
        foreach (var f in files)
        {
            var batches = new List<StringBuilder> { new StringBuilder() };
            foreach (var line in File.ReadAllLines(f))
            {
                // Only a line holding GO alone splits batches. With a count after GO, which SQL
                // Server tools take as a repeat count, the line stays inside the batch.
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) batches.Add(new StringBuilder());
                else batches[^1].AppendLine(line);
            }
            foreach (var b in batches)
            {
                string text = b.ToString();
                if (text.Trim() == "") continue;
                try { s.RunBatch(text, new List<Ev>()); }
                catch (SqlError e)
                {
                    Console.Error.WriteLine(f + ": error " + e.Number + ": " + e.Message);
                    Console.Error.WriteLine("--- batch ---");
                    Console.Error.WriteLine(text);
                    return 1;
                }
            }
            Console.WriteLine(f + ": ok (" + batches.Count + " batches)");
        }
        return 0;
    }
}
