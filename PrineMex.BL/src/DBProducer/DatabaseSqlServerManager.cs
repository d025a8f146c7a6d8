/*
 * Runs maintenance against SQL Server databases: counting rows to send, dropping a database,
 * taking a copy-only backup and restoring it as a new database, installing or removing journal
 * triggers, clearing the journal and reporting size. Most public methods open their own connection
 * from a connection string through _db and pass it to private helpers that run ad hoc T-SQL via
 * ExecuteNonQuery or ExecuteScalarsting. The three-argument MakeBackup runs its steps in a fixed
 * order: optional trigger install, backup, reading the source's logical files, then a restore that
 * relocates those files under new names. Names and literals spliced into SQL first pass through
 * EscapeIdentifier or EscapeLiteral.
 */
using PrineMex.Domain.DBProducer;
using PrineMex.IBL.DBProducer;
using PrineMex.IDL.DBProducer;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PrineMex.BL.DBProducer
{
    public partial class DatabaseSqlServerManager : BaseDatabaseManager, IDatabaseSqlServerManager
    {
        private readonly IDatabaseSqlRepository _databaseSqlRepository;
        /// <summary>
        /// Tables it lists are left out of row counts and get no journal triggers;
        /// DropChangeTrackingTriggers does not consult it.
        /// </summary>
        private readonly IAssetJournalTrackerBlackList _assetJournalTrackerBlackList;
        private readonly IDB _db;
        private readonly ILog _log;
        /// <summary>
        /// Fixed at construction, so a later change to the logging configuration does not reach
        /// this instance.
        /// </summary>
        private readonly bool _loggingEnabled;

        public DatabaseSqlServerManager(IDatabaseSqlRepository databaseSqlRepository, IAssetJournalTrackerBlackList assetJournalTrackerBlackList, IDB db)
        {
            _databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(nameof(databaseSqlRepository));
            _assetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
            _db = db ?? throw new ArgumentNullException(nameof(db));

            _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            _loggingEnabled = Logging.ShouldBeLogged(LogSection.DatabaseToBLSendPlugin, LogLevel.Verbose);
        }

        /// <summary>
        /// Sums rows over the tables the repository reports, minus blacklisted ones; the total
        /// itself comes from the base class's GetTotalRowsToSend with the same _db.
        /// </summary>
        public int GetDbRowCount(string connectionString, bool printResult = true)
        {
            var tableSchemas = _databaseSqlRepository.GetTableSchema(connectionString, printResult);
            tableSchemas = tableSchemas.Where(t => !_assetJournalTrackerBlackList.IsBlackListed(t.TableName)).ToList();
            return GetTotalRowsToSend(connectionString, tableSchemas, _db);
        }

        public void DropDatabase(string connectionString, string database)
        {
            using (var connection = _db.NewDbConnection(connectionString))
            {
                connection.Open();
                // Runs with a 300-second timeout; the name is bracket-quoted after
                // EscapeIdentifier.
                ExecuteNonQuery($"DROP DATABASE [{EscapeIdentifier(database)}] WITH (FORCE_SERVICE_ALLOW_DATA_LOSS)", connection, 300);
            }
        }

        /// <summary>
        /// Creates a restored copy of the connection string's initial catalog and returns that
        /// copy's database name, or null on any failure. When enableJournalTracking is set, the
        /// journal triggers go in first, so the backup and the copy both carry them.
        /// </summary>
        public string MakeBackup(string connectionString, bool enableJournalTracking = false, bool printResult = true)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            using (var connection = _db.NewDbConnection(connectionString))
            {
                connection.Open();
                string backupFileName;
                try
                {
                    if (enableJournalTracking)
                    {
                        EnableChangeTrackng(connection, _databaseSqlRepository.GetTableSchema(connection, printResult));
                    }

                    LogMessage("About to perform make database backup.", null);
                    // The batch starts with USE, so the connection stays in the source database
                    // afterwards, and the file query below runs in that context.
                    var baseFileName = PerformSqlDatabaseBackup(connection, sqlConnectionStringBuilder.InitialCatalog);
                    LogMessage($"Database backup completed at {baseFileName}", null);
                    var logicalNamesAndPhysicalFiles = GetLogicalFileNamesAndPhysicalFiles(connection);
                    // The value kept is the new database name derived from the .bak file name, not
                    // the file path.
                    backupFileName = RestoreDatabase(connection, sqlConnectionStringBuilder.InitialCatalog, baseFileName, logicalNamesAndPhysicalFiles);
                }
                catch (Exception ex)
                {
                    // Any failure, from trigger install to restore, ends here as a logged null;
                    // triggers already created stay in place.
                    LogMessage("Error in make database backup.", ex);
                    backupFileName = null;
                }

                return backupFileName;
            }

        }

        /// <summary>
        /// Only backs up, returning the server-side .bak path. A call with a connection string and
        /// one bool binds to this overload, since C# prefers the candidate needing no default
        /// arguments; journal tracking needs the other overload with enableJournalTracking named or
        /// all three arguments given.
        /// </summary>
        public string MakeBackup(string connectionString, bool printResult = true)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            using (var connection = _db.NewDbConnection(connectionString))
            {
                connection.Open();
                try
                {
                    return PerformSqlDatabaseBackup(connection, sqlConnectionStringBuilder.InitialCatalog);
                }
                catch (Exception ex)
                {
                    LogMessage("Error in make database backup.", ex);
                    return null;
                }
            }
        }

        private IDictionary<string, FileInfo> GetLogicalFileNamesAndPhysicalFiles(IDbConnection connection)
        {
            var fileInfos = new Dictionary<string, FileInfo>();
            using (var command = _db.NewDbCommand(QUERY_GET_LOGICAL_FILE_NAMES_AND_PHYSICAL_FILE_NAMES, connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Column 0 is the logical name and column 1 the physical path on the server;
                    // Add throws on a repeated logical name, which MakeBackup's catch turns into
                    // null.
                    fileInfos.Add(reader.GetString(0), new FileInfo(reader.GetString(1)));
                }
            }

            return fileInfos;
        }

        private void ExecuteNonQuery(IDbConnection connection, string database)
        {
            // ROLLBACK IMMEDIATE rolls back other sessions' open transactions instead of waiting
            // for them before switching the database to read-write.
            ExecuteNonQuery($"ALTER DATABASE [{EscapeIdentifier(database)}] SET READ_WRITE WITH ROLLBACK IMMEDIATE", connection, 300);
        }

        private void AlterDatabaseToSingleUser(string database, IDbConnection connection)
        {
            ExecuteNonQuery($"ALTER DATABASE [{EscapeIdentifier(database)}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", connection, 300);
        }

        /// <summary>
        /// Writes a COPY_ONLY full backup into the server's default backup folder and returns the
        /// full path of the new .bak file; COPY_ONLY keeps it out of the regular backup sequence.
        /// </summary>
        private string PerformSqlDatabaseBackup(IDbConnection connection, string database)
        {
            // Milliseconds in the stamp give two backups taken within one second distinct names,
            // e.g. Sales_<yyyyMMdd_HHmmssfff>.bak for database Sales.
            string timestampFormat = "yyyyMMdd_HHmmssfff";
            string databaseName = $"N'{EscapeLiteral(database)}'";
            // This is a T-SQL expression evaluated by the server, so the folder and clock are the
            // server's; the result is fixed once in @backupFile.
            string backupFileName = $@"@backupPath + N'\' + {databaseName} + N'_' + FORMAT(GETDATE(), '{timestampFormat}') + N'.bak'";
            // The cursor is only declared before BACKUP and opened after it; it selects the
            // positions of the latest backup set msdb records under this database name, and
            // RESTORE VERIFYONLY checks each against the new file before the path is selected as
            // the batch's scalar result.
            string query =
                $@"USE [{EscapeIdentifier(database)}];
                DECLARE @name NVARCHAR(128) = {databaseName};
                DECLARE @backupPath NVARCHAR(4000) = CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS NVARCHAR(4000));
                DECLARE @backupFile NVARCHAR(4000) = {backupFileName};
                DECLARE @backupSetId AS INT;
                DECLARE sp_cursor CURSOR FOR

                SELECT position FROM msdb..backupset
                WHERE database_name = @name
                AND backup_set_id=(SELECT MAX(backup_set_id) FROM msdb..backupset WHERE database_name = @name)

                BACKUP DATABASE [{EscapeIdentifier(database)}]
                TO DISK = @backupFile WITH COPY_ONLY

                OPEN sp_cursor;
                FETCH NEXT FROM sp_cursor INTO @backupSetId;
                WHILE @@FETCH_STATUS = 0
                BEGIN
                    RESTORE VERIFYONLY FROM DISK = @backupFile WITH FILE = @backupSetId
                    FETCH NEXT FROM sp_cursor INTO @backupSetId
                END
                CLOSE sp_cursor;
                DEALLOCATE sp_cursor;
                SELECT @backupFile;";

            return ExecuteScalarsting(query, connection, 600);
        }

        /// <summary>
        /// Restores the backup as a new database named after the backup file without its extension,
        /// and returns that name. For Sales_X.bak, Name minus Extension (.bak) leaves Sales_X.
        /// </summary>
        private string RestoreDatabase(IDbConnection connection, string database, string backupFileName, IDictionary<string, FileInfo> logicalNamesAndPhysicalFiles)
        {
            string fileNameOnly;
            FileInfo info = new FileInfo(backupFileName);
            string noExtension = info.Name.Substring(0, info.Name.Length - info.Extension.Length);
            fileNameOnly = $@"RESTORE DATABASE [{EscapeIdentifier(noExtension)}] FROM DISK = '{EscapeLiteral(backupFileName)}' WITH";
            int fileNo = 1;
            foreach (KeyValuePair<string, FileInfo> logicalNamesAndPhysicalFile in logicalNamesAndPhysicalFiles)
            {
                // Each file stays in the directory of its original, renamed via _restoreFormat
                // from the base name, a running number starting at 1 and the original extension.
                string newLocation = Path.Combine(logicalNamesAndPhysicalFile.Value.DirectoryName, string.Format(_restoreFormat, noExtension, fileNo++, logicalNamesAndPhysicalFile.Value.Extension));
                // Every MOVE clause ends with a comma; MEDIANAME below closes the WITH list, so no
                // trailing comma remains even when there are no files.
                fileNameOnly = $"{fileNameOnly} MOVE '{EscapeLiteral(logicalNamesAndPhysicalFile.Key)}' TO '{EscapeLiteral(newLocation)}',";
            }
            fileNameOnly = $@"{fileNameOnly} MEDIANAME = '{EscapeLiteral(database)}'";
            ExecuteNonQuery(fileNameOnly, connection, 600);

            return noExtension;
        }

        /// <summary>
        /// For each table with a primary key that is not blacklisted, replaces three AFTER triggers
        /// that append the affected rows' key values plus a marker in xSys (+ insert, * update, -
        /// delete) to the same-named table in the custom schema, whatever the source schema.
        /// </summary>
        private void EnableChangeTrackng(IDbConnection connection, List<TableSchema> tableSchemas)
        {
            string newline = string.Empty;
            newline = Environment.NewLine;
            foreach (TableSchema tableSchema in tableSchemas.Where(ts => !ts.PrimaryKey.IsNullOrEmpty() && !_assetJournalTrackerBlackList.IsBlackListed(ts.TableName)))
            {
                string primaryKey = "";
                if (!tableSchema.PrimaryKey.IsNullOrEmpty())
                    primaryKey = $"{string.Join(", ", tableSchema.PrimaryKey.Select(pk => $"[{EscapeIdentifier(pk)}]"))}, ";

                string schemaName = EscapeIdentifier(tableSchema.TableSchemaName);
                string tableName = EscapeIdentifier(tableSchema.TableName);

                // CREATE TRIGGER must be the only statement in its batch, so each drop and create
                // runs as its own command; dropping first lets a rerun replace existing triggers
                // instead of failing.
                using (var sqlCommand = _db.NewDbCommand(string.Empty, connection))
                {
                    String nl = Environment.NewLine;
                    sqlCommand.CommandText =
                        $@"DROP TRIGGER IF EXISTS [{schemaName}].[{tableName}_JournalInsert]";

                    sqlCommand.ExecuteNonQuery();

                    // inserted holds every row the statement touched, so a multi-row insert writes
                    // one journal row per row.
                    sqlCommand.CommandText =
                        $@"CREATE TRIGGER [{schemaName}].[{tableName}_JournalInsert] ON [{schemaName}].[{tableName}]
                        AFTER INSERT AS{newline}
                        BEGIN{nl}
                            SET NOCOUNT ON;{nl}
                            INSERT INTO [custom].[{tableName}] ({primaryKey}[xSys]){nl}
                            SELECT {string.Join(", ", tableSchema.PrimaryKey.Select(pk => $"i.[{EscapeIdentifier(pk)}]"))}, '+' FROM inserted i;{nl}
                        END";

                    sqlCommand.ExecuteNonQuery();

                    sqlCommand.CommandText =
                       $@"DROP TRIGGER IF EXISTS [{schemaName}].[{tableName}_JournalUpdate]";

                    sqlCommand.ExecuteNonQuery();

                    // The update trigger reads inserted, so it records the key values as they are
                    // after the update.
                    sqlCommand.CommandText =
                        $@"CREATE TRIGGER [{schemaName}].[{tableName}_JournalUpdate] ON [{schemaName}].[{tableName}]
                        AFTER UPDATE AS{newline}
                        BEGIN{nl}
                            SET NOCOUNT ON;{nl}
                            INSERT INTO [custom].[{tableName}] ({primaryKey}[xSys]){nl}
                            SELECT {string.Join(", ", tableSchema.PrimaryKey.Select(pk => $"i.[{EscapeIdentifier(pk)}]"))}, '*' FROM inserted i;{nl}
                        END";

                    sqlCommand.ExecuteNonQuery();

                    sqlCommand.CommandText =
                        $@"DROP TRIGGER IF EXISTS [{schemaName}].[{tableName}_JournalDelete]";

                    sqlCommand.ExecuteNonQuery();

                    sqlCommand.CommandText =
                        $@"CREATE TRIGGER [{schemaName}].[{tableName}_JournalDelete] ON [{schemaName}].[{tableName}]
                        AFTER DELETE AS{newline}
                        BEGIN{nl}
                            SET NOCOUNT ON;{nl}
                            INSERT INTO [custom].[{tableName}] ({primaryKey}[xSys]){nl}
                            SELECT {string.Join(", ", tableSchema.PrimaryKey.Select(pk => $"d.[{EscapeIdentifier(pk)}]"))}, '-' FROM deleted d;{nl}
                        END";

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Drops the three journal triggers for every table the repository reports, blacklisted or
        /// not; IF EXISTS turns tables without them into a no-op. The schema list is read before
        /// this method's own connection opens.
        /// </summary>
        public void DropChangeTrackingTriggers(string connectionString)
        {
            var tableSchemas = _databaseSqlRepository.GetTableSchema(connectionString, true);
            using (var connection = _db.NewDbConnection(connectionString))
            {
                connection.Open();

                foreach (var tableSchema in tableSchemas)
                {
                    var dropChangeTableTrackingTable = $@"DROP TRIGGER IF EXISTS [{EscapeIdentifier(tableSchema.TableSchemaName)}].[{EscapeIdentifier(tableSchema.TableName)}_JournalInsert]";
                    ExecuteNonQuery(dropChangeTableTrackingTable, connection);

                    var dropChangeTableTrackingUpdateTable = $@"DROP TRIGGER IF EXISTS [{EscapeIdentifier(tableSchema.TableSchemaName)}].[{EscapeIdentifier(tableSchema.TableName)}_JournalUpdate]";
                    ExecuteNonQuery(dropChangeTableTrackingUpdateTable, connection);

                    var dropChangeTableTrackingDeletedTable = $@"DROP TRIGGER IF EXISTS [{EscapeIdentifier(tableSchema.TableSchemaName)}].[{EscapeIdentifier(tableSchema.TableName)}_JournalDelete]";
                    ExecuteNonQuery(dropChangeTableTrackingDeletedTable, connection);
                }
            }
        }

        public void ClearAssetJournal(string connectionString)
        {
            using (var connection = _db.NewDbConnection(connectionString))
            {
                connection.Open();
                ExecuteNonQuery(QUERY_CLEAR_ASSET_JOURNAL, connection, 300);
            }
        }

        /// <summary>
        /// A null timeout leaves the command's default in place; the connection must already be
        /// open.
        /// </summary>
        private void ExecuteNonQuery(string query, IDbConnection connection, int? timeout = null)
        {
            using (var cmd = _db.NewDbCommand(query, connection))
            {
                if (timeout.HasValue)
                    cmd.CommandTimeout = timeout.Value;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or null when the command yields no
        /// value.
        /// </summary>
        private string ExecuteScalarsting(string query, IDbConnection connection, int? timeout = null)
        {
            object result;
            using (var command = _db.NewDbCommand(query, connection))
            {
                if (timeout.HasValue)
                    command.CommandTimeout = timeout.Value;

                result = command.ExecuteScalar();
            }

            return result?.ToString();
        }

        public DatabaseInfo GetDbSize(string connectionString)
        {
            using (var connection = _db.NewDbConnection(connectionString))
            using (var command = _db.NewDbCommand(QUERY_DB_SIZE, connection))
            {
                using (var dataAdapter = _db.NewDbDataAdapter())
                {
                    dataAdapter.SelectCommand = command;
                    DataTable dataTable = new DataTable();
                    dataAdapter.Fill(dataTable);
                    // Assumes QUERY_DB_SIZE returns at least one row; with none, Rows[0] throws.
                    var size = dataTable.Rows[0]["DatabaseSize"].ToString();

                    var mssqlConnectionString = new SqlConnectionStringBuilder(connectionString);

                    return new DatabaseInfo
                    {
                        Connection = $@"{mssqlConnectionString.DataSource}\{mssqlConnectionString.InitialCatalog}",
                        Size = size
                    };
                }
            }
        }

        /// <summary>
        /// Both debug and error messages are dropped unless _loggingEnabled; each is prefixed with
        /// DatabaseTarget.
        /// </summary>
        private void LogMessage(string logMessage, Exception ex)
        {
            if (!_loggingEnabled)
                return;

            if (ex == null)
                _log.Debug($"{DatabaseTarget} => {logMessage}");
            else
                _log.Error($"{DatabaseTarget} => {logMessage}", ex);
        }

        private static string EscapeIdentifier(string name)
        {
            // Doubles ] so a name stays one bracket-quoted identifier: a]b becomes a]]b; null
            // stays null.
            return name?.Replace("]", "]]");
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes for use inside '...' literals: it's becomes it''s; null stays
            // null.
            return value?.Replace("'", "''");
        }
    }
}
