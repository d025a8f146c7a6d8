// The implementation of 065's IDatabaseSqlServerManager (CloudJobStatusManager, InitialPushManager and
// AssetJournalManager call it). The change-tracking triggers are the Syncer's (TriggerCreationFactory over
// SyncerTableInfo, writing tblChangeTracking); the backup is taken and restored as a copy as 075's
// DatabaseSqlServerManager.MakeBackup does it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.SqlClient;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Extensions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Syncer.Triggers;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.BL.Managers
{
    public class DatabaseSqlServerManager : IDatabaseSqlServerManager
    {
        private const string CloudIdColumn = "CloudId";
        private static readonly string[] TriggerSuffixes = { "_I", "_U", "_D" };

        private readonly IDB db;
        private readonly IDatabaseSqlRepository databaseSqlRepository;

        public DatabaseSqlServerManager(IDB db, IDatabaseSqlRepository databaseSqlRepository)
        {
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(nameof(databaseSqlRepository));
        }

        public void ExecuteNonQuery(string sql, int? commandTimeOut = null)
        {
            using (var connection = db.NewDbConnection())
            {
                db.OpenConn(connection);
                ExecuteNonQuery(connection, sql, commandTimeOut);
            }
        }

        public void CreateChangeTrackingTriggers(string connectionString)
        {
            using (var connection = db.NewDbConnection(connectionString))
            {
                db.OpenConn(connection);
                foreach (var (table, creator) in TrackedTables(connection))
                {
                    DropTriggers(connection, table);
                    ExecuteNonQuery(connection, creator.GetInsertTrigger(false));
                    ExecuteNonQuery(connection, creator.GetUpdateTrigger(false));
                    ExecuteNonQuery(connection, creator.GetDeleteTrigger(false));
                }
            }
        }

        /// <summary>
        /// True when every table the Syncer tracks that stands in the database has its three triggers.
        /// </summary>
        public bool AreTriggersCreated()
        {
            using (var connection = db.NewDbConnection())
            {
                db.OpenConn(connection);
                var triggers = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
                using (var command = db.NewDbCommand("SELECT [name] FROM [sys].[triggers] WHERE [parent_class] = 1", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        triggers.Add(reader.GetString(0));
                    }
                }

                var tables = TrackedTables(connection).ToList();
                return tables.Count > 0 && tables.All(t => TriggerSuffixes.All(s => triggers.Contains(t.Table.TableName + s)));
            }
        }

        public void DropChangeTrackingTriggers(IDbConnection connection)
        {
            foreach (var (table, _) in TrackedTables(connection))
            {
                DropTriggers(connection, table);
            }
        }

        public void ClearChangeTracking(IDbConnection connection)
        {
            ExecuteNonQuery(connection, "DELETE FROM [tblChangeTracking]");
        }

        public void DeleteCloudIds(IDbConnection connection)
        {
            foreach (var table in databaseSqlRepository.GetTableSchema(connection)
                         .Where(t => t.Columns.Any(c => c.ColumnName.Equals(CloudIdColumn, StringComparison.InvariantCultureIgnoreCase))))
            {
                ExecuteNonQuery(connection, $"UPDATE {table} SET [{CloudIdColumn}] = NULL WHERE [{CloudIdColumn}] IS NOT NULL");
            }
        }

        /// <summary>
        /// Returns the name of the restored copy (the backup file name without its extension), or null on a failure,
        /// which is logged.
        /// </summary>
        public string MakeBackup(string connectionString, bool enableJournalTracking = false)
        {
            var database = new SqlConnectionStringBuilder(connectionString).InitialCatalog;
            try
            {
                if (enableJournalTracking)
                {
                    CreateChangeTrackingTriggers(connectionString);
                }

                using (var connection = db.NewDbConnection(connectionString))
                {
                    db.OpenConn(connection);
                    LoggerExtensions.Log("About to perform make database backup.");
                    var backupFile = ExecuteScalar(connection,
                        "DECLARE @backupFile NVARCHAR(4000) = CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS NVARCHAR(4000)) + N'\\' + @name + N'_' + FORMAT(GETDATE(), 'yyyyMMdd_HHmmssfff') + N'.bak';" +
                        $"BACKUP DATABASE [{Escape(database)}] TO DISK = @backupFile WITH COPY_ONLY; SELECT @backupFile;",
                        db.NewDBParameter("@name", database));
                    LoggerExtensions.Log($"Database backup completed at {backupFile}");

                    var copy = Path.GetFileNameWithoutExtension(backupFile);
                    var moves = new List<string>();
                    var parameters = new List<System.Data.Common.DbParameter> { db.NewDBParameter("@backupFile", backupFile) };
                    using (var command = db.NewDbCommand("SELECT [name], [physical_name] FROM [sys].[database_files]", connection))
                    using (var reader = command.ExecuteReader())
                    {
                        for (var fileNo = 1; reader.Read(); fileNo++)
                        {
                            var physical = reader.GetString(1);
                            moves.Add($"MOVE @logical{fileNo} TO @physical{fileNo}");
                            parameters.Add(db.NewDBParameter($"@logical{fileNo}", reader.GetString(0)));
                            parameters.Add(db.NewDBParameter($"@physical{fileNo}", Path.Combine(Path.GetDirectoryName(physical) ?? string.Empty, $"{copy}_{fileNo}{Path.GetExtension(physical)}")));
                        }
                    }

                    ExecuteNonQuery(connection, $"RESTORE DATABASE [{Escape(copy)}] FROM DISK = @backupFile WITH {string.Join(", ", moves)}", 600, parameters.ToArray());
                    return copy;
                }
            }
            catch (Exception ex)
            {
                LoggerExtensions.Log("Error in make database backup.", ex, LogLevel.Error, LogSection.Lec);
                return null;
            }
        }

        /// <summary>
        /// Drops the restored copy and deletes its backup file (by default the copy's name in the instance's backup
        /// folder).
        /// </summary>
        public void CleanBackup(string connectionString, string backupDbName, string? backupFileName = null, string? backupPath = null)
        {
            using (var connection = db.NewDbConnection(connectionString))
            {
                db.OpenConn(connection);
                ExecuteNonQuery(connection, $"DROP DATABASE IF EXISTS [{Escape(backupDbName)}]", 300);
                backupPath ??= ExecuteScalar(connection, "SELECT CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS NVARCHAR(4000))");
                var file = Path.Combine(backupPath ?? string.Empty, backupFileName ?? backupDbName + ".bak");
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// The tables of the database for which the Syncer has trigger creation info.
        /// </summary>
        private IEnumerable<(ITableInfo Table, ITriggerCreator Creator)> TrackedTables(IDbConnection connection)
        {
            return databaseSqlRepository.GetTableSchema(connection)
                .Select(t => (ITableInfo)new SyncerTableInfo(t))
                .Select(t => (Table: t, Creator: TriggerCreationFactory.Create(t)))
                .Where(t => t.Creator != null)
                .ToList();
        }

        private void DropTriggers(IDbConnection connection, ITableInfo table)
        {
            foreach (var suffix in TriggerSuffixes)
            {
                ExecuteNonQuery(connection, $"DROP TRIGGER IF EXISTS [{Escape(table.SchemaName)}].[{Escape(table.TableName + suffix)}]");
            }
        }

        private void ExecuteNonQuery(IDbConnection connection, string sql, int? commandTimeOut = null, params System.Data.Common.DbParameter[] parameters)
        {
            using (var command = db.NewDbCommand(sql, connection, parameters))
            {
                if (commandTimeOut.HasValue)
                {
                    command.CommandTimeout = commandTimeOut.Value;
                }

                command.ExecuteNonQuery();
            }
        }

        private string ExecuteScalar(IDbConnection connection, string sql, params System.Data.Common.DbParameter[] parameters)
        {
            using (var command = db.NewDbCommand(sql, connection, parameters))
            {
                command.CommandTimeout = 600;
                return command.ExecuteScalar() as string;
            }
        }

        private static string Escape(string identifier) => identifier.Replace("]", "]]");
    }
}
