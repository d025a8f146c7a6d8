/*
 * Holds one cached API key row as an object of public settable properties, filled once through the
 * constructor from the values the cache reads out of a DataRow.
 */
using PrineMex.Domain.ScanSchedules;
using PrineMex.Utilities.Caching;
using System;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysWarrantyApiKeyCachedRow : ICachedData<int>
    {
        /// <summary>
        /// Copies each argument into the matching property as given, with no checks. The schedule
        /// reference is stored as is, so the row and the code that built it share the same
        /// ScanSchedule object.
        /// </summary>
        public TsysWarrantyApiKeyCachedRow(int id, string type, string key, string secret, int? keyHash, int? secretHash, bool? triggered, string status, DateTime? lastScan, DateTime? lastChanged, int? requests, int? scanInterval, int? scheduleId, ScanSchedule schedule, bool fallback)
        {
            this.Id = id;
            this.Type = type;
            this.Key = key;
            this.Secret = secret;
            this.KeyHash = keyHash;
            this.SecretHash = secretHash;  
            this.Triggered = triggered;
			this.Status = status;
			this.LastScan = lastScan;
			this.LastChanged = lastChanged;
			this.Requests = requests;
			this.ScanInterval = scanInterval;
			this.ScheduleId = scheduleId;
            this.Schedule = schedule;
            this.Fallback = fallback;
        }

        /// <summary>
        /// Set from the constructor's id argument; it is the Id the row exposes as an
        /// ICachedData&lt;int&gt;.
        /// </summary>
        public int Id { get; set; }

        public string Type { get; set; }

        public string Key { get; set; }

        public string Secret { get; set; }

        public int? KeyHash { get; set; }

        public int? SecretHash { get; set; }

        public bool? Triggered { get; set; }

        public string Status { get; set; }

        public DateTime? LastScan { get; set; }

        public DateTime? LastChanged { get; set; }

        public int? Requests { get; set; }

        public int? ScanInterval { get; set; }

        public int? ScheduleId { get; set; }

        public ScanSchedule Schedule { get; set; }

        /// <summary>
        /// Not nullable, unlike most columns here, so the row always holds true or false.
        /// </summary>
        public bool Fallback { get; set; }
		
    }
}
