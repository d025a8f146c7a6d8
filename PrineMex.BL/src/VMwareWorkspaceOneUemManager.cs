using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Text;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.VMwareWorkspaceOneUem;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.Domain.VMwareWorkspaceOneUem.Dto;
using PrineMex.DL;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.IBL.VMwareWorkspaceOneUem;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.BL
{
	/// <summary>
	/// All dependencies are injected and held in readonly fields, and the class keeps no other
	/// state, so everything a scan needs passes through parameters and the database.
	/// </summary>
	[System.CLSCompliant(false)]
	public class VMwareWorkspaceOneUemManager : IVMwareWorkspaceOneUemManager
	{
		#region Fields
		/// <summary>
		/// Calls the remote UEM API: ScanTarget uses it for full scans, SaveDevicesAsAssets for
		/// one-device rescans, and IsValidCredential for credential checks.
		/// </summary>
		private readonly IVMwareWorkspaceOneUemServiceAgent serviceAgent;
		/// <summary>
		/// The four UEM repositories hold organization groups, devices, users and applications.
		/// Devices reference users and groups by Id, and applications reference devices, which
		/// fixes the insert order in ProcessOrganizationGroup.
		/// </summary>
		private readonly IVMwareWorkspaceOneUemOrganizationGroupRepository organizationGroupRepository;
		private readonly IVMwareWorkspaceOneUemDeviceRepository deviceRepository;
		private readonly IVMwareWorkspaceOneUemUserRepository userRepository;
		private readonly IVMwareWorkspaceOneUemApplicationRepository applicationRepository;
		/// <summary>
		/// Asset tables shared with other scanners; in this class assets are only read, added or
		/// updated, never removed.
		/// </summary>
		private readonly IAssetRepository assetRepository;
		private readonly IAssetGroupRepository assetGroupRepository;
		/// <summary>
		/// Supplies this server's name, site id, service version, credentials, the excluded asset
		/// types, and the switches for last-seen stamping and state resets on rescan.
		/// </summary>
		private readonly IScanConfig scanConfig;
		/// <summary>
		/// Used for every context created here; Interrupt is the exception and takes its own
		/// factory.
		/// </summary>
		private readonly IDbContextFactory dbContextFactory;
		private readonly IScanHistory scanHistory;
		private readonly IDateTimeService dateTimeService;
		private readonly IAssetMacAddressRepository assetMacAddressRepository;
		private readonly IIndirectScanRepository indirectScanRepository;
		/// <summary>
		/// Its IsExclusiveToDalteLor decides from an asset's unique key, IP and MAC whether that
		/// asset is DalteLor-owned. It is used at three points, so such devices are linked to the
		/// asset instead of merged into it.
		/// </summary>
		private readonly IEchoGroupManager echoGroupManager;
		#endregion
		#region Public
		/// <summary>
		/// Every dependency is checked before any is assigned, so a missing one fails construction
		/// with an ArgumentNullException naming that parameter.
		/// </summary>
		public VMwareWorkspaceOneUemManager(IVMwareWorkspaceOneUemServiceAgent vmwareWorkspaceOneUemServiceAgent, IVMwareWorkspaceOneUemOrganizationGroupRepository vmwareWorkspaceOneUemOrganizationGroupRepository, IVMwareWorkspaceOneUemDeviceRepository vmwareWorkspaceOneUemDeviceRepository, IVMwareWorkspaceOneUemUserRepository vmwareWorkspaceOneUemUserRepository, IVMwareWorkspaceOneUemApplicationRepository vmwareWorkspaceOneUemApplicationRepository, IAssetRepository assetRepository, IAssetGroupRepository assetGroupRepository, IScanConfig scanConfig, IAssetMacAddressRepository assetMacAddressRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IIndirectScanRepository indirectScanRepository, IScanHistory scanHistory, IEchoGroupManager echoGroupManager)
		{
			if (vmwareWorkspaceOneUemServiceAgent is null) throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemServiceAgent));
			if (vmwareWorkspaceOneUemOrganizationGroupRepository is null) throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemOrganizationGroupRepository));
			if (vmwareWorkspaceOneUemDeviceRepository is null) throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemDeviceRepository));
			if (vmwareWorkspaceOneUemUserRepository is null) throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemUserRepository));
			if (vmwareWorkspaceOneUemApplicationRepository is null) throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemApplicationRepository));
			if (assetRepository is null) throw new ArgumentNullException(nameof(assetRepository));
			if (assetGroupRepository is null) throw new ArgumentNullException(nameof(assetGroupRepository));
			if (scanConfig is null) throw new ArgumentNullException(nameof(scanConfig));
			if (dbContextFactory is null) throw new ArgumentNullException(nameof(dbContextFactory));
			if (dateTimeService is null) throw new ArgumentNullException(nameof(dateTimeService));
			if (assetMacAddressRepository is null) throw new ArgumentNullException(nameof(assetMacAddressRepository));
			if (indirectScanRepository is null) throw new ArgumentNullException(nameof(indirectScanRepository));
			if (scanHistory is null) throw new ArgumentNullException(nameof(scanHistory));
			if (echoGroupManager is null) throw new ArgumentNullException(nameof(echoGroupManager));
			
			this.serviceAgent = vmwareWorkspaceOneUemServiceAgent;
			this.organizationGroupRepository = vmwareWorkspaceOneUemOrganizationGroupRepository;
			this.deviceRepository = vmwareWorkspaceOneUemDeviceRepository;
			this.userRepository = vmwareWorkspaceOneUemUserRepository;
			this.applicationRepository = vmwareWorkspaceOneUemApplicationRepository;
			this.assetRepository = assetRepository;
			this.assetGroupRepository = assetGroupRepository;
			this.scanConfig = scanConfig;
			this.dbContextFactory = dbContextFactory;
			this.dateTimeService = dateTimeService;
			this.assetMacAddressRepository = assetMacAddressRepository;
			this.indirectScanRepository = indirectScanRepository;
			this.scanHistory = scanHistory;
			this.echoGroupManager = echoGroupManager;

		}

		/// <summary>
		/// Rescans one stored device by its asset Id and returns true only when ProcessScanResult
		/// succeeds. A missing asset, a missing device row, no credential or any exception gives
		/// false, and exceptions are logged here, not rethrown.
		/// </summary>
		public bool RescanAsset(int myAssetAssetIdNumeric)
		{
			ExceptionMessage($"Rescan asset: {myAssetAssetIdNumeric}", null, LogLevel.DEBUG);
			try
			{
				using ContextManager contextManager = new ContextManager(this.dbContextFactory, null, null);
				// The asset row must exist first; the device row is then looked up under the same
				// Id.
				if (this.assetRepository.FindById(myAssetAssetIdNumeric, contextManager.Context) is null)
				{
					ExceptionMessage($"Asset with id {myAssetAssetIdNumeric} was not found in the asset table, skipping this asset", null, LogLevel.DEBUG);
					return false;
				}

				// This asset must be a VMwareWorkspaceOneUemDevice, because that's the only way we can arrive at this call
				var vmwareWorkspaceOneUemDevice = this.deviceRepository.FindByAssetId(myAssetAssetIdNumeric, contextManager.Context);
				if (vmwareWorkspaceOneUemDevice is null)
				{
					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Asset with id {myAssetAssetIdNumeric} was not found in the VMwareWorkspaceOneUemDevice table");
					return false;
				}

				// SaveDevicesAsAssets calls the remote API for this one device and writes through
				// contextManager.Context; SaveChanges then commits whatever is still pending on
				// that context.
				var saveDevicesAsAssetsResult = SaveDevicesAsAssets(vmwareWorkspaceOneUemDevice, contextManager.Context);
				contextManager.SaveChanges();
				return saveDevicesAsAssetsResult;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.ERROR, ex, $"Error rescaning asset: {myAssetAssetIdNumeric}");
			}

			return false;
		}

		/// <summary>
		/// Scans one server with the given key, URL and API key and returns the service agent's
		/// result, adjusted by the delta carry-forward below.
		/// </summary>
		public VMwareWorkspaceOneUemScanResult ScanTarget(string base64Key, string serverUrl, string apiKey)
		{
			// The lambda passed to Scan writes these two locals by capture, so they stay null
			// whenever the callback is not invoked or leaves through its early return.
			IReadOnlyDictionary<string, DeviceAppSnapshot>? deviceAppSnapshots = null;
			IReadOnlySet<int>? retainedGroupIds = null;
			var scanResult = this.serviceAgent.Scan(base64Key, serverUrl, apiKey, null, null,
				allDevices =>
				{
					// Only called on the delta path: receives all devices before metadata filtering.
					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.DEBUG,
						$"[Delta] Metadata filtering: {allDevices.Count} devices from workspace");

					// With no org groups from earlier scans there is nothing to compare against,
					// so the empty set is returned and both captured locals stay null, which turns
					// off the carry-forward.
					var existingOrgGroups = this.organizationGroupRepository.GetCurrentOrganizationGroups();
					if (existingOrgGroups.Count == 0)
					{
						Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.DEBUG,
							"[Delta] No prior org groups — skipping delta for this org.");
						return ExcludedConfig.EmptySet;
					}

					// Maps each known org group to its stored device UUIDs; their application
					// snapshots are loaded so CarryForwardApplications can draw on them after the
					// scan.
					var deviceUuidsByOrgGroupGuid = this.deviceRepository.GetDeviceUuidsByOrgGroupUuids(
						existingOrgGroups.Select(og => og.Uuid).ToList());

					deviceAppSnapshots = this.deviceRepository.GetAppSnapshotByDeviceUuids(deviceUuidsByOrgGroupGuid.Values);

					// Flattens all consolidated device UUIDs and drops case-insensitive
					// duplicates, so each device is queried once; for example [A, a, B] becomes
					// [A, B].
					var excludedDeviceUuids = deviceUuidsByOrgGroupGuid.Values
						.SelectMany(uuids => uuids.ConsolidatedDeviceUuids)
						.Select(d => d.Uuid)
						.Distinct(StringComparer.OrdinalIgnoreCase)
						.ToList();
					// Keeps the asset Ids of those devices whose asset type is in
					// ExcludedConfig.AssetTypeIds. The same set is stored for the carry-forward
					// and returned to the service agent.
					retainedGroupIds = this.deviceRepository.GetAssetIdsWithAssetTypes(excludedDeviceUuids, ExcludedConfig.AssetTypeIds);

					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.DEBUG,
						$"[Delta] Prior scan: {deviceAppSnapshots.Count} devices with snapshots, {retainedGroupIds.Count} excluded-type asset ID(s) for merge.");

					return retainedGroupIds;
				});

			// Both locals are set only when the callback ran past its early return; otherwise the
			// scan result is returned unchanged.
			if (deviceAppSnapshots is not null && retainedGroupIds is not null)
			{
				AirWatchDeltaPolicy.CarryForwardApplications(scanResult.Devices, retainedGroupIds, deviceAppSnapshots);
			}

			return scanResult;
		}

		/// <summary>
		/// Clears the ScanNow flag on every scanning target assigned to thisServer and saves once,
		/// using the factory passed in rather than the injected one.
		/// </summary>
		public void Interrupt(string thisServer, IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository, IDbContextFactory dbContextFactory)
		{
			ExceptionMessage("Cleanup of scantargets with ScanNow = true before restart.", null, LogLevel.DEBUG);
			using var context = dbContextFactory.Create();
			foreach (var vmwareWorkspaceOneUemScanningTarget in vmwareWorkspaceOneUemScanningTargetRepository.GetByServerName(thisServer, context))
			{
				vmwareWorkspaceOneUemScanningTarget.ScanNow = false;
			}

			context.SaveChanges();
		}

		/// <summary>
		/// Hands the credential check to the service agent and returns its result unchanged.
		/// </summary>
		public CredentialCheckResult IsValidCredential(SystemCredential credential)
		{
			return this.serviceAgent.IsValidCredential(credential);
		}

		// ------------------------------------------------------
		// Save devices and groups
		// ------------------------------------------------------
		/// <summary>
		/// Saves the organization groups of a scan file (FileImportManager's call) as a scan's, in a context of its own.
		/// </summary>
		public void HandleScanResult(List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups, bool scanFromTimeConstraint, bool scanRequestedByUser)
		{
			using IDbContext context = this.dbContextFactory.Create();
			// The context opened above is reused by the save through its ContextManager and is
			// disposed when this method returns.
			SaveVMwareWorkspaceOneUemOrganizationGroups(organizationGroups, context);
		}

		/// <summary>
		/// Replaces the stored data for the given groups. Prior device rows (by UUID) and prior
		/// users and group data (by group Id) are deleted first, then each group is processed and
		/// inserted afresh. The returned list has each group's user and device collections set to
		/// null by ProcessOrganizationGroup. Errors are logged and rethrown.
		/// </summary>
		public List<VMwareWorkspaceOneUemOrganizationGroup> SaveVMwareWorkspaceOneUemOrganizationGroups(List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups, IDbContext context)
		{
			try
			{
				using var contextManager = new ContextManager(this.dbContextFactory, context, null);
				// One database time stamps every group in this call, so all rows written here
				// share the same LastChanged.
				var now = this.dateTimeService.GetDatabaseDateTime();

				var organizationGroupUuids = organizationGroups.Select(og => og.Uuid).ToList();
				// Group Ids are read before the delete, since the delete commands take group Ids
				// rather than UUIDs.
				var existingOrganizationGroupIds = this.organizationGroupRepository.GetAllOrganizationGroupIdsByUuid(organizationGroupUuids, contextManager.Context);

				var devices = organizationGroups.SelectMany(og => og.VMwareWorkspaceOneUemDevices).Select(d => d.Uuid).Distinct().ToList();
				// This asset lookup goes through the device repository and runs before
				// DeleteUsersAndDevices removes those same device rows.
				var existing = this.deviceRepository.GetAssetsByUuids(devices, contextManager.Context);

				DeleteUsersAndDevices(existingOrganizationGroupIds, devices, contextManager.Context);
				
				foreach (var organizationGroup in organizationGroups)
				{
					// Groups are processed one at a time; ProcessOrganizationGroup clears the
					// change tracker at its end, so tracked entities do not pile up across groups.
					ProcessOrganizationGroup(context, organizationGroup, now, contextManager, existing);
				}

				return organizationGroups;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.ERROR, ex, "End VMwareWorkspaceOneUemManager save organization groups with errors.");
				throw;
			}
		}

		/// <summary>
		/// Links devices whose identity belongs to an LS Agent-discovered asset to that asset, removes them from the list and returns the asset ids.
		/// </summary>
		internal List<int> MarkDalteLorOwnedAssets(List<(VMwareWorkspaceOneUemDevice Device, Asset Asset)> list, IDbContext context)
		{
			// Claimed devices are gathered by case-insensitive UUID and removed from the caller's
			// list in one pass after the loop, since the list cannot change while it is
			// enumerated. Example: pairs for devices A, B and C where only B's asset is claimed
			// leave [A, C] in the list and return [B's asset Id].
			var claimedUuids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var assetIds = new List<int>();

			// Pairs with no asset or a blank AssetUnique are not checked and stay in the list.
			foreach (var (device, asset) in list.Where(x => !string.IsNullOrWhiteSpace(x.Asset?.AssetUnique)))
			{
				if (this.echoGroupManager.IsExclusiveToDalteLor(asset.AssetUnique, asset.IPAddress, asset.Mac, context, out var identity, out _))
				{
					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO,
						$"[VMwareDevice.path2] Device {device.DeviceFriendlyName} shares identity '{identity}' with an LS Agent-discovered asset — letting LS Agent own it (SampleScanMerge).");
					claimedUuids.Add(device.Uuid);
					assetIds.Add(asset.Id);
					device.SetDalteLorOwnedAsset(asset.Id); // Link the imported VMwareWorkspaceOneUemDevice to the Asset
				}
			}

			list.RemoveAll(x => claimedUuids.Contains(x.Device.Uuid));

			return assetIds;
		}

		/// <summary>
		/// Runs the full save for one group: filter devices, split them into matched and new
		/// assets, update or add those assets, record indirect scans, then insert the group, its
		/// users, devices and applications. The group Id is needed by users and devices, user Ids
		/// by devices, and device Ids by applications, which fixes the order. Errors are logged and
		/// rethrown.
		/// </summary>
		internal void ProcessOrganizationGroup(IDbContext context, VMwareWorkspaceOneUemOrganizationGroup organizationGroup, DateTime now, ContextManager contextManager, Dictionary<string, Asset> assetsByUnique)
		{
			try
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, "Start VMwareWorkspaceOneUemManager create organization group: " + organizationGroup.Name + ".");
				// Stamps LastChanged on the group and its children before filtering, so the
				// filtered devices keep their stamps.
				VerifyAndSetOrganizationGroup(organizationGroup, now);
				// Drops devices whose platform maps to an excluded asset type; they get no asset
				// and no device row in this group.
				organizationGroup.VMwareWorkspaceOneUemDevices = CreateDevicesWithOnlyCommon(organizationGroup);

				// Pairs each device with the asset found under its UUID, or null when there is
				// none; null marks a device that still needs a MAC-matched or new asset.
				var tuples = organizationGroup.VMwareWorkspaceOneUemDevices.Select(d => (Device: d, Asset: assetsByUnique.TryGetValue(d.Uuid, out var asset) ? asset : null)).ToList();

				// Removes claimed devices from tuples; their asset Ids still get an indirect scan
				// through ownedAssetIds.
				var ownedAssetIds = MarkDalteLorOwnedAssets(tuples, context);

				var existingAssets = tuples.Where(t => t.Asset is not null).ToList();
				var newDevices = tuples.Where(t => t.Asset is null).Select(t => t.Device).ToList();

				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Update {existingAssets.Count} existing assets of organization group {organizationGroup.Name}.");
				this.UpdateExistingAssets(context, now, contextManager, existingAssets);

				var assetIds = existingAssets.Select(t => t.Asset.Id).ToList();
				assetIds.AddRange(ownedAssetIds);

				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Save {newDevices.Count} new assets of organization group {organizationGroup.Name}.");
				// SyncDeviceAssets appends the Ids of matched and created assets to assetIds, and
				// returns the UUIDs of devices that would have become new assets but were claimed.
				var dalteLorOwnedUuids = this.SyncDeviceAssets(context, now, contextManager, newDevices, this.scanConfig.MakeActiveIndirect(ScannedBy.VMwareWorkspaceOneUem, true), assetIds);

				// Only those returned devices are taken out of the group's list, so they get no
				// device row. newDevices is a separate list, which SyncDeviceAssets trims itself.
				if (dalteLorOwnedUuids.Count > 0)
				{
					var excludedUuids = new HashSet<string>(dalteLorOwnedUuids, StringComparer.OrdinalIgnoreCase);
					organizationGroup.VMwareWorkspaceOneUemDevices.RemoveAll(d => excludedUuids.Contains(d.Uuid));
				}

				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, "Add VMwareWorkspaceOneUem indirect scans for organization group " + organizationGroup.Name + ".");
				// Every collected asset Id, whether updated, created or claimed, receives one
				// VMwareWorkspaceOneUem indirect-scan record dated now.
				this.indirectScanRepository.AddOrUpdateBulkAndSave(assetIds, ScannedBy.VMwareWorkspaceOneUem, contextManager.Context, now);

				var users = organizationGroup.VMwareWorkspaceOneUemUsers;
				var devices = organizationGroup.VMwareWorkspaceOneUemDevices;

				// Speed up mapping users to devices
				var devicesByUuid = devices 
					.ToLookup(device => device.VMwareWorkspaceOneUemUserUuid);
				// Save users and map devices users as navigation objects.
				users.ForEach(user =>
				{
					// ToLookup yields an empty sequence for a user with no devices, so no key
					// check is needed. Applications of devices whose user UUID matches no user are
					// left without one.
					foreach (var device in devicesByUuid[user.Uuid])
					{
						device.VMwareWorkspaceOneUemApplications.ForEach(d => d.VMwareWorkspaceOneUemUser = user);
					}
				});
				// With both collections cleared, AddAndSave inserts only the group row. Users and
				// devices were kept in locals first and are bulk-inserted below with the new Id.
				organizationGroup.VMwareWorkspaceOneUemUsers = null;
				organizationGroup.VMwareWorkspaceOneUemDevices = null;

				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, "Save VMwareWorkspaceOneUem users, devices and applications of organization group " + organizationGroup.Name + ".");

				var vmwareWorkspaceOneUemOrganizationGroupId = this.organizationGroupRepository.AddAndSave(organizationGroup, context).Id;

				this.SaveUsersAsVMwareWorkspaceOneUemUsers(contextManager, users, vmwareWorkspaceOneUemOrganizationGroupId);
				// Devices are saved after users because they look up user Ids by UUID from the
				// rows just inserted.
				this.SaveDevicesAsVMwareWorkspaceDevices(context, contextManager, users, devices, vmwareWorkspaceOneUemOrganizationGroupId);
				// Applications go last since they need the Ids of the devices just inserted.
				SaveApplications(context, contextManager, devices);
				
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Added {assetIds.Count} indirect VMwareWorkspaceOneUem to history scan");
				// Scan history is written on the raw connection of the same context, with the same
				// asset Ids as the indirect-scan records.
				this.scanHistory.LogScans(assetIds, ScanMethod.VMWARE_WORKSPACE_ONE_UEM, "BL.VMwareWorkspaceOneUemManager - Add VMwareWorkspaceOneUem devices", now, ((DbContext)contextManager.Context).Database.GetDbConnection());

				// Free memory
				((DbContext)contextManager.Context).ChangeTracker.Clear();
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.ERROR, e, "End VMwareWorkspaceOneUemManager.SaveVMwareWorkspaceOneUemOrganizationGroups with errors.");
				throw;
			}
		}

		// ------------------------------------------------------
		// End save devices and groups
		// ------------------------------------------------------
		private void SaveApplications(IDbContext context, ContextManager contextManager, List<VMwareWorkspaceOneUemDevice> devices)
		{
			// Applications arrive without a device Id. The devices were just bulk-inserted, so
			// their Ids are read back from the database by UUID and copied onto each device's
			// applications before those are inserted in chunks of 1000.
			Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, "Map VMwareWorkspaceOneUem applications to the saved devices.");

			var primaryDeviceUuids = devices.Select(d => d.Uuid);
			var secondaryReferenceDevices = this.deviceRepository.FindByAsNoTracking(d => primaryDeviceUuids.Contains(d.Uuid), context).ToList();
			// GroupBy before ToDictionary keeps a repeated UUID from throwing; the first row's Id
			// is taken.
			var deviceIdsBySecondary = secondaryReferenceDevices.GroupBy(d => d.Uuid).ToDictionary(v => v.Key, v => v.First().Id);
			
			// Map each device Uuid to the saved device Id for its applications
			foreach (var device in devices)
			{
				// The out value is the saved device's Id; a device with no saved row leaves its
				// applications' device Id untouched.
				if (deviceIdsBySecondary.TryGetValue(device.Uuid, out var userId))
				{
					device.VMwareWorkspaceOneUemApplications.ForEach(a => a.VMwareWorkspaceOneUemDeviceId = userId);
				}
			}

			var filteredApplicationsToAdd = devices.SelectMany(d => d.VMwareWorkspaceOneUemApplications).ToList();

			Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Save {filteredApplicationsToAdd.Count} VMwareWorkspaceOneUem applications.");

			// Chunks of 1000 bound the size of each bulk insert.
			foreach (var chunkedDevices in Utils.Chunk(filteredApplicationsToAdd, 1000))
			{
				this.applicationRepository.BulkInsertAndSave(chunkedDevices, contextManager.Context);
			}
		}

		/// <summary>
		/// Sets each device's user Id from the users just saved, matched by user UUID, and the
		/// group Id on every device, then bulk-inserts the devices in chunks of 1000. A device with
		/// a blank user UUID, or one matching no saved user, keeps its current user Id.
		/// </summary>
		private void SaveDevicesAsVMwareWorkspaceDevices(IDbContext context, ContextManager contextManager, List<VMwareWorkspaceOneUemUser> users, List<VMwareWorkspaceOneUemDevice> devices, int organiztationGroupId)
		{
			// Nuance: One single device matches typically 1 VMwareWorkspaceOneUemUser or no VMwareWorkspaceOneUemUser. This may happen when a device is not associated with a VMwareWorkspaceOneUemUser or when it was a device usable by everyone.
			Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Save {devices.Count} VMwareWorkspaceOneUemDevices");
			var uuids = users.Select(u => u.Uuid);
			// Speed up mapping
			var lookup = this.userRepository.FindByAsNoTracking(u => uuids.Contains(u.Uuid), context).ToList().GroupBy(v => v.Uuid).ToDictionary(v => v.Key, v => v.First().Id);

			foreach (var device in devices)
			{
				if (!string.IsNullOrWhiteSpace(device.VMwareWorkspaceOneUemUserUuid) && lookup.TryGetValue(device.VMwareWorkspaceOneUemUserUuid, out var user))
				{
					device.VMwareWorkspaceOneUemUserId = user;
				}

				device.VMwareWorkspaceOneUemOrganizationGroupId = organiztationGroupId;
			}


			foreach (var chunkedDevices in Utils.Chunk(devices, 1000))
			{
				this.deviceRepository.BulkInsertAndSave(chunkedDevices, contextManager.Context);
			}
		}

		/// <summary>
		/// Stamps the group Id on every user before bulk inserting them in chunks of 1000; users
		/// need no other Ids, so they can be saved first.
		/// </summary>
		private void SaveUsersAsVMwareWorkspaceOneUemUsers(ContextManager contextManager, List<VMwareWorkspaceOneUemUser> users, int organizationGroupId)
		{
			Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"Save {users.Count} VMwareWorkspaceOneUemUsers");
			users.ForEach(u => u.VMwareWorkspaceOneUemOrganizationGroupId = organizationGroupId);

			foreach (var chunkedUsers in Utils.Chunk(users, 1000))
			{
				this.userRepository.BulkInsertAndSave(chunkedUsers, contextManager.Context);
			}
		}

		/// <summary>
		/// Matches devices with no known asset to existing assets by unique key or MAC, or builds
		/// new assets, then saves both kinds. Ids of saved and matched assets are appended to the
		/// caller's assetIds, and claimed devices are removed from the caller's devices list.
		/// Returns the UUIDs of claimed devices that had no existing asset.
		/// </summary>
		internal List<string> SyncDeviceAssets(IDbContext context, DateTime scanTime, ContextManager contextManager, List<VMwareWorkspaceOneUemDevice> devices, bool useCache, List<int> assetIds)
		{
			// Two batch queries, one by unique key and one by MAC, replace a query per device;
			// devices without a MAC are left out of the MAC query.
			var assetUniques = devices.Select(CreateAssetUnique).ToList();
			var assetsByUnique = this.assetRepository.GetAssetsByAssetUniques(assetUniques, contextManager.Context);

			var toMacCheck = devices.Select(d => d.MacAddress).Where(mac => !string.IsNullOrWhiteSpace(mac)).ToList();

			var assetsByMac = this.assetRepository.GetAssetsByMacAddresses(toMacCheck, contextManager.Context);

			var deviceAssetPairs = new List<Tuple<VMwareWorkspaceOneUemDevice, Asset, bool>>();
			devices.ForEach(d =>
			{
				// Each triple holds the device, its asset (matched or newly built, so never null)
				// and whether that asset is new.
				deviceAssetPairs.Add(SaveDeviceAsAssetIndirect(d, scanTime, useCache, assetsByUnique, assetsByMac));
			});

			var assetIndirectDevices = new List<string>();
			var dalteLorOwnedPairs = new List<Tuple<VMwareWorkspaceOneUemDevice, Asset, bool>>();
			var toHasChangesWithOrphans = deviceAssetPairs.Where(t => t.Item2 is not null).ToList();

			if (toHasChangesWithOrphans.Count > 0)
			{
				foreach (var tuple in toHasChangesWithOrphans)
				{
					var assetAssetUnique = tuple.Item2;
					// For a new asset the check uses the freshly built key, IP and MAC; for a
					// matched asset it uses the stored values.
					if (assetAssetUnique is not null && this.echoGroupManager.IsExclusiveToDalteLor(assetAssetUnique.AssetUnique, assetAssetUnique.IPAddress, assetAssetUnique.Mac, contextManager.Context, out var identity, out _))
					{
						// A claimed new asset is dropped and its device UUID returned, so no
						// second asset is created beside the claimed one. A claimed matched asset
						// is linked to the device and still gets an indirect scan.
						if (tuple.Item3)
						{
							Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO,
								$"[VMwareDevice.path2] Device {tuple.Item1.DeviceFriendlyName} shares identity '{identity}' with an LS Agent-discovered asset — no new asset is created.");
							assetIndirectDevices.Add(tuple.Item1.Uuid);
						}
						else
						{
							Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO,
								$"[VMwareDevice.path2] Device {tuple.Item1.DeviceFriendlyName} shares identity '{identity}' with an LS Agent-discovered asset — letting LS Agent own it (SampleScanMerge).");
							tuple.Item1.SetDalteLorOwnedAsset(assetAssetUnique.Id);
							assetIds.Add(assetAssetUnique.Id);
						}

						dalteLorOwnedPairs.Add(tuple);
					}
				}
			}

			if (dalteLorOwnedPairs.Count > 0)
			{
				// Claimed devices are removed by UUID, case-insensitively, from both the triples
				// and the caller's devices list.
				var existingMacs = new HashSet<string>(dalteLorOwnedPairs.Select(t => t.Item1.Uuid), StringComparer.OrdinalIgnoreCase);
				deviceAssetPairs.RemoveAll(t => existingMacs.Contains(t.Item1.Uuid));
				devices.RemoveAll(d => existingMacs.Contains(d.Uuid));
			}

			// New assets get the standard indirect-scan fields before their first save.
			var deviceToSaveAssets = deviceAssetPairs.Where(t => t.Item3).ToList();
			var newAssets = deviceToSaveAssets.Select(t => t.Item2).ToList();
			newAssets.ForEach(a => this.UpdateAssetForIndirectScans(a, scanTime));

			if (newAssets.Count > 0)
			{
				foreach (var chunkedAssets in Utils.Chunk(newAssets, 1000))
				{
					// After the insert, Ids are read back untracked by AssetUnique and copied onto
					// the asset objects, so the Ids used below come from the database.
					this.assetRepository.AddRangeAndSave(chunkedAssets, contextManager.Context);
				}

				var uniques = deviceAssetPairs.Where(t => t.Item3).Select(t => t.Item2.AssetUnique).ToList();
				// A repeated AssetUnique resolves to the first Id found.
				var assetIdsByUnique = this.assetRepository.FindByAsNoTracking(s => uniques.Contains(s.AssetUnique), contextManager.Context).ToList().GroupBy(g => g.AssetUnique).ToDictionary(keySelector: g => g.Key, elementSelector: g => g.First().Id);

				deviceAssetPairs.Select(t => t.Item2).ForEach(a =>
				{
					if (a.AssetUnique is not null && assetIdsByUnique.TryGetValue(a.AssetUnique, out var assetId))
					{
						a.Id = assetId;
					}
				});
				// Only assets that received a positive Id join the default group; one whose key
				// was not found is skipped.
				this.AddAssetsToDefaultGroup(newAssets.Select(a => a.Id).Where(id => id > 0), contextManager.Context);
			}

			// Each new asset's Id goes into assetIds for the indirect-scan and history records,
			// and the device takes the asset's properties.
			foreach (var tuple in deviceToSaveAssets)
			{
				tuple.Deconstruct(out var device, out var assetFetched, out _);
				assetIds.Add(assetFetched.Id);
				device.SetAssetProperties(assetFetched);
			}

			var assetsToAdd = new List<string>();

			// Matched assets are stamped, have their MAC row reset, and lend their properties to
			// the device; the MACs seen are collected for one last-seen update.
			foreach (var tuple in deviceAssetPairs.Where(t => !t.Item3))
			{
				tuple.Deconstruct(out var device, out var assetActual, out _);
				assetIds.Add(assetActual.Id);
				UpdateAssetForIndirectScans(assetActual, scanTime);
				SynchronizeMacAddress(assetActual, device.MacAddress, assetsToAdd, context);
				device.SetAssetProperties(assetActual);
			}

			if (assetsToAdd.Count > 0)
			{
				this.assetMacAddressRepository.MarkLastSeenByScanType(assetsToAdd, ScannedBy.VMwareWorkspaceOneUem, true, context);
			}

			// Matched assets are bulk-updated in chunks of 1000; the new ones were already
			// inserted above.
			foreach (var chunkedStatusChanges in Utils.Chunk(deviceAssetPairs.Where(t => !t.Item3).Select(t => t.Item2), 1000))
			{
				this.assetRepository.BulkUpdateAndSave(chunkedStatusChanges, contextManager.Context);
			}

			return assetIndirectDevices;
		}

		/// <summary>
		/// Refreshes assets already linked to devices by UUID. It stamps them, fills a missing IP,
		/// resets the device's MAC row and copies asset properties to the device, then marks all
		/// seen MACs in one call and bulk-updates the assets in chunks of 1000.
		/// </summary>
		private void UpdateExistingAssets(IDbContext context, DateTime now, ContextManager contextManager, List<(VMwareWorkspaceOneUemDevice Device, Asset Asset)> list)
		{
			var seenMacAddresses = new List<string>();

			foreach (var pair in list)
			{
				var asset = pair.Asset;
				this.UpdateAssetForIndirectScans(asset, now);
				LinkIpMacById(asset, pair.Device);
				this.SynchronizeMacAddress(asset, pair.Device.MacAddress, seenMacAddresses, context);
				pair.Device.SetAssetProperties(asset);
			}

			if (seenMacAddresses.Count > 0)
			{
				this.assetMacAddressRepository.MarkLastSeenByScanType(seenMacAddresses, ScannedBy.VMwareWorkspaceOneUem, true, context);
			}

			foreach (var chunkedAssets in Utils.Chunk(list.Select(x => x.Asset), 1000))
			{
				this.assetRepository.BulkUpdateAndSave(chunkedAssets, contextManager.Context);
			}
		}

		/// <summary>
		/// Keeps only devices for which CommonMetaFilterEntry is true, that is, whose platform type
		/// is not excluded.
		/// </summary>
		private List<VMwareWorkspaceOneUemDevice> CreateDevicesWithOnlyCommon(VMwareWorkspaceOneUemOrganizationGroup vmwareWorkspaceOneUemOrganizationGroup)
		{
			return vmwareWorkspaceOneUemOrganizationGroup.VMwareWorkspaceOneUemDevices.Where(this.CommonMetaFilterEntry).ToList();
		}
		
		/// <summary>
		/// True when the asset type derived from the platform has data in TsysAssetTypeExclude.
		/// Unlike echoGroupManager.IsExclusiveToDalteLor, it checks only the configured type, not
		/// any stored asset. Example: "AppleiOSPlatform" gives AssetTypes.iPhone, and if that
		/// type's id has data there, the device is excluded.
		/// </summary>
		private bool ExclusiveToDalteLor(VMwareWorkspaceOneUemDevice vmwareWorkspaceOneUemDevice)
		{
			var assetType = ConvertToAssetTypes(vmwareWorkspaceOneUemDevice.Platform);
			return this.scanConfig.TsysAssetTypeExclude.GetData((int)assetType) is not null;
		}

		/// Updates a single device and its asset from a scan result.
		internal bool ProcessScanResult(VMwareWorkspaceOneUemScanResult result, IDbContext context)
		{
			// Applies a one-device scan result. It resolves the device's org group, gives a
			// claimed asset only an indirect scan, and otherwise adds or updates the asset and
			// replaces the stored device row. Returns true on success; every error, including an
			// empty result, is logged and rethrown.
			try
			{
				var d = result.Devices.FirstOrDefault();
				if (d is null)
				{
					// Thrown inside the try, so the catch below logs it again before rethrowing.
					var error = "Should not be here, Rescan went really wrong, investigate.";
					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.WARNING, error);
					throw new ArgumentException(error);
				}

				using var contextManager = new ContextManager(this.dbContextFactory, context, null);

				var scanTime = this.dateTimeService.GetDatabaseDateTime();

				var existingOrgGroups = result.OrganizationGroups;
				if (existingOrgGroups is not null && existingOrgGroups.Count > 0)
				{
					// First throws when no group in the result matches the device's group UUID;
					// the catch logs and rethrows that error.
					var existing = existingOrgGroups.First(og => String.Equals(og.Uuid, d.VMwareWorkspaceOneUemOrganizationGroup.Uuid, StringComparison.OrdinalIgnoreCase));
					// The group is inserted, with its LastChanged stamps set first, only when no
					// row has this UUID yet; either way the device takes the stored Id.
					var toCreate = this.organizationGroupRepository.FirstOrDefault(it => it.Uuid == existing.Uuid, contextManager.Context);
					if (toCreate == null)
					{
						VerifyAndSetOrganizationGroup(existing, scanTime);
						toCreate = this.organizationGroupRepository.AddAndSave(existing, contextManager.Context);
					}

					d.SetVMwareWorkspaceOneUemOrganizationGroupId(toCreate.Id);
				}

				var fetched = this.deviceRepository.FindByUuid(d.Uuid, FetchType.Asset, contextManager.Context);
				// The asset carried on the scanned device takes precedence; the stored device's
				// asset is the fallback.
				var existingAsset = d.Asset ?? fetched?.Asset;

				// Check if the device identity belongs to an LS Agent-discovered asset.
				// If so, only register the indirect scan on that asset.
				if (existingAsset is not null && this.echoGroupManager.IsExclusiveToDalteLor(existingAsset.AssetUnique, existingAsset.IPAddress, existingAsset.Mac, contextManager.Context, out var identity, out _))
				{
					Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.INFO, $"[VMwareDevice.path2] Device {d.DeviceFriendlyName} shares identity '{identity}' with an LS Agent-discovered asset — letting LS Agent own it (SampleScanMerge).");

					// An asset not yet saved has no positive Id, so no indirect scan can be
					// recorded. True is still returned and nothing else is written.
					if (existingAsset.Id > 0)
					{
						this.indirectScanRepository.AddOrUpdateAndSave(existingAsset.Id, ScannedBy.VMwareWorkspaceOneUem, contextManager.Context, scanTime);
					}
					return true;
				}

				if (d.Asset is null)
				{
					// The context overload looks the asset up by unique key, then by MAC, and
					// builds a new one when neither matches; related data is not loaded here.
					var markAsActive = this.scanConfig.MakeActiveIndirect(ScannedBy.VMwareWorkspaceOneUem, true);
					var (_, assetResultAsset, _) = this.SaveDeviceAsAssetIndirect(d, scanTime, contextManager.Context, markAsActive, false);
					d.SetAsset(assetResultAsset);
				}

				this.UpdateAssetForIndirectScans(d.Asset, scanTime);

				// A positive Id means the asset exists: its MAC row is reset and marked seen
				// before the update. Otherwise the asset is inserted and, once it has an Id, joins
				// the default group.
				if (d.Asset?.Id > 0)
				{
					this.SynchronizeMacAddress(d.Asset, d.MacAddress, context);
					this.assetRepository.UpdateAndSave(d.Asset, contextManager.Context);
				}
				else
				{
					this.assetRepository.AddAndSave(d.Asset, contextManager.Context);
					this.AddAssetsToDefaultGroup(new[] { d.Asset.Id }, contextManager.Context);
				}

				// A device whose group was not resolved from the result keeps the group Id of its
				// stored row; the user Id is always copied from the stored row.
				if (d.VMwareWorkspaceOneUemOrganizationGroupId == 0)
				{
					d.SetVMwareWorkspaceOneUemOrganizationGroupId(fetched.VMwareWorkspaceOneUemOrganizationGroupId);
				}

				d.SetVMwareWorkspaceOneUemUserId(fetched.VMwareWorkspaceOneUemUserId);
				// Device, applications and asset custom entries all share the one database time
				// read above.
				d.SetLastChanged(scanTime);
				d.VMwareWorkspaceOneUemApplications.ForEach(dd => dd.LastChanged = scanTime);
				d.Asset?.AssetCustom?.ForEach(ac => ac.Lastchanged = scanTime);
				// The stored row is removed and the scanned device is added in its place, rather
				// than updated field by field; SaveChanges commits any remaining tracked changes.
				this.deviceRepository.RemoveAndSave(fetched, contextManager.Context);
				this.deviceRepository.AddAndSave(d, contextManager.Context);
				contextManager.SaveChanges();

				if (d.Asset is not null)
				{
					// The indirect scan is recorded after the device is saved, with the asset Id
					// as saved.
					this.indirectScanRepository.AddOrUpdateAndSave(d.Asset.Id, ScannedBy.VMwareWorkspaceOneUem, contextManager.Context, scanTime);
				}

				return true;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.ERROR, ex, "VMwareWorkspaceOneUemManager.RescanAsset exception.");
				throw;
			}
		}

		/// <summary>
		/// Picks the first UEM credential with no scan server or one equal to this server (compared
		/// upper-cased), builds a Basic-style key, and scans only this device's DeviceId. No
		/// credential gives false; otherwise the result is ProcessScanResult's.
		/// </summary>
		private bool SaveDevicesAsAssets(VMwareWorkspaceOneUemDevice device, IDbContext context)
		{
			ExceptionMessage($"Start VMwareWorkspaceOneUemManager save device: {device.Asset.AssetName} with Asset.AssetId: {device.AssetId}", null, LogLevel.DEBUG);

			var credential = this.scanConfig.CredentialManager.GetCredentialsForType(CredentialType.VMWARE_WORKSPACE_ONE_UEM).Select(c => new SystemCredential(c)).FirstOrDefault(c => (c.ScanServer == null || c.ScanServer.ToUpper() == this.scanConfig.ThisServer.ToUpper()));
			if (credential == null)
			{
				Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.WARNING, $"VMwareWorkspaceOneUem no credentials found for {device.Asset.AssetName} with Asset.AssetId: {device.AssetId}");
				return false;
			}

			// Example: user "u" and password "p" are joined as "u:p", encoded as UTF-8, then
			// Base64 encoded.
			var base64Key = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));

			var scanResult = this.serviceAgent.Scan(base64Key, credential.ApiURL, credential.ApiKey, device.DeviceId, null, null);

			return this.ProcessScanResult(scanResult, context);
		}

		private void DeleteUsersAndDevices(IList<int> organizationGroupIds, IList<string> deviceUuids, IDbContext context)
		{
			foreach (var chunkedUuids in Utils.Chunk(deviceUuids, 1000))
			{
				var uuids = chunkedUuids.ToList();
				// An empty chunk is skipped, so no delete runs with an empty filter.
				if (uuids.Count != 0)
				{
					this.deviceRepository.RemoveBy(d => uuids.Contains(d.Uuid), context);
				}
			}

			// No matched groups means there are no prior users or group data to remove.
			if (!organizationGroupIds.Any())
			{
				return;
			}

			var connection = ((DbContext)context).Database.GetDbConnection();
			DL.Infrastructure.DB.Instance.ExecuteNonQuery(connection, string.Concat("DELETE_VMWARE_WORKSPACE_ONE_UEM_USERS (", string.Join(",", organizationGroupIds), ")"));
			DL.Infrastructure.DB.Instance.ExecuteNonQuery(connection, string.Concat("DELETE_VMWARE_WORKSPACE_ONE_UEM_ORGANIZATION_GROUP_DATA (", string.Join(", ", organizationGroupIds), ")"), DL.Infrastructure.DB.Instance.NewDBParameter("@OrganizationGroupIds", string.Join(",", organizationGroupIds)));
		}

		/// <summary>
		/// Marks an asset as seen indirectly by this scanner on this server. The ScannedBy flag is
		/// OR-ed in, so bits set by other scanners stay; Lastseen and Lasttried move only when the
		/// configuration allows it for this scan type.
		/// </summary>
		private void UpdateAssetForIndirectScans(Asset asset, DateTime now)
		{
			asset.LastSaved = now;
			asset.LastChanged = now;
			asset.Scanserver = this.scanConfig.ThisServer;
			asset.ServiceVersion = this.scanConfig.ServiceVersion;
			asset.ScannedBy |= ScannedBy.VMwareWorkspaceOneUem;

			if (this.scanConfig.SetLastSeenForIndirectScans(ScannedBy.VMwareWorkspaceOneUem))
			{
				asset.Lastseen = now;
				asset.Lasttried = now;
			}

			// Null, Unknown and Other host types become Windows; any other value is left as is.
			if (asset.HostType is null or HostType.Unknown or HostType.Other)
			{
				asset.HostType = HostType.Windows;
			}

			// A site id that does not parse as a decimal leaves SiteID unchanged.
			if (decimal.TryParse(this.scanConfig.SiteId, out var siteId))
			{
				asset.SiteID = siteId;
			}
		}

		/// <summary>
		/// Thin wrapper over the asset group repository; both callers pass only Ids of assets
		/// already saved.
		/// </summary>
		private void AddAssetsToDefaultGroup(IEnumerable<int> assetIdsToAddToDefaultGroup, IDbContext context)
		{
			this.assetGroupRepository.AddAssetsToDefaultGroup(assetIdsToAddToDefaultGroup, context);
		}

		/// <summary>
		/// Merges the asset built from the device into the stored asset: the IP by the rules below,
		/// host type only when unknown, other fields through Utils.GetValueToAssign with each
		/// field's lock flag, and the first asset custom entry field by field.
		/// </summary>
		private void UpdateAssetPropertiesByDeviceInformation(Asset assetResult, Asset deviceAsset, bool forRescan)
		{
			// The switch is on only when the app setting is exactly "true"; a missing setting
			// counts as off.
			var optionForceNetIp = (ConfigurationManager.AppSettings["VMwareWorkspaceOneUemForceIpAddressCheck"] ?? string.Empty) == "true";
			
			if (!(!assetResult.IPAddress.HasValue() || optionForceNetIp) || !deviceAsset.IPAddress.HasValue())
			{
				if (
					(assetResult.IPAddress?.ToIpAddress()?.IsPublic() ?? false)
					&& (deviceAsset.IPAddress?.ToIpAddress()?.IsPrivate() ?? false)
				)
				{
					assetResult.IPAddress = deviceAsset.IPAddress;
					assetResult.IPNumeric = deviceAsset.IPNumeric;
				}
			}
			else
			{
				assetResult.IPAddress = deviceAsset.IPAddress;
				assetResult.IPNumeric = deviceAsset.IPNumeric;
			}

			// Unlike UpdateAssetForIndirectScans, Other is not replaced here; only null and
			// Unknown take the device's host type.
			if (assetResult.HostType == null || assetResult.HostType == HostType.Unknown)
			{
				assetResult.HostType = deviceAsset.HostType;
			}

			// Fix empty property
			assetResult.Domain = Utils.GetValueToAssign(assetResult.Domain, deviceAsset.Domain, false);
			
			assetResult.AssetName = Utils.GetValueToAssign(assetResult.AssetName, deviceAsset.AssetName, assetResult.AssetNameLock);
			
			assetResult.Assettype = Utils.GetValueToAssign(assetResult.Assettype, deviceAsset.Assettype, assetResult.AssetTypeLock);
			
			assetResult.SiteID = Utils.GetValueToAssign(assetResult.SiteID, deviceAsset.SiteID, false, true);

			assetResult.Mac = Utils.GetValueToAssign(assetResult.Mac, deviceAsset.Mac, false, true);

			assetResult.Description = Utils.GetValueToAssign(assetResult.Description, deviceAsset.Description, assetResult.Descriptionlock, true); // Is viewable in the Asset.

			assetResult.OScode = Utils.GetValueToAssign(assetResult.OScode, deviceAsset.OScode, false, true);

			assetResult.Version = Utils.GetValueToAssign(assetResult.Version, deviceAsset.Version, false, true);

			assetResult.Memory = Utils.GetValueToAssign(assetResult.Memory, deviceAsset.Memory, false, true);

			// Both lists are created when null, so the AddRange below has a list on each side.
			assetResult.Operatingsystems ??= new();
			deviceAsset.Operatingsystems ??= new();
			
			// We only do an Add.
			assetResult.Operatingsystems.AddRange(deviceAsset.Operatingsystems);

			// Asset Custom
			var assetResultAsdCustoms = assetResult.AssetCustom;
			// Only the first custom entry on each side is merged; if either side has none, the
			// merge stops here and the rest of this method does not run.
			var triedSetAsdCustom = assetResultAsdCustoms?.FirstOrDefault();
			var deviceAssetAsdCustoms = deviceAsset.AssetCustom;
			var deviceSetAssetAsdCustom = deviceAssetAsdCustoms?.FirstOrDefault();
			if (triedSetAsdCustom is null || deviceSetAssetAsdCustom is null)
			{
				return;
			}

			triedSetAsdCustom.Manufacturer = Utils.GetValueToAssign(triedSetAsdCustom.Manufacturer, deviceSetAssetAsdCustom.Manufacturer, triedSetAsdCustom.ManufacturerLock);
			triedSetAsdCustom.SystemSku = Utils.GetValueToAssign(triedSetAsdCustom.SystemSku, deviceSetAssetAsdCustom.SystemSku, triedSetAsdCustom.LockSystemSku);
			triedSetAsdCustom.PurchaseDate = Utils.GetValueToAssign(triedSetAsdCustom.PurchaseDate, deviceSetAssetAsdCustom.PurchaseDate, triedSetAsdCustom.PurchaseDateLock);
			triedSetAsdCustom.Warrantydate = Utils.GetValueToAssign(triedSetAsdCustom.Warrantydate, deviceSetAssetAsdCustom.Warrantydate, triedSetAsdCustom.WarrantyDateLock);
			triedSetAsdCustom.Contact = Utils.GetValueToAssign(triedSetAsdCustom.Contact, deviceSetAssetAsdCustom.Contact, triedSetAsdCustom.ContactLock);
			triedSetAsdCustom.Model = Utils.GetValueToAssign(triedSetAsdCustom.Model, deviceSetAssetAsdCustom.Model, triedSetAsdCustom.ModelLock);
			triedSetAsdCustom.Serialnumber = Utils.GetValueToAssign(triedSetAsdCustom.Serialnumber, deviceSetAssetAsdCustom.Serialnumber, triedSetAsdCustom.SerialnumberLock);

			triedSetAsdCustom.Location = Utils.GetValueToAssign(triedSetAsdCustom.Location, deviceSetAssetAsdCustom.Location, triedSetAsdCustom.LocationLock);

			// Stamped whenever the custom entries are merged, even if no field changed.
			triedSetAsdCustom.Lastchanged = this.dateTimeService.GetDatabaseDateTime();

			// State is reset to 1, the value ToAsset gives a new asset, only on a rescan and only
			// if the configuration allows leaving the current state.
			if (forRescan && this.scanConfig.CanChangeStateOnRescan(triedSetAsdCustom.State))
			{
				ExceptionMessage("Set State to New, because for rescan.", null, LogLevel.DEBUG);
				triedSetAsdCustom.State = 1;
			}

			// SerialNumberScanned is set directly, outside GetValueToAssign and its lock flag,
			// whenever the device reports a serial.
			if (deviceSetAssetAsdCustom.Serialnumber.HasValue())
			{
				triedSetAsdCustom.SerialNumberScanned = deviceSetAssetAsdCustom.Serialnumber;
			}
		}

		/// <summary>
		/// Removes this asset's stored row for the MAC and adds a fresh one flagged for this scan
		/// type, which resets its found-by bitmask. The MAC is collected so the caller can mark all
		/// MACs seen in one call; a blank MAC changes nothing.
		/// </summary>
		private void SynchronizeMacAddress(Asset asset, string mac, List<string> bulkSeenMacAddressDirty, IDbContext context)
		{
			if (!mac.HasValue())
			{
				return;
			}
			
			var macs = new List<string> {mac};
			
			GenerateMacAddressIntersection(asset, macs, context);
			GenerateMacAddressIntersection(asset, macs);
			
			bulkSeenMacAddressDirty.Add(mac);
		}

		/// <summary>
		/// Single-MAC form used by ProcessScanResult: the same reset, but the MAC is marked seen at
		/// once instead of being collected.
		/// </summary>
		private void SynchronizeMacAddress(Asset asset, string mac, IDbContext context)
		{
			if (!mac.HasValue())
			{
				return;
			}

			this.SynchronizeMacAddress(asset, [mac], context);
		}

		private void SynchronizeMacAddress(Asset asset, List<string> bulkSeenMacAddressDirty, IDbContext context)
		{
			// The delete runs first, so the add below sees the MAC as missing and recreates it.
			this.GenerateMacAddressIntersection(asset, bulkSeenMacAddressDirty, context);
			GenerateMacAddressIntersection(asset, bulkSeenMacAddressDirty);
			this.assetMacAddressRepository.MarkLastSeenByScanType(bulkSeenMacAddressDirty, ScannedBy.VMwareWorkspaceOneUem, true, context);
		}

		private void GenerateMacAddressIntersection(Asset asset, List<string> macsToRemove, IDbContext context)
		{
			// ToList takes a snapshot because the asset's collection changes inside the loop; each
			// row is deleted and saved one at a time.
			foreach (var macAddress in asset.AssetMacAddresses.Where(m => macsToRemove.Contains(m.Mac)).ToList())
			{
				this.assetMacAddressRepository.RemoveAndSave(macAddress, context);
				asset.AssetMacAddresses.Remove(macAddress);
			}
		}

		/// <summary>
		/// Fills the asset's IP and its numeric form from the device only when the device has an IP
		/// and the asset has none; a stored IP is never overwritten here.
		/// </summary>
		private static void LinkIpMacById(Asset vmwareDeviceAsIndirectAsset, VMwareWorkspaceOneUemDevice vmwareWorkspaceOneUemDevice)
		{
			if (!vmwareWorkspaceOneUemDevice.IpAddress.HasValue() || vmwareDeviceAsIndirectAsset.IPAddress.HasValue())
			{
				return;
			}
			
			vmwareDeviceAsIndirectAsset.IPAddress = vmwareWorkspaceOneUemDevice.IpAddress;
			vmwareDeviceAsIndirectAsset.IPNumeric = Utilities.IpAddresses.IpTools.IPtoIPnumeric(vmwareWorkspaceOneUemDevice.IpAddress);
		}
		
		/// <summary>
		/// Builds an unsaved asset from a device. It carries the MAC, the OS version, the asset
		/// type from the platform, a unique key from MAC and UUID, and one custom entry with model,
		/// serial and a fixed manufacturer. The IP starts empty for LinkIpMacById to fill.
		/// </summary>
		private static Asset ToAsset(VMwareWorkspaceOneUemDevice d, DateTime now)
		{
			var vmwareDeviceAsIndirectAsset = new Asset
			{
				ManualMAC = false,
				AssetTypeLock = false,
				IPAddress = string.Empty,
				IPNumeric = null,
				LocationID = -1,
				Firstseen = now,
				HostType = HostType.Windows,
				Mac = d.MacAddress,
				Version = d.OsVersion,
				Assettype = ConvertToAssetTypes(d.Platform),
				AssetUnique = CreateAssetUnique(d),
				AssetCustom = new List<AssetCustom>()
				{
					new AssetCustom
					{
						State = 1,
						Model = d.Model,
						Serialnumber = d.SerialNumber,
						SerialNumberScanned = d.SerialNumber,
						Manufacturer = "VMware"
					}
				},
			};
			// A zero MAC gets no MAC row; any other MAC gets one flagged for this scan type.
			vmwareDeviceAsIndirectAsset.AssetMacAddresses = d.MacAddress.IsZeroMac() == false
				? new List<AssetMacAddress>() { new AssetMacAddress { Mac = d.MacAddress, FoundByLastScanTypeBitmask = ScannedBy.VMwareWorkspaceOneUem } }
				: [];

			// Example: a device with a blank friendly name and UUID "abc" is named "Vmware
			// Workspace Device abc".
			vmwareDeviceAsIndirectAsset.AssetName = d.DeviceFriendlyName.HasValue() ? d.DeviceFriendlyName : "Vmware Workspace Device " + d.Uuid;

			return vmwareDeviceAsIndirectAsset;
		}

		/// <summary>
		/// Context-based lookup for one device: first by the built unique key, then by MAC. An
		/// asset found by MAC has its AssetUnique rewritten to the device UUID.
		/// </summary>
		private Tuple<VMwareWorkspaceOneUemDevice, Asset, bool> SaveDeviceAsAssetIndirect(VMwareWorkspaceOneUemDevice d, DateTime now, IDbContext context, bool markAsActive, bool includeRelated)
		{
			var assetDevice = ToAsset(d, now);

			var assetFetched = this.assetRepository.GetAssetByAssetUnique(assetDevice.AssetUnique, context, includeRelated);
			if (assetFetched == null)
			{
				assetFetched = this.assetRepository.GetAssetByMacAddress(assetDevice.Mac, context, includeRelated);
				if (assetFetched != null)
				{
					assetFetched.AssetUnique = d.Uuid;
				}
			}

			return SaveDeviceAsAssetIndirect(d, assetDevice, assetFetched, markAsActive);
		}
		
		/// <summary>
		/// Shared end of all lookups. No match returns the built asset flagged new; a match is
		/// merged with the built asset and returned flagged existing, with markAsActive passed on
		/// as forRescan. Either way a missing IP is filled from the device.
		/// </summary>
		private Tuple<VMwareWorkspaceOneUemDevice, Asset, bool> SaveDeviceAsAssetIndirect(VMwareWorkspaceOneUemDevice d, Asset assetDevice, Asset? assetFetched, bool markAsActive)
		{
			if (assetFetched is null)
			{
				ExceptionMessage("New device does not have an existing asset. Add as new with unique " + assetDevice.AssetUnique + ".", null, LogLevel.DEBUG);
				LinkIpMacById(assetDevice, d);
				return new Tuple<VMwareWorkspaceOneUemDevice, Asset, bool>(d, assetDevice, true);
			}

			this.UpdateAssetPropertiesByDeviceInformation(assetFetched, assetDevice, markAsActive);
			LinkIpMacById(assetFetched, d);
			return new Tuple<VMwareWorkspaceOneUemDevice, Asset, bool>(d, assetFetched, false);
		}

		/// <summary>
		/// Batch form of the lookup, using dictionaries preloaded by SyncDeviceAssets; a device
		/// without a MAC skips the MAC lookup.
		/// </summary>
		private Tuple<VMwareWorkspaceOneUemDevice, Asset, bool> SaveDeviceAsAssetIndirect(VMwareWorkspaceOneUemDevice d, DateTime now, bool markAsActive, IReadOnlyDictionary<string, Asset> assetsAssetUnqiues, IReadOnlyDictionary<string, Asset> assetsMacAddresses)
		{
			var assetDevice = ToAsset(d, now);

			assetsAssetUnqiues.TryGetValue(assetDevice.AssetUnique, out var assetFetched);

			if (assetFetched is null && assetDevice.Mac.HasValue() && assetsMacAddresses.TryGetValue(assetDevice.Mac, out var assetFetchedByMacAddress))
			{
				assetFetched = assetFetchedByMacAddress;
				assetFetched.AssetUnique = d.Uuid; // Fix so we don't do it all over again			
			}

			return SaveDeviceAsAssetIndirect(d, assetDevice, assetFetched, markAsActive);
		}
		
		/// <summary>
		/// Maps the platform string case-insensitively. Windows and UWP variants all become
		/// Computer, and any unlisted platform becomes Unknown.
		/// </summary>
		private static AssetTypes ConvertToAssetTypes(string platform)
		{
			if (StringExtensions.CaseInsensitiveEquals(platform, "AndroidPlatform"))
				return AssetTypes.AndroidPhone;

			if (StringExtensions.CaseInsensitiveEquals(platform, "AppleiOSPlatform"))
				return AssetTypes.iPhone;

			if (StringExtensions.CaseInsensitiveEquals(platform, "Win32Platform"))
				return AssetTypes.Computer;

			if (StringExtensions.CaseInsensitiveEquals(platform, "MicrosoftUWPPlatform") ||
			    StringExtensions.CaseInsensitiveEquals(platform, "Win32UWPPlatform") ||
			    StringExtensions.CaseInsensitiveEquals(platform, "MicrosoftUWPSplit"))
				return AssetTypes.Computer;

			if (StringExtensions.CaseInsensitiveEquals(platform, "MacOSXPlatform") ||
			    StringExtensions.CaseInsensitiveEquals(platform, "AppleOSXPlatform"))
				return AssetTypes.MacOSDevice;

			return AssetTypes.Unknown;
		}

		/// <summary>
		/// Only the MAC and UUID come from the device; asset type, host type and the null name and
		/// domain are fixed, so only those two inputs vary between devices.
		/// </summary>
		private static string CreateAssetUnique(VMwareWorkspaceOneUemDevice d)
		{
			return Asset.CreateAssetUnique(new Asset.CreateAssetUniqueModel()
			{
				AssetType = 0,
				Domain = null,
				AssetName = null,
				Mac = d.MacAddress,
				Uuid = d.Uuid,
				HostType = HostType.Windows
			});
		}
		
		/// <summary>
		/// Stamps LastChanged on the group, its devices and their applications, its users, and the
		/// devices reachable through users; a null collection is skipped.
		/// </summary>
		private static void VerifyAndSetOrganizationGroup(VMwareWorkspaceOneUemOrganizationGroup organizationGroup, DateTime changedAt)
		{
			organizationGroup.SetLastChanged(changedAt);
			organizationGroup.VMwareWorkspaceOneUemDevices?.ForEach(d => d.LastChanged = changedAt);
			var appsa = organizationGroup.VMwareWorkspaceOneUemDevices?.SelectMany(d => d.VMwareWorkspaceOneUemApplications);
			appsa?.ForEach(a => a.LastChanged = changedAt);
			organizationGroup.VMwareWorkspaceOneUemUsers?.ForEach(d => d.LastChanged = changedAt);
			var appsu = organizationGroup.VMwareWorkspaceOneUemUsers?.SelectMany(d => d.VMwareWorkspaceOneUemDevices);
			appsu?.ForEach(a => a.LastChanged = changedAt);
		}

		/// <summary>
		/// Adds a MAC row flagged for this scan type for each given MAC the asset does not already
		/// list; List.Contains matches with default, case-sensitive string equality.
		/// </summary>
		private static void GenerateMacAddressIntersection(Asset asset, IEnumerable<string> bulkSeenMacAddressDirty)
		{
			var macAddresses = asset.AssetMacAddresses.Select(a => a.Mac).ToList();
			var toGenerateMacAddressIntersection = bulkSeenMacAddressDirty.Where(m => !macAddresses.Contains(m)).Select(m => new AssetMacAddress()
			{
				Mac = m,
				FoundByLastScanTypeBitmask = ScannedBy.VMwareWorkspaceOneUem
			}).ToList();

			toGenerateMacAddressIntersection.ForEach(m => m.FoundByLastScanTypeBitmask = ScannedBy.VMwareWorkspaceOneUem);
			
			asset.AssetMacAddresses.AddRange(toGenerateMacAddressIntersection);
		}
		
		/// <summary>
		/// Logs str at logLevel in the UEM log section, attaching e when given; in this class it is
		/// called with a null exception for debug messages.
		/// </summary>
		private static void ExceptionMessage(string str, Exception? e, LogLevel logLevel)
		{
			Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, logLevel, e, str);
		}

		/// <summary>
		/// Filter for CreateDevicesWithOnlyCommon: true keeps the device.
		/// </summary>
		private bool CommonMetaFilterEntry(VMwareWorkspaceOneUemDevice vmwareWorkspaceOneUemDevice) => !ExclusiveToDalteLor(vmwareWorkspaceOneUemDevice);
		#endregion
	}
}
