namespace PrineMex.Domain
{
    /// <summary>
    /// A console user (htblusers) that a role holds: the role's member whose domain\name is the user's.
    /// PermissionRepository reads a permission's users through its roles.
    /// </summary>
    public class RoleUser
    {
        public int RoleId { get; set; }

        /// <summary>The user's id (htblusers.userid).</summary>
        public int Id { get; set; }
    }
}
