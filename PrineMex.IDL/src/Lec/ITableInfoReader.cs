/*
 * Declares listing table info from an existing IDbConnection.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;

namespace PrineMex.IDL.Lec;

public interface ITableInfoReader
{
    List<TableInfo> CreateTableList(IDbConnection conn);
}
