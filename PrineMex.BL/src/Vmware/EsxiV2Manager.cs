/*
 * Scans an ESXi host through the vCenter client and stores the result with its guest VMs.
 * SaveOrUpdateData loads the host's asset if absent, copies hardware and product facts onto it,
 * then creates or updates an asset for each VM, collecting excluded VMs and those without a config
 * name. After the loop it merges and deletes a stored ESXi record for the same asset or id,
 * removes the collected VMs and saves the host, returning its id. All steps share the context held
 * by a ContextManager; an error on one VM is logged and its pending changes reverted without
 * stopping the rest.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Vmware
{
    public partial class EsxiV2Manager : IEsxiV2Manager
	{
		private readonly IVCenterV2Client _vCenterV2Client;
        private readonly IEsxiRepository _esxiRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
		private readonly IVmwareGuestManager _vmManager;
		private readonly IDateTimeService _dateTimeService;
		private readonly IVmwareGuestRepository _vmwareGuestRepository;
		private readonly IDbContextFactory _dbContextFactory;

        public EsxiV2Manager(IVCenterV2Client vCenterV2Client,
			IVmwareGuestManager vmManager,
			IDateTimeService dateTimeService,
        IEsxiRepository esxiRepository,
        IAssetRepository assetRepository,
        IAssetGroupRepository assetGroupRepository,
				IVmwareGuestRepository vmwareGuestRepository,
			IDbContextFactory dbContextFactory)
        {
			_vCenterV2Client = vCenterV2Client ?? throw new ArgumentNullException(nameof(vCenterV2Client));
			_vmManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_esxiRepository = esxiRepository ?? throw new ArgumentNullException(nameof(esxiRepository));
			_assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
			_assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
			_vmwareGuestRepository = vmwareGuestRepository ?? throw new ArgumentNullException(nameof(vmwareGuestRepository));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
		}

		public Esxi Scan(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasks = null)
		{
			Log($"Calling vCenterClient.ScanEsxi for '{username}'");
			return _vCenterV2Client.ScanEsxi(username, password, ipAddress, ipv4AndMasks);
		}

		public int SaveOrUpdateData(Esxi esxi, IDbContext dbContext)
		{
			// The ContextManager is built from the factory and the given context and is disposed
			// when the method returns; every repository call below goes through its Context.
			using var context = new ContextManager(_dbContextFactory, dbContext);
			Log($"Saving or updating Esxi: {esxi.FullHostName}");

			// Loads the asset when it is null, because the lines below write to it and the later
			// merge reads its IPAddress.
			AddMissingEsxiData(esxi, context);

            // MemorySize is in bytes and is divided by 1024 twice, so 17179869184 bytes becomes
            // 16384 MB.
            Asset vm = esxi.Asset;

            // Convert value back to MB
            vm.Memory = esxi.MemorySize / 1024 / 1024;

			esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
			// Processors are counted as comma-separated entries: "a,b" gives 2, an empty string
			// gives 1, and a null description leaves NrProcessors null.
			esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
			esxi.Asset.Domain = esxi.DomainName;
			esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
			esxi.Asset.Version = esxi.ProductInfo?.Version;
			// The OR adds this flag while keeping any ScannedBy flags already set.
			esxi.Asset.ScannedBy |= ScannedBy.GUIwmionly;

			// A lock of false or null lets the host name overwrite the asset name.
			if (esxi.Asset.AssetNameLock != true)
			{
				esxi.Asset.AssetName = esxi.FullHostName;
			}

            // VMs to drop are collected here and removed only after the loop, so
            // esxi.VirtualMachines is not changed while it is being enumerated.
            List<VirtualMachine> filteredVirtualMachines = new List<VirtualMachine>(0);			
			// One database timestamp is taken for all VMs of this scan.
			DateTime databaseTime = _dateTimeService.GetDatabaseDateTime();

			// Asset group 0 serves as the default group; it is read once and passed to each VM
			// update.
			var defaultAssetGroup = _assetGroupRepository.GetAssetGroupById(0, context.Context);

			foreach (var virtualMachine in esxi.VirtualMachines)
			{
                try
                {
					bool skipDueToValidation = false;
					// The host name, or the config name when the host name is empty, is used only
					// for logging.
					string vmName = string.IsNullOrEmpty(virtualMachine.HostName) ? virtualMachine.ConfigName : virtualMachine.HostName;
					Log($"Handling VM {vmName}");
					// A VM with a blank config name gets no asset update and is queued for
					// removal.
					if (string.IsNullOrWhiteSpace(virtualMachine.ConfigName))
					{
						skipDueToValidation = true;
					}
					else
					{
						// Excluded VMs that have a config name still pass through this update
						// before being queued for removal.
						_vmManager.CreateOrUpdateVmAssetData(virtualMachine, esxi, databaseTime,
							defaultAssetGroup, context.Context, ScannedBy.GUIwmionly);
					}

					if (virtualMachine.IsExcluded || skipDueToValidation)
					{
						filteredVirtualMachines.Add(virtualMachine);
						continue;
					}

					Log($"Updating default asset group with scan id");
					// Only kept VMs reach this save of the default group.
					_assetGroupRepository.UpdateAndSave(defaultAssetGroup, context.Context);
				}
                catch (Exception ex)
                {
					Log($"EXCEPTION: Saving or updating VM with IP: {virtualMachine.GetIpAddress}, MAC: {virtualMachine.GetMacAddress}, Asset Id: {virtualMachine.AssetId}", ex);
					// Pending changes from the failing VM are discarded and the loop moves to the
					// next one; a VM that throws is not queued for removal.
					context.RevertPendingChanges();
				}
			}

			// This overload takes the raw context and replaces an older stored ESXi record for the
			// same asset or id before the host is saved.
			AddMissingEsxiData(esxi, context.Context);

			// Filter out any VMs that we don't want to record
			RemoveFilteredMachines(esxi, filteredVirtualMachines, context);

			Log($"Saving Esxi: {esxi.FullHostName}");
			// The id is read from the entity the repository returns after saving.
			int id = _esxiRepository.AddOrUpdateAndSave(esxi, context.Context).Id;
			return id;
		}

		private void RemoveFilteredMachines(Esxi esxi, List<VirtualMachine> filteredVirtualMachines, ContextManager context)
		{
			foreach (var virtualMachine in filteredVirtualMachines)
			{
				Log($"Removing VM: {virtualMachine.ConfigName}");

				esxi.VirtualMachines.Remove(virtualMachine);
				// Only VMs with a positive id are deleted through the repository; others are just
				// dropped from the collection.
				if (virtualMachine.Id > 0)
				{
					_vmwareGuestRepository.RemoveVirtualMachine(virtualMachine.Id, context.Context);
				}
			}
		}

		private void AddMissingEsxiData(Esxi esxi, ContextManager context)
		{
			if (esxi.Asset == null)
			{
				Log($"Getting asset, as asset is null AssetName: {esxi.FullHostName}");
				esxi.Asset = _assetRepository.GetAsset(esxi.AssetId, context.Context);
			}
		}

		private void AddMissingEsxiData(Esxi esxi, IDbContext dbContext)
		{
			// The lookup matches on either the asset id or the ESXi id.
			Esxi originalEsxi = _esxiRepository.GetEsxiByAssetIdOrEsxiId(esxi.AssetId, esxi.Id, dbContext);
			if (originalEsxi == null)
				return;

			Log($"Removing old ESXi (as IP address has been changed) {esxi.FullHostName}");
			// Identifiers, thumbprint, management IP and connection state come from the old
			// record, while the IP comes from the asset loaded earlier in SaveOrUpdateData.
			esxi.DatacenterId = originalEsxi.DatacenterId;
			esxi.EsxiClusterId = originalEsxi.EsxiClusterId;
			esxi.AssetId = originalEsxi.AssetId;
			esxi.SslThumbprint = originalEsxi.SslThumbprint;
			esxi.ManagementServerIp = originalEsxi.ManagementServerIp;
            esxi.IpAddress = esxi.Asset.IPAddress;
            esxi.ConnectionState = originalEsxi.ConnectionState;
            AddMissingEsxiData(esxi, originalEsxi);

			Log($"Deleting original ESXi with HostName: {originalEsxi.FullHostName}");
			// The old record is deleted and saved at once, before the new one is added or updated
			// at the end of SaveOrUpdateData.
			_esxiRepository.RemoveEsxi(originalEsxi, dbContext);
			dbContext.SaveChanges();
		}

		/// <summary>
		/// Every message goes to the Vmware log section, at Debug unless another level is given.
		/// </summary>
		private void Log(string message, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
		{
			Logger.LogSection(LogSection.Vmware, logLevel, ex, message);
		}
	}
}
