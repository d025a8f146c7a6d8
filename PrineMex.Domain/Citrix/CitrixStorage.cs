/*
 * Describes a storage repository seen by a host: sizes, content type, sharing flags, the UUIDs of
 * the hosts using it, and its physical block devices and virtual disk images. The static Clone
 * builds a copy whose child lists hold new objects made by the child types' own Clone methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixStorage
    {
        public int StorageId { get; set; }
        
        public int HostId { get; set; }
        
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public long? PhysicalSize { get; set; }
        
        public long? PhysicalUtilization { get; set; }
        
        public string Type { get; set; }
        
        public string ContentType { get; set; }
        
        public bool? Clustered { get; set; }
        
        public bool? IsToolsStorage { get; set; }
        
        public bool? LocalCache { get; set; }
        
        public bool? Shared { get; set; }
        
        public string Tags { get; set; }
        
        public long? VirtualAllocation { get; set; }

        public List<string> HostUuids { get; set; }
        
        public string StorageRef { get; set; }
        
        public List<CitrixPhysicalBlockDevice> PhysicalBlockDevices { get; set; }
        
        public List<CitrixVirtualDiskImage> VirtualDiskImages { get; set; }

        /// <summary>
        /// Copies every field except StorageId and HostId, which stay 0, so the copy carries no
        /// keys of its own; a null argument throws NullReferenceException.
        /// </summary>
        public static CitrixStorage Clone(CitrixStorage storage)
        {
            CitrixStorage newStorage = new CitrixStorage();
            newStorage.Name = storage.Name;
            newStorage.Description = storage.Description;
            newStorage.PhysicalSize = storage.PhysicalSize;
            newStorage.PhysicalUtilization = storage.PhysicalUtilization;
            newStorage.Type = storage.Type;
            newStorage.ContentType = storage.ContentType;
            newStorage.Clustered = storage.Clustered;
            newStorage.IsToolsStorage = storage.IsToolsStorage;
            newStorage.LocalCache = storage.LocalCache;
            newStorage.Shared = storage.Shared;
            newStorage.Tags = storage.Tags;
            newStorage.VirtualAllocation = storage.VirtualAllocation;
            // Assigns the same list instance, not a copy, so a UUID added through either object
            // shows up in both.
            newStorage.HostUuids = storage.HostUuids;
            newStorage.StorageRef = storage.StorageRef;
            // Clones each device into a new list; both child lists must be non-null here, because
            // Select throws ArgumentNullException on a null source.
            newStorage.PhysicalBlockDevices = storage.PhysicalBlockDevices.Select(CitrixPhysicalBlockDevice.Clone).ToList();
            newStorage.VirtualDiskImages = storage.VirtualDiskImages.Select(CitrixVirtualDiskImage.Clone).ToList();
            return newStorage;
        }
    }
}
