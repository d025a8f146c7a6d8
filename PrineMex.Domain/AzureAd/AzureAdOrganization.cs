using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdOrganization
    {
        public int Id { get; set; }
        public string BusinessPhone { get; set; }
        public string City { get; set; }
        public DateTime? CompanyLastDirSyncTime { get; set; }
        public string Country { get; set; }
        public string CountryLetterCode { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public string Displayname { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public string Street { get; set; }
        public AzureAdContainer AzureAdContainer { get; set; }
    }
}
