/*
 * Stores and reads auto-update version records through Entity Framework Core. Listing and lookup
 * queries project every column except ZipFile and rebuild the entities in memory, so the zip
 * payload is only read when FindByVersion is asked for it. The full lookup, insert and update
 * raise the command timeout for the call and then set it back. Flag changes and deletes run as
 * single set-based statements in the database. GetVersionToInstall and ManualAutoUpdateAvailable
 * work on the in-memory list from GetAllVersions.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.AutoUpdater
{
    public class AutoUpdateRepository : RepositoryBase<Domain.AutoUpdater.AutoUpdate>, IAutoUpdateRepository
    {
        public AutoUpdateRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        { }

        public IList<Domain.AutoUpdater.AutoUpdate> GetAllVersions(IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            // The anonymous projection keeps ZipFile out of the SELECT. After the first ToList the
            // rows are in memory, and the second Select builds plain AutoUpdate objects from them,
            // so ZipFile stays at its default.
            return GetDbSet(cm.Context)
                .Select(s => new { s.VersionInternal, s.IsValid, s.Severity, s.SpaceRequiredMb, s.Id, s.Description, s.IsManualInstallationRequired, s.FileHash})
                .ToList()
                .Select(s => new Domain.AutoUpdater.AutoUpdate
                {
                    VersionInternal = s.VersionInternal,
                    IsValid = s.IsValid,
                    Severity = s.Severity,
                    SpaceRequiredMb = s.SpaceRequiredMb,
                    Id = s.Id,
                    Description = s.Description,
                    IsManualInstallationRequired = s.IsManualInstallationRequired,
                    FileHash = s.FileHash
                })
                .ToList();
        }

        public Domain.AutoUpdater.AutoUpdate FindByVersion(string version, bool includeZipFile, IDbContext context = null)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Only this branch loads the whole entity, zip payload included, so only it gets
                // the longer timeout.
                if (includeZipFile)
                {
                    var currentTimeout = GetCommandTimeout(cm);
                    SetCommandTimeout(cm, 300); // Bigger timeout for bigger datasets

                    // There is no ordering, so if several rows share a version, any one of them
                    // may come back. The result is null when none match.
                    var result = GetDbSet(cm.Context).FirstOrDefault(s => s.VersionInternal == version);

                    // The saved value may be null, and passing it back restores that unset state.
                    SetCommandTimeout(cm, currentTimeout);

                    return result;
                }

                // The same projection as GetAllVersions, filtered by version and limited to one
                // row.
                var found = GetDbSet(cm.Context)
                    .Where(s => s.VersionInternal == version)
                    .Select(s => new { s.VersionInternal, s.IsValid, s.Severity, s.SpaceRequiredMb, s.Id, s.Description, s.IsManualInstallationRequired, s.FileHash})
                    .FirstOrDefault();

                if (found == null)
                {
                    return null;
                }

                return new Domain.AutoUpdater.AutoUpdate
                {
                    VersionInternal = found.VersionInternal,
                    IsValid = found.IsValid,
                    Severity = found.Severity,
                    SpaceRequiredMb = found.SpaceRequiredMb,
                    Id = found.Id,
                    Description = found.Description,
                    IsManualInstallationRequired = found.IsManualInstallationRequired,
                    FileHash = found.FileHash
                };
            }
        }

        public Domain.AutoUpdater.AutoUpdate InsertNewVersion(Domain.AutoUpdater.AutoUpdate autoUpdate,
            IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            var currentTimeout = GetCommandTimeout(cm);
            SetCommandTimeout(cm, 300); // Bigger timeout for bigger datasets

            // The raised timeout covers the save, which may carry the zip payload.
            var result = AddAndSave(autoUpdate, cm.Context);

            SetCommandTimeout(cm, currentTimeout);

            return result;
        }

        public Domain.AutoUpdater.AutoUpdate UpdateVersion(Domain.AutoUpdater.AutoUpdate autoUpdate,
            IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            var currentTimeout = GetCommandTimeout(cm);
            SetCommandTimeout(cm, 300); // Bigger timeout for bigger datasets

            var result = UpdateAndSave(autoUpdate, cm.Context);

            SetCommandTimeout(cm, currentTimeout);

            return result;
        }
        public int SetVersionValid(string version, IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            // ExecuteUpdate sends one UPDATE without loading or tracking entities. It returns the
            // number of affected rows: 0 for an unknown version, and more than 1 if the version is
            // stored twice.
            return GetDbSet(cm.Context).Where(s => s.VersionInternal == version).ExecuteUpdate(s => s.SetProperty(au => au.IsValid, true));
        }
        public int SetIsManualInstallationRequired(string version, bool manualInstallationRequired, IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            return GetDbSet(cm.Context).Where(s => s.VersionInternal == version).ExecuteUpdate(s => s.SetProperty(au => au.IsManualInstallationRequired, manualInstallationRequired));
        }
        public int DeleteVersion(string version, IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            // Deletes every row with this version in one statement and returns the count, 0 when
            // nothing matched.
            return GetDbSet(cm.Context).Where(au => au.VersionInternal == version).ExecuteDelete();
        }

        // Wrapper to extract timeout settings from context manager which adjusts the external context as well.

        private static void SetCommandTimeout(ContextManager cm, int? milliseconds)
        {
            ((DbContext)cm.Context).Database.SetCommandTimeout(milliseconds);
        }

        /// <summary>
        /// Returns null when no timeout has been set on the context.
        /// </summary>
        private static int? GetCommandTimeout(ContextManager cm)
        {
            return ((DbContext)cm.Context).Database.GetCommandTimeout();
        }

        /// <summary>
        /// Filters in memory over all versions, read without zip files. A non-fetcher skips
        /// versions that need manual installation. Example: if the highest valid version needs
        /// manual installation and the next one does not, a fetcher gets the highest one and a
        /// non-fetcher gets the next. Returns null when nothing qualifies.
        /// </summary>
        public Domain.AutoUpdater.AutoUpdate GetVersionToInstall(bool isFetcherServer, IDbContext context)
        {
            var versionsResult = GetAllVersions(context);

            return !isFetcherServer
                ? versionsResult.Where(au => au.IsValid == true && au.IsManualInstallationRequired == false)
                    .OrderByDescending(au => au.Version)
                    .FirstOrDefault()
                : versionsResult.Where(au => au.IsValid == true)
                    .OrderByDescending(au => au.Version)
                    .FirstOrDefault();
        }

        public void RemoveAllEntriesAndSave(IDbContext context)
        {
            RemoveAllAndSave(context);
        }

        /// <summary>
        /// False either when the zip is present or when the version does not exist, so a false
        /// result alone does not prove the payload is stored.
        /// </summary>
        public bool IsZipFileEmpty(string version, IDbContext context = null)
        {
            using var cm = new ContextManager(DbContextFactory, context);
            return GetDbSet(cm.Context)
                .Any(s => s.VersionInternal == version && s.ZipFile == null);
        }

        public bool ManualAutoUpdateAvailable(IDbContext context)
        {
            // True when at least one valid version requires manual installation.
            return GetAllVersions(context).Any(au => au.IsManualInstallationRequired == true && au.IsValid == true);
        }
    }
}
