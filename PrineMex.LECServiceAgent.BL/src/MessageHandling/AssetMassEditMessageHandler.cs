/*
 * Applies one set of field values to many assets named in a mass-edit message. HandleUpdate checks
 * the message and keeps only field names that match a public property of Asset or AssetCustom.
 * SetFields then loads the assets in slices, either by on-prem id or by cloud id. For each asset
 * it runs every kept field through SetField, recomputes AssetUnique, saves the asset and records
 * one acknowledgement. Add and Delete messages never change data; each only returns a single
 * acknowledgement flagged false.
 */
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using System.Reflection;
using PrineMex.Utilities.ELinq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class AssetMassEditMessageHandler : MessageHandler<AssetMassEditDto, AssetMassEditDto>
    {
        private readonly IAssetRepository assetRepository;
        /// <summary>
        /// Consulted once per field name in SetField, which expects at most one strategy to claim a
        /// name.
        /// </summary>
        private readonly IEnumerable<IAssetFieldStrategy> assetFieldStrategies;

        public AssetMassEditMessageHandler(IAssetRepository assetRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging, IEnumerable<IAssetFieldStrategy> assetFieldStrategies)
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.assetFieldStrategies = assetFieldStrategies ?? throw new ArgumentNullException(nameof(assetFieldStrategies));
        }

        // Case-insensitive lookup maps of the settable properties on Asset and AssetCustom.
        private static readonly Dictionary<string, PropertyInfo> AssetFields = typeof(Asset).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Keys are matched case-insensitively, so "serialnumber" finds a SerialNumber property. A
        /// name present on both types is only ever set on Asset, because SetField checks
        /// AssetFields first.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> AssetCustomFields = typeof(AssetCustom).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

        protected override IEnumerable<LecMessageResult> HandleAdd(AssetMassEditDto param, IDbConnection dbConnection)
        {
            var results = new List<LecMessageResult>();
            // Nothing is added; the reply is one acknowledgement with empty ids and the success
            // flag false.
            AddAcknowledgement(OnPremToLecMessageAction.Add, string.Empty, string.Empty, results, TypeName, false);

            return results;
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(AssetMassEditDto param, IDbConnection dbConnection)
        {
            if (param == null)
            {
                throw new MissingDataException("Asset Mass Edit Details is null");
            }

            // An empty or null list is rejected before any database work, just like a null
            // message.
            if (param.AssetList.IsNullOrEmpty())
            {
                throw new MissingDataException("Asset list is null");
            }

            if (param.SetFields.IsNullOrEmpty())
            {
                throw new MissingDataException("Set Fields is null");
            }

            var results = new List<LecMessageResult>();

            var setFieldValues = new Dictionary<string,object>();
            if (param.SetFields != null)
            {
                foreach (var setField in param.SetFields)
                {
                    // Unknown names are logged and dropped rather than failing the whole message.
                    // With two keys where only one matches a property, one value is applied and
                    // the other only appears in the log.
                    if (AssetFields.ContainsKey(setField.Key) || AssetCustomFields.ContainsKey(setField.Key))
                    {
                        setFieldValues.Add(setField.Key,setField.Value);
                    }
                    else
                    {
                        Logging.LogSection(LogSection.LecSoapEdge, LogLevel.Info, $"Unable to set field, not found on the Asset main object and AssetCustom: {setField.Key}");
                    }
                }
            }

            // Reached only when every supplied key was unknown.
            if (setFieldValues.IsNullOrEmpty())
            {
                throw new MissingDataException("Nothing to set");
            }

            SetFields(param, dbConnection, setFieldValues, results);

            return results;
        }

        private void SetFields(AssetMassEditDto param, IDbConnection dbConnection, Dictionary<string, object> setFieldValues, List<LecMessageResult> results)
        {
            // Each slice of up to 200 entries gets its own context, which is disposed at the end
            // of that iteration. For example, 450 entries would give slices of 200, 200 and 50.
            foreach (var batch in param.AssetList.Slice(200))
            {
                using var dbContext = DbContextFactory.Create(dbConnection, memberName: "AssetMassEditMessageHandler.SetFields");
                var assets = new List<Asset>();

                var onPremIds = new List<AssetInfo>();
                var cloudIds = new List<AssetInfo>();
                // Entries that carry an AssetId are fetched by that id; all others are fetched by
                // CloudId.
                foreach (var asset in batch)
                {
                    if (asset.AssetId.HasValue)
                    {
                        onPremIds.Add(asset);
                    }
                    else
                    {
                        cloudIds.Add(asset);
                    }
                }
                
                assets.AddRange(assetRepository.GetAssetByIds(onPremIds.Select(w => w.AssetId.Value).ToList(), dbContext, true));
                assets.AddRange(assetRepository.GetAssetByCloudIds(cloudIds.Select(w => w.CloudId).ToList(), dbContext, true));

                foreach (var asset in assets)
                {
                    // The cloud id for the acknowledgement comes from the batch entry whose
                    // AssetId equals the loaded asset's Id.
                    var cloudId = batch.FirstOrDefault(w => w.AssetId == asset.Id).CloudId;
                    try
                    {
                        foreach (var setField in setFieldValues)
                        {
                            SetField(asset, setField.Key, setField.Value, dbContext);
                        }

                        // Recomputed only after all fields are assigned, so the value reflects the
                        // edited asset.
                        asset.AssetUnique = asset.CreateAssetUnique();
                        // Saved per asset, so an asset saved earlier in the batch stays saved even
                        // if a later asset fails.
                        assetRepository.UpdateAndSave(asset, dbContext);
                        AddAcknowledgement(OnPremToLecMessageAction.Update, cloudId, asset.Id.ToString(), results, TypeName, true);
                    }
                    catch (Exception ex)
                    {
                        // Any failure while setting or saving this asset is acknowledged with the
                        // exception, and the loop moves on to the next asset.
                        AddAcknowledgement(OnPremToLecMessageAction.Update, cloudId, asset.Id.ToString(), results, TypeName, false, ex);
                    }
                }
            }
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(AssetMassEditDto param, IDbConnection dbConnection)
        {
            var results = new List<LecMessageResult>();
            // Delete is not performed; the message's own ids are echoed back with the success flag
            // false.
            AddAcknowledgement(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), results, TypeName, false);

            return results;
        }

        private void SetField(Asset asset, string fieldName, object value, IDbContext dbContext)
        {
            // If no strategy applies, the raw value is used. If two apply, SingleOrDefault throws,
            // and SetFields turns that into a failed acknowledgement for the asset.
            var strategy = assetFieldStrategies.SingleOrDefault(s => s.ShouldApply(fieldName));
            // Declared dynamic so that whatever the strategy returns is passed straight to
            // PropertyInfo.SetValue.
            dynamic val = strategy != null ? strategy.GetValue(value, dbContext) : value;

            if (AssetFields.TryGetValue(fieldName, out var assetField))
            {
                assetField.SetValue(asset, val);
                return;
            }

            if (AssetCustomFields.TryGetValue(fieldName, out var assetCustomField))
            {
                // Custom fields are written to the first AssetCustom entry only.
                assetCustomField.SetValue(asset.AssetCustom[0], val);
            }
        }
    }
}
