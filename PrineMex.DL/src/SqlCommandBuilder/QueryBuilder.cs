/*
 * Base for the batch builders: Build turns a list of entities into one or more SqlCommands,
 * starting a new one when the parameter count or row count nears its limit. Subclasses supply
 * StartQuery, AppendQuery and CompileQuery, which must run in that order for each batch and share
 * the StringBuilder and Parameters dictionary held here. Initialize fills table and property
 * metadata only where it is still null, so a reused instance keeps its first values.
 */
using System.Reflection;
using System.Text;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.SqlCommandBuilder.Interfaces;
using static PrineMex.Utilities.ELinq.EnumerableExtensions;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.SqlCommandBuilder;
public abstract class QueryBuilder<T> : IQueryBuilder<T> where T : class
{
    protected readonly StringBuilder StringBuilder;
    protected readonly IDictionary<string, object> Parameters;

    /// <summary>
    /// A batch ends once validIndex reaches this minus one, that is after 999 rows.
    /// </summary>
    protected int _maxRecordsPerQuery = 1000;
    /// <summary>
    /// Set to 2100 minus T's property count, so a batch ends before the next row can push the count
    /// past SQL Server's 2100-parameter cap, as long as a row adds no more parameters than T has
    /// properties.
    /// </summary>
    protected int _paramLimit;
    protected bool _useIdProperty;

    protected string TableName { get; private set; }
    protected ITableHelper<T> TableHelper { get; private set; }
    protected IDictionary<string, PropertyInfo> Properties { get; private set; }
    protected ICollection<ColumnMapping> PropertyMappings { get; private set; }
    protected List<string> IgnoreColumns { get; private set; }

    
    protected QueryBuilder()
    {
        StringBuilder = new StringBuilder();
        Parameters = new Dictionary<string, object>();
    }

    /// <summary>
    /// Runs as an iterator, so the settings and entities are read only when enumeration starts.
    /// </summary>
    public IEnumerable<SqlCommand> Build(IEnumerable<T> entities, ContextManager contextManager,
        bool useIdProperty = false, List<string> ignoreColumns = null)
    {
        _useIdProperty = useIdProperty;
        IgnoreColumns = ignoreColumns ?? new List<string>();
        
        var entityList = entities.ToList();
        // An empty list yields no commands at all.
        if (entityList.IsNullOrEmpty())
        {
            yield break;
        }

        Initialize(contextManager);
        
        StartQuery();
        
        var validIndex = 0;
        for (var i = 0; i < entityList.Count; i++)
        {
            var entity = entityList[i];

            validIndex++;

            AppendQuery(entity, validIndex);

            // New command needed
            if (Parameters.Count > _paramLimit || validIndex >= _maxRecordsPerQuery - 1)
            {
                yield return CompileQuery();

                // Go for another round
                if (i < entityList.Count - 1)
                {
                    validIndex = 0;
                    StartQuery();
                }
                else
                {
                    // The last entity just filled a batch, so stopping here avoids compiling an
                    // empty command.
                    yield break;
                }
            }
        }

        yield return CompileQuery();
    }

    protected virtual void Initialize(ContextManager contextManager)
    {
        TableHelper = TableHelper ?? new TableHelper<T>();
        TableName = TableName ?? TableHelper.GetTableName(contextManager);
        Properties = Properties ?? typeof(T).GetProperties().ToDictionary(p => p.Name, p => p);
        PropertyMappings = PropertyMappings ?? TableHelper.GetPropertyMaps(contextManager).ToList();
        _paramLimit = 2100 - Properties.Count;
    }

    protected abstract void StartQuery();
    protected abstract void AppendQuery(T entity, int index);
    protected abstract SqlCommand CompileQuery();
    
    /// <summary>
    /// Renders a value as a SQL literal by its C# type name; strings and Guids are only wrapped in
    /// quotes, and unknown types fall back to ToString.
    /// </summary>
    protected static string ToSqlValue(string type, object value)
    {
        if (value == null)
        {
            return "null";
        }
        
        switch (type)
        {
            case "int":
                return $"{(int)value}";
            case "DateTime":
                return $"'{(DateTime)value:yyyy-MM-dd HH:mm:ss.fff}'";
            case "DateTimeOffset":
                return $"'{(DateTimeOffset)value:yyyy-MM-dd HH:mm:ss.fff}'";
            case "string":
            case "Guid":
                return $"'{value}'";
        }
        return value.ToString();
    }

    protected static SqlCommand ToSqlCommand(string query, IDictionary<string, object> parameters)
    {
        var command = new SqlCommand(query);
        foreach (var param in parameters)
        {
            // AddWithValue infers each parameter's SQL type from its .NET value.
            command.Parameters.AddWithValue(param.Key, param.Value);
        }
        return command;
    }
}
