/*
 * Turns Azure scan results into stored resource groups and inventory assets. ScanTarget,
 * ScanSubscription and RescanAsset fetch groups through azureServiceAgent using the database
 * clock, and SaveResourceGroups stores them. Saving first deletes stored groups with the same
 * Azure ids. Each group then gets an asset for itself and for each virtual machine, reusing a
 * matching existing asset (from a previous group, the unique key or the MAC) and merging values
 * into it. New sub-items the group doesn't own are unlinked and queued as RollbackEntry items for
 * one final SaveChanges. A failed group has its tracked changes undone so the shared context stays
 * usable, and all failures surface together in one exception.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Azure;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Configuration;
using System.Data;
using System.Runtime.ExceptionServices;

namespace PrineMex.BL;

[CLSCompliant(false)]
public partial class AzureScanningManager : IAzureScanningManager
{
	private readonly IAzureServiceAgent azureServiceAgent;

	private readonly IResourceGroupRepository resourceGroupRepository;

	private readonly IAssetRepository assetRepository;

	private readonly IAssetMacAddressRepository assetMacAddressRepository;

	private readonly IScanConfig scanConfig;

	private readonly IDbContextFactory dbContextFactory;

	private readonly IDatabase db;

	private readonly IDateTimeService dateTimeService;

	private readonly IIndirectScanRepository indirectScanRepository;

	private readonly PrineMex.IBL.Echo.IEchoGroupManager echoGroupManager;

	/// <summary>
	/// Computed once when the type is initialised, so LogAzure reads the Azure debug setting only
	/// then; callers still build their message strings even when nothing is written.
	/// </summary>
	private static readonly bool shouldBeLogged = Logger.ShouldBeLogged(LogSection.Azure, LogLevel.Debug);

	/// <summary>
	/// Every dependency is required; a null argument throws ArgumentNullException naming that
	/// parameter.
	/// </summary>
	public AzureScanningManager(IAzureServiceAgent azureServiceAgent, IResourceGroupRepository resourceGroupRepository, IAssetRepository assetRepository, IAssetMacAddressRepository assetMacAddressRepository, IScanConfig scanConfig, IDbContextFactory dbContextFactory, IDatabase db, IDateTimeService dateTimeService, IIndirectScanRepository indirectScanRepository, PrineMex.IBL.Echo.IEchoGroupManager echoGroupManager)
	{
		this.azureServiceAgent = azureServiceAgent ?? throw new ArgumentNullException("azureServiceAgent");
		this.resourceGroupRepository = resourceGroupRepository ?? throw new ArgumentNullException("resourceGroupRepository");
		this.assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
		this.assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException("assetMacAddressRepository");
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
		this.db = db ?? throw new ArgumentNullException("db");
		this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
		this.indirectScanRepository = indirectScanRepository ?? throw new ArgumentNullException("indirectScanRepository");
		this.echoGroupManager = echoGroupManager ?? throw new ArgumentNullException("echoGroupManager");
	}

	/// <summary>
	/// Chooses the scan from the filters. With no filters the default subscription is scanned
	/// unfiltered. Each include-all filter names a subscription that is scanned, restricted by the
	/// values of all other filters, and the results are concatenated; e.g. filters [S
	/// (include-all), x, y] give one ScanSubscription call for S with [x, y]. Without an
	/// include-all filter, the default subscription is scanned restricted to every filter value.
	/// </summary>
	public List<ResourceGroup> ScanTarget(string tenantId, string appId, string secret, List<AzureScanningFilter> filters)
	{
		DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
		if (filters.IsNullOrEmpty())
		{
			return azureServiceAgent.ScanDefaultSubscription(tenantId, appId, secret, databaseDateTime, null);
		}
		// Built before the branch because both remaining paths use it as the restriction list.
		List<string> subscriptionFilter = filters.Where((AzureScanningFilter f) => !f.IsIncludeAll()).Select((AzureScanningFilter f) => f.Filter).ToList();
		if (filters.Any((AzureScanningFilter f) => f.IsIncludeAll()))
		{
			List<ResourceGroup> list = new List<ResourceGroup>();
			foreach (AzureScanningFilter item2 in filters.Where((AzureScanningFilter f) => f.IsIncludeAll()))
			{
				list.AddRange(azureServiceAgent.ScanSubscription(tenantId, appId, secret, databaseDateTime, item2.Filter, subscriptionFilter));
			}
			return list;
		}
		return azureServiceAgent.ScanDefaultSubscription(tenantId, appId, secret, databaseDateTime, subscriptionFilter);
	}

	public List<ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, string subscriptionId)
	{
		DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
		return azureServiceAgent.ScanSubscription(tenantId, appId, secret, databaseDateTime, subscriptionId, null);
	}

	public CredentialCheckResult IsValidCredential(SystemCredential credential, string? subscription = null)
	{
		return azureServiceAgent.IsValidCredential(credential, subscription);
	}

	/// <summary>
	/// Rescans the one resource group behind an asset and saves it through SaveResourceGroups on
	/// the same context. Returns false when the asset, its group or a credential is missing, or
	/// when any step throws; the exception is logged, not rethrown.
	/// </summary>
	public bool RescanAsset(int assetId)
	{
		ResourceGroup resourceGroup;
		LogAzure($"Starting rescan for asset {assetId}");
		try
		{
			using ContextManager contextManager = new ContextManager(dbContextFactory, null, null, 107, LogHelpers.CurrentMethodName(), LogHelpersPerformance.CurrentClassName());
			if (assetRepository.FindById(assetId, contextManager.Context) == null)
			{
				LogAzure($"Asset [{assetId}] not found in database. Aborting rescan.");
				return false;
			}
			// The asset may be the group's own asset or belong to a sub-item of the group, whose
			// ResourceGroupId then loads the group.
			resourceGroup = resourceGroupRepository.FindByAssetId(assetId, contextManager.Context);
			if (resourceGroup == null)
			{
				IHasResourceGroup subItem = resourceGroupRepository.FindSubItemByAssetId(assetId, contextManager.Context);
				if (subItem == null)
				{
					return false;
				}
				resourceGroup = resourceGroupRepository.FindById(subItem.ResourceGroupId, FetchType.None, contextManager.Context);
				if (resourceGroup == null)
				{
					return false;
				}
			}
			SystemCredential? systemCredential = GetSystemCredential(resourceGroup);
			if (systemCredential == null)
			{
				return false;
			}
			DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
			LogAzure("Trying to rescan asset '" + resourceGroup.Name + "' because it was manually edited.");
			// Username, AzureApplicationId and Password go in the positions that ScanTarget fills
			// with tenant id, app id and secret; only this group's name in its subscription is
			// scanned.
			List<ResourceGroup> resourceGroups = azureServiceAgent.ScanResourceGroup(systemCredential.Username, systemCredential.AzureApplicationId?.ToString(), systemCredential.Password, databaseDateTime, resourceGroup.SubscriptionId, new List<string> { resourceGroup.Name });
			return SaveResourceGroups(resourceGroups, contextManager.Context);
		}
		catch (Exception ex)
		{
			LogAzure($"Exception while rescanning assetId {assetId} .", ex, LogLevel.Error);
			return false;
		}
	}

	/// <summary>
	/// Takes the first AzureApp credential by ascending Order whose Username is not
	/// "AzureDefaultIdentity"; the resource group is used only in log lines.
	/// </summary>
	private SystemCredential? GetSystemCredential(ResourceGroup resourceGroup)
	{
		LogAzure($"Try get system credential for resourceGroup {resourceGroup.Name} with assetId {resourceGroup.AssetId}");
		SystemCredential? systemCredential = (from c in scanConfig.CredentialManager.GetCredentialsForType(CredentialType.AzureApp).OrderBy((ICredential c) => c.Order)
			select new SystemCredential(c) into c
			where !(c.Username == "AzureDefaultIdentity")
			select c).FirstOrDefault();
		if (systemCredential == null)
		{
			LogAzure($"No system credential for resourceGroup {resourceGroup.Name} with assetId {resourceGroup.AssetId}", null, LogLevel.Warning);
			return null;
		}
		return systemCredential;
	}

	/// <summary>
	/// Replaces stored copies of the given groups with the scanned ones. Null or empty input
	/// returns true without touching the database. Otherwise returns true only when every group
	/// saved. If not, it throws either a CustomException listing the failed names or the exception
	/// from the final sub-item save, rethrown with its original stack.
	/// </summary>
	public bool SaveResourceGroups(List<ResourceGroup> resourceGroups, IDbContext dbContext)
	{
		if (resourceGroups.IsNullOrEmpty())
		{
			LogAzure("There are no resourceGroups to save.");
			return true;
		}
		// Names of groups whose ValidateSave returned false; the loop keeps going, so one bad
		// group doesn't stop the rest.
		List<string> list = new List<string>();
		// Holds a ValidateSubItems failure until the context is disposed, so it can be reported
		// below.
		Exception? ex = null;
		// This server's make-active-indirect setting (on while its row is not loaded); the result
		// turns on hybrid state changes.
		bool hybridMode = scanConfig.MakeActiveIndirect(ScannedBy.AzureVM, defaultActivation: true);
		try
		{
			ContextManager context = new ContextManager(dbContextFactory, dbContext, null, 203, LogHelpers.CurrentMethodName(), LogHelpersPerformance.CurrentClassName());
			try
			{
				List<string> azureIds = resourceGroups.Select((ResourceGroup x) => x.AzureId).ToList();
				// Matching stored groups are loaded with their sub-collections and bulk deleted.
				// The loaded objects are still passed to ValidateSave as previousRgs, so their
				// assets can serve as duplicate candidates.
				ICollection<ResourceGroup> collection = resourceGroupRepository.FindByAzureIds(azureIds, FetchType.SubCollections, context.Context);
				if (collection.Any())
				{
					LogAzure($"Cleanup Existing in Database before adding {resourceGroups.Count} .");
					resourceGroupRepository.BulkDelete(collection);
				}
				DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
				LogAzure($"Creating {resourceGroups.Count} ResourceGroups");
				// Collects RollbackEntry items from every group; they are saved together once all
				// groups are done.
				List<RollbackEntry> subItemsToValidate = new List<RollbackEntry>();
				foreach (ResourceGroup resourceGroup in resourceGroups)
				{
					if (!ValidateSave(resourceGroup, collection, hybridMode, databaseDateTime, context, subItemsToValidate))
					{
						list.Add(resourceGroup.Name);
					}
				}
				try
				{
					// One SaveChanges covers the sub-items unlinked from all groups. Its exception
					// is kept rather than thrown, so the failed-names report below still takes
					// priority.
					ValidateSubItems(subItemsToValidate, context);
				}
				catch (Exception ex2)
				{
					ex = ex2;
				}
			}
			finally
			{
				((IDisposable)context)?.Dispose();
			}
			LogAzure($"{resourceGroups.Count} resourceGroups handled. Failed to save {list.Count}.");
			if (list.Count > 0)
			{
				// When groups failed, any ValidateSubItems exception becomes the inner exception.
				throw new CustomException("The following resourceGroups failed to save. " + string.Join(", ", list) + " Aborted.", ex);
			}
			if (ex != null)
			{
				// Rethrows the stored exception keeping its original stack trace instead of
				// wrapping it.
				ExceptionDispatchInfo.Capture(ex).Throw();
			}
			return true;
		}
		catch (Exception ex3)
		{
			// Every exception, including the two thrown just above, is logged here and rethrown
			// unchanged.
			LogAzure("Unhandled Exception while saving resourceGroups", ex3, LogLevel.Error);
			throw;
		}
	}

	/// <summary>
	/// Saves one group: its asset, its virtual machine assets, then the group itself. Entries are
	/// copied to subItemsToValidate only after AddOrUpdateAndSave succeeds, so a failed group adds
	/// none. Returns false on any exception instead of throwing.
	/// </summary>
	private bool ValidateSave(ResourceGroup resourceGroup, ICollection<ResourceGroup> previousRgs, bool hybridMode, DateTime now, ContextManager context, ICollection<RollbackEntry> subItemsToValidate)
	{
		List<RollbackEntry> list;
		try
		{
			LogAzure($"Found {resourceGroup.VirtualMachines.Count} virtual machines in resource group {resourceGroup.Name}");
			UpsertResourceGroup(resourceGroup, previousRgs, hybridMode, now, context.Context);
			UpsertVirtualMachines(resourceGroup, previousRgs, hybridMode, now, context.Context);
			list = new List<RollbackEntry>();
			// Runs after the upserts and before AddOrUpdateAndSave, so the group is saved with
			// those sub-item links already cleared.
			CollectDetachedResources(resourceGroup, list);
			resourceGroupRepository.AddOrUpdateAndSave(resourceGroup, context.Context);
			foreach (RollbackEntry item in list)
			{
				subItemsToValidate.Add(item);
			}
			return true;
		}
		catch (Exception ex)
		{
			LogAzure($"Error while validating {resourceGroup.Name} with Azure Id: {resourceGroup.AzureId} .", ex, LogLevel.Error);
			try
			{
				// Without this, the failed group's pending changes stay in the shared change
				// tracker, and the next group's save would send them again.
				CleanupChangeTracker(context.Context);
			}
			catch (Exception ex2)
			{
				LogAzure("Error while cleaning up ChangeTracker to get back into a valid state for other saves. " + resourceGroup.Name + " " + resourceGroup.AzureId, ex2, LogLevel.Error);
			}
			return false;
		}
	}

	/// <summary>
	/// Puts tracked entries back in their pre-change state. Deleted and Modified entries get their
	/// original values and become Unchanged, Added entries are detached, and other states are left
	/// alone.
	/// </summary>
	private static void CleanupChangeTracker(IDbContext context)
	{
		// ToList snapshots the entries before their states are changed inside the loop.
		foreach (EntityEntry e in ((DbContext)context).ChangeTracker.Entries().ToList())
		{
			switch (e.State)
			{
			case EntityState.Deleted:
			case EntityState.Modified:
				e.CurrentValues.SetValues(e.OriginalValues);
				e.State = EntityState.Unchanged;
				break;
			case EntityState.Added:
				e.State = EntityState.Detached;
				break;
			}
		}
	}

	/// <summary>
	/// Unlinks sub-items that are new (Id 0) but absent from the group's own collections, clearing
	/// both navigation and foreign key. For each it queues a RollbackEntry holding the item, a
	/// check over the cleared link, and a setter that writes an id into that key. Null collections
	/// count as empty.
	/// </summary>
	internal static void CollectDetachedResources(ResourceGroup resourceGroup, ICollection<RollbackEntry> subItemsToValidate)
	{
		foreach (NetworkInterface networkInterface in resourceGroup.NetworkInterfaces ?? Enumerable.Empty<NetworkInterface>())
		{
			NetworkSecurityGroup networkSecurityGroup = networkInterface.NetworkSecurityGroup;
			// E.g. an interface pointing at a new security group with AzureId "/x/NSG1", while the
			// group lists "/x/nsg1", stays linked, because ids match ignoring case.
			if (IdIs0IgnoreCase(networkSecurityGroup, resourceGroup.NetworkSecurityGroups))
			{
				networkInterface.NetworkSecurityGroup = null;
				networkInterface.NetworkSecurityGroupId = null;
				subItemsToValidate.Add(new RollbackEntry(networkSecurityGroup, () => networkInterface.NetworkSecurityGroup != null, delegate(int id)
				{
					networkInterface.NetworkSecurityGroupId = id;
				}));
			}
		}
		// Subnets of all networks are flattened; a network with null Subnets contributes none.
		foreach (Subnet subnet in (resourceGroup.Networks ?? Enumerable.Empty<Network>()).SelectMany((Network x) => x.Subnets ?? Enumerable.Empty<Subnet>()))
		{
			NetworkSecurityGroup networkSecurityGroup2 = subnet.NetworkSecurityGroup;
			if (IdIs0IgnoreCase(networkSecurityGroup2, resourceGroup.NetworkSecurityGroups))
			{
				subnet.NetworkSecurityGroup = null;
				subnet.NetworkSecurityGroupId = null;
				subItemsToValidate.Add(new RollbackEntry(networkSecurityGroup2, () => subnet.NetworkSecurityGroup != null, delegate(int id)
				{
					subnet.NetworkSecurityGroupId = id;
				}));
			}
		}
		foreach (AzureVirtualMachine vm in resourceGroup.VirtualMachines ?? Enumerable.Empty<AzureVirtualMachine>())
		{
			ValidateSubItemMachine(vm, resourceGroup, subItemsToValidate);
			foreach (DataDisk dataDisk in vm.DataDisks ?? Enumerable.Empty<DataDisk>())
			{
				Disk disk = dataDisk.Disk;
				if (IdIs0IgnoreCase(disk, resourceGroup.Disks))
				{
					dataDisk.Disk = null;
					dataDisk.DiskId = null;
					subItemsToValidate.Add(new RollbackEntry(disk, () => dataDisk.Disk != null, delegate(int id)
					{
						dataDisk.DiskId = id;
					}));
				}
			}
		}
	}

	/// <summary>
	/// Takes every interface whose PrivateIpAddressVersion is not exactly "IPv6" off the machine's
	/// list and clears its machine foreign key. For each, it queues an entry holding the machine
	/// and a setter for that key. A machine with a null list is skipped.
	/// </summary>
	private static void ValidateSubItemMachine(AzureVirtualMachine vm, ResourceGroup resourceGroup, ICollection<RollbackEntry> subItemsToValidate)
	{
		if (vm.NetworkInterfaces == null)
		{
			return;
		}
		// ToList copies the matches first, since the list itself is changed inside the loop.
		foreach (NetworkInterface item in vm.NetworkInterfaces.Where((NetworkInterface x) => x.PrivateIpAddressVersion != "IPv6").ToList())
		{
			vm.NetworkInterfaces.Remove(item);
			item.AzureVirtualMachineId = null;
			subItemsToValidate.Add(new RollbackEntry(vm, () => item.AzureVirtualMachineId == null, delegate(int id)
			{
				item.AzureVirtualMachineId = id;
			}));
		}
	}

	/// <summary>
	/// True only for a non-null item with Id 0 that matches nothing in the collection by AreEqual;
	/// with a null collection, any such new item counts as unmatched.
	/// </summary>
	private static bool IdIs0IgnoreCase<T>(T? x, IEnumerable<T>? resourceGroupCollection) where T : AzureBaseType
	{
		if (x != null && x.Id == 0)
		{
			return !(resourceGroupCollection ?? Enumerable.Empty<T>()).Any((T e) => AreEqual(e, x));
		}
		return false;
	}

	/// <summary>
	/// Reference equality first. Otherwise only x's AzureId decides, compared ignoring case with
	/// the target's. Distinct objects are never equal when x's AzureId is blank.
	/// </summary>
	private static bool AreEqual(AzureBaseType? targetValue, AzureBaseType x)
	{
		if (targetValue == x)
		{
			return true;
		}
		if (!string.IsNullOrWhiteSpace(x.AzureId))
		{
			return StringExtensions.CaseInsensitiveEquals(x.AzureId, targetValue?.AzureId);
		}
		return false;
	}

	/// <summary>
	/// Counts entries whose HasValue() returns false; ValidateSubItems takes this count before
	/// calling SaveChanges.
	/// </summary>
	internal static int CountPending(IEnumerable<RollbackEntry> subItemsToValidate)
	{
		int num = 0;
		foreach (RollbackEntry subItemsToValidate2 in subItemsToValidate)
		{
			if (!subItemsToValidate2.HasValue())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Does nothing for an empty list; otherwise saves the shared context once and wraps any
	/// failure in a CustomException.
	/// </summary>
	private static void ValidateSubItems(List<RollbackEntry> subItemsToValidate, ContextManager contextManager)
	{
		if (subItemsToValidate.Count == 0)
		{
			return;
		}
		LogAzure($"ValidateSubItems for {subItemsToValidate.Count} subitems");
		try
		{
			int num = CountPending(subItemsToValidate);
			contextManager.Context.SaveChanges();
			if (num > 0)
			{
				LogAzure($"Fixes applied: {num} out of {subItemsToValidate.Count} SubItemsToValidate. Rest was still validated by previous saveChanges.", null, LogLevel.Warning);
			}
		}
		catch (Exception innerException)
		{
			throw new CustomException("Saving subItems after ValidateSubItems failed.", innerException);
		}
	}

	/// <summary>
	/// Gives the resource group an asset. If the IsExclusiveToDalteLor check on the group's asset,
	/// or on a new fallback, returns true, the group is only linked by id and no asset is saved.
	/// Otherwise an existing match or the fallback is stamped, then added or updated, and recorded
	/// as indirectly scanned.
	/// </summary>
	internal void UpsertResourceGroup(ResourceGroup resourceGroup, ICollection<ResourceGroup> previousRgs, bool hybridMode, DateTime now, IDbContext dbContext)
	{
		Asset? asset = resourceGroup.Asset;
		// Built only when the group has no asset; FindDuplicateAsset evaluates the closure over it
		// at once.
		Asset? fallbackAsset = asset == null ? CreateNewAsset(resourceGroup, now) : null;
		Asset? asset2 = asset ?? fallbackAsset;
		if (echoGroupManager.IsExclusiveToDalteLor(asset2?.AssetUnique, asset2?.IPAddress, asset2?.Mac, dbContext, out string value, out int? echoGroupHardwareId))
		{
			// Prefers the own asset's id, then the hardware id from the check; a null hardware id
			// becomes 0.
			int assetId = asset?.Id ?? echoGroupHardwareId.GetValueOrDefault();
			// E.g. no own asset and a null hardware id give 0, so the group keeps no asset link;
			// an own asset with Id 0 also lands here.
			if (assetId == 0)
			{
				LogAzure("Skipped Save for " + resourceGroup.Name + " with relatedUniqueId: " + value + " because Echo is not available and the external id is not registered to Ralvorix Agent.");
				return;
			}
			LogAzure("Skipped Save for " + resourceGroup.Name + " with relatedUniqueId: " + value + " because the external id is registered to Ralvorix Agent.");
			resourceGroup.AssetId = assetId;
			// Clearing the navigation stops the group from saving the asset object, while AssetId
			// still links it.
			resourceGroup.Asset = null;
			indirectScanRepository.AddOrUpdateAndSave(assetId, ScannedBy.AzureVM, dbContext, now);
			return;
		}
		if (asset == null)
		{
			// A deleted previous group equal to this one by AreEqual lends its asset as the first
			// duplicate candidate.
			Asset? duplicateAsset = previousRgs.Where((ResourceGroup x) => AreEqual(x, resourceGroup)).Select((ResourceGroup x) => x.Asset).FirstOrDefault();
			asset = FindDuplicateAsset(duplicateAsset, () => fallbackAsset, dbContext, hybridMode, now);
		}
		SetAssetValues(asset, now);
		if (asset.Id == 0)
		{
			LogAzure("Add Asset for resource " + resourceGroup.Name);
			assetRepository.AddAndSave(asset, dbContext);
			// Only newly added assets get the tracking row; it uses asset.Id as read after
			// AddAndSave.
			AddAssetAsCreatedByAzureScannerToItemTracking(asset.Id, dbContext);
		}
		else
		{
			LogAzure("Update Asset for resource " + resourceGroup.Name);
			assetRepository.UpdateAndSave(asset, dbContext);
		}
		indirectScanRepository.AddOrUpdateAndSave(asset.Id, ScannedBy.AzureVM, dbContext, now);
		resourceGroup.Asset = asset;
	}

	/// <summary>
	/// Applies the group's asset flow to each virtual machine, plus MAC handling. Existing assets
	/// have their MAC rows synced, and each saved or linked machine has its MACs marked seen for
	/// AzureVM. Interfaces repeating an AzureId are swapped out first.
	/// </summary>
	internal void UpsertVirtualMachines(ResourceGroup resourceGroup, ICollection<ResourceGroup> previousRgs, bool hybridMode, DateTime now, IDbContext dbContext)
	{
		// Shared by all machines of the group and keyed ignoring case, so an AzureId seen on an
		// earlier machine also counts as a duplicate on a later one.
		Dictionary<string, NetworkInterface> vmNetworkInterfaces = new Dictionary<string, NetworkInterface>(StringComparer.OrdinalIgnoreCase);
		foreach (AzureVirtualMachine item in resourceGroup.VirtualMachines)
		{
			List<(NetworkInterface ni, NetworkInterface value)> cleanupActions = new List<(NetworkInterface ni, NetworkInterface value)>();
			foreach (NetworkInterface item2 in item.NetworkInterfaces ?? Enumerable.Empty<NetworkInterface>())
			{
				if (!string.IsNullOrWhiteSpace(item2.AzureId))
				{
					if (vmNetworkInterfaces.TryGetValue(item2.AzureId, out NetworkInterface? value2))
					{
						LogAzure("Multiple NetworkInterface objects with same AzureId were found. About to cleanup one that will be saved by the last one found in the same VM. " + item2.Name + " " + item2.AzureId + " on " + item.Name, null, LogLevel.Warning);
						// The later duplicate is replaced in the list by a clone of the first one
						// seen. The swap waits until this loop has finished, because the list
						// can't change while it is enumerated.
						NetworkInterface clone = value2.Clone();
						cleanupActions.Add((item2, clone));
					}
					else
					{
						vmNetworkInterfaces[item2.AzureId] = item2;
					}
				}
			}
			foreach ((NetworkInterface ni, NetworkInterface value) cleanupAction in cleanupActions)
			{
				// Reached only when NetworkInterfaces is non-null, since otherwise no actions were
				// queued; an index of -1 is skipped.
				int num = item.NetworkInterfaces.IndexOf(cleanupAction.ni);
				if (num >= 0)
				{
					item.NetworkInterfaces[num] = cleanupAction.value;
				}
			}
			Asset? asset = item.Asset;
			Asset? createdAsset = asset == null ? CreateNewAsset(item, resourceGroup.SubscriptionId, now) : null;
			Asset? asset2 = asset ?? createdAsset;
			if (echoGroupManager.IsExclusiveToDalteLor(asset2?.AssetUnique, asset2?.IPAddress, asset2?.Mac, dbContext, out string value, out int? echoGroupHardwareId))
			{
				int assetId = asset?.Id ?? echoGroupHardwareId.GetValueOrDefault();
				// Unlike the group path, a 0 id here skips only this machine, and the loop moves
				// to the next one.
				if (assetId == 0)
				{
					LogAzure("Skipped Save for " + item.Name + " with relatedUniqueId: " + value + " because Echo is not available and the external id is not registered to Ralvorix Agent.");
				}
				else
				{
					LogAzure("Skipped Save for " + item.Name + " with relatedUniqueId: " + value + " because the external id is registered to Ralvorix Agent.");
					item.AssetId = assetId;
					item.Asset = null;
					indirectScanRepository.AddOrUpdateAndSave(assetId, ScannedBy.AzureVM, dbContext, now);
					assetMacAddressRepository.MarkLastSeenByScanType(item.GetMacAddresses(), ScannedBy.AzureVM, wasFound: true, dbContext);
				}
				continue;
			}
			if (asset == null)
			{
				// The candidate comes from any machine in the deleted previous groups that equals
				// this machine by AreEqual.
				Asset? duplicateAsset = previousRgs.SelectMany((ResourceGroup x) => x.VirtualMachines).Where((AzureVirtualMachine x) => AreEqual(x, item)).Select((AzureVirtualMachine x) => x.Asset).FirstOrDefault();
				asset = FindDuplicateAsset(duplicateAsset, () => createdAsset, dbContext, hybridMode, now);
			}
			SetAssetValues(asset, now);
			if (asset.Id == 0)
			{
				LogAzure("Add Asset for resource " + item.Name);
				assetRepository.AddAndSave(asset, dbContext);
				AddAssetAsCreatedByAzureScannerToItemTracking(asset.Id, dbContext);
			}
			else
			{
				LogAzure("Update Asset for resource " + item.Name);
				// Runs before UpdateAndSave so MAC additions ride along with this update, while
				// removals are deleted right away.
				ValidateMacAddresses(asset, item.GetMacAddresses(), dbContext);
				assetRepository.UpdateAndSave(asset, dbContext);
			}
			indirectScanRepository.AddOrUpdateAndSave(asset.Id, ScannedBy.AzureVM, dbContext, now);
			assetMacAddressRepository.MarkLastSeenByScanType(item.GetMacAddresses(), ScannedBy.AzureVM, wasFound: true, dbContext);
			item.Asset = asset;
		}
	}

	private void AddAssetAsCreatedByAzureScannerToItemTracking(int assetId, IDbContext context)
	{
		IDbConnection connection = ((DbContext)context).Database.GetDbConnection();
		db.ExecuteNonQuery(connection, @"insert into ItemTracking(itemId, type, action, fieldName, oldValue, newValue, scanDateTime, userName, proxyServer, categoryType, categoryID, categorySubType)
values(@assetId, 1, 4, 'A020', '', 'Scanned by Azure Scanner (Agentless)', getdate(), 'Azure Scanner', @@SERVERNAME, 0, '', '');", new IDbDataParameter[] { new SqlParameter("@assetId", assetId) });
	}

	/// <summary>
	/// Syncs the asset's MAC rows to the scanned list, ignoring case. E.g. stored AA and BB against
	/// scanned bb and CC: AA is removed and deleted at once, BB stays, and CC is added flagged with
	/// AzureVM and saved with the asset later.
	/// </summary>
	private void ValidateMacAddresses(Asset asset, IReadOnlyCollection<string> macAddresses, IDbContext c)
	{
		// ToList snapshots the removals so AssetMacAddresses can change inside the loop.
		foreach (AssetMacAddress item in asset.AssetMacAddresses.Where((AssetMacAddress x) => !macAddresses.Any((string m) => StringExtensions.CaseInsensitiveEquals(x.Mac, m))).ToList())
		{
			asset.AssetMacAddresses.Remove(item);
			assetMacAddressRepository.RemoveAndSave(item, c);
		}
		List<string> currentMacAddresses = asset.AssetMacAddresses.Select((AssetMacAddress x) => x.Mac).ToList();
		foreach (string item2 in macAddresses.Where((string x) => !currentMacAddresses.Any((string m) => StringExtensions.CaseInsensitiveEquals(x, m))))
		{
			asset.AssetMacAddresses.Add(new AssetMacAddress
			{
				Mac = item2,
				FoundByLastScanTypeBitmask = ScannedBy.AzureVM
			});
		}
	}

	/// <summary>
	/// Finds an existing asset matching the new one and merges scanned values into it; with no
	/// match it returns the new asset. getNewAsset is called at once.
	/// </summary>
	private Asset FindDuplicateAsset(Asset? duplicateCandidate, Func<Asset> getNewAsset, IDbContext c, bool hybridMode, DateTime now)
	{
		Asset newAsset = getNewAsset();
		// Lookup order: matched previous asset, then the unique key, then a non-blank MAC.
		Asset? asset = duplicateCandidate ?? assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, c) ?? ((!string.IsNullOrWhiteSpace(newAsset.Mac)) ? assetRepository.GetAssetByMacAddress(newAsset.Mac, c) : null);
		if (asset != null)
		{
			// Name, type and domain are merged unless the new asset is an Azure VM and the stored
			// one is LINUX or has type -1.
			if (newAsset.Assettype != AssetTypes.AZUREVM || (asset.Assettype != AssetTypes.LINUX && (int)asset.Assettype != -1))
			{
				if (string.IsNullOrWhiteSpace(asset.AssetName) || asset.AssetName.ToIpAddress() != null)
				{
					asset.AssetName = Utils.GetValueToAssign<string>(asset.AssetName, newAsset.AssetName, asset.AssetNameLock);
				}
				asset.Assettype = Utils.GetValueToAssign<AssetTypes>(asset.Assettype, newAsset.Assettype, asset.AssetTypeLock, allowNewNull: true);
				asset.Domain = Utils.GetValueToAssign(asset.Domain, newAsset.Domain, false, allowNewNull: true);
			}
			// Read on every call. Only the exact string "true" counts, and a missing key counts as
			// off.
			bool echoIsActive = (ConfigurationManager.AppSettings["Echo.IsActive"] ?? string.Empty) == "true";
			if (((string.IsNullOrWhiteSpace(asset.IPAddress) || echoIsActive) && !string.IsNullOrWhiteSpace(newAsset.IPAddress)) || (asset.IPAddress?.ToIpAddress()?.IsPublic() == true && newAsset.IPAddress?.ToIpAddress()?.IsPrivate() == true))
			{
				asset.IPAddress = newAsset.IPAddress;
				asset.IPNumeric = newAsset.IPNumeric;
			}
			asset.SiteID = Utils.GetValueToAssign(asset.SiteID, newAsset.SiteID, false, allowNewNull: true);
			asset.Mac = Utils.GetValueToAssign(asset.Mac, newAsset.Mac, false, allowNewNull: true);
			asset.Description = Utils.GetValueToAssign(asset.Description, newAsset.Description, asset.Descriptionlock, allowNewNull: true);
			asset.OScode = Utils.GetValueToAssign(asset.OScode, newAsset.OScode, false, allowNewNull: true);
			asset.Version = Utils.GetValueToAssign(asset.Version, newAsset.Version, false, allowNewNull: true);
			asset.Memory = Utils.GetValueToAssign(asset.Memory, newAsset.Memory, false, allowNewNull: true);
			asset.NrProcessors = Utils.GetValueToAssign(asset.NrProcessors, newAsset.NrProcessors, false, allowNewNull: true);
			// HostType is filled only while missing or Unknown, and the new asset's Unknown is not
			// copied over.
			if (!asset.HostType.HasValue || asset.HostType == HostType.Unknown)
			{
				HostType? hostType = newAsset.HostType;
				HostType hostType2 = HostType.Unknown;
				if (!(hostType.GetValueOrDefault() == hostType2 & hostType.HasValue))
				{
					asset.HostType = newAsset.HostType;
				}
			}
			// Only the first AssetCustom of each asset is merged, and only when both assets have
			// one.
			if (asset.AssetCustom?.Any() == true && newAsset.AssetCustom?.Any() == true)
			{
				AssetCustom assetCustom = asset.AssetCustom[0];
				AssetCustom assetCustom2 = newAsset.AssetCustom[0];
				// hybridMode comes from SaveResourceGroups; CanChangeStateOnRescan must also
				// accept the current state.
				if (hybridMode && scanConfig.CanChangeStateOnRescan(assetCustom.State))
				{
					LogAzure("Changing state to managed after azure rescan.");
					assetCustom.State = 1;
				}
				assetCustom.Manufacturer = Utils.GetValueToAssign(assetCustom.Manufacturer, assetCustom2.Manufacturer, assetCustom.ManufacturerLock, allowNewNull: true);
				assetCustom.SystemSku = Utils.GetValueToAssign(assetCustom.SystemSku, assetCustom2.SystemSku, assetCustom.LockSystemSku, allowNewNull: true);
				assetCustom.PurchaseDate = Utils.GetValueToAssign(assetCustom.PurchaseDate, assetCustom2.PurchaseDate, assetCustom.PurchaseDateLock, allowNewNull: true);
				assetCustom.Warrantydate = Utils.GetValueToAssign(assetCustom.Warrantydate, assetCustom2.Warrantydate, assetCustom.WarrantyDateLock, allowNewNull: true);
				assetCustom.Contact = Utils.GetValueToAssign(assetCustom.Contact, assetCustom2.Contact, assetCustom.ContactLock, allowNewNull: true);
				assetCustom.Model = Utils.GetValueToAssign(assetCustom.Model, assetCustom2.Model, assetCustom.ModelLock, allowNewNull: true);
				assetCustom.Serialnumber = Utils.GetValueToAssign(assetCustom.Serialnumber, assetCustom2.Serialnumber, assetCustom.SerialnumberLock, allowNewNull: true);
				// Ignores the serial lock: any non-empty scanned serial is kept here.
				assetCustom.SerialNumberScanned = (string.IsNullOrEmpty(assetCustom2.Serialnumber) ? assetCustom.SerialNumberScanned : assetCustom2.Serialnumber);
				assetCustom.Location = Utils.GetValueToAssign(assetCustom.Location, assetCustom2.Location, assetCustom.LocationLock, allowNewNull: true);
				assetCustom.Lastchanged = now;
			}
			// Scanned operating systems are added only when the stored asset has none.
			if (asset.Operatingsystems.IsNullOrEmpty() && !newAsset.Operatingsystems.IsNullOrEmpty())
			{
				asset.Operatingsystems.AddRange(newAsset.Operatingsystems);
			}
		}
		else
		{
			LogAzure("Asset with unique [" + newAsset.AssetUnique + "] not found in database. Adding new asset.");
		}
		// A stored match keeps its nonzero Id, so the caller updates it; the new asset has Id 0
		// and is added.
		return asset ?? newAsset;
	}

	/// <summary>
	/// Stamps scan bookkeeping on every asset about to be saved, whether found or new.
	/// </summary>
	private void SetAssetValues(Asset asset, DateTime lastSaved)
	{
		asset.LastSaved = lastSaved;
		asset.LastChanged = lastSaved;
		asset.Scanserver = scanConfig.ThisServer;
		asset.ServiceVersion = scanConfig.ServiceVersion;
		// OR keeps the bits set by other scan types.
		asset.ScannedBy |= ScannedBy.AzureVM;
		if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.AzureVM))
		{
			asset.Lastseen = lastSaved;
			asset.Lasttried = lastSaved;
		}
		if (!asset.HostType.HasValue || asset.HostType == HostType.Unknown)
		{
			asset.HostType = HostType.VM;
		}
		// Uses decimal.TryParse with the current culture; a non-numeric SiteId leaves SiteID
		// unchanged.
		if (decimal.TryParse(scanConfig.SiteId, out var result))
		{
			asset.SiteID = result;
		}
	}

	/// <summary>
	/// The unique key joins subscription and group name, e.g. "s1" and "rg-web" give
	/// "s1_AzureScan_rg-web".
	/// </summary>
	private static Asset CreateNewAsset(ResourceGroup resourceGroup, DateTime now)
	{
		Asset asset = new Asset
		{
			AssetUnique = resourceGroup.SubscriptionId + "_AzureScan_" + resourceGroup.Name,
			AssetName = resourceGroup.Name,
			LocationID = -1,
			Assettype = AssetTypes.AZURERESOURCEGROUP
		};
		SetDefaultForPropertiesAndCustom(asset, now);
		// Must follow SetDefaultForPropertiesAndCustom, which replaces AssetCustom with a fresh
		// single entry.
		asset.AssetCustom[0].Manufacturer = "Azure";
		return asset;
	}

	/// <summary>
	/// Builds a new VM asset from the machine's data. Windows machines get a domain and a unique
	/// key built from the plain VM name. Other machines get an empty domain and the name prefixed
	/// by the subscription, e.g. "s1_vm01".
	/// </summary>
	private Asset CreateNewAsset(AzureVirtualMachine vm, string? subscriptionId, DateTime now)
	{
		Asset asset = new Asset
		{
			AssetName = vm.Name,
			IPAddress = vm.GetIpAddress(),
			Mac = vm.GetMacAddress(),
			AssetMacAddresses = (from x in vm.GetMacAddresses()
				where !string.IsNullOrWhiteSpace(x)
				select new AssetMacAddress
				{
					Mac = x
				}).ToList(),
			OScode = StringHelpers.GetWindowsOsCode(vm.OsVersion),
			Memory = vm.MemoryInMb,
			NrProcessors = vm.NumberOfCores,
			Assettype = AssetTypes.AZUREVM
		};
		SetDefaultForPropertiesAndCustom(asset, now);
		int? locationId = scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
		// A missing or 0 location id becomes -1.
		asset.LocationID = locationId is null or 0 ? -1 : locationId.Value;
		asset.IPNumeric = PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(asset.IPAddress);
		asset.AssetCustom[0].SystemSku = vm.DiskImageSku;
		asset.AssetCustom[0].Manufacturer = "Azure";
		asset.Operatingsystems.Add(new PrineMex.Domain.OperatingSystem
		{
			Caption = vm.OsName
		});
		if (StringExtensions.CaseInsensitiveEquals(vm.OsType, "Windows"))
		{
			// The first non-blank DnsSettings among the interfaces, or "unknown" when there is
			// none.
			asset.Domain = (from x in (vm.NetworkInterfaces ?? Enumerable.Empty<NetworkInterface>()).Where((NetworkInterface x) => !string.IsNullOrWhiteSpace(x.DnsSettings)).Select((NetworkInterface x) => x.DnsSettings)
				where !string.IsNullOrWhiteSpace(x)
				select x).DefaultIfEmpty("unknown").FirstOrDefault();
			Asset.CreateAssetUniqueModel model = new Asset.CreateAssetUniqueModel
			{
				AssetType = asset.Assettype,
				Domain = asset.Domain,
				AssetName = vm.Name,
				Mac = asset.Mac,
				Ip = asset.IPAddress,
				Manufacturer = "Azure",
				HostType = HostType.VM
			};
			asset.AssetUnique = Asset.CreateAssetUnique(model);
		}
		else
		{
			Asset.CreateAssetUniqueModel model2 = new Asset.CreateAssetUniqueModel
			{
				AssetType = asset.Assettype,
				Domain = string.Empty,
				AssetName = subscriptionId + "_" + vm.Name,
				Mac = asset.Mac,
				Ip = asset.IPAddress,
				Manufacturer = "Azure",
				HostType = HostType.VM
			};
			asset.AssetUnique = Asset.CreateAssetUnique(model2);
		}
		return asset;
	}

	/// <summary>
	/// Clears the locks, sets host type VM, and replaces AssetCustom with one entry whose State is
	/// 1; callers set AssetCustom[0] fields only after this.
	/// </summary>
	private static void SetDefaultForPropertiesAndCustom(Asset asset, DateTime now)
	{
		asset.ManualMAC = false;
		asset.AssetTypeLock = false;
		asset.HostType = HostType.VM;
		asset.Firstseen = now;
		asset.AssetCustom = new List<AssetCustom>
		{
			new AssetCustom
			{
				State = 1
			}
		};
	}

	/// <summary>
	/// Clears ScanNow on every Azure target of the given server and saves once, using the factory
	/// passed in rather than the injected one.
	/// </summary>
	public void Interrupt(string scanServer, IAzureScanningTargetRepository azureScanningTargetRepository, IDbContextFactory dbContextFactory)
	{
		LogAzure("Rescan Interrupted");
		using IDbContext dbContext = dbContextFactory.Create(917, LogHelpers.CurrentMethodName(), LogHelpersPerformance.CurrentClassName());
		foreach (AzureScanningTarget item in azureScanningTargetRepository.GetByServerName(scanServer, dbContext))
		{
			item.ScanNow = false;
		}
		dbContext.SaveChanges();
	}

	private static void LogAzure(string message, Exception? customException = null, LogLevel logLevel = LogLevel.Debug)
	{
		if (shouldBeLogged)
		{
			Logger.LogSection(LogSection.Azure, logLevel, customException, message, LoggingType.Service);
		}
	}

	internal sealed partial class RollbackEntry
	{
		/// <summary>
		/// The security group, disk or machine whose link the collector cleared.
		/// </summary>
		private readonly AzureBaseType subItem;

		/// <summary>
		/// Closure over the cleared link, built by the collector.
		/// </summary>
		private readonly Func<bool> getValue;

		/// <summary>
		/// Writes an id into the foreign key that the collector cleared.
		/// </summary>
		private readonly Action<int> updateValue;

		public RollbackEntry(AzureBaseType subItem, Func<bool> getValue, Action<int> updateValue)
		{
			this.subItem = subItem;
			this.getValue = getValue;
			this.updateValue = updateValue;
		}
	}
}
