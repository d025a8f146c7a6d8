/*
 * Reads one Office 365 user by user principal name and, through GetAllUserData, fills in the
 * related records: groups, licenses, assigned plans, mailboxes, the user's domain and
 * organization. The user row is loaded first, and its UserId and OrganizationId become the keys
 * for the other lookups. Those lookups are independent queries run one after another.
 */
using System.Collections.Generic;
using LS.Models.Office365;

namespace LS.Controllers.Office365
{
    public class Office365UserController
    {
        /// <summary>
        /// True when at least one user row has this exact principal name; no related data is
        /// loaded.
        /// </summary>
        public static bool GetHasData(string upn)
        {
            return DB.ExecuteDataset(@"SELECT UserId FROM tblO365User WHERE UserPrincipalName = @upn",
                    DB.NewDBParameter("@upn", upn)).Rows.Count > 0;
        }

        /// <summary>
        /// Returns null when no user row matches, skipping all six follow-up queries. Otherwise
        /// each collection or object is loaded with its own query, so a found user costs seven
        /// queries in all.
        /// </summary>
        public static Office365User GetAllUserData(string upn)
        {
            var user = GetUserData(upn);
            if (user != null)
            {
                user.Groups = GetGroupsByUserId(user.UserId);
                user.Licenses = GetLicensesByUserId(user.UserId);
                user.AssignedPlans = GetAssignedPlansByUSerId(user.UserId);
                user.Mailboxes = GetMailboxesByUpn(upn);
                user.Domain = GetDomainByUpnAndOrganizationId(upn, user.OrganizationId);
                user.Organization = GetOrganizationByOrganizationId(user.OrganizationId);
            }

            return user;
        }

        private static Office365User GetUserData(string upn)
        {
            // The first join finds the manager among users of the same organization to get a
            // display name; the second matches the manager's UPN against tblADusers for a domain
            // and username. Both are outer joins, so a user without a manager, or whose manager is
            // not found, still comes back with null manager columns.
            var dt = DB.ExecuteDataset(@"SELECT tblO365User.*, tblO365User_1.DisplayName AS ManagerDisplayName, tblADusers.Userdomain AS ManagerUserdomain, tblADusers.Username AS ManagerUsername 
                                                    FROM tblO365User 
                                                    LEFT OUTER JOIN tblO365User AS tblO365User_1 ON tblO365User.ManagerUpn = tblO365User_1.UserPrincipalName AND tblO365User_1.OrganizationId = tblO365User.OrganizationId
                                                    LEFT OUTER JOIN tblADusers ON tblADusers.UPN = tblO365User.ManagerUpn
                                                    WHERE tblO365User.UserPrincipalName = @upn",
                     DB.NewDBParameter("@upn", upn));

            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // If the joins yield more than one row, for example two tblADusers rows with the
            // manager's UPN, only the first mapped row is used.
            return Utils.DataTableToList<Office365User>(dt)[0];
        }

        private static List<Office365Group> GetGroupsByUserId(int userid)
        {
            return Utils.DataTableToList<Office365Group>(DB.ExecuteDataset(@"SELECT tblO365Group.* FROM tblO365Group INNER JOIN tblO365GroupMember ON tblO365GroupMember.GroupId = tblO365Group.GroupId
                                        WHERE tblO365GroupMember.UserId = @userId ORDER BY tblO365Group.Displayname",
                                            DB.NewDBParameter("@userId", userid)));
        }
        private static List<Office365License> GetLicensesByUserId(int userid)
        {
            // The display name falls back to SkuPartNumber when no tblO365Sku row has that name,
            // and the list is sorted by that same resolved name.
            return Utils.DataTableToList<Office365License>(DB.ExecuteDataset(@"SELECT CASE WHEN tblO365Sku.Displayname IS NULL THEN tblO365License.SkuPartNumber ELSE tblO365Sku.Displayname END AS Displayname, tblO365License.* FROM tblO365License INNER JOIN tblO365AssignedLicense ON tblO365AssignedLicense.LicenseId = tblO365License.LicenseId
                                        LEFT OUTER JOIN tblO365Sku ON tblO365Sku.Name = tblO365License.SkuPartNumber
                                        WHERE tblO365AssignedLicense.UserId = @userId 
                                        ORDER BY CASE WHEN tblO365Sku.Displayname IS NULL THEN tblO365License.SkuPartNumber ELSE tblO365Sku.Displayname END",
                                            DB.NewDBParameter("@userId", userid)));
        }

        private static List<Office365AssignedPlan> GetAssignedPlansByUSerId(int userid)
        {
            return Utils.DataTableToList<Office365AssignedPlan>(DB.ExecuteDataset(@"SELECT * FROM tblO365AssignedPlan WHERE UserId = @userId ORDER BY Service",
                                            DB.NewDBParameter("@userId", userid)));
        }

        private static List<Office365Mailbox> GetMailboxesByUpn(string upn)
        {
            return Utils.DataTableToList<Office365Mailbox>(DB.ExecuteDataset(@"SELECT tblO365Mailbox.* FROM tblO365Mailbox WHERE UserPrincipalName = @upn ORDER BY DisplayName",
                                            DB.NewDBParameter("@upn", upn)));
        }

        private static Office365Domain GetDomainByUpnAndOrganizationId(string upn, int organizationId)
        {
            var domainArr = upn.Split('@');
            var dt = DB.ExecuteDataset(@"SELECT * FROM tblO365Domain WHERE OrganizationId = @organizationId AND DomainName = @domainName",
                DB.NewDBParameter("@organizationId", organizationId),
                DB.NewDBParameter("@domainName", domainArr[domainArr.Length - 1]));

            if (dt.Rows.Count > 0)
            {
                return Utils.DataTableToList<Office365Domain>(dt)[0];
            }

            return null;
        }

        private static Office365Organization GetOrganizationByOrganizationId(int organizationId)
        {
            var dt = DB.ExecuteDataset(@"SELECT * FROM tblO365Organization WHERE OrganizationId = @organizationId",
                DB.NewDBParameter("@organizationId", organizationId));
            if (dt.Rows.Count > 0)
            {
                return Utils.DataTableToList<Office365Organization>(dt)[0];
            }

            return null;
        }
    }
}
