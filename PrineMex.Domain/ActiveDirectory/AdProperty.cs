using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class AdProperty
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int AdObjectId { get; set; }
        public string Value { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
