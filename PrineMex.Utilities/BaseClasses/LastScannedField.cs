/*
 * Immutable pair holding when a scan last ran and a scan-time value; both are set only through the
 * constructor.
 */
using System;

namespace PrineMex.Utilities.BaseClasses
{
    public class LastScannedField
    {
        public DateTime lastScan { get; private set; }
        public double scanTime { get; private set; }

        public LastScannedField(DateTime lastScan, double scanTime)
        {
            this.lastScan = lastScan;
            this.scanTime = scanTime;
        }

    }
}
