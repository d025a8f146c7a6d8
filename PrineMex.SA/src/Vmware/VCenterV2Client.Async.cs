using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Domain.vCenter;
using PrineMex.ISA.Vmware;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.SA.Vmware
{
    /// <summary>
    /// The task forms of the scans (IVCenterClient, what BL's Vmware/VCenterManager resolves): the client of that
    /// interface (Vmware/VCenterClient.cs) wraps a vCenter scanning library that stands nowhere; this one scans the same
    /// vCenter/ESXi hosts through VMware.Vim.
    /// </summary>
    public partial class VCenterV2Client : IVCenterClient
    {
        Task<VCenter> IVCenterClient.ScanVCenter(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces)
            => Task.Run(() => ScanVCenter(username, password, ipAddress, ipv4AndMasksOfScanServerInterfaces));

        Task<Esxi> IVCenterClient.ScanEsxi(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces)
            => Task.Run(() => ScanEsxi(username, password, ipAddress, ipv4AndMasksOfScanServerInterfaces));
    }
}
