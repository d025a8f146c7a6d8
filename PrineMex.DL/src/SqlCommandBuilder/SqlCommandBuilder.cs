/*
 * Entry point that gives each request a new insert, update or delete builder, so no cached
 * metadata is shared between calls.
 */
using PrineMex.DL.SqlCommandBuilder.Interfaces;

namespace PrineMex.DL.SqlCommandBuilder;

public class SqlCommandBuilder<T> : ISqlCommandBuilder<T> where T : class
{
    public SqlCommandBuilder()
    {
    }

    public IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildInsertCommands(IEnumerable<T> entities, Ralvorix.EF.Toolkit.ContextManager contextManager, bool useIdProperty = false, List<string> ignoreColumns = null) 
        => new InsertQueryBuilder<T>().Build(entities, contextManager, useIdProperty, ignoreColumns);
    
    /// <summary>
    /// Updates always pass useIdProperty as false.
    /// </summary>
    public IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildUpdateCommands(IEnumerable<T> entities, Ralvorix.EF.Toolkit.ContextManager contextManager, List<string> ignoreColumns = null) 
        => new UpdateQueryBuilder<T>().Build(entities, contextManager, ignoreColumns: ignoreColumns);

    /// <summary>
    /// Deletes accept no ignored columns, since they match by primary key alone.
    /// </summary>
    public IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildDeleteCommands(IEnumerable<T> entities, Ralvorix.EF.Toolkit.ContextManager contextManager) 
        => new DeleteQueryBuilder<T>().Build(entities, contextManager);
}
