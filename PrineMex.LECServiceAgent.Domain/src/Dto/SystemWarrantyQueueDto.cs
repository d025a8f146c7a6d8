/*
 * Queues one asset for a warranty check. AssetId is also its on-premises key for cloud sync.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemWarrantyQueueDto : ICloudDto
    {
        public int AssetId { get; set; }
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Widens the int AssetId to long, so asset 7 reports OnPremId 7.
        /// </summary>
        public long? OnPremId => AssetId;
        public string CloudId { get; set; }
        public ScanMode? ScanMode { get; set; }
        public string ServerName { get; set; }
    }
}
