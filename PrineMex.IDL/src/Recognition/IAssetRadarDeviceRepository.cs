/*
 * Adds to the generic asset radar device repository a remove-and-save based on age and scoped by
 * scan server, and lookups by MAC address and by device name. It also adds reads of devices
 * against a last-seen cutoff, of last-seen data per MAC address, and of devices not yet added to
 * recognition.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface IAssetRadarDeviceRepository : IRepositoryBase<AssetRadarDevice>
{
	void RemoveOlderThanAndSave(DateTime olderThanDateTime, string scanServer, IDbContext context);
	/// <summary>
	/// These lookups take the context as their first parameter, unlike the other repositories here,
	/// which put it last.
	/// </summary>
	List<AssetRadarDevice> GetAssetRadarDevicesByMac(IDbContext contextManagerContext, string macAddress);
	IList<AssetRadarDevice> GetAssetRadarDevicesByDeviceName(IDbContext context, string deviceName);
	IList<AssetRadarDevice> GetExistingDevices(IDbContext context, DateTime beforeLastSeen);
	IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context);
	List<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(IDbContext contextManagerContext);
}
