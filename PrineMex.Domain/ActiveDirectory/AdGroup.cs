using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class AdGroup
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        public int? ManagerAdObjectId { get; set; }
        public string GroupType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public AdObject AdObject { get; set; }
    }
}
