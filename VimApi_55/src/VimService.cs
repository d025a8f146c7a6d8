/*
 * Declares part of a SOAP client proxy class. VimService derives from SoapHttpClientProtocol, the
 * .NET Framework base that holds the endpoint Url, credentials and timeout and provides the
 * synchronous and asynchronous Invoke calls. This portion adds only public completion events, one
 * per remote operation. Each event has its own handler delegate named after the operation, so a
 * caller subscribes to just the completion it needs instead of filtering a shared event. Because
 * the class is partial, these members merge with the rest of VimService at compile time, and their
 * names must stay unique across all its declarations.
 */
namespace VimApi_55 {
#pragma warning disable 1591
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// A field-like event is null until a handler is added. Code outside the class can only add
        /// or remove handlers with += and -=. It can never raise or clear the event, so raising
        /// happens inside VimService and must allow for the case where nobody has subscribed.
        /// </summary>
        public event UpdateDVSHealthCheckConfig_TaskCompletedEventHandler UpdateDVSHealthCheckConfig_TaskCompleted;

        public event LookupDvPortGroupCompletedEventHandler LookupDvPortGroupCompleted;

        public event QueryConfigOptionDescriptorCompletedEventHandler QueryConfigOptionDescriptorCompleted;

        public event QueryConfigOptionCompletedEventHandler QueryConfigOptionCompleted;

        public event QueryConfigTargetCompletedEventHandler QueryConfigTargetCompleted;

        public event QueryTargetCapabilitiesCompletedEventHandler QueryTargetCapabilitiesCompleted;

        /// <summary>
        /// Member names are case-sensitive, so subscribers must match the lower-case
        /// setCustomValueCompleted spelling exactly. A differently cased name would not refer to
        /// this event.
        /// </summary>
        public event setCustomValueCompletedEventHandler setCustomValueCompleted;

        public event UnregisterExtensionCompletedEventHandler UnregisterExtensionCompleted;

        public event FindExtensionCompletedEventHandler FindExtensionCompleted;

        public event RegisterExtensionCompletedEventHandler RegisterExtensionCompleted;

        public event UpdateExtensionCompletedEventHandler UpdateExtensionCompleted;

        public event GetPublicKeyCompletedEventHandler GetPublicKeyCompleted;

        public event SetPublicKeyCompletedEventHandler SetPublicKeyCompleted;

        public event SetExtensionCertificateCompletedEventHandler SetExtensionCertificateCompleted;

        public event QueryManagedByCompletedEventHandler QueryManagedByCompleted;

        public event QueryExtensionIpAllocationUsageCompletedEventHandler QueryExtensionIpAllocationUsageCompleted;

        /// <summary>
        /// Each handler type here is a distinct delegate. One method can be attached to several of
        /// these datastore file events only if its signature converts to each delegate type in
        /// turn.
        /// </summary>
        public event MoveDatastoreFile_TaskCompletedEventHandler MoveDatastoreFile_TaskCompleted;

        public event CopyDatastoreFile_TaskCompletedEventHandler CopyDatastoreFile_TaskCompleted;

        public event DeleteDatastoreFile_TaskCompletedEventHandler DeleteDatastoreFile_TaskCompleted;

        public event MakeDirectoryCompletedEventHandler MakeDirectoryCompleted;

        public event ChangeOwnerCompletedEventHandler ChangeOwnerCompleted;

        public event CreateFolderCompletedEventHandler CreateFolderCompleted;

        public event MoveIntoFolder_TaskCompletedEventHandler MoveIntoFolder_TaskCompleted;

        public event CreateVM_TaskCompletedEventHandler CreateVM_TaskCompleted;

        public event RegisterVM_TaskCompletedEventHandler RegisterVM_TaskCompleted;

        public event CreateClusterCompletedEventHandler CreateClusterCompleted;

        public event CreateClusterExCompletedEventHandler CreateClusterExCompleted;

        public event AddStandaloneHost_TaskCompletedEventHandler AddStandaloneHost_TaskCompleted;

        public event CreateDatacenterCompletedEventHandler CreateDatacenterCompleted;

        public event UnregisterAndDestroy_TaskCompletedEventHandler UnregisterAndDestroy_TaskCompleted;

        public event CreateDVS_TaskCompletedEventHandler CreateDVS_TaskCompleted;

        public event CreateStoragePodCompletedEventHandler CreateStoragePodCompleted;

        /// <summary>
        /// Each of these four collector events keeps its own invocation list. A handler added to
        /// one is never called when another of them is raised.
        /// </summary>
        public event SetCollectorPageSizeCompletedEventHandler SetCollectorPageSizeCompleted;

        public event RewindCollectorCompletedEventHandler RewindCollectorCompleted;

        public event ResetCollectorCompletedEventHandler ResetCollectorCompleted;

        public event DestroyCollectorCompletedEventHandler DestroyCollectorCompleted;

        public event QueryTpmAttestationReportCompletedEventHandler QueryTpmAttestationReportCompleted;

        public event QueryHostConnectionInfoCompletedEventHandler QueryHostConnectionInfoCompleted;

        public event UpdateSystemResourcesCompletedEventHandler UpdateSystemResourcesCompleted;

        public event UpdateSystemSwapConfigurationCompletedEventHandler UpdateSystemSwapConfigurationCompleted;

        public event ReconnectHost_TaskCompletedEventHandler ReconnectHost_TaskCompleted;

        public event DisconnectHost_TaskCompletedEventHandler DisconnectHost_TaskCompleted;

        public event EnterMaintenanceMode_TaskCompletedEventHandler EnterMaintenanceMode_TaskCompleted;

        public event ExitMaintenanceMode_TaskCompletedEventHandler ExitMaintenanceMode_TaskCompleted;

        public event RebootHost_TaskCompletedEventHandler RebootHost_TaskCompleted;

        public event ShutdownHost_TaskCompletedEventHandler ShutdownHost_TaskCompleted;

        public event PowerDownHostToStandBy_TaskCompletedEventHandler PowerDownHostToStandBy_TaskCompleted;

        public event PowerUpHostFromStandBy_TaskCompletedEventHandler PowerUpHostFromStandBy_TaskCompleted;

        /// <summary>
        /// QueryMemoryOverhead and QueryMemoryOverheadEx have separate events. A subscriber must
        /// attach to whichever completion matches the operation it started.
        /// </summary>
        public event QueryMemoryOverheadCompletedEventHandler QueryMemoryOverheadCompleted;

        public event QueryMemoryOverheadExCompletedEventHandler QueryMemoryOverheadExCompleted;

        public event ReconfigureHostForDAS_TaskCompletedEventHandler ReconfigureHostForDAS_TaskCompleted;

        public event UpdateFlagsCompletedEventHandler UpdateFlagsCompleted;

        public event EnterLockdownModeCompletedEventHandler EnterLockdownModeCompleted;

        public event ExitLockdownModeCompletedEventHandler ExitLockdownModeCompleted;

        public event AcquireCimServicesTicketCompletedEventHandler AcquireCimServicesTicketCompleted;

        public event UpdateIpmiCompletedEventHandler UpdateIpmiCompleted;

        public event RetrieveHardwareUptimeCompletedEventHandler RetrieveHardwareUptimeCompleted;

        /// <summary>
        /// A raise calls handlers in the order they were added. If one handler throws, the handlers
        /// after it on that same raise do not run.
        /// </summary>
        public event HttpNfcLeaseGetManifestCompletedEventHandler HttpNfcLeaseGetManifestCompleted;

        public event HttpNfcLeaseCompleteCompletedEventHandler HttpNfcLeaseCompleteCompleted;

        public event HttpNfcLeaseAbortCompletedEventHandler HttpNfcLeaseAbortCompleted;

        public event HttpNfcLeaseProgressCompletedEventHandler HttpNfcLeaseProgressCompleted;

        /// <summary>
        /// Adding the same handler twice to one event puts it in the invocation list twice, so it
        /// runs twice on every raise. A single -= removes only the most recently added copy.
        /// </summary>
        public event QueryIpPoolsCompletedEventHandler QueryIpPoolsCompleted;

        public event CreateIpPoolCompletedEventHandler CreateIpPoolCompleted;

        public event UpdateIpPoolCompletedEventHandler UpdateIpPoolCompleted;

        public event DestroyIpPoolCompletedEventHandler DestroyIpPoolCompleted;

        public event AllocateIpv4AddressCompletedEventHandler AllocateIpv4AddressCompleted;

        public event AllocateIpv6AddressCompletedEventHandler AllocateIpv6AddressCompleted;

        public event ReleaseIpAllocationCompletedEventHandler ReleaseIpAllocationCompleted;

        public event QueryIPAllocationsCompletedEventHandler QueryIPAllocationsCompleted;

        public event UpdateAssignedLicenseCompletedEventHandler UpdateAssignedLicenseCompleted;

        public event RemoveAssignedLicenseCompletedEventHandler RemoveAssignedLicenseCompleted;

        /// <summary>
        /// An event holds strong references to its handlers' targets. A subscriber object therefore
        /// stays reachable as long as this VimService instance does, unless it removes its handler
        /// with -=.
        /// </summary>
        public event QueryAssignedLicensesCompletedEventHandler QueryAssignedLicensesCompleted;
    }
#pragma warning restore 1591
}
