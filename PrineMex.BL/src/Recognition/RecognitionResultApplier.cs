/*
 * Copies stored recognition results onto asset records for a batch of asset ids and MAC addresses.
 * MACs are first resolved to asset ids and merged with the batch's own ids. Then the assets, their
 * asset recognitions and the device recognitions for the resolved MACs are all loaded in one
 * context. Each asset takes its asset recognition if there is one, or else the device recognition
 * of its MAC, and it is saved only when at least one field was applied. A failure on one asset
 * clears change tracking and is logged, the loop goes on, and a trace log reports the success
 * count.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Extensions;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;

namespace PrineMex.BL.Recognition
{
    [CLSCompliant(false)]
    public class RecognitionResultApplier : IRecognitionResultApplier
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAssetRepository assetRepository;
        private readonly IAssetManager assetManager;
        private readonly IAssetRecognitionRepository assetRecognitionRepository;
        private readonly IDeviceRecognitionRepository deviceRecognitionRepository;
        private readonly ISafePassiveFingerprintResolver safePassiveFingerprintResolver;
        private readonly IScannedAssetRecognitionManager scannedAssetRecognitionManager;

        public RecognitionResultApplier(
            IDbContextFactory dbContextFactory,
            IAssetRepository assetRepository,
            IAssetManager assetManager,
            IAssetRecognitionRepository assetRecognitionRepository,
            IDeviceRecognitionRepository deviceRecognitionRepository,
            ISafePassiveFingerprintResolver safePassiveFingerprintResolver,
            IScannedAssetRecognitionManager scannedAssetRecognitionManager)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            this.assetRecognitionRepository = assetRecognitionRepository ?? throw new ArgumentNullException(nameof(assetRecognitionRepository));
            this.deviceRecognitionRepository = deviceRecognitionRepository ?? throw new ArgumentNullException(nameof(deviceRecognitionRepository));
            this.safePassiveFingerprintResolver = safePassiveFingerprintResolver ?? throw new ArgumentNullException(nameof(safePassiveFingerprintResolver));
            this.scannedAssetRecognitionManager = scannedAssetRecognitionManager ?? throw new ArgumentNullException(nameof(scannedAssetRecognitionManager));
        }

        public void Apply(RecognizedBatch batch)
        {
            // A null or empty batch returns before any context is created.
            if (batch is null || batch.IsEmpty)
            {
                return;
            }

            using var contextManager = new ContextManager(dbContextFactory);
            var context = contextManager.Context;

            // The map is keyed by asset id with the MAC as its value, so its Keys add asset ids
            // and its Values are the MACs used for device lookups.
            var assetIdByMac = ResolveAssetIdsForMacs(batch.MacAddresses, context);

            // The set removes duplicates, so batch ids {1, 2} plus a MAC resolving to 2 give {1,
            // 2}.
            var allAssetIds = new HashSet<int>(batch.AssetIds);
            allAssetIds.UnionWith(assetIdByMac.Keys);

            if (allAssetIds.Count == 0)
            {
                return;
            }

            var assets = assetRepository.GetAssetByIds(allAssetIds.ToList(), context, false);
            // A null result becomes an empty dictionary, so the per-asset lookups do not fail.
            var assetRecognitions = assetRecognitionRepository.GetByAssetIds(allAssetIds.ToList(), context) ??
                                    new Dictionary<int, AssetRecognition>();
            var deviceRecognitionsByMac = ResolveDeviceRecognitionsByMac(assetIdByMac.Values, context);

            var successCount = 0;
            foreach (var asset in assets)
            {
                try
                {
                    if (ApplyRecognitionToAssetAndSave(asset, assetRecognitions, deviceRecognitionsByMac, assetIdByMac, context))
                    {
                        successCount++;
                    }
                }
                catch (Exception e)
                {
                    // Clearing change tracking drops the failed asset's pending changes, so the
                    // next asset in the shared context starts without them.
                    context.ClearChangeTracking();
                    Logger.LogSection(LogSection.Recognition, LogLevel.Error, e, $"Failed to apply recognition to Asset {asset.Id}", LoggingType.Background);
                }
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Trace,
                $"Successfully applied recognition to {successCount} of {assets.Count} assets", LoggingType.Background);
        }

        private Dictionary<int, string> ResolveAssetIdsForMacs(IReadOnlyCollection<string> macAddresses, IDbContext context)
        {
            var result = new Dictionary<int, string>();
            if (macAddresses is null || macAddresses.Count == 0)
            {
                return result;
            }

            foreach (var kvp in safePassiveFingerprintResolver.ResolveUniqueAssetIds(macAddresses, context))
            {
                // Keyed by asset id, so when two MACs resolve to the same asset only the first one
                // enumerated is kept as its device source.
                result.TryAdd(kvp.Value, kvp.Key);
            }

            return result;
        }

        private Dictionary<string, DeviceRecognition> ResolveDeviceRecognitionsByMac(
            ICollection<string> macAddresses,
            IDbContext context)
        {
            // The comparer ignores case, so a recognition stored under "aa:bb…" matches a lookup
            // for "AA:BB…".
            var macs = new Dictionary<string, DeviceRecognition>(StringComparer.OrdinalIgnoreCase);
            if (macAddresses.Count == 0)
            {
                return macs;
            }

            var deviceRecognitions = deviceRecognitionRepository.FindByMacAddresses(macAddresses.ToList(), context);
            if (deviceRecognitions is null)
            {
                return macs;
            }

            foreach (var dr in deviceRecognitions)
            {
                // TryAdd keeps the first recognition returned for each MAC, comparing without
                // regard to case.
                macs.TryAdd(dr.MacAddress, dr);
            }

            return macs;
        }

        private bool ApplyRecognitionToAssetAndSave(
            Asset asset,
            IReadOnlyDictionary<int, AssetRecognition> assetRecognitions,
            IReadOnlyDictionary<string, DeviceRecognition> deviceRecognitions,
            IReadOnlyDictionary<int, string> assetIdByMac,
            IDbContext context)
        {
            // The asset's own recognition comes first, and the device recognition is only a
            // fallback when none exists.
            IRecognitionData? recognition = assetRecognitions.GetValueOrDefault(asset.Id);

            if (recognition is null && assetIdByMac.TryGetValue(asset.Id, out var providerMac) &&
                deviceRecognitions.TryGetValue(providerMac, out var device))
            {
                recognition = device;
            }

            if (recognition is null)
            {
                return false;
            }

            var appliedFields = scannedAssetRecognitionManager.ApplyRecognitionToAsset(asset, recognition, null);
            // When no field was applied, the asset is not saved and does not add to the success
            // count.
            if (appliedFields is null || appliedFields.Count == 0)
            {
                return false;
            }

            assetManager.UpdateAndSave(asset, context);
            return true;
        }
    }
}
