/*
 * Reads table lists and table schemas from a database, each offered for a connection string or an
 * IDbConnection, with printResult defaulting to true.
 */
using System.Collections.Generic;
using System.Data;

using PrineMex.Domain.DBProducer;

namespace PrineMex.IDL.DBProducer
{
    public interface IDatabaseRepository
    {
        List<TableInfo> CreateTableList(string connectionString, bool printResult = true);
        List<TableInfo> CreateTableList(IDbConnection conn, bool printResult = true);

        List<TableSchema> GetTableSchema(string connectionString, bool printResult = true);
        List<TableSchema> GetTableSchema(IDbConnection conn, bool printResult = true);
    }
}
