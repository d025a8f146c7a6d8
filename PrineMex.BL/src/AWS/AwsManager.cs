/*
 * Scans AWS EC2 through a service agent and stores the result: VPC containers, their instances,
 * AMIs and hosts are matched to stored records and linked to assets, then container records and
 * indirect-scan entries are written. ScanAndSaveAwsEc2 is the entry point, and SaveAwsEc2 runs in
 * a fixed order. First it flags items that are exclusive to DalteLor. Then it links each container
 * and its instances to assets, committing per container. Next it deletes stale assets found by VPC
 * or instance id, and finally it saves each container record, rolling back one container on
 * failure. Rescan finds the container of one asset, picks a credential valid for its region,
 * rescans that VPC, and then deletes hosts and AMIs left without instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.AWS;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.AWS {
[CLSCompliant(false)]
public partial class AwsManager : IAwsManager {
   /// <summary>
   /// Collaborators are assigned once in the constructor below and read by every scan path; no
   /// method here replaces them.
   /// </summary>
   private IAwsServiceAgent awsServiceAgent;
   private IContainerRepository containerRepository;
   private IAssetRepository assetRepository;
   private IHostRepository hostRepository;
   private IAmiRepository amiRepository;
   private IScanConfig scanConfig;
   private IAwsScanningRegionRepository awsScanningRegionRepository;
   private IAwsRegionRepository awsRegionRepository;
   /// <summary>
   /// Rescan and RevertPendingChanges open ContextManager instances through this factory; Interrupt
   /// uses the factory passed to it instead.
   /// </summary>
   private IDbContextFactory dbContextFactory;
   private IDateTimeService dateTimeService;
   private IAssetMacAddressRepository assetMacAddressRepository;
   private IIndirectScanRepository indirectScanRepository;
   private IAssetCustomRepository assetCustomRepository;
   private IEchoGroupManager echoGroupManager;
   public AwsManager(IAwsServiceAgent awsServiceAgent,
      IContainerRepository containerRepository,
      IAssetRepository assetRepository,
      IHostRepository hostRepository,
      IAmiRepository amiRepository,
      IScanConfig scanConfig,
      IAwsScanningRegionRepository awsScanningRegionRepository,
      IAwsRegionRepository awsRegionRepository,
      IDbContextFactory dbContextFactory,
      IDateTimeService dateTimeService,
      IAssetMacAddressRepository assetMacAddressRepository,
      IIndirectScanRepository indirectScanRepository,
      IAssetCustomRepository assetCustomRepository,
      IEchoGroupManager echoGroupManager)
   {
      this.awsServiceAgent = awsServiceAgent;
      this.containerRepository = containerRepository;
      this.assetRepository = assetRepository;
      this.hostRepository = hostRepository;
      this.amiRepository = amiRepository;
      this.scanConfig = scanConfig;
      this.awsScanningRegionRepository = awsScanningRegionRepository;
      this.awsRegionRepository = awsRegionRepository;
      this.dbContextFactory = dbContextFactory;
      this.dateTimeService = dateTimeService;
      this.assetMacAddressRepository = assetMacAddressRepository;
      this.indirectScanRepository = indirectScanRepository;
      this.assetCustomRepository = assetCustomRepository;
      this.echoGroupManager = echoGroupManager;
   }

   /// <summary>
   /// The database time is read once and handed to both the scan and the save, so every record of
   /// one run carries the same timestamp. Returns null when the scan finds no containers, and then
   /// nothing is saved or deleted; otherwise it returns the scan data, whose containers and
   /// instances have been changed in place with asset links and ids. vpcIds is passed to the agent
   /// as is; SaveAwsEc2 substitutes the scanned VPC ids when it is null or empty.
   /// </summary>
   public Ec2ScannedData ScanAndSaveAwsEc2(string accessKey, string secretKey, string regionCode, IDbContext dbContext, List<string>? vpcIds = default) {
      Log($"AWS EC2 scan (access key: {accessKey}) STARTED.");
      var currentTime = dateTimeService.GetDatabaseDateTime();
      var result = awsServiceAgent.Scan(accessKey, secretKey, regionCode, currentTime, vpcIds);

      // An empty or null container list ends the run here, so stored assets of this region are
      // neither updated nor removed.
      if (result.Containers.IsNullOrEmpty()) {
         return null;
      }
      SaveAwsEc2(vpcIds, result, currentTime, dbContext);
      return result;
   }

   private void SaveAwsEc2(List<string> vpcIds, Ec2ScannedData result, DateTime currentDateAndTimeInUtcWithoutMilliseconds, IDbContext dbContext) {
      Log("Saving region.");
      var containers = result.Containers;
      var amis = result.Amis;
      var hosts = result.Hosts;
      // Flagging agent-owned containers and instances must happen before any asset linking,
      // because the linking steps branch on IsDalteLorExclusive and on the asset id this step may
      // fill in.
      MarkExclusiveContainers(containers, dbContext);

      // These lists are loaded once and grown inside the loop, so a container processed later in
      // the same run finds the AMIs, hosts and assets added for earlier ones instead of creating
      // them again.
      var dbAmis = amiRepository.GetAll(dbContext);
      var dbHosts = hostRepository.GetAll(dbContext);
      var dbScannedInstances = containerRepository.GetAllContainerInstances(dbContext);
      // AddNewInstanceAsset appends newly built instance assets to this list as the loop runs.
      var dbScannedAssets = dbScannedInstances.Select(x => x.Asset).ToList();
      var dbContainers = containerRepository.GetAll(dbContext);
      var dbContainerAssets = containerRepository.GetAllContainerAssets(dbContext);
      // This flag decides, further down, whether existing assets may have their custom state
      // replaced during this save.
      var isActiveIndirect = scanConfig.MakeActiveIndirect(ScannedBy.AWS_VIA_LS2, false);

      Log("Saving region -> SaveContainersAndLinkAssets");
      SaveContainersAndLinkAssets(dbContext, currentDateAndTimeInUtcWithoutMilliseconds, containers, amis, hosts, dbAmis, dbHosts, dbScannedInstances, dbScannedAssets, dbContainers, dbContainerAssets, isActiveIndirect);

      // When no VPC filter was given, the filter becomes the VPC ids of all scanned containers,
      // duplicates and empty ids included.
      if (vpcIds.IsNullOrEmpty()) {
         vpcIds = new List<string>();
         vpcIds.AddRange(containers.Select(x => x.VpcId).ToList());
      }

      Log("Saving region -> Split into scanned and internal containers");
      // Stored containers are fetched by the scanned containers' VPC ids, while stored instances
      // use vpcIds; after the substitution above both come from the same VPCs unless the caller
      // passed a filter that differs from the scan result.
      List<Container> scannedContainers =
         containerRepository.GetContainersByVpcId(containers.Select(x => x.VpcId).ToList(), dbContext);
      List<Instance> scannedContainerInstances =
         containerRepository.GetInstancesByVpcId(vpcIds, dbContext);

      RemoveNonExistentContainerAssets(scannedContainers, dbContext);
      // Runs after the linking loop, so assets the loop just created or relinked are already
      // committed and carry unique keys from this scan, which ResolveContainerAssets uses to spare
      // them.
      ResolveContainerAssets(containers, scannedContainers, scannedContainerInstances, dbContext);

      Log($"Saving region -> Saving {containers.Count} AWS containers -> CreateAwsScannedContainers");

      // The returned count only feeds the log line below; failures do not stop or change the rest
      // of the save.
      var failures = SaveContainerRecords(containers, dbContext, currentDateAndTimeInUtcWithoutMilliseconds);

      var failureCommonMessagePart = failures != 0 ? $"Failure while processing amount of containers: {failures}" : "All containers were successfully scanned.";
      Log(failureCommonMessagePart);
   }

   /// <summary>
   /// For each container, its instances are linked first and the container asset second, and the
   /// context is committed before the next container starts. As a result, MarkScannedByAws flags
   /// and new assets of one container are saved even if a later container throws.
   /// </summary>
   private void SaveContainersAndLinkAssets(IDbContext dbContext, DateTime currentDateAndTimeInUtcWithoutMilliseconds, List<Container> containers,
      List<Ami> amis, List<Host> hosts, IList<Ami> dbAmis, IList<Host> dbHosts, List<Instance> dbScannedInstances,
      List<Asset> dbScannedAssets, IList<Container> dbContainers, List<Asset> dbContainerAssets, bool isActiveIndirect) {
      foreach (var container in containers) {
         SaveContainerInstances(dbContext, currentDateAndTimeInUtcWithoutMilliseconds, amis, hosts, dbAmis, dbHosts, dbScannedInstances, dbScannedAssets, isActiveIndirect, container);

         // The stored container is matched by VPC id only, so its asset, if any, becomes the
         // candidate that LinkContainerToAsset updates.
         var dbContainerAsset = dbContainers.FirstOrDefault(x => x.VpcId == container.VpcId)?.Asset;
         LinkContainerToAsset(dbContainerAssets, isActiveIndirect, container, dbContainerAsset, dbContext, currentDateAndTimeInUtcWithoutMilliseconds);
         dbContext.SaveChanges();

         // Every MAC of every interface of the container's instances is marked as last seen by the
         // AWS scan type, whether or not an instance was linked to an asset.
         var macAddresses = container?.Instances.SelectMany(x => x.NetworkInterfaces.Select(y => y.MacAddress)).ToList();
         assetMacAddressRepository.MarkLastSeenByScanType(macAddresses, ScannedBy.AWS_VIA_LS2, true, dbContext);
      }
   }

   /// <summary>
   /// Each scanned instance is matched to a stored instance by InstanceId. Its asset is then
   /// reloaded by unique key rather than taken from the navigation property, so the code works on
   /// the asset as currently stored. After that the instance is linked to an asset, an AMI and a
   /// host.
   /// </summary>
   private void SaveContainerInstances(IDbContext dbContext, DateTime currentDateAndTimeInUtcWithoutMilliseconds, List<Ami> amis, List<Host> hosts,
      IList<Ami> dbAmis, IList<Host> dbHosts, List<Instance> dbScannedInstances, List<Asset> dbScannedAssets, bool isActiveIndirect, Container container) {
      foreach (var instance in container.Instances) {
         var dbInstance = dbScannedInstances.FirstOrDefault(x => x.InstanceId == instance.InstanceId);
         // dbAsset stays null when there is no stored instance, when it has no asset, or when no
         // asset with that unique key exists any more.
         var dbAsset = dbInstance?.Asset is not null ? assetRepository.GetAssetByAssetUnique(dbInstance.Asset.AssetUnique, dbContext, false) : null;
         if (dbAsset is null) {
            // The MAC lookup runs only without a stored asset; a hit sets instance.AssetId, which
            // routes LinkInstanceToAsset to its existing-asset branch and also replaces an id set
            // earlier by MarkExclusiveContainers.
            AssignAssetIdByMacAddresses(dbContext, instance);
         }

         LinkInstanceToAsset(dbContext, currentDateAndTimeInUtcWithoutMilliseconds, dbScannedAssets, isActiveIndirect, instance, dbAsset);
         AssociateExistingAmiWithInstanceOrAddNewAmi(amis, dbAmis, instance);
         AssociateExistingHostWithInstanceOrAddNewHost(hosts, dbHosts, instance);
      }
   }

   /// <summary>
   /// The MAC list here is not filtered for empty values. An instance without interfaces, or one
   /// whose MACs match nothing (the repository returns 0), keeps its current AssetId.
   /// </summary>
   private void AssignAssetIdByMacAddresses(IDbContext dbContext, Instance instance) {
      var macAddresses = instance.NetworkInterfaces.Select(x => x.MacAddress).ToList();
      if (macAddresses.Count == 0) {
         return;
      }

      Log($"Searching asset for AWS instance {instance.Name} using {macAddresses.Count} MAC address(es).");
      var assetId = assetMacAddressRepository.GetFirstAssetIdBasedOnMacAddresses(macAddresses, dbContext);
      if (assetId != 0) {
         Log($"AWS instance {instance.Name} linked to asset {assetId}");
         instance.AssetId = assetId;
         return;
      }

      Log($"No asset found by MAC address for AWS instance {instance.Name}.");
   }

   /// <summary>
   /// Three outcomes, tried in order. An exclusive instance keeps only an asset id, with the stored
   /// asset's id preferred over the one from MarkExclusiveContainers: for example, dbAsset id 42
   /// and stored AssetId 7 give 42. The Asset reference is cleared so no scanned values are written
   /// into that asset. An instance with a non-zero AssetId links to that asset. Any other instance
   /// goes to UpdateOrCreateInstanceAsset.
   /// </summary>
   internal void LinkInstanceToAsset(IDbContext dbContext, DateTime currentDateAndTimeInUtcWithoutMilliseconds, List<Asset> dbScannedAssets,
      bool isActiveIndirect, Instance instance, Asset dbAsset) {
      if (instance.IsDalteLorExclusive) {
         var assetId = dbAsset?.Id ?? instance.AssetId;
         instance.AssetId = assetId;
         instance.Asset = null;
         // With id 0 nothing is linked; IsUnassigned later treats this instance as unassigned, so
         // Trim drops it before the container record is saved.
         if (assetId == 0) {
            Log($"Found Exclusively DalteLor Asset with Name: {instance.Name}, but no asset is available to link.");
            return;
         }

         // The flag change is committed by the SaveChanges that follows each container in
         // SaveContainersAndLinkAssets.
         MarkScannedByAws(assetId, dbContext);
         return;
      }

      if (instance.AssetId != 0) {
         // An asset found by id, usually through a MAC match, keeps its name, type, dates and
         // custom fields; only its host type and the AWS scan flag change.
         var asset = assetRepository.GetAsset(instance.AssetId, dbContext);
         asset.HostType = HostType.VM;
         asset.ScannedBy |= ScannedBy.AWS_VIA_LS2;
         instance.Asset = asset;
         return;
      }

      UpdateOrCreateInstanceAsset(currentDateAndTimeInUtcWithoutMilliseconds, dbScannedAssets, isActiveIndirect, instance, dbAsset);
   }

   /// <summary>
   /// Without a stored asset a new one is built. A stored Windows or Linux asset is linked
   /// unchanged. Any other stored asset has the scanned values written over its unlocked fields and
   /// stays the linked asset.
   /// </summary>
   private void UpdateOrCreateInstanceAsset(DateTime currentDateAndTimeInUtcWithoutMilliseconds, List<Asset> dbScannedAssets, bool isActiveIndirect,
      Instance instance, Asset dbAsset) {
      if (dbAsset is null) {
         AddNewInstanceAsset(currentDateAndTimeInUtcWithoutMilliseconds, dbScannedAssets, instance);
         return;
      }

      if (dbAsset.Assettype == AssetTypes.WINDOWS || dbAsset.Assettype == AssetTypes.LINUX) {
         instance.Asset = dbAsset;
         return;
      }

      // The freshly built asset only supplies values here; it is not linked or added to any list.
      var newAsset = CreateAmiHostAsset(instance, currentDateAndTimeInUtcWithoutMilliseconds);
      UpdateExistingAssetWithAmiHostAsset(newAsset, dbAsset, isActiveIndirect, currentDateAndTimeInUtcWithoutMilliseconds);
      instance.Asset = dbAsset;
   }

   /// <summary>
   /// The new asset is not passed to any repository here; it is only appended to the shared list
   /// and set on the instance.
   /// </summary>
   private void AddNewInstanceAsset(DateTime currentDateAndTimeInUtcWithoutMilliseconds, List<Asset> dbScannedAssets, Instance instance) {
      var newAsset = CreateAmiHostAsset(instance, currentDateAndTimeInUtcWithoutMilliseconds);
      dbScannedAssets.Add(newAsset);
      instance.Asset = newAsset;
   }

   /// <summary>
   /// Mirrors LinkInstanceToAsset for the VPC asset. Exclusive containers keep only an id and get
   /// the AWS flag. For any other container, when there is no stored container asset, the asset is
   /// looked up by the computed unique key and is either created or updated. When there is one,
   /// that asset is reloaded by its own unique key and updated.
   /// </summary>
   private void LinkContainerToAsset(List<Asset> dbContainerAssets, bool isActiveIndirect, Container container, Asset dbContainerAsset,
      IDbContext dbContext, DateTime currentDateAndTimeInUtcWithoutMilliseconds) {
      if (container.IsDalteLorExclusive) {
         var assetId = dbContainerAsset?.Id ?? container.AssetId;
         container.AssetId = assetId;
         container.Asset = null;
         if (assetId == 0) {
            Log($"Found Exclusively DalteLor Container Asset with VPC ID: {container.VpcId}, but no asset is available to link.");
            return;
         }

         MarkScannedByAws(assetId, dbContext);
         return;
      }

      // Built before any lookup because its AssetUnique is the lookup key and its fields are the
      // values written into an existing asset.
      var newAsset = CreateAwsScannedContainerAsset(container, currentDateAndTimeInUtcWithoutMilliseconds);
      if (dbContainerAsset is null) {
         var dbAsset = assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, dbContext, false);
         if (dbAsset is null) {
            dbContainerAssets.Add(newAsset);
            container.Asset = newAsset;
            return;
         }

         UpdateExistingAssetWithAmiHostAsset(newAsset, dbAsset, isActiveIndirect, currentDateAndTimeInUtcWithoutMilliseconds);
         dbContainerAssets.Add(dbAsset);
         container.Asset = dbAsset;
         return;
      }

      var existingAsset = assetRepository.GetAssetByAssetUnique(dbContainerAsset.AssetUnique, dbContext, false);
      UpdateExistingAssetWithAmiHostAsset(newAsset, existingAsset, isActiveIndirect, currentDateAndTimeInUtcWithoutMilliseconds);
      container.Asset = existingAsset;
   }

   /// <summary>
   /// Candidates are assets whose unique key equals a VPC id or instance id. Stored containers for
   /// the scanned VPCs are used when any exist; otherwise the scanned containers are. Candidates
   /// whose unique key matches one computed from this scan are spared. Of the rest, those exclusive
   /// to DalteLor are kept but their AWS records are removed, and all others are deleted. One
   /// SaveChanges commits everything at the end.
   /// </summary>
   internal void ResolveContainerAssets(List<Container> containers, List<Container> scannedContainers,
      List<Instance> scannedContainerInstances, IDbContext dbContext) {
      var containersInScan = scannedContainers.Any() ? scannedContainers : containers;
      var possibleMatchingAssets = ExcludeAssetsInScan(GetPossibleMatchingAssetsForScannedContainers(containersInScan, scannedContainerInstances, dbContext), containers);
      var dbExclusiveToDalteLorAssetIds = new List<int>();

      foreach (var matchingAsset in possibleMatchingAssets) {
         // Only criteria is used, and only in the log line; the asset id returned here is ignored.
         if (echoGroupManager.IsExclusiveToDalteLor(matchingAsset.AssetUnique, matchingAsset.IPAddress, matchingAsset.Mac, dbContext, out string criteria, out int? assetId)) {
            Log($"Not deleting exclusively DalteLor asset with ID: {matchingAsset.Id}, Asset Unique: {matchingAsset.AssetUnique}, criteria: {criteria} part of Echo grouping set.");

            dbExclusiveToDalteLorAssetIds.Add(matchingAsset.Id);
            continue;
         }

         assetRepository.RemoveBy(x => x.Id == matchingAsset.Id, dbContext);
      }

      // The removal call is skipped when no candidate was exclusive, so an empty id list never
      // reaches the repository.
      if (dbExclusiveToDalteLorAssetIds.Count > 0) {
         containerRepository.RemoveAwsRecordsByAssetIds(dbExclusiveToDalteLorAssetIds, dbContext);
      }

      dbContext.SaveChanges();
   }

   /// <summary>
   /// A container is checked by its computed unique key alone, while an instance is checked by
   /// unique key, private IP and the MAC of its first interface. A hit sets the exclusive flag and
   /// may fill the asset id. A container with null Instances skips the instance checks, and null
   /// instances are skipped.
   /// </summary>
   internal void MarkExclusiveContainers(List<Container> containers, IDbContext dbContext) {
      foreach (var container in containers) {
         if (echoGroupManager.IsExclusiveToDalteLor(AwsContainerAssetUnique(container), null, null, dbContext, out string containerCriteria, out int? containerAssetId)) {
            Log($"Found Exclusively DalteLor Container Asset with VPC ID: {container.VpcId}, search criteria: {containerCriteria}. Skipping its removal ...");

            container.IsDalteLorExclusive = true;
            EnrichWithAssetIdIfApplicable(containerAssetId, (id) => container.AssetId = id, container.AssetId);
         }

         if (container.Instances is null) {
            continue;
         }

         foreach (var instance in container.Instances) {
            if (instance is null) {
               continue;
            }

            var networkInterface = instance.NetworkInterfaces?.FirstOrDefault();
            var macAddress = networkInterface?.MacAddress;

            if (echoGroupManager.IsExclusiveToDalteLor(AwsInstanceAssetUnique(instance), instance.PrivateIpAddress, macAddress, dbContext, out string criteria, out int? assetId)) {
               Log($"Found Exclusively DalteLor Asset with Name: {instance.Name}, search criteria: {criteria}. Skipping its removal ...");

               instance.IsDalteLorExclusive = true;
               EnrichWithAssetIdIfApplicable(assetId, (id) => instance.AssetId = id, instance.AssetId);
            }
         }
      }
   }

   /// <summary>
   /// The setter lets one helper serve containers and instances. It stores the id only when the
   /// lookup id is non-zero and nothing is stored yet. For example, lookup 15 with stored 0 sets
   /// 15; lookup 15 with stored 9 keeps 9; a null or 0 lookup changes nothing.
   /// </summary>
   private static void EnrichWithAssetIdIfApplicable(int? assetId, Action<int> setter, int assetIdCurrentlyStored) {
      var isEchoAssetIdAvailableToStore = assetId.GetValueOrDefault() != default && assetIdCurrentlyStored == default;
      if (isEchoAssetIdAvailableToStore) {
         setter(assetId.Value);
      }
   }

   /// <summary>
   /// An id with no asset is ignored; nothing is saved here, so the flag depends on a later
   /// SaveChanges on the same context.
   /// </summary>
   private void MarkScannedByAws(int assetId, IDbContext dbContext) {
      var asset = assetRepository.GetAsset(assetId, dbContext);
      if (asset is not null) {
         asset.ScannedBy |= ScannedBy.AWS_VIA_LS2;
      }
   }

   /// <summary>
   /// The result must equal the AssetUnique that CreateAwsScannedContainerAsset gives, because
   /// exclusion checks and lookups compare these keys. A container without a VPC id gets the
   /// generic AWS type and fixed name, with the region in the MAC field; one with a VPC id gets the
   /// VPC type, a name taken from its name or VPC id, and the VPC id in the MAC field.
   /// </summary>
   private static string AwsContainerAssetUnique(Container item) {
      var vpcAssetType = string.IsNullOrEmpty(item.VpcId);
      var createAssetUniqueModel = new Asset.CreateAssetUniqueModel {
         AssetType = vpcAssetType ? AssetTypes.AWS_ASSET : AssetTypes.AWS_EC2_VIRTUAL_PRIVATE_CLOUD,
         Domain = string.Empty,
         AssetName = vpcAssetType ? "AWS EC2 - Container" : MyStrings.Coalesce(item.Name, item.VpcId),
         Mac = MyStrings.Coalesce(item.VpcId, item.Region)
      };

      return Asset.CreateAssetUnique(createAssetUniqueModel);
   }

   /// <summary>
   /// Shared by CreateAmiHostAsset, MarkExclusiveContainers and ExcludeAssetsInScan, so the key
   /// given to a new instance asset is the same one later scans look for; the name falls back to
   /// the instance id when empty.
   /// </summary>
   private static string AwsInstanceAssetUnique(Instance item) {
      return Asset.CreateAssetUnique(new Asset.CreateAssetUniqueModel {
         AssetType = AssetTypes.AWS_EC2_INSTANCE,
         Domain = string.Empty,
         AssetName = string.IsNullOrEmpty(item.Name) ? item.InstanceId : item.Name,
         Uuid = item.InstanceId
      });
   }

   /// <summary>
   /// Each container is handled inside its own try. A container without any asset link is skipped
   /// and not counted as a failure. The others are trimmed and saved, get an indirect-scan entry
   /// for the container and for each linked instance, and may be set Active. An exception counts
   /// one failure, reverts pending changes and moves on. For example, 3 containers with 1 failure
   /// log "1 out of total amount of containers: 3"; with 3 failures, "all 3".
   /// </summary>
   internal int SaveContainerRecords(List<Container> scannedContainers, IDbContext dbContext, DateTime currentDateAndTimeInUtcWithoutMilliseconds) {
      Log("CreateAwsScannedContainers");

      var isActiveIndirect = scanConfig.MakeActiveIndirect(ScannedBy.AWS_VIA_LS2, false);
      var failures = 0;
      foreach (var awsScannedContainer in scannedContainers) {
         try {
            // Typical for an exclusive container whose lookups found no asset id, since
            // LinkContainerToAsset cleared its Asset reference.
            if (awsScannedContainer.Asset is null && awsScannedContainer.AssetId == 0) {

               Log($"CreateAwsScannedContainers: AWS Container instance: {awsScannedContainer.VpcId} was not linked to an asset and will not be processed.");
               continue;
            }

            // Must run before the container is saved so instances that ended up with no asset are
            // not written with it.
            Trim(awsScannedContainer);
            Log($"CreateAwsScannedContainers: Update AWS Container: {awsScannedContainer.VpcId} .. > AWS_CONTAINER_ADD_OR_UPDATE_AND_SAVE");

            containerRepository.AddOrUpdateAndSave(awsScannedContainer, dbContext);
            // Exclusive containers have Asset set to null, so their stored AssetId is used
            // instead.
            var assetId = awsScannedContainer.Asset?.Id ?? awsScannedContainer.AssetId;

            indirectScanRepository.AddOrUpdateAndSave(assetId, ScannedBy.AWS_VIA_LS2, dbContext,
               currentDateAndTimeInUtcWithoutMilliseconds);

            // A missing asset or custom row counts as state 0. Exclusive containers are never
            // switched to Active, and the switch also needs the active-indirect setting and the
            // config's permission for the current state.
            if (!awsScannedContainer.IsDalteLorExclusive && isActiveIndirect && scanConfig.CanChangeStateOnRescan(awsScannedContainer.Asset?.AssetCustom?.FirstOrDefault()?.State ?? 0)) {
               Log("CreateAwsScannedContainers: Active state container");

               assetCustomRepository.SetAssetCustomState(assetId, AssetCustomStateEnum.Active, dbContext);
            }

            // After Trim each remaining non-null instance has an asset or an id; an Asset whose Id
            // is still 0 is skipped here.
            foreach (var awsScannedInstance in awsScannedContainer.Instances ?? new List<Instance>()) {
               if (awsScannedInstance is null) {
                  continue;
               }

               var asset = awsScannedInstance.Asset;
               var assetId1 = asset?.Id ?? awsScannedInstance.AssetId;
               if (assetId1 == 0) {
                  continue;
               }

               indirectScanRepository.AddOrUpdateAndSave(assetId1, ScannedBy.AWS_VIA_LS2, dbContext,
                  currentDateAndTimeInUtcWithoutMilliseconds);

               // Unlike the container check, this one also requires a linked Asset, so an instance
               // linked by id alone gets the indirect-scan entry but no state change.
               if (!awsScannedInstance.IsDalteLorExclusive && asset is not null && isActiveIndirect && scanConfig.CanChangeStateOnRescan(asset.AssetCustom?.FirstOrDefault()?.State ?? 0)) {
                  Log("CreateAwsScannedContainers: Active state container");

                  assetCustomRepository.SetAssetCustomState(assetId1, AssetCustomStateEnum.Active, dbContext);
               }
            }

            Log("CreateAwsScannedContainers: Commit changes to db");
         } catch (Exception ex) {
            failures += 1;
            Log($"Exception traced while scanning container: {awsScannedContainer.VpcId} region. Will ROLLBACK scan session for this asset.", ex, LogLevel.Error);
            // The revert keeps the failed container's pending edits out of the save of the next
            // container, which uses the same context.
            RevertPendingChanges(awsScannedContainer, dbContext);
         }
      }

      if (failures > 0) {
         var failureCommonMessagePart = failures != scannedContainers.Count
            ? $"Processing amount {failures} out of total amount of containers: {scannedContainers.Count} failed"
            : $"Processing of all {scannedContainers.Count} containers failed";

         Log(failureCommonMessagePart, null, LogLevel.Error);
      }

      return failures;
   }

   /// <summary>
   /// Unassigned instances are removed from the container's list and from every subnet's list. When
   /// the container's own list has none, the method returns early and subnet lists are left as they
   /// are. For example, instances A (linked) and B (no asset, id 0) leave only A, and the log names
   /// B's id.
   /// </summary>
   private static void Trim(Container awsScannedContainer) {
      var instances = awsScannedContainer.Instances;
      var instanceIdsForUnsupportedInstanceStates = instances?
         .Where(IsUnassigned)
         .Select(x => x.InstanceId)
         .ToList();

      if ((instanceIdsForUnsupportedInstanceStates == null) || (instanceIdsForUnsupportedInstanceStates.Count == 0)) {
         return ;
      }

      var message = $"AWS Instances with unsupported instance statuses count: {instanceIdsForUnsupportedInstanceStates.Count} found on container with VPC ID: {awsScannedContainer.VpcId}." +
         $" Removing the following instances: {string.Join(", ", instanceIdsForUnsupportedInstanceStates)} ...";

      Log(message);

      instances?.RemoveAll(IsUnassigned);

      foreach (var subnet in awsScannedContainer.Subnets ?? new List<AwsSubnet>()) {
         if (subnet is null) {
            continue;
         }

         var instancesForSubnets = subnet.Instances;
         instancesForSubnets?.RemoveAll(IsUnassigned);
      }
   }

   /// <summary>
   /// Errors while reverting are logged and swallowed, so one failed container cannot end the loop
   /// in SaveContainerRecords.
   /// </summary>
   private void RevertPendingChanges(Container awsScannedContainer, IDbContext dbContext) {
      try {
         using var contextManager = new ContextManager(dbContextFactory, dbContext);
         contextManager.RevertPendingChanges();
      } catch (Exception ex) {
         Log($"Exception traced while reverting pending changes AWS container {awsScannedContainer.VpcId}", ex, LogLevel.Error);
      }
   }

   /// <summary>
   /// Rescan a single asset.
   /// </summary>
   public void Rescan(int assetId) {
      // An unknown asset id is only logged, and the container lookups still run. The asset is
      // first looked up as a container asset and then as an instance asset, whose container is
      // then loaded; when neither matches, the method returns without a log.
      Log($"Starting rescan of asset with id {assetId}");

      try {
         using (var contextManager = new ContextManager(dbContextFactory)) {
            if (assetRepository.FindById(assetId, contextManager.Context) == null) {
               Log($"Asset with id {assetId} was not found.");
            }

            Container container = containerRepository.FindByAssetId(assetId, contextManager.Context);

            if (container == null) {
               Instance instance = containerRepository.GetInstanceByAssetId(assetId, contextManager.Context);

               if (instance == null) {
                  return;
               }

               container = containerRepository.GetContainerByContainerId(instance.AwsContainerId, contextManager.Context);

               if (container == null) {
                  return;
               }
            }

            // RescanContainer may do nothing, for example when the region is invalid or no
            // credential fits, and the save below still runs.
            RescanContainer(container, contextManager.Context);

            contextManager.SaveChanges();
         }

         // A second context starts after the first one is saved and disposed, so the cleanup sees
         // instances the rescan removed and deletes hosts and AMIs left without any.
         using (var contextManager = new ContextManager(dbContextFactory)) {
            RemoveHostsAndAmisThatHaveNoInstances(contextManager.Context);
         }
      } catch (Exception ex) {
         // Every exception of the rescan and the cleanup ends up here and is logged, not rethrown.
         Log($"Exception traced while rescanning AWS asset with id {assetId}", ex, LogLevel.Error);
      }
   }

   /// <summary>
   /// Builds one entry per stored region, all sharing allRegions.Id and set to scan now and
   /// enabled; nothing is saved here, and no stored regions give an empty list.
   /// </summary>
   public List<AwsScanningRegion> CreateAllAwsScanningRegions(AwsScanningRegion allRegions, IDbContext context) {
      var regions = awsRegionRepository.GetDbSet(context);
      var scanningRegions = new List<AwsScanningRegion>();

      foreach (var region in regions) {
         var scanningRegion = new AwsScanningRegion {
            Id = allRegions.Id,
            RegionId = region.Id,
            Region = region,
            ScanNow = true,
            Enabled = true
         };

         scanningRegions.Add(scanningRegion);
      }

      return scanningRegions;
   }

   /// <summary>
   /// Nothing happens, not even a log, when the container's region code is invalid. Candidates are
   /// the credentials tied to the matching scanning region plus every AwsIam credential with a
   /// valid region code. They are sorted by Id, and the first one valid for the container's region
   /// is used. The scan is then limited to the container's own VPC.
   /// </summary>
   private void RescanContainer(Container container, IDbContext context) {
      Log($"Starting rescan of AWS EC2 container with id {container.VpcId} and asset id {container.AssetId}.");

      if (awsServiceAgent.IsValidRegion(container.RegionCode)) {
         var credentials = new List<ICredential>();
         var scanningRegion = awsScanningRegionRepository.GetScanningRegionByRegionCode(container.RegionCode, context);
         if (scanningRegion != null) {
            credentials = scanConfig.CredentialManager.GetCredentialsForAwsScanningRegion(scanningRegion.Id).ToList();
         }

         var standardCredentials = scanConfig
            .CredentialManager
            .GetCredentialsForType(CredentialType.AwsIam)
            .Where(x => awsServiceAgent.IsValidRegion(x.AwsRegionCode)).ToList();

         // Union drops repeats under the credential type's equality before the conversion and the
         // region check.
         var awsCredential = credentials
            .Union(standardCredentials)
            .Select(c => c.ToSystemCredential())
            .OrderBy(x => x.Id)
            .FirstOrDefault(x => awsServiceAgent.IsValidRegionCredential(container.RegionCode, x.AwsRegionCode));

         if (awsCredential == null) {
            Log($"No useful AWS credentials found. Scan for asset with VpcID: {container.VpcId} and Asset Id: {container.AssetId} cannot proceed.", null, LogLevel.Warn);
            return;
         }

         // The credential's user name serves as the access key and its password as the secret key.
         ScanAndSaveAwsEc2(awsCredential.Username, awsCredential.Password, container.RegionCode, context, new List<string>() { container.VpcId });
      }
   }

   /// <summary>
   /// Keeps only assets whose unique key matches none of the keys computed from the scanned
   /// instances and containers, compared ignoring case.
   /// </summary>
   private static List<Asset> ExcludeAssetsInScan(List<Asset> assets, List<Container> scannedContainers) {
      var possibleMatchingAssets = new List<Asset>();
      var scannedInstances = scannedContainers.SelectMany(x => x.Instances).ToList();
      var assetUniquesInScan = new List<string>();
      assetUniquesInScan.AddRange(scannedInstances.Select(AwsInstanceAssetUnique));
      assetUniquesInScan.AddRange(scannedContainers.Select(AwsContainerAssetUnique));

      foreach (var asset in assets) {
         if (!assetUniquesInScan.CaseInsensitiveContains(asset.AssetUnique)) {
            possibleMatchingAssets.Add(asset);
         }
      }
      return possibleMatchingAssets;
   }

   /// <summary>
   /// The raw VPC id and instance id are used as unique keys here, not the composed keys of
   /// AwsContainerAssetUnique and AwsInstanceAssetUnique.
   /// </summary>
   private List<Asset> GetPossibleMatchingAssetsForScannedContainers(List<Container> scannedContainers,
      List<Instance> scannedInstances, IDbContext dbContext) {

      var possibleMatchingAssets = new List<Asset>();

      foreach (var scannedContainer in scannedContainers) {
         var asset = assetRepository.GetAssetByAssetUnique(scannedContainer.VpcId, dbContext, false);
         if (asset != null) {
            possibleMatchingAssets.Add(asset);
         }
      }

      foreach (var scannedInstance in scannedInstances) {
         var scannedAsset = assetRepository.GetAssetByAssetUnique(scannedInstance.InstanceId, dbContext, false);

         if (scannedAsset != null) {
            possibleMatchingAssets.Add(scannedAsset);
         }
      }

      return possibleMatchingAssets;
   }

   /// <summary>
   /// Delegates to the service agent; nothing is stored or logged.
   /// </summary>
   public CredentialCheckResult IsValidCredentialsAndRegion(string accessKey, string secretKey, AwsScanningRegion scanningRegion) {
      return awsServiceAgent.IsValidCredentials(accessKey, secretKey, scanningRegion, string.Empty);
   }

   /// <summary>
   /// Builds an unsaved instance asset from scan data; callers add it to a list, link it to an
   /// instance, or only copy its values into a stored asset.
   /// </summary>
   private Asset CreateAmiHostAsset(Instance item, DateTime dataAndTimeInUtcWithoutMilliseconds) {
      // Empty MAC addresses are left out of the MAC list; the primary Mac below is taken from the
      // first interface, if there is one.
      var assetMacAddresses = item.NetworkInterfaces.Select(x => x.MacAddress).Where(x => !string.IsNullOrEmpty(x)).ToList().Select(
         mac => new AssetMacAddress {
            Mac = mac,
            FoundByLastScanTypeBitmask = ScannedBy.AWS_VIA_LS2
         }).ToList();

      var newAsset = new Asset {
         AssetName = string.IsNullOrEmpty(item.Name) ? item.InstanceId : item.Name,
         Assettype = AssetTypes.AWS_EC2_INSTANCE,
         IPAddress = item.PrivateIpAddress,
         IPNumeric = IpTools.IPtoIPnumeric(item.PrivateIpAddress),
         HostType = HostType.VM,
         ScannedBy = ScannedBy.AWS_VIA_LS2,
         Mac = item.NetworkInterfaces.FirstOrDefault()?.MacAddress,
         Description = string.Empty,
         AssetTypeLock = false,
         AssetCustom = new List<AssetCustom> {
            new() {
               Manufacturer = "Amazon"
            }
         },
         AssetMacAddresses = assetMacAddresses,
         ManualMAC = false,
         Firstseen = dataAndTimeInUtcWithoutMilliseconds,
         LastSaved = dataAndTimeInUtcWithoutMilliseconds,
         LastChanged = dataAndTimeInUtcWithoutMilliseconds,
         Scanserver = scanConfig.ThisServer,
         ServiceVersion = scanConfig.ServiceVersion
      };

      // Last-seen dates are set only when the config allows it for indirect scans; otherwise they
      // stay unset, and an update later leaves the existing dates on assets in place.
      if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.AWS_VIA_LS2)) {
         newAsset.Lastseen = dataAndTimeInUtcWithoutMilliseconds;
         newAsset.Lasttried = dataAndTimeInUtcWithoutMilliseconds;
      }

      // A location of 0 or no mapping becomes -1; for example, an IP mapped to location 5 stores
      // 5.
      var locationIdForIp = scanConfig.TsysIPLocations?.GetLocationIdForIp(newAsset.IPAddress);
      newAsset.LocationID = locationIdForIp.HasValue && locationIdForIp != 0 ? locationIdForIp.Value : -1;
      newAsset.AssetUnique = AwsInstanceAssetUnique(item);

      return newAsset;
   }

   /// <summary>
   /// Locked name, type and description fields are kept; every other field, including the unique
   /// key, is overwritten with the scanned values, and the seen dates only when the config sets
   /// them for indirect scans.
   /// </summary>
   private void UpdateExistingAssetWithAmiHostAsset(Asset newAsset, Asset dbAsset, bool isActiveIndirect, DateTime currentDateAndTimeInUtcAsString) {
      if (dbAsset.AssetNameLock == null || !dbAsset.AssetNameLock.Value) {
         dbAsset.AssetName = newAsset.AssetName;
      }

      if (dbAsset.AssetTypeLock == null || !dbAsset.AssetTypeLock.Value) {
         dbAsset.Assettype = newAsset.Assettype;
      }

      if (dbAsset.Descriptionlock == null || !dbAsset.Descriptionlock.Value) {
         dbAsset.Description = newAsset.Description;
      }

      // From here on nothing is guarded by a lock, so any stored IP, location and unique key are
      // replaced by the scanned ones.
      dbAsset.LocationID = newAsset.LocationID;
      dbAsset.AssetUnique = newAsset.AssetUnique;
      dbAsset.IPAddress = newAsset.IPAddress;
      dbAsset.IPNumeric = newAsset.IPNumeric;
      dbAsset.HostType = newAsset.HostType;
      if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.AWS_VIA_LS2)) {
         dbAsset.Lastseen = newAsset.Lastseen;
         dbAsset.Lasttried = newAsset.Lasttried;
      }
      dbAsset.LastSaved = newAsset.LastSaved;
      dbAsset.LastChanged = newAsset.LastChanged;
      dbAsset.Scanserver = newAsset.Scanserver;
      dbAsset.ServiceVersion = newAsset.ServiceVersion;
      dbAsset.ScannedBy |= ScannedBy.AWS_VIA_LS2;
      // Custom fields change only when both assets have at least one custom row, and only the
      // first row of each is used.
      if (dbAsset.AssetCustom != null && dbAsset.AssetCustom.Any() && newAsset.AssetCustom != null &&
         newAsset.AssetCustom.Any()) {
         var newStateAssetCustom = dbAsset.AssetCustom[0];

         // The new row is built with only Manufacturer set, so State, SKU, dates, contact and
         // location carry that row's unset values into every unlocked field.
         if (isActiveIndirect &&
            scanConfig.CanChangeStateOnRescan(newStateAssetCustom.State)) {
            newStateAssetCustom.State = newAsset.AssetCustom[0].State;
         }

         if (newStateAssetCustom.ManufacturerLock == null || !newStateAssetCustom.ManufacturerLock.Value) {
            newStateAssetCustom.Manufacturer = newAsset.AssetCustom[0].Manufacturer;
         }

         if (newStateAssetCustom.LockSystemSku == null || !newStateAssetCustom.LockSystemSku.Value) {
            newStateAssetCustom.SystemSku = newAsset.AssetCustom[0].SystemSku;
         }

         if (newStateAssetCustom.PurchaseDateLock == null || !newStateAssetCustom.PurchaseDateLock.Value) {
            newStateAssetCustom.PurchaseDate = newAsset.AssetCustom[0].PurchaseDate;
         }

         if (newStateAssetCustom.WarrantyDateLock == null || !newStateAssetCustom.WarrantyDateLock.Value) {
            newStateAssetCustom.Warrantydate = newAsset.AssetCustom[0].Warrantydate;
         }

         if (newStateAssetCustom.ContactLock == null || !newStateAssetCustom.ContactLock.Value) {
            newStateAssetCustom.Contact = newAsset.AssetCustom[0].Contact;
         }

         if (newStateAssetCustom.LocationLock == null || !newStateAssetCustom.LocationLock.Value) {
            newStateAssetCustom.Location = newAsset.AssetCustom[0].Location;
         }

         // Set whenever the custom row is reached, even if every field was locked.
         newStateAssetCustom.Lastchanged = currentDateAndTimeInUtcAsString;
      }
      // The list comes from the new asset's MACs, from which CreateAmiHostAsset left out empty
      // values.
      var macs = newAsset.AssetMacAddresses.Select(x => x.Mac!).ToList();
      AddUniqueValuesToExistingAssetAndValidate(dbAsset, macs);
   }

   /// <summary>
   /// Makes the stored MAC list equal the scanned one: stored MACs missing from the scan are
   /// removed, and scanned MACs not stored yet are added with the AWS scan bitmask. Comparison is
   /// exact, including case. For example, stored {A, B} and scanned {B, C} end as {B, C}; an empty
   /// scanned list removes every stored MAC.
   /// </summary>
   private static void AddUniqueValuesToExistingAssetAndValidate(Asset dbAsset, List<string> macs) {
      foreach (var assetMacAddress in dbAsset.AssetMacAddresses.Where(x => !macs.Contains(x.Mac)).ToList()) {
         dbAsset.AssetMacAddresses.Remove(assetMacAddress);
      }
      var dbAssetMacs = dbAsset.AssetMacAddresses.Select(x => x.Mac).ToList();
      foreach (var mac in macs.Where(x => !dbAssetMacs.Contains(x))) {
         dbAsset.AssetMacAddresses.Add(new AssetMacAddress {
            Mac = mac,
            FoundByLastScanTypeBitmask = ScannedBy.AWS_VIA_LS2
         });
      }
   }

   /// <summary>
   /// Hosts are cleaned before AMIs; each repository call removes and saves on its own.
   /// </summary>
   [CLSCompliant(false)]
   public void RemoveHostsAndAmisThatHaveNoInstances(IDbContext dbContext) {
      Log("Clean up hosts");
      RemoveHostsThatHaveNoInstances(dbContext);
      Log("Clean up AMIs");
      RemoveAmisThatHaveNoInstances(dbContext);
   }

   private void RemoveAmisThatHaveNoInstances(IDbContext dbContext)
   {
      List<Ami> amisThatHaveNoInstances = amiRepository.GetAmisThatHaveNoInstances(dbContext);
      // An empty result skips the repository call entirely.
      if (amisThatHaveNoInstances.Count == 0)
      {
         return;
      }

      amiRepository.RemoveAndSaveMultiple(amisThatHaveNoInstances, dbContext);
   }

   private void RemoveHostsThatHaveNoInstances(IDbContext dbContext)
   {
      List<Host> hostsThatHaveNoInstances = hostRepository.GetHostsThatHaveNoInstances(dbContext);
      // An empty result skips the repository call entirely.
      if (hostsThatHaveNoInstances.Count == 0)
      {
         return;
      }

      hostRepository.RemoveAndSaveMultiple(hostsThatHaveNoInstances, dbContext);
   }

   /// <summary>
   /// Uses the scanned AMI with the instance's ImageId; without one, the instance's Ami is left as
   /// is. An AMI not stored yet is added to the shared list and linked. Otherwise the stored AMI
   /// takes the scanned fields and is linked. A later instance with the same image finds the added
   /// object, and UpdateAmi then copies it onto itself.
   /// </summary>
   private static void AssociateExistingAmiWithInstanceOrAddNewAmi(IEnumerable<Ami> amis, IList<Ami> dbAmis, Instance item) {
      var existingAmi = amis.FirstOrDefault(x => x.ImageId == item.ImageId);
      if (existingAmi == null) {
         return;
      }
      Ami firstOrDefault = dbAmis.FirstOrDefault(x => x.ImageId == existingAmi.ImageId);
      if (firstOrDefault == null) {
         dbAmis.Add(existingAmi);
         item.Ami = existingAmi;
         return;
      }
      UpdateAmi(existingAmi, firstOrDefault);
      item.Ami = firstOrDefault;
   }

   /// <summary>
   /// ImageId is not copied, so the stored AMI keeps its key.
   /// </summary>
   private static void UpdateAmi(Ami source, Ami destinationToUpdate) {
      destinationToUpdate.Architecture = source.Architecture;
      destinationToUpdate.CreationDate = source.CreationDate;
      destinationToUpdate.Description = source.Description;
      destinationToUpdate.EnaSupport = source.EnaSupport;
      destinationToUpdate.Hypervisor = source.Hypervisor;
      destinationToUpdate.ImageLocation = source.ImageLocation;
      destinationToUpdate.ImageOwnerAlias = source.ImageOwnerAlias;
      destinationToUpdate.ImageType = source.ImageType;
      destinationToUpdate.LastChanged = source.LastChanged;
      destinationToUpdate.Name = source.Name;
      destinationToUpdate.OwnerId = source.OwnerId;
      destinationToUpdate.Platform = source.Platform;
      destinationToUpdate.Public = source.Public;
      destinationToUpdate.RootDeviceName = source.RootDeviceName;
      destinationToUpdate.State = source.State;
      destinationToUpdate.StateReason = source.StateReason;
      destinationToUpdate.RootDeviceType = source.RootDeviceType;
      destinationToUpdate.SriovNetSupport = source.SriovNetSupport;
      destinationToUpdate.VirtualizationType = source.VirtualizationType;
   }

   private static void AssociateExistingHostWithInstanceOrAddNewHost(List<Host> hosts, IList<Host> dbHosts, Instance item) {
      // The scanned host is the one that lists the instance (instance ids compared ignoring case); host ids are
      // compared exactly against stored hosts below.
      var detectedAwsHost = hosts.FirstOrDefault(x => x.InstanceIds.Contains(item.InstanceId, StringComparer.OrdinalIgnoreCase));
      if (detectedAwsHost == null) {
         return;
      }
      // dbHosts grows like dbAmis above, so later instances on the same host share one Host
      // object.
      Host firstOrDefault = dbHosts.FirstOrDefault(x => x.HostId == detectedAwsHost.HostId);
      if (firstOrDefault == null) {
         dbHosts.Add(detectedAwsHost);
         item.Host = detectedAwsHost;
         return;
      }
      UpdateHost(detectedAwsHost, firstOrDefault);
      item.Host = firstOrDefault;
   }

   /// <summary>
   /// HostId is not copied, so the stored host keeps its key.
   /// </summary>
   private static void UpdateHost(Host source, Host destinationToUpdate) {
      destinationToUpdate.AutoPlacement = source.AutoPlacement;
      destinationToUpdate.AvailabilityZone = source.AvailabilityZone;
      destinationToUpdate.AvailableVCpus = source.AvailableVCpus;
      destinationToUpdate.Cores = source.Cores;
      destinationToUpdate.TotalVCpus = source.TotalVCpus;
      destinationToUpdate.Sockets = source.Sockets;
      destinationToUpdate.InstanceType = source.InstanceType;
      destinationToUpdate.ReleaseTime = source.ReleaseTime;
      destinationToUpdate.AvailableCapacity = source.AvailableCapacity;
      destinationToUpdate.TotalCapacity = source.TotalCapacity;
      destinationToUpdate.State = source.State;
   }

   /// <summary>
   /// Builds an unsaved VPC asset whose name and type follow the same rules as
   /// AwsContainerAssetUnique. IPAddress and MACs are not set, so the location lookup gets the
   /// asset's default IP value and falls back to -1 when it gives none.
   /// </summary>
   private Asset CreateAwsScannedContainerAsset(Container item, DateTime dataAndTimeInUtcWithoutMilliseconds) {
      var newAsset = new Asset {
         AssetName = string.IsNullOrEmpty(item.VpcId) ? "AWS EC2 - Container" : MyStrings.Coalesce(item.Name, item.VpcId),
         Assettype = string.IsNullOrEmpty(item.VpcId) ? AssetTypes.AWS_ASSET : AssetTypes.AWS_EC2_VIRTUAL_PRIVATE_CLOUD,
         AssetCustom = new List<AssetCustom> {
            new() {
               Manufacturer = "Amazon"
            }
         },
         Firstseen = dataAndTimeInUtcWithoutMilliseconds,
         LastSaved = dataAndTimeInUtcWithoutMilliseconds,
         LastChanged = dataAndTimeInUtcWithoutMilliseconds,
         Scanserver = scanConfig.ThisServer,
         ServiceVersion = scanConfig.ServiceVersion,
         ScannedBy = ScannedBy.AWS_VIA_LS2
      };

      if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.AWS_VIA_LS2)) {
         newAsset.Lastseen = dataAndTimeInUtcWithoutMilliseconds;
         newAsset.Lasttried = dataAndTimeInUtcWithoutMilliseconds;
      }

      var locationIdForIp = scanConfig.TsysIPLocations?.GetLocationIdForIp(newAsset.IPAddress);
      newAsset.LocationID = locationIdForIp.HasValue && locationIdForIp != 0 ? locationIdForIp.Value : -1;
      newAsset.AssetUnique = AwsContainerAssetUnique(item);

      return newAsset;
   }

   /// <summary>
   /// Every message goes to the AWS log section; the level defaults to Trace unless a caller passes
   /// another.
   /// </summary>
   private static void Log(string message, Exception? exception = null, LogLevel logLevel = LogLevel.Trace) {
      Logger.LogSection(LogSection.AWS, logLevel, exception, message);
   }

   /// <summary>
   /// Clears the scan-now flag on every scanning region assigned to the server and commits once;
   /// the context comes from the factory argument and is disposed at the end.
   /// </summary>
   public void Interrupt(string scanServer, IDbContextFactory dbContextFactory) {
      Log("Interrupt scan of AWS asset Scan");

      using var dbContext = dbContextFactory.Create();
      var assetsToScan = awsScanningRegionRepository.GetByServerName(scanServer, dbContext);
      foreach (var asset in assetsToScan) {
         asset.ScanNow = false;
      }

      dbContext.SaveChanges();
   }

   /// <summary>
   /// A null instance counts as assigned, so Trim keeps null entries and the later loops skip them.
   /// </summary>
   internal static bool IsUnassigned(Instance instance) {
      return instance is not null && instance.Asset is null && instance.AssetId == 0;
   }
}
}
