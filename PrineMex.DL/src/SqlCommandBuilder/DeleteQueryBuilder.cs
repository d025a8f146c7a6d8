/*
 * Builds batched SQL DELETE statements that remove entities by primary key through a single IN
 * list per command. StartQuery opens the statement, AppendQuery adds one key per entity, and
 * CompileQuery closes the list and wraps the text and parameters in a SqlCommand.
 */
using Ralvorix.EF.Toolkit;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.SqlCommandBuilder;
public class DeleteQueryBuilder<T> : QueryBuilder<T> where T : class
{
    private string _primaryKeyPropertyName;
    private ColumnMapping _primaryKeyColumnMapping;

    public DeleteQueryBuilder()
    {
    }

    protected override void Initialize(ContextManager contextManager)
    {
        base.Initialize(contextManager);
        // Key metadata is resolved only once per instance; later Initialize calls keep the cached
        // values.
        _primaryKeyPropertyName = _primaryKeyPropertyName ?? TableHelper.GetPrimaryKeyProperty(contextManager);
        // First throws if no mapping has the key property's name.
        _primaryKeyColumnMapping = _primaryKeyColumnMapping ?? PropertyMappings.First(pm => pm.PropertyName.Equals(_primaryKeyPropertyName));
    }

    protected override void StartQuery()
    {
        Parameters.Clear();
        StringBuilder.Clear();
        StringBuilder.Append($"DELETE FROM {TableName} WHERE {_primaryKeyColumnMapping.ColumnName} IN (");
    }

    protected override void AppendQuery(T entity, int index)
    {
        var propertyName = _primaryKeyColumnMapping.PropertyName;
        var value = Properties[propertyName].GetValue(entity);
        // Enum keys are written as their number, since ToSqlValue casts "int" values with (int).
        var propertyType = _primaryKeyColumnMapping.IsEnumType ? "int" : _primaryKeyColumnMapping.PropertyTypeName;

        string appendValue;
        // Only non-null string keys become parameters; every other key, including null, is written
        // inline by ToSqlValue.
        if (propertyType.Equals("string") && value != null)
        {
            var paramName = $"@{propertyName}{index}";
            var parameterIndex = 0;
            // A taken name such as @Code3 falls back to @Code_0, @Code_1 and so on, for up to 1000
            // tries.
            while (Parameters.ContainsKey(paramName) && parameterIndex < 1000)
            {
                paramName = $"@{propertyName}_{parameterIndex++}";
            }
            Parameters.Add(paramName, value);
            appendValue = paramName + ", ";
        }
        else
        {
            appendValue = $"{ToSqlValue(propertyType, value)}, ";
        }
        
        StringBuilder.Append(appendValue);
    }

    protected override SqlCommand CompileQuery()
    {
        // Removes the ", " left by the last AppendQuery; Build calls this only after at least one
        // entity was appended.
        StringBuilder.Length -= 2;
        StringBuilder.Append(");");
        return ToSqlCommand(StringBuilder.ToString(), Parameters);
    }
}
