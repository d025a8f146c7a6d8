/*
 * Builds an InstallationDataMessage describing the database and its scan servers. GetStatusInfo
 * opens one connection and runs its queries in this order: a catalog query for the size and rows
 * of dbo.tblChangeTracking, a database file size query for heartbeat messages only, a read of the
 * extended display flag from TsysConfig, and a per-server query whose rows are mapped by column
 * name. Each server row feeds its own ScanServerStatusCalculator, which decides the status, and
 * totals across servers are summed afterwards. Failures inside each query helper are rethrown as
 * StatusException with the original error inside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Ralvorix.InstallationData.GRPC;
using System.Text;
using Microsoft.Data.SqlClient;
using PrineMex.Status.Data.Domain;

namespace PrineMex.Status.Data
{
    public class StatusInfoRepository
    {
        private readonly IStatusServiceIntegrationConfiguration _config;
        public StatusInfoRepository(IStatusServiceIntegrationConfiguration config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public InstallationDataMessage GetStatusInfo(InstallationMessageType messageType)
        {
            using var conn = new SqlConnection(_config.DatabaseConnectionString);
            conn.Open();
            
            //get ChangeTracking info
            var sizeAndRowInfo = GetJournalSizeAndRowCount(conn);

            // RowsCount is cast from long to int, and TotalSize, already in MB, is converted to
            // double for the message.
            var msg = new InstallationDataMessage()
            {
                ChangeTrackingSizeInRows = (int)sizeAndRowInfo.RowsCount,
                ChangeTrackingSizeInMb = Convert.ToDouble(sizeAndRowInfo.TotalSize),
                InstallationMessageType = messageType,
                DatabaseInfo = GetDatabaseInfo(messageType, conn),
                ExtendedDisplayScanningEnabled = GetExtendedDisplayInfo(conn)
            };
            msg.ScanServersData.AddRange(GetScanServerData(conn));

            // The totals are summed only after ScanServersData is filled, so they cover every
            // server row returned; with no servers, both totals are 0.
            msg.TotalScannedAssets = msg.ScanServersData.Sum(x => x.TotalScannedAssets);
            msg.NewAssetsLast30Days = msg.ScanServersData.Sum(x => x.NewAssetsLast30Days);

            return msg;
        }

        private bool GetExtendedDisplayInfo(SqlConnection connection)
        {
            var query = "SELECT IsExtendedDisplayScanningEnabled FROM TsysConfig";
            try
            {
                using var cmd = new SqlCommand(query, connection);
                // ExecuteScalar reads the first column of the first row. An empty table gives null
                // and a NULL value gives DBNull, and the bool cast throws in both cases, which
                // surfaces as StatusException.
                return (bool)cmd.ExecuteScalar();

            }
            catch (Exception ex)
            {
                throw new StatusException("Error getting journal size", ex);
            }
        }

        private JournalSizeRowCount GetJournalSizeAndRowCount(SqlConnection connection)
        {
            var result = new JournalSizeRowCount();
            // total_pages counts 8 KB pages, so dividing by 128 gives megabytes. The division is
            // on integers before the cast, so 300 pages gives 2.00. Grouping by p.rows produces
            // one result row per distinct partition row count.
            var query = @"SELECT  p.rows AS RowsCount, 
                                CAST(SUM(a.total_pages) / 128 AS NUMERIC(36, 2)) AS TotalSize
                        FROM        sys.tables t
                        INNER JOIN  sys.indexes i ON t.OBJECT_ID = i.object_id
                        INNER JOIN  sys.partitions p ON i.object_id = p.OBJECT_ID AND i.index_id = p.index_id
                        INNER JOIN  sys.allocation_units a ON p.partition_id = a.container_id
                        INNER JOIN  sys.schemas s ON t.schema_id = s.schema_id
                        WHERE       t.Name = 'tblChangeTracking' and s.Name = 'dbo'
                        GROUP       BY t.Name, s.Name, p.Rows;";

            try
            {
                using var cmd = new SqlCommand(query, connection);
                using var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // If several rows come back, later rows overwrite earlier values; if none come
                // back, both fields stay at zero.
                while (reader.Read())
                {
                    for (int i = reader.FieldCount - 1; i >= 0; i--)
                    {
                        var name = reader.GetName(i);
                        if (string.Equals(name, "TotalSize", StringComparison.InvariantCultureIgnoreCase))
                        {
                            result.TotalSize = reader.GetDecimal(i);
                        }
                        else if (string.Equals(name, "RowsCount", StringComparison.InvariantCultureIgnoreCase))
                        {
                            result.RowsCount = reader.GetInt64(i);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new StatusException("Error getting journal size", ex);
            }

            return result;
        }

        /// <summary>
        /// Database file details are gathered only for heartbeat messages; every other message type
        /// gets a null DatabaseInfo.
        /// </summary>
        private DatabaseInfo GetDatabaseInfo(InstallationMessageType messageType, SqlConnection connection)
        {
            if (messageType == InstallationMessageType.Heartbeat)
            {
                return GetDatabaseInfo(connection);
            }

            return null;
        }

        private DatabaseInfo GetDatabaseInfo(SqlConnection connection)
        {
            // Connection joins the open connection's data source and database name with a
            // backslash.
            var record = new DatabaseInfo
            {
                Connection = $"{connection.DataSource}\\{connection.Database}",
            };
            // SIZE is in 8 KB pages, so SIZE / 128 is MB. Size sums whole MB per file, and
            // AvailableSize subtracts each file's used pages; both are truncated to int.
            try
            {
                using SqlCommand cmd = new SqlCommand(@"
                    SELECT CAST(SUM(SIZE / 128) AS INT) AS 'Size' ,
                    CAST(SUM(SIZE / 128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) / 128.0) AS INT) AS 'AvailableSize',
                    @@servername as InstanceName,
                    @@version as Details
                    FROM sys.database_files", connection);
                using SqlDataReader rdr = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                while (rdr.Read())
                {
                    // Reset for each row. The aggregate query returns a single row, so the values
                    // computed below come from it.
                    int unallocated = 0;
                    int size = 0;
                    for (int i = rdr.FieldCount - 1; i >= 0; i--)
                    {
                        var name = rdr.GetName(i);
                        if (string.Equals(name, "InstanceName", StringComparison.InvariantCultureIgnoreCase))
                        {
                            record.InstanceName = rdr.GetString(i);
                        }
                        else if (string.Equals(name, "Size", StringComparison.InvariantCultureIgnoreCase))
                        {
                            size = rdr.GetInt32(i);
                            record.Size = size.ToString();
                        }
                        else if (string.Equals(name, "AvailableSize", StringComparison.InvariantCultureIgnoreCase))
                        {
                            unallocated = rdr.GetInt32(i);
                        }
                        else if (string.Equals(name, "Details", StringComparison.InvariantCultureIgnoreCase))
                        {
                            record.Details = rdr.GetString(i);
                        }
                    }
                    // On SQL Express, free space is measured against a fixed 10240 MB cap instead
                    // of the files' unallocated space. For example, with size 4000 and unallocated
                    // 1000, used is 3000 and available is 7240; on other editions available is
                    // 1000.
                    record.AvailableSize = (_config.IsSqlExpress ? 10240 - (size - unallocated) : unallocated).ToString();
                    record.UsedSize = (size - unallocated).ToString();
                }
            }
            catch (Exception ex)
            {
                throw new StatusException($"Error getting database data", ex);
            }

            return record;
        }

        /// <summary>
        /// Column order in the reader does not matter because each column is matched by name. A
        /// fresh status calculator per row keeps one server's counts out of the next.
        /// </summary>
        private IEnumerable<ScanServerData> GetScanServerData(SqlConnection connection)
        {
            var records = new List<ScanServerData>();
            try
            {
                using SqlCommand cmd = new SqlCommand(Database.Queries.AssetServerInfoQuery, connection);
                using var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    ScanServerData record = new ScanServerData();
                    var scanServerStatus = new ScanServerStatusCalculator();
                    for (int i = reader.FieldCount - 1; i >= 0; i--)
                    {
                        MapScanServer(reader, record, scanServerStatus, i);
                    }

                    // Status is read only after all columns are mapped, because it depends on IsUp
                    // and both counts.
                    record.ScanServerStatus = scanServerStatus.Status;
                    record.ScanServerStatusDescription = scanServerStatus.StatusDescription;

                    records.Add(record);
                }
            }
            catch (Exception ex)
            {
                throw new StatusException($"Error getting scan server data", ex);
            }

            return records;
        }

        /// <summary>
        /// Handles the single column i, copying it onto the record or the status calculator when
        /// its name matches. ScanServerName, IsPrimary, ScanServerVersion and IsUp are read without
        /// a null check, so a NULL there throws and the caller wraps it. The other columns keep
        /// their defaults when NULL.
        /// </summary>
        private void MapScanServer(SqlDataReader rdr, ScanServerData record, ScanServerStatusCalculator status, int i)
        {
            var name = rdr.GetName(i);
            if (string.Equals(name, "ScanServerName", StringComparison.InvariantCultureIgnoreCase))
            {
                record.ScanServerName = rdr.GetString(i);
            }
            else if (string.Equals(name, "NewAssetsLast30Days", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                record.NewAssetsLast30Days = rdr.GetInt32(i);
            }
            else if (string.Equals(name, "TotalScannedAssets", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                record.TotalScannedAssets = rdr.GetInt32(i);
            }
            else if (string.Equals(name, "LastScannedMessage", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                record.LastScannedMessage = rdr.GetString(i);
            }
            else if (string.Equals(name, "LastScannedAt", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                // The database time is converted to UTC through configuration and written in
                // round-trip "O" format.
                record.LastScannedAt = _config.DatabaseToUtcDateTime(rdr.GetDateTime(i)).ToString("O");
            }
            else if (string.Equals(name, "IsPrimary", StringComparison.InvariantCultureIgnoreCase))
            {
                // IsPrimary and IsUp arrive as integers, and any positive value means true.
                record.IsPrimary = rdr.GetInt32(i) > 0;
            }
            else if (string.Equals(name, "ScanServerVersion", StringComparison.InvariantCultureIgnoreCase))
            {
                record.ScanServerVersion = rdr.GetString(i);
            }
            else if (string.Equals(name, "IsUp", StringComparison.InvariantCultureIgnoreCase))
            {
                status.IsUp = rdr.GetInt32(i) > 0;
            }
            else if (string.Equals(name, "ScanningCount", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                status.ScanningCount = rdr.GetInt32(i);
            }
            else if (string.Equals(name, "ErrorCount", StringComparison.InvariantCultureIgnoreCase) && !rdr.IsDBNull(i))
            {
                status.ErrorCount = rdr.GetInt32(i);
            }
        }
    }
}
