using System.Collections.Generic;
using Ralvorix.Echo.Client.BL.Scanning.Model;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
    /// <summary>
    /// What one scan definition read: its section's WMI objects.
    /// </summary>
    public class ScanResult
    {
        public Section ScanSection { get; set; }

        public List<ScanCollection> Items { get; set; }
    }
}
