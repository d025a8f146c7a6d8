/*
 * Reads Office 365 organization data from the tblO365 tables into model objects through DB and
 * Utils.DataTableToList. GetAllOrganizations returns the plain organization list.
 * GetAllOrganizationData finds one organization by tenant id and then fills in its administrators,
 * domains and users with three more queries keyed on its OrganizationId.
 */
namespace LS.Controllers.Office365
{
    using System.Collections.Generic;
    using LS.Models.Office365;
    using System;

    public class Office365OrganizationController
    {
        /// <summary>
        /// Returns only the id, tenant and display name columns, sorted by display name.
        /// </summary>
        public static List<Office365Organization> GetAllOrganizations()
        {
            const string sql = @"SELECT OrganizationId, TenantId, DisplayName FROM tblO365Organization ORDER BY DisplayName";
            
            var dt = DB.ExecuteDataset(sql);
            var orgs = Utils.DataTableToList<Office365Organization>(dt);

            return orgs;
        }

        /// <summary>
        /// Returns null when the text is not a valid GUID or no organization has that tenant id.
        /// The three child lists are loaded only after an organization is found.
        /// </summary>
        public static Office365Organization GetAllOrganizationData(string tenantid)
        {
            Office365Organization org = null;
            Guid tid;
            if (System.Guid.TryParse(tenantid, out tid)) 
            {
                org = GetOrganizationData(tid);
                if (org != null)
                {
                    org.Administrators = GetAdministratorsByOrganizationId(org.OrganizationId);
                    org.Domains = GetDomainsByOrganizationId(org.OrganizationId);
                    org.Users = GetUsersByOrganizationId(org.OrganizationId);
                }
            }
            return org;
        }

        #region Private Methods

        /// <summary>
        /// Returns null when no row matches; otherwise returns the first mapped row.
        /// </summary>
        private static Office365Organization GetOrganizationData(Guid tenantId)
        {
            const string sql = @"SELECT * FROM tblO365Organization WHERE TenantId = @tenantId";
            var dt = DB.ExecuteDataset(sql, new [] { DB.NewDBParameter("@tenantId", tenantId) } );

            if (dt.Rows.Count <= 0) return null;

            return Utils.DataTableToList<Office365Organization>(dt)[0];
        }

        /// <summary>
        /// Keeps only users flagged as global administrators. The LEFT OUTER JOIN on UPN keeps
        /// administrators who have no matching AD user, with null Username and Userdomain.
        /// </summary>
        private static List<Office365Administrator> GetAdministratorsByOrganizationId(int organizationId)
        {
            const string sql = @"SELECT tblO365User.DisplayName, tblO365User.Mail, tblO365User.IsLicensed, tblADusers.Username, tblADusers.Userdomain FROM tblO365User 
                                        LEFT OUTER JOIN tblADusers ON tblADusers.UPN = tblO365User.UserPrincipalName
                                        WHERE tblO365User.IsGlobalAdministrator = 1 AND tblO365User.OrganizationId = @organizationId ORDER BY tblO365User.DisplayName";

            var dt = DB.ExecuteDataset(sql, new[] { DB.NewDBParameter("@organizationId", organizationId) });

            return Utils.DataTableToList<Office365Administrator>(dt);
        }

        /// <summary>
        /// Returns the organization's domains sorted by domain name.
        /// </summary>
        private static List<Office365Domain> GetDomainsByOrganizationId(int organizationId)
        {
            const string sql = @"SELECT * FROM tblO365Domain WHERE OrganizationId = @organizationId ORDER BY DomainName";

            var dt = DB.ExecuteDataset(sql, new[] { DB.NewDBParameter("@organizationId", organizationId) });

            return Utils.DataTableToList<Office365Domain>(dt);
        }

        /// <summary>
        /// Returns every user of the organization, sorted by display name. It uses the same UPN
        /// left join, so users without an AD match still appear.
        /// </summary>
        private static List<Office365User> GetUsersByOrganizationId(int organizationId)
        {
            const string sql = @"SELECT tblO365User.*, tblADusers.Username, tblADusers.Userdomain FROM tblO365User
                                                            LEFT OUTER JOIN tblADusers ON tblADusers.UPN = tblO365User.UserPrincipalName
                                                            WHERE tblO365User.OrganizationId = @organizationId ORDER BY tblO365User.DisplayName";

            var dt = DB.ExecuteDataset(sql, new[] { DB.NewDBParameter("@organizationId", organizationId) });

            return Utils.DataTableToList<Office365User>(dt);
        }

        #endregion
    }
}
