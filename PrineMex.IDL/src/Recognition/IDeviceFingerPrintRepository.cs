/*
 * Extends the generic device fingerprint repository and ICanRemoveOldAndUnlinked with reads by MAC
 * address, plus an existence check and a unique lookup keyed by MAC, protocol and message type. It
 * also adds a RemoveOldHua removal and reads of system recognition data.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL.Recognition;

public interface IDeviceFingerPrintRepository :
	IRepositoryBase<DeviceFingerPrint>, ICanRemoveOldAndUnlinked
{
	IList<DeviceFingerPrint> GetByMacAddress(string mac, IDbContext context);
	IList<DeviceFingerPrint> GetByMacAddresses(List<string> macs, IDbContext context);
	bool DoesFingerPrintExists(string macAddress, int protocol, int messageType, IDbContext context);
	DeviceFingerPrint GetUniqueFingerPrint(string macAddress, int protocol, int messageType, IDbContext context);
	int RemoveOldHua(IDbContext context);
	/// <summary>
	/// The two overloads differ only in taking a raw IDbConnection or an IDbContext.
	/// </summary>
	SystemRecognitionData GetSystemRecognitionData(int assetId, int protocol, IDbConnection connection);
	SystemRecognitionData GetSystemRecognitionData(int assetId, int protocol, IDbContext context);

}
