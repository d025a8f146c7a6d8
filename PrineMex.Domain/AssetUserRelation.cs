using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class AssetUserRelation : ICloud
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public int? AssetId { get; set; }
        public string Type { get; set; }
        public string Comments { get; set; }
        public DateTime Lastchanged { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Ou { get; set; }
        public int? AdObjectId { get; set; }
        public bool IsLocalUser { get; set; }
        public string CloudId { get; set; }
        public Asset Asset { get; set; }
    }
}
