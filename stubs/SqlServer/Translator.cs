// Stand-in for Microsoft SQL Server: turns parsed T-SQL (ScriptDom) into PostgreSQL SQL.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer;

/// <summary>
/// Renders ScriptDom T-SQL trees as PostgreSQL SQL text. Query, Expr and Bool recurse into one
/// another, and Table, Function and Convert map T-SQL forms to PostgreSQL forms or to tsql_ helper
/// functions. The delegate fields let the caller choose how variables, globals, table variables and
/// inline table-valued functions are written. A node type with no case raises error 40000.
/// </summary>
class Translator
{
    // Renders a @variable (an inlined literal in batches, a PL/pgSQL variable in functions).
    public Func<string, string> Var;
    // Renders @@ROWCOUNT, @@IDENTITY ...
    public Func<string, string> Global = g => "NULL";
    // Looks up an inline table-valued function: returns its parameter names and query, or null.
    public Func<string, (List<string> pars, QueryExpression query)?> InlineTvf = n => null;
    // Replaces the expression of a SELECT @v = ... element (see Session.Select).
    public Func<SelectSetVariable, ScalarExpression> SetVariableExpression = sv => sv.Expression;
    // Renders a table variable @t (a temp table).
    public Func<string, string> TableVar = Id;
    int aliasN;

    public static string Id(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
    /// <summary>
    /// NUL characters are removed from string literals, unlike SQL Server, which keeps them in the
    /// string.
    /// </summary>
    public static string Lit(string s) => "'" + s.Replace("\0", "").Replace("'", "''") + "'";
    /// <summary>
    /// Schema and database parts are dropped, so dbo.T and another schema's T name one table here,
    /// unlike SQL Server, where they are separate tables.
    /// </summary>
    static string Obj(SchemaObjectName n) => Id(n.BaseIdentifier.Value);

    /// <summary>
    /// A construct with no case here fails with error 40000, where SQL Server would run it.
    /// </summary>
    static SqlError NotSupported(TSqlFragment f) =>
        new SqlError(40000, "Not supported by the SQL Server stand-in: " + f.GetType().Name + " near '" + Text(f) + "'");

    public static string Text(TSqlFragment f)
    {
        if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return "";
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex && i < f.ScriptTokenStream.Count; i++) sb.Append(f.ScriptTokenStream[i].Text);
        var s = sb.ToString();
        return s.Length > 200 ? s.Substring(0, 200) + "..." : s;
    }

    // ---------- queries ----------

    public string Query(QueryExpression q)
    {
        switch (q)
        {
            case QuerySpecification qs:
                return Spec(qs);
            case QueryParenthesisExpression qp:
                return "(" + Query(qp.QueryExpression) + ")" + OrderOffset(qp.OrderByClause, qp.OffsetClause, null);
            case BinaryQueryExpression bq:
                {
                    string op = bq.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => "UNION",
                        BinaryQueryExpressionType.Except => "EXCEPT",
                        _ => "INTERSECT"
                    } + (bq.All ? " ALL" : "");
                    return Branch(bq.FirstQueryExpression) + " " + op + " " + Branch(bq.SecondQueryExpression)
                        + OrderOffset(bq.OrderByClause, bq.OffsetClause, null);
                }
        }
        throw NotSupported(q);
    }

    string Branch(QueryExpression q)
    {
        var s = Query(q);
        return q is QuerySpecification qs && (qs.TopRowFilter != null || qs.OrderByClause != null) ? "(" + s + ")" : s;
    }

    public string WithCtes(WithCtesAndXmlNamespaces w)
    {
        if (w == null || w.CommonTableExpressions.Count == 0) return "";
        var parts = new List<string>();
        bool recursive = false;
        foreach (var cte in w.CommonTableExpressions)
        {
            string body = Query(cte.QueryExpression);
            if (body.Contains(Id(cte.ExpressionName.Value))) recursive = true;
            parts.Add(Id(cte.ExpressionName.Value)
                + (cte.Columns.Count > 0 ? "(" + string.Join(", ", cte.Columns.Select(c => Id(c.Value))) + ")" : "")
                + " AS (" + body + ")");
        }
        return "WITH " + (recursive ? "RECURSIVE " : "") + string.Join(", ", parts) + " ";
    }

    string OrderOffset(OrderByClause ob, OffsetClause off, TopRowFilter top)
    {
        var sb = new StringBuilder();
        if (ob != null) sb.Append(" ORDER BY ").Append(string.Join(", ", ob.OrderByElements.Select(Sort)));
        // With no OFFSET, TOP n becomes LIMIT, but TOP n PERCENT adds no limit and every row comes
        // back, unlike SQL Server, which returns that share of the rows; WITH TIES is ignored as
        // well.
        if (off != null)
        {
            sb.Append(" OFFSET (").Append(Expr(off.OffsetExpression)).Append(") ROWS");
            if (off.FetchExpression != null) sb.Append(" FETCH NEXT (").Append(Expr(off.FetchExpression)).Append(") ROWS ONLY");
        }
        else if (top != null && !top.Percent)
            sb.Append(" LIMIT (").Append(Expr(top.Expression)).Append(")");
        return sb.ToString();
    }

    string Sort(ExpressionWithSortOrder e)
    {
        string x = Expr(e.Expression);
        return e.SortOrder == SortOrder.Descending ? x + " DESC NULLS LAST" : x + " ASC NULLS FIRST";
    }

    // The select element list; unnamed expressions get a "__c" alias (sent back as a nameless column).
    public string Elements(IList<SelectElement> els)
    {
        var parts = new List<string>();
        foreach (var el in els)
        {
            switch (el)
            {
                case SelectStarExpression star:
                    parts.Add(star.Qualifier == null ? "*" : Column(star.Qualifier.Identifiers, true));
                    break;
                case SelectScalarExpression sc:
                    {
                        string x = Expr(sc.Expression);
                        if (sc.ColumnName != null) x += " AS " + Id(sc.ColumnName.Value);
                        else if (!(sc.Expression is ColumnReferenceExpression)) x += " AS \"__c" + (++aliasN) + "\"";
                        parts.Add(x);
                        break;
                    }
                case SelectSetVariable sv:
                    parts.Add(Expr(SetVariableExpression(sv)) + " AS \"__v" + (++aliasN) + "\"");
                    break;
                default:
                    throw NotSupported(el);
            }
        }
        return string.Join(", ", parts);
    }

    string Spec(QuerySpecification qs)
    {
        if (qs.ForClause is XmlForClause) return ForXmlPath(qs);
        if (qs.ForClause != null) throw NotSupported(qs.ForClause);
        var sb = new StringBuilder("SELECT ");
        if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
        sb.Append(Elements(qs.SelectElements));
        FromWhere(sb, qs);
        sb.Append(OrderOffset(qs.OrderByClause, qs.OffsetClause, qs.TopRowFilter));
        return sb.ToString();
    }

    void FromWhere(StringBuilder sb, QuerySpecification qs)
    {
        if (qs.FromClause != null) sb.Append(" FROM ").Append(From(qs.FromClause));
        if (qs.WhereClause?.SearchCondition != null) sb.Append(" WHERE ").Append(Bool(qs.WhereClause.SearchCondition));
        if (qs.GroupByClause != null)
            sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw NotSupported(g))));
        if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Bool(qs.HavingClause.SearchCondition));
    }

    // (SELECT ',' + x FROM ... ORDER BY y FOR XML PATH('')) builds one string of the rows.
    string ForXmlPath(QuerySpecification qs)
    {
        var parts = new List<string>();
        foreach (var el in qs.SelectElements)
        {
            // Values are joined as plain text: named columns get no XML elements and characters
            // such as & and < are not escaped, unlike SQL Server's FOR XML PATH, which adds the
            // tags and escapes them.
            if (el is SelectScalarExpression sc) parts.Add("coalesce((" + Expr(sc.Expression) + ")::text, '')");
            else throw NotSupported(el);
        }
        var inner = new StringBuilder("SELECT ");
        if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) inner.Append("DISTINCT ");
        inner.Append(string.Join(" || ", parts)).Append(" AS __x");
        string order = qs.OrderByClause != null ? "ORDER BY " + string.Join(", ", qs.OrderByClause.OrderByElements.Select(Sort)) : "";
        if (qs.UniqueRowFilter != UniqueRowFilter.Distinct) inner.Append(", row_number() OVER (" + order + ") AS __n");
        FromWhere(inner, qs);
        if (qs.TopRowFilter != null) inner.Append(" LIMIT (" + Expr(qs.TopRowFilter.Expression) + ")");
        return "SELECT string_agg(__s.__x, ''" + (qs.UniqueRowFilter != UniqueRowFilter.Distinct ? " ORDER BY __s.__n" : "")
            + ") FROM (" + inner + ") AS __s";
    }

    public string From(FromClause f) => string.Join(", ", f.TableReferences.Select(Table));

    public string Table(TableReference t)
    {
        switch (t)
        {
            case NamedTableReference n:
                return Obj(n.SchemaObject) + (n.Alias != null ? " AS " + Id(n.Alias.Value) : "");
            case QualifiedJoin j:
                {
                    string kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => "INNER JOIN",
                        QualifiedJoinType.LeftOuter => "LEFT JOIN",
                        QualifiedJoinType.RightOuter => "RIGHT JOIN",
                        _ => "FULL JOIN"
                    };
                    return Table(j.FirstTableReference) + " " + kind + " " + Table(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
                }
            case UnqualifiedJoin u:
                switch (u.UnqualifiedJoinType)
                {
                    case UnqualifiedJoinType.CrossJoin:
                        return Table(u.FirstTableReference) + " CROSS JOIN " + Table(u.SecondTableReference);
                    case UnqualifiedJoinType.CrossApply:
                        return Table(u.FirstTableReference) + " CROSS JOIN LATERAL " + Table(u.SecondTableReference);
                    default:
                        return Table(u.FirstTableReference) + " LEFT JOIN LATERAL " + Table(u.SecondTableReference) + " ON true";
                }
            case JoinParenthesisTableReference jp:
                return "(" + Table(jp.Join) + ")";
            case QueryDerivedTable d:
                return "(" + Query(d.QueryExpression) + ") AS " + Id(d.Alias.Value) + ColumnList(d.Columns);
            case InlineDerivedTable v:
                return "(VALUES " + string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")"))
                    + ") AS " + Id(v.Alias.Value) + ColumnList(v.Columns);
            case GlobalFunctionTableReference gf:
                {
                    string alias = Id(gf.Alias?.Value ?? gf.Name.Value);
                    // STRING_SPLIT's third argument is ignored, so no ordinal column comes back.
                    // The separator may be longer than one character, which SQL Server refuses.
                    if (gf.Name.Value.Equals("string_split", StringComparison.OrdinalIgnoreCase))
                        return "(SELECT unnest(string_to_array((" + Expr(gf.Parameters[0]) + ")::text COLLATE \"default\", (" + Expr(gf.Parameters[1]) + ")::text)) AS \"value\") AS " + alias;
                    return gf.Name.Value.ToLowerInvariant() + "(" + string.Join(", ", gf.Parameters.Select(Expr)) + ") AS " + alias;
                }
            case VariableTableReference vt:
                return TableVar(vt.Variable.Name) + (vt.Alias != null ? " AS " + Id(vt.Alias.Value) : "");
            case SchemaObjectFunctionTableReference fn:
                {
                    string alias = fn.Alias != null ? Id(fn.Alias.Value) : Obj(fn.SchemaObject);
                    var tvf = InlineTvf(fn.SchemaObject.BaseIdentifier.Value);
                    if (tvf != null)
                    {
                        var args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < tvf.Value.pars.Count; i++)
                            args[tvf.Value.pars[i]] = i < fn.Parameters.Count ? "(" + Expr(fn.Parameters[i]) + ")" : "NULL";
                        var saved = Var;
                        Var = name => args.TryGetValue(name, out var a) ? a : saved(name);
                        try { return "(" + Query(tvf.Value.query) + ") AS " + alias + ColumnList(fn.Columns); }
                        finally { Var = saved; }
                    }
                    return Obj(fn.SchemaObject) + "(" + string.Join(", ", fn.Parameters.Select(Expr)) + ") AS " + alias + ColumnList(fn.Columns);
                }
        }
        throw NotSupported(t);
    }

    static string ColumnList(IList<Identifier> cols) =>
        cols != null && cols.Count > 0 ? "(" + string.Join(", ", cols.Select(c => Id(c.Value))) + ")" : "";

    // ---------- expressions ----------

    static string Column(IList<Identifier> ids, bool star)
    {
        // drop database and schema parts: [db].[dbo].[T].[col] -> "t"."col"
        var list = ids.Select(i => i.Value).ToList();
        int keep = star ? 1 : 2;
        if (list.Count > keep) list = list.Skip(list.Count - keep).ToList();
        return string.Join(".", list.Select(Id)) + (star ? ".*" : "");
    }

    public string Expr(ScalarExpression e)
    {
        switch (e)
        {
            case ColumnReferenceExpression c:
                if (c.ColumnType == ColumnType.Wildcard)
                    return c.MultiPartIdentifier == null ? "*" : Column(c.MultiPartIdentifier.Identifiers, true);
                if (c.ColumnType == ColumnType.IdentityCol) throw NotSupported(c);
                return Column(c.MultiPartIdentifier.Identifiers, false);
            case IntegerLiteral i:
                return i.Value;
            case NumericLiteral n:
                return n.Value;
            case RealLiteral r:
                return "(" + r.Value + ")::float8";
            case MoneyLiteral m:
                return m.Value.TrimStart('$');
            case StringLiteral s:
                return Lit(s.Value);
            case NullLiteral:
                return "NULL";
            case DefaultLiteral:
                return "DEFAULT";
            case BinaryLiteral b:
                return "'\\x" + b.Value.Substring(2) + "'::bytea";
            case VariableReference v:
                return Var(v.Name);
            case GlobalVariableExpression g:
                return Global(g.Name);
            case ParenthesisExpression p:
                return "(" + Expr(p.Expression) + ")";
            case UnaryExpression u:
                return u.UnaryExpressionType switch
                {
                    UnaryExpressionType.Negative => "-(" + Expr(u.Expression) + ")",
                    UnaryExpressionType.Positive => Expr(u.Expression),
                    _ => "~" + Expr(u.Expression)
                };
            case BinaryExpression b:
                {
                    string op = b.BinaryExpressionType switch
                    {
                        BinaryExpressionType.Add => "+",
                        BinaryExpressionType.Subtract => "-",
                        BinaryExpressionType.Multiply => "*",
                        BinaryExpressionType.Divide => "/",
                        BinaryExpressionType.Modulo => "%",
                        BinaryExpressionType.BitwiseAnd => "&",
                        BinaryExpressionType.BitwiseOr => "|",
                        BinaryExpressionType.BitwiseXor => "#",
                        BinaryExpressionType.Concat => "||",
                        _ => throw NotSupported(b)
                    };
                    return Expr(b.FirstExpression) + " " + op + " " + Expr(b.SecondExpression);
                }
            case ScalarSubquery sq:
                return "(" + Query(sq.QueryExpression) + ")";
            case SearchedCaseExpression sc:
                return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                    + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
            case SimpleCaseExpression sc:
                return "CASE " + Expr(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                    + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
            case IIfCall iif:
                return "CASE WHEN " + Bool(iif.Predicate) + " THEN " + Expr(iif.ThenExpression) + " ELSE " + Expr(iif.ElseExpression) + " END";
            case CoalesceExpression co:
                return "coalesce(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
            case NullIfExpression ni:
                return "nullif(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
            case CastCall cc:
                return Convert(Expr(cc.Parameter), cc.DataType, "0");
            case ConvertCall cv:
                return Convert(Expr(cv.Parameter), cv.DataType, cv.Style != null ? Expr(cv.Style) : "0");
            case TryCastCall tc:
                return TryConvert(Expr(tc.Parameter), tc.DataType, "0");
            case TryConvertCall tv:
                return TryConvert(Expr(tv.Parameter), tv.DataType, tv.Style != null ? Expr(tv.Style) : "0");
            case LeftFunctionCall lf:
                return "left((" + Expr(lf.Parameters[0]) + ")::text, (" + Expr(lf.Parameters[1]) + ")::int)";
            case RightFunctionCall rf:
                return "right((" + Expr(rf.Parameters[0]) + ")::text, (" + Expr(rf.Parameters[1]) + ")::int)";
            case ParameterlessCall pc:
                // CURRENT_USER, SESSION_USER, SYSTEM_USER and USER all give the fixed name 'sa',
                // whereas SQL Server returns the connection's actual user or login.
                return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "tsql_getdate()" : "'sa'";
            case FunctionCall f:
                return Function(f);
        }
        throw NotSupported(e);
    }

    static string DatePart(ScalarExpression e)
    {
        string p = e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value
            : e is Literal s ? s.Value : throw NotSupported(e);
        return "'" + (p.ToLowerInvariant() switch
        {
            "year" or "yy" or "yyyy" => "year",
            "quarter" or "qq" or "q" => "quarter",
            "month" or "mm" or "m" => "month",
            "dayofyear" or "dy" or "y" => "dayofyear",
            "day" or "dd" or "d" => "day",
            "week" or "wk" or "ww" => "week",
            "weekday" or "dw" or "w" => "weekday",
            "hour" or "hh" => "hour",
            "minute" or "mi" or "n" => "minute",
            "second" or "ss" or "s" => "second",
            "millisecond" or "ms" => "millisecond",
            _ => throw NotSupported(e)
        }) + "'";
    }

    string Function(FunctionCall f)
    {
        string name = f.FunctionName.Value.ToLowerInvariant();
        var ps = f.Parameters;
        string A(int i) => Expr(ps[i]);
        string T(int i) => "(" + Expr(ps[i]) + ")::text";
        string D(int i) => "(" + Expr(ps[i]) + ")::timestamp";
        string over = f.OverClause != null ? " OVER (" + Over(f.OverClause) + ")" : "";
        string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";

        if (f.CallTarget != null)
        {
            if (f.CallTarget is MultiPartIdentifierCallTarget mt && mt.MultiPartIdentifier.Count == 1
                && mt.MultiPartIdentifier.Identifiers[0].Value.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                return Id(name) + "(" + string.Join(", ", ps.Select(Expr)) + ")";
            throw NotSupported(f);
        }
        switch (name)
        {
            case "count":
                return "(count(" + distinct + (ps.Count == 0 ? "*" : string.Join(", ", ps.Select(Expr))) + ")" + over + ")::int";
            case "count_big":
                return "count(" + distinct + string.Join(", ", ps.Select(Expr)) + ")" + over;
            case "avg":
                // AVG keeps the argument's type as in SQL Server (AVG of an int column is an int)
                return "tsql_avgof(avg(" + distinct + A(0) + ")" + over + ", min(" + A(0) + ")" + over + ")";
            case "sum": case "min": case "max":
                return name + "(" + distinct + A(0) + ")" + over;
            case "row_number": case "rank": case "dense_rank":
                return name + "()" + over;
            case "isnull":
                // the result takes the type of the first argument (ISNULL(bitcol, 0), ISNULL(intcol, ''))
                if (ps[1] is IntegerLiteral || ps[1] is StringLiteral || ps[1] is UnaryExpression { Expression: IntegerLiteral })
                    return "tsql_isnull(" + A(0) + ", " + A(1) + ")";
                return "coalesce(" + A(0) + ", " + A(1) + ")";
            case "getdate": case "sysdatetime": case "current_timestamp":
                return "tsql_getdate()";
            case "getutcdate": case "sysutcdatetime":
                return "(now() AT TIME ZONE 'UTC')";
            case "newid":
                return "gen_random_uuid()";
            case "len":
                return "tsql_len(" + T(0) + ")";
            // octet_length counts UTF-8 bytes of the text form, so DATALENGTH(N'abc') gives 3 here
            // but 6 in SQL Server, which stores nvarchar as two bytes per character.
            case "datalength":
                return "octet_length(" + T(0) + ")";
            case "charindex":
                return "tsql_charindex(" + T(0) + ", " + T(1) + (ps.Count > 2 ? ", (" + A(2) + ")::int" : "") + ")";
            case "patindex":
                return "tsql_patindex(" + T(0) + ", " + T(1) + ")";
            case "substring":
                return "substr(" + T(0) + ", (" + A(1) + ")::int, (" + A(2) + ")::int)";
            case "ltrim": case "rtrim": case "upper": case "lower": case "reverse":
                return name + "(" + T(0) + ")";
            case "trim":
                return "btrim(" + T(0) + ")";
            case "replace":
                return "replace(" + T(0) + " COLLATE \"default\", " + T(1) + ", " + T(2) + ")";
            case "stuff":
                return "tsql_stuff(" + T(0) + ", (" + A(1) + ")::int, (" + A(2) + ")::int, " + T(3) + ")";
            // A negative count gives an empty string from repeat, where SQL Server's REPLICATE and
            // SPACE give NULL.
            case "replicate":
                return "repeat(" + T(0) + ", (" + A(1) + ")::int)";
            case "space":
                return "repeat(' ', (" + A(0) + ")::int)";
            case "concat":
                return "concat(" + string.Join(", ", ps.Select(Expr)) + ")";
            case "str":
                return "tsql_strfn((" + A(0) + ")::float8" + (ps.Count > 1 ? ", (" + A(1) + ")::int" : ", 10") + (ps.Count > 2 ? ", (" + A(2) + ")::int" : ", 0") + ")";
            // ::int rounds the number, so 1.7 adds 2 units here, while SQL Server's DATEADD
            // truncates it to 1.
            case "dateadd":
                return "tsql_dateadd(" + DatePart(ps[0]) + ", (" + A(1) + ")::int, " + D(2) + ")";
            case "datediff":
                return "tsql_datediff(" + DatePart(ps[0]) + ", " + D(1) + ", " + D(2) + ")";
            case "datepart":
                return "tsql_datepart(" + DatePart(ps[0]) + ", " + D(1) + ")";
            case "datename":
                return "tsql_datename(" + DatePart(ps[0]) + ", " + D(1) + ")";
            case "year": case "month": case "day":
                return "tsql_datepart('" + name + "', " + D(0) + ")";
            // EOMONTH's second argument, a month offset, is ignored, unlike SQL Server, which
            // moves the date by that many months first.
            case "eomonth":
                return "(date_trunc('month', " + D(0) + ") + interval '1 month - 1 day')::date";
            case "isdate":
                return "tsql_isdate(" + T(0) + ")";
            case "isnumeric":
                return "tsql_isnumeric(" + T(0) + ")";
            case "abs": case "ceiling": case "floor": case "sign": case "sqrt": case "exp": case "power": case "log10":
                return name + "(" + string.Join(", ", ps.Select(Expr)) + ")";
            // LOG's optional base argument is ignored, so LOG(8, 2) gives ln(8) here, not 3 as in
            // SQL Server.
            case "log":
                return "ln(" + A(0) + ")";
            case "pi":
                return "pi()";
            // RAND's seed argument is ignored, so RAND(5) is not repeatable as it is in SQL
            // Server.
            case "rand":
                return "random()";
            case "round":
                if (ps.Count > 2) return "CASE WHEN (" + A(2) + ") <> 0 THEN trunc((" + A(0) + ")::numeric, " + A(1) + ") ELSE round((" + A(0) + ")::numeric, " + A(1) + ") END";
                return "round((" + A(0) + ")::numeric, " + (ps.Count > 1 ? A(1) : "0") + ")";
            case "object_id":
                return "tsql_object_id(" + T(0) + ")";
            // Both give the @@IDENTITY rendering and IDENT_CURRENT's table argument is ignored,
            // unlike SQL Server, where IDENT_CURRENT reports that table's last identity from any
            // session.
            case "scope_identity": case "ident_current":
                return Global("@@IDENTITY");
            // A fixed name comes back and any argument is ignored, unlike SQL Server, which
            // returns the current or given database's name.
            case "db_name":
                return "'SGGL'";
            case "string_agg":
                return "string_agg(" + T(0) + ", " + T(1) + ")";
            // For CHAR, SQL Server gives NULL outside codes 0–255, while chr returns the Unicode
            // character for larger codes.
            case "char": case "nchar":
                return "chr((" + A(0) + ")::int)";
            case "ascii": case "unicode":
                return "ascii(" + T(0) + ")";
            case "lag": case "lead": case "first_value": case "last_value": case "ntile":
                return name + "(" + string.Join(", ", ps.Select(Expr)) + ")" + over;
            // FORMAT's third argument, the culture, is ignored.
            case "format":
                return "tsql_format(" + A(0) + ", " + T(1) + ")";
        }
        // a user function called without dbo.
        return Id(name) + "(" + string.Join(", ", ps.Select(Expr)) + ")";
    }

    string Over(OverClause o)
    {
        var parts = new List<string>();
        // Only PARTITION BY and ORDER BY are written; a ROWS or RANGE frame in the OVER clause is
        // dropped, so the default frame applies, unlike SQL Server, which honors it.
        if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)));
        if (o.OrderByClause != null) parts.Add("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(Sort)));
        return string.Join(" ", parts);
    }

    // CAST / CONVERT to a T-SQL type.
    string Convert(string x, DataTypeReference dt, string style)
    {
        var (kind, len, p, s) = TypeOf(dt);
        switch (kind)
        {
            // char and nchar become varchar, so CAST('a' AS char(5)) is not padded to five
            // characters as SQL Server pads it.
            case "char": case "varchar": case "nchar": case "nvarchar":
                return "tsql_str(" + x + ", " + style + ")" + (len == -1 ? "" : "::varchar(" + (len == 0 ? 30 : len) + ")");
            case "text": case "ntext": case "xml": case "sysname": case "sql_variant":
                return "tsql_str(" + x + ", " + style + ")";
            case "int": return "tsql_int(" + x + ")";
            // tinyint goes through smallint, so values outside 0–255 are not refused, where SQL
            // Server raises an overflow error.
            case "smallint": case "tinyint": return "tsql_int(" + x + ")::smallint";
            case "bigint": return "tsql_int(" + x + ")::bigint";
            case "decimal": case "numeric": return "(" + x + ")::numeric(" + (p == 0 ? 18 : p) + "," + s + ")";
            case "money": case "smallmoney": return "(" + x + ")::numeric(19,4)";
            case "float": return "(" + x + ")::float8";
            case "real": return "(" + x + ")::float4";
            case "bit": return "tsql_bit(" + x + ")";
            // datetimeoffset loses its offset here and in PgType, unlike SQL Server, which keeps
            // the offset with the value.
            case "datetime": case "datetime2": case "smalldatetime": case "datetimeoffset": return "tsql_datetime(" + x + ")";
            case "date": return "tsql_datetime(" + x + ")::date";
            case "time": return "(" + x + ")::time";
            case "uniqueidentifier": return "(" + x + ")::uuid";
            case "binary": case "varbinary": case "image": return "(" + x + ")::bytea";
        }
        throw NotSupported(dt);
    }

    // TRY_CAST / TRY_CONVERT: NULL instead of a conversion error
    string TryConvert(string x, DataTypeReference dt, string style)
    {
        var (kind, _, p, s) = TypeOf(dt);
        switch (kind)
        {
            case "int": case "smallint": case "tinyint": case "bigint":
                return "tsql_trynum((" + x + ")::text, true)::" + (kind == "bigint" ? "bigint" : kind == "int" ? "integer" : "smallint");
            case "decimal": case "numeric": case "money": case "float": case "real":
                return Convert("tsql_trynum((" + x + ")::text, false)", dt, style);
            case "datetime": case "datetime2": case "smalldatetime": case "date":
                return "tsql_trydate((" + x + ")::text)" + (kind == "date" ? "::date" : "");
        }
        return Convert(x, dt, style);
    }

    // kind, length (-1 = max, 0 = none), precision, scale
    public static (string kind, int len, int p, int s) TypeOf(DataTypeReference dt)
    {
        string kind = dt is SqlDataTypeReference sd ? sd.SqlDataTypeOption.ToString().ToLowerInvariant() : dt.Name.BaseIdentifier.Value.ToLowerInvariant();
        var ps = (dt as ParameterizedDataTypeReference)?.Parameters ?? new List<Literal>();
        int len = 0, p = 0, s = 0;
        if (ps.Count > 0) { if (ps[0].LiteralType == LiteralType.Max) len = -1; else { len = int.Parse(ps[0].Value); p = len; } }
        if (ps.Count > 1) s = int.Parse(ps[1].Value);
        if (kind == "sysname") { kind = "nvarchar"; len = 128; }
        // rowversion and timestamp become plain binary, so the column is not filled and changed on
        // each insert and update as SQL Server does.
        if (kind == "rowversion" || kind == "timestamp") kind = "binary";
        return (kind, len, p, s);
    }

    // A T-SQL column/variable type as a PostgreSQL type.
    public static string PgType(DataTypeReference dt)
    {
        var (kind, len, p, s) = TypeOf(dt);
        return kind switch
        {
            "char" or "nchar" => len > 0 ? "char(" + len + ")" : "char(1)",
            "varchar" or "nvarchar" => len > 0 ? "varchar(" + len + ")" : len == -1 ? "text" : "varchar(1)",
            "text" or "ntext" or "xml" or "sql_variant" => "text",
            "int" => "integer",
            "bigint" => "bigint",
            "smallint" or "tinyint" => "smallint",
            "decimal" or "numeric" => "numeric(" + (p == 0 ? 18 : p) + "," + s + ")",
            "money" => "numeric(19,4)",
            "smallmoney" => "numeric(10,4)",
            "float" => "double precision",
            "real" => "real",
            "bit" => "boolean",
            "datetime" or "datetime2" or "smalldatetime" or "datetimeoffset" => "timestamp",
            "date" => "date",
            "time" => "time",
            "uniqueidentifier" => "uuid",
            "binary" or "varbinary" or "image" => "bytea",
            _ => throw NotSupported(dt)
        };
    }

    // ---------- predicates ----------

    public string Bool(BooleanExpression b)
    {
        switch (b)
        {
            case BooleanComparisonExpression c:
                {
                    string op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=",
                        BooleanComparisonType.GreaterThan => ">",
                        BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=",
                        BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotEqualToBrackets => "<>",
                        BooleanComparisonType.NotEqualToExclamation => "<>",
                        BooleanComparisonType.NotLessThan => ">=",
                        BooleanComparisonType.NotGreaterThan => "<=",
                        BooleanComparisonType.IsDistinctFrom => "IS DISTINCT FROM",
                        BooleanComparisonType.IsNotDistinctFrom => "IS NOT DISTINCT FROM",
                        _ => throw NotSupported(c)
                    };
                    // datecol = '': SQL Server converts '' to the datetime 1900-01-01; typed as text, the empty string
                    // reaches the timestamp-text operators (an untyped '' would be read as a timestamp and refused).
                    string Side(ScalarExpression e) => e is StringLiteral { Value: "" } ? "''::text" : Expr(e);
                    return Side(c.FirstExpression) + " " + op + " " + Side(c.SecondExpression);
                }
            case BooleanBinaryExpression bb:
                return Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression);
            case BooleanNotExpression n:
                return "NOT (" + Bool(n.Expression) + ")";
            case BooleanParenthesisExpression p:
                return "(" + Bool(p.Expression) + ")";
            case BooleanIsNullExpression isn:
                return Expr(isn.Expression) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
            case InPredicate ip:
                return Expr(ip.Expression) + (ip.NotDefined ? " NOT IN (" : " IN (")
                    + (ip.Subquery != null ? Query(ip.Subquery.QueryExpression) : string.Join(", ", ip.Values.Select(Expr))) + ")";
            case LikePredicate lp when lp.SecondExpression is StringLiteral pat && pat.Value.Contains('[') && lp.EscapeExpression == null:
                {
                    // character classes: [0-9], [^a-z] -> SIMILAR TO, case-insensitive
                    var sb = new StringBuilder();
                    foreach (char ch in pat.Value.ToLowerInvariant())
                        sb.Append("|*+?(){}\\".IndexOf(ch) >= 0 ? "\\" + ch : ch.ToString());
                    return "lower((" + Expr(lp.FirstExpression) + ")::text) COLLATE \"default\"" + (lp.NotDefined ? " NOT SIMILAR TO " : " SIMILAR TO ") + Lit(sb.ToString());
                }
            case LikePredicate lp:
                return "(" + Expr(lp.FirstExpression) + ")::text COLLATE \"default\"" + (lp.NotDefined ? " NOT ILIKE " : " ILIKE ") + Expr(lp.SecondExpression)
                    + (lp.EscapeExpression != null ? " ESCAPE " + Expr(lp.EscapeExpression) : "");
            case BooleanTernaryExpression bt:
                return Expr(bt.FirstExpression) + (bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                    + Expr(bt.SecondExpression) + " AND " + Expr(bt.ThirdExpression);
            case ExistsPredicate ex:
                return "EXISTS (" + Query(ex.Subquery.QueryExpression) + ")";
            case SubqueryComparisonPredicate sq:
                {
                    string op = sq.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=",
                        BooleanComparisonType.GreaterThan => ">",
                        BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=",
                        BooleanComparisonType.LessThanOrEqualTo => "<=",
                        _ => "<>"
                    };
                    string q = sq.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.All ? " ALL " : " ANY ";
                    return Expr(sq.Expression) + " " + op + q + "(" + Query(sq.Subquery.QueryExpression) + ")";
                }
        }
        throw NotSupported(b);
    }

    // ---------- data modification ----------

    public string Insert(InsertSpecification ins, string returning)
    {
        var sb = new StringBuilder("INSERT INTO ").Append(Target(ins.Target, out _));
        if (ins.Columns.Count > 0) sb.Append(" (").Append(string.Join(", ", ins.Columns.Select(c => Id(c.MultiPartIdentifier.Identifiers.Last().Value)))).Append(")");
        switch (ins.InsertSource)
        {
            case ValuesInsertSource v when v.IsDefaultValues:
                sb.Append(" DEFAULT VALUES"); break;
            case ValuesInsertSource v:
                sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")")));
                break;
            case SelectInsertSource s:
                sb.Append(" ").Append(Query(s.Select)); break;
            default:
                throw NotSupported(ins.InsertSource);
        }
        if (ins.OutputClause != null) sb.Append(" RETURNING ").Append(Output(ins.OutputClause));
        else if (returning != null) sb.Append(" RETURNING ").Append(returning);
        return sb.ToString();
    }

    string Output(OutputClause oc) =>
        string.Join(", ", oc.SelectColumns.Select(el =>
        {
            if (el is SelectScalarExpression sc && sc.Expression is ColumnReferenceExpression c)
            {
                var ids = c.MultiPartIdentifier.Identifiers;
                string col = ids.Last().Value;
                return Id(col) + " AS " + Id(sc.ColumnName?.Value ?? col);
            }
            if (el is SelectStarExpression) return "*";
            throw NotSupported(el);
        }));

    string Target(TableReference t, out string name)
    {
        switch (t)
        {
            case NamedTableReference n: name = n.SchemaObject.BaseIdentifier.Value; return Obj(n.SchemaObject);
            case VariableTableReference v: name = v.Variable.Name; return TableVar(v.Variable.Name);
        }
        throw NotSupported(t);
    }

    // Finds the table reference in FROM that an UPDATE/DELETE target names (by alias or by table name).
    static NamedTableReference FindTarget(TableReference t, string name)
    {
        switch (t)
        {
            case NamedTableReference n:
                if (n.Alias != null ? n.Alias.Value.Equals(name, StringComparison.OrdinalIgnoreCase)
                    : n.SchemaObject.BaseIdentifier.Value.Equals(name, StringComparison.OrdinalIgnoreCase)) return n;
                return null;
            case JoinTableReference j:
                return FindTarget(j.FirstTableReference, name) ?? FindTarget(j.SecondTableReference, name);
            case JoinParenthesisTableReference jp:
                return FindTarget(jp.Join, name);
        }
        return null;
    }

    public string Update(UpdateSpecification u)
    {
        string target = Target(u.Target, out string tname);
        var sets = new List<(string col, string val)>();
        foreach (var sc in u.SetClauses)
        {
            if (sc is AssignmentSetClause a && a.Column != null && a.Variable == null)
            {
                string col = Id(a.Column.MultiPartIdentifier.Identifiers.Last().Value);
                string val = Expr(a.NewValue);
                if (a.AssignmentKind == AssignmentKind.AddEquals) val = col + " + " + val;
                else if (a.AssignmentKind == AssignmentKind.SubtractEquals) val = col + " - " + val;
                else if (a.AssignmentKind != AssignmentKind.Equals) throw NotSupported(sc);
                sets.Add((col, val));
            }
            else throw NotSupported(sc);
        }
        string where = u.WhereClause?.SearchCondition != null ? Bool(u.WhereClause.SearchCondition) : null;
        if (u.TopRowFilter != null && u.FromClause == null)
            where = "ctid IN (SELECT ctid FROM " + target + (where != null ? " WHERE " + where : "") + " LIMIT (" + Expr(u.TopRowFilter.Expression) + "))";
        if (u.FromClause == null)
            return "UPDATE " + target + " SET " + string.Join(", ", sets.Select(s => s.col + " = " + s.val)) + (where != null ? " WHERE " + where : "");
        NamedTableReference found = null;
        foreach (var tr in u.FromClause.TableReferences) found ??= FindTarget(tr, tname);
        if (found == null)
            return "UPDATE " + target + " SET " + string.Join(", ", sets.Select(s => s.col + " = " + s.val))
                + " FROM " + From(u.FromClause) + (where != null ? " WHERE " + where : "");
        // UPDATE a SET ... FROM T a JOIN ...: evaluate in a subquery over the original FROM, join back by ctid.
        string alias = Id(found.Alias?.Value ?? found.SchemaObject.BaseIdentifier.Value);
        var sb = new StringBuilder("UPDATE ").Append(Obj(found.SchemaObject)).Append(" AS __t SET ");
        sb.Append(string.Join(", ", sets.Select((s, i) => s.col + " = __s.__v" + i)));
        sb.Append(" FROM (SELECT ").Append(alias).Append(".ctid AS __ctid");
        for (int i = 0; i < sets.Count; i++) sb.Append(", ").Append(sets[i].val).Append(" AS __v").Append(i);
        sb.Append(" FROM ").Append(From(u.FromClause));
        if (where != null) sb.Append(" WHERE ").Append(where);
        sb.Append(") AS __s WHERE __t.ctid = __s.__ctid");
        return sb.ToString();
    }

    public string Delete(DeleteSpecification d)
    {
        string target = Target(d.Target, out string tname);
        string where = d.WhereClause?.SearchCondition != null ? Bool(d.WhereClause.SearchCondition) : null;
        if (d.TopRowFilter != null && d.FromClause == null)
            where = "ctid IN (SELECT ctid FROM " + target + (where != null ? " WHERE " + where : "") + " LIMIT (" + Expr(d.TopRowFilter.Expression) + "))";
        if (d.FromClause == null)
            return "DELETE FROM " + target + (where != null ? " WHERE " + where : "");
        NamedTableReference found = null;
        foreach (var tr in d.FromClause.TableReferences) found ??= FindTarget(tr, tname);
        if (found == null)
            return "DELETE FROM " + target + " USING " + From(d.FromClause) + (where != null ? " WHERE " + where : "");
        string alias = Id(found.Alias?.Value ?? found.SchemaObject.BaseIdentifier.Value);
        return "DELETE FROM " + Obj(found.SchemaObject) + " WHERE ctid IN (SELECT " + alias + ".ctid FROM " + From(d.FromClause)
            + (where != null ? " WHERE " + where : "") + ")";
    }

    // ---------- tables ----------

    public string CreateTable(string name, TableDefinition def, bool temp, Action<string> columnName)
    {
        var parts = new List<string>();
        foreach (var c in def.ColumnDefinitions)
        {
            columnName(c.ColumnIdentifier.Value);
            if (c.ComputedColumnExpression != null) throw NotSupported(c);
            string type = PgType(c.DataType);
            var sb = new StringBuilder(Id(c.ColumnIdentifier.Value)).Append(' ').Append(type);
            if (type == "text" || type.StartsWith("varchar") || type.StartsWith("char")) sb.Append(" COLLATE tsql_ci");
            // GENERATED BY DEFAULT accepts explicit values in an INSERT, whereas SQL Server
            // refuses them unless IDENTITY_INSERT is ON for the table.
            if (c.IdentityOptions != null)
            {
                string seed = c.IdentityOptions.IdentitySeed != null ? Expr(c.IdentityOptions.IdentitySeed) : "1";
                string inc = c.IdentityOptions.IdentityIncrement != null ? Expr(c.IdentityOptions.IdentityIncrement) : "1";
                sb.Append(" GENERATED BY DEFAULT AS IDENTITY (START WITH " + seed + " INCREMENT BY " + inc + ")");
            }
            if (c.DefaultConstraint != null) sb.Append(" DEFAULT ").Append(Expr(c.DefaultConstraint.Expression));
            foreach (var con in c.Constraints) sb.Append(' ').Append(Constraint(con, true));
            parts.Add(sb.ToString());
        }
        foreach (var con in def.TableConstraints) parts.Add(Constraint(con, false));
        return "CREATE " + (temp ? "TEMP " : "") + "TABLE " + Id(name) + " (" + string.Join(", ", parts.Where(p => p != "")) + ")";
    }

    public string Constraint(ConstraintDefinition con, bool inline)
    {
        // prefix is empty in both branches, so constraint names are dropped, unlike SQL Server,
        // where a named constraint can later be referred to by that name.
        string prefix = con.ConstraintIdentifier != null && !inline ? "" : "";
        switch (con)
        {
            case NullableConstraintDefinition n:
                return n.Nullable ? "NULL" : "NOT NULL";
            case UniqueConstraintDefinition u:
                return prefix + (u.IsPrimaryKey ? "PRIMARY KEY" : "UNIQUE")
                    + (inline ? "" : " (" + string.Join(", ", u.Columns.Select(c => Id(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
            // Only ON DELETE CASCADE and ON DELETE SET NULL are kept; ON DELETE SET DEFAULT and
            // all ON UPDATE actions are dropped, unlike SQL Server, which enforces them.
            case ForeignKeyConstraintDefinition fk:
                return (inline ? "" : "FOREIGN KEY (" + string.Join(", ", fk.Columns.Select(c => Id(c.Value))) + ") ")
                    + "REFERENCES " + Obj(fk.ReferenceTableName)
                    + (fk.ReferencedTableColumns.Count > 0 ? " (" + string.Join(", ", fk.ReferencedTableColumns.Select(c => Id(c.Value))) + ")" : "")
                    + (fk.DeleteAction == DeleteUpdateAction.Cascade ? " ON DELETE CASCADE" : fk.DeleteAction == DeleteUpdateAction.SetNull ? " ON DELETE SET NULL" : "");
            case CheckConstraintDefinition ck:
                return "CHECK (" + Bool(ck.CheckCondition) + ")";
            case DefaultConstraintDefinition df:
                return inline ? "DEFAULT " + Expr(df.Expression) : "";
        }
        throw NotSupported(con);
    }
}
