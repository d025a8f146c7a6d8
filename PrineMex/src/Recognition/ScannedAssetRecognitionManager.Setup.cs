using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Recognition;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Recognition
{
    /// <summary>
    /// The manager's constructor with the type and OS sets its rules read, and the IBL's members (what
    /// the recognition result applier calls).
    /// </summary>
    public partial class ScannedAssetRecognitionManager : global::PrineMex.IBL.IScannedAssetRecognitionManager
    {
        public ScannedAssetRecognitionManager(IRecognitionManager recognitionManager, IDateTimeService dateTimeService, IDbContextFactory dbContextFactory,
            IAssetRepository assetRepository, IAssetCustomRepository assetCustomRepository, ILinuxSystemRepository linuxSystemRepository,
            IMacOsInfoRepository macOsInfoRepository, IChromeOsRepository chromeOsRepository, IAssetChangeTracker assetChangeTracker,
            ICatalogOsRepository catalogOsRepository)
        {
            this.recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
            this.linuxSystemRepository = linuxSystemRepository ?? throw new ArgumentNullException(nameof(linuxSystemRepository));
            this.macOsInfoRepository = macOsInfoRepository ?? throw new ArgumentNullException(nameof(macOsInfoRepository));
            this.chromeOsRepository = chromeOsRepository ?? throw new ArgumentNullException(nameof(chromeOsRepository));
            this.assetChangeTracker = assetChangeTracker ?? throw new ArgumentNullException(nameof(assetChangeTracker));
            this.catalogOsRepository = catalogOsRepository ?? throw new ArgumentNullException(nameof(catalogOsRepository));

            // The types of the Windows family.
            windowsAssetTypes = new HashSet<AssetTypes> { AssetTypes.Windows, AssetTypes.WindowsServer };
            // Generic types a recognized type may replace.
            replaceableAssetTypes = new HashSet<AssetTypes> { AssetTypes.Unknown, AssetTypes.Networkdevice, AssetTypes.Device };
            // A recognized type that says nothing is never taken.
            excludedRecognitionTypes = new HashSet<AssetTypes> { AssetTypes.Unknown };
            // Types whose model and manufacturer the scan can't tell, so recognition's always win.
            overridingAssetTypes = new HashSet<AssetTypes> { AssetTypes.Unknown, AssetTypes.Device };
            osFamiliesByName = new Dictionary<string, OsFamily>(StringComparer.OrdinalIgnoreCase)
            {
                ["Windows"] = OsFamily.Windows,
                ["Linux"] = OsFamily.Linux,
                ["macOS"] = OsFamily.Mac,
                ["Mac OS X"] = OsFamily.Mac,
                ["Chrome OS"] = OsFamily.ChromeOS,
                ["ChromeOS"] = OsFamily.ChromeOS,
                ["iOS"] = OsFamily.IOS,
                ["iPadOS"] = OsFamily.IOS,
                ["Android"] = OsFamily.Android
            };
            serialNumberChangeSources = new[] { AssetChangeSource.Recognition };
        }

        /// <summary>
        /// Applies a recognition just received to a stored asset: a device's as for an Asset Radar asset
        /// (model, manufacturer, serial, type, OS fields), an asset's own recognition to its OS fields.
        /// </summary>
        public Dictionary<AssetField, AssetChangeSource> ApplyRecognitionToAsset(Asset asset, IRecognitionData recognition, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
        {
            fieldChanges ??= new Dictionary<AssetField, AssetChangeSource>();
            if (asset == null || recognition == null)
            {
                return fieldChanges;
            }

            if (recognition is DeviceRecognition deviceRecognition)
            {
                var mac = string.IsNullOrEmpty(asset.Mac) ? deviceRecognition.MacAddress : asset.Mac;
                ReplaceModelSerialManuSkuForAssetRadar(mac, asset, deviceRecognition, fieldChanges);
                ReplaceAssetTypeForAssetRadar(mac, asset, deviceRecognition, fieldChanges);
                UpdateBuildNumberWhenNeeded(deviceRecognition, asset, fieldChanges);
                CheckAssetTypeBasedOnOsForAssetRadar(mac, deviceRecognition, asset, fieldChanges);
            }
            else
            {
                UpdateBuildNumberWhenNeeded(recognition, asset, fieldChanges);
            }

            return fieldChanges;
        }

        /// <summary>The asset type a recognition names (stored as its number); Unknown when it names none.</summary>
        private static AssetTypes RecognizedType(IRecognitionData recognition)
        {
            return Enum.TryParse(recognition?.Type, true, out AssetTypes type) ? type : AssetTypes.Unknown;
        }
    }
}
