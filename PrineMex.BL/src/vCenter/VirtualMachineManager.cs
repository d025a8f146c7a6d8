/*
 * Links virtual machines reported by a host scan to assets in the database and keeps those assets'
 * fields, custom data and MAC addresses in step with the VM. CreateOrUpdateVmAssetData is the
 * entry point. It matches the VM to an asset by host name, then by MAC address, then by UUID, or
 * else builds a new asset in the given group. It then hands off to CreateNewUpdateAssetData, which
 * fills the asset's fields, applies CheckAssetCustomLocks and, for assets that are not excluded,
 * calls UpdateVmMacAddresses. Changes are saved on the caller's context only when the asset is not
 * excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EntityFramework.Toolkit;
using PrineMex.BL.AssetState;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.vCenter;
using PrineMex.IDL;
using PrineMex.IDl;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using log4net;
using Resources = PrineMex.BL.Globalization.Virtualization;

namespace PrineMex.BL.vCenter
{
	public class VirtualMachineManager : IVirtualMachineManager
	{
		private readonly IScanConfig _scanConfig;
		private readonly ITsysIpLocations _tsysIpLocations;
		private readonly IDbContextFactory _dbContextFactory;
		private readonly IAssetMacAddressRepository _assetMacAddressRepository;
		private readonly IAssetRepository _assetRepository;
		private readonly IAssetCustomRepository _assetCustomRepository;
		private readonly ILog _logger;
		/// <summary>
		/// _loggingEnabled is read once in the constructor, so a later change to the logging
		/// settings does not affect LogWithInfo on this instance.
		/// </summary>
		private readonly bool _loggingEnabled;

		public VirtualMachineManager(IScanConfig scanConfig, ITsysIpLocations tsysIpLocations, IDbContextFactory dbContextFactory)
		{
			_scanConfig = scanConfig;
			_tsysIpLocations = tsysIpLocations;
			_dbContextFactory = dbContextFactory;
			// The repositories come from RepositoryBuilder; only the scan config, IP locations and
			// context factory are passed in.
			_assetMacAddressRepository = RepositoryBuilder.GetRepository<IAssetMacAddressRepository>();
			_assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
			_assetCustomRepository = RepositoryBuilder.GetRepository<IAssetCustomRepository>();
			_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			_loggingEnabled = Logging.ShouldBeLogged(LogSection.AssetState, LogLevel.Debug);
		}

		#region Update virtual machine in database
		public void CreateOrUpdateVmAssetData(VirtualMachine vm, Esxi esxi, IList<Asset> assets, DateTime currentDbDateTime, AssetGroup assetGroup, IDbContext context)
		{
			// Used only in log messages; it falls back to ConfigName when HostName is null or
			// empty.
			var vmDisplayName = String.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;

			// Matching order is an asset whose AssetUnique equals the host name, then a database
			// lookup by every listed MAC plus GetMacAddress, then an asset whose AssetUnique
			// equals the UUID. Each step runs only if the earlier ones found nothing.
			var asset = assets.FirstOrDefault(x => x.AssetUnique == vm.HostName);
			if (asset == null)
			{
				var macs = vm.AssetMacAddresses.Select(x => x.Mac).ToList();
				macs.Add(vm.GetMacAddress);
				asset = _assetRepository.GetAssetByMacAddress(macs, context);
			}

			if (asset == null)
			{
				// On a UUID match, both branches take the existing asset's id and exclusion state.
				// They rewrite its AssetUnique to the upper-cased primary MAC, or to the UUID when
				// the VM has no MAC. The UNLDVC prefix test here ignores case.
				var existingAsset = assets.FirstOrDefault(x => x.AssetUnique == vm.Uuid);

				if (existingAsset != null && existingAsset.AssetUnique.StartsWith("UNLDVC", StringComparison.InvariantCultureIgnoreCase))
				{
					vm.IsExcluded = _scanConfig.AssetIsExcluded(existingAsset);
					vm.AssetId = existingAsset.Id; 
					asset = existingAsset;
					asset.AssetUnique = !String.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : vm.Uuid;
				}
				else if (existingAsset != null)
				{
					vm.IsExcluded = _scanConfig.AssetIsExcluded(existingAsset);
					vm.AssetId = existingAsset.Id;
					asset = existingAsset;
					existingAsset.AssetUnique = !String.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : vm.Uuid;
				}
				else
				{
					LogWithInfo("Virtual Machine: " + vmDisplayName + " is new, creating new device in Ralvorix.");
					asset = CreateNewAssetFromMyVm(vm, currentDbDateTime);
					assetGroup.Assets.Add(asset);

					vm.AssetType = AssetTypes.VirtualMachine;
					// A new VM with no UUID gets one: the new asset's AssetUnique if it parses as
					// a Guid, otherwise a fresh Guid.
					if (String.IsNullOrWhiteSpace(vm.Uuid))
					{
						Guid UUID;
						vm.Uuid = !Guid.TryParse(asset.AssetUnique, out UUID)
						              ? Guid.NewGuid().ToString()
						              : UUID.ToString();
					}
				}
			}
			else
			{
				// On a host name or MAC match, AssetUnique is rewritten when it contains UNLDVC
				// (case-sensitive here), or when it parses as a Guid and the VM has a MAC or UUID.
				// Example: "3f2504e0-4f89-11d3-9a0c-0305e82c3301" with MAC "00:50:56:ab:cd:ef"
				// becomes "00:50:56:AB:CD:EF", while a name-like AssetUnique is kept.
				vm.IsExcluded = _scanConfig.AssetIsExcluded(asset);
				vm.AssetId = asset.Id;
				if (!String.IsNullOrWhiteSpace(asset.AssetUnique))
				{
					if (asset.AssetUnique.Contains("UNLDVC"))
					{
						asset.AssetUnique = !String.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : vm.Uuid;
					}
					else if (!String.IsNullOrWhiteSpace(vm.GetMacAddress) || !String.IsNullOrWhiteSpace(vm.Uuid))
					{
						Guid temp;
						if (Guid.TryParse(asset.AssetUnique, out temp))
						{
							asset.AssetUnique = !String.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : vm.Uuid;
						}
					}
				}
			}

			// An esxi Id of 0 leaves vm.HostId as it was.
			if (esxi.Id != 0)
				vm.HostId = esxi.Id;

			// vm.Asset must be set before CreateNewUpdateAssetData, which reads and writes the
			// asset only through it.
			vm.Asset = asset;
			LogWithInfo("Virtual Machine: " + vmDisplayName + " try to fill in all the necessary sub table info.");
			CreateNewUpdateAssetData(vm, currentDbDateTime, context, vmDisplayName);

			// IsExcluded was recomputed inside CreateNewUpdateAssetData, so this check uses the
			// final asset state. For excluded VMs, this method calls no SaveChanges, so their
			// edits stay unsaved here.
			if (vm.IsExcluded) return;

			LogWithInfo("Virtual Machine: " + vmDisplayName + " Changes saved to database.");
			context.SaveChanges();
		}

		public void RemoveVirtualMachineIncludingAsset(int vmId)
		{
			// Uses its own context, disposed on exit, and this method calls no SaveChanges itself.
			using (var context = _dbContextFactory.Create())
			{
				var repository = RepositoryBuilder.GetRepository<IVirtualMachineRepository>();
				repository.RemoveVirtualMachine(vmId, context);
			}
		}

		public void UpdateVmMacAddresses(VirtualMachine guest, IDbContext dbContext)
		{
			// MAC rows whose AssetId is 0 are dropped first, both through the repository and from
			// the in-memory list, before the guest's MACs are added back.
			var deleteMacs = guest.Asset.AssetMacAddresses.Where(x => x.AssetId == 0).ToList();
			foreach (var assetMac in deleteMacs)
				_assetMacAddressRepository.Remove(assetMac, dbContext);
			guest.Asset.AssetMacAddresses.RemoveAll(x => x.AssetId == 0);

			// A guest MAC is added unless the asset already holds it under its own Id or another
			// asset in the database owns it. Example: for a new asset with Id 0, a MAC the
			// database lists under asset 42 is skipped.
			var existingMacAddresses = _assetMacAddressRepository.GetAllMacAddresses(dbContext);
			foreach (var assetMac in guest.AssetMacAddresses)
			{
				if (!guest.Asset.AssetMacAddresses.Any(x => x.AssetId == guest.Asset.Id && x.Mac == assetMac.Mac)
					&& !existingMacAddresses.Any(x => x.Mac == assetMac.Mac && x.AssetId != guest.Asset.Id))
					guest.Asset.AssetMacAddresses.Add(assetMac);
			}
		}

		public void CheckAssetCustomLocks(AssetCustom assetCustom, string version, string model = null, string serial = null, string manufacturer = null)
		{
			// Each field is overwritten unless its lock is true, and a null lock counts as
			// unlocked. Manufacturer falls back to VMWare only when version contains lowercase
			// "vmware", so version must not be null. Model and serial take the arguments, null by
			// default, and the other unlocked fields are cleared.
			if (assetCustom.ManufacturerLock != true) assetCustom.Manufacturer = !String.IsNullOrWhiteSpace(manufacturer) ? manufacturer : (version.Contains("vmware") ? "VMWare" : String.Empty);
			if (assetCustom.ModelLock != true) assetCustom.Model = model;
			if (assetCustom.SerialnumberLock != true) assetCustom.Serialnumber = serial;
			if (assetCustom.LockSystemSku != true) assetCustom.SystemSku = null;
			if (assetCustom.PurchaseDateLock != true) assetCustom.PurchaseDate = null;
			if (assetCustom.WarrantyDateLock != true) assetCustom.Warrantydate = null;
			if (assetCustom.ContactLock != true) assetCustom.Contact = null;
			if (assetCustom.LocationLock != true) assetCustom.Location = null;
		}
		#endregion Update virtual machine in database

		#region Private Methods
		private Asset CreateNewAssetFromMyVm(VirtualMachine vm, DateTime currentDbDateTime)
		{
			// AssetUnique comes from Asset.CreateAssetUnique with the VM's MAC, IPv4 address and
			// UUID, then upper-cased. The MAC list is copied into a new list, but the MAC objects
			// in it are the VM's own.
			var asset = new Asset
			{
				AssetUnique = Asset.CreateAssetUnique(AssetTypes.VirtualMachine, String.Empty, String.Empty, vm.GetMacAddress, vm.Ipv4Address, String.Empty, String.Empty, vm.Uuid, String.Empty, HostType.Unknown).ToUpperInvariant(),
				Firstseen = currentDbDateTime,
				Assettype = AssetTypes.VirtualMachine,
				AssetTypeLock = false,
				AssetCustom = new List<AssetCustom> 
					{new AssetCustom{Manufacturer = vm.Version.Contains("vmware") ? "VMWare" : String.Empty}},
				ManualMAC = false,
				Mac = !string.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : String.Empty,
				AssetMacAddresses = vm.AssetMacAddresses.ToList(),
			};
			return asset;
		}

		private void CreateNewUpdateAssetData(VirtualMachine vm, DateTime currentDbDateTime, IDbContext context, string vmDisplayName)
		{
			// An asset matched with a non-VM type is left untouched, which also skips the
			// exclusion recompute and the MAC sync below.
			if (vm.Asset.Assettype != AssetTypes.VirtualMachine)
				return;

			var ipAddress = vm.GetIpAddress;
			// A blank IP keeps the asset's previous IPAddress and IPNumeric.
			if (!string.IsNullOrWhiteSpace(ipAddress))
			{
				vm.Asset.IPAddress = ipAddress;
				vm.Asset.IPNumeric = IpTools.IPtoIPnumeric(ipAddress);
			}

			vm.Asset.Scanserver = _scanConfig.ThisServer;
			vm.Asset.ServiceVersion = _scanConfig.ServiceVersion;
			vm.Asset.Lastseen = currentDbDateTime;
			vm.Asset.Lasttried = currentDbDateTime;
			// _tsysIpLocations may be null, and a null or 0 location id is stored as -1.
			var locationId = _tsysIpLocations?.GetLocationIdForIp(vm.Asset.IPAddress);
			vm.Asset.LocationID = locationId.HasValue && locationId.Value != 0 ? locationId.Value : -1;
			vm.Asset.FQDN = vm.Fqdn;

			if (String.IsNullOrWhiteSpace(vm.Asset.Mac))
				vm.Asset.Mac = !String.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : String.Empty;

			if (!String.IsNullOrWhiteSpace(vm.DomainName))
			{
				// A dotted domain name loses its last label. For "corp.example.com" (16 chars) the
				// last label is "com", so Remove(16 - 1 - 3 = 12) gives "corp.example". With no
				// domain name but a host name, the workgroup name is used when AssetCustom is null
				// or empty, which is checked before it is loaded below. Otherwise the workgroup
				// name is used only when GuestFullName is non-blank and lacks it, else Domain
				// becomes null.
				vm.Asset.Domain = vm.DomainName.Contains(".") ? vm.DomainName.Remove(vm.DomainName.Length - 1 - vm.DomainName.Split('.').Last().Length) : vm.DomainName;
			}
			else if (!String.IsNullOrWhiteSpace(vm.HostName))
			{
				if (!vm.Asset.AssetCustom.IsNullOrEmpty())
				{
					vm.Asset.Domain = (!String.IsNullOrWhiteSpace(vm.GuestFullName) && !vm.GuestFullName.ToLowerInvariant().Contains(Constants.WorkgroupName)) ? Constants.WorkgroupName : null;
				}
				else
				{
					vm.Asset.Domain = Constants.WorkgroupName;
				}
			}

			// Description and name are refreshed only when unlocked, and null lock values count as
			// unlocked.
			if (vm.Asset.Descriptionlock != true) vm.Asset.Description = vm.ConfigName;
			if (vm.Asset.AssetNameLock != true) vm.Asset.AssetName = MyStrings.Coalesce(vm.HostName, vm.ConfigName, vm.Ipv4Address, vm.GetUniqueIdentifier());

			// AssetCustom is loaded only when the list is null; an AssetId of 0 skips the query
			// and gives an empty list.
			if (vm.Asset.AssetCustom == null)
			{
				var assetCustom = vm.AssetId == 0 ? null : _assetCustomRepository.GetByAssetId(vm.AssetId, context);
				vm.Asset.AssetCustom = assetCustom != null ? new List<AssetCustom>{assetCustom} : new List<AssetCustom>();
			}

			if (!vm.Asset.AssetCustom.IsNullOrEmpty())
			{
				// Only the first custom record gets the lock check. Model and serial are not
				// passed, so unlocked ones become null.
				var assetCustom = vm.Asset.AssetCustom.First();
				CheckAssetCustomLocks(assetCustom, vm.Version);
			}

			// ConfigName gets its default after Description was copied from it, so Description can
			// still be null.
			vm.ConfigName = vm.ConfigName ?? Resources.Strings.UnkownVmToolsDisplayName;
			LogWithInfo("Virtual Machine: " + vmDisplayName + " done chapter");
			vm.IsExcluded = _scanConfig.AssetIsExcluded(vm.Asset);

			if (!vm.IsExcluded)
				UpdateVmMacAddresses(vm, context);
		}

		/// <summary>
		/// Writes at Debug level, and only when the flag read at construction allows it.
		/// </summary>
		private void LogWithInfo(string message)
		{
			if (_loggingEnabled)
				_logger.Debug(message);
		}
		#endregion Private Methods
	}
}
