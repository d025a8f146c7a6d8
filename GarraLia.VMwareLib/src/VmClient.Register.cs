using System.Linq;
using GarraLia.ServiceCommon.VMWare;
using VMware.Vim;

namespace GarraLia.VMwareLib
{
    // The two VmClient operations VmWareHost calls: registering a machine from its .vmx file and creating datastore folders.
    internal partial class VmClient
    {
        /// <summary>
        /// Registers the machine of a restored .vmx file in the datacenter, resource pool and host
        /// saved with its configuration.
        /// </summary>
        public void RegisterMachineFromVmx(VirtualMachineConfiguration config)
        {
            var dataCenter = GetObjectByMoRef<Datacenter>(config.DatacenterMoRef, true);
            var folder = (Folder) _client.GetView(dataCenter.VmFolder, null);
            folder.RegisterVM(config.ConfigFilename, config.MachineName, false,
                new ManagedObjectReference(config.ResourcePoolMoRef), new ManagedObjectReference(config.HostMoRef));
        }

        /// <summary>
        /// Creates the folders (and their parents) on the datastore.
        /// </summary>
        public void CreateDatastoreFolder(string datastoreMoRef, string[] folders)
        {
            var datastore = GetObjectByMoRef<Datastore>(datastoreMoRef, true);
            var fileManager = new FileManager(_client, _client.ServiceContent.FileManager);
            fileManager.MakeDirectory(VMWarePath.CreatePath(datastore.Name, folders), GetDatacenter().MoRef, true);
        }
    }
}
