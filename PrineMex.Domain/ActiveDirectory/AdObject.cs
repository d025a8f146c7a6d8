using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class AdObject
    {
        public int Id { get; set; }
        public string SamAccountName { get; set; }
        public List<AdComputer> AdComputers { get; set; } = new List<AdComputer>();
        public List<AdGroup> AdGroups { get; set; } = new List<AdGroup>();
    }
}
