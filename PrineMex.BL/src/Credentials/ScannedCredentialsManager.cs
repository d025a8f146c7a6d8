/*
 * Records on an asset which credentials a scan tried and which one it used, stored as distinct
 * item strings joined by ItemSeparator. Both methods load the asset by its numeric id on the
 * caller's connection. They return without writing if the input or the asset is missing, and
 * otherwise save the asset once.
 */
using System;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Credentials;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.DL;

namespace PrineMex.BL.Credentials
{
    public partial class ScannedCredentialsManager : IScannedCredentialsManager
    {
        private readonly IAssetRepository assetRepository;

        public ScannedCredentialsManager(IAssetRepository assetRepository)
        {
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        }

        /// <summary>
        /// The last-tried list is overwritten on every call, or cleared when no credentials were
        /// tried. Windows and WindowsDeep scans also copy that list into LasttriggeredCredentials.
        /// </summary>
        public void SaveScannedCredentials(IScanningAsset scanningAsset, IDbConnection dbConnection, LogSection logSection)
        {
            if (scanningAsset == null)
                return;

            using (var databaseContext = new DatabaseContext(dbConnection))
            {
                var asset = assetRepository.GetAsset(scanningAsset.AssetIdNumeric, databaseContext);

                if (asset == null)
                    return;

                if (scanningAsset.CredentialsTried != null && scanningAsset.CredentialsTried.Any())
                {
                    // Distinct removes repeated item strings, so a credential tried twice appears
                    // once.
                    var lastTriedCredentials = string.Join(ItemSeparator, scanningAsset.CredentialsTried.Select(c => c.ToItemString()).Distinct());

                    asset.LasttriedCredentials = lastTriedCredentials;

                    if (scanningAsset.ScanMethod == ScanMethod.WindowsDeep || scanningAsset.ScanMethod == ScanMethod.Windows)
                    {
                        asset.LasttriggeredCredentials = lastTriedCredentials;
                    }
                }
                else
                {
                    Logger.LogSection(logSection, LogLevel.Info,
                        "No credentials were specified for asset: " + scanningAsset.AssetName);

                    // Clearing applies only to the last-tried list; the triggered and seen lists
                    // keep their previous values.
                    asset.LasttriedCredentials = null;
                }

                // LastseenCredentials changes only on a successful scan that reports used
                // credentials. In every other case the earlier value is kept.
                if (scanningAsset.ScanSuccessful && scanningAsset.CredentialsUsed != null &&
                    scanningAsset.CredentialsUsed.Any())
                {
                    asset.LastseenCredentials = string.Join(ItemSeparator,
                        scanningAsset.CredentialsUsed.Select(c => c.ToItemString()).Distinct());
                }

                assetRepository.UpdateAndSave(asset, databaseContext);
            }
        }

        /// <summary>
        /// A blank credential string makes this a no-op. Otherwise the same text becomes both the
        /// last-tried and the last-seen value.
        /// </summary>
        public void SaveCustomScannedCredential(IScanningAsset scanningAsset, string credential, IDbConnection dbConnection)
        {
            if (scanningAsset == null || string.IsNullOrWhiteSpace(credential))
                return;

            using (var databaseContext = new DatabaseContext(dbConnection))
            {
                var asset = assetRepository.GetAsset(scanningAsset.AssetIdNumeric, databaseContext);

                if (asset == null)
                    return;

                asset.LasttriedCredentials = credential;
                asset.LastseenCredentials = credential;

                assetRepository.UpdateAndSave(asset, databaseContext);
            }
        }
    }
}
