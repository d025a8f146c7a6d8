// Stand-in for SQL Server, engine side: T-SQL statements (ScriptDom's tree) written as PostgreSQL SQL. Nodes with no
// rule of their own are written token by token, their children through the rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Engine
{
    /// <summary>What the translation asks of the running session.</summary>
    internal interface IBinder
    {
        /// <summary>A variable (@x), a global (@@ROWCOUNT) or a session value (error_message) as a parameter placeholder.</summary>
        string Bind(string name);
        /// <summary>The PostgreSQL table a T-SQL table name stands for here (inserted/deleted in a trigger), else null.</summary>
        string MapTable(string name);
        /// <summary>A bit variable: bound as an integer (T-SQL mixes bit and int freely), selected as bit.</summary>
        bool IsBit(string name);
    }

    /// <summary>How a result column got its name in the query: an alias, a column, an unnamed expression, a star.</summary>
    internal struct NameHint
    {
        public string Name;
        public bool IsAlias, IsStar;
    }

    internal sealed class Translator
    {
        private readonly IBinder _binder;
        private readonly Dictionary<string, string> _prefixes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The names of the outermost select list (or OUTPUT list), for the result's column names.</summary>
        public List<NameHint> Names;
        private int _depth;

        public Translator(IBinder binder) { _binder = binder; }

        public static string Q(string id) => "\"" + Short(id.ToLowerInvariant()).Replace("\"", "\"\"") + "\"";

        /// <summary>PostgreSQL keeps 63 bytes of a name: a longer one ends in a hash of the whole, so that two stay apart.</summary>
        public static string Short(string id)
        {
            if (Encoding.UTF8.GetByteCount(id) <= 63) return id;
            uint h = 2166136261;
            foreach (var ch in id) h = (h ^ ch) * 16777619;
            var head = id.Substring(0, Math.Min(id.Length, 50));
            while (Encoding.UTF8.GetByteCount(head) > 50) head = head.Substring(0, head.Length - 1);
            return head + "$" + h.ToString("x8");
        }
        public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        public string Emit(TSqlFragment f)
        {
            if (f == null) return "";
            switch (f)
            {
                case Identifier id: return Q(id.Value);
                case SchemaObjectName n: return Name(n);
                case ColumnReferenceExpression c: return Column(c);
                case VariableReference v: return _binder.Bind(v.Name);
                case GlobalVariableExpression g: return _binder.Bind(g.Name);
                case StringLiteral s: return Lit(s.Value);
                case BinaryLiteral b: return "'\\x" + b.Value.Substring(2) + "'::bytea";
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case NullLiteral _: return "NULL";
                case DefaultLiteral _: return "DEFAULT";
                case Literal l: return l.Value;
                case FunctionCall fc: return Function(fc);
                case CastCall cc: return Cast(cc.Parameter, cc.DataType, null, false);
                case ConvertCall cv: return Cast(cv.Parameter, cv.DataType, cv.Style, false);
                case TryCastCall tc: return Cast(tc.Parameter, tc.DataType, null, true);
                case TryConvertCall tv: return Cast(tv.Parameter, tv.DataType, tv.Style, true);
                case UpdateCall _: return "true"; // UPDATE(col) in a trigger: which columns a statement set is not tracked
                case NextValueForExpression nv: return $"nextval({Lit(Name(nv.SequenceName))})";
                case CoalesceExpression ce: return $"coalesce({Fallbacks(ce.Expressions)})";
                case IIfCall iif: return $"(CASE WHEN {Emit(iif.Predicate)} THEN {Emit(iif.ThenExpression)} ELSE {Emit(iif.ElseExpression)} END)";
                case LeftFunctionCall lf: return $"(left({Args(lf.Parameters)}))::citext";
                case RightFunctionCall rf: return $"(right({Args(rf.Parameters)}))::citext";
                case ParameterlessCall pc: return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "tsql.getdate()" : "current_user::citext";
                case UnaryExpression ue when ue.UnaryExpressionType == UnaryExpressionType.Negative && ue.Expression is VariableReference:
                    return $"(-({Emit(ue.Expression)})::numeric)";
                case BinaryExpression be: return $"{Emit(be.FirstExpression)} {BinaryOp(be.BinaryExpressionType)} {Emit(be.SecondExpression)}";
                case BooleanComparisonExpression bc: return $"{Emit(bc.FirstExpression)} {CompareOp(bc.ComparisonType)} {Emit(bc.SecondExpression)}";
                case LikePredicate lp: return Like(lp);
                case ExistsPredicate ep: return "EXISTS (" + Query(ep.Subquery.QueryExpression, true) + ")";
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression, true) + ")";
                case QueryExpression q: return Query(q, false);
                case ExpressionWithSortOrder es: return Emit(es.Expression) + (es.SortOrder == SortOrder.Descending ? " DESC NULLS LAST" : " NULLS FIRST");
                case NamedTableReference nt: return Table(nt);
                case VariableTableReference vt: return _binder.MapTable(vt.Variable.Name) + Alias(vt.Alias);
                case QueryDerivedTable qd: return "(" + Query(qd.QueryExpression, true) + ")" + Alias(qd.Alias) + ColumnList(qd.Columns);
                case QualifiedJoin qj: return $"{Emit(qj.FirstTableReference)} {JoinType(qj.QualifiedJoinType)} {Emit(qj.SecondTableReference)} ON {Emit(qj.SearchCondition)}";
                case UnqualifiedJoin uj:
                    return uj.UnqualifiedJoinType switch
                    {
                        UnqualifiedJoinType.CrossApply => $"{Emit(uj.FirstTableReference)} CROSS JOIN LATERAL {Emit(uj.SecondTableReference)}",
                        UnqualifiedJoinType.OuterApply => $"{Emit(uj.FirstTableReference)} LEFT JOIN LATERAL {Emit(uj.SecondTableReference)} ON true",
                        _ => $"{Emit(uj.FirstTableReference)} CROSS JOIN {Emit(uj.SecondTableReference)}",
                    };
                case SelectStatement ss: return Select(ss);
                case TSqlStatement st: return Statement(st);
            }
            return Generic(f);
        }

        public string Statement(TSqlStatement st)
        {
            switch (st)
            {
                case SelectStatement ss: return Select(ss);
                case InsertStatement ins: return Insert(ins.InsertSpecification, ins.WithCtesAndXmlNamespaces);
                case UpdateStatement up: return Update(up.UpdateSpecification, up.WithCtesAndXmlNamespaces);
                case DeleteStatement del: return Delete(del.DeleteSpecification, del.WithCtesAndXmlNamespaces);
                case MergeStatement me: return Merge(me.MergeSpecification, me.WithCtesAndXmlNamespaces);
            }
            throw new TsqlError(102, $"Incorrect syntax near '{Text(st).Split(' ')[0]}'.");
        }

        // ---- generic: the node's tokens, its children through Emit

        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> ChildProps = new ConcurrentDictionary<Type, PropertyInfo[]>();

        private static IEnumerable<TSqlFragment> Children(TSqlFragment f)
        {
            var props = ChildProps.GetOrAdd(f.GetType(), t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && (typeof(TSqlFragment).IsAssignableFrom(p.PropertyType)
                    || (p.PropertyType.IsGenericType && typeof(TSqlFragment).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0])))).ToArray());
            foreach (var p in props)
            {
                var v = p.GetValue(f);
                if (v is TSqlFragment c) yield return c;
                else if (v is System.Collections.IEnumerable list)
                    foreach (var o in list)
                        if (o is TSqlFragment lc) yield return lc;
            }
        }

        private string Generic(TSqlFragment f)
        {
            var toks = f.ScriptTokenStream;
            var kids = Children(f).Where(c => c.FirstTokenIndex >= f.FirstTokenIndex && c.LastTokenIndex <= f.LastTokenIndex && c.FirstTokenIndex >= 0)
                .OrderBy(c => c.FirstTokenIndex).ThenByDescending(c => c.LastTokenIndex).ToList();
            var sb = new StringBuilder();
            int k = 0;
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex;)
            {
                while (k < kids.Count && kids[k].FirstTokenIndex < i) k++;
                if (k < kids.Count && kids[k].FirstTokenIndex == i && kids[k] != f)
                {
                    Append(sb, Emit(kids[k]));
                    i = kids[k].LastTokenIndex + 1;
                    k++;
                    continue;
                }
                Append(sb, Token(toks[i]));
                i++;
            }
            return sb.ToString();
        }

        // T-SQL ends a number where a letter follows (`spam <> 1AND ...`); PostgreSQL wants them apart.
        private static void Append(StringBuilder sb, string piece)
        {
            if (sb.Length > 0 && char.IsDigit(sb[sb.Length - 1]) && piece.Length > 0 && (char.IsLetter(piece[0]) || piece[0] == '_'))
                sb.Append(' ');
            sb.Append(piece);
        }

        private string Token(TSqlParserToken t)
        {
            switch (t.TokenType)
            {
                case TSqlTokenType.QuotedIdentifier: return Q(t.Text.Substring(1, t.Text.Length - 2));
                case TSqlTokenType.UnicodeStringLiteral: return t.Text.Substring(1);
                case TSqlTokenType.Variable: return _binder.Bind(t.Text);
                case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: return " ";
                case TSqlTokenType.Semicolon: return " ";
                case TSqlTokenType.Exists: return " "; // an ExistsPredicate writes its own EXISTS (its tokens start at the parenthesis)
                case TSqlTokenType.HexLiteral: return "'\\x" + t.Text.Substring(2) + "'::bytea";
            }
            return t.Text;
        }

        public static string Text(TSqlFragment f)
        {
            var sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex && i >= 0; i++) sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        // ---- names

        public string Name(SchemaObjectName n)
        {
            var b = n.BaseIdentifier.Value;
            var mapped = _binder.MapTable(b);
            if (mapped != null && n.SchemaIdentifier == null) return mapped;
            var schema = n.SchemaIdentifier?.Value;
            if ((schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) && (b.Equals("sysobjects", StringComparison.OrdinalIgnoreCase) || b.Equals("syscolumns", StringComparison.OrdinalIgnoreCase)))
                schema = "sys";
            if (schema == null || b.StartsWith("#")) return Q(b);
            if (schema.Equals("information_schema", StringComparison.OrdinalIgnoreCase)) schema = "tsql_is";
            return Q(schema) + "." + Q(b);
        }

        private string Column(ColumnReferenceExpression c)
        {
            var ids = c.MultiPartIdentifier?.Identifiers ?? new List<Identifier>();
            if (c.ColumnType == ColumnType.IdentityCol || c.ColumnType == ColumnType.RowGuidCol) throw new TsqlError(207, "Invalid column name '$IDENTITY'.");
            var parts = ids.Select(i => i.Value).ToList();
            if (parts.Count > 3) parts.RemoveRange(0, parts.Count - 3);
            if (parts.Count > 1 && _prefixes.TryGetValue(parts[0], out var repl))
            {
                parts.RemoveAt(0);
                var rest = c.ColumnType == ColumnType.Wildcard ? "*" : string.Join(".", parts.Select(Q));
                return repl == "" ? rest : repl + "." + rest;
            }
            if (parts.Count == 3 && parts[0].Equals("information_schema", StringComparison.OrdinalIgnoreCase)) parts[0] = "tsql_is";
            if (parts.Count >= 2 && _binder.MapTable(parts[parts.Count - 2]) is string m && (c.ColumnType == ColumnType.Wildcard ? parts.Count == 1 : parts.Count == 2))
                return m + "." + Q(parts[parts.Count - 1]);
            var s = string.Join(".", parts.Select(Q));
            if (c.ColumnType == ColumnType.Wildcard) return s.Length == 0 ? "*" : s + ".*";
            return s;
        }

        private string Alias(Identifier a) => a == null ? "" : " AS " + Q(a.Value);
        private string ColumnList(IList<Identifier> cols) => cols == null || cols.Count == 0 ? "" : " (" + string.Join(", ", cols.Select(Q2)) + ")";
        private static string Q2(Identifier i) => Q(i.Value);

        private string Table(NamedTableReference nt)
        {
            var name = nt.SchemaObject;
            var mapped = name.SchemaIdentifier == null ? _binder.MapTable(name.BaseIdentifier.Value) : null;
            if (mapped != null) return mapped + " AS " + Q(nt.Alias?.Value ?? name.BaseIdentifier.Value);
            return Name(name) + Alias(nt.Alias);
        }

        private static string JoinType(QualifiedJoinType t) => t switch
        {
            QualifiedJoinType.LeftOuter => "LEFT JOIN",
            QualifiedJoinType.RightOuter => "RIGHT JOIN",
            QualifiedJoinType.FullOuter => "FULL JOIN",
            _ => "JOIN",
        };

        // ---- expressions

        private static string BinaryOp(BinaryExpressionType t) => t switch
        {
            BinaryExpressionType.Add => "+",
            BinaryExpressionType.Subtract => "-",
            BinaryExpressionType.Multiply => "*",
            BinaryExpressionType.Divide => "/",
            BinaryExpressionType.Modulo => "%",
            BinaryExpressionType.BitwiseAnd => "&",
            BinaryExpressionType.BitwiseOr => "|",
            _ => "#",
        };

        private static string CompareOp(BooleanComparisonType t) => t switch
        {
            BooleanComparisonType.Equals => "=",
            BooleanComparisonType.GreaterThan => ">",
            BooleanComparisonType.LessThan => "<",
            BooleanComparisonType.GreaterThanOrEqualTo => ">=",
            BooleanComparisonType.LessThanOrEqualTo => "<=",
            BooleanComparisonType.NotLessThan => ">=",
            BooleanComparisonType.NotGreaterThan => "<=",
            _ => "<>",
        };

        private string Like(LikePredicate lp)
        {
            var not = lp.NotDefined ? " NOT" : "";
            if (lp.EscapeExpression != null) return $"{Emit(lp.FirstExpression)}{not} LIKE {Emit(lp.SecondExpression)} ESCAPE {Emit(lp.EscapeExpression)}";
            if (lp.SecondExpression is StringLiteral s && s.Value.Contains('['))
            {
                // [x] of one character matches it literally; other sets become a regular expression.
                var p = s.Value.Replace("\\", "\\\\");
                var simple = System.Text.RegularExpressions.Regex.Replace(p, @"\[(.)\]", "\\$1");
                if (!simple.Contains('[')) return $"{Emit(lp.FirstExpression)}{not} LIKE {Lit(simple)} ESCAPE '\\'";
                var re = "^" + System.Text.RegularExpressions.Regex.Replace(s.Value, @"\[[^\]]*\]|%|_|[.*+?^${}()|\\]", m =>
                    m.Value == "%" ? ".*" : m.Value == "_" ? "." : m.Value.StartsWith("[") ? m.Value.Replace("[^", "[^").Replace("\\", "\\\\") : "\\" + m.Value) + "$";
                return $"{Emit(lp.FirstExpression)}::text{(lp.NotDefined ? " !~*" : " ~*")} {Lit(re)}";
            }
            return $"{Emit(lp.FirstExpression)}{not} LIKE {Emit(lp.SecondExpression)} ESCAPE ''";
        }

        private string Args(IEnumerable<ScalarExpression> ps) => string.Join(", ", ps.Select(Emit));

        /// <summary>ISNULL/COALESCE arguments: a whole-number literal after the first takes the first one's type (bit, string or number).</summary>
        private string Fallbacks(IList<ScalarExpression> ps)
            => string.Join(", ", ps.Select((p, i) => i > 0 && p is IntegerLiteral il ? Lit(il.Value) : Emit(p)));

        private static readonly HashSet<string> Own = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "len", "datalength", "charindex", "stuff", "quotename", "isnumeric", "isdate", "square", "eomonth", "object_id", "object_name",
            "year", "month", "day", "getdate", "getutcdate", "scope_identity", "serverproperty", "databasepropertyex",
            "is_srvrolemember", "fileproperty", "columnproperty", "objectproperty", "todatetimeoffset", "switchoffset", "type_id", "col_name", "object_definition",
        };

        private static readonly HashSet<string> Texts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "substring", "ltrim", "rtrim", "trim", "replace", "upper", "lower", "reverse", "concat", "left", "right", "translate", "format",
        };

        private string Function(FunctionCall fc)
        {
            var name = fc.FunctionName.Value.ToLowerInvariant();
            var ps = fc.Parameters;
            if (fc.CallTarget is MultiPartIdentifierCallTarget mt)
                return string.Join(".", mt.MultiPartIdentifier.Identifiers.Skip(Math.Max(0, mt.MultiPartIdentifier.Count - 1)).Select(Q2)) + "." + Q(name) + "(" + Args(ps) + ")";
            string distinct = fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            string over = fc.OverClause != null ? " OVER " + Over(fc.OverClause) : "";
            switch (name)
            {
                case "isnull": return $"coalesce({Fallbacks(ps)})";
                case "getdate": case "sysdatetime": case "current_timestamp": return "tsql.getdate()";
                case "getutcdate": case "sysutcdatetime": return "tsql.getutcdate()";
                case "sysdatetimeoffset": return "statement_timestamp()";
                case "dateadd": case "datediff": case "datediff_big": case "datepart": case "datename":
                    var dates = ps.Skip(1).Select((p, i) => name == "dateadd" && i == 0 ? Emit(p) : Date(p));
                    return $"tsql.{(name == "datediff_big" ? "datediff" : name)}({Lit(Text(ps[0]).Trim('[', ']', '\''))}{(ps.Count > 1 ? ", " : "")}{string.Join(", ", dates)})";
                case "year": case "month": case "day": return $"tsql.{name}({Date(ps[0])})";
                case "newid": case "newsequentialid": return "gen_random_uuid()";
                case "count": return $"(count({distinct}{Args(ps)}){over})::int";
                case "count_big": return $"count({distinct}{Args(ps)}){over}";
                case "string_agg":
                    var order = fc.WithinGroupClause != null ? " ORDER BY " + string.Join(", ", fc.WithinGroupClause.OrderByClause.OrderByElements.Select(Emit)) : "";
                    return $"(string_agg(({Emit(ps[0])})::text, {Emit(ps[1])}{order}))::citext";
                case "db_name": return "current_database()::citext";
                case "user_name": case "suser_sname": case "suser_name": case "system_user": case "current_user": return "current_user::citext";
                case "app_name": case "host_name": case "error_message": case "error_number": case "error_severity": case "error_state":
                case "error_line": case "error_procedure": case "xact_state": case "@@spid":
                    return _binder.Bind(name);
                case "replicate": return $"(repeat({Args(ps)}))::citext";
                case "space": return $"(repeat(' ', {Args(ps)}))::citext";
                case "log": return ps.Count == 1 ? $"ln({Args(ps)})" : $"log({Emit(ps[1])}, {Emit(ps[0])})";
                case "log10": return $"log({Args(ps)})";
                case "rand": return "random()";
                case "char": case "nchar": return $"chr({Args(ps)})::citext";
                case "unicode": return $"ascii({Args(ps)})";
                case "round": return ps.Count == 3 ? $"tsql.round({Args(ps)})" : $"round({Args(ps)})";
                case "sum": case "avg" when ps.Count == 1 && distinct == "": return $"{name}({Args(ps)}){over}";
                case "patindex": return $"regexp_instr(({Emit(ps[1])})::text, tsql.likere({Emit(ps[0])}), 1, 1, 0, 'i')";
                case "checksum": case "binary_checksum": return $"hashtext(concat_ws('|', {Args(ps)}))";
                case "ident_current": return $"(SELECT last_value FROM pg_sequences WHERE sequencename = lower({Emit(ps[0])}) || '_' || lower((SELECT attname FROM pg_attribute WHERE attrelid = to_regclass(lower({Emit(ps[0])})) AND attidentity <> '' LIMIT 1)) || '_seq')::numeric";
            }
            if (Own.Contains(name)) return $"tsql.{name}({Args(ps)})";
            var call = $"{name}({distinct}{Args(ps)}){over}";
            return Texts.Contains(name) ? $"({call})::citext" : call;
        }

        /// <summary>A date argument: a string or a variable is read as a datetime, as SQL Server converts it.</summary>
        private string Date(ScalarExpression e) => e is StringLiteral || e is VariableReference ? $"({Emit(e)})::timestamp" : Emit(e);

        /// <summary>Whether an expression reads a column (else it is the same for every row).</summary>
        private static bool ReadsColumns(TSqlFragment f)
        {
            if (f is ColumnReferenceExpression) return true;
            return Children(f).Any(ReadsColumns);
        }

        private string Over(OverClause o)
        {
            var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + Args(o.Partitions));
            if (o.OrderByClause != null) parts.Add("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(Emit)));
            if (o.WindowFrameClause != null) parts.Add(Generic(o.WindowFrameClause));
            return "(" + string.Join(" ", parts) + ")";
        }

        private string Cast(ScalarExpression e, DataTypeReference dt, ScalarExpression style, bool tryCast)
        {
            var t = TType.From(dt);
            if (dt is SqlDataTypeReference sd && sd.Parameters.Count == 0 && t.IsString && t.MaxLength == 1) t.MaxLength = 30;
            var v = Emit(e);
            if (t.IsString)
            {
                var s = style != null ? $"tsql.fmt({v}, {Emit(style)})" : $"({v})::text";
                if (t.MaxLength > 0 && t.MaxLength < 8000) s = $"left({s}, {t.MaxLength})";
                return $"({s})::citext";
            }
            if (style != null && (t.ClrType == typeof(DateTime)))
                return $"tsql.todt(({v})::text, {Emit(style)})::{t.PgType}";
            if (tryCast) return $"tsql.try_cast(({v})::text, NULL::{t.PgType})";
            if (t.ClrType == typeof(int) || t.ClrType == typeof(long) || t.ClrType == typeof(short) || t.ClrType == typeof(byte))
                return $"CAST(tsql.toint({v}) AS {t.PgType})";
            if (t.Name == "bit" && !(e is IntegerLiteral)) return Convert(v, "boolean");
            return $"CAST({v} AS {t.PgType})";
        }

        // ---- queries

        private string Select(SelectStatement ss)
        {
            var with = With(ss.WithCtesAndXmlNamespaces);
            return with + Query(ss.QueryExpression, false);
        }

        private string With(WithCtesAndXmlNamespaces w)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            _depth++;
            var s = "WITH RECURSIVE " + string.Join(", ", w.CommonTableExpressions.Select(c =>
                Q(c.ExpressionName.Value) + ColumnList(c.Columns) + " AS (" + Query(c.QueryExpression, true) + ")")) + " ";
            _depth--;
            return s;
        }

        /// <summary>Select items to convert to another PostgreSQL type (a UNION's branches that disagree), as SQL Server converts.</summary>
        public Dictionary<SelectScalarExpression, string> Coerce;

        private static string Convert(string expr, string type) => type switch
        {
            "smallint" or "integer" or "bigint" => $"CAST(tsql.toint(({expr})::text) AS {type})",
            "timestamp without time zone" => $"(CASE WHEN ({expr})::text = '' THEN timestamp '1900-01-01' ELSE ({expr})::text::timestamp END)",
            "boolean" => $"(CASE WHEN trim(({expr})::text) = '' THEN false WHEN trim(({expr})::text) ~ '^[-+]?[0-9.]+$' THEN trim(({expr})::text)::numeric <> 0 ELSE ({expr})::text::boolean END)",
            _ => $"(({expr})::text)::{type}",
        };

        /// <summary>Variables a SELECT @v = ... assigns, in select-list order (set while translating such a query).</summary>
        public List<string> Assigned;

        public string Query(QueryExpression q, bool nested)
        {
            if (nested) _depth++;
            try
            {
                switch (q)
                {
                    case QuerySpecification qs: return Spec(qs);
                    case QueryParenthesisExpression qp: return "(" + Query(qp.QueryExpression, true) + ")" + OrderOffset(qp);
                    case BinaryQueryExpression bq:
                        var op = bq.BinaryQueryExpressionType switch
                        {
                            BinaryQueryExpressionType.Union => "UNION",
                            BinaryQueryExpressionType.Except => "EXCEPT",
                            _ => "INTERSECT",
                        } + (bq.All ? " ALL" : "");
                        var first = Query(bq.FirstQueryExpression, false);
                        _depth++;
                        var second = Query(bq.SecondQueryExpression, false);
                        _depth--;
                        return $"({first}) {op} ({second})" + OrderOffset(bq);
                }
                return Generic(q);
            }
            finally { if (nested) _depth--; }
        }

        private string OrderOffset(QueryExpression q)
        {
            var s = "";
            if (q.OrderByClause != null) s += " ORDER BY " + string.Join(", ", q.OrderByClause.OrderByElements.Select(Emit));
            if (q.OffsetClause != null)
            {
                s += " OFFSET (" + Emit(q.OffsetClause.OffsetExpression) + ")";
                if (q.OffsetClause.FetchExpression != null) s += " LIMIT (" + Emit(q.OffsetClause.FetchExpression) + ")";
            }
            return s;
        }

        private string Spec(QuerySpecification qs)
        {
            if (qs.ForClause is XmlForClause xf && _depth > 0) return XmlPath(qs);
            var top = _depth == 0;
            if (top) Names = new List<NameHint>();
            var sb = new StringBuilder("SELECT ");
            if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            var items = new List<string>();
            foreach (var el in qs.SelectElements)
            {
                switch (el)
                {
                    case SelectScalarExpression se:
                        var alias = se.ColumnName?.Value ?? (se.ColumnName?.ValueExpression as StringLiteral)?.Value;
                        var expr = Emit(se.Expression);
                        if (se.Expression is VariableReference vr && _binder.IsBit(vr.Name)) expr = $"({expr})::boolean";
                        if (Coerce != null && Coerce.TryGetValue(se, out var to)) expr = Convert(expr, to);
                        items.Add(alias != null ? expr + " AS " + Q(alias) : expr);
                        if (top) Names.Add(new NameHint
                        {
                            Name = alias ?? (se.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null ? cr.MultiPartIdentifier.Identifiers.Last().Value : ""),
                            IsAlias = alias != null,
                        });
                        break;
                    case SelectStarExpression st:
                        items.Add(st.Qualifier == null ? "*" : Column(new ColumnReferenceExpression { ColumnType = ColumnType.Wildcard, MultiPartIdentifier = st.Qualifier }));
                        if (top) Names.Add(new NameHint { IsStar = true });
                        break;
                    case SelectSetVariable sv:
                        items.Add(Emit(sv.Expression));
                        (Assigned ??= new List<string>()).Add(sv.Variable.Name);
                        break;
                }
            }
            sb.Append(string.Join(", ", items));
            if (qs.FromClause != null) sb.Append(" FROM ").Append(string.Join(", ", qs.FromClause.TableReferences.Select(Emit)));
            if (qs.WhereClause != null) sb.Append(" WHERE ").Append(Emit(qs.WhereClause.SearchCondition));
            if (qs.GroupByClause != null) sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(Emit)));
            if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Emit(qs.HavingClause.SearchCondition));
            sb.Append(OrderOffset(qs));
            if (qs.TopRowFilter != null && !qs.TopRowFilter.Percent)
                sb.Append(qs.TopRowFilter.WithTies ? $" FETCH FIRST ({Emit(qs.TopRowFilter.Expression)}) ROWS WITH TIES" : $" LIMIT ({Emit(qs.TopRowFilter.Expression)})");
            else if (qs.TopRowFilter != null && !(qs.TopRowFilter.Expression is IntegerLiteral hundred && hundred.Value == "100"))
            {
                // TOP n PERCENT: n percent of the rows the query finds, rounded up.
                var from = qs.FromClause != null ? " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(Emit)) : "";
                var where = qs.WhereClause != null ? " WHERE " + Emit(qs.WhereClause.SearchCondition) : "";
                sb.Append($" LIMIT (SELECT ceil(count(*) * ({Emit(qs.TopRowFilter.Expression)}) / 100.0)::bigint{from}{where})");
            }
            return sb.ToString();
        }

        /// <summary>(SELECT ',' + x FROM ... FOR XML PATH('')): the rows' values joined.</summary>
        private string XmlPath(QuerySpecification qs)
        {
            var values = qs.SelectElements.OfType<SelectScalarExpression>().Select(se => $"coalesce(({Emit(se.Expression)})::text, '')");
            var sb = new StringBuilder($"SELECT (string_agg({string.Join(" || ", values)}, ''");
            if (qs.OrderByClause != null) sb.Append(" ORDER BY ").Append(string.Join(", ", qs.OrderByClause.OrderByElements.Select(Emit)));
            sb.Append("))::citext");
            if (qs.FromClause != null) sb.Append(" FROM ").Append(string.Join(", ", qs.FromClause.TableReferences.Select(Emit)));
            if (qs.WhereClause != null) sb.Append(" WHERE ").Append(Emit(qs.WhereClause.SearchCondition));
            if (qs.GroupByClause != null) sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(Emit)));
            return sb.ToString();
        }

        // ---- DML

        private string Returning(OutputClause o, IList<SelectElement> els)
        {
            if (els == null) return "";
            var top = _depth == 0;
            if (top) Names = new List<NameHint>();
            var items = new List<string>();
            foreach (var el in els)
            {
                if (el is SelectScalarExpression se)
                {
                    var alias = se.ColumnName?.Value ?? (se.ColumnName?.ValueExpression as StringLiteral)?.Value;
                    var name = alias ?? (se.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
                    items.Add(Emit(se.Expression) + " AS " + Q(name.Length == 0 ? "column" + items.Count : name));
                    if (top) Names.Add(new NameHint { Name = name, IsAlias = alias != null });
                }
                else
                {
                    items.Add(Emit(el is SelectStarExpression st && st.Qualifier != null
                        ? new ColumnReferenceExpression { ColumnType = ColumnType.Wildcard, MultiPartIdentifier = st.Qualifier } : (TSqlFragment)el));
                    if (top) Names.Add(new NameHint { IsStar = true });
                }
            }
            return " RETURNING " + string.Join(", ", items);
        }

        /// <summary>A DML with OUTPUT ... INTO target: the DML as a CTE whose rows are inserted.</summary>
        private string OutputInto(string dml, OutputIntoClause oi)
        {
            var saved = Names;
            _depth++;
            var ret = Returning(null, oi.SelectColumns);
            _depth--;
            Names = saved;
            var cols = oi.IntoTableColumns.Count > 0 ? " (" + string.Join(", ", oi.IntoTableColumns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
            return $"WITH __dml AS ({dml}{ret}) INSERT INTO {Emit(oi.IntoTable)}{cols} SELECT * FROM __dml";
        }

        private string TargetName(TableReference t) => t switch
        {
            NamedTableReference nt => _binder.MapTable(nt.SchemaObject.BaseIdentifier.Value) ?? Name(nt.SchemaObject),
            VariableTableReference vt => _binder.MapTable(vt.Variable.Name),
            _ => Emit(t),
        };

        private string Insert(InsertSpecification s, WithCtesAndXmlNamespaces w)
        {
            var sb = new StringBuilder(With(w));
            sb.Append("INSERT INTO ").Append(TargetName(s.Target));
            if (s.Columns.Count > 0) sb.Append(" (").Append(string.Join(", ", s.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value)))).Append(")");
            _prefixes["inserted"] = "";
            try
            {
                switch (s.InsertSource)
                {
                    case ValuesInsertSource v when v.IsDefaultValues: sb.Append(" DEFAULT VALUES"); break;
                    case ValuesInsertSource v: sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(r => "(" + Args(r.ColumnValues) + ")"))); break;
                    case SelectInsertSource sel:
                        _depth++;
                        sb.Append(" ").Append(Query(sel.Select, false));
                        _depth--;
                        break;
                    default: throw new TsqlError(102, "INSERT ... EXEC is not supported by this stand-in.");
                }
                if (s.OutputIntoClause != null) return OutputInto(sb.ToString(), s.OutputIntoClause);
                return sb + Returning(s.OutputClause, s.OutputClause?.SelectColumns);
            }
            finally { _prefixes.Remove("inserted"); }
        }

        /// <summary>The table reference in FROM that a T-SQL UPDATE/DELETE target names (by alias or by table name).</summary>
        private static NamedTableReference FindTarget(TableReference r, string name, bool byTable = false)
        {
            switch (r)
            {
                case NamedTableReference nt:
                    var n = byTable ? nt.SchemaObject.BaseIdentifier.Value : nt.Alias?.Value ?? nt.SchemaObject.BaseIdentifier.Value;
                    return n.Equals(name, StringComparison.OrdinalIgnoreCase) ? nt : null;
                case JoinTableReference j: return FindTarget(j.FirstTableReference, name, byTable) ?? FindTarget(j.SecondTableReference, name, byTable);
                case JoinParenthesisTableReference p: return FindTarget(p.Join, name, byTable);
            }
            return null;
        }

        /// <summary>The target of UPDATE/DELETE ... FROM: the PostgreSQL table and the alias of its row in the FROM (null: not in it).</summary>
        private (string table, string alias, string rowAlias) Target(TableReference target, FromClause from)
        {
            var tn = target as NamedTableReference;
            if (from == null || tn == null) return (TargetName(target), tn?.Alias?.Value, null);
            var name = tn.SchemaObject.BaseIdentifier.Value;
            var found = (tn.SchemaObject.SchemaIdentifier == null ? from.TableReferences.Select(r => FindTarget(r, name)).FirstOrDefault(x => x != null) : null)
                ?? (tn.Alias == null ? from.TableReferences.Select(r => FindTarget(r, name, true)).FirstOrDefault(x => x != null) : null);
            if (found == null) return (TargetName(target), tn.Alias?.Value, null);
            return (TargetName(found), null, found.Alias?.Value ?? found.SchemaObject.BaseIdentifier.Value);
        }

        private string From(FromClause from) => string.Join(", ", from.TableReferences.Select(Emit));

        private string Update(UpdateSpecification s, WithCtesAndXmlNamespaces w)
        {
            var (table, alias, row) = Target(s.Target, s.FromClause);
            _prefixes["inserted"] = row != null ? "__t" : "";
            _prefixes["deleted"] = row != null ? "__t" : "";
            try
            {
                var cols = new List<string>();
                var vals = new List<string>();
                var direct = new List<bool>();
                foreach (var sc in s.SetClauses)
                {
                    if (!(sc is AssignmentSetClause a) || a.Column == null) throw new TsqlError(102, "UPDATE ... SET @variable is not supported by this stand-in.");
                    var col = Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value);
                    var current = a.Column.MultiPartIdentifier.Count > 1 || row == null ? Emit(a.Column) : Q(row) + "." + col;
                    var val = Emit(a.NewValue);
                    cols.Add(col);
                    direct.Add(a.AssignmentKind == AssignmentKind.Equals && !ReadsColumns(a.NewValue));
                    vals.Add(a.AssignmentKind switch
                    {
                        AssignmentKind.AddEquals => $"{current} + {val}",
                        AssignmentKind.SubtractEquals => $"{current} - {val}",
                        AssignmentKind.MultiplyEquals => $"{current} * {val}",
                        AssignmentKind.DivideEquals => $"{current} / {val}",
                        _ => val,
                    });
                }
                var where = s.WhereClause?.SearchCondition != null ? Emit(s.WhereClause.SearchCondition) : null;
                string sql;
                if (row != null)
                {
                    // The rows and new values come from the T-SQL FROM in a subquery; the target is matched by its row id.
                    // Values that read no column are set as they are (their type comes from the target column).
                    var sub = $"SELECT {Q(row)}.ctid AS __ctid{string.Concat(vals.Select((v, i) => direct[i] ? "" : $", {v} AS __v{i}"))} FROM {From(s.FromClause)}"
                        + (where != null ? " WHERE " + where : "") + (s.TopRowFilter != null ? $" LIMIT ({Emit(s.TopRowFilter.Expression)})" : "");
                    sql = With(w) + $"UPDATE {table} AS __t SET {string.Join(", ", cols.Select((c, i) => direct[i] ? $"{c} = {vals[i]}" : $"{c} = __s.__v{i}"))} FROM ({sub}) AS __s WHERE __t.ctid = __s.__ctid";
                }
                else
                {
                    where = Top(s.TopRowFilter, table, where);
                    sql = With(w) + $"UPDATE {table}{(alias != null ? " AS " + Q(alias) : "")} SET {string.Join(", ", cols.Select((c, i) => c + " = " + vals[i]))}"
                        + (s.FromClause != null ? " FROM " + From(s.FromClause) : "") + (where != null ? " WHERE " + where : "");
                }
                if (s.OutputIntoClause != null) return OutputInto(sql, s.OutputIntoClause);
                return sql + Returning(s.OutputClause, s.OutputClause?.SelectColumns);
            }
            finally { _prefixes.Remove("inserted"); _prefixes.Remove("deleted"); }
        }

        private string Top(TopRowFilter top, string table, string where)
            => top == null ? where : $"ctid IN (SELECT ctid FROM {table}{(where == null ? "" : " WHERE " + where)} LIMIT ({Emit(top.Expression)}))";

        private string Delete(DeleteSpecification s, WithCtesAndXmlNamespaces w)
        {
            var (table, alias, row) = Target(s.Target, s.FromClause);
            _prefixes["deleted"] = "";
            try
            {
                var where = s.WhereClause?.SearchCondition != null ? Emit(s.WhereClause.SearchCondition) : null;
                string sql;
                if (row != null)
                    sql = With(w) + $"DELETE FROM {table} WHERE ctid IN (SELECT {Q(row)}.ctid FROM {From(s.FromClause)}" + (where != null ? " WHERE " + where : "")
                        + (s.TopRowFilter != null ? $" LIMIT ({Emit(s.TopRowFilter.Expression)})" : "") + ")";
                else
                {
                    where = Top(s.TopRowFilter, table, where);
                    sql = With(w) + $"DELETE FROM {table}{(alias != null ? " AS " + Q(alias) : "")}" + (s.FromClause != null ? " USING " + From(s.FromClause) : "")
                        + (where != null ? " WHERE " + where : "");
                }
                if (s.OutputIntoClause != null) return OutputInto(sql, s.OutputIntoClause);
                return sql + Returning(s.OutputClause, s.OutputClause?.SelectColumns);
            }
            finally { _prefixes.Remove("deleted"); }
        }

        private string Merge(MergeSpecification m, WithCtesAndXmlNamespaces w)
        {
            var target = TargetName(m.Target);
            var talias = m.TableAlias?.Value ?? (m.Target as NamedTableReference)?.SchemaObject.BaseIdentifier.Value ?? "__t";
            if (m.OutputClause != null || m.OutputIntoClause != null)
                return MergeInsertOutput(m, w, target, talias);
            var sb = new StringBuilder(With(w));
            sb.Append($"MERGE INTO {target} AS {Q(talias)} USING {Emit(m.TableReference)} ON {Emit(m.SearchCondition)}");
            foreach (var ac in m.ActionClauses)
            {
                if (ac.Condition == MergeCondition.NotMatchedBySource) throw new TsqlError(102, "WHEN NOT MATCHED BY SOURCE is not supported by this stand-in.");
                sb.Append(ac.Condition == MergeCondition.Matched ? " WHEN MATCHED" : " WHEN NOT MATCHED");
                if (ac.SearchCondition != null) sb.Append(" AND ").Append(Emit(ac.SearchCondition));
                sb.Append(" THEN ");
                switch (ac.Action)
                {
                    case UpdateMergeAction u:
                        sb.Append("UPDATE SET ").Append(string.Join(", ", u.SetClauses.OfType<AssignmentSetClause>().Select(a =>
                            Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value) + " = " + Emit(a.NewValue))));
                        break;
                    case DeleteMergeAction _: sb.Append("DELETE"); break;
                    case InsertMergeAction i:
                        sb.Append("INSERT");
                        if (i.Columns.Count > 0) sb.Append(" (").Append(string.Join(", ", i.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value)))).Append(")");
                        sb.Append(i.Source is ValuesInsertSource vs && !vs.IsDefaultValues
                            ? " VALUES " + string.Join(", ", vs.RowValues.Select(r => "(" + Args(r.ColumnValues) + ")")) : " DEFAULT VALUES");
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>EF Core's batched insert: MERGE ... USING (VALUES ...) ON 1=0 WHEN NOT MATCHED THEN INSERT ... OUTPUT.</summary>
        private string MergeInsertOutput(MergeSpecification m, WithCtesAndXmlNamespaces w, string target, string talias)
        {
            var ins = m.ActionClauses.Select(a => a.Action).OfType<InsertMergeAction>().FirstOrDefault();
            if (m.ActionClauses.Count != 1 || ins == null) throw new TsqlError(102, "MERGE ... OUTPUT is supported for inserts only by this stand-in.");
            var src = m.TableReference as TableReferenceWithAlias;
            var salias = src?.Alias?.Value ?? "__s";
            var srcSql = Emit(m.TableReference);
            var cols = ins.Columns.Count > 0 ? " (" + string.Join(", ", ins.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
            var vals = ins.Source is ValuesInsertSource vs && vs.RowValues.Count == 1 ? Args(vs.RowValues[0].ColumnValues) : "*";
            var always = m.SearchCondition is BooleanComparisonExpression bc && Text(bc.FirstExpression) != Text(bc.SecondExpression) && bc.FirstExpression is Literal && bc.SecondExpression is Literal;
            var notExists = always ? "" : $" WHERE NOT EXISTS (SELECT 1 FROM {target} AS {Q(talias)} WHERE {Emit(m.SearchCondition)})";
            var sb = new StringBuilder(With(w).Length > 0 ? With(w).TrimEnd() + ", " : "WITH ");
            sb.Append($"__src AS (SELECT {Q(salias)}.*, row_number() OVER () AS __rn FROM {srcSql}), ");
            sb.Append($"__ins AS (INSERT INTO {target}{cols} SELECT {vals} FROM __src AS {Q(salias)}{notExists} ORDER BY {Q(salias)}.__rn RETURNING *), ");
            sb.Append("__insn AS (SELECT *, row_number() OVER () AS __rn FROM __ins) ");
            _prefixes["inserted"] = "__insn";
            _prefixes[salias] = "__s";
            try
            {
                if (m.OutputIntoClause != null)
                {
                    var into = OutputInto("", m.OutputIntoClause);
                    var list = into.Substring(into.IndexOf("RETURNING ", StringComparison.Ordinal) + 10);
                    list = list.Substring(0, list.IndexOf(") INSERT INTO ", StringComparison.Ordinal));
                    var rest = into.Substring(into.IndexOf(") INSERT INTO ", StringComparison.Ordinal) + 2);
                    rest = rest.Substring(0, rest.IndexOf(" SELECT * FROM __dml", StringComparison.Ordinal));
                    return sb + rest + $" SELECT {list} FROM __insn JOIN __src AS __s ON __s.__rn = __insn.__rn ORDER BY __insn.__rn";
                }
                var ret = Returning(m.OutputClause, m.OutputClause.SelectColumns).Substring(" RETURNING ".Length);
                return sb + $"SELECT {ret} FROM __insn JOIN __src AS __s ON __s.__rn = __insn.__rn ORDER BY __insn.__rn";
            }
            finally { _prefixes.Remove("inserted"); _prefixes.Remove(salias); }
        }
    }
}
