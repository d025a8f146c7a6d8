using PrineMex.Domain.vCenter;

namespace PrineMex.BL.Vmware
{
    public partial class EsxiV2Manager
    {
        /// <summary>
        /// Carries the stored host's details over to the scanned one where the scan gave none (as the vCenter save does
        /// for a host scanned without a host name), before the stored host is deleted and the scanned one saved afresh.
        /// </summary>
        private static void AddMissingEsxiData(Esxi esxi, Esxi originalEsxi)
        {
            esxi.Hostname ??= originalEsxi.Hostname;
            esxi.DomainName ??= originalEsxi.DomainName;
            esxi.DnsAddresses ??= originalEsxi.DnsAddresses;
            esxi.DefaultGateway ??= originalEsxi.DefaultGateway;
            esxi.Dhcp ??= originalEsxi.Dhcp;
            esxi.PowerState ??= originalEsxi.PowerState;
            esxi.HostMaxVirtualDiskCapacity ??= originalEsxi.HostMaxVirtualDiskCapacity;
            esxi.Uuid ??= originalEsxi.Uuid;
            esxi.Serial ??= originalEsxi.Serial;
        }
    }
}
