// Stand-in for SQL Server, engine side: signs in against PostgreSQL's roles, prepares each database once (Setup.cs) and
// keeps what all sessions share — the stand-in's catalog of original names and types, and the parsed T-SQL modules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlServerStandIn.Engine
{
    /// <summary>A SQL Server error raised while running a statement.</summary>
    internal sealed class TsqlError : Exception
    {
        public int Number;
        public byte Severity = 16, State = 1;
        /// <summary>Ends the batch (SQL Server's batch-aborting errors); else only the statement.</summary>
        public bool AbortsBatch;
        public bool Reported;
        public string Procedure;

        public TsqlError(int number, string message, byte severity = 16, byte state = 1, bool abortsBatch = false) : base(message)
        {
            Number = number; Severity = severity; State = state; AbortsBatch = abortsBatch;
        }
    }

    /// <summary>A column of a table as the stand-in's catalog knows it.</summary>
    internal sealed class CatalogColumn
    {
        public string Name;
        public TType Type;
    }

    public sealed class PostgresEngine : IEngine
    {
        private readonly string _connectionString;
        private readonly ConcurrentDictionary<string, bool> _prepared = new ConcurrentDictionary<string, bool>();
        internal readonly ConcurrentDictionary<(string db, uint oid), Dictionary<int, CatalogColumn>> Columns = new ConcurrentDictionary<(string, uint), Dictionary<int, CatalogColumn>>();
        internal readonly ConcurrentDictionary<(string db, string name), TSqlFragment> Modules = new ConcurrentDictionary<(string, string), TSqlFragment>();
        internal readonly ConcurrentDictionary<string, Dictionary<string, string>> NameCase = new ConcurrentDictionary<string, Dictionary<string, string>>();
        internal readonly ConcurrentDictionary<string, bool> HasTriggers = new ConcurrentDictionary<string, bool>();

        public PostgresEngine(string npgsqlConnectionString)
        {
            _connectionString = npgsqlConnectionString;
        }

        public ISession OpenSession(string user, string password, string database, string applicationName)
        {
            var csb = Builder(user, password, database);
            var conn = new NpgsqlConnection(csb.ToString());
            try
            {
                conn.Open();
            }
            catch (PostgresException e) when (e.SqlState.StartsWith("28"))
            {
                conn.Dispose();
                throw new SqlServerErrorException(18456, 14, $"Login failed for user '{user}'.");
            }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                conn.Dispose();
                throw new SqlServerErrorException(4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
            }
            try { Prepare(conn); }
            catch (PostgresException e)
            {
                conn.Dispose();
                throw new SqlServerErrorException(4060, 11, $"Cannot open database \"{database}\": the stand-in could not prepare it ({e.MessageText}).");
            }
            return new PostgresSession(this, conn, csb, applicationName ?? "");
        }

        internal NpgsqlConnectionStringBuilder Builder(string user, string password, string database)
        {
            var csb = new NpgsqlConnectionStringBuilder(_connectionString);
            if (!string.IsNullOrEmpty(user))
            {
                csb.Username = user.ToLowerInvariant();
                csb.Password = password;
            }
            if (!string.IsNullOrEmpty(database)) csb.Database = database.ToLowerInvariant();
            csb.SearchPath = "dbo,tsql,pg_catalog,public";
            csb.CommandTimeout = 0;
            csb.IncludeErrorDetail = true;
            return csb;
        }

        /// <summary>Creates the stand-in's functions, operators, catalog and views in the database once.</summary>
        internal void Prepare(NpgsqlConnection conn)
        {
            var db = conn.Database;
            if (_prepared.ContainsKey(db)) return;
            lock (_prepared)
            {
                if (_prepared.ContainsKey(db)) return;
                using (var lk = new NpgsqlCommand("SELECT pg_advisory_lock(7363001)", conn)) lk.ExecuteNonQuery();
                try
                {
                    int version = 0;
                    using (var cmd = new NpgsqlCommand("SELECT CASE WHEN to_regclass('tsql_cat.setup') IS NULL THEN 0 ELSE 1 END", conn))
                        if ((int)cmd.ExecuteScalar() == 1)
                            using (var v = new NpgsqlCommand("SELECT coalesce(max(version), 0) FROM tsql_cat.setup", conn))
                                version = (int)v.ExecuteScalar();
                    if (version != Setup.Version)
                    {
                        using var tx = conn.BeginTransaction();
                        using (var cmd = new NpgsqlCommand(Setup.Sql, conn, tx)) cmd.ExecuteNonQuery();
                        using (var cmd = new NpgsqlCommand($"DELETE FROM tsql_cat.setup; INSERT INTO tsql_cat.setup VALUES ({Setup.Version})", conn, tx)) cmd.ExecuteNonQuery();
                        tx.Commit();
                        conn.ReloadTypes();
                    }
                    using (var cmd = new NpgsqlCommand("SELECT EXISTS (SELECT 1 FROM tsql_cat.objects WHERE kind = 'TR')", conn))
                        HasTriggers[db] = (bool)cmd.ExecuteScalar();
                }
                finally
                {
                    using var ul = new NpgsqlCommand("SELECT pg_advisory_unlock(7363001)", conn);
                    ul.ExecuteNonQuery();
                }
                _prepared[db] = true;
            }
        }

        internal void Invalidate(string db)
        {
            foreach (var k in Columns.Keys.Where(k => k.db == db).ToList()) Columns.TryRemove(k, out _);
            foreach (var k in Modules.Keys.Where(k => k.db == db).ToList()) Modules.TryRemove(k, out _);
            NameCase.TryRemove(db, out _);
        }

        internal static TSqlScript Parse(string sql, out IList<ParseError> errors)
        {
            var parser = new TSql160Parser(true);
            return (TSqlScript)parser.Parse(new StringReader(sql), out errors);
        }
    }
}
