using System.Runtime.InteropServices;

namespace PrineMex.Domain.QuickFixes
{
    [ComVisible(false)]
    public class QuickFixEngineeringInstalledBy
    {
        public int Id { get; set; }
        public string InstalledBy { get; set; }
        public List<QuickFixEngineering> QuickFixEngineerings { get; set; } = new List<QuickFixEngineering>();
    }
}
