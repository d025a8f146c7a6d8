using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// The ADO.NET database helper as the managers use it; IDB extends it with the older members.
    /// </summary>
    public interface IDatabase
    {
        string ConnectionString { get; set; }

        void OpenConn(IDbConnection privopensqlcon);

        void CloseConn(IDbConnection provclosesqlcon);

        IDbConnection NewDbConnection([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");

        IDbConnection NewDbConnection(string strConnection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");

        DbCommand NewDbCommand();

        DbCommand NewDbCommand(string strCommandText);

        DbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, params DbParameter[] parameters);

        IDbDataParameter NewDBParameter();

        DbParameter NewDBParameter(string name, string value);

        DbParameter NewDBParameter(string name, int value);

        DbParameter NewDBParameter(string name, DateTime value);

        DbParameter NewDBParameter(string name, double value);

        DbParameter NewDBParameter(string name, bool value);

        DbParameter NewDBParameter(string name, object value);

        void AddParameterWithValue(DbCommand command, string parameterName, object parameterValue);

        DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, out int errorNumber);

        DataTable ExecuteDataset(string commandText, params object[] parameterValues);

        DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues);

        DataTable ExecuteDataset(IDbConnection sqlConn, DbTransaction transaction, string commandText, params IDbDataParameter[] parameterValues);

        object ExecuteScalar(IDbConnection sqlConn, string commandText, out int errorNumber, params IDbDataParameter[] parameterValues);

        object ExecuteScalar(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues);

        object ExecuteScalar(string commandText, params object[] parameterValues);

        object ExecuteScalarNoErrorHandling(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues);

        int ExecuteNonQuery(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues);

        int ExecuteNonQuery(IDbConnection sqlConn, string commandText, out int errorNumber, params IDbDataParameter[] parameterValues);

        int ExecuteNonQuery(string commandText, int commandTimeout, params IDbDataParameter[] parameterValues);

        int ExecuteNonQuery(string commandText, params IDbDataParameter[] parameterValues);
    }
}
