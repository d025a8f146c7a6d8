namespace PrineMex.Domain
{
    /// <summary>
    /// A user's permission: one permission id, or all of them at once.
    /// </summary>
    public class UserPermissionInfo
    {
        public int UserId { get; set; }
        public int PermissionId { get; set; }
        public List<int> PermissionIds { get; set; } = new List<int>();

        public UserPermissionInfo()
        {
        }

        public UserPermissionInfo(int userId, List<int> permissionIds)
        {
            UserId = userId;
            PermissionIds = permissionIds;
        }
    }
}
