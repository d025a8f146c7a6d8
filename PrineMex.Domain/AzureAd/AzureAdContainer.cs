using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdContainer
    {
        public int Id { get; set; }
        public Guid TenantId { get; set; }
        public AzureAdOrganization AzureAdOrganization { get; set; }
        public List<AzureAdGroupMembership> AzureAdGroupMemberships { get; set; } = new List<AzureAdGroupMembership>();
        public List<AzureAdObject> AzureAdObjects { get; set; } = new List<AzureAdObject>();
    }
}
