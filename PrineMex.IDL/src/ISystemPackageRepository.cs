/*
 * Contract for fetching one SystemPackage by package id through a caller's IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IDL
{
    public interface ISystemPackageRepository
    {
        SystemPackage GetPackage(int packageId, IDbContext context);
    }
}
