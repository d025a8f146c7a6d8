using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Whether this server meets what asset radar (packet capture) needs to start listening.
    /// </summary>
    [ComVisible(false)]
    public class AssetRadarPrerequisitesResult
    {
        public bool Success { get; set; }
    }
}
