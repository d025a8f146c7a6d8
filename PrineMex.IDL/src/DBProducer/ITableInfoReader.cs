/*
 * Builds a TableInfo list from a connection, matching IDatabaseRepository's connection overload.
 */
using System.Collections.Generic;
using System.Data;

using PrineMex.Domain.DBProducer;

namespace PrineMex.IDL.DBProducer
{
    public interface ITableInfoReader
    {
        List<TableInfo> CreateTableList(IDbConnection conn, bool printResult = true);
    }
}
