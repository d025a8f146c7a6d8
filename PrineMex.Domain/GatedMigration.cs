using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class GatedMigration
    {
        public int Id { get; set; }
        public string FeatureToggle { get; set; }
    }
}
