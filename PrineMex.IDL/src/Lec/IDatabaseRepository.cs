/*
 * Declares table listing and schema reading, each overloaded to take a connection string or an
 * existing IDbConnection. It does not derive from the shared repository base.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL.Lec;

public interface IDatabaseRepository
{
    List<TableInfo> CreateTableList(string connectionString);

    List<TableInfo> CreateTableList(IDbConnection conn);

    List<TableSchema> GetTableSchema(string connectionString);

    List<TableSchema> GetTableSchema(IDbConnection conn);
}
