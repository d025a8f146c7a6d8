/*
 * Loads web roles, with their permissions and members, from the tsysRoles tables and keeps the
 * cached WebRoles dictionary current. GetWebRoles builds the full dictionary. GetCachedWebRoles
 * and GetCachedWebRole hand out clones. UpdateWebRole and DeleteWebrole change the cached
 * dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models;
using LS.Enums;

namespace LS.Controllers
{
    public class WebroleController
    {
        internal static DataTable LoadAllWebRoles()
        {
            return DB.ExecuteDataset(@"SELECT RoleID, Name FROM tsysRoles ORDER BY Name");
        }

        /// <summary>
        /// PermissionID is parsed from its string form, so any integer column type works. A NULL
        /// becomes "" and makes Int32.Parse throw FormatException. The enum cast accepts numbers
        /// that have no named Permission.
        /// </summary>
        internal static List<Permission> LoadWebRolePermissions(int RoleID)
        {
            List<Permission> permissions = new List<Permission>();
            DataTable data = DB.ExecuteDataset("SELECT PermissionID FROM tsysRolePermissions WHERE RoleID = @roleid",
                                                     DB.NewDBParameter("@roleid", RoleID));
            foreach (DataRow row in data.Rows)
            {
                permissions.Add((Permission)(Int32.Parse(row["PermissionID"].ToString())));
            }
            return permissions;
        }

        /// <summary>
        /// Member values are trimmed of surrounding whitespace.
        /// </summary>
        internal static List<string> LoadWebRoleMembers(int RoleID)
        {
            List<string> members = new List<string>();
            DataTable data = DB.ExecuteDataset("SELECT Member FROM tsysRoleMembers WHERE RoleID = @roleid",
                                                     DB.NewDBParameter("@roleid", RoleID));
            foreach (DataRow row in data.Rows)
            {
                members.Add(row["Member"].ToString().Trim());
            }
            return members;
        }

        internal static WebRole CreateWebRole(DataRow data, List<Permission> permissions, List<string> members)
        {
            return new WebRole(Utils.FixDbNull<int>(data["RoleID"]), Utils.FixDbNull<string>(data["name"]), permissions, members);
        }

        /// <summary>
        /// Runs two queries per role, one for permissions and one for members. If a RoleID repeats,
        /// the first role is kept.
        /// </summary>
        internal static Dictionary<int, WebRole> GetWebRoles()
        {
            DataTable data = LoadAllWebRoles();
            Dictionary<int, WebRole> webRoles = new Dictionary<int, WebRole>();
            foreach (DataRow item in data.Rows)
            {
                WebRole newWebRole;
                List<Permission> permissions = LoadWebRolePermissions((int)item["RoleID"]);
                List<string> members = LoadWebRoleMembers((int)item["RoleID"]);
                newWebRole = CreateWebRole(item, permissions, members);

                if (!webRoles.ContainsKey(newWebRole.RoleID))
                {
                    webRoles.Add(newWebRole.RoleID, newWebRole);
                }
            }

            return webRoles;
        }

        /// <summary>
        /// Every role is cloned, so callers can change the results without touching the cache. If
        /// the cache is empty, an empty dictionary is returned.
        /// </summary>
        public static Dictionary<int, WebRole> GetCachedWebRoles()
        {
            Dictionary<int, WebRole> original = (Dictionary<int, WebRole>)CacheController.GetFromCache(CacheItem.WebRoles);
            Dictionary<int, WebRole> clone = new Dictionary<int, WebRole>();
            if (original != null)
            {
                foreach (WebRole webRole in original.Values)
                {
                    clone.Add(webRole.RoleID, webRole.Clone());
                }
            }
            return clone;
        }

        /// <summary>
        /// The role returned is a clone, so changes to it never reach the cache.
        /// </summary>
        public static WebRole GetCachedWebRole(int RoleID)
        {
            Dictionary<int, WebRole> cachedRoles = GetCachedWebRoles();
            if (cachedRoles.ContainsKey(RoleID))
            {
                return cachedRoles[RoleID];
            }

            return null;
        }

        /// <summary>
        /// Replaces or adds the cached entry for one role. If the role no longer exists in the
        /// database, the cached entry stays. If the cache is unfilled and a row is found, the
        /// indexer throws NullReferenceException.
        /// </summary>
        public static Dictionary<int, WebRole> UpdateWebRole(int RoleID)
        {
            Dictionary<int, WebRole> webRoles = (Dictionary<int, WebRole>)CacheController.GetFromCache(CacheItem.WebRoles);
            DataTable data = DB.ExecuteDataset(@"SELECT RoleID, Name FROM tsysRoles WHERE RoleID = @roleid", DB.NewDBParameter("@roleid", RoleID));

            if (data.Rows.Count > 0)
            {
                List<Permission> permissions = LoadWebRolePermissions((int)data.Rows[0]["RoleID"]);
                List<string> members = LoadWebRoleMembers((int)data.Rows[0]["RoleID"]);
                webRoles[RoleID] = CreateWebRole(data.Rows[0], permissions, members);
            }

            return webRoles;
        }

        /// <summary>
        /// Removes the role from the cache only, not from the database. If the cache is unfilled,
        /// ContainsKey throws NullReferenceException.
        /// </summary>
        public static Dictionary<int, WebRole> DeleteWebrole(int id)
        {
            Dictionary<int, WebRole> webRoles = (Dictionary<int, WebRole>)CacheController.GetFromCache(CacheItem.WebRoles);
            if (webRoles.ContainsKey(id))
            {
                webRoles.Remove(id);
            }

            return webRoles;
        }

    }
}
