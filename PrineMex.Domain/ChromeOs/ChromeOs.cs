/*
 * Inventory record of one Chrome OS device, linked to an Asset. It has child lists of volumes,
 * TPMs, active time ranges and recent users, and each child type carries a ChromeOsId. Device
 * dates are nullable, while LastChanged is not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOs : IEntity
    {
        #region Properties

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string AnnotatedAssetId { get; set; }

        public string AnnotatedLocation { get; set; }

        public string AnnotatedUser { get; set; }

        public string BootMode { get; set; }

        /// <summary>
        /// The child lists start empty through initializers, so a new record never has them null,
        /// though a setter can still assign null.
        /// </summary>
        public List<ChromeOsVolume> Volumes { get; set; } = new List<ChromeOsVolume>();

        public string DeviceId { get; set; }

        public string EthernetMacAddress { get; set; }

        public string FirmwareVersion { get; set; }
        
        public DateTime? LastEnrollmentTime { get; set; }

        public DateTime? LastSync { get; set; }

        public string MacAddress { get; set; }

        public string Meid { get; set; }

        public string Model { get; set; }

        public string Notes { get; set; }

        public string OrderNumber { get; set; }

        public string OrgUnitPath { get; set; }

        public string OsVersion { get; set; }

        public string PlatformVersion { get; set; }

        public string SerialNumber { get; set; }

        public string Status { get; set; }
        
        public DateTime? SupportEndDate { get; set; }

        // Memory Info.
        public long? SystemRamTotal { get; set; }
        
        public bool? WillAutoRenew { get; set; }
        
        /// <summary>
        /// LastChanged is a non-nullable DateTime and reads DateTime.MinValue if it is never set.
        /// </summary>
        public DateTime LastChanged { get; set; }

        public List<ChromeOsTpm> ChromeOsTpms { get; set; } = new List<ChromeOsTpm>();

        /// <summary>
        /// Asset reference kept alongside the numeric AssetId; nothing in this class keeps the two
        /// in step.
        /// </summary>
        public Asset Asset { get; set; }

        public List<ChromeOsActiveTimeRange> ActiveTimeRanges { get; set; } = new List<ChromeOsActiveTimeRange>();

        public List<ChromeOsRecentUser> RecentUsers { get; set; } = new List<ChromeOsRecentUser>();

        #endregion Properties
    }
}
