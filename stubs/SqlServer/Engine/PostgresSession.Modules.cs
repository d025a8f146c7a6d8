// Stand-in for SQL Server, engine side: procedures, triggers, transactions, DDL and PostgreSQL errors as SQL Server's.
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
    internal sealed partial class PostgresSession
    {
        private sealed class Arg
        {
            public string Name;
            public object Value;
            public ResultColumn Type;
            public bool Output;
            public ParameterValue Param;
            public VariableReference Target;
        }

        private readonly HashSet<string> _savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // ---- EXEC

        private void Execute(ExecuteSpecification spec)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableStringList sl:
                    var sql = string.Concat(sl.Strings.Select(x => Str(Eval(x))));
                    RunNested(sql, new Frame { Depth = _frame.Depth + 1, TriggerTables = _frame.TriggerTables });
                    return;
                case ExecutableProcedureReference pr:
                    var name = pr.ProcedureReference.ProcedureReference?.Name.BaseIdentifier.Value
                        ?? Str(Lookup(pr.ProcedureReference.ProcedureVariable.Name).Value);
                    var args = pr.Parameters.Select(p => new Arg
                    {
                        Name = p.Variable?.Name,
                        Value = p.ParameterValue is ColumnReferenceExpression c && c.MultiPartIdentifier?.Count == 1
                            ? c.MultiPartIdentifier.Identifiers[0].Value : p.ParameterValue is DefaultLiteral ? null
                            : p.ParameterValue is VariableReference vr && Lookup(vr.Name) is Var tv && tv.Table != null ? tv : Eval(p.ParameterValue),
                        Output = p.IsOutput,
                        Target = p.IsOutput ? p.ParameterValue as VariableReference : null,
                    }).ToList();
                    var status = Call(name, args);
                    foreach (var a in args.Where(a => a.Target != null))
                    {
                        var v = Lookup(a.Target.Name);
                        v.Value = v.Type.Coerce(a.Value);
                    }
                    if (spec.Variable != null) Lookup(spec.Variable.Name).Value = status ?? 0;
                    return;
            }
        }

        /// <summary>Runs T-SQL text (EXEC(@sql), sp_executesql) in its own variable scope; errors go to the caller.</summary>
        private void RunNested(string sql, Frame frame)
        {
            var script = PostgresEngine.Parse(sql, out var errors);
            if (errors.Count > 0) throw new TsqlError(errors[0].Message.Contains("keyword") ? 156 : 102, errors[0].Message, 15);
            var saved = _frame;
            _frame = frame;
            try
            {
                foreach (var b in script.Batches)
                {
                    try { RunList(b.Statements); }
                    catch (ReturnSignal) { }
                }
            }
            finally
            {
                DropTableVars(frame);
                _frame = saved;
            }
        }

        /// <summary>A stored procedure (the catalog's, or a system one the clients call); its return status.</summary>
        private int? Call(string name, List<Arg> args)
        {
            var lname = name.ToLowerInvariant();
            switch (lname)
            {
                case "sp_executesql":
                    var frame = new Frame { Depth = _frame.Depth + 1 };
                    var outputs = new List<(Arg arg, string var)>();
                    if (args.Count > 1 && Str(args[1].Value) is string decl && decl.Trim().Length > 0)
                    {
                        var ps = ParseParameters(decl);
                        for (int i = 0; i < ps.Count; i++)
                        {
                            var pn = ps[i].VariableName.Value;
                            var arg = args.Skip(2).FirstOrDefault(a => string.Equals(a.Name, pn, StringComparison.OrdinalIgnoreCase)) ?? (args.Count > i + 2 && args[i + 2].Name == null ? args[i + 2] : null);
                            Declare(frame, pn, TType.From(ps[i].DataType), arg?.Value ?? (ps[i].Value != null ? Eval(ps[i].Value) : null));
                            if (arg != null && arg.Output) outputs.Add((arg, pn));
                        }
                    }
                    RunNested(Str(args[0].Value), frame);
                    foreach (var (arg, pn) in outputs) SetOutput(arg, frame.Vars[pn].Value);
                    return null;
                case "sp_tablecollations_100":
                    NewTranslation();
                    _params.Add(new NpgsqlParameter { Value = TableName(Str(args[0].Value)), NpgsqlDbType = NpgsqlDbType.Text });
                    var sql = "SELECT a.attnum::int AS colid, coalesce(c.origname, a.attname::text)::citext AS name, " +
                        "CASE WHEN a.atttypid IN ('citext'::regtype, 'text'::regtype) THEN '\\x0904d00034'::bytea END AS tds_collation_100, " +
                        "CASE WHEN a.atttypid IN ('citext'::regtype, 'text'::regtype) THEN 'SQL_Latin1_General_CP1_CI_AS'::citext END AS collation_name " +
                        "FROM pg_attribute a LEFT JOIN tsql_cat.columns c ON c.relid = a.attrelid AND c.attname = a.attname " +
                        "WHERE a.attrelid = to_regclass($1) AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum";
                    Pending p = null;
                    Query(sql, _params, r => p = Buffer(r, true), true);
                    Send(p, null);
                    return 0;
                case "sp_spaceused":
                    // The database's size (or a table's with @objname), as PostgreSQL measures it, in SQL Server's columns.
                    NewTranslation();
                    var obj = args.Count > 0 ? Str(args[0].Value) : null;
                    string space;
                    if (obj == null)
                        space = "SELECT current_database()::citext AS database_name, (round(pg_database_size(current_database()) / 1048576.0, 2) || ' MB')::citext AS database_size, " +
                            "'0.00 MB'::citext AS \"unallocated space\"";
                    else
                    {
                        _params.Add(new NpgsqlParameter { Value = TableName(obj), NpgsqlDbType = NpgsqlDbType.Text });
                        space = "SELECT c.relname::citext AS name, greatest(c.reltuples, 0)::bigint::text::citext AS rows, " +
                            "(pg_total_relation_size(c.oid) / 1024 || ' KB')::citext AS reserved, (pg_relation_size(c.oid) / 1024 || ' KB')::citext AS data, " +
                            "(pg_indexes_size(c.oid) / 1024 || ' KB')::citext AS index_size, '0 KB'::citext AS unused FROM pg_class c WHERE c.oid = to_regclass($1)";
                    }
                    Pending sp = null;
                    Query(space, _params, r => sp = Buffer(r, true), true);
                    Send(sp, null);
                    return 0;
                case "sp_helptext":
                    // A module's text (procedure, view, function, trigger) as rows of one column, line by line.
                    var module = ProcName(Str(args.Count > 0 ? args[0].Value : null) ?? "");
                    string definition;
                    using (var cmd = new NpgsqlCommand("SELECT definition FROM tsql_cat.objects WHERE name = $1::citext AND definition IS NOT NULL", _conn))
                    {
                        cmd.Parameters.Add(new NpgsqlParameter { Value = module });
                        definition = cmd.ExecuteScalar() as string;
                    }
                    if (definition == null) throw new TsqlError(15009, $"The object '{module}' does not exist in database '{Db}' or is invalid for this operation.");
                    var text = new Pending();
                    text.Cols.Add((0, 0, "text", null, null, "Text"));
                    foreach (Match line in Regex.Matches(definition, @"[^\n]*\n|[^\n]+$")) text.Rows.Add(new object[] { line.Value });
                    Send(text, null);
                    return 0;
                case "sp_reset_connection": Reset(); return null;
                case "sp_getapplock": case "sp_releaseapplock": return AppLock(lname == "sp_getapplock", args);
                case "sp_addsrvrolemember":
                    // sysadmin is PostgreSQL's superuser; the other server roles have no counterpart here.
                    if (string.Equals(Str(args.FirstOrDefault(a => string.Equals(a.Name, "@rolename", StringComparison.OrdinalIgnoreCase))?.Value ?? (args.Count > 1 ? args[1].Value : null)), "sysadmin", StringComparison.OrdinalIgnoreCase))
                        Sql($"ALTER ROLE {Translator.Q(Str(args.FirstOrDefault(a => string.Equals(a.Name, "@loginame", StringComparison.OrdinalIgnoreCase))?.Value ?? args[0].Value))} SUPERUSER");
                    return 0;
            }
            var proc = Module(name, "P") as ProcedureStatementBodyBase
                ?? throw new TsqlError(2812, $"Could not find stored procedure '{name}'.");
            var f = new Frame { Depth = _frame.Depth + 1, Procedure = name };
            if (f.Depth > 32) throw new TsqlError(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).", abortsBatch: true);
            var outs = new List<(Arg, string)>();
            for (int i = 0; i < proc.Parameters.Count; i++)
            {
                var pp = proc.Parameters[i];
                var pn = pp.VariableName.Value;
                var arg = args.FirstOrDefault(a => string.Equals(a.Name, pn, StringComparison.OrdinalIgnoreCase)) ?? (i < args.Count && args[i].Name == null ? args[i] : null);
                if (arg == null && pp.Value == null)
                    throw new TsqlError(201, $"Procedure or function '{name}' expects parameter '{pn}', which was not supplied.");
                var type = TType.From(pp.DataType);
                var value = arg != null && !(arg.Value == null && arg.Param == null && pp.Value != null) ? arg.Value : Eval(pp.Value);
                Declare(f, pn, type, value);
                if (arg != null && (arg.Output || pp.Modifier == ParameterModifier.Output) && arg.Output) outs.Add((arg, pn));
            }
            var saved = (_frame, _noCount);
            _frame = f;
            int status = 0;
            try
            {
                RunList(proc.StatementList?.Statements ?? new List<TSqlStatement>());
            }
            catch (ReturnSignal r) { status = r.Value; }
            catch (TsqlError e) { e.Procedure ??= name; throw; }
            finally
            {
                DropTableVars(f);
                (_frame, _noCount) = saved;
            }
            foreach (var (arg, pn) in outs) SetOutput(arg, f.Vars[pn].Value);
            return status;
        }

        /// <summary>sp_getapplock / sp_releaseapplock as PostgreSQL advisory locks (session or transaction, shared or exclusive).</summary>
        private int AppLock(bool acquire, List<Arg> args)
        {
            string A(string n, int i) => Str(args.FirstOrDefault(a => string.Equals(a.Name, n, StringComparison.OrdinalIgnoreCase))?.Value ?? (i < args.Count && args[i].Name == null ? args[i].Value : null));
            var resource = A("@Resource", 0);
            var session = string.Equals(A("@LockOwner", acquire ? 2 : 1) ?? "Transaction", "Session", StringComparison.OrdinalIgnoreCase);
            if (!session && _tranCount == 0) throw new TsqlError(1223, "Cannot release the application lock because it is not currently held.");
            var kind = (session ? "" : "_xact") + (string.Equals(A("@LockMode", 1), "Shared", StringComparison.OrdinalIgnoreCase) ? "_shared" : "");
            _params = new List<NpgsqlParameter> { new NpgsqlParameter { Value = resource, NpgsqlDbType = NpgsqlDbType.Text } };
            if (!acquire)
            {
                var held = Scalar("SELECT pg_advisory_unlock(hashtext($1)) OR pg_advisory_unlock_shared(hashtext($1))");
                return held is true ? 0 : -999;
            }
            var timeout = int.TryParse(A("@LockTimeout", 3), out var t) ? t : -1;
            var until = DateTime.UtcNow.AddMilliseconds(timeout < 0 ? int.MaxValue : timeout);
            while (true)
            {
                if (Scalar($"SELECT pg_try_advisory{kind}_lock(hashtext($1))") is true) return 0;
                if (DateTime.UtcNow >= until) return -1;
                System.Threading.Thread.Sleep(50);
            }
        }

        private void SetOutput(Arg arg, object value)
        {
            arg.Value = value;
            if (arg.Param != null) _sink.OutputParameter(new ParameterValue { Name = arg.Param.Name, Type = arg.Param.Type, IsOutput = true, Value = value });
        }

        private static IList<ProcedureParameter> ParseParameters(string decl)
        {
            var script = PostgresEngine.Parse($"CREATE PROCEDURE __p {decl} AS RETURN", out var errors);
            if (errors.Count > 0) throw new TsqlError(102, errors[0].Message, 15);
            return ((CreateProcedureStatement)script.Batches[0].Statements[0]).Parameters;
        }

        /// <summary>A module of the catalog (procedure, table type, function, trigger), parsed once.</summary>
        private TSqlFragment Module(string name, string kind)
        {
            var key = (Db, kind + ":" + name.ToLowerInvariant());
            if (_engine.Modules.TryGetValue(key, out var m)) return m;
            using (var cmd = new NpgsqlCommand("SELECT definition FROM tsql_cat.objects WHERE name = $1::citext AND kind = $2", _conn))
            {
                cmd.Parameters.Add(new NpgsqlParameter { Value = name });
                cmd.Parameters.Add(new NpgsqlParameter { Value = kind });
                if (!(cmd.ExecuteScalar() is string text)) return null;
                var script = PostgresEngine.Parse(text, out _);
                m = script.Batches[0].Statements[0];
            }
            _engine.Modules[key] = m;
            return m;
        }

        // ---- triggers

        /// <summary>After a DML: the T-SQL triggers of the tables PostgreSQL's capture triggers saw change.</summary>
        private void RunTriggers()
        {
            if (!_engine.HasTriggers.TryGetValue(Db, out var any) || !any) return;
            _params = new List<NpgsqlParameter>();
            var fired = Scalar("SELECT current_setting('tsql.fired', true)") as string;
            if (string.IsNullOrEmpty(fired)) return;
            Sql("SELECT set_config('tsql.fired', '', false)");
            var saved = (_rowCount, _noCount);
            foreach (var ev in fired.Split(',', StringSplitOptions.RemoveEmptyEntries).Distinct())
            {
                var relid = ev.Split(':')[0];
                var op = ev.Split(':')[1];
                var names = new List<string>();
                using (var cmd = new NpgsqlCommand("SELECT o.name::text FROM tsql_cat.objects o JOIN pg_class c ON c.relname = lower(o.parent) " +
                    "WHERE o.kind = 'TR' AND c.oid = $1::oid AND o.events LIKE $2 ORDER BY o.id", _conn))
                {
                    cmd.Parameters.Add(new NpgsqlParameter { Value = long.Parse(relid), NpgsqlDbType = NpgsqlDbType.Bigint });
                    cmd.Parameters.Add(new NpgsqlParameter { Value = "%" + op + "%" });
                    using var r = cmd.ExecuteReader();
                    while (r.Read()) names.Add(r.GetString(0));
                }
                var tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["inserted"] = op == "D" ? $"(SELECT * FROM \"#deleted_{relid}\" WHERE false)" : $"\"#inserted_{relid}\"",
                    ["deleted"] = op == "I" ? $"(SELECT * FROM \"#inserted_{relid}\" WHERE false)" : $"\"#deleted_{relid}\"",
                };
                try
                {
                    foreach (var n in names)
                    {
                        if (!(Module(n, "TR") is CreateTriggerStatement trg)) continue;
                        var f = new Frame { Depth = _frame.Depth + 1, Procedure = n, TriggerTables = tables };
                        var outer = _frame;
                        _frame = f;
                        try { RunList(trg.StatementList.Statements); }
                        catch (ReturnSignal) { }
                        finally { DropTableVars(f); _frame = outer; }
                    }
                }
                finally
                {
                    Sql($"DELETE FROM \"#{(op == "D" ? "deleted" : "inserted")}_{relid}\"" + (op == "U" ? $"; DELETE FROM \"#deleted_{relid}\"" : ""));
                }
            }
            (_rowCount, _noCount) = saved;
        }

        // ---- transactions

        private void Begin(string isolation)
        {
            if (_tranCount == 0)
            {
                Raw("BEGIN" + (isolation != null ? " ISOLATION LEVEL " + isolation : ""));
                _tranId = System.Threading.Interlocked.Increment(ref _nextTranId);
                _savepoint = false;
                _savepoints.Clear();
                _sink.TransactionChanged(_tranId);
            }
            _tranCount++;
        }

        private void Commit()
        {
            if (_tranCount == 0) throw new TsqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--_tranCount > 0) return;
            try { Raw("COMMIT"); }
            finally { _sink.TransactionChanged(0); }
        }

        private void Rollback()
        {
            if (_tranCount == 0) throw new TsqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            _tranCount = 0;
            try { Raw("ROLLBACK"); }
            finally { _sink.TransactionChanged(0); }
        }

        private void Use(string database)
        {
            if (string.Equals(database, Db, StringComparison.OrdinalIgnoreCase)) { _sink.DatabaseChanged(database); return; }
            if (_tranCount > 0) throw new TsqlError(226, "USE statement not allowed within multi-statement transaction.");
            Connect(database);
            _sink.DatabaseChanged(database);
        }

        /// <summary>This session's PostgreSQL connection, now to another database.</summary>
        private void Connect(string database)
        {
            var csb = new NpgsqlConnectionStringBuilder(_csb.ToString()) { Database = database.ToLowerInvariant() };
            var conn = new NpgsqlConnection(csb.ToString());
            try { conn.Open(); }
            catch (PostgresException)
            {
                conn.Dispose();
                throw new TsqlError(911, $"Database '{database}' does not exist. Make sure that the name is entered correctly.", abortsBatch: true);
            }
            _engine.Prepare(conn);
            _conn.Dispose();
            _conn = conn;
        }

        /// <summary>After inserts with IDENTITY_INSERT ON: the identity continues after the highest value, and never goes back
        /// (as in SQL Server: an explicit value below the current one leaves it; ids of deleted rows are not handed out again).</summary>
        private void FixIdentity(string table)
        {
            Sql($"SELECT setval(pg_get_serial_sequence({Translator.Lit(table)}, a.attname), greatest(coalesce((SELECT max(x) FROM (SELECT (to_jsonb(t) ->> a.attname::text)::bigint AS x FROM {table} t) m), 0), " +
                $"coalesce(pg_sequence_last_value(pg_get_serial_sequence({Translator.Lit(table)}, a.attname)::regclass), 0), 1)) " +
                $"FROM pg_attribute a WHERE a.attrelid = to_regclass({Translator.Lit(table)}) AND a.attidentity <> ''");
        }

        private void FixIdentities()
        {
            foreach (var t in _identityInsert.ToList())
                try { FixIdentity(t); } catch (TsqlError) { }
        }

        // ---- DDL

        private void Ddl(TSqlStatement s)
        {
            var t = NewTranslation();
            switch (s)
            {
                case CreateTableStatement ct:
                    var name = t.Name(ct.SchemaObjectName);
                    CreateTable(name, ct.Definition, ct.SchemaObjectName.BaseIdentifier.Value.StartsWith("#"), ct.SchemaObjectName.BaseIdentifier.Value);
                    return;
                case AlterTableAddTableElementStatement add:
                    AlterAdd(t.Name(add.SchemaObjectName), add.Definition);
                    return;
                case AlterTableDropTableElementStatement drop:
                    var tn = t.Name(drop.SchemaObjectName);
                    foreach (var el in drop.AlterTableDropTableElements)
                        Sql($"ALTER TABLE {tn} DROP {(el.TableElementType == TableElementType.Column ? "COLUMN" : "CONSTRAINT")} {(el.IsIfExists ? "IF EXISTS " : "")}{Translator.Q(el.Name.Value)}");
                    _engine.Invalidate(Db);
                    return;
                case AlterTableAlterColumnStatement ac:
                    var at = t.Name(ac.SchemaObjectName);
                    var col = Translator.Q(ac.ColumnIdentifier.Value);
                    if (ac.DataType != null)
                    {
                        var ty = TType.From(ac.DataType);
                        Sql($"ALTER TABLE {at} ALTER COLUMN {col} TYPE {ty.PgType} USING {col}::{ty.PgType}");
                        Catalog(at, new[] { (ac.ColumnIdentifier.Value, ty, false) });
                    }
                    if (ac.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NoOptionDefined)
                    {
                        var notNull = ac.Collation == null && Translator.Text(ac).IndexOf("NOT NULL", StringComparison.OrdinalIgnoreCase) >= 0;
                        Sql($"ALTER TABLE {at} ALTER COLUMN {col} {(notNull ? "SET" : "DROP")} NOT NULL");
                    }
                    return;
                case AlterTableConstraintModificationStatement _: case AlterTableSetStatement _: case AlterTableChangeTrackingModificationStatement _:
                case AlterIndexStatement _: case UpdateStatisticsStatement _:
                    return;
                case CreateIndexStatement ci:
                    var table = t.Name(ci.OnName);
                    var cols = string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
                    var include = ci.IncludeColumns.Count > 0 ? " INCLUDE (" + string.Join(", ", ci.IncludeColumns.Select(c => Translator.Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
                    var where = ci.FilterPredicate != null ? " WHERE " + t.Emit(ci.FilterPredicate) : "";
                    Sql($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {IndexName(ci.OnName.BaseIdentifier.Value, ci.Name.Value)} ON {table} ({cols}){include}{where}");
                    return;
                case DropIndexStatement di:
                    foreach (var c in di.DropIndexClauses.OfType<DropIndexClause>())
                        Sql($"DROP INDEX {(di.IsIfExists ? "IF EXISTS " : "")}{IndexName(c.Object.BaseIdentifier.Value, c.Index.Value)}");
                    return;
                case CreateViewStatement _: case AlterViewStatement _: case CreateOrAlterViewStatement _:
                    var vs = (ViewStatementBody)s;
                    var vname = t.Name(vs.SchemaObjectName);
                    var body = t.Emit(vs.SelectStatement);
                    var vcols = vs.Columns.Count > 0 ? " (" + string.Join(", ", vs.Columns.Select(c => Translator.Q(c.Value))) + ")" : "";
                    if (!(s is CreateViewStatement)) Sql($"DROP VIEW IF EXISTS {vname}");
                    Query($"CREATE VIEW {vname}{vcols} AS {body}", _params, null, true);
                    var vtext = Regex.Replace(Translator.Text(s), @"^\s*(CREATE\s+OR\s+ALTER|ALTER)", "CREATE", RegexOptions.IgnoreCase);
                    Sql($"INSERT INTO tsql_cat.objects (name, kind, definition) VALUES ({Translator.Lit(vs.SchemaObjectName.BaseIdentifier.Value)}, 'U', {Translator.Lit(vtext)}) " +
                        "ON CONFLICT (name) DO UPDATE SET kind = 'U', definition = EXCLUDED.definition");
                    CatalogNames(vname, vs.Columns.Count > 0 ? vs.Columns.Select(c => new NameHint { Name = c.Value, IsAlias = true }).ToList() : t.Names, body);
                    return;
                case ProcedureStatementBody proc:
                    StoreModule(proc.ProcedureReference.Name.BaseIdentifier.Value, "P", s, proc is CreateProcedureStatement, null, null);
                    return;
                case FunctionStatementBody fn:
                    CreateFunction(fn, t);
                    return;
                case CreateTypeTableStatement tt:
                    StoreModule(tt.Name.BaseIdentifier.Value, "TT", s, true, null, null);
                    return;
                case TriggerStatementBody trg:
                    CreateTrigger(trg);
                    return;
                case DropObjectsStatement dob:
                    DropObjects(dob, t);
                    return;
                case DropTypeStatement dt:
                    Sql($"DELETE FROM tsql_cat.objects WHERE name = {Translator.Lit(dt.Name.BaseIdentifier.Value)} AND kind = 'TT'");
                    _engine.Invalidate(Db);
                    return;
                case CreateDatabaseStatement cd:
                    if (_tranCount > 0) throw new TsqlError(226, "CREATE DATABASE statement not allowed within multi-statement transaction.");
                    Sql($"CREATE DATABASE {Translator.Q(cd.DatabaseName.Value)}");
                    return;
                case DropDatabaseStatement dd:
                    foreach (var d in dd.Databases)
                    {
                        if (Array.IndexOf(new[] { "master", "tempdb", "model", "msdb" }, d.Value.ToLowerInvariant()) >= 0)
                            throw new TsqlError(3708, $"Cannot drop the database '{d.Value}' because it is a system database.");
                        Sql($"DROP DATABASE {(dd.IsIfExists ? "IF EXISTS " : "")}{Translator.Q(d.Value)}");
                    }
                    return;
                case RestoreStatement _: case BackupDatabaseStatement _:
                    throw new TsqlError(3201, "Cannot open backup device: the SQL Server stand-in keeps its data in PostgreSQL and has no backups. BACKUP/RESTORE DATABASE is terminating abnormally.");
                case CreateLoginStatement cl when cl.Source is PasswordCreateLoginSource pw:
                    Sql($"CREATE ROLE {Translator.Q(cl.Name.Value)} LOGIN SUPERUSER PASSWORD {Translator.Lit(Str(Eval(pw.Password)))}");
                    return;
                case AlterLoginStatement _: case AlterAuthorizationStatement _:
                    return;
                case CreateSchemaStatement sc:
                    Sql($"CREATE SCHEMA IF NOT EXISTS {Translator.Q(sc.Name.Value)}");
                    return;
                case CreateSequenceStatement sq:
                    Sql($"CREATE SEQUENCE {t.Name(sq.Name)}");
                    return;
            }
            throw new TsqlError(102, $"Incorrect syntax near '{Translator.Text(s).Split(' ', '\n')[0]}' (not supported by this stand-in).");
        }

        /// <summary>The names and SQL Server types of the columns a view or SELECT INTO made, from the query that made them.</summary>
        private void CatalogNames(string table, List<NameHint> names, string query)
        {
            Pending p;
            using (var cmd = new NpgsqlCommand(query, _conn))
            {
                foreach (var prm in _params) cmd.Parameters.Add(prm.Clone());
                using var r = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                p = Buffer(r, false);
            }
            LoadCatalog(p.Cols.Where(c => c.oid != 0).Select(c => c.oid));
            var cols = p.Cols.Select((c, i) =>
            {
                var cat = c.oid != 0 && _engine.Columns.TryGetValue((Db, c.oid), out var cc) && cc.TryGetValue(c.att, out var col) ? col : null;
                return (name: ColumnName(i, p.Cols.Count, names, cat, c.name), type: cat?.Type);
            }).ToList();
            using var ins = new NpgsqlCommand("INSERT INTO tsql_cat.columns (relid, attname, origname, typename, maxlen, prec, scale) " +
                "SELECT a.attrelid, a.attname, u.n, u.t, coalesce(u.m, -1), coalesce(u.p, 0), coalesce(u.s, 0) FROM pg_attribute a " +
                "JOIN unnest($2::text[], $3::text[], $4::int[], $5::int[], $6::int[]) WITH ORDINALITY u(n, t, m, p, s, i) ON u.i = a.attnum " +
                "WHERE a.attrelid = to_regclass($1) AND u.n <> '' ON CONFLICT (relid, attname) DO UPDATE SET origname = EXCLUDED.origname, " +
                "typename = EXCLUDED.typename, maxlen = EXCLUDED.maxlen, prec = EXCLUDED.prec, scale = EXCLUDED.scale", _conn);
            ins.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = cols.Select(c => c.name).ToArray() });
            ins.Parameters.Add(new NpgsqlParameter { Value = cols.Select(c => c.type?.Name).ToArray(), NpgsqlDbType = NpgsqlDbType.Array | NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = cols.Select(c => (int?)c.type?.MaxLength).ToArray(), NpgsqlDbType = NpgsqlDbType.Array | NpgsqlDbType.Integer });
            ins.Parameters.Add(new NpgsqlParameter { Value = cols.Select(c => (int?)c.type?.Precision).ToArray(), NpgsqlDbType = NpgsqlDbType.Array | NpgsqlDbType.Integer });
            ins.Parameters.Add(new NpgsqlParameter { Value = cols.Select(c => (int?)c.type?.Scale).ToArray(), NpgsqlDbType = NpgsqlDbType.Array | NpgsqlDbType.Integer });
            try { ins.ExecuteNonQuery(); }
            catch (PostgresException e) { throw Map(e); }
            _engine.Invalidate(Db);
        }

        private static string IndexName(string table, string index)
        {
            return Translator.Q(table + "$" + index);
        }

        private void StoreModule(string name, string kind, TSqlStatement s, bool create, string parent, string events)
        {
            if (create)
            {
                using var cmd = new NpgsqlCommand("SELECT 1 FROM tsql_cat.objects WHERE name = $1::citext AND kind = $2", _conn);
                cmd.Parameters.Add(new NpgsqlParameter { Value = name });
                cmd.Parameters.Add(new NpgsqlParameter { Value = kind });
                if (cmd.ExecuteScalar() != null) throw new TsqlError(2714, $"There is already an object named '{name}' in the database.");
            }
            var text = Translator.Text(s);
            if (!(s is CreateProcedureStatement) && !(s is CreateFunctionStatement) && !(s is CreateTriggerStatement) && !(s is CreateTypeTableStatement))
                text = Regex.Replace(text, @"^\s*(CREATE\s+OR\s+ALTER|ALTER)", "CREATE", RegexOptions.IgnoreCase);
            var ins = new NpgsqlCommand("INSERT INTO tsql_cat.objects (name, kind, parent, events, definition) VALUES ($1, $2, $3, $4, $5) " +
                "ON CONFLICT (name) DO UPDATE SET kind = EXCLUDED.kind, parent = EXCLUDED.parent, events = EXCLUDED.events, definition = EXCLUDED.definition", _conn);
            ins.Parameters.Add(new NpgsqlParameter { Value = name, NpgsqlDbType = NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = kind, NpgsqlDbType = NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = (object)parent ?? DBNull.Value, NpgsqlDbType = NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = (object)events ?? DBNull.Value, NpgsqlDbType = NpgsqlDbType.Text });
            ins.Parameters.Add(new NpgsqlParameter { Value = text, NpgsqlDbType = NpgsqlDbType.Text });
            try { ins.ExecuteNonQuery(); }
            catch (PostgresException e) { throw Map(e); }
            finally { ins.Dispose(); }
            _engine.Invalidate(Db);
        }

        private void CreateTrigger(TriggerStatementBody trg)
        {
            var name = trg.Name.BaseIdentifier.Value;
            var table = trg.TriggerObject.Name;
            var events = string.Concat(trg.TriggerActions.Select(a => a.TriggerActionType switch
            {
                TriggerActionType.Insert => "I",
                TriggerActionType.Update => "U",
                TriggerActionType.Delete => "D",
                _ => "",
            }));
            StoreModule(name, "TR", trg, trg is CreateTriggerStatement, table.BaseIdentifier.Value, events);
            var pgTable = new Translator(this).Name(table);
            foreach (var e in events)
            {
                var (when, refs) = e switch
                {
                    'I' => ("INSERT", "NEW TABLE AS newrows"),
                    'U' => ("UPDATE", "OLD TABLE AS oldrows NEW TABLE AS newrows"),
                    _ => ("DELETE", "OLD TABLE AS oldrows"),
                };
                Sql($"CREATE OR REPLACE TRIGGER \"tsql_capture_{char.ToLowerInvariant(e)}\" AFTER {when} ON {pgTable} REFERENCING {refs} FOR EACH STATEMENT EXECUTE FUNCTION tsql.capture()");
            }
            _engine.HasTriggers[Db] = true;
        }

        private void DropObjects(DropObjectsStatement d, Translator t)
        {
            var kind = d switch
            {
                DropProcedureStatement _ => "P",
                DropFunctionStatement _ => "FN",
                DropTriggerStatement _ => "TR",
                _ => null,
            };
            foreach (var o in d.Objects)
            {
                var name = o.BaseIdentifier.Value;
                if (kind == null)
                {
                    var what = d is DropViewStatement ? "VIEW" : d is DropSequenceStatement ? "SEQUENCE" : "TABLE";
                    Sql($"DROP {what} {(d.IsIfExists ? "IF EXISTS " : "")}{t.Name(o)}");
                    if (!name.StartsWith("#")) Sql($"DELETE FROM tsql_cat.objects WHERE name = {Translator.Lit(name)} AND kind = 'U'");
                    continue;
                }
                using var cmd = new NpgsqlCommand("DELETE FROM tsql_cat.objects WHERE name = $1::citext AND kind = $2 RETURNING parent, events", _conn);
                cmd.Parameters.Add(new NpgsqlParameter { Value = name });
                cmd.Parameters.Add(new NpgsqlParameter { Value = kind });
                string parent = null, events = null;
                bool found;
                using (var r = cmd.ExecuteReader())
                    if (found = r.Read()) { parent = r.IsDBNull(0) ? null : r.GetString(0); events = r.IsDBNull(1) ? null : r.GetString(1); }
                if (!found && !d.IsIfExists)
                    throw new TsqlError(3701, $"Cannot drop the {(kind == "P" ? "procedure" : kind == "FN" ? "function" : kind == "TR" ? "trigger" : "type")} '{name}', because it does not exist or you do not have permission.");
                if (kind == "FN") Sql($"DROP FUNCTION IF EXISTS {t.Name(o)}");
                if (kind == "TR" && parent != null)
                    foreach (var e in events ?? "")
                        Sql($"DROP TRIGGER IF EXISTS \"tsql_capture_{char.ToLowerInvariant(e)}\" ON {Translator.Q(parent)}");
            }
            _engine.Invalidate(Db);
        }

        /// <summary>A scalar function whose body is one RETURN becomes a PostgreSQL SQL function; others are kept for reading only.</summary>
        private void CreateFunction(FunctionStatementBody fn, Translator t)
        {
            var name = fn.Name.BaseIdentifier.Value;
            StoreModule(name, "FN", fn, fn is CreateFunctionStatement, null, null);
            var ps = fn.Parameters.Select((p, i) => (p.VariableName.Value, TType.From(p.DataType), i + 1)).ToList();
            var binder = new FunctionBinder(ps.ToDictionary(p => p.Item1, p => "$" + p.Item3, StringComparer.OrdinalIgnoreCase), this);
            var ft = new Translator(binder);
            string returns, body;
            switch (fn.ReturnType)
            {
                case ScalarFunctionReturnType sr:
                    var stmts = fn.StatementList?.Statements;
                    while (stmts != null && stmts.Count == 1 && stmts[0] is BeginEndBlockStatement be) stmts = be.StatementList.Statements;
                    if (stmts == null || stmts.Count != 1 || !(stmts[0] is ReturnStatement rs)) return;
                    returns = TType.From(sr.DataType).PgType;
                    body = "SELECT " + ft.Emit(rs.Expression);
                    break;
                case SelectFunctionReturnType sel:
                    // An inline table function: its columns are those of the query, read from PostgreSQL.
                    var probe = new Translator(new FunctionBinder(ps.ToDictionary(p => p.Item1, p => $"NULL::{p.Item2.PgType}", StringComparer.OrdinalIgnoreCase), this));
                    var cols = new List<string>();
                    var probeSql = probe.Emit(sel.SelectStatement);
                    using (var cmd = new NpgsqlCommand(probeSql, _conn))
                    using (var r = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                        for (int i = 0; i < r.FieldCount; i++) cols.Add(Translator.Q(r.GetName(i)) + " " + r.GetDataTypeName(i));
                    returns = "TABLE (" + string.Join(", ", cols) + ")";
                    body = ft.Emit(sel.SelectStatement);
                    break;
                default: return;
            }
            var args = string.Join(", ", ps.Select(p => p.Item2.PgType));
            Sql($"DROP FUNCTION IF EXISTS {t.Name(fn.Name)}({args}); CREATE FUNCTION {t.Name(fn.Name)}({args}) RETURNS {returns} LANGUAGE sql STABLE AS $fn$ {body} $fn$");
        }

        private sealed class FunctionBinder : IBinder
        {
            private readonly Dictionary<string, string> _map;
            private readonly PostgresSession _session;
            public FunctionBinder(Dictionary<string, string> map, PostgresSession session) { _map = map; _session = session; }
            public string Bind(string name) => _map.TryGetValue(name, out var p) ? p : name.StartsWith("@@") ? throw new TsqlError(443, $"Invalid use of '{name}' within a function.") : throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".");
            public string MapTable(string name) => null;
            public bool IsBit(string name) => false;
        }

        private void CreateTable(string name, TableDefinition def, bool temp, string original = null)
        {
            var t = NewTranslation();
            var items = new List<string>();
            var after = new List<string>();
            var catalog = new List<(string, TType, bool)>();
            foreach (var c in def.ColumnDefinitions) items.Add(ColumnSql(c, t, catalog, name, after));
            foreach (var k in def.TableConstraints) items.Add(ConstraintSql(k, t, name, after));
            foreach (var ix in def.Indexes)
                after.Add($"CREATE {(ix.Unique ? "UNIQUE " : "")}INDEX {IndexName(original ?? name, ix.Name.Value)} ON {name} ({string.Join(", ", ix.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value)))})");
            Query($"CREATE {(temp ? "TEMP " : "")}TABLE {name} ({string.Join(", ", items.Where(i => i != null))})", _params, null, true);
            if (original != null && original.StartsWith("#") && _frame.Procedure != null) _frame.TempTables.Add(name);
            foreach (var a in after) Sql(a);
            Catalog(name, catalog);
            if (!temp && original != null)
                Sql($"INSERT INTO tsql_cat.objects (name, kind) VALUES ({Translator.Lit(original)}, 'U') ON CONFLICT (name) DO UPDATE SET kind = 'U', definition = NULL");
        }

        private void AlterAdd(string table, TableDefinition def)
        {
            var t = NewTranslation();
            var after = new List<string>();
            var catalog = new List<(string, TType, bool)>();
            var items = def.ColumnDefinitions.Select(c => "ADD COLUMN " + ColumnSql(c, t, catalog, table, after))
                .Concat(def.TableConstraints.Select(k => ConstraintSql(k, t, table, after)).Where(k => k != null).Select(k => "ADD " + k)).ToList();
            if (items.Count > 0) Query($"ALTER TABLE {table} {string.Join(", ", items)}", _params, null, true);
            foreach (var a in after) Sql(a);
            Catalog(table, catalog);
        }

        private void Catalog(string table, IEnumerable<(string name, TType type, bool identity)> cols)
        {
            var list = cols.ToList();
            if (list.Count == 0) return;
            using var cmd = new NpgsqlCommand("INSERT INTO tsql_cat.columns (relid, attname, origname, typename, maxlen, prec, scale, is_identity) " +
                "SELECT to_regclass($1)::oid, a, n, t, m, p, s, i FROM unnest($2::text[], $3::text[], $4::int[], $5::int[], $6::int[], $7::bool[], $8::text[]) u(n, t, m, p, s, i, a) " +
                "ON CONFLICT (relid, attname) DO UPDATE SET origname = EXCLUDED.origname, typename = EXCLUDED.typename, maxlen = EXCLUDED.maxlen, " +
                "prec = EXCLUDED.prec, scale = EXCLUDED.scale, is_identity = EXCLUDED.is_identity", _conn);
            cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => c.name).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => c.type.Name).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => c.type.MaxLength).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => (int)c.type.Precision).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => (int)c.type.Scale).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => c.identity).ToArray() });
            cmd.Parameters.Add(new NpgsqlParameter { Value = list.Select(c => Translator.Short(c.name.ToLowerInvariant())).ToArray() });
            try { cmd.ExecuteNonQuery(); }
            catch (PostgresException e) { throw Map(e); }
            _engine.Invalidate(Db);
        }

        private static string ColumnSql(ColumnDefinition c, Translator t, List<(string, TType, bool)> catalog, string table, List<string> after)
        {
            var type = c.DataType != null ? TType.From(c.DataType) : new TType();
            var pg = type.PgType;
            if (pg == "citext" && c.Collation != null && c.Collation.Value.IndexOf("_CS_", StringComparison.OrdinalIgnoreCase) >= 0) pg = "text";
            var sb = new StringBuilder(Translator.Q(c.ColumnIdentifier.Value)).Append(' ').Append(pg);
            if (c.IdentityOptions != null)
                sb.Append($" GENERATED BY DEFAULT AS IDENTITY (START WITH {(c.IdentityOptions.IdentitySeed != null ? t.Emit(c.IdentityOptions.IdentitySeed) : "1")} INCREMENT BY {(c.IdentityOptions.IdentityIncrement != null ? t.Emit(c.IdentityOptions.IdentityIncrement) : "1")})");
            if (c.DefaultConstraint != null) sb.Append(" DEFAULT ").Append(t.Emit(c.DefaultConstraint.Expression));
            foreach (var k in c.Constraints)
            {
                switch (k)
                {
                    case NullableConstraintDefinition n: sb.Append(n.Nullable ? " NULL" : " NOT NULL"); break;
                    case UniqueConstraintDefinition u: sb.Append(Named(u)).Append(u.IsPrimaryKey ? " PRIMARY KEY" : " UNIQUE"); break;
                    case ForeignKeyConstraintDefinition f:
                        sb.Append(Named(f)).Append(" REFERENCES ").Append(t.Name(f.ReferenceTableName));
                        if (f.ReferencedTableColumns.Count > 0) sb.Append(" (").Append(string.Join(", ", f.ReferencedTableColumns.Select(x => Translator.Q(x.Value)))).Append(')');
                        sb.Append(Actions(f));
                        break;
                    case CheckConstraintDefinition ch: sb.Append(Named(ch)).Append(" CHECK (").Append(t.Emit(ch.CheckCondition)).Append(')'); break;
                }
            }
            catalog.Add((c.ColumnIdentifier.Value, type, c.IdentityOptions != null));
            if (c.Index != null)
                after.Add($"CREATE {(c.Index.Unique ? "UNIQUE " : "")}INDEX {IndexName(table, c.Index.Name.Value)} ON {table} ({Translator.Q(c.ColumnIdentifier.Value)})");
            return sb.ToString();
        }

        private static string Named(ConstraintDefinition k) => k.ConstraintIdentifier != null ? " CONSTRAINT " + Translator.Q(k.ConstraintIdentifier.Value) : "";

        private static string Actions(ForeignKeyConstraintDefinition f)
        {
            static string A(DeleteUpdateAction a) => a switch
            {
                DeleteUpdateAction.Cascade => "CASCADE",
                DeleteUpdateAction.SetNull => "SET NULL",
                DeleteUpdateAction.SetDefault => "SET DEFAULT",
                _ => null,
            };
            return (A(f.DeleteAction) is string d ? " ON DELETE " + d : "") + (A(f.UpdateAction) is string u ? " ON UPDATE " + u : "");
        }

        private static string ConstraintSql(ConstraintDefinition k, Translator t, string table, List<string> after)
        {
            switch (k)
            {
                case UniqueConstraintDefinition u:
                    return Named(u).TrimStart() + (u.IsPrimaryKey ? " PRIMARY KEY (" : " UNIQUE (") + string.Join(", ", u.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")";
                case ForeignKeyConstraintDefinition f:
                    return Named(f).TrimStart() + " FOREIGN KEY (" + string.Join(", ", f.Columns.Select(c => Translator.Q(c.Value))) + ") REFERENCES " + t.Name(f.ReferenceTableName)
                        + (f.ReferencedTableColumns.Count > 0 ? " (" + string.Join(", ", f.ReferencedTableColumns.Select(c => Translator.Q(c.Value))) + ")" : "") + Actions(f);
                case CheckConstraintDefinition ch:
                    return Named(ch).TrimStart() + " CHECK (" + t.Emit(ch.CheckCondition) + ")";
                case DefaultConstraintDefinition df:
                    after.Add($"ALTER TABLE {table} ALTER COLUMN {Translator.Q(df.Column.Value)} SET DEFAULT {t.Emit(df.Expression)}");
                    return null;
            }
            return null;
        }

        // ---- errors

        private static TsqlError Map(PostgresException e)
        {
            string Quoted(int n = 0)
            {
                var m = Regex.Matches(e.MessageText, "\"([^\"]*)\"");
                return m.Count > n ? m[n].Groups[1].Value : "";
            }
            switch (e.SqlState)
            {
                case "42P01": return new TsqlError(208, $"Invalid object name '{Quoted()}'.", abortsBatch: true);
                case "42703":
                    var col = Regex.Match(e.MessageText, @"column (\S+) ").Groups[1].Value.Trim('"');
                    return new TsqlError(207, $"Invalid column name '{col.Split('.').Last().Trim('"')}'.", abortsBatch: true);
                case "23505":
                    var pk = (e.ConstraintName ?? "").StartsWith("pk", StringComparison.OrdinalIgnoreCase) || (e.ConstraintName ?? "").EndsWith("_pkey");
                    var dup = Regex.Match(e.Detail ?? "", @"=\((.*)\) already exists").Groups[1].Value;
                    return new TsqlError(pk ? 2627 : 2601, pk
                        ? $"Violation of PRIMARY KEY constraint '{e.ConstraintName}'. Cannot insert duplicate key in object 'dbo.{e.TableName}'. The duplicate key value is ({dup})."
                        : $"Cannot insert duplicate key row in object 'dbo.{e.TableName}' with unique index '{e.ConstraintName}'. The duplicate key value is ({dup}).", 14);
                case "23503": return new TsqlError(547, $"The statement conflicted with the FOREIGN KEY constraint \"{e.ConstraintName}\". The conflict occurred in table \"dbo.{e.TableName}\".");
                case "23514": return new TsqlError(547, $"The statement conflicted with the CHECK constraint \"{e.ConstraintName}\". The conflict occurred in table \"dbo.{e.TableName}\".");
                case "23502": return new TsqlError(515, $"Cannot insert the value NULL into column '{e.ColumnName}', table 'dbo.{e.TableName}'; column does not allow nulls. INSERT fails.");
                case "22012": return new TsqlError(8134, "Divide by zero error encountered.");
                case "22P02": return new TsqlError(245, "Conversion failed: " + e.MessageText + ".", abortsBatch: true);
                case "22007": case "22008": return new TsqlError(241, "Conversion failed when converting date and/or time from character string.", abortsBatch: true);
                case "22003": return new TsqlError(8115, "Arithmetic overflow error: " + e.MessageText + ".");
                case "22001": return new TsqlError(8152, "String or binary data would be truncated.");
                case "42601": return new TsqlError(102, "Incorrect syntax: " + e.MessageText + ".", 15, abortsBatch: true);
                case "42883": return new TsqlError(e.MessageText.StartsWith("operator") ? 402 : 195, e.MessageText + ".", abortsBatch: true);
                case "42804": return new TsqlError(206, "Operand type clash: " + e.MessageText + ".", abortsBatch: true);
                case "42710": return new TsqlError(15025, $"The server principal '{Quoted()}' already exists.");
                case "42P07": return new TsqlError(2714, $"There is already an object named '{Quoted()}' in the database.");
                case "42701": return new TsqlError(2705, $"Column names in each table must be unique. Column name '{Quoted()}' is specified more than once.");
                case "42702": return new TsqlError(209, $"Ambiguous column name '{Quoted()}'.", abortsBatch: true);
                case "40P01": return new TsqlError(1205, "Transaction was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.", 13, abortsBatch: true);
                case "57014": return new TsqlError(3617, "The query was canceled.", abortsBatch: true);
                case "25P02": return new TsqlError(3930, "The current transaction cannot be committed and cannot support operations that write to the log file. Roll back the transaction.", abortsBatch: true);
            }
            return new TsqlError(50000, e.MessageText, abortsBatch: e.SqlState.StartsWith("42"));
        }
    }
}
