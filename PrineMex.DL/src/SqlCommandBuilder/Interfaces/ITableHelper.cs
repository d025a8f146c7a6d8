/*
 * Contract for reading the table name, the single primary key and the column mappings of an entity
 * type from a context's model.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.SqlCommandBuilder.Interfaces;

public interface ITableHelper<in T> where T : class
{
    string GetTableName(ContextManager contextManager);
    string GetPrimaryKeyColumn(ContextManager contextManager);
    string GetPrimaryKeyProperty(ContextManager contextManager);
    IEnumerable<object?> GetPrimaryKeyValues(IEnumerable<T> entities, ContextManager contextManager);
    IEnumerable<ColumnMapping> GetPropertyMaps(ContextManager contextManager);
}
