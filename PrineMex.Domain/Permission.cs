using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class Permission
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }

        /// <summary>The roles that grant the permission (tsysRolePermissions).</summary>
        public ICollection<Role> Roles { get; set; } = new List<Role>();
    }
}
