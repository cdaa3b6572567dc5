// Stand-in for Microsoft SQL Server: turns a T-SQL scalar or multi-statement table-valued function
// into a PL/pgSQL function, so that queries can call it row by row.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer;

class FunctionCompiler
{
    readonly List<string> decls = new();
    readonly StringBuilder body = new();
    Translator tr;
    string retTable, fname;
    int depth = 1;

    static string V(string name) => "v_" + name.TrimStart('@').ToLowerInvariant();

    public string Compile(FunctionStatementBody fb)
    {
        fname = fb.Name.BaseIdentifier.Value.ToLowerInvariant();
        tr = new Translator { Var = V, Global = g => "NULL", TableVar = n => Translator.Id(n + "_" + fname) };
        var pars = string.Join(", ", fb.Parameters.Select(p => V(p.VariableName.Value) + " " + Translator.PgType(p.DataType)));
        string returns;
        if (fb.ReturnType is ScalarFunctionReturnType sr)
            returns = Translator.PgType(sr.DataType);
        else
        {
            var tb = ((TableValuedFunctionReturnType)fb.ReturnType).DeclareTableVariableBody;
            retTable = tb.VariableName.Value;
            returns = "TABLE (" + string.Join(", ", tb.Definition.ColumnDefinitions.Select(c => Translator.Id(c.ColumnIdentifier.Value) + " " + Translator.PgType(c.DataType))) + ")";
            Line("DROP TABLE IF EXISTS " + tr.TableVar(retTable) + ";");
            Line(tr.CreateTable(retTable + "_" + fname, tb.Definition, true, _ => { }) + ";");
        }
        foreach (var s in fb.StatementList.Statements) Stmt(s);
        return "CREATE OR REPLACE FUNCTION " + Translator.Id(fname) + "(" + pars + ") RETURNS " + returns + " LANGUAGE plpgsql AS $body$\n"
            + "#variable_conflict use_column\nDECLARE\n" + string.Concat(decls.Select(d => "  " + d + "\n")) + "BEGIN\n" + body + "END $body$";
    }

    void Line(string s) => body.Append(new string(' ', depth * 2)).Append(s).Append('\n');

    void Stmt(TSqlStatement s)
    {
        switch (s)
        {
            case DeclareVariableStatement dv:
                foreach (var d in dv.Declarations)
                {
                    decls.Add(V(d.VariableName.Value) + " " + Translator.PgType(d.DataType) + ";");
                    if (d.Value != null) Line(V(d.VariableName.Value) + " := " + tr.Expr(d.Value) + ";");
                }
                return;
            case DeclareTableVariableStatement dt:
                Line("DROP TABLE IF EXISTS " + tr.TableVar(dt.Body.VariableName.Value) + ";");
                Line(tr.CreateTable(dt.Body.VariableName.Value + "_" + fname, dt.Body.Definition, true, _ => { }) + ";");
                return;
            case SetVariableStatement sv:
                {
                    string v = V(sv.Variable.Name), x = tr.Expr(sv.Expression);
                    Line(v + " := " + (sv.AssignmentKind switch
                    {
                        AssignmentKind.AddEquals => v + " + " + x,
                        AssignmentKind.SubtractEquals => v + " - " + x,
                        _ => x
                    }) + ";");
                    return;
                }
            case SelectStatement sel when sel.QueryExpression is QuerySpecification qs && qs.SelectElements.All(e => e is SelectSetVariable):
                // Becomes a PL/pgSQL SELECT ... INTO, which takes the first row and sets the
                // variables to NULL when no row comes back; SQL Server assigns from the last row
                // it reads and leaves the variables unchanged when there is none.
                Line(tr.WithCtes(sel.WithCtesAndXmlNamespaces) + tr.Query(qs) + " INTO " + string.Join(", ", qs.SelectElements.Cast<SelectSetVariable>().Select(e => V(e.Variable.Name))) + ";");
                return;
            case InsertStatement ins:
                Line(tr.Insert(ins.InsertSpecification, null) + ";");
                return;
            case UpdateStatement up:
                Line(tr.Update(up.UpdateSpecification) + ";");
                return;
            case DeleteStatement del:
                Line(tr.Delete(del.DeleteSpecification) + ";");
                return;
            case IfStatement ifs:
                Line("IF " + tr.Bool(ifs.Predicate) + " THEN");
                Block(ifs.ThenStatement);
                if (ifs.ElseStatement != null) { Line("ELSE"); Block(ifs.ElseStatement); }
                Line("END IF;");
                return;
            case WhileStatement ws:
                Line("WHILE " + tr.Bool(ws.Predicate) + " LOOP");
                Block(ws.Statement);
                Line("END LOOP;");
                return;
            case BeginEndBlockStatement be:
                foreach (var x in be.StatementList.Statements) Stmt(x);
                return;
            case BreakStatement:
                Line("EXIT;");
                return;
            case ContinueStatement:
                Line("CONTINUE;");
                return;
            case ReturnStatement rs:
                if (retTable != null) { Line("RETURN QUERY SELECT * FROM " + tr.TableVar(retTable) + ";"); Line("RETURN;"); }
                else Line("RETURN " + (rs.Expression != null ? tr.Expr(rs.Expression) : "NULL") + ";");
                return;
        }
        // Statement kinds not handled above, such as cursor declarations and fetches, which SQL
        // Server allows in a function, stop compilation here with SqlError 40000.
        throw new SqlError(40000, "Not supported in a function by the SQL Server stand-in: " + s.GetType().Name + " '" + Translator.Text(s) + "'");
    }

    void Block(TSqlStatement s)
    {
        depth++;
        int len = body.Length;
        Stmt(s);
        if (body.Length == len) Line("NULL;");
        depth--;
    }
}
