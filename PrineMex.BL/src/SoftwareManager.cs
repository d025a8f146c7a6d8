/*
 * Acts as a business-layer front for the per-platform installed-software repositories (Windows,
 * Linux, macOS), the antivirus repositories and the shared software catalog (SoftwareUni). Most
 * methods pass the caller's IDbContext straight to one repository, so the unit of work and save
 * scope belong to the caller. RemoveSoftware and GetCurrentSoftware choose the repository from the
 * asset's type and identify installed software by its SoftwareUniId. MS Store scan results become
 * Software rows only after the matching catalog entry is found or created through
 * GetOrCreateSoftwareUniBySoftwareDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.MsStore;
using PrineMex.IBL;
using PrineMex.IBL.UniTables;
using PrineMex.IDL;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.DateSources;

namespace PrineMex.BL
{
    /// <summary>
    /// Also serves IUniCleanupManager; that contract is met by RemoveAndSaveMultipleOlderThanDays
    /// at the end of the class.
    /// </summary>
    public class SoftwareManager : ISoftwareManager, IUniCleanupManager
    {

        private readonly ISoftwareRepository _softwareRepository;

        private readonly ILinuxSoftwareRepository _linuxSoftwareRepository;

        private readonly IMacApplicationRepository _macApplicationRepository;

        private readonly IAntivirusRepository _antivirusRepository;

        private readonly ISysAntivirusRepository _sysAntivirusRepository;

        private readonly ISoftwareUniRepository _softwareUniRepository;

        /// <summary>
        /// Leaves every repository field null and is reachable only from derived classes.
        /// </summary>
        protected SoftwareManager()
        {
        }

        public SoftwareManager(ISoftwareRepository softwareRepository, ILinuxSoftwareRepository linuxSoftwareRepository, IMacApplicationRepository macApplicationRepository, IAntivirusRepository antivirusRepository, ISysAntivirusRepository sysAntivirusRepository, ISoftwareUniRepository softwareUniRepository)
        {
            // Each dependency is checked here, so a missing repository fails at construction
            // rather than at its first use.
            _softwareRepository = (softwareRepository ?? throw new ArgumentNullException("softwareRepository"));
            _linuxSoftwareRepository = (linuxSoftwareRepository ?? throw new ArgumentNullException("linuxSoftwareRepository"));
            _macApplicationRepository = (macApplicationRepository ?? throw new ArgumentNullException("macApplicationRepository"));
            _antivirusRepository = (antivirusRepository ?? throw new ArgumentNullException("antivirusRepository"));
            _sysAntivirusRepository = (sysAntivirusRepository ?? throw new ArgumentNullException("sysAntivirusRepository"));
            _softwareUniRepository = (softwareUniRepository ?? throw new ArgumentNullException("softwareUniRepository"));
        }

        public IList<Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _softwareRepository.GetByAssetId(assetId, context);
        }

        public IList<LinuxSoftware> GetLinuxSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _linuxSoftwareRepository.GetByAssetId(assetId, context);
        }

        public IList<MacApplication> GetMacSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _macApplicationRepository.GetByAssetId(assetId, context);
        }

        public void AddAndSaveSoftware(Software software, IDbContext context)
        {
            _softwareRepository.AddAndSave(software, context);
        }

        public void AddAndSaveSoftware(LinuxSoftware software, IDbContext context)
        {
            _linuxSoftwareRepository.AddAndSave(software, context);
        }

        public void AddAndSaveSoftware(MacApplication software, IDbContext context)
        {
            _macApplicationRepository.AddAndSave(software, context);
        }

        /// <summary>
        /// Deletes this asset's rows whose SoftwareUniId is in softIds and returns the count that
        /// RemoveBy reports. For example, a Linux asset with Id 7 and softIds {3, 5} removes its
        /// Linux rows with catalog id 3 or 5 and leaves Windows and Mac rows untouched.
        /// </summary>
        public int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context)
        {
            AssetTypes assettype = asset.Assettype;
            switch (assettype)
            {
                case AssetTypes.Windows:
                    return _softwareRepository.RemoveBy((Software s) => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
                case AssetTypes.Linux:
                    return _linuxSoftwareRepository.RemoveBy((LinuxSoftware s) => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
                case AssetTypes.Macintosh:
                    return _macApplicationRepository.RemoveBy((MacApplication s) => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);
            }
            // Any asset type other than the three handled above removes nothing; it logs at debug
            // level and returns 0.
            Logger.DBG(string.Format("Assettype {0} not supported in RemoveWindowsSoftware", asset.Assettype));
            return 0 ;
        }

        /// <summary>
        /// Yields one catalog id per installed row, so duplicates stay in the list if an asset has
        /// several rows for the same catalog entry.
        /// </summary>
        public IList<int> GetCurrentSoftware(Asset asset, IDbContext context)
        {
            AssetTypes assettype = asset.Assettype;
            switch (assettype)
            {
                case AssetTypes.Windows:
                    return (from s in _softwareRepository.GetByAssetId(asset.Id, context)
                            select s.SoftwareUniId).ToList();
                case AssetTypes.Linux:
                    return (from s in _linuxSoftwareRepository.GetByAssetId(asset.Id, context)
                            select s.SoftwareUniId).ToList();
                case AssetTypes.Macintosh:
                    return (from s in _macApplicationRepository.GetByAssetId(asset.Id, context)
                            select s.SoftwareUniId).ToList();
            }
            // Unsupported asset types get an empty list, not null, so callers can iterate without
            // a check.
            Logger.DBG(string.Format("Assettype {0} not supported in GetCurrentSoftware", asset.Assettype));
            return new List<int>();
        }

        public IList<SysAntivirus> GetAntivirusList(IDbContext context)
        {
            return _sysAntivirusRepository.GetAllAsNoTracking(context);
        }

        /// <summary>
        /// The catalog entry's Software value is passed as the pattern and the scanned name as the
        /// subject, so the match follows whatever rules the Like extension applies.
        /// </summary>
        public bool MatchesAntivirus(SysAntivirus antivirus, string software)
        {
            return software.Like(antivirus.Software);
        }

        public void RemoveAntivirusFromAsset(int assetId, IDbContext context)
        {
            // Clears every antivirus row for the asset; the removal count RemoveBy returns is
            // discarded.
            _antivirusRepository.RemoveBy((Antivirus a) => a.AssetID == assetId, context);
        }

        public void AddAndSaveAntivirus(Antivirus antivirus, IDbContext context)
        {
            _antivirusRepository.AddAndSave(antivirus, context);
        }

        public Software MapMsStoreScanResultToSoftware(MsStoreScanResult scanResult, int assetId, IDbContext context)
        {
            // Passes null as the application id, so when an existing catalog entry is found, its
            // ApplicationId is set to null in memory.
            SoftwareUni softwareUni = GetOrCreateSoftwareUniBySoftwareDetails(scanResult.SoftwareName, scanResult.SoftwarePublisher, null, OsType.Windows, context);
            // Only builds the row: it is neither added nor saved here, so the caller must persist
            // it. It is flagged as an MS Store, non-MSI, current-user install. The catalog entry
            // may already have been saved by the call above.
            Software software = new Software {SoftwareUniId = softwareUni.Id, AssetId = assetId, CurrentUser = true, LastChanged = DateTimeServiceHelper.GetDatabaseDateTime(), MSI = false, MsStore = true,
                InstallDate = scanResult.InstallDate, InstallLocation = scanResult.InstallLocation, SoftwareVersion = scanResult.SoftwareVersion, SoftwareUni = softwareUni};
            return software;
        }

        public SoftwareUni GetOrCreateSoftwareUniBySoftwareDetails(string softwareName, string softwarePublisher, string applicationId, OsType osType, IDbContext context)
        {
            // Looks up by name, publisher, OS type and application id together, so a difference in
            // any one of these creates a separate catalog entry.
            SoftwareUni softwareUni = _softwareUniRepository.GetBySoftwareDetails(softwareName, softwarePublisher, osType, applicationId, context);
            if (softwareUni == null)
            {
                // New entries start unapproved (Approved 0) and are stamped with database time,
                // not local time.
                softwareUni = new SoftwareUni
                {
                    Added = DateTimeServiceHelper.GetDatabaseDateTime(),
                    Approved = 0,
                    OSType = (int) osType,
                    SoftwareName = softwareName,
                    SoftwarePublisher = softwarePublisher
                };
                softwareUni.ApplicationId = applicationId;
                // A new entry is saved immediately, so its Id is available to callers such as
                // MapMsStoreScanResultToSoftware.
                _softwareUniRepository.AddAndSave(softwareUni, context);
            }
            else
            {
                // An existing entry gets the supplied application id without a save call here, so
                // the change persists only if the caller later saves the context.
                softwareUni.ApplicationId = applicationId;
            }
            return softwareUni;
        }

        public List<SoftwareUni> GetAllSoftwareUnis(IDbContext context)
        {
            return _softwareUniRepository.GetAllSoftwareUnis(context);
        }

        public SoftwareUni CreateSoftwareUni(SoftwareUni softwareUni, IDbContext context)
        {
            return _softwareUniRepository.AddAndSave(softwareUni, context);
        }

        /// <summary>
        /// Removes catalog entries older than the given number of days; how age is measured is left
        /// to the repository.
        /// </summary>
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            _softwareUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays,dbContext);
        }
    }
}
