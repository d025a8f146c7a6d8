/*
 * Holds the Asset protobuf message's accessors for its later optional sub-message fields and its
 * field-by-field value equality. Each property reads or writes one private backing field directly,
 * with no validation, defaulting or copying, so the object a caller assigns becomes shared with
 * the message. Equals(object) narrows its argument to Asset and hands it to Equals(Asset).
 * Equals(Asset) walks the fields in a fixed order, returns false at the first difference and ends
 * with the preserved unknown fields, so every field must be listed there to count toward equality.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  #region Messages
  public sealed partial class Asset : pb::IMessage<Asset>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The debugger attribute makes the debugger step over this accessor; the property exposes the
    /// userLastName_ wrapper reference itself rather than the string inside it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserLastName {
      // Returns the stored reference as is, so a null assigned through the setter comes back as
      // null and callers must check before reading the wrapper's contents.
      get { return userLastName_; }
      set {
        // Stores the caller's object with no null check or clone, so later changes made through
        // that same object show up in this message and in Equals results.
        userLastName_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableSccmServer SccmServer {
      // Returns whatever was last assigned, including null; no instance is created here on read.
      get { return sccmServer_; }
      set {
        // Assigning null is accepted here and makes this field compare equal only to another Asset
        // whose SccmServer is also null.
        sccmServer_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableSccmAsset SccmAsset {
      // Hands out the live sub-message reference, so edits made through the returned object change
      // this Asset directly.
      get { return sccmAsset_; }
      set {
        // Plain reference store with no copy, so two Asset instances given the same object share
        // it and stay equal on this field.
        sccmAsset_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableVmwareGuest VmwareGuest {
      // The getter performs no lazy creation, so reading an unset field yields null.
      get { return vmwareGuest_; }
      set {
        // Replaces the previous reference outright; the old sub-message is not merged into the new
        // one.
        vmwareGuest_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableHyperVGuest HyperVGuest {
      // Same pass-through pattern as the other accessors: no default instance, no copy.
      get { return hyperVGuest_; }
      set {
        // A null value is stored unchanged, which is how this field ends up unset.
        hyperVGuest_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableHyperVServer HyperVServer {
      // Returns the current reference; equality for this field is decided later by Equals(Asset)
      // through the sub-message's own Equals.
      get { return hyperVServer_; }
      set {
        // No validation happens on assignment, so any NullableHyperVServer instance, or null, is
        // kept as given.
        hyperVServer_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableSqlserverList SqlServers {
      // The list wrapper is returned by reference; changing its contents through this getter
      // changes this Asset.
      get { return sqlServers_; }
      set {
        // Swaps in the whole list wrapper at once rather than copying its items.
        sqlServers_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Upn {
      // Exposes the Upn wrapper from the Stream GRPC namespace, the same wrapper type used by
      // UserLastName and UserSid.
      get { return upn_; }
      set {
        // Direct store with no checks, matching the other wrapper-typed setters.
        upn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserSid {
      // Returns the stored wrapper unchanged, null included.
      get { return userSid_; }
      set {
        // Keeps the caller's wrapper reference, so it is shared rather than copied.
        userSid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableCitrixGuest CitrixGuest {
      // No default object is created on read, so callers must handle null.
      get { return citrixGuest_; }
      set {
        // Assigning replaces the reference; null unsets the field.
        citrixGuest_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableCitrixHost CitrixHost {
      // Live reference to the sub-message, not a snapshot.
      get { return citrixHost_; }
      set {
        // No clone or null check on assignment.
        citrixHost_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableCitrixPool CitrixPool {
      // Returns the backing field directly.
      get { return citrixPool_; }
      set {
        // Stores exactly what is passed, null included.
        citrixPool_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableIntuneDevice IntuneDevice {
      // Reading does not allocate; an unset field reads as null.
      get { return intuneDevice_; }
      set {
        // The assigned object is shared with the caller from this point on.
        intuneDevice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableAiDetectionList AiDetections {
      // Returns the list wrapper reference held by this message.
      get { return aiDetections_; }
      set {
        // Replaces the whole wrapper; its items are not copied.
        aiDetections_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsLicensed {
      // IsLicensed holds a NullableBool reference, so null can stand apart from a wrapper holding
      // false.
      get { return isLicensed_; }
      set {
        // Stored unchanged; null is accepted.
        isLicensed_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsBillable {
      // Same as IsLicensed: the getter hands out the wrapper reference itself.
      get { return isBillable_; }
      set {
        // No validation; whatever is assigned is compared later by Equals(Asset).
        isBillable_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableSnmpDeviceInfo SnmpDeviceInfo {
      // Returns the stored sub-message without copying it.
      get { return snmpDeviceInfo_; }
      set {
        // Direct reference store; null unsets the field.
        snmpDeviceInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableAirWatchDevice AirWatchDevice {
      // Last accessor in this part; it returns the live reference like the others.
      get { return airWatchDevice_; }
      set {
        // Keeps the caller's object, so it stays shared with this Asset.
        airWatchDevice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast turns null or any object that is not an Asset into null, which the typed
      // overload answers with false, so comparing with another type never throws.
      return Equals(other as Asset);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Asset other) {
      // A null argument is never equal, and this check also covers foreign types routed here from
      // Equals(object).
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A same-reference call such as a.Equals(a) returns true here without walking any field.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal, treats null against a set value as different, and
      // otherwise calls the first value's Equals; if AssetId is set on one side only, the method
      // returns false here and skips every later comparison.
      if (!object.Equals(AssetId, other.AssetId)) return false;
      if (!object.Equals(AssetUnique, other.AssetUnique)) return false;
      if (!object.Equals(AssetDomain, other.AssetDomain)) return false;
      if (!object.Equals(UserName, other.UserName)) return false;
      if (!object.Equals(UserDomain, other.UserDomain)) return false;
      if (!object.Equals(Fqdn, other.Fqdn)) return false;
      if (!object.Equals(IpAddress, other.IpAddress)) return false;
      if (!object.Equals(SiteId, other.SiteId)) return false;
      if (!object.Equals(AsServerId, other.AsServerId)) return false;
      // The order of these checks affects only how soon a mismatch is found, not the result,
      // because every listed field must match for true.
      if (!object.Equals(OsCodeId, other.OsCodeId)) return false;
      if (!object.Equals(ServicePack, other.ServicePack)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(DescriptionLock, other.DescriptionLock)) return false;
      if (!object.Equals(AssetTypeId, other.AssetTypeId)) return false;
      if (!object.Equals(AssetTypeLock, other.AssetTypeLock)) return false;
      if (!object.Equals(AssetName, other.AssetName)) return false;
      if (!object.Equals(AssetNameLock, other.AssetNameLock)) return false;
      if (!object.Equals(Mac, other.Mac)) return false;
      if (!object.Equals(FirstSeen, other.FirstSeen)) return false;
      if (!object.Equals(LastSeen, other.LastSeen)) return false;
      if (!object.Equals(LastTried, other.LastTried)) return false;
      if (!object.Equals(LastTriggered, other.LastTriggered)) return false;
      if (!object.Equals(LastScheduled, other.LastScheduled)) return false;
      if (!object.Equals(LastActiveScan, other.LastActiveScan)) return false;
      if (!object.Equals(LastIpScan, other.LastIpScan)) return false;
      if (!object.Equals(LastBriviVel, other.LastBriviVel)) return false;
      if (!object.Equals(LastSaved, other.LastSaved)) return false;
      if (!object.Equals(UpTime, other.UpTime)) return false;
      // Memory and the fields around it are compared by value through their own Equals, not by
      // reference.
      if (!object.Equals(Memory, other.Memory)) return false;
      if (!object.Equals(NrProcessors, other.NrProcessors)) return false;
      if (!object.Equals(Processor, other.Processor)) return false;
      if (!object.Equals(ServiceVersion, other.ServiceVersion)) return false;
      if (!object.Equals(BriviVelVersion, other.BriviVelVersion)) return false;
      if (!object.Equals(LastWorkGroupScan, other.LastWorkGroupScan)) return false;
      if (!object.Equals(IpLocationId, other.IpLocationId)) return false;
      if (!object.Equals(ManualMac, other.ManualMac)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(LastLsFallBack, other.LastLsFallBack)) return false;
      if (!object.Equals(BuildNumber, other.BuildNumber)) return false;
      if (!object.Equals(Version, other.Version)) return false;
      if (!object.Equals(DalteLorVersion, other.DalteLorVersion)) return false;
      if (!object.Equals(LastDalteLor, other.LastDalteLor)) return false;
      if (!object.Equals(LastPerformanceScan, other.LastPerformanceScan)) return false;
      if (!object.Equals(ScannedBy, other.ScannedBy)) return false;
      if (!object.Equals(LastSccmScan, other.LastSccmScan)) return false;
      if (!object.Equals(HostTypeId, other.HostTypeId)) return false;
      if (!object.Equals(LastAssetRadarScan, other.LastAssetRadarScan)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      if (!object.Equals(AssetKey, other.AssetKey)) return false;
      if (!object.Equals(IpLocationKey, other.IpLocationKey)) return false;
      if (!object.Equals(AssetTypeKey, other.AssetTypeKey)) return false;
      // This two-argument Equals call binds to the static object.Equals, since this class's own
      // overloads take one argument, so it behaves exactly like the object.Equals lines above.
      if (!Equals(AwsContainer, other.AwsContainer)) return false;
      if (!Equals(ChromeOs, other.ChromeOs)) return false;
      if (!Equals(VmwareServer, other.VmwareServer)) return false;
      if (!Equals(VmwareVCenter, other.VmwareVCenter)) return false;
      if (!Equals(AdComputer, other.AdComputer)) return false;
      if (!Equals(AntiViruses, other.AntiViruses)) return false;
      if (!Equals(AssetCustom, other.AssetCustom)) return false;
      if (!Equals(AssetGroupLinks, other.AssetGroupLinks)) return false;
      if (!Equals(AssetMacAddresses, other.AssetMacAddresses)) return false;
      if (!Equals(Autoruns, other.Autoruns)) return false;
      if (!Equals(BaseBoards, other.BaseBoards)) return false;
      if (!Equals(Batteries, other.Batteries)) return false;
      if (!Equals(Bioses, other.Bioses)) return false;
      if (!Equals(BootConfigurations, other.BootConfigurations)) return false;
      if (!Equals(Buses, other.Buses)) return false;
      if (!Equals(CdromDrives, other.CdromDrives)) return false;
      if (!Equals(CodecFiles, other.CodecFiles)) return false;
      if (!Equals(ComApplications, other.ComApplications)) return false;
      if (!Equals(ComponentCategories, other.ComponentCategories)) return false;
      if (!Equals(ComputerSystemProducts, other.ComputerSystemProducts)) return false;
      if (!Equals(ComputerSystems, other.ComputerSystems)) return false;
      if (!Equals(DComApplications, other.DComApplications)) return false;
      if (!Equals(DesktopMonitors, other.DesktopMonitors)) return false;
      if (!Equals(Desktops, other.Desktops)) return false;
      if (!Equals(DiskDrives, other.DiskDrives)) return false;
      if (!Equals(DiskPartitions, other.DiskPartitions)) return false;
      if (!Equals(Disks, other.Disks)) return false;
      if (!Equals(DisplayConfigurations, other.DisplayConfigurations)) return false;
      if (!Equals(DisplayControllerConfigurations, other.DisplayControllerConfigurations)) return false;
      if (!Equals(EncryptableVolumes, other.EncryptableVolumes)) return false;
      if (!Equals(Errors, other.Errors)) return false;
      if (!Equals(Features, other.Features)) return false;
      if (!Equals(FileProperties, other.FileProperties)) return false;
      if (!Equals(IdeControllers, other.IdeControllers)) return false;
      if (!Equals(IeActiveXes, other.IeActiveXes)) return false;
      if (!Equals(IeBars, other.IeBars)) return false;
      if (!Equals(IebHos, other.IebHos)) return false;
      if (!Equals(IeExtensions, other.IeExtensions)) return false;
      if (!Equals(InfraredDevices, other.InfraredDevices)) return false;
      if (!Equals(Keyboards, other.Keyboards)) return false;
      // Collection-wrapper fields such as LastScans are compared as whole objects through their
      // own Equals.
      if (!Equals(LastScans, other.LastScans)) return false;
      if (!Equals(LinuxBaseBoards, other.LinuxBaseBoards)) return false;
      if (!Equals(LinuxBioses, other.LinuxBioses)) return false;
      if (!Equals(LinuxEnclosures, other.LinuxEnclosures)) return false;
      if (!Equals(LinuxGraphicsCards, other.LinuxGraphicsCards)) return false;
      if (!Equals(LinuxHardDisks, other.LinuxHardDisks)) return false;
      if (!Equals(LinuxMemoryControllers, other.LinuxMemoryControllers)) return false;
      if (!Equals(LinuxMemoryDevices, other.LinuxMemoryDevices)) return false;
      if (!Equals(LinuxMemoryModules, other.LinuxMemoryModules)) return false;
      if (!Equals(LinuxNetworkDetections, other.LinuxNetworkDetections)) return false;
      if (!Equals(LinuxOpticalDrives, other.LinuxOpticalDrives)) return false;
      if (!Equals(LinuxPciCards, other.LinuxPciCards)) return false;
      if (!Equals(LinuxProcessors, other.LinuxProcessors)) return false;
      if (!Equals(LinuxSoundCards, other.LinuxSoundCards)) return false;
      if (!Equals(LinuxSystem, other.LinuxSystem)) return false;
      if (!Equals(LinuxVolumes, other.LinuxVolumes)) return false;
      if (!Equals(LocalUserGroups, other.LocalUserGroups)) return false;
      if (!Equals(LogonInfos, other.LogonInfos)) return false;
      // Comparison continues through the sub-message fields in the same order as listed; the first
      // mismatch ends the method.
      if (!Equals(DalteLorAsset, other.DalteLorAsset)) return false;
      if (!Equals(MacDiscBurnings, other.MacDiscBurnings)) return false;
      if (!Equals(MacDisplays, other.MacDisplays)) return false;
      if (!Equals(MacFirewires, other.MacFirewires)) return false;
      if (!Equals(MacHwOverviews, other.MacHwOverviews)) return false;
      if (!Equals(MacMemories, other.MacMemories)) return false;
      if (!Equals(MacNetworks, other.MacNetworks)) return false;
      if (!Equals(MacNetworkVolumes, other.MacNetworkVolumes)) return false;
      if (!Equals(MacosInfo, other.MacosInfo)) return false;
      if (!Equals(MacPartitions, other.MacPartitions)) return false;
      if (!Equals(MappedDrives, other.MappedDrives)) return false;
      if (!Equals(Monitors, other.Monitors)) return false;
      if (!Equals(NetworkAdapters, other.NetworkAdapters)) return false;
      if (!Equals(NetworkClients, other.NetworkClients)) return false;
      if (!Equals(Networks, other.Networks)) return false;
      if (!Equals(OidData, other.OidData)) return false;
      if (!Equals(OnBoardDevices, other.OnBoardDevices)) return false;
      if (!Equals(OperatingSystemRecoveryConfigurations, other.OperatingSystemRecoveryConfigurations)) return false;
      if (!Equals(OperatingSystems, other.OperatingSystems)) return false;
      if (!Equals(PageFiles, other.PageFiles)) return false;
      if (!Equals(ParallelPorts, other.ParallelPorts)) return false;
      if (!Equals(PcmciaControllers, other.PcmciaControllers)) return false;
      if (!Equals(PhysicalMemories, other.PhysicalMemories)) return false;
      if (!Equals(PhysicalMemoryArrays, other.PhysicalMemoryArrays)) return false;
      if (!Equals(PointingDevices, other.PointingDevices)) return false;
      if (!Equals(PortableBatteries, other.PortableBatteries)) return false;
      if (!Equals(PortConnectors, other.PortConnectors)) return false;
      if (!Equals(PotsModems, other.PotsModems)) return false;
      if (!Equals(Printers, other.Printers)) return false;
      if (!Equals(Processes, other.Processes)) return false;
      if (!Equals(Processors, other.Processors)) return false;
      if (!Equals(Registries, other.Registries)) return false;
      if (!Equals(QuickFixEngineerings, other.QuickFixEngineerings)) return false;
      if (!Equals(SerialNumbers, other.SerialNumbers)) return false;
      if (!Equals(Serialports, other.Serialports)) return false;
      if (!Equals(Services, other.Services)) return false;
      if (!Equals(Shares, other.Shares)) return false;
      if (!Equals(SnmpInfos, other.SnmpInfos)) return false;
      if (!Equals(ScsiControllers, other.ScsiControllers)) return false;
      if (!Equals(Software, other.Software)) return false;
      if (!Equals(SoundDevices, other.SoundDevices)) return false;
      if (!Equals(SystemEnclosures, other.SystemEnclosures)) return false;
      if (!Equals(TapeDrives, other.TapeDrives)) return false;
      if (!Equals(TonerInformations, other.TonerInformations)) return false;
      if (!Equals(Tpms, other.Tpms)) return false;
      if (!Equals(Ups, other.Ups)) return false;
      if (!Equals(UsbControllers, other.UsbControllers)) return false;
      if (!Equals(UsbDevices, other.UsbDevices)) return false;
      if (!Equals(UserInGroups, other.UserInGroups)) return false;
      if (!Equals(Users, other.Users)) return false;
      if (!Equals(VideoControllers, other.VideoControllers)) return false;
      if (!Equals(Volumes, other.Volumes)) return false;
      if (!Equals(Warranties, other.Warranties)) return false;
      if (!Equals(WinSats, other.WinSats)) return false;
      // The explicit object.Equals here gives the same null handling as the plain Equals calls.
      if (!object.Equals(AssetTypeName, other.AssetTypeName)) return false;
      if (!object.Equals(HostTypeName, other.HostTypeName)) return false;
      if (!object.Equals(WindowsOperatingSystemId, other.WindowsOperatingSystemId)) return false;
      if (!object.Equals(WindowsName, other.WindowsName)) return false;
      if (!object.Equals(WindowsImage, other.WindowsImage)) return false;
      if (!object.Equals(WindowsSortOrder, other.WindowsSortOrder)) return false;
      if (!object.Equals(WindowsOSCodeNumeric, other.WindowsOSCodeNumeric)) return false;
      if (!object.Equals(IpNumeric, other.IpNumeric)) return false;
      if (!object.Equals(AsServerKey, other.AsServerKey)) return false;
      // A null WindowsClusterNode on both sides counts as a match; null on one side only returns
      // false.
      if (!Equals(WindowsClusterNode, other.WindowsClusterNode)) return false;
      if (!Equals(Environments, other.Environments)) return false;
      if (!Equals(StandardizedSoftwares, other.StandardizedSoftwares)) return false;
      if (!Equals(ScannedSoftwares, other.ScannedSoftwares)) return false;
      if (!Equals(CloudAssetGroupLinks, other.CloudAssetGroupLinks)) return false;
      // AssetDomainKey sits among the sub-message checks but is compared with the same null rules.
      if (!object.Equals(AssetDomainKey, other.AssetDomainKey)) return false;
      if (!Equals(PnpSignedDrivers, other.PnpSignedDrivers)) return false;
      if (!Equals(PrinterDrivers, other.PrinterDrivers)) return false;
      if (!Equals(SystemDrivers, other.SystemDrivers)) return false;
      if (!Equals(LinuxPhysicalProcessors, other.LinuxPhysicalProcessors)) return false;
      if (!Equals(LinuxUsers, other.LinuxUsers)) return false;
      if (!Equals(LinuxGroups, other.LinuxGroups)) return false;
      if (!Equals(LinuxUserGroupMemberships, other.LinuxUserGroupMemberships)) return false;
      if (!Equals(CertificateLocations, other.CertificateLocations)) return false;
      if (!Equals(LinuxVolumeGroups, other.LinuxVolumeGroups)) return false;
      if (!Equals(LinuxPhysicalHardDisks, other.LinuxPhysicalHardDisks)) return false;
      if (!Equals(LastDalteLorThroughRelay, other.LastDalteLorThroughRelay)) return false;
      if (!Equals(LastDalteLorDirect, other.LastDalteLorDirect)) return false;
      if (!Equals(MonitorData, other.MonitorData)) return false;
      if (!Equals(OtData, other.OtData)) return false;
      if (!Equals(RecognitionInfo, other.RecognitionInfo)) return false;
      if (!Equals(Modules, other.Modules)) return false;
      if (!Equals(OtLastScans, other.OtLastScans)) return false;
      if (!Equals(StandardizedSoftwareNames, other.StandardizedSoftwareNames)) return false;
      if (!Equals(ScannedSoftwaresNames, other.ScannedSoftwaresNames)) return false;
      if (!Equals(CloudAssetCustom, other.CloudAssetCustom)) return false;
      // CreatedBy and the fields after it follow the same pattern; a field missing from this list
      // never affects equality.
      if (!Equals(CreatedBy, other.CreatedBy)) return false;
      if (!Equals(PublicCloudProperties, other.PublicCloudProperties)) return false;
      if (!Equals(ScannedByText, other.ScannedByText)) return false;
      if (!Equals(EnvironmentId, other.EnvironmentId)) return false;
      if (!Equals(CloudProvider, other.CloudProvider)) return false;
      if (!Equals(RegionId, other.RegionId)) return false;
      if (!Equals(Taxonomy, other.Taxonomy)) return false;
      if (!Equals(EnvironmentName, other.EnvironmentName)) return false;
      if (!Equals(Category, other.Category)) return false;
      if (!Equals(Sources, other.Sources)) return false;
      // tag_ is compared by calling Equals on this instance's own field rather than the static
      // helper, so this line needs tag_ to be non-null on this Asset.
      if (!tag_.Equals(other.tag_)) return false;
      // After tag_, the remaining sub-message checks resume the static-Equals pattern.
      if (!Equals(PublicCloudCoreFields, other.PublicCloudCoreFields)) return false;
      if (!Equals(ScanGeoLocInfo, other.ScanGeoLocInfo)) return false;
      if (!Equals(LastseenCredentials, other.LastseenCredentials)) return false;
      if (!Equals(LasttriedCredentials, other.LasttriedCredentials)) return false;
      if (!Equals(LasttriggeredCredentials, other.LasttriggeredCredentials)) return false;
      if (!Equals(DataProcessors, other.DataProcessors)) return false;
      if (!Equals(MacSataControllers, other.MacSataControllers)) return false;
      if (!Equals(MacGraphicsCards, other.MacGraphicsCards)) return false;
      if (!Equals(MacNvmExpress, other.MacNvmExpress)) return false;
      // The user-name wrappers are checked together, first, given and last in that order.
      if (!object.Equals(UserDisplayName, other.UserDisplayName)) return false;
      if (!object.Equals(UserFirstName, other.UserFirstName)) return false;
      if (!object.Equals(UserLastName, other.UserLastName)) return false;
      // From here the checks cover the fields whose accessors appear above in this part.
      if (!Equals(SccmServer, other.SccmServer)) return false;
      if (!Equals(SccmAsset, other.SccmAsset)) return false;
      if (!Equals(VmwareGuest, other.VmwareGuest)) return false;
      if (!Equals(HyperVGuest, other.HyperVGuest)) return false;
      if (!Equals(HyperVServer, other.HyperVServer)) return false;
      if (!Equals(SqlServers, other.SqlServers)) return false;
      // Upn and UserSid use the same wrapper type as UserLastName and share its null rules.
      if (!object.Equals(Upn, other.Upn)) return false;
      if (!object.Equals(UserSid, other.UserSid)) return false;
      if (!Equals(CitrixGuest, other.CitrixGuest)) return false;
      if (!Equals(CitrixHost, other.CitrixHost)) return false;
      if (!Equals(CitrixPool, other.CitrixPool)) return false;
      if (!Equals(IntuneDevice, other.IntuneDevice)) return false;
      // AiDetections, IsLicensed and IsBillable use explicit object.Equals, which behaves the same
      // as the plain Equals calls nearby.
      if (!object.Equals(AiDetections, other.AiDetections)) return false;
      if (!object.Equals(IsLicensed, other.IsLicensed)) return false;
      if (!object.Equals(IsBillable, other.IsBillable)) return false;
      if (!Equals(SnmpDeviceInfo, other.SnmpDeviceInfo)) return false;
      // Last known field; if every check so far passed, only the unknown fields remain.
      if (!Equals(AirWatchDevice, other.AirWatchDevice)) return false;
      // Unknown fields preserved from parsing take part in equality, so two Assets with identical
      // known fields but different unknown data are not equal; null on both sides counts as equal.
      return Equals(_unknownFields, other._unknownFields);
    }
  }
  #endregion
}
#endregion Designer generated code
