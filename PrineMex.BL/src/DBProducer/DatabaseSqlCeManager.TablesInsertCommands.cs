/*
 * Streams the rows of a SQL CE database as batches of row data. It normalizes the connection
 * string, reads the table schema, drops two tables by name and passes the rest, with the row limit
 * and where clause, to the shared batching helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DBProducer;
using PrineMex.IBL.DBProducer;
using PrineMex.Utilities.Data;

namespace PrineMex.BL.DBProducer
{
    public partial class DatabaseSqlCeManager : BaseDatabaseManager, IDatabaseSqlCeManager
    {
        /// <summary>
        /// Because this is an iterator, the clean-up, log messages and schema read run only when
        /// the caller starts enumerating, not when the method is called.
        /// </summary>
        public IEnumerable<List<RowData>> TablesInsertCommands(string connectionString, string numberOfRowsToTransfer, string tableSchemaFilter, string whereClause)
        {
            connectionString = SqlCeConnectionStringCleaner.CleanUp(connectionString); //Always clean

            OnlogEvent(@"Getting tables schema...", null);
            // The exclusion uses exact, case-sensitive name matches. The final ToList fixes the
            // table list so the schema query runs once.
            List<TableSchema> tables = _databaseRepository.GetTableSchema(connectionString, tableSchemaFilter).ToList().Where(x => !x.TableName.Equals(@"tblLinks") && !x.TableName.Equals(@"tblHistory")).ToList();
            OnlogEvent(@"Getting tables schema completed.", null);

            foreach (var rowDataList in TableSchemesAsRowDataList(connectionString, numberOfRowsToTransfer, whereClause, tables, DatabaseRepository))
            {
                yield return rowDataList;
            }

        }

    }
}
