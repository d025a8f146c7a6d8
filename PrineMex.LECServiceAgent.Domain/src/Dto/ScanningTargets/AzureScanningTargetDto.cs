using System;
using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    /// Azure targets as the cloud sends them (fields: those its message handler copies onto the entity, and its
    /// subscription and filters).
    /// </summary>
    public class AzureScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime? LastUpdate { get; set; }
        public string SubscriptionId { get; set; }
        public List<AzureScanningFilter> Filters { get; set; } = new List<AzureScanningFilter>();
    }
}
