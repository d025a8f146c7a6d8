using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdGroupMembership
    {
        public int Id { get; set; }
        public int AzureAdChildObjectId { get; set; }
        public int AzureAdParentObjectId { get; set; }
        public int AzureAdContainerId { get; set; }
        public AzureAdObject AzureAdObjectChild { get; set; }
        public AzureAdObject AzureAdObjectParent { get; set; }
        public AzureAdContainer AzureAdContainer { get; set; }
    }
}
