/*
 * SystemUpdate repository contract. The entity and the enum share the name SystemUpdate, so both
 * are qualified, and both methods take a params array of enum values, one of them with an integer
 * offset.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemUpdateRepository : IRepositoryBase<Domain.SystemUpdate>
    {
        void UpdateCacheItems(IDbContext context, params Domain.Enums.SystemUpdate[] collectionToUpdate);

        void UpdateCacheItemsWithOffset(IDbContext context, int offset, params Domain.Enums.SystemUpdate[] collectionToUpdate);
    }
}
