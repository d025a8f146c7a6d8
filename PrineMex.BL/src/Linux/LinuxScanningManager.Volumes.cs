/*
 * Syncs an asset's stored Linux volumes, volume groups (with their logical and physical volumes)
 * and file infos with the latest scan result. Each Process method first checks IsSectionScanned.
 * If the section holds items, it calls the matching Save method. If the section was scanned but is
 * empty, DeleteSectionByAssetId clears the asset's stored rows. The Save methods open one context
 * over the given connection and load the asset's existing rows. They match incoming items by key
 * (Path for volumes, Name for the rest), update matches through the Map methods, add unmatched
 * items, remove stored rows the scan no longer reports, and commit once with SaveChanges. Any
 * exception while saving is logged and not rethrown.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Linux;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.Linux
{
    public partial class LinuxScanningManager : ILinuxScanningManager
    {
        #region Volumes

        public void ProcessVolumesInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Processing volumes", LoggingType.Diagnostic);

            // When the section was not scanned, the method returns before touching the database,
            // so stored volumes are kept. Deletion happens only for a section that was scanned and
            // came back empty.
            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.Volumes), LinuxSection.Volumes))
                return;

            if (!linuxScanResult.Volumes.IsNullOrEmpty())
            {
                SaveVolumes(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
                // Returning here keeps the delete below from running after a successful or failed
                // save.
                return;
            }

            // A scanned section with a null or empty Volumes list removes every stored volume for
            // the asset.
            DeleteSectionByAssetId(assetId, sqlCon, volumeRepository, LinuxSection.Volumes);
        }

        /// <summary>
        /// ProcessVolumesInfo passes its assetId as f and its lastChangeDateTime as t, so every
        /// added or updated row is stamped with that asset and time.
        /// </summary>
        private void SaveVolumes(LinuxScanResult e, int f, IDbConnection s, DateTime t)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Detected volumes, updating...", LoggingType.Diagnostic);
            try
            {
                // Every add, update and removal below goes through this one context and is
                // committed by the single SaveChanges at the end. An exception before that point
                // skips the commit.
                using (var context = dbContextFactory.Create(s, 1729, "ProcessVolumesInfo", "LinuxScanningManager.cs"))
                {
                    var newVolumes = e.Volumes;

                    var existingVolumes = volumeRepository.GetByAssetId(f, context);

                    // This is a working copy of the stored rows. Each volume matched by the scan
                    // is taken out of it, so what remains is exactly the set to delete. Example:
                    // stored /dev/sda1 and /dev/sdb1, scan reports /dev/sda1 and /dev/sdc1. Then
                    // sda1 is updated, sdc1 is added and sdb1 is left here for removal.
                    var volumesToDelete = existingVolumes.ToList();

                    foreach (var volume in newVolumes)
                    {
                        // Matching uses plain string equality on Path, so paths differing only in
                        // case count as different volumes. If the scan lists one Path twice, the
                        // second pass finds no copy left in volumesToDelete. First then throws,
                        // and the catch below logs it before SaveChanges runs.
                        if (existingVolumes.Any(x => x.Path == volume.Path))
                        {
                            volumesToDelete.Remove(volumesToDelete.First(x => x.Path == volume.Path));

                            // MapVolume changes the loaded entity in place and returns that same
                            // object, so the update is applied to the row fetched above.
                            var db = MapVolume(existingVolumes.First(x => x.Path == volume.Path), volume, f, t);

                            volumeRepository.UpdateNoSave(db, context);
                        }
                        else
                        {
                            // Unmatched scan objects are stored as they are, after being stamped
                            // with the asset id and change time.
                            volume.AssetId = f;
                            volume.LastChanged = t;
                            volumeRepository.AddNoSave(volume, context);
                        }
                    }

                    volumeRepository.RemoveMultiple(volumesToDelete, context);

                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                // Only the innermost exception is logged. The error is swallowed, so
                // ProcessVolumesInfo returns normally after a failed save.
                Logger.LogSection(LogSection.Linux, LogLevel.Error, exc.GetInnermostException(), null, LoggingType.Diagnostic);
            }
        }

        /// <summary>
        /// Each text field is overwritten only when the incoming value is neither null nor empty,
        /// while AssetId and LastChanged are always set. Example: stored Label "data" with scanned
        /// Label "" keeps "data", while a scanned Size "20G" replaces the stored size.
        /// </summary>
        public static LinuxVolume MapVolume(LinuxVolume savedVolume, LinuxVolume volume, int assetId,
            DateTime lastChangeDateTime)
        {
            savedVolume.AssetId = assetId;
            savedVolume.Type = string.IsNullOrEmpty(volume.Type) ? savedVolume.Type : volume.Type;
            savedVolume.Size = string.IsNullOrEmpty(volume.Size) ? savedVolume.Size : volume.Size;
            savedVolume.Mounted = string.IsNullOrEmpty(volume.Mounted) ? savedVolume.Mounted : volume.Mounted;
            savedVolume.Path = string.IsNullOrEmpty(volume.Path) ? savedVolume.Path : volume.Path;
            savedVolume.MountPoint = string.IsNullOrEmpty(volume.MountPoint) ? savedVolume.MountPoint : volume.MountPoint;
            savedVolume.Label = string.IsNullOrEmpty(volume.Label) ? savedVolume.Label : volume.Label;
            savedVolume.LastChanged = lastChangeDateTime;

            return savedVolume;
        }

        #endregion

        #region VolumeGroups

        public void ProcessVolumeGroupsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Processing volumes groups", LoggingType.Diagnostic);

            // Same rule as for volumes: an unscanned section leaves stored groups untouched.
            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.VolumeGroups), LinuxSection.VolumeGroups))
                return;

            if (!linuxScanResult.VolumeGroups.IsNullOrEmpty())
            {
                SaveVolumeGroups(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
                return;
            }

            // A scanned but empty VolumeGroups list deletes all of the asset's stored groups.
            DeleteSectionByAssetId(assetId, sqlCon, volumeGroupRepository, LinuxSection.VolumeGroups);
        }

        private void SaveVolumeGroups(LinuxScanResult e, int f, IDbConnection s, DateTime t)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Detected volume groups, updating...", LoggingType.Diagnostic);
            try
            {
                using (var context = dbContextFactory.Create(s, 1802, "ProcessVolumeGroupsInfo", "LinuxScanningManager.cs"))
                {
                    var newVolumeGroups = e.VolumeGroups;

                    var existingVolumesGroups = volumeGroupRepository.GetByAssetId(f, context);

                    // Leftovers after matching by Name are the groups the scan no longer reports.
                    // They are removed just before SaveChanges.
                    var volumeGroupsToDelete = existingVolumesGroups.ToList();

                    foreach (var volumeGroup in newVolumeGroups)
                    {
                        if (existingVolumesGroups.Any(x => x.Name == volumeGroup.Name))
                        {
                            volumeGroupsToDelete.Remove(volumeGroupsToDelete.First(x => x.Name == volumeGroup.Name));

                            var currentVolumeGroup = existingVolumesGroups.First(x => x.Name == volumeGroup.Name);

                            // updatedVolumeGroup is the same object as currentVolumeGroup, because
                            // MapVolumeGroup returns its first argument. So child changes made
                            // below are on the entity that gets updated.
                            var updatedVolumeGroup = MapVolumeGroup(currentVolumeGroup, volumeGroup, f, t);

                            // A null child list from the scan leaves the stored children alone. An
                            // empty list instead sends every stored child to deletion. The group's
                            // Id is passed so matched and new children are tied to this group.
                            if (volumeGroup.LogicalVolumes != null)
                                UpdateLogicalVolumes(currentVolumeGroup.LogicalVolumes, volumeGroup.LogicalVolumes, currentVolumeGroup.Id, t, context);
                            if (volumeGroup.PhysicalVolumes != null)
                                UpdatePhysicalVolumes(currentVolumeGroup.PhysicalVolumes, volumeGroup.PhysicalVolumes, currentVolumeGroup.Id, t, context);

                            volumeGroupRepository.UpdateNoSave(updatedVolumeGroup, context);
                        }
                        else
                        {
                            volumeGroup.AssetId = f;
                            volumeGroup.LastChanged = t;
                            // Children of a brand-new group get only LastChanged set here and are
                            // added together with the group.
                            volumeGroup.LogicalVolumes?.ForEach(x => x.LastChanged = t);
                            volumeGroup.PhysicalVolumes?.ForEach(x => x.LastChanged = t);

                            volumeGroupRepository.AddNoSave(volumeGroup, context);
                        }
                    }

                    volumeGroupRepository.RemoveMultiple(volumeGroupsToDelete, context);

                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, exc.GetInnermostException(), null, LoggingType.Diagnostic);
            }
        }

        public static LinuxVolumeGroup MapVolumeGroup(LinuxVolumeGroup savedVolumeGroup, LinuxVolumeGroup volumeGroup,
            int assetId, DateTime lastChangeDateTime)
        {
            savedVolumeGroup.AssetId = assetId;
            savedVolumeGroup.Name = string.IsNullOrEmpty(volumeGroup.Name) ? savedVolumeGroup.Name : volumeGroup.Name;
            savedVolumeGroup.Uuid = string.IsNullOrEmpty(volumeGroup.Uuid) ? savedVolumeGroup.Uuid : volumeGroup.Uuid;
            // Zero counts as not reported for the numeric fields. A scanned Free of 0 over a
            // stored 512 keeps 512, so a real value of zero cannot replace a non-zero stored one.
            savedVolumeGroup.Size = volumeGroup.Size == default(long) ? savedVolumeGroup.Size : volumeGroup.Size;
            savedVolumeGroup.Free = volumeGroup.Free == default(long) ? savedVolumeGroup.Free : volumeGroup.Free;
            savedVolumeGroup.Access = string.IsNullOrEmpty(volumeGroup.Access) ? savedVolumeGroup.Access : volumeGroup.Access;
            savedVolumeGroup.Status = string.IsNullOrEmpty(volumeGroup.Status) ? savedVolumeGroup.Status : volumeGroup.Status;
            savedVolumeGroup.Format = string.IsNullOrEmpty(volumeGroup.Format) ? savedVolumeGroup.Format : volumeGroup.Format;
            savedVolumeGroup.LastChanged = lastChangeDateTime;

            return savedVolumeGroup;
        }

        [CLSCompliant(false)]
        public void UpdateLogicalVolumes(List<LinuxLogicalVolume> savedLogicalVolumes,
            List<LinuxLogicalVolume> logicalVolumes, int volumeGroupId, DateTime lastChangeDateTime,
            IDbContext context)
        {
            // The copy is taken before any additions, so logical volumes added in the loop are
            // never in the delete list.
            var logicalVolumesToDelete = savedLogicalVolumes.ToList();

            foreach (var logicalVolume in logicalVolumes)
            {
                if (savedLogicalVolumes.Any(x => x.Name == logicalVolume.Name))
                {
                    // Matched names are taken out of the delete list; the rest are deleted at the
                    // end through the caller's context.
                    logicalVolumesToDelete.Remove(logicalVolumesToDelete.First(x => x.Name == logicalVolume.Name));

                    MapLogicalVolume(savedLogicalVolumes.First(x => x.Name == logicalVolume.Name), logicalVolume,
                        volumeGroupId, lastChangeDateTime);
                }
                else
                {
                    logicalVolume.VolumeGroupId = volumeGroupId;
                    logicalVolume.LastChanged = lastChangeDateTime;
                    // New logical volumes are appended to the stored group's own list rather than
                    // added through a repository call. This changes the list the caller passed in.
                    savedLogicalVolumes.Add(logicalVolume);
                }
            }

            // No SaveChanges here: deletions are only queued in the shared context and committed
            // by SaveVolumeGroups.
            volumeGroupRepository.DeleteLogicalVolumes(logicalVolumesToDelete, context);
        }

        public static void MapLogicalVolume(LinuxLogicalVolume savedLogicalVolume, LinuxLogicalVolume logicalVolume,
            int volumeGroupId, DateTime lastChangeDateTime)
        {
            savedLogicalVolume.VolumeGroupId = volumeGroupId;
            savedLogicalVolume.Name = string.IsNullOrEmpty(logicalVolume.Name) ? savedLogicalVolume.Name : logicalVolume.Name;
            savedLogicalVolume.Uuid = string.IsNullOrEmpty(logicalVolume.Uuid) ? savedLogicalVolume.Uuid : logicalVolume.Uuid;
            savedLogicalVolume.DeviceMapperPath = string.IsNullOrEmpty(logicalVolume.DeviceMapperPath) ? savedLogicalVolume.DeviceMapperPath : logicalVolume.DeviceMapperPath;
            savedLogicalVolume.Size = logicalVolume.Size == default(long) ? savedLogicalVolume.Size : logicalVolume.Size;
            savedLogicalVolume.BlockDevice = string.IsNullOrEmpty(logicalVolume.BlockDevice) ? savedLogicalVolume.BlockDevice : logicalVolume.BlockDevice;
            // CreationTime is nullable, and a null from the scan keeps the stored time.
            savedLogicalVolume.CreationTime = logicalVolume.CreationTime ?? savedLogicalVolume.CreationTime;
            savedLogicalVolume.LastChanged = lastChangeDateTime;
        }

        [CLSCompliant(false)]
        public void UpdatePhysicalVolumes(List<LinuxPhysicalVolume> savedPhysicalVolumes,
            List<LinuxPhysicalVolume> physicalVolumes, int volumeGroupId, DateTime lastChangeDateTime,
            IDbContext context)
        {
            // As with logical volumes, this copy holds only stored physical volumes, and whatever
            // the scan does not match by Name is deleted.
            var physicalVolumesToDelete = savedPhysicalVolumes.ToList();

            foreach (var physicalVolume in physicalVolumes)
            {
                if (savedPhysicalVolumes.Any(x => x.Name == physicalVolume.Name))
                {
                    physicalVolumesToDelete.Remove(physicalVolumesToDelete.First(x => x.Name == physicalVolume.Name));

                    MapPhysicalVolume(savedPhysicalVolumes.First(x => x.Name == physicalVolume.Name), physicalVolume,
                        volumeGroupId, lastChangeDateTime);
                }
                else
                {
                    physicalVolume.VolumeGroupId = volumeGroupId;
                    physicalVolume.LastChanged = lastChangeDateTime;
                    // Unmatched physical volumes join the stored group's list with the group's Id
                    // and change time set.
                    savedPhysicalVolumes.Add(physicalVolume);
                }
            }

            // Deletion is queued in the caller's context and committed by its SaveChanges.
            volumeGroupRepository.DeletePhysicalVolumes(physicalVolumesToDelete, context);
        }

        public static void MapPhysicalVolume(LinuxPhysicalVolume savedPhysicalVolume, LinuxPhysicalVolume physicalVolume,
            int volumeGroupId, DateTime lastChangeDateTime)
        {
            savedPhysicalVolume.VolumeGroupId = volumeGroupId;
            savedPhysicalVolume.Name = string.IsNullOrEmpty(physicalVolume.Name) ? savedPhysicalVolume.Name : physicalVolume.Name;
            savedPhysicalVolume.Uuid = string.IsNullOrEmpty(physicalVolume.Uuid) ? savedPhysicalVolume.Uuid : physicalVolume.Uuid;
            // Size, Free and Used treat 0 as missing. A reported 0 keeps the stored number, while
            // InUse follows the empty-string rule.
            savedPhysicalVolume.Size = physicalVolume.Size == default(long) ? savedPhysicalVolume.Size : physicalVolume.Size;
            savedPhysicalVolume.Free = physicalVolume.Free == default(long) ? savedPhysicalVolume.Free : physicalVolume.Free;
            savedPhysicalVolume.Used = physicalVolume.Used == default(long) ? savedPhysicalVolume.Used : physicalVolume.Used;
            savedPhysicalVolume.InUse = string.IsNullOrEmpty(physicalVolume.InUse) ? savedPhysicalVolume.InUse : physicalVolume.InUse;
            savedPhysicalVolume.LastChanged = lastChangeDateTime;
        }

        #endregion

        #region File Infos

        public void ProcessFileInfos(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Processing file infos", LoggingType.Diagnostic);

            // An unscanned FileInfos section returns before any save or delete.
            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.FileInfos), LinuxSection.FileInfos))
                return;

            if (!linuxScanResult.FileInfos.IsNullOrEmpty())
            {
                // Saving happens only when ShouldScanItem returns false for the
                // LinuxScanningSettling description and this scan method. In either case the
                // return below prevents the stored file infos from being deleted.
                if (!ShouldScanItem(WaitTimeType.LinuxScanningSettling.GetDescription(), scanMethod))
                    SaveFileInfos(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

                return;
            }

            // Reached only when the section was scanned and FileInfos is null or empty; all stored
            // file infos for the asset are then removed.
            DeleteSectionByAssetId(assetId, sqlCon, fileInfoRepository, LinuxSection.FileInfos);
        }

        private void SaveFileInfos(LinuxScanResult e, int f, IDbConnection s, DateTime t)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Debug, "Detected volume groups, updating...", LoggingType.Diagnostic);
            try
            {
                using (var context = dbContextFactory.Create(s, 1955, "ProcessFileInfos", "LinuxScanningManager.cs"))
                {
                    var newFileInfos = e.FileInfos;

                    var existingFileInfos = fileInfoRepository.GetByAssetId(f, context);

                    // Working copy for deletion: entries matched by Name are removed from it, and
                    // the rest are deleted before SaveChanges.
                    var fileInfosToDelete = existingFileInfos.ToList();

                    foreach (var fileInfo in newFileInfos)
                    {
                        // Name is the match key, so a renamed file shows up as one removal plus
                        // one addition.
                        if (existingFileInfos.Any(x => x.Name == fileInfo.Name))
                        {
                            fileInfosToDelete.Remove(fileInfosToDelete.First(x => x.Name == fileInfo.Name));

                            // The result of MapFileInfo is what gets passed to UpdateNoSave.
                            var db = MapFileInfo(existingFileInfos.First(x => x.Name == fileInfo.Name), fileInfo, f, t);

                            fileInfoRepository.UpdateNoSave(db, context);
                        }
                        else
                        {
                            fileInfo.AssetId = f;
                            fileInfo.LastChanged = t;
                            fileInfoRepository.AddNoSave(fileInfo, context);
                        }
                    }

                    fileInfoRepository.RemoveMultiple(fileInfosToDelete, context);

                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                // A failure is logged and swallowed, so ProcessFileInfos returns normally and
                // nothing from this call is committed.
                Logger.LogSection(LogSection.Linux, LogLevel.Error, exc.GetInnermostException(), null, LoggingType.Diagnostic);
            }
        }
        #endregion
    }
}
