/*
 * Reads the current scan queue from the tsysCurrentScans table and packs it into a
 * ScanningQueueMessage. Each call opens one connection, and two count queries and one listing
 * query share it in sequence. The listing returns at most 100 rows, ordered by a fixed rank of
 * scan type and then by descending priority. Each row is mapped by column name into a
 * ScanningQueueRecord. Database failures inside the helpers are rethrown as StatusException
 * carrying the original error.
 */
using System;
using System.Collections.Generic;
using Ralvorix.ServiceStatusAPI.GRPC;
using System.Text;
using Microsoft.Data.SqlClient;
using PrineMex.Status.Data.Domain;

namespace PrineMex.Status.Data
{
    public class QueueInfoRepository
    {
        /// <summary>
        /// Taken once from configuration; every call opens its own connection with it.
        /// </summary>
        private readonly string _connectionString;

        public QueueInfoRepository(IStatusServiceIntegrationConfiguration config)
        {
            _connectionString = config.DatabaseConnectionString;
        }

        /// <summary>
        /// The connection is disposed when this method returns, so all helper calls must finish
        /// inside it. The two counts and the listing are separate NOLOCK reads, so they can
        /// disagree if the table changes between them.
        /// </summary>
        public ScanningQueueMessage GetScanningQueueMessage()
        {
            using var conn = new SqlConnection(_connectionString);
            conn.Open();

            var scanningQueueMessage = new ScanningQueueMessage()
            {
                TotalInIpQueue = GetCountByType(conn, ScanProgressType.InIPQueue),
                TotalInWindowsQueue = GetCountByType(conn, ScanProgressType.InQueue),
            };
            scanningQueueMessage.Data.AddRange(GetScanningQueueInfo(conn));

            return scanningQueueMessage;
        }

        private int GetCountByType(SqlConnection connection, ScanProgressType scanType)
        {
            try
            {
                using var cmd = new SqlCommand("SELECT COUNT(*) FROM tsysCurrentScans WITH (NOLOCK) WHERE ScanType = @ScanType", connection);
                // Format "D" sends the enum's underlying number as text, which is compared against
                // the ScanType column.
                cmd.Parameters.AddWithValue("@ScanType", scanType.ToString("D"));

                // COUNT(*) yields an int, so the direct cast holds; when no rows match, the result
                // is 0.
                return (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new StatusException($"Error counting by scanning type", ex);
            }
        }

        private List<ScanningQueueRecord> GetScanningQueueInfo(SqlConnection connection)
        {
            var records = new List<ScanningQueueRecord>();
            // The CASE ranks ScanType 2 first, then 4, then 1, then 3, and any other value last.
            // Within each rank, higher Priority comes first. For example, a type 1 row with
            // priority 9 still follows every type 2 and type 4 row.
            var query = @"SELECT top 100 * FROM tsysCurrentScans WITH (NOLOCK)
                                            order by
                                              case
                                                WHEN ScanType = 1 then 2 
                                                WHEN ScanType = 2 then 0 
                                                WHEN ScanType = 3 then 3 
                                                WHEN ScanType = 4 then 1 
                                                ELSE 4
                                              end,
                                              Priority desc
                                            ";

            try
            {
                using var cmd = new SqlCommand(query, connection);
                using var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    var record = MapScanningQueueRecord(reader);
                    records.Add(record);
                }
            }
            catch (Exception ex)
            {
                throw new StatusException($"Error getting scanning queue info", ex);
            }

            return records;
        }
        
        /// <summary>
        /// Walks the columns from last to first and fills only the six it recognises by
        /// case-insensitive name; other columns from SELECT * are ignored. Id and Target are read
        /// without a null check, so a NULL there throws, and the caller wraps that as
        /// StatusException. The remaining columns keep the record's defaults when NULL.
        /// </summary>
        private ScanningQueueRecord MapScanningQueueRecord(SqlDataReader rdr)
        {
            var @record = new ScanningQueueRecord();
            for (int i = rdr.FieldCount - 1; i >= 0; i--)
            {
                var name = rdr.GetName(i);
                if (string.Equals(name, "Id", StringComparison.InvariantCultureIgnoreCase))
                {
                    @record.Id = rdr.GetInt64(i);
                }
                else if (string.Equals(name, "Target", StringComparison.InvariantCultureIgnoreCase))
                {
                    @record.Target = rdr.GetString(i);
                }
                else if (string.Equals(name, "IsPrimary", StringComparison.InvariantCultureIgnoreCase)
                         && !rdr.IsDBNull(i))
                {
                    @record.IsPrimary = rdr.GetBoolean(i);
                }
                else if (string.Equals(name, "IpAddress", StringComparison.InvariantCultureIgnoreCase)
                         && !rdr.IsDBNull(i))
                {
                    @record.IpAddress = rdr.GetString(i);
                }
                else if (string.Equals(name, "ScanServer", StringComparison.InvariantCultureIgnoreCase)
                         && !rdr.IsDBNull(i))
                {
                    @record.ScanServer = rdr.GetString(i);
                }
                else if (string.Equals(name, "ScanType", StringComparison.InvariantCultureIgnoreCase)
                         && !rdr.IsDBNull(i))
                {
                    // The column is read as an int and cast to ScanProgressType before being
                    // translated to the message's own enum.
                    @record.ScanType = TranslateScanType((ScanProgressType)rdr.GetInt32(i));
                }
            }

            return @record;
        }

        /// <summary>
        /// Maps each known queue state one to one onto the message enum. Any value without a case,
        /// including a number not defined in ScanProgressType, becomes Unknown.
        /// </summary>
        private ScanningQueueRecord.Types.ScanType TranslateScanType(ScanProgressType scanType)
        {
            switch (scanType)
            {
                case ScanProgressType.InQueue:
                    return ScanningQueueRecord.Types.ScanType.Inqueue;
                case ScanProgressType.InProcess:
                    return ScanningQueueRecord.Types.ScanType.Inprocess;
                case ScanProgressType.InIPQueue:
                    return ScanningQueueRecord.Types.ScanType.Inipqueue;
                case ScanProgressType.InIPProcess:
                    return ScanningQueueRecord.Types.ScanType.Inipprocess;
                case ScanProgressType.NoAction:
                    return ScanningQueueRecord.Types.ScanType.Noaction;
                case ScanProgressType.InInstallQueue:
                    return ScanningQueueRecord.Types.ScanType.Ininstallqueue;
                case ScanProgressType.InInstallProcess:
                    return ScanningQueueRecord.Types.ScanType.Ininstallprocess;
                case ScanProgressType.AlternativeScan:
                    return ScanningQueueRecord.Types.ScanType.Alternativescan;
                case ScanProgressType.DalteLorAndBriviVel:
                    return ScanningQueueRecord.Types.ScanType.Daltelorandlspush;
                default:
                    return ScanningQueueRecord.Types.ScanType.Unknown;
            }

        }
    }
}
