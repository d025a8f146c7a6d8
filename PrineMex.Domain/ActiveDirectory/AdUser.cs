using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public partial class AdUser
    {
        public int Id { get; set; }
        public int? AdObjectId { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public DateTime LastSeen { get; set; }
    }
}
