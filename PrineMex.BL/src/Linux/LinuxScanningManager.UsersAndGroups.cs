/*
 * Reconciles the users, groups and user logons stored for an asset with a fresh Linux scan result.
 * The public Process methods decide whether to sync, delete or skip a section, based on whether
 * its data is present and on whether ShouldScanItem returns true for the unattended-restart wait
 * type. The user, group and logon Process methods first require IsSectionScanned to return true.
 * Each private Sync method loads the saved rows inside one db context and merges matching scanned
 * rows into those saved objects. It queues the other scanned rows for insert and the unmatched
 * saved rows for delete, then runs bulk delete, update and insert in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.Linux
{
   public partial class LinuxScanningManager : ILinuxScanningManager
    {
        /// <summary>
        /// Mutates savedFileInfo in place and returns that same instance. A scanned string wins
        /// only when it is non-empty, and a scanned nullable value only when it is non-null;
        /// otherwise the saved value stays. For example, saved Size 100 with scanned Size null
        /// keeps 100.
        /// </summary>
        public static LinuxFileInfo MapFileInfo(LinuxFileInfo savedFileInfo, LinuxFileInfo fileInfo, int assetId, DateTime lastChangeDateTime)
        {
            LinuxFileInfo mergedFileInfo = savedFileInfo;
            mergedFileInfo.AssetId = assetId;
            mergedFileInfo.LastChanged = lastChangeDateTime;
            mergedFileInfo.Owner = string.IsNullOrEmpty(fileInfo.Owner) ? mergedFileInfo.Owner : fileInfo.Owner;
            mergedFileInfo.FilePath = string.IsNullOrEmpty(fileInfo.FilePath) ? mergedFileInfo.FilePath : fileInfo.FilePath;
            mergedFileInfo.Type = string.IsNullOrEmpty(fileInfo.Type) ? mergedFileInfo.Type : fileInfo.Type;
            mergedFileInfo.Size = fileInfo.Size ?? mergedFileInfo.Size;
            mergedFileInfo.LastModified = fileInfo.LastModified ?? mergedFileInfo.LastModified;
            mergedFileInfo.LastAccessed = fileInfo.LastAccessed ?? mergedFileInfo.LastAccessed;
            // Found is copied without a fallback, so a scanned false replaces a saved true.
            mergedFileInfo.Found = fileInfo.Found;
            return mergedFileInfo;
        }

        public void ProcessUsersInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart(), LoggingType.Local);

            // FirstOrDefault passes null to IsSectionScanned when the result has no entry for this
            // section.
            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.LinuxUserListAndDirectory), LinuxSection.LinuxUserListAndDirectory))
            {
                return;
            }

            // A null or empty user list deletes every stored user for the asset rather than
            // leaving them in place.
            if (linuxScanResult.Users.IsNullOrEmpty())
            {
                DeleteSectionByAssetId(assetId, sqlCon, userRepository, LinuxSection.LinuxUserListAndDirectory);
            }
            else if (!ShouldScanItem(WaitTimeType.WaitingForUnattendedRestart.GetDescription(), scanMethod))
            {
                // Runs only when ShouldScanItem returns false. Otherwise the stored users are left
                // untouched for this scan, even though users were found.
                SyncUsers(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
        }

        private void SyncUsers(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart("Save users"), LoggingType.Local);

            try
            {
                using (var dbContext = dbContextFactory.Create(sqlCon))
                {
                    // Saved users are keyed by UserId. A duplicate UserId makes ToDictionary
                    // throw, and the catch below logs it, so nothing is saved.
                    var savedUsersDictionary = userRepository.GetByAssetId(assetId, dbContext, true).ToDictionary(x => x.UserId, x => x);
                    var usersToUpdate = new List<LinuxUser>();
                    var usersToInsert = new List<LinuxUser>();

                    foreach (var user in linuxScanResult.Users)
                    {
                        if (savedUsersDictionary.ContainsKey(user.UserId))
                        {
                            var mergedUser = UpdateUser(savedUsersDictionary[user.UserId], user, assetId, lastChangeDateTime);
                            usersToUpdate.Add(mergedUser);
                            // Removing each matched entry leaves only saved users that the scan
                            // did not report, and those become the delete set.
                            savedUsersDictionary.Remove(user.UserId);
                            continue;
                        }

                        user.AssetId = assetId;
                        user.LastChanged = lastChangeDateTime;
                        usersToInsert.Add(user);
                    }

                    // The leftover saved users are deleted before the merged ones are updated and
                    // the new ones inserted.
                    userRepository.BulkDeleteAndSave(savedUsersDictionary.Select(x => x.Value), dbContext);
                    userRepository.BulkUpdateAndSave(usersToUpdate, dbContext);
                    userRepository.BulkInsertAndSave(usersToInsert, dbContext);
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so the caller continues as if the sync had succeeded.
                Logger.LogSection(LogSection.LinuxService, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Local);
            }
        }

        public void ProcessGroupsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart(), LoggingType.Local);

            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.LinuxGroupListAndDirectory), LinuxSection.LinuxGroupListAndDirectory))
            {
                return;
            }

            // Groups are synced only when users are also present, because the private/public type
            // below is derived from the users. If either list is null or empty, the stored groups
            // are deleted. If both are present but ShouldScanItem returns true, nothing changes.
            if (!linuxScanResult.Groups.IsNullOrEmpty() && !linuxScanResult.Users.IsNullOrEmpty())
            {
                if (!ShouldScanItem(WaitTimeType.WaitingForUnattendedRestart.GetDescription(), scanMethod))
                {
                    SyncGroups(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
                }
            }
            else
            {
                DeleteSectionByAssetId(assetId, sqlCon, groupRepository, LinuxSection.LinuxGroupListAndDirectory);
            }
        }

        private void SyncGroups(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart("Save groups"), LoggingType.Local);

            try
            {
                using (var dbContext = dbContextFactory.Create(sqlCon))
                {
                    var savedGroupsDictionary = groupRepository.GetByAssetId(assetId, dbContext, true).ToDictionary(x => x.GroupId, x => x);
                    // Holds every PrimaryGroup value of the scanned users, ignoring users without
                    // one. For example, a user with PrimaryGroup 1000 marks group 1000 Private,
                    // while group 27 with no such user is Public.
                    var privateGroupDictionary = new HashSet<int>();
                    linuxScanResult.Users.ForEach(x =>
                    {
                        if (x.PrimaryGroup.HasValue)
                        {
                            privateGroupDictionary.Add(x.PrimaryGroup.Value);
                        }
                    });
                    var groupsToUpdate = new List<LinuxGroup>();
                    var groupsToInsert = new List<LinuxGroup>();

                    foreach (var group in linuxScanResult.Groups)
                    {
                        var isGroupPrivate = privateGroupDictionary.Contains(group.GroupId);
                        // The type is set on the scanned group before merging, so UpdateGroup
                        // copies it onto the saved group as well.
                        group.Type = isGroupPrivate ? UserGroupType.Private.GetDescription() : UserGroupType.Public.GetDescription();

                        if (savedGroupsDictionary.ContainsKey(group.GroupId))
                        {
                            var mergedGroup = UpdateGroup(savedGroupsDictionary[group.GroupId], group, assetId, lastChangeDateTime);
                            groupsToUpdate.Add(mergedGroup);
                            savedGroupsDictionary.Remove(group.GroupId);
                            continue;
                        }

                        group.AssetId = assetId;
                        group.LastChanged = lastChangeDateTime;
                        groupsToInsert.Add(group);
                    }

                    groupRepository.BulkDeleteAndSave(savedGroupsDictionary.Select(x => x.Value), dbContext);
                    groupRepository.BulkUpdateAndSave(groupsToUpdate, dbContext);
                    groupRepository.BulkInsertAndSave(groupsToInsert, dbContext);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxService, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Local);
            }
        }

        /// <summary>
        /// Overwrites Name, Type and UserNames even when the scanned values are empty, unlike
        /// UpdateUser. Returns the saved instance itself.
        /// </summary>
        private static LinuxGroup UpdateGroup(LinuxGroup savedGroup, LinuxGroup group, int assetId, DateTime lastChangeDateTime)
        {
            savedGroup.AssetId = assetId;
            savedGroup.LastChanged = lastChangeDateTime;
            savedGroup.Name = group.Name;
            savedGroup.Type = group.Type;
            savedGroup.UserNames = group.UserNames;

            return savedGroup;
        }

        /// <summary>
        /// GroupId and Type always take the scanned values. UserName, Comment, HomeDirectory and
        /// LoginShell keep the saved value when the scanned one is null or empty. The saved object
        /// is mutated and returned.
        /// </summary>
        private static LinuxUser UpdateUser(LinuxUser savedUser, LinuxUser user, int assetId, DateTime lastChangeDateTime)
        {
            var mergedUser = savedUser;
            mergedUser.AssetId = assetId;
            mergedUser.LastChanged = lastChangeDateTime;
            mergedUser.GroupId = user.GroupId;
            mergedUser.UserName = string.IsNullOrEmpty(user.UserName) ? mergedUser.UserName : user.UserName;
            mergedUser.Type = user.Type;
            mergedUser.Comment = string.IsNullOrEmpty(user.Comment) ? mergedUser.Comment : user.Comment;
            mergedUser.HomeDirectory = string.IsNullOrEmpty(user.HomeDirectory) ? mergedUser.HomeDirectory : user.HomeDirectory;
            mergedUser.LoginShell = string.IsNullOrEmpty(user.LoginShell) ? mergedUser.LoginShell : user.LoginShell;
            return mergedUser;
        }

        public void ProcessUserLogonsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime, ScanMethod scanMethod)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart(), LoggingType.Local);

            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.UserLogons), LinuxSection.UserLogons))
            {
                return;
            }

            // Needs both logons and users. If either is missing, no delete happens here, so stored
            // logons remain.
            if (!linuxScanResult.UserLogons.IsNullOrEmpty() && !linuxScanResult.Users.IsNullOrEmpty() && !ShouldScanItem(WaitTimeType.WaitingForUnattendedRestart.GetDescription(), scanMethod))
            {
                SyncUserLogons(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
        }

        private void SyncUserLogons(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart("Save user logons"), LoggingType.Local);

            try
            {
                using (var dbContext = dbContextFactory.Create(sqlCon))
                {
                    // Saved users are keyed by UserName, and their existing logons are reached
                    // through UserLogon. Duplicate or null user names make ToDictionary throw into
                    // the catch below.
                    var savedUsersDictionary = userRepository.GetByAssetId(assetId, dbContext, true).ToDictionary(x => x.UserName, x => x);
                    var userLogonsToUpdate = new List<LinuxUserLogon>();
                    var userLogonsToInsert = new List<LinuxUserLogon>();

                    foreach (var userLogon in linuxScanResult.UserLogons)
                    {
                        // Logons whose UserName matches no saved user are skipped. A null UserName
                        // throws here and is logged by the catch.
                        savedUsersDictionary.TryGetValue(userLogon.UserName, out var linuxUser);
                        if (linuxUser != null)
                        {
                            if (savedUsersDictionary.ContainsKey(userLogon.UserName)            &&
                                savedUsersDictionary[userLogon.UserName].UserLogon is not null)
                            {
                                var mergedLinuxUserLogon = UpdateUserLogon(savedUsersDictionary[userLogon.UserName].UserLogon, userLogon, lastChangeDateTime);
                                userLogonsToUpdate.Add(mergedLinuxUserLogon);
                                // Only users whose existing logon was updated are removed. Users
                                // that got a new logon stay in the dictionary, but their UserLogon
                                // is null, so the filter below does not delete anything for them.
                                savedUsersDictionary.Remove(userLogon.UserName);
                                continue;
                            }

                            // The new logon reuses the saved user's Id, tying it to that user's
                            // row.
                            userLogon.Id = linuxUser.Id;
                            userLogon.LastChanged = lastChangeDateTime;
                            userLogonsToInsert.Add(userLogon);
                        }
                    }

                     // The remaining users with a logon were not in this scan's logons, so those
                     // logons are deleted.
                     var userLogonsToDelete = savedUsersDictionary.Where(x => x.Value.UserLogon is not null).Select(x => x.Value.UserLogon).ToList();
                     if (!userLogonsToDelete.IsNullOrEmpty())
                     {
                        userLogonRepository.BulkDeleteAndSave(userLogonsToDelete, dbContext);
                     }

                    userLogonRepository.BulkUpdateAndSave(userLogonsToUpdate, dbContext);
                    userLogonRepository.BulkInsertAndSave(userLogonsToInsert, dbContext, true, true);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxService, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Local);
            }
        }

        /// <summary>
        /// Overwrites IpAddress, LogonTime and Port with the scanned values even when they are
        /// null. Returns the saved logon instance.
        /// </summary>
        private static LinuxUserLogon UpdateUserLogon(LinuxUserLogon fileUserLogon, LinuxUserLogon userLogon, DateTime lastChangeDateTime)
        {
            fileUserLogon.LastChanged = lastChangeDateTime;
            fileUserLogon.IpAddress = userLogon.IpAddress;
            fileUserLogon.LogonTime = userLogon.LogonTime;
            fileUserLogon.Port = userLogon.Port;
            return fileUserLogon;
        }

        /// <summary>
        /// This method does not call IsSectionScanned and takes no change timestamp. It is gated
        /// only on the group and user lists and on ShouldScanItem.
        /// </summary>
        public void ProcessUserGroupMembershipsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, ScanMethod scanMethod)
        {
            Logger.LogSection(LogSection.LinuxService, LogLevel.Debug, GetLogMessageStart(), LoggingType.Local);

            // Both lists must be non-empty to sync memberships. Otherwise the stored memberships
            // for the asset are deleted. When ShouldScanItem returns true, nothing changes.
            if (!linuxScanResult.Groups.IsNullOrEmpty() && !linuxScanResult.Users.IsNullOrEmpty())
            {
                if (!ShouldScanItem(WaitTimeType.WaitingForUnattendedRestart.GetDescription(), scanMethod))
                {
                    SyncUsersAndGroups(assetId, sqlCon);
                }
            }
            else
            {
                DeleteSectionByAssetId(assetId, sqlCon, userGroupMembershipRepository, LinuxSection.UserGroupMemberships);
            }
        }
    }
}
