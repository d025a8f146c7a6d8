/*
 * Computes the exact number of bytes an Asset message occupies in protobuf wire format, without
 * writing anything. It checks each singular submessage field in turn and adds nothing for null
 * ones. For each set field it adds the tag size plus the length-prefixed size of the nested
 * message, which in turn calls that message's own CalculateSize. The repeated tag_ list and any
 * retained unknown fields are then added through their own size helpers. Serialization in
 * Google.Protobuf uses this figure to size buffers and length prefixes, so it must equal the bytes
 * written for the same field values, and any new or renumbered field needs a matching change here.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
public sealed partial class Asset : pb::IMessage<Asset> {
  /// <summary>
  /// DebuggerNonUserCode marks this method as non-user code, so with Just My Code enabled the
  /// debugger steps over it instead of walking through each field check below.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // The running total starts at zero and only grows. An Asset with every submessage null, an
    // empty tag_ list and no unknown fields returns 0, which is a valid encoding of a message with
    // nothing set.
    int size = 0;
    // Presence of a submessage is decided only by the reference: null means the field is absent
    // and adds nothing. An empty but non-null instance is a different case and is counted, because
    // the field still appears on the wire with a zero length.
    if (assetId_ != null) {
      // The leading 1 is the size of the field tag. The tag is a varint holding the field number
      // shifted left three bits, ORed with wire type 2 for length-delimited data. It fits in one
      // byte only while the field number is at most 15: field 1 gives 10 and field 15 gives 122,
      // both below 128. The constant 1 therefore assumes this field's number is in that range.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetId);
    }
    if (assetUnique_ != null) {
      // ComputeMessageSize returns the body size plus the varint length prefix in front of it. For
      // a nested message whose own CalculateSize is 5, the prefix is 1 byte, giving 6, and the tag
      // brings this field's share to 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetUnique);
    }
    if (assetDomain_ != null) {
      // The smallest cost a set field can have in this one-byte-tag group is 2 bytes: 1 for the
      // tag, 1 for a length of 0, and no body, when the nested message itself encodes to nothing.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetDomain);
    }
    if (userName_ != null) {
      // Nothing is cached here. Each call asks the nested message for its size, which in turn asks
      // its own children. The cost of one call therefore grows with the whole tree of set
      // submessages, not only with the fields listed in this method.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
    }
    if (userDomain_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserDomain);
    }
    if (fqdn_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Fqdn);
    }
    if (ipAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
    }
    if (siteId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SiteId);
    }
    if (asServerId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsServerId);
    }
    if (osCodeId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OsCodeId);
    }
    if (servicePack_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ServicePack);
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (descriptionLock_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DescriptionLock);
    }
    if (assetTypeId_ != null) {
      // The order of these checks does not change the sum, but each constant is tied to its own
      // field's number. Moving a field's number across the 15/16 boundary in either direction
      // means changing its 1 to a 2 or back. Otherwise the total drifts from the written size by
      // one byte per such field.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetTypeId);
    }
    if (assetTypeLock_ != null) {
      // From here on every set field adds a 2-byte tag, which means its field number is between 16
      // and 2047. Field 16 gives (16 << 3) | 2 = 130, which is at least 128 and needs a second
      // varint byte. Field 2047 gives 16378, still below 16384 and so still two bytes. A field
      // numbered 2048 or higher would need three bytes, which none of these constants allow for.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetTypeLock);
    }
    if (assetName_ != null) {
      // Worked case for a larger body: if the nested message's CalculateSize is 300, its length
      // prefix needs 2 bytes because 300 is at least 128. ComputeMessageSize then returns 302, and
      // this field adds 304.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetName);
    }
    if (assetNameLock_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetNameLock);
    }
    if (mac_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Mac);
    }
    if (firstSeen_ != null) {
      // Every field in this method goes through ComputeMessageSize, so FirstSeen is message-typed
      // even though its name suggests a plain value. A non-null instance whose contents encode to
      // zero bytes still adds 2 + 1 + 0 = 3 bytes here: tag, zero length, empty body.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirstSeen);
    }
    if (lastSeen_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastSeen);
    }
    if (lastTried_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTried);
    }
    if (lastTriggered_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastTriggered);
    }
    if (lastScheduled_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastScheduled);
    }
    if (lastActiveScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastActiveScan);
    }
    if (lastIpScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastIpScan);
    }
    if (lastBriviVel_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastBriviVel);
    }
    if (lastSaved_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastSaved);
    }
    if (upTime_ != null) {
      // Message-typed values that read like numbers, such as UpTime or Memory, are sized by their
      // encoded content. Two set instances holding different values can therefore add different
      // byte counts, while an unset one adds none.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UpTime);
    }
    if (memory_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Memory);
    }
    if (nrProcessors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(NrProcessors);
    }
    if (processor_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Processor);
    }
    if (serviceVersion_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ServiceVersion);
    }
    if (briviVelVersion_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BriviVelVersion);
    }
    if (lastWorkGroupScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastWorkGroupScan);
    }
    if (ipLocationId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpLocationId);
    }
    if (manualMac_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ManualMac);
    }
    if (lastChanged_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    if (lastLsFallBack_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastLsFallBack);
    }
    if (buildNumber_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BuildNumber);
    }
    if (version_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Version);
    }
    if (dalteLorVersion_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DalteLorVersion);
    }
    if (lastDalteLor_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastDalteLor);
    }
    if (lastPerformanceScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastPerformanceScan);
    }
    if (scannedBy_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScannedBy);
    }
    if (lastSccmScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastSccmScan);
    }
    if (hostTypeId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HostTypeId);
    }
    if (lastAssetRadarScan_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastAssetRadarScan);
    }
    if (cloudId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    if (assetKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetKey);
    }
    if (ipLocationKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpLocationKey);
    }
    if (assetTypeKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetTypeKey);
    }
    if (awsContainer_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsContainer);
    }
    if (chromeOs_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChromeOs);
    }
    if (vmwareServer_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareServer);
    }
    if (vmwareVCenter_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareVCenter);
    }
    if (adComputer_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdComputer);
    }
    if (antiViruses_ != null) {
      // Although the name is plural, AntiViruses is sized as one nested message under a single
      // null check, not through a repeated-field codec like tag_ further down. Whatever entries it
      // holds are counted by that message's own CalculateSize, and a null reference drops the
      // whole group at once.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AntiViruses);
    }
    if (assetCustom_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetCustom);
    }
    if (assetGroupLinks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetGroupLinks);
    }
    if (assetMacAddresses_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetMacAddresses);
    }
    if (autoruns_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Autoruns);
    }
    if (baseBoards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BaseBoards);
    }
    if (batteries_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Batteries);
    }
    if (bioses_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Bioses);
    }
    if (bootConfigurations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BootConfigurations);
    }
    if (buses_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Buses);
    }
    if (cdromDrives_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CdromDrives);
    }
    if (codecFiles_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CodecFiles);
    }
    if (comApplications_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ComApplications);
    }
    if (componentCategories_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ComponentCategories);
    }
    if (computerSystemProducts_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ComputerSystemProducts);
    }
    if (computerSystems_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ComputerSystems);
    }
    if (dComApplications_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DComApplications);
    }
    if (desktopMonitors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DesktopMonitors);
    }
    if (desktops_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Desktops);
    }
    if (diskDrives_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DiskDrives);
    }
    if (diskPartitions_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DiskPartitions);
    }
    if (disks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Disks);
    }
    if (displayConfigurations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DisplayConfigurations);
    }
    if (displayControllerConfigurations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DisplayControllerConfigurations);
    }
    if (encryptableVolumes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EncryptableVolumes);
    }
    if (errors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Errors);
    }
    if (features_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Features);
    }
    if (fileProperties_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(FileProperties);
    }
    if (ideControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IdeControllers);
    }
    if (ieActiveXes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IeActiveXes);
    }
    if (ieBars_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IeBars);
    }
    if (iebHos_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IebHos);
    }
    if (ieExtensions_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IeExtensions);
    }
    if (infraredDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(InfraredDevices);
    }
    if (keyboards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Keyboards);
    }
    if (lastScans_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastScans);
    }
    if (linuxBaseBoards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxBaseBoards);
    }
    if (linuxBioses_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxBioses);
    }
    if (linuxEnclosures_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxEnclosures);
    }
    if (linuxGraphicsCards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxGraphicsCards);
    }
    if (linuxHardDisks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxHardDisks);
    }
    if (linuxMemoryControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxMemoryControllers);
    }
    if (linuxMemoryDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxMemoryDevices);
    }
    if (linuxMemoryModules_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxMemoryModules);
    }
    if (linuxNetworkDetections_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxNetworkDetections);
    }
    if (linuxOpticalDrives_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxOpticalDrives);
    }
    if (linuxPciCards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxPciCards);
    }
    if (linuxProcessors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxProcessors);
    }
    if (linuxSoundCards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxSoundCards);
    }
    if (linuxSystem_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxSystem);
    }
    if (linuxVolumes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxVolumes);
    }
    if (localUserGroups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LocalUserGroups);
    }
    if (logonInfos_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LogonInfos);
    }
    if (dalteLorAsset_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAsset);
    }
    if (macDiscBurnings_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacDiscBurnings);
    }
    if (macDisplays_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacDisplays);
    }
    if (macFirewires_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacFirewires);
    }
    if (macHwOverviews_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacHwOverviews);
    }
    if (macMemories_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacMemories);
    }
    if (macNetworks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacNetworks);
    }
    if (macNetworkVolumes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacNetworkVolumes);
    }
    if (macosInfo_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacosInfo);
    }
    if (macPartitions_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacPartitions);
    }
    if (mappedDrives_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MappedDrives);
    }
    if (monitors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Monitors);
    }
    if (networkAdapters_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(NetworkAdapters);
    }
    if (networkClients_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(NetworkClients);
    }
    if (networks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Networks);
    }
    if (oidData_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OidData);
    }
    if (onBoardDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OnBoardDevices);
    }
    if (operatingSystemRecoveryConfigurations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystemRecoveryConfigurations);
    }
    // Each field of Asset needs its own block in this sequence with the right tag constant. If a
    // set field is missing from here, the computed total is smaller than the serialized bytes. Any
    // length prefix built from this total for an enclosing message would then be too short as
    // well.
    if (operatingSystems_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystems);
    }
    if (pageFiles_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PageFiles);
    }
    if (parallelPorts_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ParallelPorts);
    }
    if (pcmciaControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PcmciaControllers);
    }
    if (physicalMemories_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PhysicalMemories);
    }
    if (physicalMemoryArrays_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PhysicalMemoryArrays);
    }
    if (pointingDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PointingDevices);
    }
    if (portableBatteries_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PortableBatteries);
    }
    if (portConnectors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PortConnectors);
    }
    if (potsModems_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PotsModems);
    }
    if (printers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Printers);
    }
    if (processes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Processes);
    }
    if (processors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Processors);
    }
    if (registries_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Registries);
    }
    if (quickFixEngineerings_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(QuickFixEngineerings);
    }
    if (serialNumbers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerialNumbers);
    }
    if (serialports_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Serialports);
    }
    if (services_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Services);
    }
    if (shares_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Shares);
    }
    if (snmpInfos_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SnmpInfos);
    }
    if (scsiControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScsiControllers);
    }
    // The length prefix grows with the body: bodies under 128 bytes take 1 byte, under 16384 take
    // 2, and under 2097152 take 3. A Software message of 70000 bytes therefore adds 2 + 3 + 70000
    // = 70005. The total is an int, so the summed sizes of all fields must stay within int range.
    if (software_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Software);
    }
    if (soundDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SoundDevices);
    }
    if (systemEnclosures_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SystemEnclosures);
    }
    if (tapeDrives_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TapeDrives);
    }
    if (tonerInformations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TonerInformations);
    }
    if (tpms_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Tpms);
    }
    if (ups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Ups);
    }
    if (usbControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsbControllers);
    }
    if (usbDevices_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsbDevices);
    }
    if (userInGroups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserInGroups);
    }
    if (users_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Users);
    }
    if (videoControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(VideoControllers);
    }
    if (volumes_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Volumes);
    }
    if (warranties_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Warranties);
    }
    if (winSats_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WinSats);
    }
    if (assetTypeName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetTypeName);
    }
    if (hostTypeName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HostTypeName);
    }
    if (windowsOperatingSystemId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsOperatingSystemId);
    }
    if (windowsName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsName);
    }
    if (windowsImage_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsImage);
    }
    if (windowsSortOrder_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsSortOrder);
    }
    if (windowsOSCodeNumeric_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsOSCodeNumeric);
    }
    if (ipNumeric_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpNumeric);
    }
    if (asServerKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AsServerKey);
    }
    if (windowsClusterNode_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsClusterNode);
    }
    if (environments_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Environments);
    }
    // This method reads the current state on every call. A change inside StandardizedSoftwares or
    // any other submessage shows up only in the next result, so a caller holding an earlier size
    // must call again after any modification.
    if (standardizedSoftwares_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(StandardizedSoftwares);
    }
    if (scannedSoftwares_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScannedSoftwares);
    }
    if (cloudAssetGroupLinks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudAssetGroupLinks);
    }
    if (assetDomainKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetDomainKey);
    }
    if (pnpSignedDrivers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PnpSignedDrivers);
    }
    if (printerDrivers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PrinterDrivers);
    }
    if (systemDrivers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SystemDrivers);
    }
    if (linuxPhysicalProcessors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxPhysicalProcessors);
    }
    if (linuxUsers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxUsers);
    }
    if (linuxGroups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxGroups);
    }
    if (linuxUserGroupMemberships_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxUserGroupMemberships);
    }
    if (certificateLocations_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CertificateLocations);
    }
    if (linuxVolumeGroups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxVolumeGroups);
    }
    if (linuxPhysicalHardDisks_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinuxPhysicalHardDisks);
    }
    if (lastDalteLorThroughRelay_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastDalteLorThroughRelay);
    }
    if (lastDalteLorDirect_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastDalteLorDirect);
    }
    if (monitorData_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MonitorData);
    }
    if (otData_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtData);
    }
    if (recognitionInfo_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(RecognitionInfo);
    }
    if (modules_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Modules);
    }
    if (otLastScans_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtLastScans);
    }
    if (standardizedSoftwareNames_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(StandardizedSoftwareNames);
    }
    if (scannedSoftwaresNames_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScannedSoftwaresNames);
    }
    if (cloudAssetCustom_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudAssetCustom);
    }
    if (createdBy_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CreatedBy);
    }
    if (publicCloudProperties_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PublicCloudProperties);
    }
    if (scannedByText_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScannedByText);
    }
    if (environmentId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EnvironmentId);
    }
    if (cloudProvider_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudProvider);
    }
    if (regionId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(RegionId);
    }
    if (taxonomy_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Taxonomy);
    }
    if (environmentName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EnvironmentName);
    }
    if (category_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Category);
    }
    if (sources_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Sources);
    }
    // tag_ is the only repeated field summed in this method, and the collection sizes itself using
    // _repeated_tag_codec, which supplies the per-element tag and encoding. There is no null
    // check, so tag_ must never be null, and an empty list adds 0. Its tag bytes are counted
    // inside this call, which is why no constant is added in front.
    size += tag_.CalculateSize(_repeated_tag_codec);
    // Singular fields resume after the repeated one. Because addition ignores order, where tag_
    // sits in this sequence has no effect on the result; what matters is that it is counted
    // exactly once.
    if (publicCloudCoreFields_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PublicCloudCoreFields);
    }
    if (scanGeoLocInfo_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScanGeoLocInfo);
    }
    if (lastseenCredentials_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastseenCredentials);
    }
    if (lasttriedCredentials_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LasttriedCredentials);
    }
    if (lasttriggeredCredentials_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LasttriggeredCredentials);
    }
    if (dataProcessors_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DataProcessors);
    }
    if (macSataControllers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacSataControllers);
    }
    if (macGraphicsCards_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacGraphicsCards);
    }
    if (macNvmExpress_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacNvmExpress);
    }
    if (userDisplayName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserDisplayName);
    }
    if (userFirstName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserFirstName);
    }
    if (userLastName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserLastName);
    }
    if (sccmServer_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmServer);
    }
    if (sccmAsset_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmAsset);
    }
    if (vmwareGuest_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareGuest);
    }
    if (hyperVGuest_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HyperVGuest);
    }
    if (hyperVServer_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HyperVServer);
    }
    if (sqlServers_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SqlServers);
    }
    if (upn_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Upn);
    }
    if (userSid_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserSid);
    }
    if (citrixGuest_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixGuest);
    }
    if (citrixHost_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixHost);
    }
    if (citrixPool_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPool);
    }
    if (intuneDevice_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneDevice);
    }
    if (aiDetections_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AiDetections);
    }
    // IsLicensed is message-typed like the others. Null means the field is absent and costs
    // nothing, while any non-null instance costs at least 3 bytes, whatever it holds. Absent and
    // set-but-empty therefore give different sizes and different bytes on the wire.
    if (isLicensed_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsLicensed);
    }
    if (isBillable_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsBillable);
    }
    if (snmpDeviceInfo_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SnmpDeviceInfo);
    }
    if (airWatchDevice_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AirWatchDevice);
    }
    // _unknownFields holds data read from input that matched no field known to this message, and
    // it is null when none were kept. Counting it means an Asset that is parsed and then
    // re-serialized is sized to include those bytes, not only the known fields.
    if (_unknownFields != null) {
      // The unknown-field set sizes its own entries, tags and lengths included, so no constant is
      // added in front of it.
      size += _unknownFields.CalculateSize();
    }
    // The total covers only this message's own body, with no tag or length prefix for Asset
    // itself. When Asset is nested inside another message, the parent's ComputeMessageSize adds
    // those, just as the calls above do for every child here.
    return size;
  }
}

#endregion

}

#endregion Designer generated code
