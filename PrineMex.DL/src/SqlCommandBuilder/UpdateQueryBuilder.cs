/*
 * Builds one SQL command that updates a batch of entities, one UPDATE statement per entity. Each
 * mapped property not listed in IgnoreColumns becomes a parameter; the primary key parameter is
 * moved into the WHERE clause instead of the SET list. StartQuery must run before the entities are
 * appended, and CompileQuery after, since all three share the StringBuilder and Parameters
 * collection.
 */
namespace PrineMex.DL.SqlCommandBuilder;

using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Microsoft.Data.SqlClient;

public class UpdateQueryBuilder<T> : QueryBuilder<T>
    where T : class
{
    public UpdateQueryBuilder() { }

    private string? _primaryKeyProperty;

    protected override void Initialize(ContextManager contextManager)
    {
        base.Initialize(contextManager);
        // Cached once per builder, so later calls skip the model lookup.
        _primaryKeyProperty ??= TableHelper.GetPrimaryKeyProperty(contextManager);
    }

    protected override void StartQuery()
    {
        // Clearing both collections keeps parameters and text from an earlier batch out of the new
        // command.
        Parameters.Clear();
        StringBuilder.Clear();
    }

    protected override void AppendQuery(T entity, int index)
    {
        StringBuilder.Append($"UPDATE {TableName} SET ");
        string? updatedId = null;

        foreach (var propertyMap in PropertyMappings.Where(m => !IgnoreColumns.Contains(m.PropertyName)))
        {
            var columnName = propertyMap.ColumnName;
            var propertyName = propertyMap.PropertyName;
            var propertyValue = Properties[propertyName].GetValue(entity);

            // ensure unique SQL parameter name
            var paramName = $"@{propertyName}{index}";
            var n = 0;
            while (Parameters.ContainsKey(paramName) && n < 1000)
            {
                paramName = $"@{propertyName}_{n++}";
            }

            // A null value is sent as DBNull.Value so SQL Server receives NULL rather than the
            // parameter being omitted.
            Parameters.Add(paramName, propertyValue ?? DBNull.Value);

            var singleColumnQuery = $"{columnName} = {paramName},";

            if (propertyName == _primaryKeyProperty)
            {
                // Keeps "KeyColumn = @Param" without its comma for use after WHERE.
                updatedId = singleColumnQuery.TrimEnd(',');
            }
            else
            {
                StringBuilder.Append(singleColumnQuery);
            }
        }

        StringBuilder.Length--; // trim final comma

        StringBuilder.AppendLine($" WHERE {updatedId};");
    }

    protected override SqlCommand CompileQuery()
    {
        StringBuilder.Length -= 2;
        return ToSqlCommand(StringBuilder.ToString(), Parameters);
    }
}
