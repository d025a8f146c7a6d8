#pragma warning disable 1591, 0612, 3021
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
  /// The attributes let the debugger step over this method and mark it as protoc output. The method
  /// is an explicit IBufferMessage implementation, so it can be called only through that interface.
  /// The WriteContext is passed by ref so that every write advances the same buffer position.
  /// Nothing here validates or reorders data: the sequence of if-blocks is the output order.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Presence is tracked by reference, so a null field is left out entirely. A non-null nested
    // message whose own fields all hold defaults is still emitted, as its tag followed by a zero
    // length. Protobuf parsers accept fields in any order, so moving a block would change the
    // bytes produced but not what a reader decodes.
    if (assetId_ != null) {
      // A tag byte encodes (field number << 3) | wire type as a varint. Here 10 = (1 << 3) | 2,
      // which is field 1 with wire type 2. The following one-byte tags step by 8 per field: 18 is
      // field 2, 26 is field 3, and so on.
      output.WriteRawTag(10);
      // WriteMessage writes the nested message's size as a varint and then its bytes, so a reader
      // can skip the whole field by its length even if it does not know the nested schema.
      output.WriteMessage(AssetId);
    }
    if (assetUnique_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(AssetUnique);
    }
    if (assetDomain_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(AssetDomain);
    }
    if (userName_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(UserName);
    }
    if (userDomain_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(UserDomain);
    }
    if (fqdn_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Fqdn);
    }
    if (ipAddress_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(IpAddress);
    }
    if (siteId_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(SiteId);
    }
    if (asServerId_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(AsServerId);
    }
    if (osCodeId_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(OsCodeId);
    }
    if (servicePack_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(ServicePack);
    }
    if (description_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(Description);
    }
    if (descriptionLock_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(DescriptionLock);
    }
    if (assetTypeId_ != null) {
      // 114 = (14 << 3) | 2. A single varint byte holds values up to 127, so only field numbers 1
      // to 15 get one-byte tags, and every block from here down needs two bytes.
      output.WriteRawTag(114);
      output.WriteMessage(AssetTypeId);
    }
    if (assetTypeLock_ != null) {
      // 130 has its high bit set, so it contributes 130 - 128 = 2 and the varint continues. The
      // next byte, 1, contributes 1 * 128, giving 130 = (16 << 3) | 2, which is field 16 with wire
      // type 2.
      output.WriteRawTag(130, 1);
      output.WriteMessage(AssetTypeLock);
    }
    if (assetName_ != null) {
      output.WriteRawTag(138, 1);
      output.WriteMessage(AssetName);
    }
    if (assetNameLock_ != null) {
      output.WriteRawTag(146, 1);
      output.WriteMessage(AssetNameLock);
    }
    if (mac_ != null) {
      output.WriteRawTag(154, 1);
      output.WriteMessage(Mac);
    }
    if (firstSeen_ != null) {
      output.WriteRawTag(162, 1);
      output.WriteMessage(FirstSeen);
    }
    if (lastSeen_ != null) {
      output.WriteRawTag(170, 1);
      output.WriteMessage(LastSeen);
    }
    if (lastTried_ != null) {
      output.WriteRawTag(178, 1);
      output.WriteMessage(LastTried);
    }
    if (lastTriggered_ != null) {
      output.WriteRawTag(186, 1);
      output.WriteMessage(LastTriggered);
    }
    if (lastScheduled_ != null) {
      output.WriteRawTag(194, 1);
      output.WriteMessage(LastScheduled);
    }
    if (lastActiveScan_ != null) {
      output.WriteRawTag(202, 1);
      output.WriteMessage(LastActiveScan);
    }
    if (lastIpScan_ != null) {
      output.WriteRawTag(210, 1);
      output.WriteMessage(LastIpScan);
    }
    if (lastBriviVel_ != null) {
      output.WriteRawTag(218, 1);
      output.WriteMessage(LastBriviVel);
    }
    if (lastSaved_ != null) {
      output.WriteRawTag(226, 1);
      output.WriteMessage(LastSaved);
    }
    if (upTime_ != null) {
      output.WriteRawTag(234, 1);
      output.WriteMessage(UpTime);
    }
    if (memory_ != null) {
      output.WriteRawTag(242, 1);
      output.WriteMessage(Memory);
    }
    if (nrProcessors_ != null) {
      output.WriteRawTag(250, 1);
      output.WriteMessage(NrProcessors);
    }
    if (processor_ != null) {
      // When the first byte wraps back to 130, the second byte grows: 130, 2 is 2 + 2 * 128 = 258,
      // which is field 32. Each value of the second byte covers sixteen field numbers, with first
      // bytes 130, 138, ... up to 250.
      output.WriteRawTag(130, 2);
      output.WriteMessage(Processor);
    }
    if (serviceVersion_ != null) {
      output.WriteRawTag(138, 2);
      output.WriteMessage(ServiceVersion);
    }
    if (briviVelVersion_ != null) {
      output.WriteRawTag(146, 2);
      output.WriteMessage(BriviVelVersion);
    }
    if (lastWorkGroupScan_ != null) {
      output.WriteRawTag(154, 2);
      output.WriteMessage(LastWorkGroupScan);
    }
    if (ipLocationId_ != null) {
      output.WriteRawTag(162, 2);
      output.WriteMessage(IpLocationId);
    }
    if (manualMac_ != null) {
      output.WriteRawTag(170, 2);
      output.WriteMessage(ManualMac);
    }
    if (lastChanged_ != null) {
      output.WriteRawTag(178, 2);
      output.WriteMessage(LastChanged);
    }
    if (lastLsFallBack_ != null) {
      output.WriteRawTag(186, 2);
      output.WriteMessage(LastLsFallBack);
    }
    if (buildNumber_ != null) {
      output.WriteRawTag(194, 2);
      output.WriteMessage(BuildNumber);
    }
    if (version_ != null) {
      output.WriteRawTag(202, 2);
      output.WriteMessage(Version);
    }
    if (dalteLorVersion_ != null) {
      output.WriteRawTag(210, 2);
      output.WriteMessage(DalteLorVersion);
    }
    if (lastDalteLor_ != null) {
      output.WriteRawTag(218, 2);
      output.WriteMessage(LastDalteLor);
    }
    if (lastPerformanceScan_ != null) {
      output.WriteRawTag(226, 2);
      output.WriteMessage(LastPerformanceScan);
    }
    if (scannedBy_ != null) {
      output.WriteRawTag(234, 2);
      output.WriteMessage(ScannedBy);
    }
    if (lastSccmScan_ != null) {
      output.WriteRawTag(242, 2);
      output.WriteMessage(LastSccmScan);
    }
    if (hostTypeId_ != null) {
      output.WriteRawTag(250, 2);
      output.WriteMessage(HostTypeId);
    }
    if (lastAssetRadarScan_ != null) {
      // 130, 3 decodes to 2 + 3 * 128 = 386, which is field 48 with wire type 2.
      output.WriteRawTag(130, 3);
      output.WriteMessage(LastAssetRadarScan);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(138, 3);
      output.WriteMessage(CloudId);
    }
    if (assetKey_ != null) {
      output.WriteRawTag(146, 3);
      output.WriteMessage(AssetKey);
    }
    if (ipLocationKey_ != null) {
      output.WriteRawTag(154, 3);
      output.WriteMessage(IpLocationKey);
    }
    if (assetTypeKey_ != null) {
      output.WriteRawTag(162, 3);
      output.WriteMessage(AssetTypeKey);
    }
    if (awsContainer_ != null) {
      // Field numbers need not be consecutive. 162, 3 above is 34 + 384 = 418, field 52, and 178,
      // 3 here is 50 + 384 = 434, field 54. Each pair has to be decoded on its own rather than
      // inferred from its neighbour.
      output.WriteRawTag(178, 3);
      output.WriteMessage(AwsContainer);
    }
    if (chromeOs_ != null) {
      // 210, 3 is 82 + 384 = 466, field 58, and the next block, 138, 4, is 10 + 512 = 522, field
      // 65. The byte pairs shown always rise, so the output stays in ascending field order.
      output.WriteRawTag(210, 3);
      output.WriteMessage(ChromeOs);
    }
    if (vmwareServer_ != null) {
      output.WriteRawTag(138, 4);
      output.WriteMessage(VmwareServer);
    }
    if (vmwareVCenter_ != null) {
      output.WriteRawTag(146, 4);
      output.WriteMessage(VmwareVCenter);
    }
    if (adComputer_ != null) {
      output.WriteRawTag(154, 4);
      output.WriteMessage(AdComputer);
    }
    if (antiViruses_ != null) {
      output.WriteRawTag(162, 4);
      output.WriteMessage(AntiViruses);
    }
    if (assetCustom_ != null) {
      output.WriteRawTag(170, 4);
      output.WriteMessage(AssetCustom);
    }
    if (assetGroupLinks_ != null) {
      output.WriteRawTag(178, 4);
      output.WriteMessage(AssetGroupLinks);
    }
    if (assetMacAddresses_ != null) {
      output.WriteRawTag(186, 4);
      output.WriteMessage(AssetMacAddresses);
    }
    if (autoruns_ != null) {
      output.WriteRawTag(194, 4);
      output.WriteMessage(Autoruns);
    }
    if (baseBoards_ != null) {
      output.WriteRawTag(202, 4);
      output.WriteMessage(BaseBoards);
    }
    if (batteries_ != null) {
      output.WriteRawTag(210, 4);
      output.WriteMessage(Batteries);
    }
    if (bioses_ != null) {
      output.WriteRawTag(218, 4);
      output.WriteMessage(Bioses);
    }
    if (bootConfigurations_ != null) {
      output.WriteRawTag(226, 4);
      output.WriteMessage(BootConfigurations);
    }
    if (buses_ != null) {
      output.WriteRawTag(234, 4);
      output.WriteMessage(Buses);
    }
    if (cdromDrives_ != null) {
      output.WriteRawTag(242, 4);
      output.WriteMessage(CdromDrives);
    }
    if (codecFiles_ != null) {
      output.WriteRawTag(250, 4);
      output.WriteMessage(CodecFiles);
    }
    if (comApplications_ != null) {
      // 130, 5 is 2 + 640 = 642, which is field 80.
      output.WriteRawTag(130, 5);
      output.WriteMessage(ComApplications);
    }
    if (componentCategories_ != null) {
      output.WriteRawTag(138, 5);
      output.WriteMessage(ComponentCategories);
    }
    if (computerSystemProducts_ != null) {
      output.WriteRawTag(146, 5);
      output.WriteMessage(ComputerSystemProducts);
    }
    if (computerSystems_ != null) {
      output.WriteRawTag(154, 5);
      output.WriteMessage(ComputerSystems);
    }
    if (dComApplications_ != null) {
      output.WriteRawTag(162, 5);
      output.WriteMessage(DComApplications);
    }
    if (desktopMonitors_ != null) {
      output.WriteRawTag(170, 5);
      output.WriteMessage(DesktopMonitors);
    }
    if (desktops_ != null) {
      output.WriteRawTag(178, 5);
      output.WriteMessage(Desktops);
    }
    if (diskDrives_ != null) {
      output.WriteRawTag(186, 5);
      output.WriteMessage(DiskDrives);
    }
    if (diskPartitions_ != null) {
      output.WriteRawTag(194, 5);
      output.WriteMessage(DiskPartitions);
    }
    if (disks_ != null) {
      output.WriteRawTag(202, 5);
      output.WriteMessage(Disks);
    }
    if (displayConfigurations_ != null) {
      output.WriteRawTag(210, 5);
      output.WriteMessage(DisplayConfigurations);
    }
    if (displayControllerConfigurations_ != null) {
      output.WriteRawTag(218, 5);
      output.WriteMessage(DisplayControllerConfigurations);
    }
    if (encryptableVolumes_ != null) {
      output.WriteRawTag(226, 5);
      output.WriteMessage(EncryptableVolumes);
    }
    if (errors_ != null) {
      // 234, 5 is 106 + 640 = 746, which is field 93, still wire type 2 because 746 mod 8 is 2.
      output.WriteRawTag(234, 5);
      output.WriteMessage(Errors);
    }
    if (features_ != null) {
      output.WriteRawTag(242, 5);
      output.WriteMessage(Features);
    }
    if (fileProperties_ != null) {
      output.WriteRawTag(250, 5);
      output.WriteMessage(FileProperties);
    }
    if (ideControllers_ != null) {
      output.WriteRawTag(130, 6);
      output.WriteMessage(IdeControllers);
    }
    if (ieActiveXes_ != null) {
      output.WriteRawTag(138, 6);
      output.WriteMessage(IeActiveXes);
    }
    if (ieBars_ != null) {
      output.WriteRawTag(146, 6);
      output.WriteMessage(IeBars);
    }
    if (iebHos_ != null) {
      output.WriteRawTag(154, 6);
      output.WriteMessage(IebHos);
    }
    if (ieExtensions_ != null) {
      output.WriteRawTag(162, 6);
      output.WriteMessage(IeExtensions);
    }
    if (infraredDevices_ != null) {
      output.WriteRawTag(170, 6);
      output.WriteMessage(InfraredDevices);
    }
    if (keyboards_ != null) {
      output.WriteRawTag(178, 6);
      output.WriteMessage(Keyboards);
    }
    if (lastScans_ != null) {
      output.WriteRawTag(186, 6);
      output.WriteMessage(LastScans);
    }
    if (linuxBaseBoards_ != null) {
      output.WriteRawTag(194, 6);
      output.WriteMessage(LinuxBaseBoards);
    }
    if (linuxBioses_ != null) {
      output.WriteRawTag(202, 6);
      output.WriteMessage(LinuxBioses);
    }
    if (linuxEnclosures_ != null) {
      output.WriteRawTag(210, 6);
      output.WriteMessage(LinuxEnclosures);
    }
    if (linuxGraphicsCards_ != null) {
      output.WriteRawTag(218, 6);
      output.WriteMessage(LinuxGraphicsCards);
    }
    if (linuxHardDisks_ != null) {
      output.WriteRawTag(226, 6);
      output.WriteMessage(LinuxHardDisks);
    }
    if (linuxMemoryControllers_ != null) {
      output.WriteRawTag(234, 6);
      output.WriteMessage(LinuxMemoryControllers);
    }
    if (linuxMemoryDevices_ != null) {
      output.WriteRawTag(242, 6);
      output.WriteMessage(LinuxMemoryDevices);
    }
    if (linuxMemoryModules_ != null) {
      output.WriteRawTag(250, 6);
      output.WriteMessage(LinuxMemoryModules);
    }
    if (linuxNetworkDetections_ != null) {
      // 130, 7 is 2 + 896 = 898, which is field 112.
      output.WriteRawTag(130, 7);
      output.WriteMessage(LinuxNetworkDetections);
    }
    if (linuxOpticalDrives_ != null) {
      output.WriteRawTag(138, 7);
      output.WriteMessage(LinuxOpticalDrives);
    }
    if (linuxPciCards_ != null) {
      output.WriteRawTag(146, 7);
      output.WriteMessage(LinuxPciCards);
    }
    if (linuxProcessors_ != null) {
      output.WriteRawTag(154, 7);
      output.WriteMessage(LinuxProcessors);
    }
    if (linuxSoundCards_ != null) {
      output.WriteRawTag(162, 7);
      output.WriteMessage(LinuxSoundCards);
    }
    if (linuxSystem_ != null) {
      output.WriteRawTag(170, 7);
      output.WriteMessage(LinuxSystem);
    }
    if (linuxVolumes_ != null) {
      output.WriteRawTag(178, 7);
      output.WriteMessage(LinuxVolumes);
    }
    if (localUserGroups_ != null) {
      output.WriteRawTag(186, 7);
      output.WriteMessage(LocalUserGroups);
    }
    if (logonInfos_ != null) {
      output.WriteRawTag(194, 7);
      output.WriteMessage(LogonInfos);
    }
    if (dalteLorAsset_ != null) {
      output.WriteRawTag(202, 7);
      output.WriteMessage(DalteLorAsset);
    }
    if (macDiscBurnings_ != null) {
      output.WriteRawTag(210, 7);
      output.WriteMessage(MacDiscBurnings);
    }
    if (macDisplays_ != null) {
      output.WriteRawTag(218, 7);
      output.WriteMessage(MacDisplays);
    }
    if (macFirewires_ != null) {
      output.WriteRawTag(226, 7);
      output.WriteMessage(MacFirewires);
    }
    if (macHwOverviews_ != null) {
      output.WriteRawTag(234, 7);
      output.WriteMessage(MacHwOverviews);
    }
    if (macMemories_ != null) {
      output.WriteRawTag(242, 7);
      output.WriteMessage(MacMemories);
    }
    if (macNetworks_ != null) {
      output.WriteRawTag(250, 7);
      output.WriteMessage(MacNetworks);
    }
    if (macNetworkVolumes_ != null) {
      // 130, 8 is 2 + 1024 = 1026, which is field 128. The second byte only counts upward here,
      // and it stays below 128, so two bytes are enough.
      output.WriteRawTag(130, 8);
      output.WriteMessage(MacNetworkVolumes);
    }
    if (macosInfo_ != null) {
      output.WriteRawTag(138, 8);
      output.WriteMessage(MacosInfo);
    }
    if (macPartitions_ != null) {
      output.WriteRawTag(146, 8);
      output.WriteMessage(MacPartitions);
    }
    if (mappedDrives_ != null) {
      output.WriteRawTag(154, 8);
      output.WriteMessage(MappedDrives);
    }
    if (monitors_ != null) {
      output.WriteRawTag(162, 8);
      output.WriteMessage(Monitors);
    }
    if (networkAdapters_ != null) {
      output.WriteRawTag(170, 8);
      output.WriteMessage(NetworkAdapters);
    }
    if (networkClients_ != null) {
      output.WriteRawTag(178, 8);
      output.WriteMessage(NetworkClients);
    }
    if (networks_ != null) {
      output.WriteRawTag(186, 8);
      output.WriteMessage(Networks);
    }
    if (oidData_ != null) {
      output.WriteRawTag(194, 8);
      output.WriteMessage(OidData);
    }
    if (onBoardDevices_ != null) {
      output.WriteRawTag(202, 8);
      output.WriteMessage(OnBoardDevices);
    }
    if (operatingSystemRecoveryConfigurations_ != null) {
      output.WriteRawTag(210, 8);
      output.WriteMessage(OperatingSystemRecoveryConfigurations);
    }
    if (operatingSystems_ != null) {
      output.WriteRawTag(218, 8);
      output.WriteMessage(OperatingSystems);
    }
    if (pageFiles_ != null) {
      output.WriteRawTag(226, 8);
      output.WriteMessage(PageFiles);
    }
    if (parallelPorts_ != null) {
      output.WriteRawTag(234, 8);
      output.WriteMessage(ParallelPorts);
    }
    if (pcmciaControllers_ != null) {
      output.WriteRawTag(242, 8);
      output.WriteMessage(PcmciaControllers);
    }
    if (physicalMemories_ != null) {
      output.WriteRawTag(250, 8);
      output.WriteMessage(PhysicalMemories);
    }
    if (physicalMemoryArrays_ != null) {
      // 130, 9 is 2 + 1152 = 1154, which is field 144.
      output.WriteRawTag(130, 9);
      output.WriteMessage(PhysicalMemoryArrays);
    }
    if (pointingDevices_ != null) {
      output.WriteRawTag(138, 9);
      output.WriteMessage(PointingDevices);
    }
    if (portableBatteries_ != null) {
      output.WriteRawTag(146, 9);
      output.WriteMessage(PortableBatteries);
    }
    if (portConnectors_ != null) {
      output.WriteRawTag(154, 9);
      output.WriteMessage(PortConnectors);
    }
    if (potsModems_ != null) {
      output.WriteRawTag(162, 9);
      output.WriteMessage(PotsModems);
    }
    if (printers_ != null) {
      output.WriteRawTag(170, 9);
      output.WriteMessage(Printers);
    }
    if (processes_ != null) {
      output.WriteRawTag(178, 9);
      output.WriteMessage(Processes);
    }
    if (processors_ != null) {
      output.WriteRawTag(186, 9);
      output.WriteMessage(Processors);
    }
    if (registries_ != null) {
      output.WriteRawTag(194, 9);
      output.WriteMessage(Registries);
    }
    if (quickFixEngineerings_ != null) {
      output.WriteRawTag(202, 9);
      output.WriteMessage(QuickFixEngineerings);
    }
    if (serialNumbers_ != null) {
      output.WriteRawTag(210, 9);
      output.WriteMessage(SerialNumbers);
    }
    if (serialports_ != null) {
      output.WriteRawTag(218, 9);
      output.WriteMessage(Serialports);
    }
    if (services_ != null) {
      output.WriteRawTag(226, 9);
      output.WriteMessage(Services);
    }
    if (shares_ != null) {
      output.WriteRawTag(234, 9);
      output.WriteMessage(Shares);
    }
    if (snmpInfos_ != null) {
      output.WriteRawTag(242, 9);
      output.WriteMessage(SnmpInfos);
    }
    if (scsiControllers_ != null) {
      output.WriteRawTag(250, 9);
      output.WriteMessage(ScsiControllers);
    }
    if (software_ != null) {
      // 138, 10 is 10 + 1280 = 1290, field 161. The block before it, 250, 9, is 122 + 1152 = 1274,
      // field 159, so no field 160 is written between them.
      output.WriteRawTag(138, 10);
      output.WriteMessage(Software);
    }
    if (soundDevices_ != null) {
      output.WriteRawTag(146, 10);
      output.WriteMessage(SoundDevices);
    }
    if (systemEnclosures_ != null) {
      output.WriteRawTag(162, 10);
      output.WriteMessage(SystemEnclosures);
    }
    if (tapeDrives_ != null) {
      output.WriteRawTag(170, 10);
      output.WriteMessage(TapeDrives);
    }
    if (tonerInformations_ != null) {
      output.WriteRawTag(178, 10);
      output.WriteMessage(TonerInformations);
    }
    if (tpms_ != null) {
      output.WriteRawTag(186, 10);
      output.WriteMessage(Tpms);
    }
    if (ups_ != null) {
      output.WriteRawTag(194, 10);
      output.WriteMessage(Ups);
    }
    if (usbControllers_ != null) {
      output.WriteRawTag(202, 10);
      output.WriteMessage(UsbControllers);
    }
    if (usbDevices_ != null) {
      output.WriteRawTag(210, 10);
      output.WriteMessage(UsbDevices);
    }
    if (userInGroups_ != null) {
      output.WriteRawTag(218, 10);
      output.WriteMessage(UserInGroups);
    }
    if (users_ != null) {
      output.WriteRawTag(226, 10);
      output.WriteMessage(Users);
    }
    if (videoControllers_ != null) {
      output.WriteRawTag(234, 10);
      output.WriteMessage(VideoControllers);
    }
    if (volumes_ != null) {
      output.WriteRawTag(242, 10);
      output.WriteMessage(Volumes);
    }
    if (warranties_ != null) {
      output.WriteRawTag(250, 10);
      output.WriteMessage(Warranties);
    }
    if (winSats_ != null) {
      // 130, 11 is 2 + 1408 = 1410, which is field 176.
      output.WriteRawTag(130, 11);
      output.WriteMessage(WinSats);
    }
    if (assetTypeName_ != null) {
      output.WriteRawTag(138, 11);
      output.WriteMessage(AssetTypeName);
    }
    if (hostTypeName_ != null) {
      output.WriteRawTag(146, 11);
      output.WriteMessage(HostTypeName);
    }
    if (windowsOperatingSystemId_ != null) {
      output.WriteRawTag(154, 11);
      output.WriteMessage(WindowsOperatingSystemId);
    }
    if (windowsName_ != null) {
      output.WriteRawTag(162, 11);
      output.WriteMessage(WindowsName);
    }
    if (windowsImage_ != null) {
      output.WriteRawTag(170, 11);
      output.WriteMessage(WindowsImage);
    }
    if (windowsSortOrder_ != null) {
      output.WriteRawTag(178, 11);
      output.WriteMessage(WindowsSortOrder);
    }
    if (windowsOSCodeNumeric_ != null) {
      output.WriteRawTag(186, 11);
      output.WriteMessage(WindowsOSCodeNumeric);
    }
    if (ipNumeric_ != null) {
      output.WriteRawTag(202, 11);
      output.WriteMessage(IpNumeric);
    }
    if (asServerKey_ != null) {
      output.WriteRawTag(210, 11);
      output.WriteMessage(AsServerKey);
    }
    if (windowsClusterNode_ != null) {
      output.WriteRawTag(218, 11);
      output.WriteMessage(WindowsClusterNode);
    }
    if (environments_ != null) {
      output.WriteRawTag(226, 11);
      output.WriteMessage(Environments);
    }
    if (standardizedSoftwares_ != null) {
      output.WriteRawTag(234, 11);
      output.WriteMessage(StandardizedSoftwares);
    }
    if (scannedSoftwares_ != null) {
      output.WriteRawTag(242, 11);
      output.WriteMessage(ScannedSoftwares);
    }
    if (cloudAssetGroupLinks_ != null) {
      output.WriteRawTag(250, 11);
      output.WriteMessage(CloudAssetGroupLinks);
    }
    if (assetDomainKey_ != null) {
      // 130, 12 is 2 + 1536 = 1538, which is field 192.
      output.WriteRawTag(130, 12);
      output.WriteMessage(AssetDomainKey);
    }
    if (pnpSignedDrivers_ != null) {
      output.WriteRawTag(138, 12);
      output.WriteMessage(PnpSignedDrivers);
    }
    if (printerDrivers_ != null) {
      output.WriteRawTag(146, 12);
      output.WriteMessage(PrinterDrivers);
    }
    if (systemDrivers_ != null) {
      output.WriteRawTag(154, 12);
      output.WriteMessage(SystemDrivers);
    }
    if (linuxPhysicalProcessors_ != null) {
      output.WriteRawTag(162, 12);
      output.WriteMessage(LinuxPhysicalProcessors);
    }
    if (linuxUsers_ != null) {
      output.WriteRawTag(170, 12);
      output.WriteMessage(LinuxUsers);
    }
    if (linuxGroups_ != null) {
      output.WriteRawTag(178, 12);
      output.WriteMessage(LinuxGroups);
    }
    if (linuxUserGroupMemberships_ != null) {
      output.WriteRawTag(186, 12);
      output.WriteMessage(LinuxUserGroupMemberships);
    }
    if (certificateLocations_ != null) {
      output.WriteRawTag(194, 12);
      output.WriteMessage(CertificateLocations);
    }
    if (linuxVolumeGroups_ != null) {
      output.WriteRawTag(202, 12);
      output.WriteMessage(LinuxVolumeGroups);
    }
    if (linuxPhysicalHardDisks_ != null) {
      output.WriteRawTag(210, 12);
      output.WriteMessage(LinuxPhysicalHardDisks);
    }
    if (lastDalteLorThroughRelay_ != null) {
      output.WriteRawTag(218, 12);
      output.WriteMessage(LastDalteLorThroughRelay);
    }
    if (lastDalteLorDirect_ != null) {
      output.WriteRawTag(226, 12);
      output.WriteMessage(LastDalteLorDirect);
    }
    if (monitorData_ != null) {
      output.WriteRawTag(234, 12);
      output.WriteMessage(MonitorData);
    }
    if (otData_ != null) {
      output.WriteRawTag(242, 12);
      output.WriteMessage(OtData);
    }
    if (recognitionInfo_ != null) {
      output.WriteRawTag(250, 12);
      output.WriteMessage(RecognitionInfo);
    }
    if (modules_ != null) {
      // 130, 13 is 2 + 1664 = 1666, which is field 208.
      output.WriteRawTag(130, 13);
      output.WriteMessage(Modules);
    }
    if (otLastScans_ != null) {
      output.WriteRawTag(138, 13);
      output.WriteMessage(OtLastScans);
    }
    if (standardizedSoftwareNames_ != null) {
      output.WriteRawTag(146, 13);
      output.WriteMessage(StandardizedSoftwareNames);
    }
    if (scannedSoftwaresNames_ != null) {
      output.WriteRawTag(154, 13);
      output.WriteMessage(ScannedSoftwaresNames);
    }
    if (cloudAssetCustom_ != null) {
      output.WriteRawTag(162, 13);
      output.WriteMessage(CloudAssetCustom);
    }
    if (createdBy_ != null) {
      // 178, 13 is 50 + 1664 = 1714, field 214. The block before, 162, 13, is field 212, so this
      // method writes no field 213.
      output.WriteRawTag(178, 13);
      output.WriteMessage(CreatedBy);
    }
    if (publicCloudProperties_ != null) {
      output.WriteRawTag(186, 13);
      output.WriteMessage(PublicCloudProperties);
    }
    if (scannedByText_ != null) {
      // 202, 13 is 74 + 1664 = 1738, field 217. The block before, 186, 13, is field 215.
      output.WriteRawTag(202, 13);
      output.WriteMessage(ScannedByText);
    }
    if (environmentId_ != null) {
      output.WriteRawTag(210, 13);
      output.WriteMessage(EnvironmentId);
    }
    if (cloudProvider_ != null) {
      output.WriteRawTag(218, 13);
      output.WriteMessage(CloudProvider);
    }
    if (regionId_ != null) {
      output.WriteRawTag(226, 13);
      output.WriteMessage(RegionId);
    }
    if (taxonomy_ != null) {
      output.WriteRawTag(234, 13);
      output.WriteMessage(Taxonomy);
    }
    if (environmentName_ != null) {
      output.WriteRawTag(242, 13);
      output.WriteMessage(EnvironmentName);
    }
    if (category_ != null) {
      output.WriteRawTag(250, 13);
      output.WriteMessage(Category);
    }
    if (sources_ != null) {
      output.WriteRawTag(130, 14);
      output.WriteMessage(Sources);
    }
    // The repeated field is written by its codec, which carries the field's own tag, so no
    // WriteRawTag comes before it. The codec also decides whether elements are packed into one
    // length-delimited block or each given its own tag, and an empty collection writes nothing. It
    // sits between field 224 (130, 14 = 2 + 1792 = 1794) and field 226 (146, 14 = 18 + 1792 =
    // 1810), which keeps the output ascending.
    tag_.WriteTo(ref output, _repeated_tag_codec);
    // 146, 14 decodes to 1810 = (226 << 3) | 2, which is field 226.
    if (publicCloudCoreFields_ != null) {
      output.WriteRawTag(146, 14);
      output.WriteMessage(PublicCloudCoreFields);
    }
    if (scanGeoLocInfo_ != null) {
      output.WriteRawTag(154, 14);
      output.WriteMessage(ScanGeoLocInfo);
    }
    if (lastseenCredentials_ != null) {
      output.WriteRawTag(162, 14);
      output.WriteMessage(LastseenCredentials);
    }
    if (lasttriedCredentials_ != null) {
      output.WriteRawTag(170, 14);
      output.WriteMessage(LasttriedCredentials);
    }
    if (lasttriggeredCredentials_ != null) {
      output.WriteRawTag(178, 14);
      output.WriteMessage(LasttriggeredCredentials);
    }
    if (dataProcessors_ != null) {
      output.WriteRawTag(186, 14);
      output.WriteMessage(DataProcessors);
    }
    if (macSataControllers_ != null) {
      output.WriteRawTag(194, 14);
      output.WriteMessage(MacSataControllers);
    }
    if (macGraphicsCards_ != null) {
      output.WriteRawTag(202, 14);
      output.WriteMessage(MacGraphicsCards);
    }
    if (macNvmExpress_ != null) {
      output.WriteRawTag(210, 14);
      output.WriteMessage(MacNvmExpress);
    }
    if (userDisplayName_ != null) {
      output.WriteRawTag(218, 14);
      output.WriteMessage(UserDisplayName);
    }
    if (userFirstName_ != null) {
      output.WriteRawTag(226, 14);
      output.WriteMessage(UserFirstName);
    }
    if (userLastName_ != null) {
      output.WriteRawTag(234, 14);
      output.WriteMessage(UserLastName);
    }
    if (sccmServer_ != null) {
      output.WriteRawTag(242, 14);
      output.WriteMessage(SccmServer);
    }
    if (sccmAsset_ != null) {
      output.WriteRawTag(250, 14);
      output.WriteMessage(SccmAsset);
    }
    if (vmwareGuest_ != null) {
      output.WriteRawTag(130, 15);
      output.WriteMessage(VmwareGuest);
    }
    if (hyperVGuest_ != null) {
      output.WriteRawTag(138, 15);
      output.WriteMessage(HyperVGuest);
    }
    if (hyperVServer_ != null) {
      output.WriteRawTag(146, 15);
      output.WriteMessage(HyperVServer);
    }
    if (sqlServers_ != null) {
      output.WriteRawTag(154, 15);
      output.WriteMessage(SqlServers);
    }
    if (upn_ != null) {
      output.WriteRawTag(162, 15);
      output.WriteMessage(Upn);
    }
    if (userSid_ != null) {
      output.WriteRawTag(170, 15);
      output.WriteMessage(UserSid);
    }
    if (citrixGuest_ != null) {
      output.WriteRawTag(178, 15);
      output.WriteMessage(CitrixGuest);
    }
    if (citrixHost_ != null) {
      output.WriteRawTag(186, 15);
      output.WriteMessage(CitrixHost);
    }
    if (citrixPool_ != null) {
      output.WriteRawTag(194, 15);
      output.WriteMessage(CitrixPool);
    }
    if (intuneDevice_ != null) {
      output.WriteRawTag(202, 15);
      output.WriteMessage(IntuneDevice);
    }
    if (aiDetections_ != null) {
      output.WriteRawTag(210, 15);
      output.WriteMessage(AiDetections);
    }
    if (isLicensed_ != null) {
      // 218, 15 is 90 + 1920 = 2010, which is field 251.
      output.WriteRawTag(218, 15);
      output.WriteMessage(IsLicensed);
    }
    if (isBillable_ != null) {
      output.WriteRawTag(226, 15);
      output.WriteMessage(IsBillable);
    }
    if (snmpDeviceInfo_ != null) {
      // 250, 15 is 122 + 1920 = 2042, field 255. The block before, 226, 15, is 98 + 1920 = 2018,
      // field 252.
      output.WriteRawTag(250, 15);
      output.WriteMessage(SnmpDeviceInfo);
    }
    if (airWatchDevice_ != null) {
      // 130, 16 is 2 + 2048 = 2050, field 256, the highest field number written here. Two tag
      // bytes hold any value below 16384, which means field numbers up to 2047. A field numbered
      // 2048 or above would need a three-byte tag.
      output.WriteRawTag(130, 16);
      output.WriteMessage(AirWatchDevice);
    }
    // Unknown fields are held in _unknownFields and re-emitted after every declared field, so
    // bytes this type does not declare pass through when the message is written again. A null
    // value means there is nothing to append.
    if (_unknownFields != null) {
      // UnknownFieldSet.WriteTo writes each held field with its original tag, so these bytes may
      // carry field numbers lower than those written above. This is the one place where the output
      // can break ascending order.
      _unknownFields.WriteTo(ref output);
    }
  }
}

#endregion

}

#endregion Designer generated code
