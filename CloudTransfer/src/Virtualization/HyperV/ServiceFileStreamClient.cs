namespace Virtualization.HyperV {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GUIDSetting", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class GUIDSetting {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=0)]
        public string Guid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=1)]
        public string token;
        
        public GUIDSetting() {
        }
        
        public GUIDSetting(string Guid, string token) {
            this.Guid = Guid;
            this.token = token;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoteFileInfo", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class RemoteFileInfo {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string FileNameDummy;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string RelativePath;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string Status;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string VMGUID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string fileGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public RemoteFileInfo() {
        }
        
        public RemoteFileInfo(string FileName, string FileNameDummy, long Length, string RelativePath, string Status, string VMGUID, string fileGUID, System.IO.Stream FileByteStream) {
            this.FileName = FileName;
            this.FileNameDummy = FileNameDummy;
            this.Length = Length;
            this.RelativePath = RelativePath;
            this.Status = Status;
            this.VMGUID = VMGUID;
            this.FileByteStream = FileByteStream;
            this.fileGUID = fileGUID;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoteFileResume", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class RemoteFileResume {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string Dummy;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=0)]
        public System.IO.Stream FileByteStream;
        
        public RemoteFileResume() {
        }
        
        public RemoteFileResume(string Dummy, System.IO.Stream FileByteStream) {
            this.Dummy = Dummy;
            this.FileByteStream = FileByteStream;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoteFileResumeInfo", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class RemoteFileResumeInfo {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=0)]
        public string assignedRemoteUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=1)]
        public string myToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=2)]
        public string fileGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=3)]
        public long totalByteRead;
        
        public RemoteFileResumeInfo() {
        }
        
        public RemoteFileResumeInfo(string assignedRemoteUID, string myToken, string fileGUID, long totalByteRead) {
            this.assignedRemoteUID = assignedRemoteUID;
            this.myToken = myToken;
            this.fileGUID = fileGUID;
            this.totalByteRead = totalByteRead;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceFileStreamClient : System.ServiceModel.ClientBase<IServiceFileStream>, IServiceFileStream {
        public ServiceFileStreamClient() {
        }
        
        public ServiceFileStreamClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceFileStreamClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceFileStreamClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceFileStreamClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Virtualization.HyperV.UploadResponse Virtualization.HyperV.IServiceFileStream.Upload(Virtualization.HyperV.UploadRequest request) {
            return base.Channel.Upload(request);
        }
        
        public bool Upload(string FileName, string token, System.IO.Stream Stream) {
            Virtualization.HyperV.UploadRequest inValue = new Virtualization.HyperV.UploadRequest();
            inValue.FileName = FileName;
            inValue.token = token;
            inValue.Stream = Stream;
            Virtualization.HyperV.UploadResponse retVal = ((Virtualization.HyperV.IServiceFileStream)(this)).Upload(inValue);
            return retVal.UploadSucceeded;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Virtualization.HyperV.RemoteFileInfo Virtualization.HyperV.IServiceFileStream.GetNextFile(Virtualization.HyperV.GUIDSetting request) {
            return base.Channel.GetNextFile(request);
        }
        
        public string GetNextFile(string Guid, string token, out string FileNameDummy, out long Length, out string RelativePath, out string Status, out string VMGUID, out string fileGUID, out System.IO.Stream FileByteStream) {
            Virtualization.HyperV.GUIDSetting inValue = new Virtualization.HyperV.GUIDSetting();
            inValue.Guid = Guid;
            inValue.token = token;
            Virtualization.HyperV.RemoteFileInfo retVal = ((Virtualization.HyperV.IServiceFileStream)(this)).GetNextFile(inValue);
            FileNameDummy = retVal.FileNameDummy;
            Length = retVal.Length;
            RelativePath = retVal.RelativePath;
            Status = retVal.Status;
            VMGUID = retVal.VMGUID;
            fileGUID = retVal.fileGUID;
            FileByteStream = retVal.FileByteStream;
            return retVal.FileName;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Virtualization.HyperV.RemoteFileResume Virtualization.HyperV.IServiceFileStream.ResumeFile(Virtualization.HyperV.RemoteFileResumeInfo request) {
            return base.Channel.ResumeFile(request);
        }
        
        public string ResumeFile(string assignedRemoteUID, string myToken, string fileGUID, long totalByteRead, out System.IO.Stream FileByteStream) {
            Virtualization.HyperV.RemoteFileResumeInfo inValue = new Virtualization.HyperV.RemoteFileResumeInfo();
            inValue.assignedRemoteUID = assignedRemoteUID;
            inValue.myToken = myToken;
            inValue.fileGUID = fileGUID;
            inValue.totalByteRead = totalByteRead;
            Virtualization.HyperV.RemoteFileResume retVal = ((Virtualization.HyperV.IServiceFileStream)(this)).ResumeFile(inValue);
            FileByteStream = retVal.FileByteStream;
            return string.Empty;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadRequest", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class UploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public string token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://Uranium_Remote_Service/filedata", Order=0)]
        public System.IO.Stream Stream;
        
        public UploadRequest() {
        }
        
        public UploadRequest(string FileName, string token, System.IO.Stream Stream) {
            this.FileName = FileName;
            this.token = token;
            this.Stream = Stream;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadResponse", WrapperNamespace="http://Uranium_Remote_Service/filedata", IsWrapped=true)]
    public class UploadResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://Uranium_Remote_Service/filedata")]
        public bool UploadSucceeded;
        
        public UploadResponse() {
        }
        
        public UploadResponse(bool UploadSucceeded) {
            this.UploadSucceeded = UploadSucceeded;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UraniumServiceClientClient : System.ServiceModel.DuplexClientBase<UraniumServiceClient>, UraniumServiceClient {
        public UraniumServiceClientClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public UraniumServiceClientClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public UraniumServiceClientClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UraniumServiceClientClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UraniumServiceClientClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public void Subscribe(string clientName) {
            base.Channel.Subscribe(clientName);
        }
        
        public string GetUID(string prefix) {
            return base.Channel.GetUID(prefix);
        }
        
        public string GetServiceVersion() {
            return base.Channel.GetServiceVersion();
        }
        
        public string GetToken(string legitString) {
            return base.Channel.GetToken(legitString);
        }
        
        public string GetTimeToken(string legitString, int minutes) {
            return base.Channel.GetTimeToken(legitString, minutes);
        }
        
        public string GenerateString() {
            return base.Channel.GenerateString();
        }
        
        public void SendBeat(string uniqueID) {
            base.Channel.SendBeat(uniqueID);
        }
        
        public bool CheckIP(string host) {
            return base.Channel.CheckIP(host);
        }
        
        public bool CheckCredentials(string domain, string username, string password) {
            return base.Channel.CheckCredentials(domain, username, password);
        }
        
        public string PrepareUpdate(string myToken, string hash) {
            return base.Channel.PrepareUpdate(myToken, hash);
        }
        
        public string ExecuteUpdate() {
            return base.Channel.ExecuteUpdate();
        }
        
        public bool FileExists(string myToken, string path) {
            return base.Channel.FileExists(myToken, path);
        }
        
        public Virtualization.HyperV.SerializableVirtualMachine[] ListVMs(string uniqueID) {
            return base.Channel.ListVMs(uniqueID);
        }
        
        public string SetBackup(Virtualization.HyperV.VirtualMachine[] VMList, string uniqueID) {
            return base.Channel.SetBackup(VMList, uniqueID);
        }
        
        public Virtualization.HyperV.SingleVMFileInfo[] GetFileList(string token, string uniqueID) {
            return base.Channel.GetFileList(token, uniqueID);
        }
        
        public CommonLogic.Components.DiskInfo[] GetDiskList() {
            return base.Channel.GetDiskList();
        }
        
        public void SetRestore(Virtualization.HyperV.RemoteHyperVBackupInformation VMInfo, string uniqueID) {
            base.Channel.SetRestore(VMInfo, uniqueID);
        }
        
        public void StartRestore(string token, string uniqueID, bool startAfterRestore, string basePath) {
            base.Channel.StartRestore(token, uniqueID, startAfterRestore, basePath);
        }
        
        public void StartLocalBackup(string token, string uniqueID, int backupToSave) {
            base.Channel.StartLocalBackup(token, uniqueID, backupToSave);
        }
        
        public CommonLogic.Enums.ServiceRemotePathReachability CheckNetworkPathWithCreds(string uniqueID, string path, string username="", string password="") {
            return base.Channel.CheckNetworkPathWithCreds(uniqueID, path, username, password);
        }
        
        public void PauseLocalBackup(string uniqueID) {
            base.Channel.PauseLocalBackup(uniqueID);
        }
        
        public void ResumeLocalBackup(string uniqueID) {
            base.Channel.ResumeLocalBackup(uniqueID);
        }
        
        public void AbortLocalBackup(string uniqueID) {
            base.Channel.AbortLocalBackup(uniqueID);
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
    }
}
