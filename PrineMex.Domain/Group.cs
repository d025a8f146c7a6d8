using System.Runtime.InteropServices;
using PrineMex.Domain.Groups;

namespace PrineMex.Domain.Groups
{
    [ComVisible(false)]
    public class Group
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int GroupUniId { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public GroupUni GroupUni { get; set; }
    }
}
