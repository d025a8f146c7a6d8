/*
 * Entity for one scanned network asset, identified by IP, tied to one Sensor through SensorId and
 * holding its ScanInfos.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.OT.Models
{
    internal class Asset
    {
        public int Id { get; set; }
        public string IP { get; set; }
        public DateTime LastScanDateTimeUtc { get; set; }
        public DateTime LastChanged { get; set; }

        public int SensorId { get; set; }
        public Sensor Sensor { get; set; }

        public List<ScanInfo> ScanInfos { get; set; } = new List<ScanInfo>();
    }
}
