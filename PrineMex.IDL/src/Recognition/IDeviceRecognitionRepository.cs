/*
 * Extends the generic device recognition repository and ICanRemoveOldAndUnlinked with lookups for
 * one MAC address and for a list of them.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface IDeviceRecognitionRepository :
	IRepositoryBase<DeviceRecognition>, ICanRemoveOldAndUnlinked
{
	DeviceRecognition FindByMacAddress(string mac, IDbContext context);
	IList<DeviceRecognition> FindByMacAddresses(List<string> macs, IDbContext context);
}
