/*
 * Reconciles what is stored for one asset with a fresh Linux scan, for user-group memberships and
 * physical hard disks. SyncUsersAndGroups derives the memberships the stored users and groups
 * imply, then deletes stored links no longer derived and inserts the new ones.
 * ProcessPhysicalHardDisksInfo returns early when the disk section was not scanned. Otherwise it
 * deletes all stored disks if the scan reported none, or matches scanned disks to stored ones:
 * matches are updated through MapPhysicalHardDisk, new disks added and unmatched ones removed. The
 * sync and delete methods each open their own context on the given connection and log any
 * exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL.Linux;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL.Linux
{
    public partial class LinuxScanningManager : ILinuxScanningManager
    {
        /// <summary>
        /// Memberships link stored row ids rather than host ids, so both user and group rows must
        /// already be stored for the asset before this runs.
        /// </summary>
        private void SyncUsersAndGroups(int assetId, IDbConnection sqlCon)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, $"Deleting unused users and groups", LoggingType.Scanning);
            try
            {
                using var context = dbContextFactory.Create(sqlCon);
                var users = userRepository.GetByAssetId(assetId, context, true);
                var groups = groupRepository.GetByAssetId(assetId, context, true);
                // A group's id on the host (GID) maps to its stored row's id, so the lookup for a
                // user's primary group throws when that group is not stored for the asset, which
                // aborts the sync before anything is deleted or inserted.
                var groupIdToGroupIdMap = groups.ToDictionary(g => g.GroupId, g => g.Id);
                // Stored memberships are keyed as "group row id->user row id", so group row 7 and
                // user row 12 give "7->12". ToDictionary throws on a repeated key, which also ends
                // the sync in the catch.
                var linuxUserGroupMemberships =
                    userGroupMembershipRepository.GetByAssetId(assetId, context, true)
                        .ToDictionary(m => $"{m.MemberGroupId}->{m.MemberUserId}",
                            m => new LinuxUserGroupMembership { MemberGroupId = m.MemberGroupId, MemberUserId = m.MemberUserId });
                // A group's members are listed by user name: each is looked up here to the stored
                // user's id; a name with no stored user throws KeyNotFoundException and ends the
                // whole sync in the catch below.
                var userOwnerGroupIdToUserIdMap = users.ToDictionary(u => u.UserName, u => u.Id);

                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, $"In db: {users.Count} users, {groups.Count} groups", LoggingType.Scanning);
                // Maps each derived key to its membership plus a flag telling whether that key is
                // already stored. A user whose primary group also lists them yields the same key
                // twice; the second write overwrites the first, so only one row is inserted.
                var newLinuxUserGroupMemberships = new Dictionary<string, Tuple<LinuxUserGroupMembership, bool>>(StringComparer.InvariantCultureIgnoreCase);
                // Every user gets a membership in their primary group.
                foreach (var user in users)
                {
                    var linuxUserGroupMembership = new LinuxUserGroupMembership
                    {
                        MemberGroupId = groupIdToGroupIdMap[user.GroupId],
                        MemberUserId = user.Id,
                        AssetId = assetId
                    };
                    var key = $"{linuxUserGroupMembership.MemberGroupId}->{user.Id}";
                    newLinuxUserGroupMemberships[key] = new Tuple<LinuxUserGroupMembership, bool>(linuxUserGroupMembership, linuxUserGroupMemberships.ContainsKey(key));
                }

                // Explicit members come from the group's comma-separated user names; empty entries
                // such as those between ",," are dropped before lookup.
                foreach (var group in groups)
                {
                    if (!group.UserNames.IsNullOrEmpty())
                    {
                        foreach (var memberUserId in group.UserNames.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(userName => userOwnerGroupIdToUserIdMap[userName]).ToList())
                        {
                            var linuxUserGroupMembership = new LinuxUserGroupMembership
                            {
                                MemberGroupId = group.Id,
                                MemberUserId = memberUserId,
                                AssetId = assetId
                            };
                            var key = $"{group.Id}->{memberUserId}";
                            newLinuxUserGroupMemberships[key] = new Tuple<LinuxUserGroupMembership, bool>(linuxUserGroupMembership, linuxUserGroupMemberships.ContainsKey(key));
                        }
                    }
                }
                // Example: stored {7->12, 8->12} and derived {7->12, 9->12} give toDelete [8->12]
                // and toInsert [9->12], while 7->12 is left untouched.
                List<LinuxUserGroupMembership> toDelete = linuxUserGroupMemberships.Where(kvp => !newLinuxUserGroupMemberships.ContainsKey(kvp.Key)).Select(kvp => kvp.Value).ToList();
                List<LinuxUserGroupMembership> toInsert = newLinuxUserGroupMemberships.Where(kvp => !kvp.Value.Item2).Select(kvp => kvp.Value.Item1).ToList();

                // Each bulk call saves on its own, so deletions are already committed when the
                // insert runs.
                userGroupMembershipRepository.BulkDeleteAndSave(toDelete, context, true);
                userGroupMembershipRepository.BulkInsertAndSave(toInsert, context, true);
            }
            catch (Exception ex)
            {
                // The innermost exception is logged and the memberships stay as they were before
                // the failing step.
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, ex.GetInnermostException(), null, LoggingType.Scanning);
            }
        }

        public void ProcessPhysicalHardDisksInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, $"Processing physical hard disks info", LoggingType.Scanning);
            // When the disk section is not reported as scanned, stored disks are left untouched,
            // because an absent list then does not mean the disks are gone.
            bool physicalHardDisksScanned = IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(s => s.IsPhysicalHardDisksScanned), LinuxSection.PhysicalHardDisk);
            if (!physicalHardDisksScanned)
                return;
            // A scanned section with a null or empty list means the host has no disks, so every
            // stored disk for the asset is deleted.
            if (linuxScanResult.PhysicalHardDisks.IsNullOrEmpty())
                DeleteSectionByAssetId(assetId, sqlCon, physicalHardDiskRepository, LinuxSection.PhysicalHardDisk);
            else
                SyncPhysicalHardDisks(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
        }

        private void SyncPhysicalHardDisks(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, $"Adding+Update physical hard disks info", LoggingType.Scanning);
            try
            {
                using var context = dbContextFactory.Create(sqlCon);

                List<LinuxPhysicalHardDisk> linuxPhysicalHardDisks = linuxScanResult.PhysicalHardDisks;
                IList<LinuxPhysicalHardDisk> savedPhysicalHardDisks = physicalHardDiskRepository.GetByAssetId(assetId, context);
                // The copy lets matched disks be crossed off without changing
                // savedPhysicalHardDisks, which later lookups still search. What is left after the
                // loop is the set of stored disks with no scanned counterpart.
                var remainingPhysicalHardDisks = savedPhysicalHardDisks.ToList();

                foreach (LinuxPhysicalHardDisk physicalHardDisk in linuxPhysicalHardDisks)
                {
                    // If two scanned disks match the same stored disk, the second First on
                    // remainingPhysicalHardDisks finds nothing and throws
                    // InvalidOperationException. The catch then logs it and nothing is saved.
                    if (savedPhysicalHardDisks.Any(h => ArePhysicalHardDisksEqual(h, physicalHardDisk)))
                    {
                        remainingPhysicalHardDisks.Remove(remainingPhysicalHardDisks.First(x => ArePhysicalHardDisksEqual(x, physicalHardDisk)));
                        LinuxPhysicalHardDisk savedPhysicalHardDisk = savedPhysicalHardDisks.First(h => ArePhysicalHardDisksEqual(h, physicalHardDisk));
                        //Update
                        LinuxPhysicalHardDisk mapedPhysicalHardDisk = MapPhysicalHardDisk(savedPhysicalHardDisk, physicalHardDisk, assetId, lastChangeDateTime);
                        // Updates, adds and removals are only staged on the context until
                        // SaveChanges below.
                        physicalHardDiskRepository.UpdateNoSave(mapedPhysicalHardDisk, context);
                    }
                    else
                    {
                        //add
                        physicalHardDisk.AssetId = assetId;
                        // A new disk takes the asset id and the scan's change time, just as
                        // updated disks do in MapPhysicalHardDisk.
                        physicalHardDisk.LastChanged = lastChangeDateTime;
                        physicalHardDiskRepository.AddNoSave(physicalHardDisk, context);
                    }
                }

                physicalHardDiskRepository.RemoveMultiple(remainingPhysicalHardDisks, context);

                // All staged changes are committed in one call; an exception earlier in the loop
                // means none of them reach the database.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, ex.GetInnermostException(), null, LoggingType.Scanning);
            }
        }

        /// <summary>
        /// Changes and returns the stored instance itself, so the tracked entity is what gets
        /// updated. A scanned empty string or zero Size keeps the stored value; for example, stored
        /// Model "A" with scanned Model "" stays "A". Hotplug and LastChanged are always
        /// overwritten, even when nothing else differs.
        /// </summary>
        public static LinuxPhysicalHardDisk MapPhysicalHardDisk(LinuxPhysicalHardDisk savedPhysicalHardDisk, LinuxPhysicalHardDisk physicalHardDisk,
            int assetId, DateTime lastChangeDateTime)
        {
            savedPhysicalHardDisk.AssetId = assetId;
            LinuxPhysicalHardDisk mapedPhysicalHardDisk = savedPhysicalHardDisk;
            savedPhysicalHardDisk.Name = String.IsNullOrEmpty(physicalHardDisk.Name) ? savedPhysicalHardDisk.Name : physicalHardDisk.Name;
            savedPhysicalHardDisk.Size = physicalHardDisk.Size == 0 ? savedPhysicalHardDisk.Size : physicalHardDisk.Size;
            mapedPhysicalHardDisk.State = String.IsNullOrEmpty(physicalHardDisk.State) ? savedPhysicalHardDisk.State : physicalHardDisk.State;
            mapedPhysicalHardDisk.Hctl = String.IsNullOrEmpty(physicalHardDisk.Hctl) ? savedPhysicalHardDisk.Hctl : physicalHardDisk.Hctl;
            mapedPhysicalHardDisk.MajMin = String.IsNullOrEmpty(physicalHardDisk.MajMin) ? savedPhysicalHardDisk.MajMin : physicalHardDisk.MajMin;
            mapedPhysicalHardDisk.Hotplug = physicalHardDisk.Hotplug;
            mapedPhysicalHardDisk.Model = String.IsNullOrEmpty(physicalHardDisk.Model) ? savedPhysicalHardDisk.Model : physicalHardDisk.Model;
            mapedPhysicalHardDisk.Serial = String.IsNullOrEmpty(physicalHardDisk.Serial) ? savedPhysicalHardDisk.Serial : physicalHardDisk.Serial;
            mapedPhysicalHardDisk.Vendor = String.IsNullOrEmpty(physicalHardDisk.Vendor) ? savedPhysicalHardDisk.Vendor : physicalHardDisk.Vendor;
            mapedPhysicalHardDisk.Rev = String.IsNullOrEmpty(physicalHardDisk.Rev) ? savedPhysicalHardDisk.Rev : physicalHardDisk.Rev;
            mapedPhysicalHardDisk.LastChanged = lastChangeDateTime;
            return mapedPhysicalHardDisk;
        }

        /// <summary>
        /// Shared by sections of any entity type. It calls no SaveChanges itself, and it logs
        /// failures like the sync methods do.
        /// </summary>
        private void DeleteSectionByAssetId<T>(int assetId, IDbConnection sqlCon, ILinuxBaseRepository<T> linuxBaseRepository, LinuxSection section) where T : class
        {
            try
            {
                using var context = dbContextFactory.Create(sqlCon);
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, $"Deleting {section} infos", LoggingType.Scanning);
                linuxBaseRepository.DeleteByAssetId(assetId, context);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, ex.GetInnermostException(), null, LoggingType.Scanning);
            }
        }

        /// <summary>
        /// The update is only staged on the caller's context, so the caller must save it. The
        /// caller's list is changed in place.
        /// </summary>
        private void UpdateNetworkDetection(LinuxNetworkDetection oneSavedNetworkDetection, LinuxNetworkDetection networkDetection, LinuxScanResult scanResult,
            int assetId, DateTime lastChangeDateTime, IDbContext context, List<LinuxNetworkDetection> savedNetworkDetections)
        {
            //to prevent processing one network detection multiple times
            savedNetworkDetections.Remove(oneSavedNetworkDetection);
            LinuxNetworkDetection mapedNetworkDetection = MapNetworkDetection(oneSavedNetworkDetection, networkDetection, scanResult.DefaultGatewayScanned,
                assetId, lastChangeDateTime);
            networkDetectionRepository.UpdateNoSave(mapedNetworkDetection, context);
        }

        /// <summary>
        /// A struct, so copies are independent: assigning DbContext on a copy does not change the
        /// holder it came from.
        /// </summary>
        private struct DbContextHolder
        {
            public IDbContext DbContext;
        }

        /// <summary>
        /// Bundles the scan result, asset id and change time that the processing methods otherwise
        /// take as separate parameters. Being a struct, it is copied on assignment.
        /// </summary>
        private struct ScanContext
        {
            public LinuxScanResult ScanResult;
            public int AssetId;
            public DateTime ChangeDateTime;
        }
    }
}
