/*
 * Streams the rows of a SQL Server database as batches of row data. It reads the table schema,
 * drops two tables by name and hands the rest to the shared batching helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DBProducer;
using PrineMex.IBL.DBProducer;
using PrineMex.Utilities.Data;

namespace PrineMex.BL.DBProducer
{
    public partial class DatabaseSqlServerManager : BaseDatabaseManager, IDatabaseSqlServerManager
    {


        /// <summary>
        /// Unlike the SQL CE counterpart, this passes the connection string on unchanged. As an
        /// iterator, it does no work until it is enumerated.
        /// </summary>
        public IEnumerable<List<RowData>> TablesInsertCommands(string connectionString, string numberOfRowsToTransfer, string tableSchemaFilter, string whereClause)
        {
            OnlogEvent(@"Getting tables schema...", null);
            // Only the exact names tblLinks and tblHistory are removed. ToList runs the schema
            // query once, before any rows are read.
            List<TableSchema> tables = _databaseRepository.GetTableSchema(connectionString, tableSchemaFilter).ToList().Where(x => !x.TableName.Equals(@"tblLinks") && !x.TableName.Equals(@"tblHistory")).ToList();
            OnlogEvent(@"Getting tables schema completed.", null);

            foreach (var rowDataList in TableSchemesAsRowDataList(connectionString, numberOfRowsToTransfer, whereClause, tables, DatabaseRepository))
            {
                yield return rowDataList;
            }
        }
    
    }
}
