/*
 * Flags on-prem data in change tracking so it is sent again: one record, every row of one root
 * entity type, or every root entity listed in six bundled schema files. Each path ends in a call
 * to the change-tracking repository, passing the trigger definitions whose RootEntity equals the
 * target type. The entity-wide paths also pass the one filter strategy, if any, that accepts the
 * entity name. Schema-driven runs turn each root entity's cloud name into a RootEntity value
 * before calling the repository.
 */
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.User;
using PrineMex.Syncer.Entities.FilterStrategy;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.Schema;
using PrineMex.Syncer.Triggers;


namespace PrineMex.Syncer.Resync;

class ResyncService  : IResyncService 
{
    private readonly IChangeTrackingRepository _changeTrackingRepository;
    /// <summary>
    /// Matched per entity through ShouldApply; SingleOrDefault throws InvalidOperationException
    /// when two strategies accept the same name and yields null when none does.
    /// </summary>
    private readonly IEnumerable<IFilterStrategy> _filterStrategies;

    public ResyncService(IChangeTrackingRepository changeTrackingRepository, IEnumerable<IFilterStrategy> filterStrategies)
    {
        _changeTrackingRepository = changeTrackingRepository ?? throw new ArgumentNullException(nameof(changeTrackingRepository));
        _filterStrategies = filterStrategies ?? throw new ArgumentNullException(nameof(filterStrategies));
    }

    /// <summary>
    /// A single-record resync always asks for an immediate send; DoResync rejects a null or empty
    /// connection string or entity id before the repository is called.
    /// </summary>
    public async Task Resync(string connectionString, RootEntity entityType, string entityId, string cloudId, string operationId)
    {
        await DoResync(connectionString, entityType, entityId, cloudId, operationId, true);
    }
    
    /// <summary>
    /// Marks every row of one root entity to be sent now, as ResyncAll does for each root of the schemas.
    /// </summary>
    public async Task ResyncEntityType(string connectionString, RootEntity entityType)
    {
        // The enum member's name is the entity name offered to the strategies, so it must match
        // how they spell it.
        var filterStrategy = _filterStrategies.SingleOrDefault(strategy =>
            strategy.ShouldApply(new FilterConfiguration { EntityName = entityType.ToString() }));

        await _changeTrackingRepository.UpsertChangeTrackingEntity(connectionString, entityType,
            TriggerInfo.CreationInfoList.Where(x => x.RootEntity == entityType), filterStrategy, true, true);
    }

    /// <summary>
    /// sendNow is nullable and only true sets syncNow, so both the default null and false queue the
    /// record without an immediate send.
    /// </summary>
    private async Task DoResync(string connectionString, RootEntity entityType, string entityId, string cloudId, string operationId, bool? sendNow = null)
    {
        bool syncNow = sendNow == true;

         ValidateParameters(connectionString, entityId);

         await _changeTrackingRepository.UpsertChangeTrackingRecord(connectionString, entityType, entityId, cloudId, operationId, TriggerInfo.CreationInfoList.Where(x => x.RootEntity == entityType), syncNow);
    }

    /// <summary>
    /// Only these two values are checked; cloudId and operationId are passed on as given.
    /// </summary>
    private void ValidateParameters(string connectionString, string entityId)
     {
         if (string.IsNullOrEmpty(connectionString))
             throw new ArgumentNullException(nameof(connectionString));

         if (string.IsNullOrEmpty(entityId))
             throw new ArgumentNullException(nameof(entityId));
     }

    /// <summary>
    /// Schema files are handled one after another in this fixed order, each awaited before the
    /// next, so an exception in one file stops all later ones; syncNow and shouldUpdate reach every
    /// repository call unchanged.
    /// </summary>
    public async Task ResyncAll(string connectionString,bool syncNow, bool shouldUpdate)
    {
        await processEntitiesFromProvider(AsServerFileLoader.LoadFile(),  connectionString, syncNow, shouldUpdate);
        await processEntitiesFromProvider(AssetFileLoader.LoadFile(),  connectionString, syncNow, shouldUpdate);
        await processEntitiesFromProvider(ScanningFileLoader.LoadFile(),  connectionString, syncNow, shouldUpdate);
        await processEntitiesFromProvider(AssetCommonFileLoader.LoadFile(),  connectionString, syncNow, shouldUpdate);
        await processEntitiesFromProvider(UserFileLoader.LoadFile(), connectionString, syncNow, shouldUpdate );
        await processEntitiesFromProvider(ConfigurationFileLoader.LoadFile(), connectionString, syncNow, shouldUpdate);
    }

    private async Task processEntitiesFromProvider(string rawConfig, string connectionString, bool syncNow, bool shouldUpdate)
    {
        var provider = new JsonSchemaProvider(rawConfig);

        var rootEntityNames = provider.GetRootEntityNames();

        foreach (var rootEntityName in rootEntityNames)
        {
            var rootEntity = provider.Get(rootEntityName);
            // The schema's cloudEntity value must equal a RootEntity member name exactly, since
            // this Enum.Parse overload is case-sensitive; otherwise an ArgumentException ends the
            // whole ResyncAll run.
            var entityType = (RootEntity)Enum.Parse(typeof(RootEntity), rootEntity.Id);
            var filterStrategy = _filterStrategies.SingleOrDefault(strategy =>
                strategy.ShouldApply(new FilterConfiguration { EntityName = rootEntityName }));

            await _changeTrackingRepository.UpsertChangeTrackingEntity(connectionString, entityType,
                TriggerInfo.CreationInfoList.Where(x => x.RootEntity == entityType), filterStrategy, syncNow, shouldUpdate);
        }
     }    
}
