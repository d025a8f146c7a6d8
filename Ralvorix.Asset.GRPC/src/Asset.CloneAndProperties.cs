#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  public sealed partial class Asset : pb::IMessage<Asset>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The two attributes here are repeated on every member below. They mark the member as
    /// tool-generated and tell the debugger to step over it, so stepping into Clone skips past
    /// these lines. The constructor chains to this() first, so anything the parameterless
    /// constructor sets up runs before the copies and is then overwritten by them. The argument
    /// other must not be null: the first assignment reads other.assetId_ with no guard, so a null
    /// argument throws NullReferenceException before any field is copied.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Asset(Asset other) : this() {
      // Nearly every field uses this shape: a null source gives null, and a non-null source is
      // replaced by its Clone result. An unset field stays unset in the copy instead of turning
      // into a new object. Example: if other.assetId_ is null, the copy's AssetId getter returns
      // null; if it holds an object X, the copy holds X.Clone() instead of X itself.
      assetId_ = other.assetId_ != null ? other.assetId_.Clone() : null;
      assetUnique_ = other.assetUnique_ != null ? other.assetUnique_.Clone() : null;
      assetDomain_ = other.assetDomain_ != null ? other.assetDomain_.Clone() : null;
      // Each assignment reads only from other and writes only its own field, so their order has no
      // effect on the result. A field added to the message needs a matching line here; without
      // one, the copy keeps whatever this() left in that field.
      userName_ = other.userName_ != null ? other.userName_.Clone() : null;
      userDomain_ = other.userDomain_ != null ? other.userDomain_.Clone() : null;
      fqdn_ = other.fqdn_ != null ? other.fqdn_.Clone() : null;
      ipAddress_ = other.ipAddress_ != null ? other.ipAddress_.Clone() : null;
      siteId_ = other.siteId_ != null ? other.siteId_.Clone() : null;
      asServerId_ = other.asServerId_ != null ? other.asServerId_.Clone() : null;
      osCodeId_ = other.osCodeId_ != null ? other.osCodeId_.Clone() : null;
      // servicePack_ is a NullableFloat, not a string wrapper like the fields above, but it goes
      // through the same null check and Clone call. The copy keeps the difference between an
      // absent value and a present one.
      servicePack_ = other.servicePack_ != null ? other.servicePack_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      descriptionLock_ = other.descriptionLock_ != null ? other.descriptionLock_.Clone() : null;
      assetTypeId_ = other.assetTypeId_ != null ? other.assetTypeId_.Clone() : null;
      assetTypeLock_ = other.assetTypeLock_ != null ? other.assetTypeLock_.Clone() : null;
      assetName_ = other.assetName_ != null ? other.assetName_.Clone() : null;
      assetNameLock_ = other.assetNameLock_ != null ? other.assetNameLock_.Clone() : null;
      mac_ = other.mac_ != null ? other.mac_.Clone() : null;
      // firstSeen_ through lastScheduled_ are NullableString values, as their properties below
      // show. They are copied as string wrappers, with no parsing or conversion, so text that
      // doesn't parse as a time is copied just as it is.
      firstSeen_ = other.firstSeen_ != null ? other.firstSeen_.Clone() : null;
      lastSeen_ = other.lastSeen_ != null ? other.lastSeen_.Clone() : null;
      lastTried_ = other.lastTried_ != null ? other.lastTried_.Clone() : null;
      lastTriggered_ = other.lastTriggered_ != null ? other.lastTriggered_.Clone() : null;
      lastScheduled_ = other.lastScheduled_ != null ? other.lastScheduled_.Clone() : null;
      lastActiveScan_ = other.lastActiveScan_ != null ? other.lastActiveScan_.Clone() : null;
      lastIpScan_ = other.lastIpScan_ != null ? other.lastIpScan_.Clone() : null;
      lastBriviVel_ = other.lastBriviVel_ != null ? other.lastBriviVel_.Clone() : null;
      lastSaved_ = other.lastSaved_ != null ? other.lastSaved_.Clone() : null;
      // upTime_, memory_ and nrProcessors_ are handled exactly like the identifiers. Whatever type
      // each one has, the constructor needs only a null comparison and a Clone method on it.
      upTime_ = other.upTime_ != null ? other.upTime_.Clone() : null;
      memory_ = other.memory_ != null ? other.memory_.Clone() : null;
      nrProcessors_ = other.nrProcessors_ != null ? other.nrProcessors_.Clone() : null;
      processor_ = other.processor_ != null ? other.processor_.Clone() : null;
      serviceVersion_ = other.serviceVersion_ != null ? other.serviceVersion_.Clone() : null;
      briviVelVersion_ = other.briviVelVersion_ != null ? other.briviVelVersion_.Clone() : null;
      lastWorkGroupScan_ = other.lastWorkGroupScan_ != null ? other.lastWorkGroupScan_.Clone() : null;
      ipLocationId_ = other.ipLocationId_ != null ? other.ipLocationId_.Clone() : null;
      manualMac_ = other.manualMac_ != null ? other.manualMac_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      lastLsFallBack_ = other.lastLsFallBack_ != null ? other.lastLsFallBack_.Clone() : null;
      buildNumber_ = other.buildNumber_ != null ? other.buildNumber_.Clone() : null;
      version_ = other.version_ != null ? other.version_.Clone() : null;
      dalteLorVersion_ = other.dalteLorVersion_ != null ? other.dalteLorVersion_.Clone() : null;
      lastDalteLor_ = other.lastDalteLor_ != null ? other.lastDalteLor_.Clone() : null;
      lastPerformanceScan_ = other.lastPerformanceScan_ != null ? other.lastPerformanceScan_.Clone() : null;
      scannedBy_ = other.scannedBy_ != null ? other.scannedBy_.Clone() : null;
      lastSccmScan_ = other.lastSccmScan_ != null ? other.lastSccmScan_.Clone() : null;
      hostTypeId_ = other.hostTypeId_ != null ? other.hostTypeId_.Clone() : null;
      lastAssetRadarScan_ = other.lastAssetRadarScan_ != null ? other.lastAssetRadarScan_.Clone() : null;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      // assetKey_, ipLocationKey_ and assetTypeKey_ are copied as fields separate from assetId_,
      // ipLocationId_ and assetTypeId_. Nothing here checks one against the other, so the copy
      // keeps whatever pairing the source had, whether or not it matches.
      assetKey_ = other.assetKey_ != null ? other.assetKey_.Clone() : null;
      ipLocationKey_ = other.ipLocationKey_ != null ? other.ipLocationKey_.Clone() : null;
      assetTypeKey_ = other.assetTypeKey_ != null ? other.assetTypeKey_.Clone() : null;
      awsContainer_ = other.awsContainer_ != null ? other.awsContainer_.Clone() : null;
      chromeOs_ = other.chromeOs_ != null ? other.chromeOs_.Clone() : null;
      vmwareServer_ = other.vmwareServer_ != null ? other.vmwareServer_.Clone() : null;
      vmwareVCenter_ = other.vmwareVCenter_ != null ? other.vmwareVCenter_.Clone() : null;
      adComputer_ = other.adComputer_ != null ? other.adComputer_.Clone() : null;
      // Fields with plural names, starting with antiViruses_, get the same null-or-Clone treatment
      // as the single values above. If one is absent in the source, it stays null in the copy; the
      // constructor does not create it.
      antiViruses_ = other.antiViruses_ != null ? other.antiViruses_.Clone() : null;
      assetCustom_ = other.assetCustom_ != null ? other.assetCustom_.Clone() : null;
      assetGroupLinks_ = other.assetGroupLinks_ != null ? other.assetGroupLinks_.Clone() : null;
      assetMacAddresses_ = other.assetMacAddresses_ != null ? other.assetMacAddresses_.Clone() : null;
      autoruns_ = other.autoruns_ != null ? other.autoruns_.Clone() : null;
      baseBoards_ = other.baseBoards_ != null ? other.baseBoards_.Clone() : null;
      batteries_ = other.batteries_ != null ? other.batteries_.Clone() : null;
      bioses_ = other.bioses_ != null ? other.bioses_.Clone() : null;
      bootConfigurations_ = other.bootConfigurations_ != null ? other.bootConfigurations_.Clone() : null;
      buses_ = other.buses_ != null ? other.buses_.Clone() : null;
      cdromDrives_ = other.cdromDrives_ != null ? other.cdromDrives_.Clone() : null;
      codecFiles_ = other.codecFiles_ != null ? other.codecFiles_.Clone() : null;
      comApplications_ = other.comApplications_ != null ? other.comApplications_.Clone() : null;
      componentCategories_ = other.componentCategories_ != null ? other.componentCategories_.Clone() : null;
      computerSystemProducts_ = other.computerSystemProducts_ != null ? other.computerSystemProducts_.Clone() : null;
      computerSystems_ = other.computerSystems_ != null ? other.computerSystems_.Clone() : null;
      dComApplications_ = other.dComApplications_ != null ? other.dComApplications_.Clone() : null;
      desktopMonitors_ = other.desktopMonitors_ != null ? other.desktopMonitors_.Clone() : null;
      desktops_ = other.desktops_ != null ? other.desktops_.Clone() : null;
      diskDrives_ = other.diskDrives_ != null ? other.diskDrives_.Clone() : null;
      diskPartitions_ = other.diskPartitions_ != null ? other.diskPartitions_.Clone() : null;
      disks_ = other.disks_ != null ? other.disks_.Clone() : null;
      displayConfigurations_ = other.displayConfigurations_ != null ? other.displayConfigurations_.Clone() : null;
      displayControllerConfigurations_ = other.displayControllerConfigurations_ != null ? other.displayControllerConfigurations_.Clone() : null;
      encryptableVolumes_ = other.encryptableVolumes_ != null ? other.encryptableVolumes_.Clone() : null;
      errors_ = other.errors_ != null ? other.errors_.Clone() : null;
      features_ = other.features_ != null ? other.features_.Clone() : null;
      fileProperties_ = other.fileProperties_ != null ? other.fileProperties_.Clone() : null;
      ideControllers_ = other.ideControllers_ != null ? other.ideControllers_.Clone() : null;
      ieActiveXes_ = other.ieActiveXes_ != null ? other.ieActiveXes_.Clone() : null;
      ieBars_ = other.ieBars_ != null ? other.ieBars_.Clone() : null;
      iebHos_ = other.iebHos_ != null ? other.iebHos_.Clone() : null;
      ieExtensions_ = other.ieExtensions_ != null ? other.ieExtensions_.Clone() : null;
      infraredDevices_ = other.infraredDevices_ != null ? other.infraredDevices_.Clone() : null;
      keyboards_ = other.keyboards_ != null ? other.keyboards_.Clone() : null;
      lastScans_ = other.lastScans_ != null ? other.lastScans_.Clone() : null;
      linuxBaseBoards_ = other.linuxBaseBoards_ != null ? other.linuxBaseBoards_.Clone() : null;
      linuxBioses_ = other.linuxBioses_ != null ? other.linuxBioses_.Clone() : null;
      linuxEnclosures_ = other.linuxEnclosures_ != null ? other.linuxEnclosures_.Clone() : null;
      linuxGraphicsCards_ = other.linuxGraphicsCards_ != null ? other.linuxGraphicsCards_.Clone() : null;
      linuxHardDisks_ = other.linuxHardDisks_ != null ? other.linuxHardDisks_.Clone() : null;
      linuxMemoryControllers_ = other.linuxMemoryControllers_ != null ? other.linuxMemoryControllers_.Clone() : null;
      linuxMemoryDevices_ = other.linuxMemoryDevices_ != null ? other.linuxMemoryDevices_.Clone() : null;
      linuxMemoryModules_ = other.linuxMemoryModules_ != null ? other.linuxMemoryModules_.Clone() : null;
      linuxNetworkDetections_ = other.linuxNetworkDetections_ != null ? other.linuxNetworkDetections_.Clone() : null;
      linuxOpticalDrives_ = other.linuxOpticalDrives_ != null ? other.linuxOpticalDrives_.Clone() : null;
      linuxPciCards_ = other.linuxPciCards_ != null ? other.linuxPciCards_.Clone() : null;
      linuxProcessors_ = other.linuxProcessors_ != null ? other.linuxProcessors_.Clone() : null;
      linuxSoundCards_ = other.linuxSoundCards_ != null ? other.linuxSoundCards_.Clone() : null;
      // linuxSystem_ sits among the plural linux fields but follows the same pattern. If it is
      // null in the source, it is null in the copy.
      linuxSystem_ = other.linuxSystem_ != null ? other.linuxSystem_.Clone() : null;
      linuxVolumes_ = other.linuxVolumes_ != null ? other.linuxVolumes_.Clone() : null;
      localUserGroups_ = other.localUserGroups_ != null ? other.localUserGroups_.Clone() : null;
      logonInfos_ = other.logonInfos_ != null ? other.logonInfos_.Clone() : null;
      dalteLorAsset_ = other.dalteLorAsset_ != null ? other.dalteLorAsset_.Clone() : null;
      macDiscBurnings_ = other.macDiscBurnings_ != null ? other.macDiscBurnings_.Clone() : null;
      macDisplays_ = other.macDisplays_ != null ? other.macDisplays_.Clone() : null;
      macFirewires_ = other.macFirewires_ != null ? other.macFirewires_.Clone() : null;
      macHwOverviews_ = other.macHwOverviews_ != null ? other.macHwOverviews_.Clone() : null;
      macMemories_ = other.macMemories_ != null ? other.macMemories_.Clone() : null;
      macNetworks_ = other.macNetworks_ != null ? other.macNetworks_.Clone() : null;
      macNetworkVolumes_ = other.macNetworkVolumes_ != null ? other.macNetworkVolumes_.Clone() : null;
      macosInfo_ = other.macosInfo_ != null ? other.macosInfo_.Clone() : null;
      macPartitions_ = other.macPartitions_ != null ? other.macPartitions_.Clone() : null;
      mappedDrives_ = other.mappedDrives_ != null ? other.mappedDrives_.Clone() : null;
      monitors_ = other.monitors_ != null ? other.monitors_.Clone() : null;
      networkAdapters_ = other.networkAdapters_ != null ? other.networkAdapters_.Clone() : null;
      networkClients_ = other.networkClients_ != null ? other.networkClients_.Clone() : null;
      networks_ = other.networks_ != null ? other.networks_.Clone() : null;
      oidData_ = other.oidData_ != null ? other.oidData_.Clone() : null;
      onBoardDevices_ = other.onBoardDevices_ != null ? other.onBoardDevices_.Clone() : null;
      operatingSystemRecoveryConfigurations_ = other.operatingSystemRecoveryConfigurations_ != null ? other.operatingSystemRecoveryConfigurations_.Clone() : null;
      operatingSystems_ = other.operatingSystems_ != null ? other.operatingSystems_.Clone() : null;
      pageFiles_ = other.pageFiles_ != null ? other.pageFiles_.Clone() : null;
      parallelPorts_ = other.parallelPorts_ != null ? other.parallelPorts_.Clone() : null;
      pcmciaControllers_ = other.pcmciaControllers_ != null ? other.pcmciaControllers_.Clone() : null;
      physicalMemories_ = other.physicalMemories_ != null ? other.physicalMemories_.Clone() : null;
      physicalMemoryArrays_ = other.physicalMemoryArrays_ != null ? other.physicalMemoryArrays_.Clone() : null;
      pointingDevices_ = other.pointingDevices_ != null ? other.pointingDevices_.Clone() : null;
      portableBatteries_ = other.portableBatteries_ != null ? other.portableBatteries_.Clone() : null;
      portConnectors_ = other.portConnectors_ != null ? other.portConnectors_.Clone() : null;
      potsModems_ = other.potsModems_ != null ? other.potsModems_.Clone() : null;
      printers_ = other.printers_ != null ? other.printers_.Clone() : null;
      processes_ = other.processes_ != null ? other.processes_.Clone() : null;
      processors_ = other.processors_ != null ? other.processors_.Clone() : null;
      registries_ = other.registries_ != null ? other.registries_.Clone() : null;
      quickFixEngineerings_ = other.quickFixEngineerings_ != null ? other.quickFixEngineerings_.Clone() : null;
      serialNumbers_ = other.serialNumbers_ != null ? other.serialNumbers_.Clone() : null;
      serialports_ = other.serialports_ != null ? other.serialports_.Clone() : null;
      services_ = other.services_ != null ? other.services_.Clone() : null;
      shares_ = other.shares_ != null ? other.shares_.Clone() : null;
      snmpInfos_ = other.snmpInfos_ != null ? other.snmpInfos_.Clone() : null;
      scsiControllers_ = other.scsiControllers_ != null ? other.scsiControllers_.Clone() : null;
      software_ = other.software_ != null ? other.software_.Clone() : null;
      soundDevices_ = other.soundDevices_ != null ? other.soundDevices_.Clone() : null;
      systemEnclosures_ = other.systemEnclosures_ != null ? other.systemEnclosures_.Clone() : null;
      tapeDrives_ = other.tapeDrives_ != null ? other.tapeDrives_.Clone() : null;
      tonerInformations_ = other.tonerInformations_ != null ? other.tonerInformations_.Clone() : null;
      tpms_ = other.tpms_ != null ? other.tpms_.Clone() : null;
      ups_ = other.ups_ != null ? other.ups_.Clone() : null;
      usbControllers_ = other.usbControllers_ != null ? other.usbControllers_.Clone() : null;
      usbDevices_ = other.usbDevices_ != null ? other.usbDevices_.Clone() : null;
      userInGroups_ = other.userInGroups_ != null ? other.userInGroups_.Clone() : null;
      users_ = other.users_ != null ? other.users_.Clone() : null;
      videoControllers_ = other.videoControllers_ != null ? other.videoControllers_.Clone() : null;
      volumes_ = other.volumes_ != null ? other.volumes_.Clone() : null;
      warranties_ = other.warranties_ != null ? other.warranties_.Clone() : null;
      winSats_ = other.winSats_ != null ? other.winSats_.Clone() : null;
      // assetTypeName_ and hostTypeName_ are copied as stored values next to assetTypeId_ and
      // hostTypeId_. No lookup is done, so if the source holds a name that no longer matches its
      // id, the copy holds the same mismatch.
      assetTypeName_ = other.assetTypeName_ != null ? other.assetTypeName_.Clone() : null;
      hostTypeName_ = other.hostTypeName_ != null ? other.hostTypeName_.Clone() : null;
      windowsOperatingSystemId_ = other.windowsOperatingSystemId_ != null ? other.windowsOperatingSystemId_.Clone() : null;
      windowsName_ = other.windowsName_ != null ? other.windowsName_.Clone() : null;
      windowsImage_ = other.windowsImage_ != null ? other.windowsImage_.Clone() : null;
      windowsSortOrder_ = other.windowsSortOrder_ != null ? other.windowsSortOrder_.Clone() : null;
      windowsOSCodeNumeric_ = other.windowsOSCodeNumeric_ != null ? other.windowsOSCodeNumeric_.Clone() : null;
      ipNumeric_ = other.ipNumeric_ != null ? other.ipNumeric_.Clone() : null;
      asServerKey_ = other.asServerKey_ != null ? other.asServerKey_.Clone() : null;
      windowsClusterNode_ = other.windowsClusterNode_ != null ? other.windowsClusterNode_.Clone() : null;
      environments_ = other.environments_ != null ? other.environments_.Clone() : null;
      standardizedSoftwares_ = other.standardizedSoftwares_ != null ? other.standardizedSoftwares_.Clone() : null;
      scannedSoftwares_ = other.scannedSoftwares_ != null ? other.scannedSoftwares_.Clone() : null;
      cloudAssetGroupLinks_ = other.cloudAssetGroupLinks_ != null ? other.cloudAssetGroupLinks_.Clone() : null;
      assetDomainKey_ = other.assetDomainKey_ != null ? other.assetDomainKey_.Clone() : null;
      pnpSignedDrivers_ = other.pnpSignedDrivers_ != null ? other.pnpSignedDrivers_.Clone() : null;
      printerDrivers_ = other.printerDrivers_ != null ? other.printerDrivers_.Clone() : null;
      systemDrivers_ = other.systemDrivers_ != null ? other.systemDrivers_.Clone() : null;
      linuxPhysicalProcessors_ = other.linuxPhysicalProcessors_ != null ? other.linuxPhysicalProcessors_.Clone() : null;
      linuxUsers_ = other.linuxUsers_ != null ? other.linuxUsers_.Clone() : null;
      linuxGroups_ = other.linuxGroups_ != null ? other.linuxGroups_.Clone() : null;
      linuxUserGroupMemberships_ = other.linuxUserGroupMemberships_ != null ? other.linuxUserGroupMemberships_.Clone() : null;
      certificateLocations_ = other.certificateLocations_ != null ? other.certificateLocations_.Clone() : null;
      linuxVolumeGroups_ = other.linuxVolumeGroups_ != null ? other.linuxVolumeGroups_.Clone() : null;
      linuxPhysicalHardDisks_ = other.linuxPhysicalHardDisks_ != null ? other.linuxPhysicalHardDisks_.Clone() : null;
      lastDalteLorThroughRelay_ = other.lastDalteLorThroughRelay_ != null ? other.lastDalteLorThroughRelay_.Clone() : null;
      lastDalteLorDirect_ = other.lastDalteLorDirect_ != null ? other.lastDalteLorDirect_.Clone() : null;
      monitorData_ = other.monitorData_ != null ? other.monitorData_.Clone() : null;
      otData_ = other.otData_ != null ? other.otData_.Clone() : null;
      recognitionInfo_ = other.recognitionInfo_ != null ? other.recognitionInfo_.Clone() : null;
      modules_ = other.modules_ != null ? other.modules_.Clone() : null;
      otLastScans_ = other.otLastScans_ != null ? other.otLastScans_.Clone() : null;
      // standardizedSoftwareNames_ and scannedSoftwaresNames_ are cloned apart from
      // standardizedSoftwares_ and scannedSoftwares_. The copy does not rebuild one from the
      // other, so each keeps exactly what the source held.
      standardizedSoftwareNames_ = other.standardizedSoftwareNames_ != null ? other.standardizedSoftwareNames_.Clone() : null;
      scannedSoftwaresNames_ = other.scannedSoftwaresNames_ != null ? other.scannedSoftwaresNames_.Clone() : null;
      cloudAssetCustom_ = other.cloudAssetCustom_ != null ? other.cloudAssetCustom_.Clone() : null;
      createdBy_ = other.createdBy_ != null ? other.createdBy_.Clone() : null;
      publicCloudProperties_ = other.publicCloudProperties_ != null ? other.publicCloudProperties_.Clone() : null;
      scannedByText_ = other.scannedByText_ != null ? other.scannedByText_.Clone() : null;
      environmentId_ = other.environmentId_ != null ? other.environmentId_.Clone() : null;
      cloudProvider_ = other.cloudProvider_ != null ? other.cloudProvider_.Clone() : null;
      regionId_ = other.regionId_ != null ? other.regionId_.Clone() : null;
      taxonomy_ = other.taxonomy_ != null ? other.taxonomy_.Clone() : null;
      environmentName_ = other.environmentName_ != null ? other.environmentName_.Clone() : null;
      category_ = other.category_ != null ? other.category_.Clone() : null;
      sources_ = other.sources_ != null ? other.sources_.Clone() : null;
      // tag_ is the only field cloned with no null check, so the constructor needs other.tag_ to
      // be non-null. If it were null, this line would throw NullReferenceException, and since the
      // constructor does not finish, neither the constructor nor Clone would return a copy. Every
      // other field in this constructor except the unknown-field set is guarded.
      tag_ = other.tag_.Clone();
      // From publicCloudCoreFields_ on, the guarded form is used again. A new field placed here
      // should use the guarded form too, unless it is known never to be null, as tag_ must be.
      publicCloudCoreFields_ = other.publicCloudCoreFields_ != null ? other.publicCloudCoreFields_.Clone() : null;
      scanGeoLocInfo_ = other.scanGeoLocInfo_ != null ? other.scanGeoLocInfo_.Clone() : null;
      // lastseenCredentials_, lasttriedCredentials_ and lasttriggeredCredentials_ are three
      // separate fields. Each is cloned on its own, so the copy may have any mix of them set or
      // null, just as the source had.
      lastseenCredentials_ = other.lastseenCredentials_ != null ? other.lastseenCredentials_.Clone() : null;
      lasttriedCredentials_ = other.lasttriedCredentials_ != null ? other.lasttriedCredentials_.Clone() : null;
      lasttriggeredCredentials_ = other.lasttriggeredCredentials_ != null ? other.lasttriggeredCredentials_.Clone() : null;
      dataProcessors_ = other.dataProcessors_ != null ? other.dataProcessors_.Clone() : null;
      macSataControllers_ = other.macSataControllers_ != null ? other.macSataControllers_.Clone() : null;
      macGraphicsCards_ = other.macGraphicsCards_ != null ? other.macGraphicsCards_.Clone() : null;
      macNvmExpress_ = other.macNvmExpress_ != null ? other.macNvmExpress_.Clone() : null;
      userDisplayName_ = other.userDisplayName_ != null ? other.userDisplayName_.Clone() : null;
      userFirstName_ = other.userFirstName_ != null ? other.userFirstName_.Clone() : null;
      userLastName_ = other.userLastName_ != null ? other.userLastName_.Clone() : null;
      sccmServer_ = other.sccmServer_ != null ? other.sccmServer_.Clone() : null;
      sccmAsset_ = other.sccmAsset_ != null ? other.sccmAsset_.Clone() : null;
      vmwareGuest_ = other.vmwareGuest_ != null ? other.vmwareGuest_.Clone() : null;
      hyperVGuest_ = other.hyperVGuest_ != null ? other.hyperVGuest_.Clone() : null;
      hyperVServer_ = other.hyperVServer_ != null ? other.hyperVServer_.Clone() : null;
      sqlServers_ = other.sqlServers_ != null ? other.sqlServers_.Clone() : null;
      upn_ = other.upn_ != null ? other.upn_.Clone() : null;
      userSid_ = other.userSid_ != null ? other.userSid_.Clone() : null;
      citrixGuest_ = other.citrixGuest_ != null ? other.citrixGuest_.Clone() : null;
      citrixHost_ = other.citrixHost_ != null ? other.citrixHost_.Clone() : null;
      citrixPool_ = other.citrixPool_ != null ? other.citrixPool_.Clone() : null;
      intuneDevice_ = other.intuneDevice_ != null ? other.intuneDevice_.Clone() : null;
      aiDetections_ = other.aiDetections_ != null ? other.aiDetections_.Clone() : null;
      // isLicensed_ and isBillable_ are copied by the null check like the rest. An absent flag
      // stays null in the copy and is not given a default value.
      isLicensed_ = other.isLicensed_ != null ? other.isLicensed_.Clone() : null;
      isBillable_ = other.isBillable_ != null ? other.isBillable_.Clone() : null;
      snmpDeviceInfo_ = other.snmpDeviceInfo_ != null ? other.snmpDeviceInfo_.Clone() : null;
      airWatchDevice_ = other.airWatchDevice_ != null ? other.airWatchDevice_.Clone() : null;
      // Fields read from the wire that the message schema does not define are kept in
      // _unknownFields. Copying them with the static UnknownFieldSet.Clone keeps them in the copy,
      // so they are written again if the clone is serialized later. The call reads
      // other._unknownFields only as an argument and calls no instance method on it here.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Clone is the member pb::IMessage&lt;Asset&gt; needs for copying. It adds nothing beyond the
    /// copy constructor, so a change to how any field is copied belongs in that constructor, not
    /// here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Asset Clone() {
      // Passing this makes the current instance the source. The result follows every constructor
      // rule above, including the need for tag_ to be non-null on this instance.
      return new Asset(this);
    }

    /// <summary>
    /// AssetId is a plain accessor over assetId_, with no validation, no null check and no copying.
    /// The setter stores the caller's reference as it is, so the message and the caller then share
    /// one object. Assigning null clears the field back to the state the copy constructor treats as
    /// absent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetId {
      // The getter returns the stored reference, not a copy. It returns null when the field is
      // unset, so callers must check before dereferencing the result.
      get { return assetId_; }
      set {
        // The setter does nothing but assign: it raises no notification and updates no other
        // field. Setting AssetId leaves AssetUnique and every other property as they were.
        assetId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetUnique {
      // AssetUnique is stored apart from AssetId. Neither accessor reads the other, so nothing
      // here keeps the two values consistent with each other.
      get { return assetUnique_; }
      set {
        assetUnique_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetDomain {
      get { return assetDomain_; }
      set {
        assetDomain_ = value;
      }
    }

    /// <summary>
    /// UserName and UserDomain are independent fields. Setting one does not clear or change the
    /// other, so keeping them consistent is up to the code that sets them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserName {
      get { return userName_; }
      set {
        userName_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserDomain {
      get { return userDomain_; }
      set {
        userDomain_ = value;
      }
    }

    /// <summary>
    /// Fqdn takes any NullableString, including null. No check of host-name format happens in this
    /// accessor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Fqdn {
      get { return fqdn_; }
      set {
        fqdn_ = value;
      }
    }

    /// <summary>
    /// IpAddress is stored as a NullableString with no format check, so any string wrapper is
    /// accepted whether or not it holds a valid address.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpAddress {
      get { return ipAddress_; }
      set {
        ipAddress_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SiteId {
      // SiteId and AsServerId are held as string wrappers, like the other identifiers. Comparing
      // or looking them up is left to the callers.
      get { return siteId_; }
      set {
        siteId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OsCodeId {
      get { return osCodeId_; }
      set {
        osCodeId_ = value;
      }
    }

    /// <summary>
    /// ServicePack is typed NullableFloat without a namespace. It resolves by ordinary lookup from
    /// Ralvorix.Asset.GRPC outward, while the NullableString properties name Ralvorix.Stream.GRPC
    /// explicitly. With no using directive for that namespace, NullableFloat does not come from
    /// Ralvorix.Stream.GRPC.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableFloat ServicePack {
      get { return servicePack_; }
      set {
        servicePack_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>
    /// DescriptionLock is a NullableBool field of its own. This setter does not change Description,
    /// and the Description setter does not read DescriptionLock. Any rule linking the two is kept
    /// outside these accessors.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool DescriptionLock {
      get { return descriptionLock_; }
      set {
        descriptionLock_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetTypeId {
      get { return assetTypeId_; }
      set {
        assetTypeId_ = value;
      }
    }

    /// <summary>
    /// AssetTypeLock pairs with AssetTypeId in the same loose way that AssetNameLock pairs with
    /// AssetName. Each accessor touches only its own field, so setting a lock does not block a
    /// later call to the matching setter.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool AssetTypeLock {
      get { return assetTypeLock_; }
      set {
        assetTypeLock_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetName {
      get { return assetName_; }
      set {
        assetName_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool AssetNameLock {
      get { return assetNameLock_; }
      set {
        assetNameLock_ = value;
      }
    }

    /// <summary>
    /// Mac stores the NullableString as given. No separators or letter case are normalized here, so
    /// the same address written two ways gives two different stored values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Mac {
      get { return mac_; }
      set {
        mac_ = value;
      }
    }

    /// <summary>
    /// FirstSeen, LastSeen and the Last properties after them hold their values as NullableString,
    /// not as a time type. The accessors do no parsing, so text that won't parse is stored as
    /// readily as valid text.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString FirstSeen {
      get { return firstSeen_; }
      set {
        firstSeen_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastSeen {
      get { return lastSeen_; }
      set {
        lastSeen_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastTried {
      // LastTried can be set alone without changing LastSeen or LastTriggered. The accessors apply
      // no ordering between these values.
      get { return lastTried_; }
      set {
        lastTried_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastTriggered {
      get { return lastTriggered_; }
      set {
        lastTriggered_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastScheduled {
      // Like the others, this getter returns the stored reference directly, and it is null when
      // the field is unset.
      get { return lastScheduled_; }
      set {
        lastScheduled_ = value;
      }
    }
  }

}

#endregion Designer generated code
