/*
 * Contract for turning a batch of entities into SQL Server commands, with optional identity-value
 * use and ignored columns.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.SqlCommandBuilder.Interfaces;

public interface IQueryBuilder<in T> where T : class
{
    IEnumerable<SqlCommand> Build(IEnumerable<T> entities, ContextManager contextManager, bool useIdProperty = false, List<string>? ignoreColumns = null);
}
