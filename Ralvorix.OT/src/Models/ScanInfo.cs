/*
 * Entity for one device seen in scanning, looked up by MAC, with identity, vendor and protocol
 * details, belonging to an Asset and owning error and key–value records.
 */
using System;
using System.Collections.Generic;
using Ralvorix.OT.Models.Enums;

namespace Ralvorix.OT.Models
{
    internal class ScanInfo
    {
        public int Id { get; set; }
        public string Mac { get; set; }
        public string Name { get; set; }
        public string Serial { get; set; }
        public string Model { get; set; }
        public string Firmware { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
        public string Protocol { get; set; }
        public int Port { get; set; }
        public string Type { get; set; }
        public ComponentType ComponentType { get; set; }
        public DateTime LastSeen { get; set; }
        public DateTime LastChanged { get; set; }

        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        /// <summary>
        /// Both collections start empty rather than null, so items can be added to a new ScanInfo
        /// at once; ScanInfoRepository.GetByMac fills them via Include.
        /// </summary>
        public List<ScanError> ScanErrors { get; set; } = new List<ScanError>();
        public List<ExtendedScanInfo> ExtendedScanInfos { get; set; } = new List<ExtendedScanInfo>();
    }
}
