namespace PrineMex.Domain.vCenter
{
    public partial class Esxi
    {
        /// <summary>True when the host has no guests (after the save's exclusions).</summary>
        public bool DoesntHaveVms() => VirtualMachines == null || VirtualMachines.Count == 0;

        /// <summary>
        /// Drops what the host's guests carried from the scan (file) that no table holds, once the save has used it:
        /// their scanned MAC address lists and VMware Tools state names. The stored guests stay on the host.
        /// </summary>
        public void ClearVmsFromFile()
        {
            foreach (var virtualMachine in VirtualMachines)
            {
                virtualMachine.AssetMacAddresses.Clear();
                virtualMachine.ToolsStatusText = virtualMachine.ToolsRunningStatusText = virtualMachine.ToolsVersionStatusText = null;
            }
        }
    }
}
