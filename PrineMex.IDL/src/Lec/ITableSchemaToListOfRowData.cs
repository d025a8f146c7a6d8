using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL.Lec;

/// <summary>
/// Represent the tool that allow to read all the rows of a table described by a TableSchema instance.<br />
/// Not intended to be used when millions of rows are in the table, otherwise you will eat all the memory.<br />
/// </summary>
public interface ITableSchemaToListOfRowData
{
    /// <summary>
    /// USUALLY SHOULD NOT BE CALLED WITH TABLES THAT CONTAINS TONS OF LINE. YOU WILL EAT THE MEMORY.
    /// </summary>
    IEnumerable<RowData> Read(IDbConnection connection, IDB db, TableSchema table);

    /// <summary>
    /// Counts rows first, so a caller can skip tables too large to read.
    /// </summary>
    long CountRows(IDbConnection connection, TableSchema table);
}
