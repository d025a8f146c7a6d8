/*
 * Applies cached recognition data to assets found by a scan or imported through a feed, filling
 * model, manufacturer, serial number, asset type, OS code, version, build number and Linux, Mac or
 * ChromeOS detail rows. Scanned devices look up recognition by asset id, feed assets by MAC
 * address. Each path replaces model, manufacturer and serial first, then the type, then compares
 * the OS family implied by stored data with the one recognition reports. Asset and AssetCustom
 * field changes go into one shared fieldChanges dictionary, and their saves pass through the
 * change tracker, whose history decides whether a non-empty value may be overwritten.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Recognition
{
    /// <summary>
    /// Handles all recognition logic for assets scanned by the Service. 
    /// </summary>
    public partial class ScannedAssetRecognitionManager : IScannedAssetRecognitionManager
    {
        /// <summary>
        /// Source of fingerprint registration and of cached recognition results, looked up by asset
        /// id for scanned devices and by MAC for feed assets.
        /// </summary>
        private readonly IRecognitionManager recognitionManager;
        /// <summary>
        /// All LastChanged, Lastchanged and Lastseen stamps in this class come from this database
        /// time.
        /// </summary>
        private readonly IDateTimeService dateTimeService;
        /// <summary>
        /// Each database step below creates and disposes its own context, while asset saves pass
        /// null instead of a context.
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAssetRepository assetRepository;
        private readonly IAssetCustomRepository assetCustomRepository;
        private readonly ILinuxSystemRepository linuxSystemRepository;
        private readonly IMacOsInfoRepository macOsInfoRepository;
        private readonly IChromeOsRepository chromeOsRepository;
        /// <summary>
        /// Records which source changed a field and wraps saves so they are logged; its history is
        /// what IsUpdatedBySources reads to decide whether a non-empty value may be overwritten.
        /// </summary>
        private readonly IAssetChangeTracker assetChangeTracker;
        /// <summary>
        /// Resolves the recognition OsId to a catalog entry whose FullName can supply the Windows
        /// version.
        /// </summary>
        private readonly ICatalogOsRepository catalogOsRepository;
        /// <summary>
        /// Asset types that count as the Windows family whenever an OS family is derived from a
        /// type.
        /// </summary>
        private readonly HashSet<AssetTypes> windowsAssetTypes;

        /// <summary>
        /// Types that recognition may replace at any time, whatever source set them.
        /// </summary>
        private readonly HashSet<AssetTypes> replaceableAssetTypes;

        /// <summary>
        /// Recognized types that are never applied; a recognition result naming one of these leaves
        /// the asset type untouched.
        /// </summary>
        private readonly HashSet<AssetTypes> excludedRecognitionTypes;

        /// <summary>
        /// Types whose model and manufacturer take any non-blank, unlocked recognition value, even
        /// over values from other sources.
        /// </summary>
        private readonly HashSet<AssetTypes> overridingAssetTypes;

        /// <summary>
        /// Maps recognition OS names to families; a name missing here stops all OS-based handling
        /// for that asset.
        /// </summary>
        private readonly Dictionary<string, OsFamily> osFamiliesByName;

        /// <summary>
        /// Sources whose earlier serial number writes recognition may overwrite, while model and
        /// manufacturer only allow overwriting values recognition itself set.
        /// </summary>
        private readonly AssetChangeSource[] serialNumberChangeSources;

        /// <summary>
        /// Both GetRalvorixDeterminedOsType overloads return only Other, Windows, Linux, Mac or
        /// ChromeOS, so IOS and Android appear only on the recognition side, where they reach the
        /// Other branch or a mismatch.
        /// </summary>
        private enum OsFamily
        {
            Other,
            Windows,
            Linux,
            Mac,
            ChromeOS,
            IOS,
            Android
        }

        /// <summary>
        /// Collects the asset and sends it to the RecognitionManager for identification.
        /// </summary>
        /// <param name="myDevice">The asset to be recognized.</param>
        public void SendToRecognition(IScanningAsset myDevice)
        {
            // Devices without a positive numeric id are skipped; a null device passes this check.
            if (myDevice != null && myDevice.AssetIdNumeric <= 0)
            {
                return;
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, "Start of SendToRecognition for AssetID=" + myDevice?.AssetID + "'");

            // Resolved first so the result can go into the single MAC entry of the fingerprint
            // below.
            string mac = GetMacAddress(myDevice);
            // The fingerprint carries the scanned identity fields and the database time as
            // Lastseen; its Id comes from AssetIdNumeric, which the guard above requires to be
            // positive for a non-null device.
            Asset fingreprint = new Asset
            {
                Id = myDevice.AssetIdNumeric,
                Domain = myDevice?.Domain,
                AssetName = myDevice?.AssetName,
                FQDN = myDevice?.FQDN,
                IPAddress = myDevice?.IpAddress,
                Lastseen = dateTimeService.GetDatabaseDateTime(),
            };
            // Exactly one MAC entry is attached, tagged with the bitmask of scan types that found
            // the device, or 0 when ScannedBy is null.
            fingreprint.AssetMacAddresses.Add(new AssetMacAddress()
            {
                Mac = mac,
                FoundByLastScanTypeBitmask = myDevice?.ScannedBy ?? 0
            });

            // The fingerprint is only added when none exists yet, so repeated scans do not
            // duplicate it.
            recognitionManager.AddAssetAsFingerPrintIfNotExists(fingreprint, null);
        }

        /// <summary>
        /// Does all tasks related to recognition-based field replacement
        /// </summary>
        /// <param name="myDevice">Device being scanned</param>
        /// <param name="fieldChanges">Dictionary containing tracked field changes</param>
        public Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognition(IScanningAsset myDevice, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
        {
            // A fresh dictionary is made when the caller passes none; the same instance is filled
            // and returned, so a caller can pass one in to collect changes from several steps.
            if (fieldChanges == null)
            {
                fieldChanges = new Dictionary<AssetField, AssetChangeSource>();
            }

            // The stored asset may be null; it is passed on to the OS step, which then skips Asset
            // field updates but can still write detail rows by id.
            Asset asset = assetRepository.GetAssetByAssetUnique(myDevice.AssetUnique, null);
            // This id drives the recognition lookup and every later write on this path.
            int assetId = GetAssetId(myDevice, asset);

            //Get cached recognition info.
            AssetRecognition recognitionInfo = recognitionManager.GetRecognizedAsset(assetId);
            // Nothing is changed when no cached recognition exists; type replacement runs after
            // model, serial and manufacturer, and OS-based checks run last so they see the
            // recognized type.
            if (recognitionInfo != null)
            {
                ReplaceModelSerialManuSku(myDevice, recognitionInfo, assetId, fieldChanges);
                ReplaceAssetTypeWithRecognition(myDevice, recognitionInfo, assetId, fieldChanges);
                // The type step above changes only the scanning device, not this stored Asset, and
                // the OS family check reads the device type first, so it sees the recognized type.
                ReplaceAssetTypeBasedOnOsType(myDevice, recognitionInfo, asset, assetId, fieldChanges);
            }

            return fieldChanges;
        }

        /// <summary>
        /// Does all recognition checks and replacements needed for AssetRAdar imported assets.
        /// </summary>
        /// <param name="asset">Asset imported through AssetRadar Feed</param>
        /// <param name="fieldChanges">Dictionary containing tracked field changes</param>
        public Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognitionForAssetRadar(Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null)
        {
            // Same contract as the scanned path: a missing dictionary is created and returned on
            // every exit, including the early ones.
            if (fieldChanges == null)
            {
                fieldChanges = new Dictionary<AssetField, AssetChangeSource>();
            }

            // A null asset returns the dictionary untouched.
            if (asset == null)
            {
                return fieldChanges;
            }

            string mac = asset.Mac;
            // The first stored MAC address is the fallback when the asset's own Mac is empty.
            if (string.IsNullOrEmpty(mac) && asset.AssetMacAddresses != null && asset.AssetMacAddresses.Count > 0)
            {
                mac = asset.AssetMacAddresses[0].Mac;
            }

            // Recognition data for feed assets is keyed by MAC, so without one nothing can be
            // matched.
            if (string.IsNullOrEmpty(mac))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"No MAC address found for AssetID={asset.Id}");
                return fieldChanges;
            }

            // Get cached recognition info.
            DeviceRecognition recognitionInfo = recognitionManager.GetRecognizedDevice(mac);
            if (recognitionInfo != null)
            {
                // Model, manufacturer and serial go to the asset's AssetCustom row and are saved
                // inside this call.
                ReplaceModelSerialManuSkuForAssetRadar(mac, asset, recognitionInfo, fieldChanges);
                // The type is changed on the asset before the OS check, so
                // GetRalvorixDeterminedOsType then sees the recognized type.
                ReplaceAssetTypeForAssetRadar(mac, asset, recognitionInfo, fieldChanges);
                // Runs whatever the OS families say; when they later agree, the call inside
                // CheckAssetTypeBasedOnOsForAssetRadar finds the fields already equal and saves
                // nothing more.
                UpdateBuildNumberWhenNeeded(recognitionInfo, asset, fieldChanges);
                CheckAssetTypeBasedOnOsForAssetRadar(mac, recognitionInfo, asset, fieldChanges);
            }

            return fieldChanges;
        }

        /// <summary>
        /// Scanned-device OS step: maps the recognition OS name to a family, derives the family
        /// from scanned and stored data, and hands both to RecognizeOsType.
        /// </summary>
        private void ReplaceAssetTypeBasedOnOsType(IScanningAsset scannedAsset, IRecognitionData recognitionData, Asset asset, int assetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            // Without a recognition OS name, no OS field or detail row is touched.
            if (string.IsNullOrEmpty(recognitionData.OsName))
            {
                return;
            }

            // Recognition OS names absent from osFamiliesByName are logged and skipped, so no OS
            // fields change for them.
            if (!osFamiliesByName.ContainsKey(recognitionData.OsName))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Info, "The OS with name " + recognitionData.OsName + " could not be mapped to a known OS");
                return;
            }

            // Recognition has already replaced the device type by now, so a recognized Linux type
            // yields the Linux family here.
            OsFamily ralvorixDeterminedOS = GetRalvorixDeterminedOsType(scannedAsset, asset, assetId);
            OsFamily recognitionDeterminedOs = osFamiliesByName[recognitionData.OsName];

            RecognizeOsType(ralvorixDeterminedOS, recognitionDeterminedOs, recognitionData, scannedAsset, asset, assetId, fieldChanges);
        }

        /// <summary>
        /// Branches are tried in order and the first match wins; every branch except the final
        /// mismatch updates the Asset OS fields, and the Linux, Mac and ChromeOS ones also fill
        /// their detail rows by assetId.
        /// </summary>
        private void RecognizeOsType(OsFamily ralvorixDeterminedOS, OsFamily recognitionDeterminedOs,
            IRecognitionData recognitionData, IScanningAsset scannedAsset, Asset asset, int? assetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            //Check Windows
            if (ralvorixDeterminedOS == OsFamily.Windows &&
                recognitionDeterminedOs == OsFamily.Windows)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Windows detected on both Ralvorix and Recognition data for asset '{asset?.AssetUnique}'");
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);
            }
            else if (recognitionDeterminedOs == OsFamily.Windows &&
                asset != null && asset.Assettype == AssetTypes.Unknown)
            {
                // Reached only when the derived family is not Windows; it is checked before Linux,
                // Mac and ChromeOS, so a stored Unknown asset becomes Windows even if the scan
                // suggested another family.
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Asset type is unknown but Windows was detected by Recognition data for asset '{asset.AssetUnique}'");
                // Forces and saves the Windows type before the OS fields are updated, so
                // ReplaceOsCode and ReplaceVersion below apply their Windows-only rules.
                ReplaceAssetTypeWithRecognition(scannedAsset, asset, fieldChanges);
                // Keyed by the stored asset's Id rather than by the id chosen through GetAssetId.
                ReplaceModelSerialManuSku(scannedAsset, recognitionData, asset.Id, fieldChanges);
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);
            }
            //Check Linux
            else if (ralvorixDeterminedOS == OsFamily.Linux &&
                     recognitionDeterminedOs == OsFamily.Linux)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Linux detected on both Ralvorix and Recognition data for asset '{asset?.AssetUnique}'");
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);

                // The row is chosen by assetId, not by the stored asset, so this runs even when no
                // Asset was found.
                UpdateLinux(recognitionData, assetId, scannedAsset);
            }
            //Check Mac
            else if (ralvorixDeterminedOS == OsFamily.Mac &&
                     recognitionDeterminedOs == OsFamily.Mac)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"MacOS detected on both Ralvorix and Recognition data for asset '{asset?.AssetUnique}'");
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);

                UpdateMac(recognitionData, assetId, scannedAsset);
            }
            //Check ChromeOs
            else if (ralvorixDeterminedOS == OsFamily.ChromeOS &&
                     recognitionDeterminedOs == OsFamily.ChromeOS)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"ChromeOS detected on both Ralvorix and Recognition data for asset '{asset?.AssetUnique}'");
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);

                UpdateChromeOs(recognitionData, assetId, scannedAsset);
            }
            // Detected OS is something else
            else if (ralvorixDeterminedOS == OsFamily.Other)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Other OS detected on Ralvorix for asset '{asset?.AssetUnique}'");
                UpdateBuildNumberWhenNeeded(recognitionData, asset, fieldChanges);

                // Only the recognized family picks a detail table here; a recognized Windows, IOS,
                // Android or Other gets OS fields but no detail row.
                switch (recognitionDeterminedOs)
                {
                    case OsFamily.Linux:
                        UpdateLinux(recognitionData, assetId, scannedAsset);
                        break;
                    case OsFamily.Mac:
                        UpdateMac(recognitionData, assetId, scannedAsset);
                        break;
                    case OsFamily.ChromeOS:
                        UpdateChromeOs(recognitionData, assetId, scannedAsset);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Families that disagree without matching any case above, such as a stored Linux
                // asset that recognition calls Mac, change nothing and are only logged.
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Mismatch between detected OS from ralvorix ({ralvorixDeterminedOS}) and detected OS from Recognition data ({recognitionDeterminedOs}) for asset '{asset?.AssetUnique}'");
            }
        }

        /// <summary>
        /// Feed counterpart of ReplaceAssetTypeBasedOnOsType with the same OS name checks, acting
        /// only on the Asset OS fields.
        /// </summary>
        private void CheckAssetTypeBasedOnOsForAssetRadar(string mac, DeviceRecognition recognitionInfo, Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            if (string.IsNullOrEmpty(recognitionInfo.OsName))
            {
                return;
            }

            if (!osFamiliesByName.ContainsKey(recognitionInfo.OsName))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Info, "The OS with name " + recognitionInfo.OsName + " could not be mapped to a known OS");
                return;
            }

            // Uses the stored asset alone, since a feed asset has no scanning device.
            OsFamily ralvorixDeterminedOS = GetRalvorixDeterminedOsType(asset);
            OsFamily recognitionDeterminedOs = osFamiliesByName[recognitionInfo.OsName];

            // Feed assets get OS fields whenever families agree or the stored family is Other; no
            // Linux, Mac or ChromeOS detail rows are written on this path.
            if (ralvorixDeterminedOS == recognitionDeterminedOs || ralvorixDeterminedOS == OsFamily.Other)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"OS match or Other detected for asset with MAC address '{mac}': Ralvorix={ralvorixDeterminedOS}, Recognition={recognitionDeterminedOs}");
                UpdateBuildNumberWhenNeeded(recognitionInfo, asset, fieldChanges);
            }
            else
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Mismatch between detected OS from Ralvorix ({ralvorixDeterminedOS}) and detected OS from Recognition data ({recognitionDeterminedOs}) for asset with MAC address '{mac}'");
            }
        }

        /// <summary>
        /// The stored type is checked first; only when it names no family are the detail tables
        /// consulted, in ChromeOS, Linux, Mac order, so an asset with rows in several tables takes
        /// the first match.
        /// </summary>
        private OsFamily GetRalvorixDeterminedOsType(Asset asset)
        {
            if (asset == null)
            {
                // With no stored asset there is nothing to compare, and Other lets the caller
                // apply recognition OS fields.
                return OsFamily.Other;
            }

            if (windowsAssetTypes.Contains(asset.Assettype))
            {
                return OsFamily.Windows;
            }

            if (asset.Assettype == AssetTypes.Linux)
            {
                return OsFamily.Linux;
            }

            if (asset.Assettype == AssetTypes.Macintosh)
            {
                return OsFamily.Mac;
            }

            if (asset.Assettype == AssetTypes.ChromeOS)
            {
                return OsFamily.ChromeOS;
            }

            // If this is a fingerprint, we can't be sure about the asset type yet, so we need to check other tables
            if (chromeOsRepository.Any(x => x.AssetId == asset.Id))
            {
                return OsFamily.ChromeOS;
            }

            if (linuxSystemRepository.Any(x => x.AssetId == asset.Id))
            {
                return OsFamily.Linux;
            }

            if (macOsInfoRepository.Any(x => x.AssetId == asset.Id))
            {
                return OsFamily.Mac;
            }

            return OsFamily.Other;
        }

        /// <summary>
        /// Replaces a feed asset's type in memory only; this method does not save the asset and
        /// reports the change through fieldChanges.
        /// </summary>
        private void ReplaceAssetTypeForAssetRadar(string mac, Asset asset, DeviceRecognition recognitionInfo, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            // A recognized type in the excluded set ends the step before any change.
            if (!IsAllowedRecognitionType(RecognizedType(recognitionInfo)))
            {
                return;
            }

            // With the medical protocols toggle on, MedicalProtocols assets keep their type
            // regardless of recognition data.
            if (FeatureTogglesProvider.IsMedicalProtocolsEnabled && asset.Assettype == AssetTypes.MedicalProtocols)
            {
                return;
            }

            AssetTypes currentType = asset.Assettype;
            // A type is replaced only when it is generic or when recognition set it earlier; a
            // type chosen by a user or scan stays.
            if (IsReplaceableAssetType(asset.Assettype) || IsUpdatedByRecognition(asset.Id, AssetField.AssetType))
            {
                // It's a generic type or a type that was set by recognition before. We need to replace the type with the one from recognition data.
                asset.Assettype = RecognizedType(recognitionInfo);
                asset.LastChanged = dateTimeService.GetDatabaseDateTime();
            }

            // Compares with the type read before the replacement, so re-applying the same
            // recognition type records no field change.
            if (currentType != asset.Assettype)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition switched type from '{currentType}' to '{asset.Assettype}' for asset with MAC address '{mac}' (AssetID={asset.Id})");
                fieldChanges[AssetField.AssetType] = AssetChangeSource.Recognition;
            }
        }

        /// <summary>
        /// Feed path for model, manufacturer and serial: changes go to the asset's AssetCustom row
        /// and are saved once at the end, all within one context.
        /// </summary>
        private void ReplaceModelSerialManuSkuForAssetRadar(string mac, Asset asset, DeviceRecognition recognitionInfo, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            // Nothing to apply when recognition has none of the three values.
            if (string.IsNullOrEmpty(recognitionInfo.Model) && string.IsNullOrEmpty(recognitionInfo.Brand) && string.IsNullOrEmpty(recognitionInfo.Serial))
            {
                return;
            }

            using (IDbContext ctx = dbContextFactory.Create())
            {
                AssetCustom assetCustom = assetCustomRepository.GetByAssetId(asset.Id, ctx);
                // Without an AssetCustom row a feed asset gets no model, manufacturer or serial
                // changes.
                if (assetCustom == null)
                {
                    return;
                }

                // Set by any field that changed, so one save covers all three.
                bool assetDataChanges = false;
                // Overriding asset types take recognition model and manufacturer whenever the
                // field is unlocked and the value is not blank, even over values set by other
                // sources; other types only fill empty fields or fields recognition set before.
                if (IsOverridingAssetType(asset.Assettype))
                {
                    // IsNullOrWhiteSpace is used here, while the non-overriding branch uses
                    // IsNullOrEmpty, so a whitespace-only value is written only for non-overriding
                    // types.
                    if (!assetCustom.ModelLock.GetValueOrDefault() && !string.IsNullOrWhiteSpace(recognitionInfo.Model))
                    {
                        assetCustom.Model = recognitionInfo.Model;
                        fieldChanges[AssetField.Model] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (!assetCustom.ManufacturerLock.GetValueOrDefault() && !string.IsNullOrWhiteSpace(recognitionInfo.Brand))
                    {
                        assetCustom.Manufacturer = recognitionInfo.Brand;
                        fieldChanges[AssetField.Manufacturer] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    // The serial check is shared by both branches; only model and manufacturer
                    // follow different rules.
                    if (CheckSerialChangeForAssetRadar(mac, asset, recognitionInfo, assetCustom))
                    {
                        fieldChanges[AssetField.SerialNumber] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }
                }
                else
                {
                    // Non-overriding types go through the Check helpers, which also stamp
                    // Lastchanged on the row.
                    if (CheckModelChangeForAssetRadar(mac, asset, recognitionInfo, assetCustom))
                    {
                        fieldChanges[AssetField.Model] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (CheckBrandChangeForAssetRadar(mac, asset, recognitionInfo, assetCustom))
                    {
                        fieldChanges[AssetField.Manufacturer] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (CheckSerialChangeForAssetRadar(mac, asset, recognitionInfo, assetCustom))
                    {
                        fieldChanges[AssetField.SerialNumber] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }
                }

                if (assetDataChanges)
                {
                    // The save runs inside the change tracker callback so the change log and the
                    // write share this context and the fieldChanges set; nothing is saved or
                    // logged when no field changed.
                    assetChangeTracker.AddChangeLogForChangedAssetCustom(asset.Id, AssetChangeSource.Recognition, () => assetCustomRepository.UpdateAndSave(assetCustom, ctx), fieldChanges);
                }
            }
        }

        /// <summary>
        /// Model rule for non-overriding feed assets: a lock, an empty recognition model, or an
        /// existing model not set by recognition keeps the current value. For example, an empty
        /// model and recognition model "M1" gives "M1", while a model entered by a user stays.
        /// </summary>
        private bool CheckModelChangeForAssetRadar(string mac, Asset asset, DeviceRecognition recognitionInfo, AssetCustom assetCustom)
        {
            if (assetCustom.ModelLock.GetValueOrDefault())
            {
                return false;
            }

            if (string.IsNullOrEmpty(recognitionInfo.Model))
            {
                return false;
            }

            // There is no equality test, so a model that recognition set before is written and
            // reported again even when the value is the same.
            if (!string.IsNullOrEmpty(assetCustom.Model) && !IsUpdatedByRecognition(asset.Id, AssetField.Model))
            {
                return false;
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed model from '{assetCustom.Model}' to '{recognitionInfo.Model}' for asset with MAC address '{mac}' (AssetID={asset.Id})");
            assetCustom.Model = recognitionInfo.Model;
            assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
            return true;
        }

        /// <summary>
        /// Same rules as the model check, applied to Manufacturer with the recognition Brand as the
        /// new value.
        /// </summary>
        private bool CheckBrandChangeForAssetRadar(string mac, Asset asset, DeviceRecognition recognitionInfo, AssetCustom assetCustom)
        {
            if (assetCustom.ManufacturerLock.GetValueOrDefault())
            {
                return false;
            }

            if (string.IsNullOrEmpty(recognitionInfo.Brand))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(assetCustom.Manufacturer) && !IsUpdatedByRecognition(asset.Id, AssetField.Manufacturer))
            {
                return false;
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed manufacturer from '{assetCustom.Manufacturer}' to '{recognitionInfo.Brand}' for asset with MAC address '{mac}' (AssetID={asset.Id})");
            assetCustom.Manufacturer = recognitionInfo.Brand;
            assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
            return true;
        }

        /// <summary>
        /// Same lock and empty checks as model and manufacturer, but a wider set of earlier sources
        /// may be overwritten.
        /// </summary>
        private bool CheckSerialChangeForAssetRadar(string mac, Asset asset, DeviceRecognition recognitionInfo, AssetCustom assetCustom)
        {
            if (assetCustom.SerialnumberLock.GetValueOrDefault())
            {
                return false;
            }

            if (string.IsNullOrEmpty(recognitionInfo.Serial))
            {
                return false;
            }

            // Serial numbers may be overwritten when any source in serialNumberChangeSources set
            // them, not only recognition, unlike model and manufacturer.
            if (!string.IsNullOrEmpty(assetCustom.Serialnumber) && !IsUpdatedBySources(asset.Id, AssetField.SerialNumber, serialNumberChangeSources))
            {
                return false;
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed serial number from '{assetCustom.Serialnumber}' to '{recognitionInfo.Serial}' for asset with MAC address '{mac}' (AssetID={asset.Id})");
            assetCustom.Serialnumber = recognitionInfo.Serial;
            assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
            return true;
        }

        /// <summary>
        /// Overload for a stored asset: unlike the scanned-device overload it applies no
        /// replaceable or excluded type checks and saves at once.
        /// </summary>
        private void ReplaceAssetTypeWithRecognition(IScanningAsset myDevice, Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            // Kept only for the log line after the save.
            AssetTypes previousType = asset.Assettype;
            // The type is forced to Windows, since this overload is called only when recognition
            // reported Windows for an Unknown asset.
            asset.Assettype = AssetTypes.Windows;
            asset.LastChanged = dateTimeService.GetDatabaseDateTime();

            // Marked before the save so the tracker call receives AssetType among the changed
            // fields.
            fieldChanges[AssetField.AssetType] = AssetChangeSource.Recognition;
            // Logged and saved through the change tracker so the type change is attributed to
            // recognition and later recognition runs may replace it again.
            assetChangeTracker.AddChangeLogForChangedAsset(asset.Id, AssetChangeSource.Recognition, () => assetRepository.UpdateAndSave(asset, null), fieldChanges);
            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, myDevice, $"Recognition switched type from '{previousType}' to '{asset.Assettype}' for asset being scanned '{asset.AssetUnique}'");
        }

        /// <summary>
        /// Applies the recognition build number, OS code and version to a stored asset; all three
        /// replacements always run, and at most one save follows.
        /// </summary>
        private void UpdateBuildNumberWhenNeeded(IRecognitionData osData, Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            // A missing stored asset leaves nothing to update here; detail rows are written
            // separately by id.
            if (asset == null)
            {
                return;
            }

            bool saveAssetChanges = false;

            // OS code and version read asset.Assettype, so a type change must happen before this
            // call for their Windows rules to apply.
            if (ReplaceBuildNumber(osData, asset))
            {
                fieldChanges[AssetField.BuildNumber] = AssetChangeSource.Recognition;
                saveAssetChanges = true;
            }

            if (ReplaceOsCode(osData, asset))
            {
                fieldChanges[AssetField.OsCode] = AssetChangeSource.Recognition;
                saveAssetChanges = true;
            }

            if (ReplaceVersion(osData, asset))
            {
                fieldChanges[AssetField.Version] = AssetChangeSource.Recognition;
                saveAssetChanges = true;
            }

            // One change-log entry and save cover every field that changed.
            if (saveAssetChanges)
            {
                assetChangeTracker.AddChangeLogForChangedAsset(asset.Id, AssetChangeSource.Recognition, () => assetRepository.UpdateAndSave(asset, null), fieldChanges);
            }
        }

        /// <summary>
        /// Scanned-path family check: looks at the scanned device type, then the stored type, then
        /// the detail tables by id, and falls back to Other.
        /// </summary>
        private OsFamily GetRalvorixDeterminedOsType(IScanningAsset scannedAsset, Asset asset, int? assetId)
        {
            // Scanned type takes precedence over the stored type within each family, and Windows
            // is checked before Linux, Mac and ChromeOS.
            if (scannedAsset?.AssetType != null && windowsAssetTypes.Contains(scannedAsset.AssetType))
            {
                return OsFamily.Windows;
            }

            if (asset != null && windowsAssetTypes.Contains(asset.Assettype))
            {
                return OsFamily.Windows;
            }

            if (scannedAsset?.AssetType == AssetTypes.Linux)
            {
                return OsFamily.Linux;
            }

            if (asset != null && asset.Assettype == AssetTypes.Linux)
            {
                return OsFamily.Linux;
            }

            if (scannedAsset?.AssetType == AssetTypes.Macintosh)
            {
                return OsFamily.Mac;
            }

            if (asset != null && asset.Assettype == AssetTypes.Macintosh)
            {
                return OsFamily.Mac;
            }

            // A stored ChromeOS type is not checked here; a stored asset counts as ChromeOS only
            // through a ChromeOs row found below.
            if (scannedAsset?.AssetType == AssetTypes.ChromeOS)
            {
                return OsFamily.ChromeOS;
            }

            // Table lookups run only with an id and go ChromeOS, Linux, Mac, so an id with rows in
            // several tables resolves to the first.
            if (assetId != null && chromeOsRepository.Any(x => x.AssetId == assetId))
            {
                return OsFamily.ChromeOS;
            }

            if (assetId != null && linuxSystemRepository.Any(x => x.AssetId == assetId))
            {
                return OsFamily.Linux;
            }

            if (assetId != null && macOsInfoRepository.Any(x => x.AssetId == assetId))
            {
                return OsFamily.Mac;
            }

            return OsFamily.Other;
        }

        /// <summary>
        /// Example: AssetID "42" gives 42 even when the stored asset has Id 7; AssetID "abc" with
        /// that stored asset gives 7; with no stored asset either, it gives AssetIdNumeric.
        /// </summary>
        private static int GetAssetId(IScanningAsset myDevice, Asset asset)
        {
            int? assetId = null;
            // TryParse overwrites this whatever the outcome, so only assetId carries the parse
            // result.
            var parsedAssetId = -1;
            if (int.TryParse(myDevice.AssetID, out parsedAssetId))
            {
                assetId = parsedAssetId;
            }
            // The textual AssetID wins over the stored asset's Id, which wins over AssetIdNumeric;
            // a non-numeric AssetID falls through to the stored asset, then to the numeric id.
            return assetId ?? asset?.Id ?? myDevice.AssetIdNumeric;
        }

        /// <summary>
        /// Writes the recognized OS release into the asset's LinuxSystem row, creating the row when
        /// none exists.
        /// </summary>
        private void UpdateLinux(IRecognitionData osData, int? assetId, IHasLoggingDescription inProgressAssetInfo)
        {
            // Negative or missing ids have no stored asset row to attach OS data to.
            if (assetId == null || assetId < 0)
            {
                return;
            }

            // One context serves both the read and the save, so the row found or created here is
            // the one stored.
            using (IDbContext ctx = dbContextFactory.Create())
            {
                // A missing row becomes a new LinuxSystem tied to the id, and it is saved only if
                // OsRelease gets filled below.
                var linuxData = linuxSystemRepository.FirstOrDefault(x => x.AssetId == assetId, ctx) ?? new LinuxSystem() { AssetId = assetId.Value };
                // Only fills an empty OsRelease; an existing value from a scan is never
                // overwritten.
                if (string.IsNullOrEmpty(linuxData.OsRelease))
                {
                    string osInformation = osData.OsName;
                    if (!string.IsNullOrEmpty(osData.OsVersion))
                    {
                        // The release is "name version", e.g. "Ubuntu" and "22.04" give "Ubuntu
                        // 22.04"; with no version only the name is stored.
                        osInformation = $"{osInformation} {osData.OsVersion}";
                    }
                    linuxData.OsRelease = osInformation;
                    linuxData.LastChanged = dateTimeService.GetDatabaseDateTime();
                    // Id 0 marks a row created just above and not yet stored, so the log says
                    // Adding.
                    var operation = linuxData.Id == 0 ? "Adding" : "Updating";

                    Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, inProgressAssetInfo, $"{operation} LinuxSystem with OS release {osInformation}");
                    linuxSystemRepository.AddOrUpdateAndSave(linuxData, ctx);
                }
            }
        }

        /// <summary>
        /// Mac counterpart of UpdateLinux with the same id guard and fill-only rule, applied to
        /// MacOsInfo.SystemVersion. Example: name "macOS", version "14" and build "B1" give "macOS
        /// 14 B1".
        /// </summary>
        private void UpdateMac(IRecognitionData osData, int? assetId, IHasLoggingDescription inProgressAssetInfo)
        {
            if (assetId != null && assetId >= 0)
            {
                using (IDbContext ctx = dbContextFactory.Create())
                {
                    // As for Linux, a new MacOsInfo row is saved only if SystemVersion gets filled
                    // below.
                    var macData = macOsInfoRepository.FirstOrDefault(x => x.AssetId == assetId, ctx) ?? new MacOsInfo() { AssetId = assetId.Value };
                    if (string.IsNullOrEmpty(macData.SystemVersion))
                    {
                        string osInformation = osData.OsName;
                        if (!string.IsNullOrEmpty(osData.OsVersion))
                        {
                            osInformation = $"{osInformation} {osData.OsVersion}";
                            // The build is appended only when a version is present, so a build
                            // alone never reaches SystemVersion.
                            if (!string.IsNullOrEmpty(osData.OsBuild))
                            {
                                osInformation = $"{osInformation} {osData.OsBuild}";
                            }
                        }
                        macData.SystemVersion = osInformation;
                        macData.LastChanged = dateTimeService.GetDatabaseDateTime();
                        var operation = macData.Id == 0 ? "Adding" : "Updating";

                        Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, inProgressAssetInfo, $"{operation} MacOsInfo with OS release: {osInformation}");
                        macOsInfoRepository.AddOrUpdateAndSave(macData, ctx);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the ChromeOS version and model on the asset's ChromeOs row, creating one when
        /// needed, and saves once if either changed.
        /// </summary>
        private void UpdateChromeOs(IRecognitionData osData, int? assetId, IHasLoggingDescription inProgressAssetInfo)
        {
            if (assetId != null && assetId >= 0)
            {
                // Skipped without opening a context when recognition offers nothing that either
                // replacement below could use.
                if (!string.IsNullOrEmpty(osData.OsVersion) || !string.IsNullOrEmpty(osData.Brand) || !string.IsNullOrEmpty(osData.Model))
                {
                    using (IDbContext ctx = dbContextFactory.Create())
                    {
                        // New ChromeOS rows get empty strings for DeviceId, SerialNumber and
                        // Status so those columns are never null on insert.
                        var chromeOsInfo = chromeOsRepository.FirstOrDefault(x => x.AssetId == assetId, ctx) ?? new global::PrineMex.Domain.ChromeOs.ChromeOs() { AssetId = assetId.Value, DeviceId = string.Empty, SerialNumber = string.Empty, Status = string.Empty };
                        // The non-short-circuit | makes both replacements run even when the first
                        // reports a change, so version and model are both filled in one pass.
                        if (ReplaceChromeOsOsVersion(chromeOsInfo, osData, inProgressAssetInfo) | ReplaceChromeOsMakeModel(chromeOsInfo, osData, inProgressAssetInfo))
                        {
                            chromeOsRepository.AddOrUpdateAndSave(chromeOsInfo, ctx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fill-only: an existing OsVersion is kept, and a build without a version is ignored.
        /// </summary>
        private bool ReplaceChromeOsOsVersion(global::PrineMex.Domain.ChromeOs.ChromeOs chromeOsInfo, IRecognitionData osData, IHasLoggingDescription inProgressAssetInfo)
        {
            bool changes = false;
            if (string.IsNullOrEmpty(chromeOsInfo.OsVersion) && !string.IsNullOrEmpty(osData.OsVersion))
            {
                string osInformation = osData.OsVersion;
                if (!string.IsNullOrEmpty(osData.OsBuild))
                {
                    // ChromeOS joins version and build with a dot, e.g. version "120" and build
                    // "6099" become "120.6099".
                    osInformation = $"{osInformation}.{osData.OsBuild}";
                }
                chromeOsInfo.OsVersion = osInformation;
                var operation = chromeOsInfo.Id == 0 ? "Adding" : "Updating";
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, inProgressAssetInfo, $"{operation} ChromeOsInfo with OS Version: {osInformation}");
                chromeOsInfo.LastChanged = dateTimeService.GetDatabaseDateTime();
                changes = true;
            }

            return changes;
        }

        /// <summary>
        /// Fill-only: an existing Model is kept, and the recognition Brand and Model are combined
        /// into the single Model column.
        /// </summary>
        private bool ReplaceChromeOsMakeModel(global::PrineMex.Domain.ChromeOs.ChromeOs chromeOsInfo, IRecognitionData osData, IHasLoggingDescription inProgressAssetInfo)
        {
            bool changes = false;
            if (string.IsNullOrEmpty(chromeOsInfo.Model) && (!string.IsNullOrEmpty(osData.Brand) || !string.IsNullOrEmpty(osData.Model)))
            {
                List<string> makeModel = new List<string>();
                if (!string.IsNullOrEmpty(osData.Brand))
                {
                    makeModel.Add(osData.Brand);
                }
                if (!string.IsNullOrEmpty(osData.Model))
                {
                    makeModel.Add(osData.Model);
                }
                // Brand and model are space-joined and either may be missing, e.g. "Acer" plus
                // "C740" gives "Acer C740", or just "C740".
                chromeOsInfo.Model = string.Join(" ", makeModel);
                var operation = chromeOsInfo.Id == 0 ? "Adding" : "Updating";
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, inProgressAssetInfo, $"{operation} ChromeOsInfo with Model: {chromeOsInfo.Model}");
                chromeOsInfo.LastChanged = dateTimeService.GetDatabaseDateTime();
                changes = true;
            }

            return changes;
        }

        /// <summary>
        /// Membership here decides which replacement rules ReplaceModelSerialManuSku and its feed
        /// counterpart use.
        /// </summary>
        private bool IsOverridingAssetType(AssetTypes assetType)
        {
            return overridingAssetTypes.Contains(assetType);
        }

        /// <summary>
        /// Scanned path for model, manufacturer and serial: values go onto the scanning device and,
        /// when an AssetCustom row exists, onto that row, which is then saved. In the overriding
        /// branch a missing row still lets the device change and fieldChanges record it, but
        /// nothing is saved.
        /// </summary>
        private void ReplaceModelSerialManuSku(IScanningAsset myDevice, IRecognitionData recognitionInfo, int assetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            if (string.IsNullOrEmpty(recognitionInfo.Model) && string.IsNullOrEmpty(recognitionInfo.Brand) && string.IsNullOrEmpty(recognitionInfo.Serial))
            {
                return;
            }

            AssetCustom assetCustom;
            using (IDbContext ctx = dbContextFactory.Create())
            {
                assetCustom = assetCustomRepository.GetByAssetId(assetId, ctx);

                bool assetDataChanges = false;
                // The scanning device's type decides the branch; ReplaceFieldsFromRecognition
                // calls this before the type step, so it is the type from before recognition.
                if (IsOverridingAssetType(myDevice.AssetType))
                {
                    // A missing row counts as unlocked, because the null lock reads as false.
                    if (!(assetCustom?.ModelLock).GetValueOrDefault() && !string.IsNullOrWhiteSpace(recognitionInfo.Model))
                    {
                        myDevice.Model = recognitionInfo.Model;
                        if (assetCustom != null) assetCustom.Model = recognitionInfo.Model;
                        fieldChanges[AssetField.Model] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (!(assetCustom?.ManufacturerLock).GetValueOrDefault() && !string.IsNullOrWhiteSpace(recognitionInfo.Brand))
                    {
                        myDevice.Manufacturer = recognitionInfo.Brand;
                        if (assetCustom != null) assetCustom.Manufacturer = recognitionInfo.Brand;
                        fieldChanges[AssetField.Manufacturer] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (ReplaceSerialNumber(myDevice, recognitionInfo, assetId, assetCustom))
                    {
                        fieldChanges[AssetField.SerialNumber] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }
                }
                else
                {
                    if (ReplaceModel(myDevice, recognitionInfo, assetId, assetCustom))
                    {
                        fieldChanges[AssetField.Model] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (ReplaceManufacturer(myDevice, recognitionInfo, assetId, assetCustom))
                    {
                        fieldChanges[AssetField.Manufacturer] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }

                    if (ReplaceSerialNumber(myDevice, recognitionInfo, assetId, assetCustom))
                    {
                        fieldChanges[AssetField.SerialNumber] = AssetChangeSource.Recognition;
                        assetDataChanges = true;
                    }
                }

                // The non-short-circuit & evaluates both sides; the save runs only when a row
                // exists and a field changed.
                if (assetCustom != null & assetDataChanges)
                {
                    // Deferred so that the tracker runs the save itself.
                    var linq = () => assetCustomRepository.UpdateAndSave(assetCustom, ctx);
                    assetChangeTracker.AddChangeLogForChangedAssetCustom(assetId, AssetChangeSource.Recognition, linq, fieldChanges);
                }
            }
        }

        /// <summary>
        /// The model rules live in AssetCustomFieldReplacer; this supplies the lock, the
        /// recognition, device and stored values, setters for device and row, a log label and a
        /// check for earlier recognition changes.
        /// </summary>
        private bool ReplaceModel(IScanningAsset scanningAsset, IRecognitionData recognitionInfo, int assetId, AssetCustom assetCustom)
        {
            AssetCustomFieldReplacer replacer = new AssetCustomFieldReplacer(
                scanningAsset,
                assetCustom?.ModelLock,
                recognitionInfo.Model,
                scanningAsset.Model,
                assetCustom?.Model,
                x => scanningAsset.Model = x,
                x => assetCustom.Model = x,
                "model",
                assetCustom,
                () => IsUpdatedByRecognition(assetId, AssetField.Model),
                dateTimeService
                );
            return replacer.ReplaceWhenNeeded();
        }

        /// <summary>
        /// Same wiring as ReplaceModel, with the recognition Brand as the replacement for
        /// Manufacturer.
        /// </summary>
        private bool ReplaceManufacturer(IScanningAsset scanningAsset, IRecognitionData recognitionInfo, int assetId, AssetCustom assetCustom)
        {
            AssetCustomFieldReplacer replacer = new AssetCustomFieldReplacer(
                scanningAsset,
                assetCustom?.ManufacturerLock,
                recognitionInfo.Brand,
                scanningAsset.Manufacturer,
                assetCustom?.Manufacturer,
                x => scanningAsset.Manufacturer = x,
                x => assetCustom.Manufacturer = x,
                "manufacturer",
                assetCustom,
                () => IsUpdatedByRecognition(assetId, AssetField.Manufacturer),
                dateTimeService
                );
            return replacer.ReplaceWhenNeeded();
        }

        /// <summary>
        /// Same wiring again, but the earlier-change check accepts any source in
        /// serialNumberChangeSources.
        /// </summary>
        private bool ReplaceSerialNumber(IScanningAsset scanningAsset, IRecognitionData recognitionInfo, int assetId, AssetCustom assetCustom)
        {
            AssetCustomFieldReplacer replacer = new AssetCustomFieldReplacer(
                scanningAsset,
                assetCustom?.SerialnumberLock,
                recognitionInfo.Serial,
                scanningAsset.SerialNumber,
                assetCustom?.Serialnumber,
                x => scanningAsset.SerialNumber = x,
                x => assetCustom.Serialnumber = x,
                "serialnumber",
                assetCustom,
                () => IsUpdatedBySources(assetId, AssetField.SerialNumber, serialNumberChangeSources),
                dateTimeService
                );
            return replacer.ReplaceWhenNeeded();
        }

        /// <summary>
        /// Scanned-device overload: changes only the device's AssetType in memory and records it in
        /// fieldChanges, without saving.
        /// </summary>
        private void ReplaceAssetTypeWithRecognition(IScanningAsset myDevice, IRecognitionData recognitionInfo, int assetId, Dictionary<AssetField, AssetChangeSource> fieldChanges)
        {
            if (!IsAllowedRecognitionType(RecognizedType(recognitionInfo)))
            {
                return;
            }

            // With the medical protocols toggle on, a MedicalProtocols device keeps its type.
            if (FeatureTogglesProvider.IsMedicalProtocolsEnabled && myDevice.AssetType == AssetTypes.MedicalProtocols)
            {
                return;
            }
            AssetTypes type = myDevice.AssetType;
            if (IsReplaceableAssetType(myDevice.AssetType) || IsUpdatedByRecognition(assetId, AssetField.AssetType))
            {
                // It's a generic type or a type that was set by recognition before. We need to replace the type with the one from recognition data.
                myDevice.AssetType = RecognizedType(recognitionInfo);
            }

            // Reapplying a type the device already has records nothing.
            if (type != myDevice.AssetType)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, myDevice, $"Recognition switched type from '{type}' to '{myDevice.AssetType}' for asset being scanned '{myDevice.AssetUnique}'");
                fieldChanges[AssetField.AssetType] = AssetChangeSource.Recognition;
            }
        }

        /// <summary>
        /// The OS code comes from the recognition OS name and is written only when
        /// ShouldReplaceField allows it.
        /// </summary>
        private bool ReplaceOsCode(IRecognitionData osData, Asset asset)
        {
            string replacement = osData.OsName;
            // Only Windows assets get the version appended to the OS code, e.g. "Windows" and "10"
            // become "Windows 10"; other types use the name alone.
            if (asset.Assettype == AssetTypes.Windows && !string.IsNullOrEmpty(osData.OsVersion))
            {
                replacement = $"{replacement} {osData.OsVersion}";
            }

            if (ShouldReplaceField(asset.Id, AssetField.OsCode, asset.OScode, replacement))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed OScode field from '{asset.OScode}' to '{replacement}' for asset in DB '{asset.AssetUnique}'");
                asset.OScode = replacement;
                asset.LastChanged = dateTimeService.GetDatabaseDateTime();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The recognition OsVersion is the default; a Windows asset with an OsId takes the version
        /// from the catalog entry's FullName instead when one can be extracted.
        /// </summary>
        private bool ReplaceVersion(IRecognitionData osData, Asset asset)
        {
            string replacement = osData.OsVersion;
            if (asset.Assettype == AssetTypes.Windows)
            {
                var osId = osData.OsId;
                if (osId != null)
                {
                    // This context serves only the catalog lookup.
                    using (IDbContext ctx = dbContextFactory.Create())
                    {
                        var os = catalogOsRepository.FindById(osId.Value, ctx);
                        // A missing catalog entry or an empty FullName keeps the recognition
                        // version.
                        if (!string.IsNullOrEmpty(os?.FullName))
                        {
                            // If the OS name is something like "Windows 10 Pro (21H2)" then the 21H2 part needs to be 
                            // extracted.

                            var parts = os.FullName.Split(" ", System.StringSplitOptions.RemoveEmptyEntries);
                            // The last space-separated token is the version candidate, e.g.
                            // "Windows 10 Pro (21H2)" gives "(21H2)", which is stripped to "21H2";
                            // "Windows 11" gives "11".
                            var versionComponent = parts[parts.Length - 1].Trim();
                            if (versionComponent.StartsWith('(') && versionComponent.EndsWith(')'))
                            {
                                var version = versionComponent;
                                // Drops the first and last character, the two parentheses;
                                // "(21H2)" has length 6, so Substring(1, 4) is "21H2". A bare "()"
                                // yields an empty string, which ShouldReplaceField then ignores.
                                replacement = version.Substring(1, version.Length - 1 - 1);
                            }
                            else if (parts.Length > 1)
                            {
                                replacement = versionComponent;
                            }
                        }
                    }
                }
            }

            if (ShouldReplaceField(asset.Id, AssetField.Version, asset.Version, replacement))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed version field from '{asset.Version}' to '{replacement}' for asset in DB '{asset.AssetUnique}'");
                asset.Version = replacement;
                asset.LastChanged = dateTimeService.GetDatabaseDateTime();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The cleaned recognition build replaces the stored build number under the
        /// ShouldReplaceField rules.
        /// </summary>
        private bool ReplaceBuildNumber(IRecognitionData recognitionInfo, Asset asset)
        {
            // Both the comparison and the stored value use the result of Utils.CleanBuildNumber,
            // not the raw recognition build.
            string replacement = Utils.CleanBuildNumber(recognitionInfo.OsBuild);
            if (ShouldReplaceField(asset.Id, AssetField.BuildNumber, asset.BuildNumber, replacement))
            {
                // The log keeps the raw recognition build when cleaning changed it, so the
                // original response can be traced.
                string extraInfo = replacement == recognitionInfo.OsBuild ? "" : $"(Original recognition response was: {recognitionInfo.OsBuild}) ";
                Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, $"Recognition changed build number field from '{asset.BuildNumber}' to '{replacement}' {extraInfo}for asset in DB '{asset.AssetUnique}'");
                asset.BuildNumber = replacement;
                asset.LastChanged = dateTimeService.GetDatabaseDateTime();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shared gate for OS code, version and build number. Example: current null and replacement
        /// "10" gives true; current "10" and replacement "10" gives false; current "8" entered by a
        /// user and replacement "10" gives false.
        /// </summary>
        private bool ShouldReplaceField(int assetId, AssetField field, string currentValue, string replacement)
        {
            // An empty replacement never clears a stored value.
            if (string.IsNullOrEmpty(replacement))
            {
                return false;
            }
            // A null current value counts as empty, so an empty replacement (already rejected
            // above) or an equal value never logs a change.
            if ((currentValue ?? string.Empty) == replacement)
            {
                return false;
            }

            // A non-empty value is only overwritten when recognition set it before, so values
            // entered by users or other sources stay as they are.
            return string.IsNullOrEmpty(currentValue) || IsUpdatedByRecognition(assetId, field);
        }

        /// <summary>
        /// Shorthand for a source check with Recognition as the only source.
        /// </summary>
        private bool IsUpdatedByRecognition(int assetId, AssetField field)
        {
            return IsUpdatedBySources(assetId, field, new[] { AssetChangeSource.Recognition });
        }

        /// <summary>
        /// True when the tracker reports the field changed by any listed source; Any stops at the
        /// first match, and an empty array gives false.
        /// </summary>
        private bool IsUpdatedBySources(int assetId, AssetField field, AssetChangeSource[] sources)
        {
            return sources.Any(source => assetChangeTracker.IsAssetFieldUpdatedBySource(assetId, field, source));
        }

        private bool IsReplaceableAssetType(AssetTypes assetType)
        {
            return replaceableAssetTypes.Contains(assetType);
        }

        /// <summary>
        /// Allowed means not excluded, so an empty exclusion set allows every type.
        /// </summary>
        private bool IsAllowedRecognitionType(AssetTypes assetType)
        {
            return !excludedRecognitionTypes.Contains(assetType);
        }

        private static string GetMacAddress(IScanningAsset scanningAsset)
        {
            var mac = scanningAsset.Mac;
            if (string.IsNullOrEmpty(mac))
            {
                // Falls back to the first entry of the MAC address list when the primary Mac is
                // empty.
                mac = scanningAsset.MacAddresses.GetFirst();
            }

            return mac;
        }
    }
}
