namespace PrineMex.SA.EchoConfigurationServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityBase", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.AssetGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.Asset))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.AssetData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.Company))]
    public partial class EntityBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Asset", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class Asset : PrineMex.SA.EchoConfigurationServiceReference.EntityBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetData> AssetDataListField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AddDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrineMex.SA.EchoConfigurationServiceReference.AssetStatus StatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrineMex.SA.EchoConfigurationServiceReference.AssetStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetData> AssetDataList {
            get {
                return this.AssetDataListField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetDataListField, value) != true)) {
                    this.AssetDataListField = value;
                    this.RaisePropertyChanged("AssetDataList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetGroupId {
            get {
                return this.AssetGroupIdField;
            }
            set {
                if ((this.AssetGroupIdField.Equals(value) != true)) {
                    this.AssetGroupIdField = value;
                    this.RaisePropertyChanged("AssetGroupId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AddDate {
            get {
                return this.AddDateField;
            }
            set {
                if ((this.AddDateField.Equals(value) != true)) {
                    this.AddDateField = value;
                    this.RaisePropertyChanged("AddDate");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetData", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class AssetData : PrineMex.SA.EchoConfigurationServiceReference.EntityBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ScanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ScanInternalField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetId {
            get {
                return this.AssetIdField;
            }
            set {
                if ((this.AssetIdField.Equals(value) != true)) {
                    this.AssetIdField = value;
                    this.RaisePropertyChanged("AssetId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Scan {
            get {
                return this.ScanField;
            }
            set {
                if ((object.ReferenceEquals(this.ScanField, value) != true)) {
                    this.ScanField = value;
                    this.RaisePropertyChanged("Scan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ScanInternal {
            get {
                return this.ScanInternalField;
            }
            set {
                if ((object.ReferenceEquals(this.ScanInternalField, value) != true)) {
                    this.ScanInternalField = value;
                    this.RaisePropertyChanged("ScanInternal");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetGroup", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class AssetGroup : PrineMex.SA.EchoConfigurationServiceReference.EntityBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.Asset> AssetsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDefaultGroupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUpdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ConfigField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ConfigV2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrineMex.SA.EchoConfigurationServiceReference.AssetGroupStatus StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid RelayKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.Asset> Assets {
            get {
                return this.AssetsField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetsField, value) != true)) {
                    this.AssetsField = value;
                    this.RaisePropertyChanged("Assets");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefaultGroup {
            get {
                return this.IsDefaultGroupField;
            }
            set {
                if ((this.IsDefaultGroupField.Equals(value) != true)) {
                    this.IsDefaultGroupField = value;
                    this.RaisePropertyChanged("IsDefaultGroup");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUpdated {
            get {
                return this.IsUpdatedField;
            }
            set {
                if ((this.IsUpdatedField.Equals(value) != true)) {
                    this.IsUpdatedField = value;
                    this.RaisePropertyChanged("IsUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Config {
            get {
                return this.ConfigField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigField, value) != true)) {
                    this.ConfigField = value;
                    this.RaisePropertyChanged("Config");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConfigV2 {
            get {
                return this.ConfigV2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigV2Field, value) != true)) {
                    this.ConfigV2Field = value;
                    this.RaisePropertyChanged("ConfigV2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrineMex.SA.EchoConfigurationServiceReference.AssetGroupStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid RelayKey {
            get {
                return this.RelayKeyField;
            }
            set {
                if ((this.RelayKeyField.Equals(value) != true)) {
                    this.RelayKeyField = value;
                    this.RaisePropertyChanged("RelayKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetGroupInfo", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class AssetGroupInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ConfigField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ConfigV2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrineMex.SA.EchoConfigurationServiceReference.AssetGroupStatus StatusField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetGroupId {
            get {
                return this.AssetGroupIdField;
            }
            set {
                if ((this.AssetGroupIdField.Equals(value) != true)) {
                    this.AssetGroupIdField = value;
                    this.RaisePropertyChanged("AssetGroupId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault {
            get {
                return this.IsDefaultField;
            }
            set {
                if ((this.IsDefaultField.Equals(value) != true)) {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged("IsDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Config {
            get {
                return this.ConfigField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigField, value) != true)) {
                    this.ConfigField = value;
                    this.RaisePropertyChanged("Config");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConfigV2 {
            get {
                return this.ConfigV2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigV2Field, value) != true)) {
                    this.ConfigV2Field = value;
                    this.RaisePropertyChanged("ConfigV2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrineMex.SA.EchoConfigurationServiceReference.AssetGroupStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetInfo", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class AssetInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrineMex.SA.EchoConfigurationServiceReference.AssetStatus StatusField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetGroupId {
            get {
                return this.AssetGroupIdField;
            }
            set {
                if ((this.AssetGroupIdField.Equals(value) != true)) {
                    this.AssetGroupIdField = value;
                    this.RaisePropertyChanged("AssetGroupId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetId {
            get {
                return this.AssetIdField;
            }
            set {
                if ((this.AssetIdField.Equals(value) != true)) {
                    this.AssetIdField = value;
                    this.RaisePropertyChanged("AssetId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrineMex.SA.EchoConfigurationServiceReference.AssetStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Company", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.SerializableAttribute()]
    public partial class Company : PrineMex.SA.EchoConfigurationServiceReference.EntityBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AgentKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetGroup> AssetGroupsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AgentKey {
            get {
                return this.AgentKeyField;
            }
            set {
                if ((this.AgentKeyField.Equals(value) != true)) {
                    this.AgentKeyField = value;
                    this.RaisePropertyChanged("AgentKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetGroup> AssetGroups {
            get {
                return this.AssetGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetGroupsField, value) != true)) {
                    this.AssetGroupsField = value;
                    this.RaisePropertyChanged("AssetGroups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EchoConfigurationServiceReference.IEchoConfigurationService")]
    public interface IEchoConfigurationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/DeleteAssetScanData", ReplyAction="http://tempuri.org/IEchoConfigurationService/DeleteAssetScanDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/DeleteAssetScanDataRelayAccessD" +
            "eniedFaultFault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/DeleteAssetScanDataUnrecognisedFaultFault", Name="UnrecognisedFault")]
        void DeleteAssetScanData(System.Guid relayKey, System.Collections.Generic.List<System.Guid> assetDataIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/UpdateConfiguration", ReplyAction="http://tempuri.org/IEchoConfigurationService/UpdateConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/UpdateConfigurationRelayAccessDeni" +
            "edFaultFault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/UpdateConfigurationUnrecognisedFaul" +
            "tFault", Name="UnrecognisedFault")]
        void UpdateConfiguration(System.Guid relayKey, System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetInfo> updatedAssets, System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetGroupInfo> updatedAssetGroups);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/GetCompany", ReplyAction="http://tempuri.org/IEchoConfigurationService/GetCompanyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/GetCompanyRelayAccessDeniedFaultF" +
            "ault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/GetCompanyUnrecognisedFaultFau" +
            "lt", Name="UnrecognisedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAuthRejectedFault), Action="http://tempuri.org/IEchoConfigurationService/GetCompanyRelayAuthRejectedFa" +
            "ultFault", Name="RelayAuthRejectedFault")]
        Company GetCompany(System.Guid relayKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/GetAssetData", ReplyAction="http://tempuri.org/IEchoConfigurationService/GetAssetDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/GetAssetDataRelayAccessDeniedFaultF" +
            "ault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/GetAssetDataUnrecognisedFaultFau" +
            "lt", Name="UnrecognisedFault")]
        System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetData> GetAssetData(System.Guid relayKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/VerifyRelay", ReplyAction="http://tempuri.org/IEchoConfigurationService/VerifyRelayResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/VerifyRelayRelayAccessDeniedFaultFault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/VerifyRelayUnrecognisedFaultFault", Name="UnrecognisedFault")]
        PrineMex.Domain.Echo.VerifyRelayDto VerifyRelay(System.Guid relayKey, string licenseKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/OverrideRelayAccess", ReplyAction="http://tempuri.org/IEchoConfigurationService/OverrideRelayAccessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/OverrideRelayAccessRelayAccessDeniedFaultF" +
            "ault", Name="RelayAccessDeniedFault")]
        PrineMex.Domain.Echo.OverrideRelayAccessDto OverrideRelayAccess(System.Guid relayKey, string licenseKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/DisableRelay", ReplyAction="http://tempuri.org/IEchoConfigurationService/DisableRelayResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.RelayAccessDeniedFault), Action="http://tempuri.org/IEchoConfigurationService/DisableRelayRelayAccessDeniedFault" +
            "Fault", Name="RelayAccessDeniedFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(PrineMex.SA.EchoConfigurationServiceReference.UnrecognisedFault), Action="http://tempuri.org/IEchoConfigurationService/DisableRelayUnrecognisedFaultFaul" +
            "t", Name="UnrecognisedFault")]
        void DisableRelay(System.Guid relayKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEchoConfigurationService/GetVersion", ReplyAction="http://tempuri.org/IEchoConfigurationService/GetVersionResponse")]
        string GetVersion();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IEchoConfigurationServiceChannel : PrineMex.SA.EchoConfigurationServiceReference.IEchoConfigurationService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class EchoConfigurationServiceClient : System.ServiceModel.ClientBase<PrineMex.SA.EchoConfigurationServiceReference.IEchoConfigurationService>, PrineMex.SA.EchoConfigurationServiceReference.IEchoConfigurationService {
        
        public EchoConfigurationServiceClient() {
        }
        
        public EchoConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void DeleteAssetScanData(System.Guid relayKey, System.Collections.Generic.List<System.Guid> assetDataIds) {
            base.Channel.DeleteAssetScanData(relayKey, assetDataIds);
        }
        
        public void UpdateConfiguration(System.Guid relayKey, System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetInfo> updatedAssets, System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetGroupInfo> updatedAssetGroups) {
            base.Channel.UpdateConfiguration(relayKey, updatedAssets, updatedAssetGroups);
        }
        
        public Company GetCompany(System.Guid relayKey) {
            return base.Channel.GetCompany(relayKey);
        }
        
        public System.Collections.Generic.List<PrineMex.SA.EchoConfigurationServiceReference.AssetData> GetAssetData(System.Guid relayKey) {
            return base.Channel.GetAssetData(relayKey);
        }
        
        public PrineMex.Domain.Echo.VerifyRelayDto VerifyRelay(System.Guid relayKey, string licenseKey) {
            return base.Channel.VerifyRelay(relayKey, licenseKey);
        }
        
        public PrineMex.Domain.Echo.OverrideRelayAccessDto OverrideRelayAccess(System.Guid relayKey, string licenseKey) {
            return base.Channel.OverrideRelayAccess(relayKey, licenseKey);
        }
        
        public void DisableRelay(System.Guid relayKey) {
            base.Channel.DisableRelay(relayKey);
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
    }
}
