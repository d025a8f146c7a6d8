// Stand-in for SQL Server: serves TDS on 127.0.0.1 in front of a local PostgreSQL, or applies a T-SQL script through it.
// Usage: SqlServerStandIn [--port N] [--postgres <npgsql connection string>]
//        SqlServerStandIn [--postgres <...>] apply <file.sql>
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SqlServerStandIn.Engine;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn
{
    static class Program
    {
        static async Task<int> Main(string[] args)
        {
            string postgres = Environment.GetEnvironmentVariable("SQLSERVER_POSTGRES")
                ?? "Host=127.0.0.1;Port=15432;Database=ralvorix;Username=ralvorix;Password=ralvorix";
            int port = int.TryParse(Environment.GetEnvironmentVariable("SQLSERVER_PORT"), out var p) ? p : 1433;
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--postgres" && i + 1 < args.Length) postgres = args[++i];
                else if (args[i] == "apply" && i + 1 < args.Length) script = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--postgres <connection string>] [apply <file.sql>]");
                    return 2;
                }
            }
            var engine = new PostgresEngine(postgres);
            if (script != null) return Apply(engine, script);
            var server = new TdsServer(engine, port);
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
            await server.ServeAsync();
            return 0;
        }

        /// <summary>Runs a script's batches (split on GO lines) through one session; errors name the line their batch starts on.</summary>
        static int Apply(IEngine engine, string path)
        {
            var user = Environment.GetEnvironmentVariable("SQLSERVER_USER") ?? "ralvorix";
            var password = Environment.GetEnvironmentVariable("SQLSERVER_PASSWORD") ?? "ralvorix";
            var lines = File.ReadAllLines(path);
            var sink = new ScriptSink { File = path };
            ISession session;
            try { session = engine.OpenSession(user, password, "ralvorix", "SqlServerStandIn apply"); }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{path}: cannot sign in as {user}: {e.Message}");
                return 1;
            }
            using var _ = session;
            var go = new Regex(@"^\s*GO\s*(--.*)?$", RegexOptions.IgnoreCase);
            var batch = new List<string>();
            int start = 1;
            for (int i = 0; i <= lines.Length; i++)
            {
                if (i < lines.Length && !go.IsMatch(lines[i])) { batch.Add(lines[i]); continue; }
                var sql = string.Join("\n", batch);
                sink.Line = start;
                if (sql.Trim().Length > 0)
                {
                    try { session.ExecuteBatch(sql, Array.Empty<ParameterValue>(), sink); }
                    catch (Exception e)
                    {
                        sink.Error(e is SqlServerErrorException s ? s.Number : 50000, 16, 1, e.Message);
                    }
                }
                batch.Clear();
                start = i + 2;
            }
            return sink.Errors == 0 ? 0 : 1;
        }

        /// <summary>Prints a script's errors and messages; results are dropped.</summary>
        sealed class ScriptSink : IResultSink
        {
            public string File;
            public int Line, Errors;
            public void BeginResultSet(IReadOnlyList<ResultColumn> columns) { }
            public void Row(object[] values) { }
            public void EndResultSet(long rowCount) { }
            public void RowsAffected(long count) { }
            public void Error(int number, byte severity, byte state, string message)
            {
                Errors++;
                Console.Error.WriteLine($"{File}:{Line}: Msg {number}, Level {severity}, State {state}: {message}");
            }
            public void Info(int number, string message) => Console.WriteLine(message);
            public void ReturnStatus(int value) { }
            public void OutputParameter(ParameterValue parameter) { }
            public void TransactionChanged(long transactionId) { }
            public void DatabaseChanged(string database) { }
        }
    }
}
