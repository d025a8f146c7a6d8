/*
 * Exposes vSphere operations behind IVmHost by forwarding each call to a VmClient. Connect only
 * decrypts the password and stores the connection settings. Every operation later resolves a
 * VmClient from the Unity container, logs it in with those settings and disposes it when the call
 * returns, so Connect has to come first. CreateDatastoreFolder and GetVmDiskFromFile also convert
 * between path forms with VMWarePath before calling the client. The constructor sets the shared
 * VDDK logger when none exists yet.
 */
using System.Collections.Specialized;
using System.IO;

using NLog;

using GarraLia.ServiceCommon.Services;
using GarraLia.ServiceCommon.SystemIO;
using GarraLia.ServiceCommon.Utils;
using GarraLia.ServiceCommon.VMWare;
using GarraLia.VDDK;

using Unity;
using Unity.Resolution;

using VMware.Vim;
using File = System.IO.File;

namespace GarraLia.VMwareLib
{
    public class VmWareHost : IVmHost
    {
        private ConnectionParams _connectionParams;

        public IUnityContainer Container { get; set; }

        public VmWareHost(IUnityContainer container)
        {
            Container = container;

            // VDDKLogger.Log is static, so only the first host created installs a logger and later
            // hosts reuse it.
            if (VDDKLogger.Log == null)
            {
                VDDKLogger.Log = new VmLogService(container.Resolve<ILogger>());
            }
        }

        public void Connect(string host, string userName, string password, int port, int nfcHostPort)
        {
            // The password arrives encrypted and is decrypted through the container's
            // PasswordManager. The plain value is then kept in the stored ConnectionParams.
            password = Container.Resolve<PasswordManager>().Decrypt(password);
            _connectionParams = new ConnectionParams(host, userName, password, port, nfcHostPort);
        }

        public IVmMachine[] GetVmMachines()
        {
            using (var client = CreateClient())
            {
                // The client is disposed as soon as the result is returned, so each call performs
                // its own login.
                return client.GetVmMachines();
            }
        }

        public IVmMachine GetVmMachine(string Uuid)
        {
            using (var client = CreateClient())
            {
                return client.GetVmMachine(Uuid);
            }
        }

        public IVmObject[] GetVmHosts()
        {
            using (var client = CreateClient())
            {
                return client.GetVmHosts();
            }
        }

        public void CreateSnapshot(IVmMachine machine, out IVmObject snapshot, out ListDictionary changeIds)
        {
            using (var client = CreateClient())
            {
                // The client fills snapshot and changeIds before it is disposed.
                client.CreateSnapshot(machine, out snapshot, out changeIds);
            }
        }

        public void RemoveSnapshot(IVmObject snapshot)
        {
            using (var client = CreateClient())
            {
                client.RemoveSnapshot(snapshot);
            }
        }

        public DiskChangeInfo[] QueryChangedDiskAreas(IVmMachine machine, IVmObject snapshot, int nDiskDeviceKey, long nCapacityInBytes, string szChangeId)
        {
            using (var client = CreateClient())
            {
                return client.QueryChangedDiskAreas(machine, snapshot, nDiskDeviceKey, nCapacityInBytes, szChangeId);
            }
        }

        public void UseChangeBlockTracking(IVmMachine machine, bool bEnable)
        {
            using (var client = CreateClient())
            {
                client.UseChangeBlockTracking(machine, bEnable);
            }
        }

        public void PowerOff(IVmMachine machine)
        {
            using (var client = CreateClient())
            {
                client.PowerOff(machine);
            }
        }

        public void PowerOn(IVmMachine machine)
        {
            using (var client = CreateClient())
            {
                client.PowerOn(machine);
            }
        }

        public string GetVirtualMachineConfigAsJsonFormat(IVmMachine machine)
        {
            using (var client = CreateClient())
            {
                return client.GetVirtualMachineConfigAsJsonFormat(machine);
            }
        }

        public void RegisterMachineFromVmx(VirtualMachineConfiguration config)
        {
            using (var client = CreateClient())
            {
                client.RegisterMachineFromVmx(config);
            }
        }

        public void RebuildDisks(VirtualMachineConfiguration config)
        {
            using (var client = CreateClient())
            {
                client.RebuildDisks(config);
            }
        }

        public IFileInfo GetFileInfoFromMachine(IVmMachine vm, string virtualPath)
        {
            using (var client = CreateClient()) 
            {
                return client.GetFileInfoFromMachine(vm, virtualPath);
            }
        }

        public long GetFileSize(IVmMachine vm, string virtualFilePath)
        {
            using (var client = CreateClient())
            {
                return client.GetFileSize(vm, virtualFilePath);
            }
        }

        public Stream ReadVMFile(string fullname)
        {
            using (var client = CreateClient())
            {
                return client.ReadVMFile(fullname);
            }
        }

        public void WriteVMFile(Stream inputStream, string fullname)
        {
            using (var client = CreateClient())
            {
                client.WriteVMFile(inputStream, fullname);
            }
        }

        public string CreateDatastoreFolder(string datastoreMoRef, string vmwarePath)
        {
            string[] folders;
            string filename;
            string userDatastoreName;
            // A path that cannot be parsed returns an empty string without contacting the host.
            if (!VMWarePath.TryParse(vmwarePath, out folders, out filename, out userDatastoreName))
            {
                return string.Empty;
            }

            using (var client = CreateClient())
            {
                // The returned path uses the display name of the datastore found by moRef, not the
                // name parsed from vmwarePath, and the last segment is treated as a file name and
                // dropped. Example: "[ds1] a/b/x.vmx" with a datastore named store2 creates
                // folders a/b and returns "[store2] a/b".
                var userDatastore = client.GetObjectByMoRef<Datastore>(datastoreMoRef, false);
                client.CreateDatastoreFolder(datastoreMoRef, folders);
                return VMWarePath.CreatePath(userDatastore.Name, folders);
            }
        }

        public IVmWareDisk GetVmDiskFromFile(IVmMachine machine, string vmdkFlatVirtualFilePath)
        {
            string[] folderNames;
            string filename;
            string datastoreName;
            if (!VMWarePath.TryParseVirtual(vmdkFlatVirtualFilePath, out folderNames, out filename, out datastoreName))
            {
                // An unparsable virtual path yields null without contacting the host.
                return null;
            }
            // Turns the backslash form into the bracket form the client expects:
            // \\?\VMWARE\ds1\vm\x-flat.vmdk becomes "[ds1] vm/x-flat.vmdk". With no folder level,
            // CreatePath drops the file name and yields "[ds1] ".
            var fullname = VMWarePath.CreatePath(datastoreName, folderNames, filename);
            using (var client = CreateClient())
            {
                return client.GetVmDiskFromFile(machine, fullname);
            }
        }

        public void PrepareForAccess(IVmMachine machine)
        {
            using (var client = CreateClient())
            {
                client.PrepareForAccess(machine);
            }
        }

        public void EndAccess(IVmMachine machine)
        {
            using (var client = CreateClient())
            {
                client.EndAccess(machine);
            }
        }

        private VmClient CreateClient()
        {
            // _connectionParams is set only by Connect, so before Connect the client logs in with
            // null.
            var client = Container.Resolve<VmClient>();
            client.Login(_connectionParams);
            return client;
        }
    }
}
