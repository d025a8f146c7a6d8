/*
 * Repository contract for AdProperty rows grouped under an AdObject id. It offers one read that
 * lists them and one removal, both keyed by that id.
 */
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdPropertyRepository : IRepositoryBase<AdProperty>
    {
        List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context);

        void RemoveAllFromAdObjectAndSave(int adObjectId, IDbContext context);
    }
}
