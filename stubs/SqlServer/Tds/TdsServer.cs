// Stand-in for SQL Server: the TDS listener on 127.0.0.1; each connection gets one engine session.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SqlServerStandIn.Tds
{
    public sealed class TdsServer
    {
        readonly IEngine engine;
        readonly TcpListener listener;

        public TdsServer(IEngine engine, int port)
        {
            this.engine = engine;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public async Task ServeAsync()
        {
            listener.Start();
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => new Connection(engine, client).RunAsync());
            }
        }

        sealed class Connection
        {
            static readonly Regex InsertBulk = new Regex(@"^\s*insert\s+bulk\s+((?:\[[^\]]*(?:\]\][^\]]*)*\]|[^\s(.\[]+)(?:\s*\.\s*(?:\[[^\]]*(?:\]\][^\]]*)*\]|[^\s(.\[]+))*)", RegexOptions.IgnoreCase);

            readonly IEngine engine;
            readonly TcpClient client;
            readonly NetworkStream stream;
            readonly TdsWriter writer;
            readonly Dictionary<int, string> prepared = new Dictionary<int, string>();
            int nextHandle;
            ISession session;
            string bulkTable;

            public Connection(IEngine engine, TcpClient client)
            {
                this.engine = engine;
                this.client = client;
                client.NoDelay = true;
                stream = client.GetStream();
                writer = new TdsWriter(stream);
            }

            public async Task RunAsync()
            {
                try
                {
                    while (true)
                    {
                        var (type, status, payload) = await ReadMessageAsync();
                        if (payload == null || !Handle(type, status, payload)) break;
                    }
                }
                catch (IOException) { }
                catch (Exception e) { Console.Error.WriteLine("tds: " + e); }
                finally
                {
                    session?.Dispose();
                    client.Dispose();
                }
            }

            /// <summary>One message: its packets up to the one with the end-of-message bit; the first packet's status.</summary>
            async Task<(byte type, byte status, byte[] payload)> ReadMessageAsync()
            {
                var header = new byte[8];
                var payload = new MemoryStream();
                byte type = 0, firstStatus = 0;
                for (bool first = true; ; first = false)
                {
                    try { await stream.ReadExactlyAsync(header, 0, 8); }
                    catch (EndOfStreamException) { return (0, 0, null); }
                    int length = (header[2] << 8) | header[3];
                    var body = new byte[length - 8];
                    await stream.ReadExactlyAsync(body, 0, body.Length);
                    payload.Write(body, 0, body.Length);
                    if (first) { type = header[0]; firstStatus = header[1]; }
                    else if (header[0] == 0x06) return (0x06, header[1], body); // attention mid-message: the client gave the request up
                    if ((header[1] & 0x01) != 0) return (type, firstStatus, payload.ToArray());
                }
            }

            bool Handle(byte type, byte status, byte[] payload)
            {
                var reader = new TdsReader(payload);
                switch (type)
                {
                    case 0x12: writer.PreLogin(); return true;
                    case 0x10: return Login(reader);
                    case 0x06: writer.Attention(); return true;
                }
                if (session == null) return false;
                writer.BeginRequest(type == 0x03);
                try
                {
                    if ((status & 0x18) != 0) // reset connection (sp_reset_connection of a pooled connection; 0x10 keeps its transaction)
                    {
                        session.Reset(keepTransaction: (status & 0x08) == 0);
                        writer.EnvChange(18, new byte[0], new byte[0]);
                    }
                    switch (type)
                    {
                        case 0x01:
                            if (writer.V72) reader.SkipAllHeaders();
                            Batch(reader.Rest());
                            break;
                        case 0x03:
                            if (writer.V72) reader.SkipAllHeaders();
                            var calls = reader.ReadRpcCalls();
                            for (int i = 0; i < calls.Count; i++)
                            {
                                if (i > 0) writer.BeginRequest(true);
                                Rpc(calls[i]);
                                if (i < calls.Count - 1) Finish(more: true);
                            }
                            break;
                        case 0x0E:
                            if (writer.V72) reader.SkipAllHeaders();
                            TransactionManager(reader);
                            break;
                        case 0x07:
                            var rows = reader.ReadBulkRows(bulkTable);
                            bulkTable = null;
                            session.BulkInsert(rows.TypeName, rows, writer);
                            break;
                        default:
                            throw new SqlServerErrorException(4002, 16, $"TDS packet type {type} is not supported.");
                    }
                }
                catch (Exception e) { Fail(e); }
                Finish(more: false);
                writer.EndMessage();
                return true;
            }

            void Fail(Exception e)
            {
                if (e is SqlServerErrorException s) writer.Error(s.Number, s.Severity, 1, s.Message);
                else
                {
                    Console.Error.WriteLine("tds: " + e);
                    writer.Error(50000, 16, 1, e.Message);
                }
            }

            void Finish(bool more)
            {
                writer.TransactionChanged(session.TransactionId);
                writer.FinalDone(more);
            }

            bool Login(TdsReader reader)
            {
                var login = reader.ReadLogin();
                writer.TdsVersion = Math.Min(login.TdsVersion, 0x74000004u);
                writer.BeginRequest(false);
                try
                {
                    session = engine.OpenSession(login.User, login.Password, login.Database, login.AppName);
                }
                catch (Exception e)
                {
                    if (!(e is SqlServerErrorException)) Console.Error.WriteLine("tds: sign-in: " + e);
                    Fail(e is SqlServerErrorException ? e : new SqlServerErrorException(18456, 14, $"Login failed for user '{login.User}'."));
                    writer.FinalDone();
                    writer.EndMessage();
                    return false;
                }
                int packetSize = login.PacketSize <= 0 ? 4096 : Math.Clamp(login.PacketSize, 512, 32767);
                writer.EnvChange(1, session.Database, "master");
                writer.Info(5701, $"Changed database context to '{session.Database}'.");
                writer.EnvChange(7, TdsWriter.Collation, new byte[0]);
                writer.EnvChange(2, "us_english", "");
                writer.Info(5703, "Changed language setting to us_english.");
                writer.LoginAck();
                writer.EnvChange(4, packetSize.ToString(), "4096");
                writer.FinalDone();
                writer.EndMessage();
                writer.PacketSize = packetSize;
                return true;
            }

            void Batch(string sql)
            {
                var bulk = InsertBulk.Match(sql);
                if (bulk.Success) bulkTable = bulk.Groups[1].Value;
                else session.ExecuteBatch(sql, Array.Empty<ParameterValue>(), writer);
            }

            void Rpc(RpcCall call)
            {
                var ps = call.Parameters;
                string name = call.ProcId switch
                {
                    10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare",
                    0 => call.Name,
                    _ => throw new SqlServerErrorException(2812, 16, $"Could not find stored procedure with id {call.ProcId}.")
                };
                switch (name.Split('.').Last().Trim('[', ']').ToLowerInvariant())
                {
                    case "sp_executesql":
                        session.ExecuteBatch((string)ps[0].Value, ps.Skip(2).ToList(), writer);
                        break;
                    case "sp_prepare":
                    case "sp_prepexec":
                    {
                        int handle = ++nextHandle;
                        var sql = (string)ps[2].Value;
                        prepared[handle] = sql;
                        writer.OutputParameter(new ParameterValue { Name = ps[0].Name, Value = handle, Type = ps[0].Type });
                        if (name.EndsWith("prepexec", StringComparison.OrdinalIgnoreCase)) session.ExecuteBatch(sql, ps.Skip(3).ToList(), writer);
                        break;
                    }
                    case "sp_execute":
                        if (!prepared.TryGetValue(Convert.ToInt32(ps[0].Value), out var statement))
                            throw new SqlServerErrorException(8179, 16, $"Could not find prepared statement with handle {ps[0].Value}.");
                        session.ExecuteBatch(statement, ps.Skip(1).ToList(), writer);
                        break;
                    case "sp_unprepare":
                        prepared.Remove(Convert.ToInt32(ps[0].Value));
                        break;
                    case "sp_reset_connection":
                        session.Reset();
                        break;
                    default:
                        session.ExecuteProcedure(name, ps, writer);
                        break;
                }
                writer.ProcedureOutputs(ps);
            }

            void TransactionManager(TdsReader reader)
            {
                int request = reader.UInt16();
                string Name() => reader.End ? "" : reader.Unicode(reader.Byte() / 2); // a byte count here
                void Begin()
                {
                    var iso = Isolation(reader.End ? (byte)0 : reader.Byte());
                    Name();
                    session.BeginTransaction(iso, writer);
                    writer.TransactionChanged(session.TransactionId);
                }
                switch (request)
                {
                    case 5: Begin(); break;
                    case 7:
                    case 8:
                    {
                        string savepoint = Name();
                        bool beginAgain = !reader.End && reader.Byte() != 0;
                        if (request == 8 && savepoint.Length > 0)
                            session.ExecuteBatch($"ROLLBACK TRANSACTION [{savepoint.Replace("]", "]]")}]", Array.Empty<ParameterValue>(), writer);
                        else
                        {
                            writer.Committing = request == 7;
                            if (request == 7) session.CommitTransaction(writer); else session.RollbackTransaction(writer);
                            writer.TransactionChanged(session.TransactionId);
                            writer.Committing = false;
                        }
                        if (beginAgain) Begin();
                        break;
                    }
                    case 9:
                        session.ExecuteBatch($"SAVE TRANSACTION [{Name().Replace("]", "]]")}]", Array.Empty<ParameterValue>(), writer);
                        break;
                    default:
                        throw new SqlServerErrorException(8525, 16, "Distributed transactions are not supported.");
                }
            }

            static IsolationLevel Isolation(byte level) => level switch
            {
                1 => IsolationLevel.ReadUncommitted, 3 => IsolationLevel.RepeatableRead, 4 => IsolationLevel.Serializable,
                5 => IsolationLevel.Snapshot, _ => IsolationLevel.ReadCommitted
            };
        }
    }
}
