/*
 * Works on SQL CE databases through an injected repository, blacklist and IDB factory. It lists
 * table names without blacklisted ones and exports the remaining rows either as a single JSON
 * string or as size-bounded chunks produced by the base class. It also copies the database file
 * into a timestamped backup and reports the file size in readable units. Blacklist filtering is
 * done by table name through three private predicates, one for each kind of listing. Debug output,
 * including caught exceptions, is written only when debug logging is on for the DB producer
 * section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using PrineMex.Domain.DBProducer;
using PrineMex.IBL.DBProducer;
using PrineMex.IDL.DBProducer;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;

namespace PrineMex.BL.DBProducer
{
    public partial class DatabaseSqlCeManager : BaseDatabaseManager, IDatabaseSqlCeManager
    {
        private readonly IDatabaseSqlCeRepository sqlCeRepository;
        private readonly IAssetJournalTrackerBlackList assetJournalTrackerBlackList;
        private readonly IDB db;
        private readonly ILog _log;
        private readonly bool _logDebug;

        public DatabaseSqlCeManager(IDatabaseSqlCeRepository sqlCeRepository, IAssetJournalTrackerBlackList assetJournalTrackerBlackList, IDB db)
        {
            // All three dependencies are required, so a null argument fails construction instead
            // of a later call.
            this.sqlCeRepository = sqlCeRepository ?? throw new ArgumentNullException(nameof(sqlCeRepository));
            this.assetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logDebug = Logging.ShouldBeLogged(LogSection.DbProducer, LogLevel.Debug);
        }

        /// <summary>
        /// Gets all table names in a Sqlce database, sorts them to put the most important ones at the start.
        /// </summary>
        public List<string> GetAllTableNamesSorted(string connectionString)
        {
            // "ALL" is the value the overload treats as no limit.
            return GetAllTableNamesSorted(connectionString, "ALL");
        }

        /// <summary>
        /// Here firstTables is a count, unlike the name list the base class expects: "3" keeps the
        /// first three non-blacklisted tables, "ALL" or any non-numeric value keeps all, and a
        /// negative number keeps none. The order is the one CreateTableList returns, with no
        /// sorting done here.
        /// </summary>
        public List<string> GetAllTableNamesSorted(string connectionString, string firstTables)
        {
            connectionString = SqlCeConnectionStringCleaner.CleanUp(connectionString);
            List<TableInfo> tables;
            using (var conn = db.NewDbConnection(connectionString))
            {
                db.OpenConn(conn);
                tables = sqlCeRepository.CreateTableList(conn, true);
            }

            // Filtering runs before Take, so a limit counts only tables that are not blacklisted.
            tables = tables.Where(ListIsNotBlackListedTableInfo).ToList();

            if (!firstTables.Equals("ALL") && int.TryParse(firstTables, out int x))
                return tables.Select(ti => ti.TableName).Take(x).ToList();

            return tables.Select(ti => ti.TableName).ToList();
        }

        /// <summary>
        /// Gets all the rows in a database as a json string. 
        /// </summary>
        private string GetTableSchemesStringAsJson(string connectionString, List<string> tableSchemes, out int rowCount)
        {
            connectionString = SqlCeConnectionStringCleaner.CleanUp(connectionString);
            // Rows of every listed table are gathered into one list and then one string, so memory
            // grows with the whole database; BackupAsSizedList is the chunked alternative.
            var rows = new List<RowData>();
            using (var conn = db.NewDbConnection(connectionString))
            {
                for (var i = 0; i < tableSchemes.Count; i++)
                {
                    using (var data = new DataTable())
                    using (var command = db.NewDbCommand("SELECT * FROM " + tableSchemes[i], conn))
                    using (var adapter = db.NewDbDataAdapter())
                    {
                        adapter.SelectCommand = command;
                        adapter.Fill(data);
                        var dataAsListOfRowData = RowData.ConvertDataTableToListOfRowData(data, tableSchemes[i]);
                        rows.AddRange(dataAsListOfRowData);
                    }
                }

                var result = JsonConvert.SerializeObject(rows, Formatting.None);
                // rowCount is the number of RowData entries serialized, summed over all tables.
                rowCount = rows.Count;
                return result;
            }
        }

        /// <summary>
        /// Gets all the rows in a database as a list of sized enumerables.
        /// </summary>
        /// <param name="connectionString">Sql connection string</param>
        /// <param name="maxBytes">Max bytes per chunk</param>
        /// <param name="firstTables">Tables to include in sorting</param>
        /// <param name="printResult">Print results?</param>
        public IEnumerable<List<RowData>> BackupAsSizedList(string connectionString, int maxBytes, string firstTables = "ALL", bool printResult = true)
        {
            // As an iterator this body runs only when enumeration starts, and the filtered table
            // list is built then. firstTables is passed on as the base class's substring-matched
            // name list, so with "ALL" only tables whose upper-cased names occur within "ALL" sort
            // first.
            var enumerableBackups = TableSchemesAsRowDataList(connectionString, maxBytes, firstTables, sqlCeRepository.CreateTableList(db.NewDbConnection(connectionString)).Where(ListIsNotBlackListedTableSchema).ToList(), db);
            foreach (var backup in enumerableBackups)
                yield return backup;
        }

        /// <summary>
        /// Gets all the rows in a database as a json string.
        /// </summary>
        public string BackupAsJson(string connectionString, out int rowCount)
        {
            // GetAllTableNamesSorted already drops blacklisted tables; this filter repeats the
            // check on the names.
            var tableSchemes = GetAllTableNamesSorted(connectionString).Where(ListIsNotBlackListedString).ToList();
            return GetTableSchemesStringAsJson(connectionString, tableSchemes, out rowCount);
        }

        /// <summary>
        /// Creates a compact backup of the database at the path given (as a .sdf file).
        /// </summary>
        public string CreateCompactBackup(string sourcePath, string backupPath)
        {
            //Convert relative path into absolute
            string executingPath =
                System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (string.IsNullOrEmpty(executingPath))
            {
                throw new Exception("Executing path null or empty, this should never happen.");
            }

            // Path.Combine keeps an absolute sourcePath as it is and resolves a relative one
            // against the executing assembly's folder, not the current directory.
            string absolutePath = Path.Combine(executingPath, sourcePath);

            // The folder is created outside the try, so failures here throw to the caller instead
            // of returning null.
            var directory = new DirectoryInfo(backupPath);
            if (!directory.Exists)
                directory.Create();
            // The file name is prefixed with the local time in the form yy_MM_dd___HH_mm_ss__, and
            // File.Copy is told to overwrite, so a second backup within the same second replaces
            // the first.
            var databasePath = Path.Combine(directory.FullName, $"{DateTime.Now.ToString("yy_MM_dd___HH_mm_ss__")}ScratchForms.sdf");

            try
            {
                LogDebug($"Backing up Database at {directory}");
                File.Copy(absolutePath, databasePath, true);
                LogDebug("Completed backup");
            }
            catch (Exception e)
            {
                LogDebug("Exception in CreateCompactBackup", e);
                // A failed copy gives null instead of an exception, and the error is logged only
                // when debug logging is on.
                return null;
            }
            return databasePath;
        }

        /// <summary>
        /// Gets general database information.
        /// </summary>
        public DatabaseInfo GetInfo(string databasePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(databasePath);
                string fileSize;
                // Thresholds are strict and binary: 5,242,880 bytes is over 1,048,576 and shows as
                // "5 Mb", while exactly 1024 bytes shows as "1024 bytes".
                if (fileInfo.Length > 1024L * 1024L * 1024L)
                {
                    fileSize = Math.Round((fileInfo.Length / 1024.0) / 1024.0 / 1024.0, 2) + " Gb";
                }
                else if (fileInfo.Length > 1L * 1024L * 1024L)
                {
                    fileSize = Math.Round((fileInfo.Length / 1024.0) / 1024.0, 2) + " Mb";
                }
                else if (fileInfo.Length > 1024)
                {
                    fileSize = Math.Round((fileInfo.Length / 1024.0), 2) + " Kb";
                }
                else
                {
                    fileSize = fileInfo.Length + " bytes";
                }

                return new DatabaseInfo
                {
                    Connection = databasePath,
                    Size = fileSize
                };
            }
            catch (Exception e)
            {
                // A missing or unreadable file ends here, and the caller gets a DatabaseInfo from
                // its parameterless constructor, without path or size.
                LogDebug("Exception in GetInfo", e);
            }
            return new DatabaseInfo();
        }

        private void LogDebug(string debugMessage, Exception e = null)
        {
            if (!_logDebug)
            {
                return;
            }
            // Exceptions are written at Error level, yet still only when debug logging is enabled.
            if (e != null)
            {
                _log.Error("BL.DatabaseSQLCEManager: " + debugMessage, e);
            }
            else
            {
                _log.Debug("BL.DatabaseSQLCEManager: " + debugMessage);
            }
        }

        /// <summary>
        /// The three predicates make the same blacklist check on the table name from TableInfo,
        /// TableSchema and plain string listings.
        /// </summary>
        private bool ListIsNotBlackListedTableInfo(TableInfo val)
        {
            return !assetJournalTrackerBlackList.IsBlackListed(val.TableName);
        }

        private bool ListIsNotBlackListedTableSchema(TableSchema val)
        {
            return !assetJournalTrackerBlackList.IsBlackListed(val.TableName);
        }

        private bool ListIsNotBlackListedString(string val)
        {
            return !assetJournalTrackerBlackList.IsBlackListed(val);
        }
    }
}
