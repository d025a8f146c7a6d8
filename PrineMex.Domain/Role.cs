namespace PrineMex.Domain
{
    /// <summary>
    /// A web console role.
    /// </summary>
    public class Role
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>The console users the role holds (tsysRoleMembers, by their domain\name).</summary>
        public ICollection<RoleUser> Users { get; set; } = new List<RoleUser>();
    }
}
