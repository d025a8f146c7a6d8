using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdObject
    {
        public int Id { get; set; }
        public int AzureAdContainerId { get; set; }
        public AzureAdObjectType AzureAdObjectType { get; set; }
        public AzureAdContainer AzureAdContainer { get; set; }
        public AzureAdDevice AzureAdDevice { get; set; }
        public AzureAdGroup AzureAdGroup { get; set; }
        public AzureAdUser AzureAdUser { get; set; }
        public List<AzureAdGroupMembership> AzureAdChilds { get; set; } = new List<AzureAdGroupMembership>();
        public List<AzureAdGroupMembership> AzureAdParents { get; set; } = new List<AzureAdGroupMembership>();
    }
}
