using System.Threading;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// A running scan thread, as held in the service's scan and IP-scan thread lists.
    /// </summary>
    public class ScanThread
    {
        public Thread TheThread { get; set; }
    }
}
