using System;
using Microsoft.Data.SqlClient;

namespace Enterprise.Tests;

/// <summary>The database of stubs/SqlServer/start.sh (tests/run.sh exports its connection), for the rows tests write and read.</summary>
internal static class TestDatabase
{
    public static readonly string Connection = Environment.GetEnvironmentVariable("ENTERPRISE_SQLSERVER_CONNECTION")
        ?? "Data Source=127.0.0.1,1433;Initial Catalog=ralvorix;User ID=ralvorix;Password=ralvorix;Encrypt=False";

    public static void Execute(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var command = Command(connection, sql, parameters);
        command.ExecuteNonQuery();
    }

    /// <summary>The first value of the first row; null for no row or NULL.</summary>
    public static object Scalar(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var command = Command(connection, sql, parameters);
        var value = command.ExecuteScalar();
        return value == DBNull.Value ? null : value;
    }

    private static SqlCommand Command(SqlConnection connection, string sql, (string Name, object Value)[] parameters)
    {
        var command = new SqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        return command;
    }
}
