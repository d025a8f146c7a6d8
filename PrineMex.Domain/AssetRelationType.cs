using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class AssetRelationType : ICloud
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ReverseName { get; set; }
        public bool? Standard { get; set; }
        public string RelationTypeIcon10 { get; set; }
        public string RelationTypeIcon16 { get; set; }
        public string RelationTypeIcon48 { get; set; }
        public string CloudId { get; set; }
    }
}
