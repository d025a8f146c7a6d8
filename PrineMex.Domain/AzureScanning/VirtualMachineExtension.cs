/*
 * Records one extension installed on a virtual machine, by name, type and handler version, linked
 * through AzureVirtualMachineId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VirtualMachineExtension
    {
        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }
    }
}
