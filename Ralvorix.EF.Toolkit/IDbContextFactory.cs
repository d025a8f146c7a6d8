using System.Data;
using System.Runtime.CompilerServices;

namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// Creates contexts; the caller information tells where a context (and its connection) was made.
    /// </summary>
    public interface IDbContextFactory
    {
        IDbContext Create([CallerLineNumber] int sourceLineNumber = 0,
                          [CallerMemberName] string memberName = "",
                          [CallerFilePath] string sourceFilePath = "");

        /// <summary>
        /// A context over a connection the caller already holds.
        /// </summary>
        IDbContext Create(IDbConnection connection,
                          [CallerLineNumber] int sourceLineNumber = 0,
                          [CallerMemberName] string memberName = "",
                          [CallerFilePath] string sourceFilePath = "");
    }
}
