using System;
using System.Data;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Infrastructure
{
    public sealed partial class DB : IDB
    {
        /// <summary>
        /// Runs the insert and reads back the identity it made; id keeps its default when the
        /// insert failed (ExecuteScalar logs the error) or made no identity.
        /// </summary>
        private void ExecuteInsert<T>(IDbConnection sqlConn, string commandText, out T id, params IDbDataParameter[] parameterValues)
        {
            var value = ExecuteScalar(sqlConn, commandText + ";SELECT SCOPE_IDENTITY()", parameterValues);
            id = value == null || value == DBNull.Value ? default : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
