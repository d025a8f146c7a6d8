/*
 * Extends the AutoUpdateConfig repository base with one write that sets an integer type through
 * the caller's context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AutoUpdate;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AutoUpdate
{
    public interface IAutoUpdateConfigRepository : IRepositoryBase<AutoUpdateConfig>
    {
        void UpdateType(int type, IDbContext context);
    }
}
