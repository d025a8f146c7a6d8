/*
 * Repository contract for BitLocker recovery keys grouped by AdObject id. It offers a list read, a
 * removal for one AdObject, and an add that takes a whole list of keys.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IBitLockerRecoveryKeyRepository : IRepositoryBase<BitLockerRecoveryKey>
    {
        List<BitLockerRecoveryKey> GetByAdObjectId(int adObjectId, IDbContext context);

        void RemoveByAdObjectId(int adObjectId, IDbContext context);

        void AddAndSave(List<BitLockerRecoveryKey> keys, IDbContext context);
    }
}
