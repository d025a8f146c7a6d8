/*
 * Carries the settings and sync state of one relay server: retry values, timestamps, request and
 * override flags, an error message and keys.
 */
using System;

namespace LS.Models
{
    public class DalteLorRelayConfig
    {
        /// <summary>
        /// New instances start with 3 retry attempts, a retry time of 60 and Created set to local
        /// time through DateTime.Now. Because these properties are nullable, they can be cleared to
        /// null later.
        /// </summary>
        public DalteLorRelayConfig()
        {
            RetrySendAttempts = 3;
            RetrySendTime = 60;
            Created = DateTime.Now;
        }

        public int EchoRelayConfigId { get; set; }
        public string ServerName { get; set; }
        public bool Enabled { get; set; }
        public int? RetrySendAttempts { get; set; }
        public int? RetrySendTime { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? LastChanged { get; set; }
        public int? ScheduleId { get; set; }
        public DateTime? LastDataSync { get; set; }
        public DateTime? LastConfigSync { get; set; }
        public bool RequestValidation { get; set; }
        public bool RequestOverride { get; set; }
        public bool OverrideAvailable { get; set; }
        public string RelayErrorMessage { get; set; }
        public Guid RelayKey { get; set; }
        public Guid? AgentKey { get; set; }


    }
}
