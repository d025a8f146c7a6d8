using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class LoginPopup
    {
        public int LoginPopupId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int PermissionId { get; set; }
        public string Type { get; set; }
        public DateTime WhenToShowUtc { get; set; }
        public DateTime LastChangedUtc { get; set; }
    }
}
