/*
 * Holds the name and latest scan time of a server's most recently scanned target kind.
 */
using System;

namespace PrineMex.Status.Data.Domain
{
    public class ScanningTargetInfo
    {
        public string Name { get; set; }
        public DateTime? LastScanned { get; set; }
    }
}
