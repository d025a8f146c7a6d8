/*
 * Removes and refreshes database records of Active Directory users according to three server
 * flags. Cleanup loads the stored users once, then passes the list through up to three stages in a
 * fixed order: deleting users no longer found in the directory, deleting users disabled there, and
 * re-running a directory lookup for the rest. Each removal stage returns only the users it checked
 * and kept, so a later stage sees a shorter list. A shared table of unreachable domains is checked
 * at every stage, so users from those domains are neither removed nor looked up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using PrineMex.BL;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.SA;
using PrineMex.Utilities.Data;
using PrineMex.DL;

using PrineMex.Interfaces;

using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;

using System.Linq;
using PrineMex.IDL;
using PrineMex.ISA;

namespace PrineMex
{
    public class AdUserCleanup
    {
        private readonly ITsysASServersCachedRow _server;

        private readonly IActiveDirectory _activeDirectory;

        private readonly IAdUserManager _adUserManager;

        private readonly IAssetUserRelationManager _assetUserRelationManager;

        private readonly IDB _db;

        /// <summary>
        /// Keys are domain names. Each lookup lowercases the user's domain first, so only lowercase
        /// keys match. The same table is also passed into the directory calls.
        /// </summary>
        private readonly Hashtable _domainsNotAvailableList;

        /// <summary>
        /// Every dependency is required, and any null argument throws ArgumentNullException naming
        /// that argument.
        /// </summary>
        public AdUserCleanup(IDB db, ITsysASServersCachedRow server, IActiveDirectory activeDirectory, IAdUserManager adUserManager, IAssetUserRelationManager assetUserRelationManager, Hashtable domainsNotAvailableList)
        {
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _server = server ?? throw new ArgumentNullException(nameof(server));
            _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
            _adUserManager = adUserManager ?? throw new ArgumentNullException(nameof(adUserManager));
            _assetUserRelationManager = assetUserRelationManager ?? throw new ArgumentNullException(nameof(assetUserRelationManager));
            _domainsNotAvailableList = domainsNotAvailableList ?? throw new ArgumentNullException(nameof(domainsNotAvailableList));
        }

        public void Cleanup()
        {
            using (var connection = _db.NewDbConnection())
            using (var dbConn = new DatabaseContext(connection))
            {
                Logger.LogSection(LogSection.AD, LogLevel.AD, "Cleanup AD users");

                // The unavailable domain names are handed to GetAll as strings, but each stage
                // still checks every user's domain against the table itself.
                var aduserList = _adUserManager.GetAll(dbConn, _domainsNotAvailableList.Keys.Cast<string>().ToList());

                // The order matters: users deleted as missing are not queried again for disabled
                // status, and deleted users are not refreshed. Each reassignment replaces the list
                // with the users the previous stage kept.
                if (_server.RMADUSER)
                {
                    aduserList = RemoveUsersNotInAd(dbConn, aduserList);
                }
                if (_server.RMDIUSER)
                {
                    aduserList = RemoveUsersDisabledInAd(dbConn, aduserList);
                }
                if (_server.REFRADUSERS)
                {
                    RefreshUsersInAd(dbConn, aduserList, connection);
                }
            }
        }

        private List<AdUser> RemoveUsersNotInAd(DatabaseContext dbConn, List<AdUser> userList)
        {
            // Holds users confirmed present in AD and becomes the return value. Users from
            // unavailable domains and users whose delete threw are left out of it.
            var skippedUsers = new List<AdUser>();
            try
            {
                Logger.LogSection(LogSection.AD, LogLevel.AD, $"Cleanup RMADUSER ({userList.Count})");

                foreach (var user in userList)
                {
                    // Example: take 10 users, of which 2 are in an unavailable domain, 3 are
                    // missing from AD and 5 exist. The method deletes 3 and returns 5, so the 2
                    // skipped users never reach the later stages.
                    if (_domainsNotAvailableList.ContainsKey(user.Userdomain.ToLowerInvariant()))
                    {
                        Logger.LogSection(LogSection.AD, LogLevel.AD, "Cleanup RMADUSER - " + user.Userdomain + "\\" + user.Username + " skipped due to domain unavailable");
                        continue;
                    }
                    if (!_activeDirectory.ObjectExistsInAD(user.Username, user.Userdomain, _domainsNotAvailableList, LogSection.AD))
                    {
                        // remove from DB
                        try
                        {
                            // Only the AD user row is deleted here. The user's asset relations
                            // stay, unlike in the disabled-user stage.
                            _adUserManager.RemoveBy(user.Username, user.Userdomain, dbConn);

                            Logger.DBG("Cleanup RMADUSER - " + user.Userdomain + "\\"
                                + user.Username + " removed by AD user cleanup (does not exist in AD)");
                        }
                        catch (Exception ex)
                        {
                            // A failed delete is logged and the loop moves on to the next user.
                            Logger.DBG(ex, "Error during remove users not in AD: RMADUSER");
                        }
                    }

                    else
                    {
                        skippedUsers.Add(user);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error outside the per-user handling ends the loop early, and only the users
                // kept so far are returned.
                Logger.Info(ex, "Error during remove users not in AD: CLEANUP RMADUSER ");
            }

            return skippedUsers;
        }

        private List<AdUser> RemoveUsersDisabledInAd(DatabaseContext dbConn, List<AdUser> userList)
        {
            var skippedUsers = new List<AdUser>();
            try
            {
                Logger.LogSection(LogSection.AD, LogLevel.AD, $"Cleanup RMDIUSER ({userList.Count})");

                foreach (var user in userList)
                {
                    if (_domainsNotAvailableList.ContainsKey(user.Userdomain.ToLowerInvariant()))
                    {
                        Logger.LogSection(LogSection.AD, LogLevel.AD, "Cleanup RMDIUSER - " + user.Userdomain + "\\" + user.Username + " skipped due to domain unavailable");
                        continue;
                    }
                    if (_activeDirectory.ObjectDisabledInAD(user.Username, user.Userdomain, _domainsNotAvailableList, LogSection.AD))
                    {
                        // remove from DB
                        try
                        {
                            _adUserManager.RemoveBy(user.Username, user.Userdomain, dbConn);
                            // Both the user row and its asset-user relations are deleted. If the
                            // first call throws, the second is not reached.
                            _assetUserRelationManager.RemoveBy(user.Username, user.Userdomain, dbConn);

                            Logger.DBG("Cleanup RMDIUSER - " + user.Userdomain + "\\" + user.Username + " removed by AD disabled user cleanup (disabled in AD)");
                        }
                        catch (Exception ex)
                        {
                            Logger.DBG(ex, "RMDIUSER");
                        }
                    }
                    else
                    {
                        skippedUsers.Add(user);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "CLEANUP RMDIUSER ");
            }

            return skippedUsers;
        }

        private void RefreshUsersInAd(DatabaseContext dbConn, List<AdUser> userList, IDbConnection connection)
        {
            try
            {
                Logger.LogSection(LogSection.AD, LogLevel.AD, "Cleanup REFRADUSERS");

                // Users from unavailable domains are dropped before grouping. The grouping key is
                // the domain as stored, so domains that differ only in case form separate groups.
                var usersPerDomain = userList.Where(e => !_domainsNotAvailableList.ContainsKey(e.Userdomain.ToLowerInvariant()))
                                             .GroupBy(e => e.Userdomain)
                                             .ToDictionary(db => db.Key, db => db.ToList());

                foreach(var users in usersPerDomain) {
                    // A fresh cache is created for each domain and shared by reference across all
                    // lookups in that domain.
                    var hierarchyCache = new Dictionary<string, object>();

                    Logger.LogSection(LogSection.AD, LogLevel.AD, $"Cleanup REFRADUSERS - domain: {users.Value.First().Userdomain} ({users.Value.Count})");

                    foreach (var user in users.Value)
                    {
                        // The raw connection, not the DatabaseContext, is passed to the lookup.
                        _activeDirectory.UserLookup(user.Username, user.Userdomain, _domainsNotAvailableList, connection, ref hierarchyCache, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the refresh of all remaining domains and is logged at Info
                // level.
                Logger.Info(ex, "CLEANUP REFRADUSERS ");
            }
        }
    }
}
