/*
 * Reads tables through the IDB abstraction and streams their rows as chunks of RowData whose
 * estimated size stays under a byte limit, so a large database can be sent piece by piece. Rows
 * are first counted over all tables to know where the last row is, then each table is read in turn
 * on one connection that stays open while the caller consumes the chunks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.DBProducer;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.BL.DBProducer
{
    public abstract class BaseDatabaseManager
    {
        protected BaseDatabaseManager()
        {
        }

        /// <summary>
        /// Gets total rows for a select list of all tables.
        /// </summary>
        protected static int GetTotalRowsToSend(string connectionString, List<TableSchema> tables, IDB db)
        {
            using (var conn = db.NewDbConnection(connectionString))
            {
                conn.Open();
                int totalRows = 0;

                // Uses its own short-lived connection and puts each table's string form directly
                // into the query; the summed count marks the last row for the chunking loop.
                foreach (var table in tables)
                    using (var command = db.NewDbCommand($"SELECT COUNT(*) FROM {table}", conn))
                        totalRows += Utils.FixDbNull<int>(command.ExecuteScalar());

                return totalRows;
            }
        }

        /// <summary>
        /// Generates an enumerable list of List<RowData>, to limit memory by ensuring memory consumption is within the 
        /// bounds of the passed in number of maximum bytes. 
        /// </summary>
        protected IEnumerable<List<RowData>> TableSchemesAsRowDataList(string connectionString, int maxBytes, string firstTables, List<TableSchema> tableSchemes, IDB db)
        {
            // firstTables is matched as a substring: with "ORDERS,ITEMS", a table Items
            // (upper-cased ITEMS) sorts first, then Alpha and Zed follow by name.
            var sortedTableSchemes = tableSchemes
                .OrderBy(ts => firstTables.Contains(ts.TableName.ToUpperInvariant()) ? 0 : 1)
                .ThenBy(ts => ts.TableName)
                .ToList();

            int totalRows = GetTotalRowsToSend(connectionString, sortedTableSchemes, db);
            int totalRowsSent = 0;
            var rowDataChunk = new List<RowData>();
            int estimateTotalChunkSize = 0;
            int estimatePerRow = 0;

            using (var conn = db.NewDbConnection(connectionString))
            {
                conn.Open();

                foreach (var tableSchema in sortedTableSchemes)
                {
                    using (var command = db.NewDbCommand($"SELECT * FROM {tableSchema}", conn))
                    {
                        using (var adapter = db.NewDbDataAdapter())
                        {
                            adapter.SelectCommand = command;
                            var dataSet = new DataSet(tableSchema.TableName);
                            // The whole table is loaded into memory before its rows are chunked;
                            // the byte limit bounds each chunk, not this fill.
                            adapter.Fill(dataSet);

                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {
                                var newRow = new RowData(tableSchema.TableName);

                                foreach (DataColumn column in dataSet.Tables[0].Columns)
                                    newRow.Add(column, row[column]);

                                rowDataChunk.Add(newRow);

                                // recalculate estimate every 0.1% in increments of 1%
                                if ((totalRowsSent += 1) % (int)Math.Max((Math.Floor((float)totalRows / 1000)), 990) == 0)
                                {
                                    estimatePerRow = RowData.EstimateRowSize(newRow);
                                    // Rebuilds the running total from the latest row's size times
                                    // the rows already in the chunk, replacing the drift of
                                    // earlier estimates.
                                    estimateTotalChunkSize = estimatePerRow * (rowDataChunk.Count);
                                }
                                else
                                    estimateTotalChunkSize += estimatePerRow;

                                // Yield the result if bytes go above max bytes, or end is reached. 
                                if (totalRowsSent == totalRows || estimateTotalChunkSize + estimatePerRow > maxBytes)
                                {
                                    yield return rowDataChunk;
                                    rowDataChunk = new List<RowData>();
                                    // The next chunk starts one row's estimate ahead, and a fresh
                                    // list lets the caller keep the one just yielded.
                                    estimateTotalChunkSize = estimatePerRow;
                                }
                            }
                        }
                    }
                }
            }

            // Get rows left over. 
            if (rowDataChunk.Count > 0)
                yield return rowDataChunk;
        }
    }
}
