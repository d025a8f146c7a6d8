using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxUserGroupMembership
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int MemberUserId { get; set; }
        public int MemberGroupId { get; set; }
        public Asset Asset { get; set; }
        public LinuxUser User { get; set; }
        public LinuxGroup Group { get; set; }
    }
}
