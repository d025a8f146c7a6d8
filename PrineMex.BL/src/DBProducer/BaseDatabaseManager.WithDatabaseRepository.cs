using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.DBProducer;
using PrineMex.Utilities.Data;
using PrineMex.IBL.DBProducer;
using PrineMex.IDL.DBProducer;

namespace PrineMex.BL.DBProducer
{
    public abstract class BaseDatabaseManager
    {
        protected BaseDatabaseManager()
        {

        }


        /// <summary>
        /// Streams rows lazily and keeps one connection open until the caller finishes or disposes
        /// the enumeration, so every table is read over the same connection.
        /// </summary>
        protected static IEnumerable<RowData> SqlTableSchemesAssets(IDatabaseRepository source, IEnumerable<TableSchema> tables, string connectionString)
        {
            using (var connection = source.NewDbConnection(connectionString))
            {
                connection.Open();
                foreach (var table in tables)
                {
                    // Each table is read in full with one reader, and the reader is disposed
                    // before the next table's command runs, so only one reader is open on the
                    // connection at a time.
                    using (var command = source.NewDbCommand(@"SELECT * FROM " + table.TableName, connection))
                    using (var dataReader = command.ExecuteReader(CommandBehavior.SingleResult))
                    {
                        foreach (var rowData in RowData.ConvertDataReaderToListOfRowData(dataReader, table.TableName))
                            yield return rowData;
                    }
                }
            }
        }

        /// <summary>
        /// Reads all rows from the given tables and returns them in batches,
        /// for fast transfer between DB's
        /// </summary>
        /// <param name="source">Creates the connection and the commands</param>
        /// <param name="tables">Tables to read</param>
        /// <param name="numberOfRowsToTransfer">How many of the tables to read, or All</param>
        /// <param name="connectionString">The database to read from</param>
        /// <param name="numberOfRowsInBatchUpload">How many rows in each batch</param>
        /// <returns></returns>
        protected static IEnumerable<List<RowData>> TableSchemesAssets(IDatabaseRepository source, List<TableSchema> tables, string numberOfRowsToTransfer, string connectionString, int numberOfRowsInBatchUpload)
        {
            IEnumerable<RowData> allRows;
            // Any text that does not parse as an integer is treated like "All", so every table is
            // read. The count limits tables, not rows: "3" reads the first three tables.
            if (numberOfRowsToTransfer.Equals(@"All") || !int.TryParse(numberOfRowsToTransfer, out var numberOfRows))
                allRows = SqlTableSchemesAssets(source, tables.ToList(), connectionString);
            else
                allRows = SqlTableSchemesAssets(source, tables.Take(numberOfRows).ToList(), connectionString);

            // Batches are cut across table boundaries, so one batch can hold rows from several
            // tables.
            var rowDataList = RowData.SplitRowDataListIntoSizedRowDataList(allRows, numberOfRowsInBatchUpload);

            foreach (var rowData in rowDataList)
            {
                yield return rowData;
            }
        }



    }
}
