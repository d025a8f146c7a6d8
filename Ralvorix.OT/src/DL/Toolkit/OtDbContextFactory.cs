using System.Data;
using System.Runtime.CompilerServices;
using Ralvorix.OT.DL.Interfaces;

namespace Ralvorix.OT.DL.Toolkit
{
    /// <summary>
    /// Creates the OT contexts: on the configured
    /// ralvorix database, or over a connection the caller holds.
    /// </summary>
    internal class OtDbContextFactory : IOtDbContextFactory
    {
        public IOtDbContext Create([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            return new OtDatabaseContext(sourceLineNumber, memberName, sourceFilePath);
        }

        public IOtDbContext Create(IDbConnection connection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            return new OtDatabaseContext(connection);
        }
    }
}
