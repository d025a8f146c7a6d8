/*
 * One disk image in a storage, with its flags, sizes, tags and the uuids of the block devices that
 * use it. Clone builds a new instance from the descriptive fields of another.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixVirtualDiskImage
  {
    public int DiskImageId { get; set; }
    public int StorageId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public bool? AllowCaching { get; set; }
    public bool? IsASnapshot { get; set; }
    public string Location { get; set; }
    public bool? Managed { get; set; }
    public bool? MetadataLatest { get; set; }
    public bool? Missing { get; set; }
    public string OnBoot { get; set; }
    public long? PhysicalUtilisation { get; set; }
    public bool? ReadOnly { get; set; }
    public bool? Sharable { get; set; }
    public bool? StorageLock { get; set; }
    public string Tags { get; set; }
    public string Type { get; set; }
    public long? VirtualSize { get; set; }

    public string HostUuid { get; set; }
    public List<string> VirtualBlockDeviceUuids { get; set; }

    /// <summary>
    /// Copies every property except DiskImageId and StorageId, which stay 0 in the result.
    /// VirtualBlockDeviceUuids is assigned by reference, so both objects share one list and a uuid
    /// added through either shows in both. A null device throws NullReferenceException on the first
    /// read.
    /// </summary>
    public static CitrixVirtualDiskImage Clone(CitrixVirtualDiskImage device)
    {
      var clonedDevice = new CitrixVirtualDiskImage
      {
        Name = device.Name,
        Description = device.Description,
        AllowCaching = device.AllowCaching,
        IsASnapshot = device.IsASnapshot,
        Location = device.Location,
        Managed = device.Managed,
        MetadataLatest = device.MetadataLatest,
        Missing = device.Missing,
        OnBoot = device.OnBoot,
        PhysicalUtilisation = device.PhysicalUtilisation,
        ReadOnly = device.ReadOnly,
        Sharable = device.Sharable,
        StorageLock = device.StorageLock,
        Tags = device.Tags,
        Type = device.Type,
        VirtualSize = device.VirtualSize,
        HostUuid = device.HostUuid,
        VirtualBlockDeviceUuids = device.VirtualBlockDeviceUuids
      };

      return clonedDevice;
    }
  }
}
