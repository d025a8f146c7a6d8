/*
 * Keeps the stored license key in step with a newly supplied key and answers asset-limit
 * questions. UpdateRalvorixLicense reads the stored encoded key. Only when the new key differs
 * does it build a RalvorixLicense to judge the key. A key whose status is not Invalid is written
 * back, and then the server-license cache item is refreshed. The method returns an empty string
 * when nothing went wrong, and a display message when the key is invalid or a step throws. Each
 * asset check opens a connection from the scan config's connection string and defers to the scan
 * config or its cached license.
 */
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Filters;
using PrineMex.BL.Licenses.Counters;
using System.Data;
using System;
using PrineMex.Utilities.License;
using PrineMex.DL.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.BL.Licenses.LicenseFactories
{
    public class LicenseManager : ILicenseManager
    {
        private readonly ILicenseInformationSource _licenseInformationSource;
        private readonly IDateTimeService _timeProvider;
        private readonly IEncodedLicenseInformationSource _encodedLicenseInformation;
        private readonly IDL.ISystemUpdateRepository _sysUpdateRepository;
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Passed to every RalvorixLicense this class builds; the first constructor rejects null.
        /// </summary>
        private readonly string _whitelist;

        /// <summary>
        /// Resolves every collaborator from the container; GetRequiredService throws if one is not
        /// registered.
        /// </summary>
        public LicenseManager(string whitelist, IServiceProvider serviceProvider)
        {
            _licenseInformationSource = serviceProvider.GetRequiredService<ILicenseInformationSource>();
            _timeProvider = serviceProvider.GetRequiredService<IDateTimeService>();
            _encodedLicenseInformation = serviceProvider.GetRequiredService<IEncodedLicenseInformationSource>();
            _sysUpdateRepository = serviceProvider.GetRequiredService<IDL.ISystemUpdateRepository>();
            _scanConfig = serviceProvider.GetRequiredService<IScanConfig>();
            _whitelist = whitelist ?? throw new ArgumentNullException(nameof(whitelist));
        }

        /// <summary>
        /// Sets only the scan config, which is all the two asset checks read.
        /// </summary>
        public LicenseManager(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
        }

        public string UpdateRalvorixLicense(string licensekey, IDbConnection connection, LogSection logSection)
        {
            var shownLicenseIssueMessage = string.Empty;

            if (string.IsNullOrEmpty(licensekey))
            {
                Logger.LogSection(logSection, LogLevel.Info,
                    "Not updating empty licensekey in Service Scan/Manage Inventory");
                return shownLicenseIssueMessage;
            }

            try
            {
                var encodedLicenseInformation = _encodedLicenseInformation.GetInformation(connection);
                // Ordinal comparison; with no stored key GetInformation yields null, so any
                // non-empty new key counts as different and is processed.
                if (!string.Equals(encodedLicenseInformation?.EncryptedKey, licensekey))
                {
                    Logger.LogSection(logSection, LogLevel.Info, "Updating Ralvorix License..");
                    // The online flag is true only when the IsOnline bit is set in InstallStatus,
                    // whatever other setup bits are present.
                    var licenseInformation = new RalvorixLicense(_licenseInformationSource.GetLicenseInformation(licensekey),
                        new LicenseBlackListChecker(), new LicensedAssetCounter(), _timeProvider, (_scanConfig.TsysConfig.Config.InstallStatus & Domain.Enums.SetupFinishedFlags.IsOnline) == Domain.Enums.SetupFinishedFlags.IsOnline, DateTime.Now, _whitelist);

                    if (licenseInformation.Status != LicenseStatus.Invalid)
                    {
                        _encodedLicenseInformation.UpdateLicense(licensekey, connection);
                        // The cache item is updated only after the key is written, through a
                        // context over the same connection that is disposed at the end of the
                        // block.
                        using var db = new DL.DatabaseContext(connection);
                        _sysUpdateRepository.UpdateCacheItems(db, Domain.Enums.SystemUpdate.Server_License);
                    }
                    else
                    {
                        shownLicenseIssueMessage = "License key is not valid, license was not updated.";
                        Logger.LogSection(logSection, LogLevel.Info, shownLicenseIssueMessage);
                    }
                }
                else
                {
                    Logger.LogSection(logSection, LogLevel.Info, "Skipping license update, license is current");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failed write, is caught and logged; the caller gets
                // this message instead of an exception.
                shownLicenseIssueMessage = "Error updating Ralvorix license, see Service.log for more info.";
                Logger.LogSection(logSection, LogLevel.Error, ex, shownLicenseIssueMessage);
            }

            return shownLicenseIssueMessage;
        }

        public bool ShouldStopAssetCreation()
        {
            var connection = DB.Instance.NewDbConnection(_scanConfig.ConnectionString);
            return _scanConfig.ShouldStopAssetCreation(connection);
        }

        public bool IsOverAssetLimit()
        {
            var connection = DB.Instance.NewDbConnection(_scanConfig.ConnectionString);
            return _scanConfig.LicenseCache.License.IsOverAssetLimit(connection);
        }
    }
}
