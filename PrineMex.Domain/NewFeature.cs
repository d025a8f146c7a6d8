using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class NewFeature
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string Link { get; set; }
        public string Version { get; set; }
        public bool IsGated { get; set; }
        public int? PermissionId { get; set; }
        public string MenuLink { get; set; }
    }
}
