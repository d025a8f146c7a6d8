/*
 * Contract for building update, delete and insert commands for a batch of entities, each resolving
 * table metadata through the given context manager; updates and inserts can skip named columns.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.SqlCommandBuilder.Interfaces;

public interface ISqlCommandBuilder<in T> where T : class
{
    IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildUpdateCommands(IEnumerable<T> entities, ContextManager contextManager, List<string>? ignoreColumns = null);
    IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildDeleteCommands(IEnumerable<T> entities, ContextManager contextManager);
    IEnumerable<Microsoft.Data.SqlClient.SqlCommand> BuildInsertCommands(IEnumerable<T> entities, ContextManager contextManager, bool useIdProperty = false, List<string>? ignoreColumns = null);
}
