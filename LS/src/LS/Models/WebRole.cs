using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A web role: its permissions and its members (user or group names).</summary>
    public class WebRole
    {
        public WebRole(int roleId, string name, List<Permission> permissions, List<string> members)
        {
            RoleID = roleId;
            Name = name;
            Permissions = permissions;
            Members = members;
        }

        /// <summary>Copy with its own permission and member lists.</summary>
        public WebRole Clone()
        {
            return new WebRole(RoleID, Name, new List<Permission>(Permissions), new List<string>(Members));
        }

        public int RoleID { get; set; }
        public string Name { get; set; }
        public List<Permission> Permissions { get; set; }
        public List<string> Members { get; set; }
    }
}
