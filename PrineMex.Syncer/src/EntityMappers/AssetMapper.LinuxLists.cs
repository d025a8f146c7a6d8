/*
 * Converts loosely typed collections of Linux inventory records into typed list messages from the
 * referenced gRPC namespaces. Each method follows the same path: cast the dynamic input to
 * IEnumerable<object>, map every element with the matching single-record converter elsewhere in
 * AssetMapper, and add the results to a new list's Items. The methods share no state and need no
 * call order. Adding a new record kind means copying this pattern with the new list type and its
 * per-item converter.
 */
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Configuration.GRPC;
using PrineMex.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The input must be an object sequence at runtime; a null input or a value that does not
        /// cast to IEnumerable&lt;object&gt; throws here, not in the per-item converter.
        /// </summary>
        private static LinuxBaseBoardList DynamicToLinuxBaseBoardList(dynamic entities)
        {
            // A new list is built on every call, so callers never share or append to an earlier
            // result.
            LinuxBaseBoardList linuxBaseBoardList = new LinuxBaseBoardList();
            // Select is lazy, so DynamicToLinuxBaseBoard runs for each element only when Items.Add
            // walks the sequence, and a failure on any element surfaces from this call.
            linuxBaseBoardList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxBaseBoard(e)));
            // An empty input returns a list with zero items rather than null.
            return linuxBaseBoardList;
        }
        /// <summary>
        /// Elements keep their input order, because Select yields them in sequence; three input
        /// records give three Items in the same order.
        /// </summary>
        private static LinuxBiosList DynamicToLinuxBiosList(dynamic entities)
        {
            LinuxBiosList linuxBiosList = new LinuxBiosList();
            // Duplicate records are not merged; each input element becomes its own entry.
            linuxBiosList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxBios(e)));
            return linuxBiosList;
        }
        /// <summary>
        /// Like the other list builders, this casts before mapping, so a single record passed in
        /// place of a collection fails at the cast.
        /// </summary>
        private static LinuxEnclosureList DynamicToLinuxEnclosureList(dynamic entities)
        {
            LinuxEnclosureList linuxEnclosureList = new LinuxEnclosureList();
            linuxEnclosureList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxEnclosure(e)));
            return linuxEnclosureList;
        }
        /// <summary>
        /// Only the per-item converter differs from the builders above; the cast, mapping and add
        /// steps are identical.
        /// </summary>
        private static LinuxGraphicsCardList DynamicToLinuxGraphicsCardList(dynamic entities)
        {
            LinuxGraphicsCardList linuxGraphicsCardList = new LinuxGraphicsCardList();
            linuxGraphicsCardList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxGraphicsCard(e)));
            return linuxGraphicsCardList;
        }
        /// <summary>
        /// Group records are mapped one to one, so a source with five groups yields five Items.
        /// </summary>
        private static LinuxGroupList DynamicToLinuxGroupList(dynamic entities)
        {
            LinuxGroupList linuxGroupList = new LinuxGroupList();
            linuxGroupList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxGroup(e)));
            return linuxGroupList;
        }
        /// <summary>
        /// The list holds only what DynamicToLinuxHardDisk produces for each element; this method
        /// adds no filtering.
        /// </summary>
        private static LinuxHardDiskList DynamicToLinuxHardDiskList(dynamic entities)
        {
            LinuxHardDiskList linuxHardDiskList = new LinuxHardDiskList();
            linuxHardDiskList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxHardDisk(e)));
            return linuxHardDiskList;
        }
        /// <summary>
        /// The three memory builders here follow the same steps and differ only in the record type
        /// each element is converted to.
        /// </summary>
        private static LinuxMemoryControllerList DynamicToLinuxMemoryControllerList(dynamic entities)
        {
            LinuxMemoryControllerList linuxMemoryControllerList = new LinuxMemoryControllerList();
            linuxMemoryControllerList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxMemoryController(e)));
            return linuxMemoryControllerList;
        }
        private static LinuxMemoryDeviceList DynamicToLinuxMemoryDeviceList(dynamic entities)
        {
            LinuxMemoryDeviceList linuxMemoryDeviceList = new LinuxMemoryDeviceList();
            linuxMemoryDeviceList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxMemoryDevice(e)));
            return linuxMemoryDeviceList;
        }
        private static LinuxMemoryModuleList DynamicToLinuxMemoryModuleList(dynamic entities)
        {
            LinuxMemoryModuleList linuxMemoryModuleList = new LinuxMemoryModuleList();
            linuxMemoryModuleList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxMemoryModule(e)));
            return linuxMemoryModuleList;
        }
        /// <summary>
        /// The per-item converter receives each element typed as object, because the cast fixes the
        /// sequence element type before Select runs.
        /// </summary>
        private static LinuxNetworkDetectionList DynamicToLinuxNetworkDetectionList(dynamic entities)
        {
            LinuxNetworkDetectionList linuxNetworkDetectionList = new LinuxNetworkDetectionList();
            linuxNetworkDetectionList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxNetworkDetection(e)));
            return linuxNetworkDetectionList;
        }
        private static LinuxOpticalDriveList DynamicToLinuxOpticalDriveList(dynamic entities)
        {
            LinuxOpticalDriveList linuxOpticalDriveList = new LinuxOpticalDriveList();
            linuxOpticalDriveList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxOpticalDrive(e)));
            return linuxOpticalDriveList;
        }
        /// <summary>
        /// An element the per-item converter cannot handle stops the whole list; no partial list is
        /// returned.
        /// </summary>
        private static LinuxPciCardList DynamicToLinuxPciCardList(dynamic entities)
        {
            LinuxPciCardList linuxPciCardList = new LinuxPciCardList();
            linuxPciCardList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxPciCard(e)));
            return linuxPciCardList;
        }
        /// <summary>
        /// Processor and physical processor records are built by separate methods with separate
        /// converters, so an input sequence is mapped by only one of them.
        /// </summary>
        private static LinuxProcessorList DynamicToLinuxProcessorList(dynamic entities)
        {
            LinuxProcessorList linuxProcessorList = new LinuxProcessorList();
            linuxProcessorList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxProcessor(e)));
            return linuxProcessorList;
        }
        private static LinuxPhysicalProcessorList DynamicToLinuxPhysicalProcessorList(dynamic entities)
        {
            LinuxPhysicalProcessorList linuxPhysicalProcessorList = new LinuxPhysicalProcessorList();
            linuxPhysicalProcessorList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxPhysicalProcessor(e)));
            return linuxPhysicalProcessorList;
        }
        private static LinuxSoundCardList DynamicToLinuxSoundCardList(dynamic entities)
        {
            LinuxSoundCardList linuxSoundCardList = new LinuxSoundCardList();
            linuxSoundCardList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxSoundCard(e)));
            return linuxSoundCardList;
        }
        /// <summary>
        /// Memberships are converted as independent records; this method does not check them
        /// against any user or group list.
        /// </summary>
        private static LinuxUserGroupMembershipList DynamicToLinuxUserGroupMembershipList(dynamic entities)
        {
            LinuxUserGroupMembershipList linuxUserGroupMembershipList = new LinuxUserGroupMembershipList();
            linuxUserGroupMembershipList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxUserGroupMembership(e)));
            return linuxUserGroupMembershipList;
        }
        /// <summary>
        /// User records are mapped in input order with no lookup into the group or membership
        /// lists.
        /// </summary>
        private static LinuxUserList DynamicToLinuxUserList(dynamic entities)
        {
            LinuxUserList linuxUserList = new LinuxUserList();
            linuxUserList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxUser(e)));
            return linuxUserList;
        }
        /// <summary>
        /// The volume builders from here down each handle one record kind; no method links a volume
        /// group to its logical or physical volumes.
        /// </summary>
        private static LinuxVolumeGroupList DynamicToLinuxVolumeGroupList(dynamic entities)
        {
            LinuxVolumeGroupList linuxVolumeGroupList = new LinuxVolumeGroupList();
            linuxVolumeGroupList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxVolumeGroup(e)));
            return linuxVolumeGroupList;
        }
        private static LinuxLogicalVolumeList DynamicToLinuxLogicalVolumeList(dynamic entities)
        {
            LinuxLogicalVolumeList linuxLogicalVolumeList = new LinuxLogicalVolumeList();
            linuxLogicalVolumeList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxLogicalVolume(e)));
            return linuxLogicalVolumeList;
        }
        /// <summary>
        /// Physical volumes and physical hard disks use separate list types even though their
        /// builders are shaped the same.
        /// </summary>
        private static LinuxPhysicalVolumeList DynamicToLinuxPhysicalVolumeList(dynamic entities)
        {
            LinuxPhysicalVolumeList linuxPhysicalVolumeList = new LinuxPhysicalVolumeList();
            linuxPhysicalVolumeList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxPhysicalVolume(e)));
            return linuxPhysicalVolumeList;
        }
        private static LinuxPhysicalHardDiskList DynamicToLinuxPhysicalHardDiskList(dynamic entities)
        {
            LinuxPhysicalHardDiskList linuxPhysicalHardDiskList = new LinuxPhysicalHardDiskList();
            linuxPhysicalHardDiskList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxPhysicalHardDisk(e)));
            return linuxPhysicalHardDiskList;
        }
        /// <summary>
        /// Same cast, map and add sequence as above; an empty input gives an empty Items
        /// collection.
        /// </summary>
        private static LinuxVolumeList DynamicToLinuxVolumeList(dynamic entities)
        {
            LinuxVolumeList linuxVolumeList = new LinuxVolumeList();
            linuxVolumeList.Items.Add(
                 ((IEnumerable<object>)entities).Select(e => DynamicToLinuxVolume(e)));
            // Returns the newly built list, which holds exactly the mapped input elements.
            return linuxVolumeList;
        }
    }
}
