using System.Runtime.InteropServices;

namespace PrineMex.Domain.QuickFixes
{
    /// <summary>
    /// One installed hotfix on one asset; the hotfix itself is the shared QuickFixEngineeringUni row.
    /// </summary>
    [ComVisible(false)]
    public class QuickFixEngineering
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int QuickFixEngineeringUniId { get; set; }
        public QuickFixEngineeringUni QuickFixEngineeringUni { get; set; }
        public int? InstalledById { get; set; }
        public QuickFixEngineeringInstalledBy QuickFixEngineeringInstalledBy { get; set; }
    }
}
