using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class AssetRelation : ICloud
    {
        public int Id { get; set; }
        public int? ParentAssetID { get; set; }
        public int? ChildAssetID { get; set; }
        public string Type { get; set; }
        public string Comments { get; set; }
        public DateTime Lastchanged { get; set; }
        public int? posX { get; set; }
        public int? posY { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string CloudId { get; set; }
    }
}
