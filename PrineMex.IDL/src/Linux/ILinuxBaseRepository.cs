/*
 * Adds a delete-by-asset-id returning an int to the shared repository base, for any class type T.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux;

public interface ILinuxBaseRepository<T> : IRepositoryBase<T> where T : class
{
    int DeleteByAssetId(int assetId, IDbContext context);
}
