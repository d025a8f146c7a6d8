/*
 * Contract for asynchronously scanning a vCenter server or a single ESXi host by address and
 * credentials. Both calls optionally take the scan server's IPv4 addresses and masks.
 */
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.ISA.Vmware
{
	public interface IVCenterClient
	{
		Task<VCenter> ScanVCenter(string username, string password, string ipAddress,
			List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);

		Task<Esxi> ScanEsxi(string username, string password, string ipAddress,
			List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);
	}
}
