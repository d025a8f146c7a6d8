// Stand-in for SQL Server, engine side: one client connection. Control flow (variables, IF/WHILE, TRY/CATCH, EXEC of
// procedures, transactions) is interpreted here; every query is translated and run by PostgreSQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn.Engine
{
    internal sealed partial class PostgresSession : ISession, IBinder
    {
        private sealed class Var
        {
            public TType Type;
            public object Value = DBNull.Value;
            /// <summary>The temp table of a table variable.</summary>
            public string Table;
            /// <summary>The frame that made the table (a table passed on to sp_executesql or a procedure stays its caller's).</summary>
            public Frame Owner;
        }

        private sealed class Frame
        {
            public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            public Dictionary<string, string> TriggerTables;
            public string Procedure;
            public int Depth;
            /// <summary>#tables a procedure made: they go when it ends, as SQL Server's do.</summary>
            public readonly List<string> TempTables = new List<string>();
        }

        private sealed class ReturnSignal : Exception { public int Value; }
        private sealed class BreakSignal : Exception { }
        private sealed class ContinueSignal : Exception { }

        private readonly PostgresEngine _engine;
        private NpgsqlConnection _conn;
        private readonly NpgsqlConnectionStringBuilder _csb;
        private readonly string _app;
        private readonly string _initialDb;
        private IResultSink _sink;
        private Frame _frame = new Frame();
        private List<NpgsqlParameter> _params;
        private Dictionary<string, string> _bound;
        private int _tranCount;
        private long _tranId;
        private static long _nextTranId;
        private bool _savepoint;
        private bool _noCount, _fmtOnly, _xactAbort;
        private long _rowCount;
        private int _error, _tryDepth, _tableVars;
        private TsqlError _caught;
        private readonly HashSet<string> _identityInsert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public PostgresSession(PostgresEngine engine, NpgsqlConnection conn, NpgsqlConnectionStringBuilder csb, string app)
        {
            _engine = engine; _conn = conn; _csb = csb; _app = app;
            _initialDb = conn.Database;
        }

        public string Database => _conn.Database;
        public long TransactionId => _tranCount > 0 ? _tranId : 0;
        private string Db => _conn.Database;

        public void Dispose() => _conn.Dispose();

        // ---- ISession

        public void ExecuteBatch(string sql, IReadOnlyList<ParameterValue> parameters, IResultSink sink)
        {
            _sink = sink;
            Guard(() =>
            {
                var frame = new Frame();
                if (parameters != null)
                    foreach (var p in parameters) Declare(frame, p.Name, TType.From(p.Type ?? new ResultColumn { ClrType = p.Value?.GetType() ?? typeof(string) }), p.Value);
                RunText(sql, frame, parameters?.Where(p => p.IsOutput).ToList());
            });
        }

        public void ExecuteProcedure(string name, IReadOnlyList<ParameterValue> parameters, IResultSink sink)
        {
            _sink = sink;
            Guard(() =>
            {
                var status = Call(ProcName(name), parameters.Select(p => new Arg { Name = p.Name, Value = p.Value, Type = p.Type, Output = p.IsOutput, Param = p }).ToList());
                if (status.HasValue) sink.ReturnStatus(status.Value);
            });
        }

        /// <summary>A procedure's name without its database and schema parts or brackets.</summary>
        private static string ProcName(string name)
        {
            var m = Regex.Match(name.Trim(), @"(?:\[((?:[^\]]|\]\])*)\]|([^.\[\]]+))\s*$");
            return m.Success ? (m.Groups[1].Success ? m.Groups[1].Value.Replace("]]", "]") : m.Groups[2].Value.Trim()) : name;
        }

        public void BeginTransaction(System.Data.IsolationLevel level, IResultSink sink)
        {
            _sink = sink;
            Guard(() => Begin(level == System.Data.IsolationLevel.Serializable ? "SERIALIZABLE" : level == System.Data.IsolationLevel.RepeatableRead ? "REPEATABLE READ" : null));
        }

        public void CommitTransaction(IResultSink sink) { _sink = sink; Guard(() => Commit()); }
        public void RollbackTransaction(IResultSink sink) { _sink = sink; Guard(() => Rollback()); }

        /// <summary>Runs a request; what escapes it goes to the client as a SQL Server error.</summary>
        private void Guard(Action a)
        {
            try { a(); }
            catch (TsqlError e) { if (!e.Reported) Report(e); }
            catch (ReturnSignal) { }
            catch (BreakSignal) { }
            catch (ContinueSignal) { }
            catch (PostgresException e) { Report(Map(e)); }
            catch (NpgsqlException e) { Report(new TsqlError(e.IsTransient ? 233 : 50000, e.Message, 20)); }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is NotSupportedException
                || e is ArgumentException || e is InvalidOperationException)
            {
                Report(new TsqlError(50000, e.Message));
            }
        }

        /// <summary>sp_reset_connection; <paramref name="keepTransaction"/> (a pooled connection enlisted in a transaction) keeps an open transaction.</summary>
        public void Reset(bool keepTransaction = false)
        {
            if (!keepTransaction || _tranCount == 0)
            {
                if (_tranCount > 0) Raw("ROLLBACK");
                _tranCount = 0;
                _savepoint = false;
                Raw("DISCARD ALL");
                if (Db != _initialDb) Connect(_initialDb);
            }
            _noCount = _fmtOnly = _xactAbort = false;
            _identityInsert.Clear();
            _frame = new Frame();
        }

        public void BulkInsert(string table, TableValue rows, IResultSink sink)
        {
            _sink = sink;
            Guard(() =>
            {
                var pgName = TableName(table);
                var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var identity = new HashSet<string>();
                using (var cmd = new NpgsqlCommand("SELECT attname::text, format_type(atttypid, NULL), attidentity <> '' FROM pg_attribute WHERE attrelid = to_regclass($1) AND attnum > 0 AND NOT attisdropped", _conn))
                {
                    cmd.Parameters.Add(new NpgsqlParameter { Value = pgName });
                    using var r = cmd.ExecuteReader();
                    while (r.Read())
                    {
                        types[r.GetString(0)] = r.GetString(1);
                        if (r.GetBoolean(2)) identity.Add(r.GetString(0));
                    }
                }
                // An identity column's values are generated (SQL Server ignores the ones a bulk load sends unless told to keep them).
                var keep = Enumerable.Range(0, rows.Columns.Count).Where(i => !identity.Contains(Translator.Short(rows.Columns[i].Name.ToLowerInvariant()))).ToList();
                var cols = keep.Select(i => Translator.Short(rows.Columns[i].Name.ToLowerInvariant())).ToList();
                // SqlBulkCopy's default: no triggers and no constraint checks (PostgreSQL's replica role skips both).
                Protect();
                Raw("SET session_replication_role = replica");
                try
                {
                    using (var w = _conn.BeginBinaryImport($"COPY {pgName} ({string.Join(", ", cols.Select(c => "\"" + c.Replace("\"", "\"\"") + "\""))}) FROM STDIN (FORMAT BINARY)"))
                    {
                        foreach (var row in rows.Rows)
                        {
                            w.StartRow();
                            for (int i = 0; i < cols.Count; i++)
                            {
                                var pgType = types.TryGetValue(cols[i], out var t) ? t : "text";
                                var v = row[keep[i]];
                                if (v == null || v is DBNull) { w.WriteNull(); continue; }
                                w.Write(CopyValue(v, pgType), pgType);
                            }
                        }
                        w.Complete();
                    }
                }
                catch (Exception) when (_tranCount > 0)
                {
                    Raw("ROLLBACK TO SAVEPOINT __stmt");
                    throw;
                }
                finally { Raw("RESET session_replication_role"); }
                _rowCount = rows.Rows.Count;
                if (!_noCount) sink.RowsAffected(rows.Rows.Count);
            });
        }

        /// <summary>A table named as a client writes it ([db].[schema].[t], .[t], #t) as PostgreSQL's name.</summary>
        private string TableName(string name)
        {
            var parts = Regex.Matches(name, @"\[((?:[^\]]|\]\])*)\]|""((?:[^""]|"""")*)""|([^.\[\]""]+)|(?<=^|\.)(?=\.|$)")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value.Replace("]]", "]") : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value.Trim()).ToList();
            var table = parts.Count > 0 ? parts[parts.Count - 1] : name;
            var schema = parts.Count > 1 ? parts[parts.Count - 2] : "";
            var mapped = schema.Length == 0 ? MapTable(table) : null;
            if (mapped != null) return mapped;
            return schema.Length == 0 || table.StartsWith("#") ? Translator.Q(table) : Translator.Q(schema) + "." + Translator.Q(table);
        }

        private static object CopyValue(object v, string pgType)
        {
            switch (pgType)
            {
                case "citext": case "text": return Convert.ToString(v, CultureInfo.InvariantCulture);
                case "smallint": return Convert.ToInt16(v);
                case "integer": return Convert.ToInt32(v);
                case "bigint": return Convert.ToInt64(v);
                case "boolean": return Convert.ToBoolean(v);
                case "numeric": return Convert.ToDecimal(v);
                case "double precision": return Convert.ToDouble(v);
                case "real": return Convert.ToSingle(v);
                case "date": return v is DateTime d ? DateOnly.FromDateTime(d) : v;
            }
            if (pgType.EndsWith("with time zone") && !pgType.EndsWith("without time zone")) return TType.ToPg(v, NpgsqlDbType.TimestampTz);
            if (pgType.StartsWith("timestamp")) return TType.ToPg(v, NpgsqlDbType.Timestamp);
            return v;
        }

        // ---- batches

        private void RunText(string sql, Frame frame, List<ParameterValue> outputs)
        {
            var script = PostgresEngine.Parse(sql, out var errors);
            if (errors.Count > 0)
            {
                var e = errors[0];
                _sink.Error(e.Message.Contains("keyword") ? 156 : 102, 15, 1, e.Message);
                return;
            }
            var saved = _frame;
            _frame = frame;
            try
            {
                foreach (var batch in script.Batches)
                {
                    Guard(() => RunList(batch.Statements));
                }
                FixIdentities();
                if (outputs != null)
                    foreach (var p in outputs)
                        if (frame.Vars.TryGetValue(p.Name, out var v))
                            _sink.OutputParameter(new ParameterValue { Name = p.Name, Value = v.Value, Type = p.Type, IsOutput = true });
            }
            finally
            {
                DropTableVars(frame);
                _frame = saved;
            }
        }

        private void RunList(IEnumerable<TSqlStatement> list)
        {
            foreach (var s in list)
            {
                try
                {
                    Run(s);
                    if (!(s is IfStatement) && !(s is BeginEndBlockStatement) && !(s is WhileStatement) && !(s is TryCatchStatement)) _error = 0;
                }
                catch (TsqlError e)
                {
                    _error = e.Number;
                    if (_tryDepth > 0 || e.Reported) throw;
                    Report(e);
                    if (_xactAbort && _tranCount > 0) { Rollback(); e.AbortsBatch = true; }
                    if (e.AbortsBatch) throw;
                }
            }
        }

        private void Report(TsqlError e)
        {
            e.Reported = true;
            _sink.Error(e.Number, e.Severity, e.State, e.Message);
        }

        private void Run(TSqlStatement s)
        {
            switch (s)
            {
                case BeginEndBlockStatement b: RunList(b.StatementList.Statements); return;
                case DeclareVariableStatement d:
                    foreach (var el in d.Declarations)
                    {
                        var t = TType.From(el.DataType);
                        Declare(_frame, el.VariableName.Value, t, el.Value != null ? Eval(el.Value) : null);
                    }
                    return;
                case DeclareTableVariableStatement dt:
                    var tv = Declare(_frame, dt.Body.VariableName.Value, new TType { Name = "table" }, null);
                    CreateTable(tv.Table, dt.Body.Definition, true);
                    return;
                case SetVariableStatement sv: SetVariable(sv); return;
                case SelectStatement sel: Select(sel); return;
                case InsertStatement _: case UpdateStatement _: case DeleteStatement _: case MergeStatement _: Dml(s); return;
                case IfStatement i:
                    if (Condition(i.Predicate)) Run(i.ThenStatement);
                    else if (i.ElseStatement != null) Run(i.ElseStatement);
                    return;
                case WhileStatement w:
                    while (Condition(w.Predicate))
                    {
                        try { Run(w.Statement); }
                        catch (BreakSignal) { break; }
                        catch (ContinueSignal) { }
                    }
                    return;
                case BreakStatement _: throw new BreakSignal();
                case ContinueStatement _: throw new ContinueSignal();
                case ReturnStatement r: throw new ReturnSignal { Value = r.Expression != null ? Convert.ToInt32(TType.Int.Coerce(Eval(r.Expression))) : 0 };
                case TryCatchStatement tc:
                    _tryDepth++;
                    try { RunList(tc.TryStatements.Statements); }
                    catch (TsqlError e)
                    {
                        _tryDepth--;
                        var saved = _caught;
                        _caught = e;
                        try { RunList(tc.CatchStatements.Statements); }
                        finally { _caught = saved; }
                        return;
                    }
                    _tryDepth--;
                    return;
                case PrintStatement p: _sink.Info(0, Convert.ToString(TType.NVarChar.Coerce(Eval(p.Expression)) as string ?? "")); return;
                case RaiseErrorStatement re: RaiseError(re); return;
                case ThrowStatement th:
                    if (th.ErrorNumber == null)
                    {
                        if (_caught == null) throw new TsqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.", abortsBatch: true);
                        throw new TsqlError(_caught.Number, _caught.Message, _caught.Severity, _caught.State, true);
                    }
                    throw new TsqlError(Convert.ToInt32(TType.Int.Coerce(Eval(th.ErrorNumber))), Str(Eval(th.Message)), 16,
                        Convert.ToByte(TType.Int.Coerce(Eval(th.State))), true);
                case ExecuteStatement ex: Execute(ex.ExecuteSpecification); return;
                case BeginTransactionStatement _: Begin(null); return;
                case CommitTransactionStatement _: Commit(); return;
                case RollbackTransactionStatement rb:
                    if (rb.Name != null && _tranCount > 0 && _savepoints.Contains((rb.Name.Value ?? Str(Eval(rb.Name.ValueExpression)))))
                    {
                        Raw("ROLLBACK TO SAVEPOINT " + Translator.Q("u_" + (rb.Name.Value ?? Str(Eval(rb.Name.ValueExpression)))));
                        _savepoint = false;
                        return;
                    }
                    Rollback();
                    return;
                case SaveTransactionStatement sp:
                    var spn = (sp.Name.Value ?? Str(Eval(sp.Name.ValueExpression)));
                    // The statement savepoint goes first, so that releasing it later keeps this one.
                    Raw((_savepoint ? "RELEASE SAVEPOINT __stmt; " : "") + "SAVEPOINT " + Translator.Q("u_" + spn));
                    _savepoint = false;
                    _savepoints.Add(spn);
                    return;
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) _noCount = ps.IsOn;
                    if ((ps.Options & SetOptions.XactAbort) != 0) _xactAbort = ps.IsOn;
                    if ((ps.Options & SetOptions.FmtOnly) != 0) _fmtOnly = ps.IsOn;
                    return;
                case SetIdentityInsertStatement ii:
                    var tn = new Translator(this).Name(ii.Table);
                    if (ii.IsOn) _identityInsert.Add(tn);
                    else if (_identityInsert.Remove(tn)) FixIdentity(tn);
                    return;
                case SetTransactionIsolationLevelStatement _: case SetCommandStatement _: case SetRowCountStatement _: case SetStatisticsStatement _:
                case SetOffsetsStatement _: case SetErrorLevelStatement _: case SetTextSizeStatement _: case DbccStatement _:
                case EnableDisableTriggerStatement _: case CheckpointStatement _: case AlterDatabaseStatement _:
                case GrantStatement _: case DenyStatement _: case RevokeStatement _: case CreateUserStatement _: case AlterUserStatement _:
                    return;
                case UseStatement u: Use(u.DatabaseName.Value); return;
                case WaitForStatement wf:
                    if (wf.WaitForOption == WaitForOption.Delay && TimeSpan.TryParse(Str(Eval(wf.Parameter)), CultureInfo.InvariantCulture, out var delay))
                        System.Threading.Thread.Sleep(delay);
                    return;
                case TruncateTableStatement tt:
                    Sql($"TRUNCATE TABLE {new Translator(this).Name(tt.TableName)} RESTART IDENTITY");
                    return;
            }
            Ddl(s);
        }

        // ---- variables and expressions

        private Var Declare(Frame frame, string name, TType t, object value)
        {
            if (value is Var passed && passed.Table != null)
            {
                frame.Vars[name] = passed;
                return passed;
            }
            if (value is TableValue tvp && t.Name != "table") t = new TType { Name = "table", TableType = string.IsNullOrEmpty(tvp.TypeName) ? null : ProcName(tvp.TypeName) };
            if (t.Name == "table")
            {
                var v = new Var { Type = t, Table = Translator.Q($"{name}#{++_tableVars}"), Owner = frame };
                frame.Vars[name] = v;
                if (t.TableType != null && Module(t.TableType, "TT") is CreateTypeTableStatement def) CreateTable(v.Table, def.Definition, true);
                else if (value is TableValue cols)
                    Sql($"CREATE TEMP TABLE {v.Table} ({string.Join(", ", cols.Columns.Select((c, i) => Translator.Q(c.Name ?? "c" + i) + " " + TType.From(c).PgType))})");
                else if (t.TableType != null) throw new TsqlError(2715, $"Column, parameter, or variable: Cannot find data type {t.TableType}.");
                if (value is TableValue rows) FillTable(v.Table, rows);
                return v;
            }
            var var = new Var { Type = t, Value = value == null ? DBNull.Value : t.Coerce(value) };
            frame.Vars[name] = var;
            return var;
        }

        private void DropTableVars(Frame frame)
        {
            var tables = frame.Vars.Values.Where(v => v.Table != null && v.Owner == frame).Select(v => v.Table).Concat(frame.TempTables).ToList();
            if (tables.Count == 0 || _conn.State != ConnectionState.Open) return;
            try { Sql("DROP TABLE IF EXISTS " + string.Join(", ", tables)); }
            catch (TsqlError) { }
        }

        private void FillTable(string table, TableValue rows)
        {
            if (rows.Rows.Count == 0) return;
            var sb = new StringBuilder($"INSERT INTO {table} SELECT * FROM (VALUES ");
            var ps = new List<NpgsqlParameter>();
            for (int r = 0; r < rows.Rows.Count; r++)
            {
                sb.Append(r > 0 ? ", (" : "(");
                for (int c = 0; c < rows.Columns.Count; c++)
                {
                    var t = TType.From(rows.Columns[c]);
                    ps.Add(new NpgsqlParameter { Value = TType.ToPg(t.Coerce(rows.Rows[r][c]), t.DbType), NpgsqlDbType = t.DbType == NpgsqlDbType.Unknown ? NpgsqlDbType.Text : t.DbType });
                    sb.Append(c > 0 ? ", " : "").Append('$').Append(ps.Count);
                }
                sb.Append(')');
            }
            sb.Append(") v");
            Query(sb.ToString(), ps, null, false);
        }

        private Var Lookup(string name)
        {
            if (_frame.Vars.TryGetValue(name, out var v)) return v;
            throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".", abortsBatch: true);
        }

        public string Bind(string name)
        {
            if (_bound.TryGetValue(name, out var ph)) return ph;
            object value;
            TType type = TType.Int;
            switch (name.ToLowerInvariant())
            {
                case "@@rowcount": value = (int)_rowCount; break;
                case "@@trancount": value = _tranCount; break;
                case "@@error": value = _error; break;
                case "@@identity": return "tsql.scope_identity()";
                case "@@spid": case "@@spid()": value = _conn.ProcessID; break;
                case "@@nestlevel": value = _frame.Depth; break;
                case "@@fetch_status": value = -1; break;
                case "@@datefirst": value = 7; break;
                case "@@procid": value = 0; break;
                case "@@version": type = TType.NVarChar; value = "Microsoft SQL Server 2022 (stand-in on " + _conn.PostgreSqlVersion + ")"; break;
                case "@@servername": case "host_name": type = TType.NVarChar; value = Environment.MachineName; break;
                case "@@language": type = TType.NVarChar; value = "us_english"; break;
                case "app_name": type = TType.NVarChar; value = _app; break;
                case "xact_state": value = _tranCount > 0 ? 1 : 0; break;
                case "error_number": value = _caught?.Number; break;
                case "error_severity": value = (int?)_caught?.Severity; break;
                case "error_state": value = (int?)_caught?.State; break;
                case "error_line": value = _caught != null ? 1 : null; break;
                case "error_message": type = TType.NVarChar; value = _caught?.Message; break;
                case "error_procedure": type = TType.NVarChar; value = _caught?.Procedure; break;
                default:
                    var v = Lookup(name);
                    if (v.Table != null) return v.Table;
                    type = v.Type;
                    value = v.Value;
                    break;
            }
            var db = type.DbType;
            if (type.Name == "bit")
            {
                db = NpgsqlDbType.Integer;
                if (value is bool bv) value = bv ? 1 : 0;
            }
            _params.Add(new NpgsqlParameter { Value = TType.ToPg(value ?? DBNull.Value, db), NpgsqlDbType = db });
            ph = "$" + _params.Count;
            _bound[name] = ph;
            return ph;
        }

        public bool IsBit(string name) => !name.StartsWith("@@") && _frame.Vars.TryGetValue(name, out var v) && v.Type.Name == "bit";

        public string MapTable(string name)
        {
            if (name.StartsWith("@")) return Lookup(name).Table ?? throw new TsqlError(1087, $"Must declare the table variable \"{name}\".", abortsBatch: true);
            return _frame.TriggerTables != null && _frame.TriggerTables.TryGetValue(name, out var t) ? t : null;
        }

        private Translator NewTranslation()
        {
            _params = new List<NpgsqlParameter>();
            _bound = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            return new Translator(this);
        }

        private object Eval(ScalarExpression e)
        {
            switch (e)
            {
                case IntegerLiteral i: return long.TryParse(i.Value, out var l) ? (l <= int.MaxValue && l >= int.MinValue ? (object)(int)l : l) : decimal.Parse(i.Value, CultureInfo.InvariantCulture);
                case StringLiteral s: return s.Value;
                case NullLiteral _: return DBNull.Value;
                case NumericLiteral n: return decimal.Parse(n.Value, CultureInfo.InvariantCulture);
                case VariableReference v: return Lookup(v.Name).Value;
                case UnaryExpression u when u.UnaryExpressionType == UnaryExpressionType.Negative && u.Expression is IntegerLiteral il: return -(int)Convert.ToInt64(il.Value);
            }
            var t = NewTranslation();
            var sql = "SELECT " + t.Emit(e);
            return Scalar(sql);
        }

        private bool Condition(BooleanExpression b)
        {
            var t = NewTranslation();
            return Convert.ToInt32(Scalar($"SELECT CASE WHEN {t.Emit(b)} THEN 1 ELSE 0 END")) == 1;
        }

        private object Scalar(string sql)
        {
            object result = DBNull.Value;
            Query(sql, _params, r => { if (r.Read() && r.FieldCount > 0) result = ReadValue(r, 0, null); }, false);
            return result;
        }

        private static string Str(object o) => o == null || o is DBNull ? null : o is string s ? s : Convert.ToString(TType.NVarChar.Coerce(o));

        private void SetVariable(SetVariableStatement sv)
        {
            if (sv.Variable == null) throw new TsqlError(102, "Cursor variables are not supported by this stand-in.");
            var v = Lookup(sv.Variable.Name);
            if (sv.AssignmentKind == AssignmentKind.Equals) { v.Value = v.Type.Coerce(Eval(sv.Expression)); return; }
            var op = sv.AssignmentKind switch
            {
                AssignmentKind.AddEquals => BinaryExpressionType.Add,
                AssignmentKind.SubtractEquals => BinaryExpressionType.Subtract,
                AssignmentKind.MultiplyEquals => BinaryExpressionType.Multiply,
                AssignmentKind.DivideEquals => BinaryExpressionType.Divide,
                _ => BinaryExpressionType.Modulo,
            };
            v.Value = v.Type.Coerce(Eval(new BinaryExpression { BinaryExpressionType = op, FirstExpression = sv.Variable, SecondExpression = sv.Expression }));
        }

        private void RaiseError(RaiseErrorStatement re)
        {
            var first = Eval(re.FirstParameter);
            var severity = Convert.ToByte(TType.Int.Coerce(Eval(re.SecondParameter)));
            var state = Convert.ToByte(TType.Int.Coerce(Eval(re.ThirdParameter)));
            var args = re.OptionalParameters.Select(Eval).ToList();
            int number = 50000;
            string msg;
            if (first is string f)
            {
                int k = 0;
                msg = Regex.Replace(f, @"%[-+ 0#]*\d*(?:\.\d+)?(?:h|l)?([sdiuoxX%])", m =>
                {
                    if (m.Groups[1].Value == "%") return "%";
                    var a = k < args.Count ? args[k++] : null;
                    return a == null || a is DBNull ? "(null)" : Str(a);
                });
            }
            else
            {
                number = Convert.ToInt32(first);
                msg = $"Error {number}";
            }
            if (severity <= 10) { _sink.Info(number, msg); return; }
            throw new TsqlError(number, msg, severity, state);
        }

        // ---- queries

        private sealed class SetOperations : TSqlFragmentVisitor
        {
            public readonly List<BinaryQueryExpression> Found = new List<BinaryQueryExpression>();
            public override void Visit(BinaryQueryExpression node) => Found.Add(node);
        }

        /// <summary>Runs a statement; if it holds a UNION (at any depth) and fails on a type, again with the branches'
        /// columns converted to the type of higher precedence, as SQL Server converts them.</summary>
        private void WithSetTypes(TSqlStatement s, Action<Dictionary<SelectScalarExpression, string>> run)
        {
            var sets = new SetOperations();
            s.Accept(sets);
            if (sets.Found.Count == 0) { run(null); return; }
            try { run(null); }
            catch (TsqlError e) when (!e.Reported && (e.Number == 206 && Regex.IsMatch(e.Message, "(UNION|INTERSECT|EXCEPT) types") || e.Number == 245 || e.Number == 241))
            {
                var coerce = new Dictionary<SelectScalarExpression, string>();
                foreach (var set in sets.Found)
                {
                    try
                    {
                        foreach (var kv in UnionTypes(set)) coerce[kv.Key] = kv.Value;
                    }
                    catch (TsqlError) { } // a branch that can't be typed alone (it reads an outer query's columns)
                }
                if (coerce.Count == 0) throw;
                run(coerce);
            }
        }

        private void Select(SelectStatement sel) => WithSetTypes(sel, coerce => Select(sel, coerce));

        private void Select(SelectStatement sel, Dictionary<SelectScalarExpression, string> coerce)
        {
            var t = NewTranslation();
            t.Coerce = coerce;
            var sql = t.Emit(sel);
            if (sel.Into != null)
            {
                var into = t.Name(sel.Into);
                var temp = sel.Into.BaseIdentifier.Value.StartsWith("#") ? "TEMP " : "";
                Query($"CREATE {temp}TABLE {into} AS {sql} WITH NO DATA", _params, null, true);
                if (temp.Length > 0 && _frame.Procedure != null) _frame.TempTables.Add(into);
                Query($"INSERT INTO {into} {sql}", _params, null, true);
                _rowCount = _lastCount;
                CatalogNames(into, t.Names, sql);
                if (!_noCount) _sink.RowsAffected(_rowCount);
                return;
            }
            if (t.Assigned != null)
            {
                object[] last = null;
                long n = 0;
                Query(sql, _params, r => { while (r.Read()) { n++; last = new object[r.FieldCount]; for (int i = 0; i < r.FieldCount; i++) last[i] = ReadValue(r, i, null); } }, true);
                if (last != null)
                    for (int i = 0; i < t.Assigned.Count; i++)
                    {
                        var v = Lookup(t.Assigned[i]);
                        v.Value = v.Type.Coerce(last[i]);
                    }
                _rowCount = n;
                return;
            }
            Pending p = null;
            Query(sql, _params, r => p = Buffer(r, !_fmtOnly), true);
            Send(p, t.Names);
        }

        private static readonly string[] Precedence = { "boolean", "smallint", "integer", "bigint", "numeric", "real", "double precision", "timestamp without time zone" };

        /// <summary>For each column of a set operation: the branches' items whose PostgreSQL type is below the highest one, and that type.</summary>
        private Dictionary<SelectScalarExpression, string> UnionTypes(QueryExpression q)
        {
            var leaves = new List<QuerySpecification>();
            void Walk(QueryExpression e)
            {
                if (e is BinaryQueryExpression b) { Walk(b.FirstQueryExpression); Walk(b.SecondQueryExpression); }
                else if (e is QueryParenthesisExpression p) Walk(p.QueryExpression);
                else if (e is QuerySpecification qs) leaves.Add(qs);
            }
            Walk(q);
            var types = new List<List<string>>();
            foreach (var leaf in leaves)
            {
                var t = NewTranslation();
                var sql = t.Query(leaf, false);
                var names = new List<string>();
                Protect();
                try
                {
                    using var cmd = new NpgsqlCommand(sql, _conn);
                    foreach (var prm in _params) cmd.Parameters.Add(prm.Clone());
                    using var r = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                    for (int i = 0; i < r.FieldCount; i++) names.Add(r.GetDataTypeName(i));
                }
                catch (PostgresException e) { Recover(e); throw Map(e); }
                types.Add(names);
            }
            var result = new Dictionary<SelectScalarExpression, string>();
            for (int col = 0; col < types.Min(x => x.Count); col++)
            {
                var target = types.Select(x => x[col]).OrderByDescending(x => Array.IndexOf(Precedence, x)).First();
                if (Array.IndexOf(Precedence, target) < 0) continue;
                for (int l = 0; l < leaves.Count; l++)
                    if (types[l][col] != target && leaves[l].SelectElements[col] is SelectScalarExpression se) result[se] = target;
            }
            return result;
        }

        private void Dml(TSqlStatement s) => WithSetTypes(s, coerce => Dml(s, coerce));

        private void Dml(TSqlStatement s, Dictionary<SelectScalarExpression, string> coerce)
        {
            var t = NewTranslation();
            t.Coerce = coerce;
            var sql = t.Statement(s);
            if (_fmtOnly) return;
            Pending p = null;
            Query(sql, _params, r => { if (r.FieldCount > 0) p = Buffer(r, true); }, true);
            if (p != null) Send(p, t.Names);
            _rowCount = p != null ? p.Rows.Count : _lastCount;
            if (!_noCount) _sink.RowsAffected(_rowCount);
            RunTriggers();
        }

        private long _lastCount;

        /// <summary>Runs SQL in PostgreSQL, inside a savepoint when a transaction is open, PostgreSQL errors as SQL Server's.</summary>
        private void Query(string sql, List<NpgsqlParameter> ps, Action<NpgsqlDataReader> read, bool statement)
        {
            Protect();
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using var cmd = new NpgsqlCommand(sql, _conn);
                    foreach (var p in ps) cmd.Parameters.Add(p.Clone());
                    using var r = cmd.ExecuteReader(_fmtOnly && statement ? CommandBehavior.SchemaOnly : CommandBehavior.Default);
                    read?.Invoke(r);
                    while (r.NextResult()) { }
                    _lastCount = Math.Max(r.RecordsAffected, 0);
                    return;
                }
                catch (PostgresException e) when (attempt == 0 && (e.SqlState == "42P18" || e.SqlState == "42725" || e.SqlState == "42P08") && ps.Any(p => p.NpgsqlDbType == NpgsqlDbType.Unknown))
                {
                    // A parameter whose type PostgreSQL can't infer: send the strings as citext.
                    Recover(e);
                    foreach (var p in ps.Where(p => p.NpgsqlDbType == NpgsqlDbType.Unknown)) p.NpgsqlDbType = NpgsqlDbType.Citext;
                }
                catch (PostgresException e) when (EmptyLiteral(sql, e) is string converted)
                {
                    Recover(e);
                    sql = converted;
                }
                catch (PostgresException e) when (TimeOnly(e) is string time && ps.Any(p => p.Value as string == time))
                {
                    // A string of a time alone read as a datetime is that time on 1900-01-01, as SQL Server reads it.
                    Recover(e);
                    foreach (var p in ps.Where(p => p.Value as string == time)) p.Value = "1900-01-01 " + time;
                }
                catch (PostgresException e)
                {
                    Recover(e);
                    throw Map(e);
                }
            }
        }

        /// <summary>The SQL again with the literal '' that PostgreSQL failed to read as a number or date given as SQL Server
        /// converts it (0, 1900-01-01); null when the error is another one.</summary>
        private static string EmptyLiteral(string sql, PostgresException e)
        {
            int at = e.Position - 1;
            if (e.SqlState != "22P02" && e.SqlState != "22007" || !e.MessageText.EndsWith(": \"\"") || at < 0
                || string.CompareOrdinal(sql, at, "''", 0, 2) != 0 || at + 2 < sql.Length && sql[at + 2] == '\'') return null;
            var value = Regex.IsMatch(e.MessageText, "type (timestamp|date)") ? "'1900-01-01'"
                : Regex.IsMatch(e.MessageText, "type (integer|bigint|smallint|real|double precision)") ? "'0'" : null;
            return value == null ? null : sql.Substring(0, at) + value + sql.Substring(at + 2);
        }

        /// <summary>The value of a time alone (e.g. 12:00) that PostgreSQL failed to read as a datetime; null when the error is another one.</summary>
        private static string TimeOnly(PostgresException e)
        {
            var m = Regex.Match(e.MessageText, "^invalid input syntax for type timestamp: \"(\\s*\\d{1,2}:\\d{2}(:\\d{2}(\\.\\d+)?)?\\s*([AaPp][Mm])?\\s*)\"$");
            return e.SqlState == "22007" && m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>In a transaction every query runs after a savepoint, so that a failed one leaves the transaction usable.</summary>
        private void Protect()
        {
            if (_tranCount == 0) return;
            Raw(_savepoint ? "RELEASE SAVEPOINT __stmt; SAVEPOINT __stmt" : "SAVEPOINT __stmt");
            _savepoint = true;
        }

        private void Recover(PostgresException e)
        {
            if (_tranCount == 0) return;
            // A deadlock victim's transaction ends, as SQL Server's does.
            if (e.SqlState == "40P01") Rollback();
            else Raw("ROLLBACK TO SAVEPOINT __stmt");
        }

        private void Sql(string sql)
        {
            Protect();
            Raw(sql);
        }

        /// <summary>Runs SQL as it is (transaction control; no savepoint).</summary>
        private void Raw(string sql)
        {
            try
            {
                using var cmd = new NpgsqlCommand(sql, _conn);
                cmd.ExecuteNonQuery();
            }
            catch (PostgresException e)
            {
                if (_tranCount > 0 && _savepoint && !sql.StartsWith("ROLLBACK") && !sql.StartsWith("RELEASE") && !sql.StartsWith("SAVEPOINT")) Recover(e);
                throw Map(e);
            }
        }

        /// <summary>A result read from PostgreSQL, sent once the reader is closed (the catalog lookup needs the connection).</summary>
        private sealed class Pending
        {
            public List<(uint oid, short att, string pg, int? prec, int? scale, string name)> Cols = new List<(uint, short, string, int?, int?, string)>();
            public List<object[]> Rows = new List<object[]>();
        }

        private static Pending Buffer(NpgsqlDataReader r, bool rows)
        {
            var p = new Pending();
            var schema = r.GetColumnSchema();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var c = schema[i];
                p.Cols.Add((c.TableOID, c.ColumnAttributeNumber ?? 0, r.GetPostgresType(i).InternalName, c.NumericPrecision, c.NumericScale, r.GetName(i)));
            }
            if (rows)
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = ReadValue(r, i, null);
                    p.Rows.Add(row);
                }
            return p;
        }

        private void Send(Pending p, List<NameHint> hints)
        {
            LoadCatalog(p.Cols.Where(c => c.oid != 0).Select(c => c.oid));
            var n = p.Cols.Count;
            var cols = new ResultColumn[n];
            var conv = new TType[n];
            for (int i = 0; i < n; i++)
            {
                var c = p.Cols[i];
                var cat = c.oid != 0 && _engine.Columns.TryGetValue((Db, c.oid), out var cc) && cc.TryGetValue(c.att, out var col) ? col : null;
                var type = cat?.Type ?? TType.FromPg(c.pg);
                if (type.Name == "decimal" && cat == null && c.prec > 0)
                {
                    type.Precision = (byte)c.prec.Value;
                    type.Scale = (byte)(c.scale ?? 0);
                }
                conv[i] = type;
                cols[i] = type.ToColumn(ColumnName(i, n, hints, cat, c.name));
            }
            foreach (var row in p.Rows)
                for (int i = 0; i < n; i++) row[i] = conv[i].Coerce(row[i]);
            for (int i = 0; i < n; i++)
                if (cols[i].ClrType == typeof(decimal) && cols[i].Precision == 0)
                {
                    // numeric with no declared precision: as wide as its values need.
                    int scale = p.Rows.Select(x => x[i] is decimal d ? (int)((decimal.GetBits(d)[3] >> 16) & 0xFF) : 0).DefaultIfEmpty(0).Max();
                    cols[i].Precision = 38;
                    cols[i].Scale = (byte)Math.Min(scale, 18);
                }
            _sink.BeginResultSet(cols);
            foreach (var row in p.Rows) _sink.Row(row);
            _sink.EndResultSet(p.Rows.Count);
            _rowCount = p.Rows.Count;
        }

        private string ColumnName(int i, int count, List<NameHint> hints, CatalogColumn cat, string pgName)
        {
            NameHint? h = null;
            if (hints != null)
            {
                int star = hints.FindIndex(x => x.IsStar);
                if (star < 0 ? hints.Count == count && i < hints.Count : i < star) h = hints[i];
                else if (star >= 0 && hints.FindLastIndex(x => x.IsStar) is int last && i >= count - (hints.Count - 1 - last)) h = hints[hints.Count - (count - i)];
            }
            if (h.HasValue && h.Value.IsAlias) return h.Value.Name;
            // Between two stars the positions are unknown: an alias is found by the name PostgreSQL gives it.
            if (hints != null && hints.FirstOrDefault(x => x.IsAlias && Translator.Short(x.Name.ToLowerInvariant()) == pgName) is NameHint named && named.Name != null)
                return named.Name;
            // A column as the query wrote it keeps that name (SQL Server's rule); a star's columns are named as their tables wrote them.
            if (h.HasValue && !h.Value.IsStar && !string.IsNullOrEmpty(h.Value.Name)) return h.Value.Name;
            if (cat != null) return cat.Name;
            if (h.HasValue && !h.Value.IsStar) return h.Value.Name;
            if (pgName == "?column?") return "";
            // A name PostgreSQL gives in lower case (a table function's, a derived table's): as some table wrote it.
            var names = _engine.NameCase.GetOrAdd(Db, _ =>
            {
                var d = new Dictionary<string, string>();
                using var cmd = new NpgsqlCommand("SELECT attname::text, origname FROM tsql_cat.columns WHERE origname IS NOT NULL ORDER BY relid", _conn);
                using var r = cmd.ExecuteReader();
                while (r.Read()) d.TryAdd(r.GetString(0), r.GetString(1));
                return d;
            });
            return names.TryGetValue(pgName, out var orig) ? orig : pgName;
        }

        
        /// <summary>Loads the catalog entries of the tables a query's result reads (before the query runs, on a free connection).</summary>
        private void LoadCatalog(IEnumerable<uint> oids)
        {
            var missing = oids.Where(o => !_engine.Columns.ContainsKey((Db, o))).Distinct().ToArray();
            if (missing.Length == 0) return;
            using var cmd = new NpgsqlCommand("SELECT c.relid::bigint, a.attnum, c.origname, c.typename, c.maxlen, c.prec, c.scale FROM tsql_cat.columns c " +
                "JOIN pg_attribute a ON a.attrelid = c.relid AND a.attname = c.attname WHERE c.relid = ANY($1)", _conn);
            cmd.Parameters.Add(new NpgsqlParameter { Value = missing.Select(o => (long)o).ToArray(), NpgsqlDbType = NpgsqlDbType.Array | NpgsqlDbType.Bigint });
            var found = missing.ToDictionary(o => o, o => new Dictionary<int, CatalogColumn>());
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    found[(uint)r.GetInt64(0)][r.GetInt16(1)] = new CatalogColumn
                    {
                        Name = r.GetString(2),
                        Type = r.IsDBNull(3) ? null : new TType { Name = r.GetString(3), MaxLength = r.GetInt32(4), Precision = (byte)r.GetInt32(5), Scale = (byte)r.GetInt32(6) },
                    };
            foreach (var kv in found) _engine.Columns[(Db, kv.Key)] = kv.Value;
        }

        private static object ReadValue(NpgsqlDataReader r, int i, TType t)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            var pg = r.GetPostgresType(i).InternalName;
            object v = pg switch
            {
                "timestamptz" => r.GetFieldValue<DateTimeOffset>(i),
                "date" => r.GetFieldValue<DateTime>(i),
                "time" => r.GetFieldValue<TimeSpan>(i),
                "interval" => r.GetFieldValue<TimeSpan>(i),
                "oid" => (int)r.GetFieldValue<uint>(i),
                "unknown" => r.GetFieldValue<string>(i),
                "int4" or "int8" or "int2" or "bool" or "numeric" or "float4" or "float8" or "uuid" or "bytea" or "timestamp" or "text" or "citext" or "varchar" => r.GetValue(i),
                _ => r.GetValue(i) is var o && (o is string || o is int || o is long || o is short) ? o : Convert.ToString(o, CultureInfo.InvariantCulture),
            };
            return t == null ? v : t.Coerce(v);
        }
    }
}
