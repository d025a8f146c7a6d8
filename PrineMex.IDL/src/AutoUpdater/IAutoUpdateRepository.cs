/*
 * Declares data access for auto-update entries keyed by version string, plus queries for the
 * version to install and for manual installation. Most methods take an optional context, but
 * inserting, choosing the version to install, removing all entries and checking manual
 * availability require one.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AutoUpdater;
using System.Collections.Generic;

namespace PrineMex.IDL.AutoUpdater
{
    // PrineMex.IDL.AutoUpdate is a namespace of this assembly; the alias makes AutoUpdate mean the entity here.
    using AutoUpdate = PrineMex.Domain.AutoUpdater.AutoUpdate;

    /// <summary>
    /// Does not extend IRepositoryBase, so these members are its whole contract.
    /// </summary>
    public interface IAutoUpdateRepository
    {
        IList<AutoUpdate> GetAllVersions(IDbContext context = null);
        AutoUpdate FindByVersion(string version, bool includeZipFile, IDbContext context = null);
        AutoUpdate InsertNewVersion(AutoUpdate autoUpdate, IDbContext context);
        AutoUpdate UpdateVersion(AutoUpdate autoUpdate, IDbContext context = null);
        int SetVersionValid(string version, IDbContext context = null);
        int DeleteVersion(string version, IDbContext context = null);
        /// <summary>
        /// Besides the context, the only input is whether the caller is a fetcher server.
        /// </summary>
        AutoUpdate GetVersionToInstall(bool isFetcherServer, IDbContext context);
        void RemoveAllEntriesAndSave(IDbContext context);
        bool IsZipFileEmpty(string version, IDbContext context = null);
        bool ManualAutoUpdateAvailable(IDbContext context);
        int SetIsManualInstallationRequired(string version, bool manualInstallationRequired, IDbContext context = null);
    }
}
