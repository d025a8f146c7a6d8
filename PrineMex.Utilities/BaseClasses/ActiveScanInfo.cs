/*
 * Abstract record of scan state: when a scan last ran, an OU value, a logged-in flag and a
 * forced-rescan flag. Subclasses implement AddToScanQueue.
 */
using System;

namespace PrineMex.Utilities.BaseClasses
{
    public abstract class ActiveScanInfo
    {
        public DateTime LastScan { get; set; }
        public string OU { get; set; }
        public bool LoggedIn { get; set; }
        public bool ForceRescan { get; set; }

        public abstract void AddToScanQueue();
    }
}
