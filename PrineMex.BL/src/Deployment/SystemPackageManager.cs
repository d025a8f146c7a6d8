/*
 * Looks up a system package by id through the injected repository, using the caller's database
 * context, and adds no checks of its own.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL.Deployment;
using PrineMex.IDL;
using System;

namespace PrineMex.BL.Deployment
{
    public class SystemPackageManager : ISystemPackageManager
    {
        private readonly ISystemPackageRepository systemPackageRepository;

        public SystemPackageManager(ISystemPackageRepository systemPackageRepository)
        {
            // A null repository is rejected at construction rather than on the first lookup.
            this.systemPackageRepository = systemPackageRepository ?? throw new ArgumentNullException(nameof(systemPackageRepository));
        }

        public SystemPackage GetSystemPackage(int packageId, IDbContext context)
        {
            return systemPackageRepository.GetPackage(packageId, context);
        }
    }
}
