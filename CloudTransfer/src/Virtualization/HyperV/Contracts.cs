// The Hyper-V backup service's contracts (svcutil leaves them out of ServiceFileStreamClient.cs) and the
// virtual machines the windows list, as the proxy and its callers use them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Virtualization.HyperV
{
    [ServiceContract(Namespace = "http://Uranium_Remote_Service", Name = "ServiceFileStream")]
    public interface IServiceFileStream
    {
        [OperationContract(Action = "http://Uranium_Remote_Service/ServiceFileStream/Upload", ReplyAction = "http://Uranium_Remote_Service/ServiceFileStream/UploadResponse")]
        UploadResponse Upload(UploadRequest request);

        [OperationContract(Action = "http://Uranium_Remote_Service/ServiceFileStream/GetNextFile", ReplyAction = "http://Uranium_Remote_Service/ServiceFileStream/GetNextFileResponse")]
        RemoteFileInfo GetNextFile(GUIDSetting request);

        [OperationContract(Action = "http://Uranium_Remote_Service/ServiceFileStream/ResumeFile", ReplyAction = "http://Uranium_Remote_Service/ServiceFileStream/ResumeFileResponse")]
        RemoteFileResume ResumeFile(RemoteFileResumeInfo request);
    }

    /// <summary>
    /// The backup service of a Hyper-V host: sign-in by token, its machines and disks, and the
    /// local or remote backups and restores it runs, reported through the callback.
    /// </summary>
    [ServiceContract(Namespace = "http://Uranium_Remote_Service", Name = "UraniumServiceClient", CallbackContract = typeof(UraniumServiceClientCallback))]
    public interface UraniumServiceClient
    {
        [OperationContract(IsOneWay = true)]
        void Subscribe(string clientName);

        [OperationContract]
        string GetUID(string prefix);

        [OperationContract]
        string GetServiceVersion();

        [OperationContract]
        string GetToken(string legitString);

        [OperationContract]
        string GetTimeToken(string legitString, int minutes);

        [OperationContract]
        string GenerateString();

        [OperationContract(IsOneWay = true)]
        void SendBeat(string uniqueID);

        [OperationContract]
        bool CheckIP(string host);

        [OperationContract]
        bool CheckCredentials(string domain, string username, string password);

        [OperationContract]
        string PrepareUpdate(string myToken, string hash);

        [OperationContract]
        string ExecuteUpdate();

        [OperationContract]
        bool FileExists(string myToken, string path);

        [OperationContract]
        SerializableVirtualMachine[] ListVMs(string uniqueID);

        [OperationContract]
        string SetBackup(VirtualMachine[] VMList, string uniqueID);

        [OperationContract]
        SingleVMFileInfo[] GetFileList(string token, string uniqueID);

        [OperationContract]
        CommonLogic.Components.DiskInfo[] GetDiskList();

        [OperationContract]
        void SetRestore(RemoteHyperVBackupInformation VMInfo, string uniqueID);

        [OperationContract]
        void StartRestore(string token, string uniqueID, bool startAfterRestore, string basePath);

        [OperationContract]
        void StartLocalBackup(string token, string uniqueID, int backupToSave);

        [OperationContract]
        CommonLogic.Enums.ServiceRemotePathReachability CheckNetworkPathWithCreds(string uniqueID, string path, string username, string password);

        [OperationContract]
        void PauseLocalBackup(string uniqueID);

        [OperationContract]
        void ResumeLocalBackup(string uniqueID);

        [OperationContract]
        void AbortLocalBackup(string uniqueID);

        [OperationContract]
        void Ping();
    }

    /// <summary>
    /// A virtual disk or drive of a machine: its controller and place on it, its file and whether
    /// it is backed up.
    /// </summary>
    [DataContract]
    public class VirtualHD
    {
        public enum DriveType
        {
            HardDisk,
            DVD
        }

        public enum ControllerType
        {
            IDE,
            SCSI
        }

        [DataMember] public ControllerType type { get; set; }
        [DataMember] public int controllerNumber { get; set; }
        [DataMember] public int driveNumber { get; set; }
        [DataMember] public DriveType driveType { get; set; }
        [DataMember] public string path { get; set; }
        // The disk this differencing disk is based on.
        [DataMember] public string parent { get; set; }
        [DataMember] public string istanceID { get; set; }
        [DataMember] public bool enabledForBackup { get; set; }
    }

    /// <summary>
    /// A Hyper-V virtual machine with its disks (hdList; observableHdList for the windows' trees).
    /// </summary>
    [DataContract]
    public class VirtualMachine
    {
        [DataMember] public string GUID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string PowerState { get; set; }
        [DataMember] public int generation { get; set; }
        [DataMember] public string XmlPath { get; set; }
        [DataMember] public string settingsPath { get; set; }
        [DataMember] public string snapshotPath { get; set; }
        // The machine was read through WMI (else from its configuration file).
        [DataMember] public bool usedWMI { get; set; }
        [DataMember] public bool backupEnabled { get; set; }
        [DataMember] public List<VirtualHD> hdList { get; set; } = new List<VirtualHD>();
        [DataMember] public ObservableCollection<VirtualHD> observableHdList { get; set; } = new ObservableCollection<VirtualHD>();

        public void LoadObservableHdList()
        {
            observableHdList = new ObservableCollection<VirtualHD>(hdList);
        }
    }

    /// <summary>
    /// A machine as the service sends it.
    /// </summary>
    [DataContract]
    public class SerializableVirtualMachine
    {
        [DataMember] public string GUID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string PowerState { get; set; }
        [DataMember] public int generation { get; set; }
        [DataMember] public string XmlPath { get; set; }
        [DataMember] public string settingsPath { get; set; }
        [DataMember] public string snapshotPath { get; set; }
        [DataMember] public bool usedWMI { get; set; }
        [DataMember] public bool backupEnabled { get; set; }
        [DataMember] public VirtualHD[] hdList { get; set; }
        [DataMember] public VirtualHD[] observableHdList { get; set; }
    }

    /// <summary>
    /// A file of a backup the service made: its machine, its path under the machine's folder and
    /// whether it was copied.
    /// </summary>
    [DataContract]
    public class SingleVMFileInfo
    {
        [DataMember] public string VMGUID { get; set; }
        [DataMember] public string VMName { get; set; }
        [DataMember] public string filePathAndName { get; set; }
        [DataMember] public bool success { get; set; }
    }

    /// <summary>
    /// The backup of a machine to restore: the machine and the backup folder.
    /// </summary>
    [DataContract]
    public class RemoteHyperVBackupInformation
    {
        [DataMember] public string VMGUID { get; set; }
        [DataMember] public string VMName { get; set; }
        [DataMember] public string BackupPath { get; set; }
    }
}
