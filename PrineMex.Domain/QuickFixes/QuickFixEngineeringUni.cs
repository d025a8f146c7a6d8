using System.Runtime.InteropServices;

namespace PrineMex.Domain.QuickFixes
{
    /// <summary>
    /// A hotfix seen on any asset; rows no asset refers to any more are removed by cleanup.
    /// </summary>
    [ComVisible(false)]
    public class QuickFixEngineeringUni
    {
        public int Id { get; set; }
        public string HotFixId { get; set; }
        public DateTime LastSeenDate { get; set; }
        public List<QuickFixEngineering> QuickFixEngineerings { get; set; } = new List<QuickFixEngineering>();
    }
}
