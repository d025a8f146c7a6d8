namespace VimApi_55 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using VimApi;
    
    
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event AddVirtualNicCompletedEventHandler AddVirtualNicCompleted;
        
        /// <remarks/>
        public event RemoveVirtualNicCompletedEventHandler RemoveVirtualNicCompleted;
        
        /// <remarks/>
        public event UpdateVirtualNicCompletedEventHandler UpdateVirtualNicCompleted;
        
        /// <remarks/>
        public event AddServiceConsoleVirtualNicCompletedEventHandler AddServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RemoveServiceConsoleVirtualNicCompletedEventHandler RemoveServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event UpdateServiceConsoleVirtualNicCompletedEventHandler UpdateServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RestartServiceConsoleVirtualNicCompletedEventHandler RestartServiceConsoleVirtualNicCompleted;
        
        /// <remarks/>
        public event RefreshNetworkSystemCompletedEventHandler RefreshNetworkSystemCompleted;
        
        /// <remarks/>
        public event CheckHostPatch_TaskCompletedEventHandler CheckHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event ScanHostPatch_TaskCompletedEventHandler ScanHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event ScanHostPatchV2_TaskCompletedEventHandler ScanHostPatchV2_TaskCompleted;
        
        /// <remarks/>
        public event StageHostPatch_TaskCompletedEventHandler StageHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event InstallHostPatch_TaskCompletedEventHandler InstallHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event InstallHostPatchV2_TaskCompletedEventHandler InstallHostPatchV2_TaskCompleted;
        
        /// <remarks/>
        public event UninstallHostPatch_TaskCompletedEventHandler UninstallHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event QueryHostPatch_TaskCompletedEventHandler QueryHostPatch_TaskCompleted;
        
        /// <remarks/>
        public event RefreshCompletedEventHandler RefreshCompleted;
        
        /// <remarks/>
        public event UpdatePassthruConfigCompletedEventHandler UpdatePassthruConfigCompleted;
        
        /// <remarks/>
        public event ConfigurePowerPolicyCompletedEventHandler ConfigurePowerPolicyCompleted;
        
        /// <remarks/>
        public event UpdateServicePolicyCompletedEventHandler UpdateServicePolicyCompleted;
        
        /// <remarks/>
        public event StartServiceCompletedEventHandler StartServiceCompleted;
        
        /// <remarks/>
        public event StopServiceCompletedEventHandler StopServiceCompleted;
        
        /// <remarks/>
        public event RestartServiceCompletedEventHandler RestartServiceCompleted;
        
        /// <remarks/>
        public event UninstallServiceCompletedEventHandler UninstallServiceCompleted;
        
        /// <remarks/>
        public event RefreshServicesCompletedEventHandler RefreshServicesCompleted;
        
        /// <remarks/>
        public event ReconfigureSnmpAgentCompletedEventHandler ReconfigureSnmpAgentCompleted;
        
        /// <remarks/>
        public event SendTestNotificationCompletedEventHandler SendTestNotificationCompleted;
        
        /// <remarks/>
        public event RetrieveDiskPartitionInfoCompletedEventHandler RetrieveDiskPartitionInfoCompleted;
        
        /// <remarks/>
        public event ComputeDiskPartitionInfoCompletedEventHandler ComputeDiskPartitionInfoCompleted;
        
        /// <remarks/>
        public event ComputeDiskPartitionInfoForResizeCompletedEventHandler ComputeDiskPartitionInfoForResizeCompleted;
        
        /// <remarks/>
        public event UpdateDiskPartitionsCompletedEventHandler UpdateDiskPartitionsCompleted;
        
        /// <remarks/>
        public event FormatVmfsCompletedEventHandler FormatVmfsCompleted;
        
        /// <remarks/>
        public event MountVmfsVolumeCompletedEventHandler MountVmfsVolumeCompleted;
        
        /// <remarks/>
        public event UnmountVmfsVolumeCompletedEventHandler UnmountVmfsVolumeCompleted;
        
        /// <remarks/>
        public event DeleteVmfsVolumeStateCompletedEventHandler DeleteVmfsVolumeStateCompleted;
        
        /// <remarks/>
        public event RescanVmfsCompletedEventHandler RescanVmfsCompleted;
        
        /// <remarks/>
        public event AttachVmfsExtentCompletedEventHandler AttachVmfsExtentCompleted;
        
        /// <remarks/>
        public event ExpandVmfsExtentCompletedEventHandler ExpandVmfsExtentCompleted;
        
        /// <remarks/>
        public event UpgradeVmfsCompletedEventHandler UpgradeVmfsCompleted;
        
        /// <remarks/>
        public event UpgradeVmLayoutCompletedEventHandler UpgradeVmLayoutCompleted;
        
        /// <remarks/>
        public event QueryUnresolvedVmfsVolumeCompletedEventHandler QueryUnresolvedVmfsVolumeCompleted;
        
        /// <remarks/>
        public event ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesCompleted;
        
        /// <remarks/>
        public event ResolveMultipleUnresolvedVmfsVolumesEx_TaskCompletedEventHandler ResolveMultipleUnresolvedVmfsVolumesEx_TaskCompleted;
        
        /// <remarks/>
        public event UnmountForceMountedVmfsVolumeCompletedEventHandler UnmountForceMountedVmfsVolumeCompleted;
        
        /// <remarks/>
        public event RescanHbaCompletedEventHandler RescanHbaCompleted;
        
        /// <remarks/>
        public event RescanAllHbaCompletedEventHandler RescanAllHbaCompleted;
        
        /// <remarks/>
        public event UpdateSoftwareInternetScsiEnabledCompletedEventHandler UpdateSoftwareInternetScsiEnabledCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiDiscoveryPropertiesCompletedEventHandler UpdateInternetScsiDiscoveryPropertiesCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiAuthenticationPropertiesCompletedEventHandler UpdateInternetScsiAuthenticationPropertiesCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiDigestPropertiesCompletedEventHandler UpdateInternetScsiDigestPropertiesCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiAdvancedOptionsCompletedEventHandler UpdateInternetScsiAdvancedOptionsCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiIPPropertiesCompletedEventHandler UpdateInternetScsiIPPropertiesCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiNameCompletedEventHandler UpdateInternetScsiNameCompleted;
        
        /// <remarks/>
        public event UpdateInternetScsiAliasCompletedEventHandler UpdateInternetScsiAliasCompleted;
        
        /// <remarks/>
        public event AddInternetScsiSendTargetsCompletedEventHandler AddInternetScsiSendTargetsCompleted;
        
        /// <remarks/>
        public event RemoveInternetScsiSendTargetsCompletedEventHandler RemoveInternetScsiSendTargetsCompleted;
        
        /// <remarks/>
        public event AddInternetScsiStaticTargetsCompletedEventHandler AddInternetScsiStaticTargetsCompleted;
        
        /// <remarks/>
        public event RemoveInternetScsiStaticTargetsCompletedEventHandler RemoveInternetScsiStaticTargetsCompleted;
        
        /// <remarks/>
        public event EnableMultipathPathCompletedEventHandler EnableMultipathPathCompleted;
        
        /// <remarks/>
        public event DisableMultipathPathCompletedEventHandler DisableMultipathPathCompleted;
        
        /// <remarks/>
        public event SetMultipathLunPolicyCompletedEventHandler SetMultipathLunPolicyCompleted;
        
        /// <remarks/>
        public event QueryPathSelectionPolicyOptionsCompletedEventHandler QueryPathSelectionPolicyOptionsCompleted;
        
        /// <remarks/>
        public event QueryStorageArrayTypePolicyOptionsCompletedEventHandler QueryStorageArrayTypePolicyOptionsCompleted;
        
        /// <remarks/>
        public event UpdateScsiLunDisplayNameCompletedEventHandler UpdateScsiLunDisplayNameCompleted;
        
        /// <remarks/>
        public event DetachScsiLunCompletedEventHandler DetachScsiLunCompleted;
        
        /// <remarks/>
        public event DeleteScsiLunStateCompletedEventHandler DeleteScsiLunStateCompleted;
        
        /// <remarks/>
        public event AttachScsiLunCompletedEventHandler AttachScsiLunCompleted;
        
        /// <remarks/>
        public event RefreshStorageSystemCompletedEventHandler RefreshStorageSystemCompleted;
        
        /// <remarks/>
        public event DiscoverFcoeHbasCompletedEventHandler DiscoverFcoeHbasCompleted;
        
        /// <remarks/>
        public event MarkForRemovalCompletedEventHandler MarkForRemovalCompleted;
        
        /// <remarks/>
        public event FormatVffsCompletedEventHandler FormatVffsCompleted;
    }
}
