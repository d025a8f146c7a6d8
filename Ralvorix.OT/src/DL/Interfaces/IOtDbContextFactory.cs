/*
 * Creates module database contexts, either new or over an existing connection. The caller-info
 * parameters are filled in by the compiler with the calling member, file and source position, so
 * callers normally leave them out.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using System.Data;
    using System.Runtime.CompilerServices;

    internal interface IOtDbContextFactory
    {
        IOtDbContext Create([CallerLineNumber]int sourceLineNumber = 0,
                                [CallerMemberName]string memberName = "",
                                [CallerFilePath]string sourceFilePath = "");

        IOtDbContext Create(IDbConnection connection,
                                [CallerLineNumber]int sourceLineNumber = 0,
                                [CallerMemberName]string memberName = "",
                                [CallerFilePath]string sourceFilePath = "");
    }
}
