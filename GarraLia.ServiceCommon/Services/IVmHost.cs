using System.Collections.Specialized;
using System.IO;
using GarraLia.ServiceCommon.SystemIO;
using GarraLia.ServiceCommon.VMWare;

namespace GarraLia.ServiceCommon.Services
{
    /// <summary>
    /// The operations of a vCenter or ESXi host that a backup of its virtual machines needs.
    /// </summary>
    public interface IVmHost
    {
        void Connect(string host, string userName, string password, int port, int nfcHostPort);
        IVmMachine[] GetVmMachines();
        IVmMachine GetVmMachine(string Uuid);
        IVmObject[] GetVmHosts();
        void CreateSnapshot(IVmMachine machine, out IVmObject snapshot, out ListDictionary changeIds);
        void RemoveSnapshot(IVmObject snapshot);
        DiskChangeInfo[] QueryChangedDiskAreas(IVmMachine machine, IVmObject snapshot, int nDiskDeviceKey, long nCapacityInBytes, string szChangeId);
        void UseChangeBlockTracking(IVmMachine machine, bool bEnable);
        void PowerOff(IVmMachine machine);
        void PowerOn(IVmMachine machine);
        string GetVirtualMachineConfigAsJsonFormat(IVmMachine machine);
        void RegisterMachineFromVmx(VirtualMachineConfiguration config);
        void RebuildDisks(VirtualMachineConfiguration config);
        IFileInfo GetFileInfoFromMachine(IVmMachine vm, string virtualPath);
        long GetFileSize(IVmMachine vm, string virtualFilePath);
        Stream ReadVMFile(string fullname);
        void WriteVMFile(Stream inputStream, string fullname);
        string CreateDatastoreFolder(string datastoreMoRef, string vmwarePath);
        IVmWareDisk GetVmDiskFromFile(IVmMachine machine, string vmdkFlatVirtualFilePath);
        void PrepareForAccess(IVmMachine machine);
        void EndAccess(IVmMachine machine);
    }

}
