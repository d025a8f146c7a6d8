/*
 * Builds batched multi-row INSERT statements whose OUTPUT clause stores the key of each new row in
 * a table variable, which is selected at the end so the command returns the keys. Store-generated
 * identity columns are filtered out once in Initialize. StartQuery writes the column list,
 * AppendQuery adds one VALUES row per entity, and CompileQuery ends the statement. Every column
 * value goes through a parameter, with null sent as DBNull.
 */
using System.Text;
using Ralvorix.EF.Toolkit;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.SqlCommandBuilder;
public class InsertQueryBuilder<T> : QueryBuilder<T> where T : class
{
    private ICollection<ColumnMapping> _filteredColumnMappings;
    private string _primaryKeyPropertyName;
    private string _primaryKeyColumnName;

    public InsertQueryBuilder()
    {
    }
    
    protected override void Initialize(ContextManager contextManager)
    {
        base.Initialize(contextManager);
        // Columns the database generates as identity are never written.
        _filteredColumnMappings = PropertyMappings.Where(pm => !pm.IsStoreGeneratedIdentity).ToList();
        _primaryKeyPropertyName = TableHelper.GetPrimaryKeyProperty(contextManager);
        _primaryKeyColumnName = TableHelper.GetPrimaryKeyColumn(contextManager);        
    }
    
    protected override void StartQuery()
    {
        Parameters.Clear();
        StringBuilder.Clear();
 
        StringBuilder.AppendLine(@"DECLARE @InsertedIds TABLE (Id INT);");
        StringBuilder.AppendLine(@$"INSERT INTO {TableName} (");
        // The key column is written only when useIdProperty is set; this filter must match the one
        // in AppendQuery or values and columns go out of step.
        StringBuilder.AppendLine(string.Join(", ", _filteredColumnMappings.Where(pm => (pm.PropertyName != _primaryKeyPropertyName || _useIdProperty) && !IgnoreColumns.Contains(pm.PropertyName)).Select(pm => @$"[{pm.ColumnName}]")) + ")");
        // Each inserted row's key column is copied into @InsertedIds.
        StringBuilder.AppendLine(@$"OUTPUT INSERTED.{_primaryKeyColumnName} INTO @InsertedIds");
        StringBuilder.AppendLine(@"VALUES ");
    }

    protected override void AppendQuery(T entity, int index)
    {
        // Build restarts the index at 1 for each batch, so every row but the first gets a leading
        // comma.
        if (index != 1)
        {
            StringBuilder.Append(",");
        }

        StringBuilder.Append("(");

        foreach (var columnMapping in _filteredColumnMappings.Where(pm => (pm.PropertyName != _primaryKeyPropertyName || _useIdProperty) && !IgnoreColumns.Contains(pm.PropertyName)))
        {
            var propertyName = columnMapping.PropertyName;
            var value = Properties[propertyName].GetValue(entity);
            
            if (value is DateTime datetimeValue)
            {
                // Parse value to NULL,
                // if it falls below the SQL min date
                if (datetimeValue <= new DateTime(1753, 1, 1))
                {
                    // For example, a default DateTime of 0001-01-01 ends up here and is stored as
                    // NULL.
                    value = null;
                }
            }       

            // Names join property and row index, as in @Name3; a clash falls back to @Name_0,
            // @Name_1 and so on.
            var paramName = $"@{propertyName}{index}";
            var parameterIndex = 0;
            while (Parameters.ContainsKey(paramName) && parameterIndex < 1000)
            {
                paramName = $"@{propertyName}_{parameterIndex++}";
            }
            // DBNull is needed because a null value would not be sent as SQL NULL.
            Parameters.Add(paramName, value ?? DBNull.Value);

            StringBuilder.Append($"{paramName}, ");
        }
        StringBuilder.Length -= 2; // Remove last comma and space
        StringBuilder.AppendLine(@")");
    }

    protected override SqlCommand CompileQuery()
    {
        // Ends the VALUES statement; the ids its OUTPUT collected are the command's result.
        StringBuilder.AppendLine(@";");
        StringBuilder.AppendLine(@"SELECT Id FROM @InsertedIds;");

        return ToSqlCommand(StringBuilder.ToString(), Parameters);
    }
}
