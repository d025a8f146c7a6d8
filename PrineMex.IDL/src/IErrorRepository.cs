/*
 * Extends the Error repository base with a single lookup by integer error id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IErrorRepository : IRepositoryBase<Error>
    {
        Error GetError(int errorId, IDbContext context);
    }
}
