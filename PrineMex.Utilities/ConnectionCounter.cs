using System.Data;
using System.Data.Common;
using log4net;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Counts the database connections the service holds, so leaked ones show up in the debug log
    /// together with the place that made them.
    /// </summary>
    public static class ConnectionCounter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConnectionCounter));
        private static int _openConnections;

        /// <summary>
        /// Counts the connection until it is disposed; isEntityFramework tells a context's
        /// connection from a plain one in the log.
        /// </summary>
        public static void RegisterConnection(IDbConnection connection, bool isEntityFramework, int sourceLineNumber, string memberName, string sourceFilePath)
        {
            if (connection is not DbConnection dbConnection)
                return;

            var count = Interlocked.Increment(ref _openConnections);
            dbConnection.Disposed += (_, _) => Interlocked.Decrement(ref _openConnections);
            if (Log.IsDebugEnabled)
                Log.Debug($"{(isEntityFramework ? "EF" : "ADO")} connection {count} made by {memberName} ({sourceFilePath}:{sourceLineNumber})");
        }
    }
}
