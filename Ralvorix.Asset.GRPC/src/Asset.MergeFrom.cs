/*
 * Folds another Asset message into this one, implementing the protobuf merge for a message built
 * almost entirely from nested message fields. A null source is ignored. For each nested field the
 * source has set, this instance gets a value of that field's type, created empty if it has none,
 * and that type's own MergeFrom does the combining. The merge therefore recurses through the whole
 * tree, while fields the source never set stay untouched. The tag_ collection is added to
 * directly, and the source's unknown fields are merged last; repeated calls keep layering data
 * onto the same instance.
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
    /// Marks the merge so debuggers step over it, and tags it as protoc output. The method
    /// implements MergeFrom from IMessage&lt;Asset&gt;. Apart from tag_ and the final unknown-field
    /// step, it is a long run of blocks that share one pattern, and each block names a single
    /// field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Asset other) {
      // A null source counts as an empty message. The method returns before touching any field, so
      // this instance, its tag_ collection and its unknown fields stay exactly as they were.
      if (other == null) {
        return;
      }
      // Presence is tested on other's backing field, not by comparing values. An AssetId that
      // other never set is skipped, and this message's AssetId, set or not, is left as it was.
      // Only a field that other has set can change the matching field here.
      if (other.assetId_ != null) {
        // When this side has no AssetId yet, an empty NullableString is created first so the
        // nested MergeFrom has a target. Other's wrapper is merged into that fresh object rather
        // than assigned, so the object stored here is a different instance from the one other
        // holds.
        if (assetId_ == null) {
          AssetId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // Example: if this.AssetId is null and other.AssetId is set, the block creates a new
        // wrapper and merges other's into it. The result is a separate object filled by merging
        // into an empty one. If both are set, the existing wrapper is kept, and
        // NullableString.MergeFrom decides how the two values combine.
        AssetId.MergeFrom(other.AssetId);
      }
      // The same three steps repeat for each remaining field: test other's backing field, create
      // an empty wrapper here if missing, then delegate to the wrapper's MergeFrom. Each block
      // names one field on each side, so editing or reordering one block does not change which
      // data the others see.
      if (other.assetUnique_ != null) {
        if (assetUnique_ == null) {
          AssetUnique = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetUnique.MergeFrom(other.AssetUnique);
      }
      // AssetDomain is merged on its own. AssetDomainKey, much further down, is a separate block,
      // so a source that sets only one of the pair changes only that one here.
      if (other.assetDomain_ != null) {
        if (assetDomain_ == null) {
          AssetDomain = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetDomain.MergeFrom(other.AssetDomain);
      }
      // UserName and UserDomain are merged in separate blocks, and nothing keeps them consistent
      // as a pair. If other carries only UserDomain, this message ends with its old UserName next
      // to the domain merged from other.
      if (other.userName_ != null) {
        if (userName_ == null) {
          UserName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserName.MergeFrom(other.UserName);
      }
      if (other.userDomain_ != null) {
        if (userDomain_ == null) {
          UserDomain = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserDomain.MergeFrom(other.UserDomain);
      }
      // Fqdn is merged like the other string wrappers, with no check against AssetName or
      // IpAddress. Fields that describe the same thing can end up coming from different sources
      // after a merge.
      if (other.fqdn_ != null) {
        if (fqdn_ == null) {
          Fqdn = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Fqdn.MergeFrom(other.Fqdn);
      }
      // IpAddress is merged here and IpNumeric far below, with no link between them. If other sets
      // only IpAddress, this message keeps whatever IpNumeric it already had. The two values can
      // then come from different messages.
      if (other.ipAddress_ != null) {
        if (ipAddress_ == null) {
          IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpAddress.MergeFrom(other.IpAddress);
      }
      if (other.siteId_ != null) {
        if (siteId_ == null) {
          SiteId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SiteId.MergeFrom(other.SiteId);
      }
      // AsServerId is merged here and AsServerKey near the end, in unrelated blocks. A source
      // carrying only one of them updates only that one.
      if (other.asServerId_ != null) {
        if (asServerId_ == null) {
          AsServerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AsServerId.MergeFrom(other.AsServerId);
      }
      if (other.osCodeId_ != null) {
        if (osCodeId_ == null) {
          OsCodeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OsCodeId.MergeFrom(other.OsCodeId);
      }
      // ServicePack uses NullableFloat from this message's own namespace, while the string
      // wrappers come from Ralvorix.Stream.GRPC. The block relies only on each wrapper type having
      // a parameterless constructor and a MergeFrom that accepts its own type.
      if (other.servicePack_ != null) {
        if (servicePack_ == null) {
          ServicePack = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        ServicePack.MergeFrom(other.ServicePack);
      }
      // Description is merged whatever value DescriptionLock holds on either side. This method
      // never reads a lock before merging the field that the lock's name pairs it with.
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      // DescriptionLock is merged as an ordinary NullableBool, after Description. Changing the
      // lock in the same merge therefore cannot influence how Description was merged a few lines
      // earlier.
      if (other.descriptionLock_ != null) {
        if (descriptionLock_ == null) {
          DescriptionLock = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        DescriptionLock.MergeFrom(other.DescriptionLock);
      }
      // AssetTypeId, AssetTypeKey and AssetTypeName each get their own block in different parts of
      // the method. A source that sets only one of the three leaves the other two here as they
      // were.
      if (other.assetTypeId_ != null) {
        if (assetTypeId_ == null) {
          AssetTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetTypeId.MergeFrom(other.AssetTypeId);
      }
      // AssetTypeLock follows AssetTypeId and, like DescriptionLock, is merged without being
      // consulted. The same holds for AssetNameLock after AssetName.
      if (other.assetTypeLock_ != null) {
        if (assetTypeLock_ == null) {
          AssetTypeLock = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        AssetTypeLock.MergeFrom(other.AssetTypeLock);
      }
      if (other.assetName_ != null) {
        if (assetName_ == null) {
          AssetName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetName.MergeFrom(other.AssetName);
      }
      if (other.assetNameLock_ != null) {
        if (assetNameLock_ == null) {
          AssetNameLock = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        AssetNameLock.MergeFrom(other.AssetNameLock);
      }
      // Mac is a single NullableString. AssetMacAddresses, the list wrapper further down, and
      // ManualMac, a NullableBool, are merged separately. No block here checks that they agree.
      if (other.mac_ != null) {
        if (mac_ == null) {
          Mac = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Mac.MergeFrom(other.Mac);
      }
      // FirstSeen and LastSeen are merged independently, with no comparison of their values. This
      // method does not itself keep the earlier first-seen or the later last-seen time; when both
      // sides are set, the outcome is whatever NullableString.MergeFrom produces.
      if (other.firstSeen_ != null) {
        if (firstSeen_ == null) {
          FirstSeen = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        FirstSeen.MergeFrom(other.FirstSeen);
      }
      if (other.lastSeen_ != null) {
        if (lastSeen_ == null) {
          LastSeen = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastSeen.MergeFrom(other.LastSeen);
      }
      // LastTried, LastTriggered and LastScheduled are independent string wrappers. The
      // Credentials-suffixed fields near the end that share their stems are merged in their own
      // blocks, not here.
      if (other.lastTried_ != null) {
        if (lastTried_ == null) {
          LastTried = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastTried.MergeFrom(other.LastTried);
      }
      if (other.lastTriggered_ != null) {
        if (lastTriggered_ == null) {
          LastTriggered = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastTriggered.MergeFrom(other.LastTriggered);
      }
      if (other.lastScheduled_ != null) {
        if (lastScheduled_ == null) {
          LastScheduled = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastScheduled.MergeFrom(other.LastScheduled);
      }
      // The run of Last... fields from LastActiveScan through LastSaved shares one wrapper type,
      // and each field is handled in isolation. A source that sets only LastIpScan changes only
      // that one timestamp field here.
      if (other.lastActiveScan_ != null) {
        if (lastActiveScan_ == null) {
          LastActiveScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastActiveScan.MergeFrom(other.LastActiveScan);
      }
      if (other.lastIpScan_ != null) {
        if (lastIpScan_ == null) {
          LastIpScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastIpScan.MergeFrom(other.LastIpScan);
      }
      if (other.lastBriviVel_ != null) {
        if (lastBriviVel_ == null) {
          LastBriviVel = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastBriviVel.MergeFrom(other.LastBriviVel);
      }
      if (other.lastSaved_ != null) {
        if (lastSaved_ == null) {
          LastSaved = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastSaved.MergeFrom(other.LastSaved);
      }
      // UpTime, Memory and NrProcessors are NullableFloat wrappers. Nothing here adds, averages or
      // takes the maximum of numbers; two set values combine only as NullableFloat.MergeFrom
      // combines them.
      if (other.upTime_ != null) {
        if (upTime_ == null) {
          UpTime = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        UpTime.MergeFrom(other.UpTime);
      }
      if (other.memory_ != null) {
        if (memory_ == null) {
          Memory = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        Memory.MergeFrom(other.Memory);
      }
      if (other.nrProcessors_ != null) {
        if (nrProcessors_ == null) {
          NrProcessors = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        NrProcessors.MergeFrom(other.NrProcessors);
      }
      // Processor is a single string wrapper, distinct from the Processors list wrapper and the
      // LinuxProcessors and LinuxPhysicalProcessors lists further down. Each of these is merged
      // only from the field of the same name in other.
      if (other.processor_ != null) {
        if (processor_ == null) {
          Processor = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Processor.MergeFrom(other.Processor);
      }
      if (other.serviceVersion_ != null) {
        if (serviceVersion_ == null) {
          ServiceVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ServiceVersion.MergeFrom(other.ServiceVersion);
      }
      // BriviVelVersion is merged in its own block, separate from LastBriviVel above. Other's
      // version can change without its timestamp changing, and the reverse.
      if (other.briviVelVersion_ != null) {
        if (briviVelVersion_ == null) {
          BriviVelVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        BriviVelVersion.MergeFrom(other.BriviVelVersion);
      }
      if (other.lastWorkGroupScan_ != null) {
        if (lastWorkGroupScan_ == null) {
          LastWorkGroupScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastWorkGroupScan.MergeFrom(other.LastWorkGroupScan);
      }
      // IpLocationId here and IpLocationKey further down are separate blocks with the same wrapper
      // type. Neither is derived from the other during the merge.
      if (other.ipLocationId_ != null) {
        if (ipLocationId_ == null) {
          IpLocationId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpLocationId.MergeFrom(other.IpLocationId);
      }
      // ManualMac is merged independently of Mac. If other sets only ManualMac, this message keeps
      // its own Mac value alongside the merged flag.
      if (other.manualMac_ != null) {
        if (manualMac_ == null) {
          ManualMac = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        ManualMac.MergeFrom(other.ManualMac);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.lastLsFallBack_ != null) {
        if (lastLsFallBack_ == null) {
          LastLsFallBack = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastLsFallBack.MergeFrom(other.LastLsFallBack);
      }
      if (other.buildNumber_ != null) {
        if (buildNumber_ == null) {
          BuildNumber = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        BuildNumber.MergeFrom(other.BuildNumber);
      }
      // Version, BuildNumber and ServiceVersion are three unrelated NullableString fields. A merge
      // can leave them from different sources when other sets only some of them.
      if (other.version_ != null) {
        if (version_ == null) {
          Version = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Version.MergeFrom(other.Version);
      }
      // DalteLorVersion and LastDalteLor are merged separately here. LastDalteLorThroughRelay and
      // LastDalteLorDirect, much later, are further independent blocks.
      if (other.dalteLorVersion_ != null) {
        if (dalteLorVersion_ == null) {
          DalteLorVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DalteLorVersion.MergeFrom(other.DalteLorVersion);
      }
      if (other.lastDalteLor_ != null) {
        if (lastDalteLor_ == null) {
          LastDalteLor = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastDalteLor.MergeFrom(other.LastDalteLor);
      }
      if (other.lastPerformanceScan_ != null) {
        if (lastPerformanceScan_ == null) {
          LastPerformanceScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastPerformanceScan.MergeFrom(other.LastPerformanceScan);
      }
      // ScannedBy is a NullableInt64, while ScannedByText further down is a NullableString. The
      // two are merged in separate blocks and are never cross-checked or derived from each other.
      if (other.scannedBy_ != null) {
        if (scannedBy_ == null) {
          ScannedBy = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        ScannedBy.MergeFrom(other.ScannedBy);
      }
      if (other.lastSccmScan_ != null) {
        if (lastSccmScan_ == null) {
          LastSccmScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastSccmScan.MergeFrom(other.LastSccmScan);
      }
      // HostTypeId here and HostTypeName near the end are merged independently, so the name need
      // not match the id after a merge.
      if (other.hostTypeId_ != null) {
        if (hostTypeId_ == null) {
          HostTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HostTypeId.MergeFrom(other.HostTypeId);
      }
      if (other.lastAssetRadarScan_ != null) {
        if (lastAssetRadarScan_ == null) {
          LastAssetRadarScan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastAssetRadarScan.MergeFrom(other.LastAssetRadarScan);
      }
      // CloudId is a plain string wrapper. The cloud-related message fields further down, such as
      // CloudAssetCustom, PublicCloudProperties and PublicCloudCoreFields, have their own blocks
      // and do not read it.
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      if (other.assetKey_ != null) {
        if (assetKey_ == null) {
          AssetKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetKey.MergeFrom(other.AssetKey);
      }
      if (other.ipLocationKey_ != null) {
        if (ipLocationKey_ == null) {
          IpLocationKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpLocationKey.MergeFrom(other.IpLocationKey);
      }
      if (other.assetTypeKey_ != null) {
        if (assetTypeKey_ == null) {
          AssetTypeKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetTypeKey.MergeFrom(other.AssetTypeKey);
      }
      // From here most fields hold larger nested messages rather than single-value wrappers. They
      // go through the same pattern, so how deep a merge goes is decided entirely by each nested
      // type's MergeFrom, called once for every field that other has set.
      if (other.awsContainer_ != null) {
        if (awsContainer_ == null) {
          AwsContainer = new global::Ralvorix.Asset.GRPC.NullableAwsContainer();
        }
        AwsContainer.MergeFrom(other.AwsContainer);
      }
      if (other.chromeOs_ != null) {
        if (chromeOs_ == null) {
          ChromeOs = new global::Ralvorix.Asset.GRPC.NullableChromeOs();
        }
        ChromeOs.MergeFrom(other.ChromeOs);
      }
      if (other.vmwareServer_ != null) {
        if (vmwareServer_ == null) {
          VmwareServer = new global::Ralvorix.Asset.GRPC.NullableVmwareServer();
        }
        VmwareServer.MergeFrom(other.VmwareServer);
      }
      if (other.vmwareVCenter_ != null) {
        if (vmwareVCenter_ == null) {
          VmwareVCenter = new global::Ralvorix.Asset.GRPC.NullableVmwareVCenter();
        }
        VmwareVCenter.MergeFrom(other.VmwareVCenter);
      }
      if (other.adComputer_ != null) {
        if (adComputer_ == null) {
          AdComputer = new global::Ralvorix.Asset.GRPC.NullableAdComputer();
        }
        AdComputer.MergeFrom(other.AdComputer);
      }
      // List-like fields such as AntiViruses sit inside one Nullable...List message, so presence
      // is decided for the wrapper as a whole. If other holds a wrapper with no entries, this side
      // still gets an empty wrapper created and merged.
      if (other.antiViruses_ != null) {
        if (antiViruses_ == null) {
          AntiViruses = new global::Ralvorix.Asset.GRPC.NullableAntiVirusList();
        }
        AntiViruses.MergeFrom(other.AntiViruses);
      }
      if (other.assetCustom_ != null) {
        if (assetCustom_ == null) {
          AssetCustom = new global::Ralvorix.Asset.GRPC.NullableAssetCustom();
        }
        AssetCustom.MergeFrom(other.AssetCustom);
      }
      // AssetGroupLinks shares its wrapper type with CloudAssetGroupLinks below. Each block reads
      // only its own field of other, so entries never cross between the two fields during a merge.
      if (other.assetGroupLinks_ != null) {
        if (assetGroupLinks_ == null) {
          AssetGroupLinks = new global::Ralvorix.Asset.GRPC.NullableAssetGroupLinkList();
        }
        AssetGroupLinks.MergeFrom(other.AssetGroupLinks);
      }
      if (other.assetMacAddresses_ != null) {
        if (assetMacAddresses_ == null) {
          AssetMacAddresses = new global::Ralvorix.Asset.GRPC.NullableAssetMacAddressList();
        }
        AssetMacAddresses.MergeFrom(other.AssetMacAddresses);
      }
      if (other.autoruns_ != null) {
        if (autoruns_ == null) {
          Autoruns = new global::Ralvorix.Asset.GRPC.NullableAutorunList();
        }
        Autoruns.MergeFrom(other.Autoruns);
      }
      if (other.baseBoards_ != null) {
        if (baseBoards_ == null) {
          BaseBoards = new global::Ralvorix.Asset.GRPC.NullableBaseBoardList();
        }
        BaseBoards.MergeFrom(other.BaseBoards);
      }
      if (other.batteries_ != null) {
        if (batteries_ == null) {
          Batteries = new global::Ralvorix.Asset.GRPC.NullableBatteryList();
        }
        Batteries.MergeFrom(other.Batteries);
      }
      if (other.bioses_ != null) {
        if (bioses_ == null) {
          Bioses = new global::Ralvorix.Asset.GRPC.NullableBiosList();
        }
        Bioses.MergeFrom(other.Bioses);
      }
      // Each hardware and configuration list from here on is created lazily, only when other has
      // that list set. A message that never receives one of these lists through a merge keeps a
      // null field rather than an empty wrapper.
      if (other.bootConfigurations_ != null) {
        if (bootConfigurations_ == null) {
          BootConfigurations = new global::Ralvorix.Asset.GRPC.NullableBootConfigurationList();
        }
        BootConfigurations.MergeFrom(other.BootConfigurations);
      }
      if (other.buses_ != null) {
        if (buses_ == null) {
          Buses = new global::Ralvorix.Asset.GRPC.NullableBusList();
        }
        Buses.MergeFrom(other.Buses);
      }
      if (other.cdromDrives_ != null) {
        if (cdromDrives_ == null) {
          CdromDrives = new global::Ralvorix.Asset.GRPC.NullableCdromDriveList();
        }
        CdromDrives.MergeFrom(other.CdromDrives);
      }
      if (other.codecFiles_ != null) {
        if (codecFiles_ == null) {
          CodecFiles = new global::Ralvorix.Asset.GRPC.NullableCodecFileList();
        }
        CodecFiles.MergeFrom(other.CodecFiles);
      }
      if (other.comApplications_ != null) {
        if (comApplications_ == null) {
          ComApplications = new global::Ralvorix.Asset.GRPC.NullableComApplicationList();
        }
        ComApplications.MergeFrom(other.ComApplications);
      }
      if (other.componentCategories_ != null) {
        if (componentCategories_ == null) {
          ComponentCategories = new global::Ralvorix.Asset.GRPC.NullableComponentCategoryList();
        }
        ComponentCategories.MergeFrom(other.ComponentCategories);
      }
      if (other.computerSystemProducts_ != null) {
        if (computerSystemProducts_ == null) {
          ComputerSystemProducts = new global::Ralvorix.Asset.GRPC.NullableComputerSystemProductList();
        }
        ComputerSystemProducts.MergeFrom(other.ComputerSystemProducts);
      }
      // ComputerSystems and ComputerSystemProducts have distinct wrapper types, and each is merged
      // only from the field of the same name in other.
      if (other.computerSystems_ != null) {
        if (computerSystems_ == null) {
          ComputerSystems = new global::Ralvorix.Asset.GRPC.NullableComputerSystemList();
        }
        ComputerSystems.MergeFrom(other.ComputerSystems);
      }
      // DComApplications is a different field and wrapper type from ComApplications above. The two
      // are never combined, even though their names differ only in the prefix.
      if (other.dComApplications_ != null) {
        if (dComApplications_ == null) {
          DComApplications = new global::Ralvorix.Asset.GRPC.NullableDComApplicationList();
        }
        DComApplications.MergeFrom(other.DComApplications);
      }
      if (other.desktopMonitors_ != null) {
        if (desktopMonitors_ == null) {
          DesktopMonitors = new global::Ralvorix.Asset.GRPC.NullableDesktopMonitorList();
        }
        DesktopMonitors.MergeFrom(other.DesktopMonitors);
      }
      if (other.desktops_ != null) {
        if (desktops_ == null) {
          Desktops = new global::Ralvorix.Asset.GRPC.NullableDesktopList();
        }
        Desktops.MergeFrom(other.Desktops);
      }
      // DiskDrives, DiskPartitions and Disks are three separate wrappers merged one after another.
      // The order has no effect on the result because no block reads a field that another block
      // writes.
      if (other.diskDrives_ != null) {
        if (diskDrives_ == null) {
          DiskDrives = new global::Ralvorix.Asset.GRPC.NullableDiskDriveList();
        }
        DiskDrives.MergeFrom(other.DiskDrives);
      }
      if (other.diskPartitions_ != null) {
        if (diskPartitions_ == null) {
          DiskPartitions = new global::Ralvorix.Asset.GRPC.NullableDiskPartitionList();
        }
        DiskPartitions.MergeFrom(other.DiskPartitions);
      }
      if (other.disks_ != null) {
        if (disks_ == null) {
          Disks = new global::Ralvorix.Asset.GRPC.NullableDiskList();
        }
        Disks.MergeFrom(other.Disks);
      }
      if (other.displayConfigurations_ != null) {
        if (displayConfigurations_ == null) {
          DisplayConfigurations = new global::Ralvorix.Asset.GRPC.NullableDisplayConfigurationList();
        }
        DisplayConfigurations.MergeFrom(other.DisplayConfigurations);
      }
      if (other.displayControllerConfigurations_ != null) {
        if (displayControllerConfigurations_ == null) {
          DisplayControllerConfigurations = new global::Ralvorix.Asset.GRPC.NullableDisplayControllerConfigurationList();
        }
        DisplayControllerConfigurations.MergeFrom(other.DisplayControllerConfigurations);
      }
      if (other.encryptableVolumes_ != null) {
        if (encryptableVolumes_ == null) {
          EncryptableVolumes = new global::Ralvorix.Asset.GRPC.NullableEncryptableVolumeList();
        }
        EncryptableVolumes.MergeFrom(other.EncryptableVolumes);
      }
      // Errors is merged like any other list wrapper. Errors from other are folded in through
      // NullableErrorList.MergeFrom and do not stop the rest of the method from running.
      if (other.errors_ != null) {
        if (errors_ == null) {
          Errors = new global::Ralvorix.Asset.GRPC.NullableErrorList();
        }
        Errors.MergeFrom(other.Errors);
      }
      if (other.features_ != null) {
        if (features_ == null) {
          Features = new global::Ralvorix.Asset.GRPC.NullableFeatureList();
        }
        Features.MergeFrom(other.Features);
      }
      if (other.fileProperties_ != null) {
        if (fileProperties_ == null) {
          FileProperties = new global::Ralvorix.Asset.GRPC.NullableFilePropertyList();
        }
        FileProperties.MergeFrom(other.FileProperties);
      }
      if (other.ideControllers_ != null) {
        if (ideControllers_ == null) {
          IdeControllers = new global::Ralvorix.Asset.GRPC.NullableIdeControllerList();
        }
        IdeControllers.MergeFrom(other.IdeControllers);
      }
      // The four Ie... list wrappers are each merged on their own. IebHos is used exactly as
      // named.
      if (other.ieActiveXes_ != null) {
        if (ieActiveXes_ == null) {
          IeActiveXes = new global::Ralvorix.Asset.GRPC.NullableIeActiveXList();
        }
        IeActiveXes.MergeFrom(other.IeActiveXes);
      }
      if (other.ieBars_ != null) {
        if (ieBars_ == null) {
          IeBars = new global::Ralvorix.Asset.GRPC.NullableIeBarList();
        }
        IeBars.MergeFrom(other.IeBars);
      }
      if (other.iebHos_ != null) {
        if (iebHos_ == null) {
          IebHos = new global::Ralvorix.Asset.GRPC.NullableIebHoList();
        }
        IebHos.MergeFrom(other.IebHos);
      }
      if (other.ieExtensions_ != null) {
        if (ieExtensions_ == null) {
          IeExtensions = new global::Ralvorix.Asset.GRPC.NullableIeExtensionList();
        }
        IeExtensions.MergeFrom(other.IeExtensions);
      }
      if (other.infraredDevices_ != null) {
        if (infraredDevices_ == null) {
          InfraredDevices = new global::Ralvorix.Asset.GRPC.NullableInfraredDeviceList();
        }
        InfraredDevices.MergeFrom(other.InfraredDevices);
      }
      if (other.keyboards_ != null) {
        if (keyboards_ == null) {
          Keyboards = new global::Ralvorix.Asset.GRPC.NullableKeyboardList();
        }
        Keyboards.MergeFrom(other.Keyboards);
      }
      // LastScans here and OtLastScans further down have different wrapper types and are merged
      // separately. Neither one feeds the other.
      if (other.lastScans_ != null) {
        if (lastScans_ == null) {
          LastScans = new global::Ralvorix.Asset.GRPC.NullableLastScanList();
        }
        LastScans.MergeFrom(other.LastScans);
      }
      // The Linux... wrappers from here to LinuxVolumes are merged in sequence, and all but
      // LinuxSystem are lists. Further Linux lists (LinuxPhysicalProcessors, LinuxUsers,
      // LinuxGroups, LinuxUserGroupMemberships, LinuxVolumeGroups, LinuxPhysicalHardDisks) come
      // much later, in their own blocks.
      if (other.linuxBaseBoards_ != null) {
        if (linuxBaseBoards_ == null) {
          LinuxBaseBoards = new global::Ralvorix.Asset.GRPC.NullableLinuxBaseBoardList();
        }
        LinuxBaseBoards.MergeFrom(other.LinuxBaseBoards);
      }
      if (other.linuxBioses_ != null) {
        if (linuxBioses_ == null) {
          LinuxBioses = new global::Ralvorix.Asset.GRPC.NullableLinuxBiosList();
        }
        LinuxBioses.MergeFrom(other.LinuxBioses);
      }
      if (other.linuxEnclosures_ != null) {
        if (linuxEnclosures_ == null) {
          LinuxEnclosures = new global::Ralvorix.Asset.GRPC.NullableLinuxEnclosureList();
        }
        LinuxEnclosures.MergeFrom(other.LinuxEnclosures);
      }
      if (other.linuxGraphicsCards_ != null) {
        if (linuxGraphicsCards_ == null) {
          LinuxGraphicsCards = new global::Ralvorix.Asset.GRPC.NullableLinuxGraphicsCardList();
        }
        LinuxGraphicsCards.MergeFrom(other.LinuxGraphicsCards);
      }
      if (other.linuxHardDisks_ != null) {
        if (linuxHardDisks_ == null) {
          LinuxHardDisks = new global::Ralvorix.Asset.GRPC.NullableLinuxHardDiskList();
        }
        LinuxHardDisks.MergeFrom(other.LinuxHardDisks);
      }
      if (other.linuxMemoryControllers_ != null) {
        if (linuxMemoryControllers_ == null) {
          LinuxMemoryControllers = new global::Ralvorix.Asset.GRPC.NullableLinuxMemoryControllerList();
        }
        LinuxMemoryControllers.MergeFrom(other.LinuxMemoryControllers);
      }
      if (other.linuxMemoryDevices_ != null) {
        if (linuxMemoryDevices_ == null) {
          LinuxMemoryDevices = new global::Ralvorix.Asset.GRPC.NullableLinuxMemoryDeviceList();
        }
        LinuxMemoryDevices.MergeFrom(other.LinuxMemoryDevices);
      }
      if (other.linuxMemoryModules_ != null) {
        if (linuxMemoryModules_ == null) {
          LinuxMemoryModules = new global::Ralvorix.Asset.GRPC.NullableLinuxMemoryModuleList();
        }
        LinuxMemoryModules.MergeFrom(other.LinuxMemoryModules);
      }
      if (other.linuxNetworkDetections_ != null) {
        if (linuxNetworkDetections_ == null) {
          LinuxNetworkDetections = new global::Ralvorix.Asset.GRPC.NullableLinuxNetworkDetectionList();
        }
        LinuxNetworkDetections.MergeFrom(other.LinuxNetworkDetections);
      }
      if (other.linuxOpticalDrives_ != null) {
        if (linuxOpticalDrives_ == null) {
          LinuxOpticalDrives = new global::Ralvorix.Asset.GRPC.NullableLinuxOpticalDriveList();
        }
        LinuxOpticalDrives.MergeFrom(other.LinuxOpticalDrives);
      }
      if (other.linuxPciCards_ != null) {
        if (linuxPciCards_ == null) {
          LinuxPciCards = new global::Ralvorix.Asset.GRPC.NullableLinuxPciCardList();
        }
        LinuxPciCards.MergeFrom(other.LinuxPciCards);
      }
      if (other.linuxProcessors_ != null) {
        if (linuxProcessors_ == null) {
          LinuxProcessors = new global::Ralvorix.Asset.GRPC.NullableLinuxProcessorList();
        }
        LinuxProcessors.MergeFrom(other.LinuxProcessors);
      }
      if (other.linuxSoundCards_ != null) {
        if (linuxSoundCards_ == null) {
          LinuxSoundCards = new global::Ralvorix.Asset.GRPC.NullableLinuxSoundCardList();
        }
        LinuxSoundCards.MergeFrom(other.LinuxSoundCards);
      }
      // LinuxSystem is a single nested message, not a list. A set LinuxSystem in other is merged
      // into this one's object, field handling being up to NullableLinuxSystem.MergeFrom.
      if (other.linuxSystem_ != null) {
        if (linuxSystem_ == null) {
          LinuxSystem = new global::Ralvorix.Asset.GRPC.NullableLinuxSystem();
        }
        LinuxSystem.MergeFrom(other.LinuxSystem);
      }
      if (other.linuxVolumes_ != null) {
        if (linuxVolumes_ == null) {
          LinuxVolumes = new global::Ralvorix.Asset.GRPC.NullableLinuxVolumeList();
        }
        LinuxVolumes.MergeFrom(other.LinuxVolumes);
      }
      if (other.localUserGroups_ != null) {
        if (localUserGroups_ == null) {
          LocalUserGroups = new global::Ralvorix.Asset.GRPC.NullableLocalUserGroupList();
        }
        LocalUserGroups.MergeFrom(other.LocalUserGroups);
      }
      if (other.logonInfos_ != null) {
        if (logonInfos_ == null) {
          LogonInfos = new global::Ralvorix.Asset.GRPC.NullableLogonInfoList();
        }
        LogonInfos.MergeFrom(other.LogonInfos);
      }
      // DalteLorAsset is a single nested message, separate from the DalteLor version and timestamp
      // strings above.
      if (other.dalteLorAsset_ != null) {
        if (dalteLorAsset_ == null) {
          DalteLorAsset = new global::Ralvorix.Asset.GRPC.NullableDalteLorAsset();
        }
        DalteLorAsset.MergeFrom(other.DalteLorAsset);
      }
      // The Mac... wrappers from here through MacPartitions are merged in order. MacosInfo is the
      // only single-message field among them; the rest are lists. MacSataControllers,
      // MacGraphicsCards and MacNvmExpress come later.
      if (other.macDiscBurnings_ != null) {
        if (macDiscBurnings_ == null) {
          MacDiscBurnings = new global::Ralvorix.Asset.GRPC.NullableMacDiscBurningList();
        }
        MacDiscBurnings.MergeFrom(other.MacDiscBurnings);
      }
      if (other.macDisplays_ != null) {
        if (macDisplays_ == null) {
          MacDisplays = new global::Ralvorix.Asset.GRPC.NullableMacDisplayList();
        }
        MacDisplays.MergeFrom(other.MacDisplays);
      }
      if (other.macFirewires_ != null) {
        if (macFirewires_ == null) {
          MacFirewires = new global::Ralvorix.Asset.GRPC.NullableMacFirewireList();
        }
        MacFirewires.MergeFrom(other.MacFirewires);
      }
      if (other.macHwOverviews_ != null) {
        if (macHwOverviews_ == null) {
          MacHwOverviews = new global::Ralvorix.Asset.GRPC.NullableMacHwOverviewList();
        }
        MacHwOverviews.MergeFrom(other.MacHwOverviews);
      }
      if (other.macMemories_ != null) {
        if (macMemories_ == null) {
          MacMemories = new global::Ralvorix.Asset.GRPC.NullableMacMemoryList();
        }
        MacMemories.MergeFrom(other.MacMemories);
      }
      if (other.macNetworks_ != null) {
        if (macNetworks_ == null) {
          MacNetworks = new global::Ralvorix.Asset.GRPC.NullableMacNetworkList();
        }
        MacNetworks.MergeFrom(other.MacNetworks);
      }
      if (other.macNetworkVolumes_ != null) {
        if (macNetworkVolumes_ == null) {
          MacNetworkVolumes = new global::Ralvorix.Asset.GRPC.NullableMacNetworkVolumeList();
        }
        MacNetworkVolumes.MergeFrom(other.MacNetworkVolumes);
      }
      // MacosInfo is a single nested message, so there is at most one object here to merge into.
      if (other.macosInfo_ != null) {
        if (macosInfo_ == null) {
          MacosInfo = new global::Ralvorix.Asset.GRPC.NullableMacosInfo();
        }
        MacosInfo.MergeFrom(other.MacosInfo);
      }
      if (other.macPartitions_ != null) {
        if (macPartitions_ == null) {
          MacPartitions = new global::Ralvorix.Asset.GRPC.NullableMacPartitionList();
        }
        MacPartitions.MergeFrom(other.MacPartitions);
      }
      if (other.mappedDrives_ != null) {
        if (mappedDrives_ == null) {
          MappedDrives = new global::Ralvorix.Asset.GRPC.NullableMappedDriveList();
        }
        MappedDrives.MergeFrom(other.MappedDrives);
      }
      if (other.monitors_ != null) {
        if (monitors_ == null) {
          Monitors = new global::Ralvorix.Asset.GRPC.NullableMonitorList();
        }
        Monitors.MergeFrom(other.Monitors);
      }
      if (other.networkAdapters_ != null) {
        if (networkAdapters_ == null) {
          NetworkAdapters = new global::Ralvorix.Asset.GRPC.NullableNetworkAdapterList();
        }
        NetworkAdapters.MergeFrom(other.NetworkAdapters);
      }
      if (other.networkClients_ != null) {
        if (networkClients_ == null) {
          NetworkClients = new global::Ralvorix.Asset.GRPC.NullableNetworkClientList();
        }
        NetworkClients.MergeFrom(other.NetworkClients);
      }
      if (other.networks_ != null) {
        if (networks_ == null) {
          Networks = new global::Ralvorix.Asset.GRPC.NullableNetworkList();
        }
        Networks.MergeFrom(other.Networks);
      }
      // OidData is a list wrapper despite its singular name, using NullableOidDataList.
      if (other.oidData_ != null) {
        if (oidData_ == null) {
          OidData = new global::Ralvorix.Asset.GRPC.NullableOidDataList();
        }
        OidData.MergeFrom(other.OidData);
      }
      if (other.onBoardDevices_ != null) {
        if (onBoardDevices_ == null) {
          OnBoardDevices = new global::Ralvorix.Asset.GRPC.NullableOnBoardDeviceList();
        }
        OnBoardDevices.MergeFrom(other.OnBoardDevices);
      }
      // OperatingSystemRecoveryConfigurations and OperatingSystems are separate wrappers. The
      // Windows... string and number fields near the end are merged independently of both.
      if (other.operatingSystemRecoveryConfigurations_ != null) {
        if (operatingSystemRecoveryConfigurations_ == null) {
          OperatingSystemRecoveryConfigurations = new global::Ralvorix.Asset.GRPC.NullableOperatingSystemRecoveryConfigurationList();
        }
        OperatingSystemRecoveryConfigurations.MergeFrom(other.OperatingSystemRecoveryConfigurations);
      }
      if (other.operatingSystems_ != null) {
        if (operatingSystems_ == null) {
          OperatingSystems = new global::Ralvorix.Asset.GRPC.NullableOperatingSystemList();
        }
        OperatingSystems.MergeFrom(other.OperatingSystems);
      }
      if (other.pageFiles_ != null) {
        if (pageFiles_ == null) {
          PageFiles = new global::Ralvorix.Asset.GRPC.NullablePageFileList();
        }
        PageFiles.MergeFrom(other.PageFiles);
      }
      if (other.parallelPorts_ != null) {
        if (parallelPorts_ == null) {
          ParallelPorts = new global::Ralvorix.Asset.GRPC.NullableParallelPortList();
        }
        ParallelPorts.MergeFrom(other.ParallelPorts);
      }
      if (other.pcmciaControllers_ != null) {
        if (pcmciaControllers_ == null) {
          PcmciaControllers = new global::Ralvorix.Asset.GRPC.NullablePcmciaControllerList();
        }
        PcmciaControllers.MergeFrom(other.PcmciaControllers);
      }
      if (other.physicalMemories_ != null) {
        if (physicalMemories_ == null) {
          PhysicalMemories = new global::Ralvorix.Asset.GRPC.NullablePhysicalMemoryList();
        }
        PhysicalMemories.MergeFrom(other.PhysicalMemories);
      }
      if (other.physicalMemoryArrays_ != null) {
        if (physicalMemoryArrays_ == null) {
          PhysicalMemoryArrays = new global::Ralvorix.Asset.GRPC.NullablePhysicalMemoryArrayList();
        }
        PhysicalMemoryArrays.MergeFrom(other.PhysicalMemoryArrays);
      }
      if (other.pointingDevices_ != null) {
        if (pointingDevices_ == null) {
          PointingDevices = new global::Ralvorix.Asset.GRPC.NullablePointingDeviceList();
        }
        PointingDevices.MergeFrom(other.PointingDevices);
      }
      if (other.portableBatteries_ != null) {
        if (portableBatteries_ == null) {
          PortableBatteries = new global::Ralvorix.Asset.GRPC.NullablePortableBatteryList();
        }
        PortableBatteries.MergeFrom(other.PortableBatteries);
      }
      if (other.portConnectors_ != null) {
        if (portConnectors_ == null) {
          PortConnectors = new global::Ralvorix.Asset.GRPC.NullablePortConnectorList();
        }
        PortConnectors.MergeFrom(other.PortConnectors);
      }
      if (other.potsModems_ != null) {
        if (potsModems_ == null) {
          PotsModems = new global::Ralvorix.Asset.GRPC.NullablePotsModemList();
        }
        PotsModems.MergeFrom(other.PotsModems);
      }
      if (other.printers_ != null) {
        if (printers_ == null) {
          Printers = new global::Ralvorix.Asset.GRPC.NullablePrinterList();
        }
        Printers.MergeFrom(other.Printers);
      }
      if (other.processes_ != null) {
        if (processes_ == null) {
          Processes = new global::Ralvorix.Asset.GRPC.NullableProcessList();
        }
        Processes.MergeFrom(other.Processes);
      }
      if (other.processors_ != null) {
        if (processors_ == null) {
          Processors = new global::Ralvorix.Asset.GRPC.NullableProcessorList();
        }
        Processors.MergeFrom(other.Processors);
      }
      // Registries and QuickFixEngineerings follow the same lazy-create-then-merge steps. Their
      // relative order matters to nothing, since each block names only its own field.
      if (other.registries_ != null) {
        if (registries_ == null) {
          Registries = new global::Ralvorix.Asset.GRPC.NullableRegistryList();
        }
        Registries.MergeFrom(other.Registries);
      }
      if (other.quickFixEngineerings_ != null) {
        if (quickFixEngineerings_ == null) {
          QuickFixEngineerings = new global::Ralvorix.Asset.GRPC.NullableQuickFixEngineeringList();
        }
        QuickFixEngineerings.MergeFrom(other.QuickFixEngineerings);
      }
      if (other.serialNumbers_ != null) {
        if (serialNumbers_ == null) {
          SerialNumbers = new global::Ralvorix.Asset.GRPC.NullableSerialNumberList();
        }
        SerialNumbers.MergeFrom(other.SerialNumbers);
      }
      if (other.serialports_ != null) {
        if (serialports_ == null) {
          Serialports = new global::Ralvorix.Asset.GRPC.NullableSerialportList();
        }
        Serialports.MergeFrom(other.Serialports);
      }
      if (other.services_ != null) {
        if (services_ == null) {
          Services = new global::Ralvorix.Asset.GRPC.NullableServiceList();
        }
        Services.MergeFrom(other.Services);
      }
      if (other.shares_ != null) {
        if (shares_ == null) {
          Shares = new global::Ralvorix.Asset.GRPC.NullableShareList();
        }
        Shares.MergeFrom(other.Shares);
      }
      if (other.snmpInfos_ != null) {
        if (snmpInfos_ == null) {
          SnmpInfos = new global::Ralvorix.Asset.GRPC.NullableSnmpInfoList();
        }
        SnmpInfos.MergeFrom(other.SnmpInfos);
      }
      if (other.scsiControllers_ != null) {
        if (scsiControllers_ == null) {
          ScsiControllers = new global::Ralvorix.Asset.GRPC.NullableScsiControllerList();
        }
        ScsiControllers.MergeFrom(other.ScsiControllers);
      }
      // Software is a separate list from StandardizedSoftwares, ScannedSoftwares and the two
      // ...Names lists near the end. None of them is rebuilt from another during a merge.
      if (other.software_ != null) {
        if (software_ == null) {
          Software = new global::Ralvorix.Asset.GRPC.NullableSoftwareList();
        }
        Software.MergeFrom(other.Software);
      }
      if (other.soundDevices_ != null) {
        if (soundDevices_ == null) {
          SoundDevices = new global::Ralvorix.Asset.GRPC.NullableSoundDeviceList();
        }
        SoundDevices.MergeFrom(other.SoundDevices);
      }
      if (other.systemEnclosures_ != null) {
        if (systemEnclosures_ == null) {
          SystemEnclosures = new global::Ralvorix.Asset.GRPC.NullableSystemEnclosureList();
        }
        SystemEnclosures.MergeFrom(other.SystemEnclosures);
      }
      if (other.tapeDrives_ != null) {
        if (tapeDrives_ == null) {
          TapeDrives = new global::Ralvorix.Asset.GRPC.NullableTapeDriveList();
        }
        TapeDrives.MergeFrom(other.TapeDrives);
      }
      if (other.tonerInformations_ != null) {
        if (tonerInformations_ == null) {
          TonerInformations = new global::Ralvorix.Asset.GRPC.NullableTonerInformationList();
        }
        TonerInformations.MergeFrom(other.TonerInformations);
      }
      if (other.tpms_ != null) {
        if (tpms_ == null) {
          Tpms = new global::Ralvorix.Asset.GRPC.NullableTpmList();
        }
        Tpms.MergeFrom(other.Tpms);
      }
      // Ups holds a single NullableUps message rather than a list, unlike most fields in this
      // stretch.
      if (other.ups_ != null) {
        if (ups_ == null) {
          Ups = new global::Ralvorix.Asset.GRPC.NullableUps();
        }
        Ups.MergeFrom(other.Ups);
      }
      if (other.usbControllers_ != null) {
        if (usbControllers_ == null) {
          UsbControllers = new global::Ralvorix.Asset.GRPC.NullableUsbControllerList();
        }
        UsbControllers.MergeFrom(other.UsbControllers);
      }
      if (other.usbDevices_ != null) {
        if (usbDevices_ == null) {
          UsbDevices = new global::Ralvorix.Asset.GRPC.NullableUsbDeviceList();
        }
        UsbDevices.MergeFrom(other.UsbDevices);
      }
      if (other.userInGroups_ != null) {
        if (userInGroups_ == null) {
          UserInGroups = new global::Ralvorix.Asset.GRPC.NullableUserInGroupList();
        }
        UserInGroups.MergeFrom(other.UserInGroups);
      }
      if (other.users_ != null) {
        if (users_ == null) {
          Users = new global::Ralvorix.Asset.GRPC.NullableUserList();
        }
        Users.MergeFrom(other.Users);
      }
      if (other.videoControllers_ != null) {
        if (videoControllers_ == null) {
          VideoControllers = new global::Ralvorix.Asset.GRPC.NullableVideoControllerList();
        }
        VideoControllers.MergeFrom(other.VideoControllers);
      }
      if (other.volumes_ != null) {
        if (volumes_ == null) {
          Volumes = new global::Ralvorix.Asset.GRPC.NullableVolumeList();
        }
        Volumes.MergeFrom(other.Volumes);
      }
      if (other.warranties_ != null) {
        if (warranties_ == null) {
          Warranties = new global::Ralvorix.Asset.GRPC.NullableWarrantyList();
        }
        Warranties.MergeFrom(other.Warranties);
      }
      if (other.winSats_ != null) {
        if (winSats_ == null) {
          WinSats = new global::Ralvorix.Asset.GRPC.NullableWinSatList();
        }
        WinSats.MergeFrom(other.WinSats);
      }
      // AssetTypeName and HostTypeName are merged as strings in their own right. They are not
      // looked up from AssetTypeId or HostTypeId.
      if (other.assetTypeName_ != null) {
        if (assetTypeName_ == null) {
          AssetTypeName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetTypeName.MergeFrom(other.AssetTypeName);
      }
      if (other.hostTypeName_ != null) {
        if (hostTypeName_ == null) {
          HostTypeName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HostTypeName.MergeFrom(other.HostTypeName);
      }
      // The Windows... block of fields is merged field by field: four string wrappers, then
      // WindowsOSCodeNumeric as a NullableInt64. The numeric code is not derived from OsCodeId
      // near the top.
      if (other.windowsOperatingSystemId_ != null) {
        if (windowsOperatingSystemId_ == null) {
          WindowsOperatingSystemId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WindowsOperatingSystemId.MergeFrom(other.WindowsOperatingSystemId);
      }
      if (other.windowsName_ != null) {
        if (windowsName_ == null) {
          WindowsName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WindowsName.MergeFrom(other.WindowsName);
      }
      if (other.windowsImage_ != null) {
        if (windowsImage_ == null) {
          WindowsImage = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WindowsImage.MergeFrom(other.WindowsImage);
      }
      if (other.windowsSortOrder_ != null) {
        if (windowsSortOrder_ == null) {
          WindowsSortOrder = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WindowsSortOrder.MergeFrom(other.WindowsSortOrder);
      }
      if (other.windowsOSCodeNumeric_ != null) {
        if (windowsOSCodeNumeric_ == null) {
          WindowsOSCodeNumeric = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        WindowsOSCodeNumeric.MergeFrom(other.WindowsOSCodeNumeric);
      }
      // IpNumeric is a NullableInt64 merged on its own. It is not computed from the IpAddress
      // string, so after a merge the two can disagree if other set only one of them.
      if (other.ipNumeric_ != null) {
        if (ipNumeric_ == null) {
          IpNumeric = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        IpNumeric.MergeFrom(other.IpNumeric);
      }
      if (other.asServerKey_ != null) {
        if (asServerKey_ == null) {
          AsServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AsServerKey.MergeFrom(other.AsServerKey);
      }
      if (other.windowsClusterNode_ != null) {
        if (windowsClusterNode_ == null) {
          WindowsClusterNode = new global::Ralvorix.Asset.GRPC.NullableWindowsClusterNode();
        }
        WindowsClusterNode.MergeFrom(other.WindowsClusterNode);
      }
      if (other.environments_ != null) {
        if (environments_ == null) {
          Environments = new global::Ralvorix.Asset.GRPC.NullableEnvironmentList();
        }
        Environments.MergeFrom(other.Environments);
      }
      // StandardizedSoftwares and ScannedSoftwares share the NullableNormalizedSoftwareInfoList
      // type but stay separate. Each is merged only from the field of the same name in other.
      if (other.standardizedSoftwares_ != null) {
        if (standardizedSoftwares_ == null) {
          StandardizedSoftwares = new global::Ralvorix.Asset.GRPC.NullableNormalizedSoftwareInfoList();
        }
        StandardizedSoftwares.MergeFrom(other.StandardizedSoftwares);
      }
      if (other.scannedSoftwares_ != null) {
        if (scannedSoftwares_ == null) {
          ScannedSoftwares = new global::Ralvorix.Asset.GRPC.NullableNormalizedSoftwareInfoList();
        }
        ScannedSoftwares.MergeFrom(other.ScannedSoftwares);
      }
      // CloudAssetGroupLinks reuses NullableAssetGroupLinkList, the type of AssetGroupLinks. It is
      // still merged only from other.CloudAssetGroupLinks.
      if (other.cloudAssetGroupLinks_ != null) {
        if (cloudAssetGroupLinks_ == null) {
          CloudAssetGroupLinks = new global::Ralvorix.Asset.GRPC.NullableAssetGroupLinkList();
        }
        CloudAssetGroupLinks.MergeFrom(other.CloudAssetGroupLinks);
      }
      if (other.assetDomainKey_ != null) {
        if (assetDomainKey_ == null) {
          AssetDomainKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetDomainKey.MergeFrom(other.AssetDomainKey);
      }
      // PnpSignedDrivers, PrinterDrivers and SystemDrivers are three independent driver lists,
      // each created here only when other has it set.
      if (other.pnpSignedDrivers_ != null) {
        if (pnpSignedDrivers_ == null) {
          PnpSignedDrivers = new global::Ralvorix.Asset.GRPC.NullablePnpSignedDriverList();
        }
        PnpSignedDrivers.MergeFrom(other.PnpSignedDrivers);
      }
      if (other.printerDrivers_ != null) {
        if (printerDrivers_ == null) {
          PrinterDrivers = new global::Ralvorix.Asset.GRPC.NullablePrinterDriverList();
        }
        PrinterDrivers.MergeFrom(other.PrinterDrivers);
      }
      if (other.systemDrivers_ != null) {
        if (systemDrivers_ == null) {
          SystemDrivers = new global::Ralvorix.Asset.GRPC.NullableSystemDriverList();
        }
        SystemDrivers.MergeFrom(other.SystemDrivers);
      }
      if (other.linuxPhysicalProcessors_ != null) {
        if (linuxPhysicalProcessors_ == null) {
          LinuxPhysicalProcessors = new global::Ralvorix.Asset.GRPC.NullableLinuxPhysicalProcessorList();
        }
        LinuxPhysicalProcessors.MergeFrom(other.LinuxPhysicalProcessors);
      }
      if (other.linuxUsers_ != null) {
        if (linuxUsers_ == null) {
          LinuxUsers = new global::Ralvorix.Asset.GRPC.NullableLinuxUserList();
        }
        LinuxUsers.MergeFrom(other.LinuxUsers);
      }
      if (other.linuxGroups_ != null) {
        if (linuxGroups_ == null) {
          LinuxGroups = new global::Ralvorix.Asset.GRPC.NullableLinuxGroupList();
        }
        LinuxGroups.MergeFrom(other.LinuxGroups);
      }
      if (other.linuxUserGroupMemberships_ != null) {
        if (linuxUserGroupMemberships_ == null) {
          LinuxUserGroupMemberships = new global::Ralvorix.Asset.GRPC.NullableLinuxUserGroupMembershipList();
        }
        LinuxUserGroupMemberships.MergeFrom(other.LinuxUserGroupMemberships);
      }
      if (other.certificateLocations_ != null) {
        if (certificateLocations_ == null) {
          CertificateLocations = new global::Ralvorix.Asset.GRPC.NullableCertificateLocationList();
        }
        CertificateLocations.MergeFrom(other.CertificateLocations);
      }
      if (other.linuxVolumeGroups_ != null) {
        if (linuxVolumeGroups_ == null) {
          LinuxVolumeGroups = new global::Ralvorix.Asset.GRPC.NullableLinuxVolumeGroupList();
        }
        LinuxVolumeGroups.MergeFrom(other.LinuxVolumeGroups);
      }
      if (other.linuxPhysicalHardDisks_ != null) {
        if (linuxPhysicalHardDisks_ == null) {
          LinuxPhysicalHardDisks = new global::Ralvorix.Asset.GRPC.NullableLinuxPhysicalHardDiskList();
        }
        LinuxPhysicalHardDisks.MergeFrom(other.LinuxPhysicalHardDisks);
      }
      // LastDalteLorThroughRelay and LastDalteLorDirect are merged independently of each other and
      // of LastDalteLor above. This method does not recompute one from the others.
      if (other.lastDalteLorThroughRelay_ != null) {
        if (lastDalteLorThroughRelay_ == null) {
          LastDalteLorThroughRelay = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastDalteLorThroughRelay.MergeFrom(other.LastDalteLorThroughRelay);
      }
      if (other.lastDalteLorDirect_ != null) {
        if (lastDalteLorDirect_ == null) {
          LastDalteLorDirect = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastDalteLorDirect.MergeFrom(other.LastDalteLorDirect);
      }
      // MonitorData is a single nested message, distinct from the Monitors and DesktopMonitors
      // list wrappers earlier.
      if (other.monitorData_ != null) {
        if (monitorData_ == null) {
          MonitorData = new global::Ralvorix.Asset.GRPC.NullableMonitorData();
        }
        MonitorData.MergeFrom(other.MonitorData);
      }
      if (other.otData_ != null) {
        if (otData_ == null) {
          OtData = new global::Ralvorix.Asset.GRPC.NullableOTData();
        }
        OtData.MergeFrom(other.OtData);
      }
      // RecognitionInfo, Modules and OtLastScans are merged in turn, each through its own type's
      // MergeFrom.
      if (other.recognitionInfo_ != null) {
        if (recognitionInfo_ == null) {
          RecognitionInfo = new global::Ralvorix.Asset.GRPC.NullableRecognitionInfo();
        }
        RecognitionInfo.MergeFrom(other.RecognitionInfo);
      }
      if (other.modules_ != null) {
        if (modules_ == null) {
          Modules = new global::Ralvorix.Asset.GRPC.NullableModuleList();
        }
        Modules.MergeFrom(other.Modules);
      }
      if (other.otLastScans_ != null) {
        if (otLastScans_ == null) {
          OtLastScans = new global::Ralvorix.Asset.GRPC.NullableOTLastScanList();
        }
        OtLastScans.MergeFrom(other.OtLastScans);
      }
      // StandardizedSoftwareNames and ScannedSoftwaresNames share
      // NullableNormalizedSoftwareNamesInfoList. The names follow the field names exactly; the
      // second field is ScannedSoftwaresNames as written.
      if (other.standardizedSoftwareNames_ != null) {
        if (standardizedSoftwareNames_ == null) {
          StandardizedSoftwareNames = new global::Ralvorix.Asset.GRPC.NullableNormalizedSoftwareNamesInfoList();
        }
        StandardizedSoftwareNames.MergeFrom(other.StandardizedSoftwareNames);
      }
      if (other.scannedSoftwaresNames_ != null) {
        if (scannedSoftwaresNames_ == null) {
          ScannedSoftwaresNames = new global::Ralvorix.Asset.GRPC.NullableNormalizedSoftwareNamesInfoList();
        }
        ScannedSoftwaresNames.MergeFrom(other.ScannedSoftwaresNames);
      }
      if (other.cloudAssetCustom_ != null) {
        if (cloudAssetCustom_ == null) {
          CloudAssetCustom = new global::Ralvorix.Asset.GRPC.NullableCloudAssetCustom();
        }
        CloudAssetCustom.MergeFrom(other.CloudAssetCustom);
      }
      // CreatedBy uses NullableAssetCreatedBy and is merged like the other nested messages. If
      // other sets it, this Asset's CreatedBy is combined with other's rather than left alone.
      if (other.createdBy_ != null) {
        if (createdBy_ == null) {
          CreatedBy = new global::Ralvorix.Asset.GRPC.NullableAssetCreatedBy();
        }
        CreatedBy.MergeFrom(other.CreatedBy);
      }
      // PublicCloudProperties is a Google.Protobuf Any. In Any's merge, a non-empty type URL or
      // value in other replaces this one's, and the packed bytes are not merged as messages.
      // Example: this holds type A with bytes X and other holds type B with bytes Y; the result
      // holds B and Y.
      if (other.publicCloudProperties_ != null) {
        if (publicCloudProperties_ == null) {
          PublicCloudProperties = new global::Google.Protobuf.WellKnownTypes.Any();
        }
        PublicCloudProperties.MergeFrom(other.PublicCloudProperties);
      }
      // ScannedByText is merged as a NullableString, separately from the NullableInt64 ScannedBy.
      if (other.scannedByText_ != null) {
        if (scannedByText_ == null) {
          ScannedByText = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ScannedByText.MergeFrom(other.ScannedByText);
      }
      // EnvironmentId and EnvironmentName are merged in separate blocks, and the Environments list
      // earlier is a third, unrelated field.
      if (other.environmentId_ != null) {
        if (environmentId_ == null) {
          EnvironmentId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        EnvironmentId.MergeFrom(other.EnvironmentId);
      }
      if (other.cloudProvider_ != null) {
        if (cloudProvider_ == null) {
          CloudProvider = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudProvider.MergeFrom(other.CloudProvider);
      }
      if (other.regionId_ != null) {
        if (regionId_ == null) {
          RegionId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        RegionId.MergeFrom(other.RegionId);
      }
      // Taxonomy and Category are merged independently, with no check that they are consistent.
      if (other.taxonomy_ != null) {
        if (taxonomy_ == null) {
          Taxonomy = new global::Ralvorix.Asset.GRPC.NullableAssetTaxonomy();
        }
        Taxonomy.MergeFrom(other.Taxonomy);
      }
      if (other.environmentName_ != null) {
        if (environmentName_ == null) {
          EnvironmentName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        EnvironmentName.MergeFrom(other.EnvironmentName);
      }
      if (other.category_ != null) {
        if (category_ == null) {
          Category = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Category.MergeFrom(other.Category);
      }
      // Sources is a NullableEntitySourcePathList merged like the other list wrappers.
      if (other.sources_ != null) {
        if (sources_ == null) {
          Sources = new global::Ralvorix.Asset.GRPC.NullableEntitySourcePathList();
        }
        Sources.MergeFrom(other.Sources);
      }
      // Unlike every other field here, tag_ has no null test and no created instance. Add inserts
      // other's entries into this message's existing collection, so repeated merges accumulate
      // tags here instead of replacing them. This step sits between the Sources and
      // PublicCloudCoreFields blocks, and no other block reads tag_.
      tag_.Add(other.tag_);
      // PublicCloudCoreFields is a plain message type, not a Nullable wrapper, yet it follows the
      // same steps: create an empty instance if this side lacks one, then merge other's into it.
      if (other.publicCloudCoreFields_ != null) {
        if (publicCloudCoreFields_ == null) {
          PublicCloudCoreFields = new global::Ralvorix.Asset.GRPC.PublicCloudCoreFields();
        }
        PublicCloudCoreFields.MergeFrom(other.PublicCloudCoreFields);
      }
      // ScanGeoLocInfo is a single nested message, merged only when other has it set.
      if (other.scanGeoLocInfo_ != null) {
        if (scanGeoLocInfo_ == null) {
          ScanGeoLocInfo = new global::Ralvorix.Asset.GRPC.NullableScanGeoLocInfo();
        }
        ScanGeoLocInfo.MergeFrom(other.ScanGeoLocInfo);
      }
      // LastseenCredentials, LasttriedCredentials and LasttriggeredCredentials are merged
      // independently of LastSeen, LastTried and LastTriggered near the top. Their spelling is
      // used as written.
      if (other.lastseenCredentials_ != null) {
        if (lastseenCredentials_ == null) {
          LastseenCredentials = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastseenCredentials.MergeFrom(other.LastseenCredentials);
      }
      if (other.lasttriedCredentials_ != null) {
        if (lasttriedCredentials_ == null) {
          LasttriedCredentials = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LasttriedCredentials.MergeFrom(other.LasttriedCredentials);
      }
      if (other.lasttriggeredCredentials_ != null) {
        if (lasttriggeredCredentials_ == null) {
          LasttriggeredCredentials = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LasttriggeredCredentials.MergeFrom(other.LasttriggeredCredentials);
      }
      // DataProcessors is a list wrapper separate from Processors, LinuxProcessors and the single
      // Processor string.
      if (other.dataProcessors_ != null) {
        if (dataProcessors_ == null) {
          DataProcessors = new global::Ralvorix.Asset.GRPC.NullableDataProcessorList();
        }
        DataProcessors.MergeFrom(other.DataProcessors);
      }
      if (other.macSataControllers_ != null) {
        if (macSataControllers_ == null) {
          MacSataControllers = new global::Ralvorix.Asset.GRPC.NullableMacSataControllerList();
        }
        MacSataControllers.MergeFrom(other.MacSataControllers);
      }
      if (other.macGraphicsCards_ != null) {
        if (macGraphicsCards_ == null) {
          MacGraphicsCards = new global::Ralvorix.Asset.GRPC.NullableMacGraphicsCardList();
        }
        MacGraphicsCards.MergeFrom(other.MacGraphicsCards);
      }
      // MacNvmExpress holds a single NullableMacNvmExpress, not a list, unlike MacSataControllers
      // and MacGraphicsCards just above.
      if (other.macNvmExpress_ != null) {
        if (macNvmExpress_ == null) {
          MacNvmExpress = new global::Ralvorix.Asset.GRPC.NullableMacNvmExpress();
        }
        MacNvmExpress.MergeFrom(other.MacNvmExpress);
      }
      // UserDisplayName, UserFirstName and UserLastName are merged one by one. A display name is
      // not rebuilt from the first and last names, so a merge can leave them from different
      // sources.
      if (other.userDisplayName_ != null) {
        if (userDisplayName_ == null) {
          UserDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserDisplayName.MergeFrom(other.UserDisplayName);
      }
      if (other.userFirstName_ != null) {
        if (userFirstName_ == null) {
          UserFirstName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserFirstName.MergeFrom(other.UserFirstName);
      }
      if (other.userLastName_ != null) {
        if (userLastName_ == null) {
          UserLastName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserLastName.MergeFrom(other.UserLastName);
      }
      // SccmServer and SccmAsset are separate nested messages, also unrelated to the LastSccmScan
      // string earlier.
      if (other.sccmServer_ != null) {
        if (sccmServer_ == null) {
          SccmServer = new global::Ralvorix.Asset.GRPC.NullableSccmServer();
        }
        SccmServer.MergeFrom(other.SccmServer);
      }
      if (other.sccmAsset_ != null) {
        if (sccmAsset_ == null) {
          SccmAsset = new global::Ralvorix.Asset.GRPC.NullableSccmAsset();
        }
        SccmAsset.MergeFrom(other.SccmAsset);
      }
      // The guest and server messages for each virtualization type are separate fields, as are the
      // three Citrix... messages below. Each is merged only from its namesake in other.
      if (other.vmwareGuest_ != null) {
        if (vmwareGuest_ == null) {
          VmwareGuest = new global::Ralvorix.Asset.GRPC.NullableVmwareGuest();
        }
        VmwareGuest.MergeFrom(other.VmwareGuest);
      }
      if (other.hyperVGuest_ != null) {
        if (hyperVGuest_ == null) {
          HyperVGuest = new global::Ralvorix.Asset.GRPC.NullableHyperVGuest();
        }
        HyperVGuest.MergeFrom(other.HyperVGuest);
      }
      if (other.hyperVServer_ != null) {
        if (hyperVServer_ == null) {
          HyperVServer = new global::Ralvorix.Asset.GRPC.NullableHyperVServer();
        }
        HyperVServer.MergeFrom(other.HyperVServer);
      }
      // SqlServers uses NullableSqlserverList, spelled as shown, and is merged like the other list
      // wrappers.
      if (other.sqlServers_ != null) {
        if (sqlServers_ == null) {
          SqlServers = new global::Ralvorix.Asset.GRPC.NullableSqlserverList();
        }
        SqlServers.MergeFrom(other.SqlServers);
      }
      // Upn and UserSid are string wrappers merged independently of UserName and UserDomain near
      // the top.
      if (other.upn_ != null) {
        if (upn_ == null) {
          Upn = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Upn.MergeFrom(other.Upn);
      }
      if (other.userSid_ != null) {
        if (userSid_ == null) {
          UserSid = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserSid.MergeFrom(other.UserSid);
      }
      if (other.citrixGuest_ != null) {
        if (citrixGuest_ == null) {
          CitrixGuest = new global::Ralvorix.Asset.GRPC.NullableCitrixGuest();
        }
        CitrixGuest.MergeFrom(other.CitrixGuest);
      }
      if (other.citrixHost_ != null) {
        if (citrixHost_ == null) {
          CitrixHost = new global::Ralvorix.Asset.GRPC.NullableCitrixHost();
        }
        CitrixHost.MergeFrom(other.CitrixHost);
      }
      if (other.citrixPool_ != null) {
        if (citrixPool_ == null) {
          CitrixPool = new global::Ralvorix.Asset.GRPC.NullableCitrixPool();
        }
        CitrixPool.MergeFrom(other.CitrixPool);
      }
      if (other.intuneDevice_ != null) {
        if (intuneDevice_ == null) {
          IntuneDevice = new global::Ralvorix.Asset.GRPC.NullableIntuneDevice();
        }
        IntuneDevice.MergeFrom(other.IntuneDevice);
      }
      if (other.aiDetections_ != null) {
        if (aiDetections_ == null) {
          AiDetections = new global::Ralvorix.Asset.GRPC.NullableAiDetectionList();
        }
        AiDetections.MergeFrom(other.AiDetections);
      }
      // IsLicensed and IsBillable are NullableBool wrappers merged separately. Neither value is
      // computed from the other or from any other field here.
      if (other.isLicensed_ != null) {
        if (isLicensed_ == null) {
          IsLicensed = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsLicensed.MergeFrom(other.IsLicensed);
      }
      if (other.isBillable_ != null) {
        if (isBillable_ == null) {
          IsBillable = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsBillable.MergeFrom(other.IsBillable);
      }
      if (other.snmpDeviceInfo_ != null) {
        if (snmpDeviceInfo_ == null) {
          SnmpDeviceInfo = new global::Ralvorix.Asset.GRPC.NullableSnmpDeviceInfo();
        }
        SnmpDeviceInfo.MergeFrom(other.SnmpDeviceInfo);
      }
      // AirWatchDevice is the last nested field. After this block every message field of other
      // that was set has been merged, leaving only the unknown fields.
      if (other.airWatchDevice_ != null) {
        if (airWatchDevice_ == null) {
          AirWatchDevice = new global::Ralvorix.Asset.GRPC.NullableAirWatchDevice();
        }
        AirWatchDevice.MergeFrom(other.AirWatchDevice);
      }
      // UnknownFieldSet.MergeFrom returns the set to keep, which is a new object when this message
      // had none and other has some. The result must therefore be stored back. This carries over
      // data that other parsed but this class has no field for, so it is not lost when the merged
      // message is serialized again.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
  }

  #endregion

}

#endregion Designer generated code
