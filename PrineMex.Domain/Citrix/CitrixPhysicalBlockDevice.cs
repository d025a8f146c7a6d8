/*
 * Describes a physical block device that backs a storage record, with a static Clone that
 * CitrixStorage.Clone calls for each device.
 */
using System;

namespace PrineMex.Domain.Citrix
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class CitrixPhysicalBlockDevice
    {
        public int DeviceId { get; set; }
        
        public int StorageId { get; set; }
        
        public bool CurrentlyAttached { get; set; }
        
        public string Location { get; set; }
        
        public string Username { get; set; }
        
        public string Type { get; set; }
        
        public string Version { get; set; }

        /// <summary>
        /// Copies the five descriptive fields into a new object and leaves DeviceId and StorageId
        /// at 0, so the copy carries no keys of its own; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static CitrixPhysicalBlockDevice Clone(CitrixPhysicalBlockDevice device)
        {
            return new CitrixPhysicalBlockDevice()
            {
                CurrentlyAttached = device.CurrentlyAttached,
                Location = device.Location,
                Username = device.Username,
                Type = device.Type,
                Version = device.Version,
            };
        }
    }
}
