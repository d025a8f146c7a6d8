/*
 * Writes a diagnostic dump of disks and disk-image support to the console. Run parses its own
 * arguments and requires administrator rights. It then prints, in this sequence: disks reported by
 * BootImageService with their volumes; disks opened through DiskImageCatalog with their partition
 * tables and dynamic-disk ids; a DynamicDiskManager dump of the dynamic disks; the loaded
 * file-system drivers; and three lists of supported or detectable formats. The opened disks are
 * disposed in a finally block after the dump that uses them has been written.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using TorbeRo.Backup.DiskImage.data;
using DiscUtils;
using DiscUtils.LogicalDiskManager;
using DiscUtils.Partitions;
using StringTable = App.Strings.ResourceStrings.StringTable;

internal class DumpDiskInfoCommand : CommandBase
{
  public override CommandParameter GetParameter()
  {
    CommandParameter res = new CommandParameter(StringTable.DumpDiskInfoKeyword(), StringTable.DumpDiskInfoDescription());
    res.IsInteractiveMode = false;
    return res;
  }

  protected override bool AllowsMasterPassword()
  {
    return false;
  }

  public override void Run(string[] args)
  {
    // Argument errors end the command as failed before any disk is queried.
    if (!ApplyArguments(args))
    {
      Finish(false);
      return;
    }

    RecoveryCommand recoveryCommand = new RecoveryCommand();
    // The administrator check comes from a RecoveryCommand instance. Without administrator rights
    // the command prints a message and returns before reading any disk.
    if (!recoveryCommand.IsAdministrator())
    {
      WriteLine2(StringTable.AdministratorRequired());
      return;
    }

    // First section: one block per disk from BootImageService, each enclosed in separator lines.
    // Each disk block contains a nested block per volume with its extents and mount points.
    foreach (DiskInfoCommunication diskInfo in BootImageService.Instance.GetDiskInfo())
    {
      WriteLine2(StringTable.Separator());
      WriteLineFormat(StringTable.LoadString420(), diskInfo.ToString());
      WriteLineFormat(StringTable.CapacityFormat(), diskInfo.Capacity);
      WriteLineFormat(StringTable.DriveTypeFormat(), diskInfo.DriveType);
      WriteLineFormat(StringTable.ModelFormat(), diskInfo.Model);
      WriteLineFormat(StringTable.GeometryFormat(), diskInfo.Geometry.ToString());
      WriteLineFormat(StringTable.PartitionTableFormat(), diskInfo.PartitionTableType.ToString());
      // SerialNumber can be null, so it is printed only when present.
      if (diskInfo.SerialNumber != null)
      {
        WriteLineFormat(StringTable.SerialNumberFormat(), diskInfo.SerialNumber.ToString());
      }
      foreach (VolumeInfoCommunication volumeInfo in diskInfo.Volumes)
      {
        WriteLine2(StringTable.Separator());
        WriteLineFormat(StringTable.VolumeFormat(), volumeInfo.MountPointsInfo, volumeInfo.TypeAsString);
        WriteLineFormat(StringTable.IsBootFormat(), volumeInfo.IsBoot);
        WriteLineFormat(StringTable.IdentityFormat(), volumeInfo.Identity);
        WriteLineFormat(StringTable.WindowsVolumeIdentityFormat(), volumeInfo.WindowsVolumeIdentity);
        WriteLineFormat(StringTable.SupportedFormat(), volumeInfo.Supported);
        WriteLineFormat(StringTable.BiosTypeFormat(), volumeInfo.BiosType);
        WriteLineFormat(StringTable.BiosIsActiveFormat(), volumeInfo.BiosIsActive);
        WriteLineFormat(StringTable.IsBootFormat(), volumeInfo.IsBoot);
        WriteLineFormat(StringTable.VolumeDriveTypeFormat(), volumeInfo.DriveType);
        WriteLineFormat(StringTable.FileSystemTypeFormat(), volumeInfo.FileSystemType);
        WriteLineFormat(StringTable.LengthFormat(), volumeInfo.Length);

        // Each extent prints its disk number, start offset and length.
        foreach (ExtentCommunication extent in volumeInfo.Extent)
        {
          WriteLineFormat(StringTable.ExtentFormat(), extent.DiskNumber, extent.StartOffset, extent.Length);
        }
        foreach (string mountPoint in volumeInfo.MountPoints)
        {
          WriteLineFormat(StringTable.MountPointFormat(), mountPoint);
        }
        WriteLineFormat(StringTable.GuidAttributesFormat(), volumeInfo.GuidAttributes);
        WriteLineFormat(StringTable.GuidNameFormat(), volumeInfo.GuidName);
        WriteLineFormat(StringTable.TypeAsStringFormat(), volumeInfo.TypeAsString);
        WriteLineFormat(StringTable.LabelFormat(), volumeInfo.Label);
        WriteLineFormat(StringTable.RequiredBySystemFormat(), volumeInfo.RequiredBySystem);
        WriteLineFormat(StringTable.UsedSpaceFormat(), volumeInfo.UsedSpace);
        WriteLine2(StringTable.Separator());
      }
      WriteLine2(StringTable.Separator());
    }

    // Everything that reads the opened disks sits inside this try, so the finally block can
    // dispose them whether or not printing succeeds.
    var virtualDisks = DiskImageCatalog.Open();
    try
    {
      WriteSpacers();
      DynamicDiskManager diskManager;
      foreach (var disk in virtualDisks)
      {
        WriteLine2(StringTable.Separator());
        WriteLineFormat(StringTable.DiskFormat(), disk.DisplayName);
        WriteLineFormat(StringTable.CapacityFormat(), disk.Capacity);
        WriteLineFormat(StringTable.DiskClassFormat(), disk.DiskClass);
        WriteLineFormat(StringTable.BiosGeometryFormat(), disk.BiosGeometry.ToString());
        WriteLineFormat(StringTable.GeometryFormat(), disk.Geometry.ToString());
        // The raw bytes of the disk's starting sectors are Base64-encoded so binary data prints as
        // one line of text.
        WriteLineFormat(StringTable.StartSectorsFormat(), Convert.ToBase64String(disk.GetNthStartSectors(34)));

        if (disk.IsPartitioned)
        {
          WriteLineFormat(StringTable.DiskGuidFormat(), disk.Partitions.DiskGuid);
          WriteLineFormat(StringTable.PartitionsFormat(), disk.Partitions.ToString());
          // Only a GUID partition table exposes its raw entry buffer, which is also printed as
          // Base64; other partition table kinds skip this line.
          GuidPartitionTable guidPartitionTable = disk.Partitions as GuidPartitionTable;
          if (guidPartitionTable != null)
          {
            WriteLineFormat(StringTable.EntriesFormat(), Convert.ToBase64String(guidPartitionTable.GetEntryBuffer()));
          }
          foreach (PartitionInfo partition in disk.Partitions.Partitions)
          {
            WriteLineFormat(StringTable.PartitionTypeAsStringFormat(), partition.TypeAsString);
            WriteLineFormat(StringTable.PartitionBiosTypeFormat(), partition.BiosType);
            WriteLineFormat(StringTable.GuidTypeFormat(), partition.GuidType);
            WriteLineFormat(StringTable.FirstSectorFormat(), partition.FirstSector);
            WriteLineFormat(StringTable.LastSectorFormat(), partition.LastSector);
            WriteLineFormat(StringTable.SectorCountFormat(), partition.SectorCount);

            // Type-specific fields come from as-casts. BIOS partitions add active, primary and
            // index; GUID partitions add identity and attributes; any other kind prints only the
            // common fields.
            BiosPartitionInfo biosPartitionInfo = partition as BiosPartitionInfo;
            if (biosPartitionInfo != null)
            {
              WriteLineFormat(StringTable.IsActiveFormat(), biosPartitionInfo.IsActive);
              WriteLineFormat(StringTable.IsPrimaryFormat(), biosPartitionInfo.IsPrimary);
              WriteLineFormat(StringTable.PrimaryIndexFormat(), biosPartitionInfo.PrimaryIndex);
            }
            GuidPartitionInfo guidPartitionInfo = partition as GuidPartitionInfo;
            if (guidPartitionInfo != null)
            {
              WriteLineFormat(StringTable.PartitionIdentityFormat(), guidPartitionInfo.Identity);
              WriteLineFormat(StringTable.AttributesFormat(), guidPartitionInfo.Attributes);
            }
            WriteLine2(StringTable.PartitionEnd());
          }
          // Dynamic-disk ids are read only for disks that DynamicDiskManager recognizes. A disk
          // that is not partitioned never reaches this check.
          if (DynamicDiskManager.IsDynamicDisk(disk))
          {
            DynamicDisk dynamicDisk = new DynamicDisk(disk);
            WriteLine2(StringTable.DynamicHeader());
            WriteLineFormat(StringTable.DynamicIdFormat(), dynamicDisk.Id);
            WriteLineFormat(StringTable.GroupIdFormat(), dynamicDisk.GroupId);
          }
        }
        else
        {
          WriteLine2(StringTable.NotPartitioned());
        }
      }
      WriteSpacers();

      // The manager is built from the dynamic disks alone, cast to VirtualDisk. This happens after
      // the per-disk loop and before the disks are disposed.
      diskManager = new DynamicDiskManager(virtualDisks.Where(DynamicDiskManager.IsDynamicDisk).Select(d => (VirtualDisk)d).ToArray());

      // Dump writes into a StringWriter so the whole result is printed through WriteLine2 in a
      // single call.
      using (StringWriter sw = new StringWriter())
      {
        diskManager.Dump(sw, StringTable.DumpIndent());
        sw.Flush();
        WriteLine2(sw.ToString());
      }
    }
    finally
    {
      // Runs even when printing throws, so every opened disk is disposed.
      foreach (var disk in virtualDisks)
      {
        disk.Dispose();
      }
    }
    WriteSpacers();

    // Listing drivers needs no open disk, so this section runs after disposal.
    foreach (var driverInfo in FileSystemDriverRegistry.GetLoadedDrivers())
    {
      WriteLine2(StringTable.Separator());
      WriteLineFormat(StringTable.DriverFileSystemFormat(), driverInfo.FileSystem);
      WriteLineFormat(StringTable.DriverAssemblyFormat(), driverInfo.AssemblyName);
      WriteLineFormat(StringTable.DriverTypeFormat(), driverInfo.TypeName);
      WriteLineFormat(StringTable.DriverFriendlyNameFormat(), driverInfo.FriendlyName);
      WriteLineFormat(StringTable.DriverConstructorFormat(), driverInfo.ConstructorName);
      WriteLineFormat(StringTable.DriverDescriptionFormat(), driverInfo.Description);
      // Each recognizer prints its kind, BIOS type and GUID type.
      foreach (var recognizer in driverInfo.RecognizerInfos)
      {
        WriteLineFormat(StringTable.RecognizerFormat(), recognizer.Kind, recognizer.BiosType, recognizer.GuidType);
      }
      WriteLine2(StringTable.Text200());

      foreach (string sourceFile in driverInfo.SourceFiles)
      {
        WriteLineFormat(StringTable.SourceFileFormat(), sourceFile);
      }
      WriteLine2(StringTable.Separator());
      WriteLine2(StringTable.Separator());
    }

    WriteList(StringTable.SupportedFileSystemsHeader(), DiskImageCatalog.SupportedFileSystems());
    WriteList(StringTable.DetectableFileSystemsHeader(), DiskImageCatalog.DetectableFileSystems());
    WriteList(StringTable.SupportedPartitionTypesHeader(), DiskImageCatalog.SupportedPartitionTypes());
  }

  /// <summary>
  /// Prints the header, then each value through the same one-value format used for the disk name,
  /// framed by spacer lines and extra lines.
  /// </summary>
  private void WriteList(string header, IEnumerable values)
  {
    WriteSpacers();
    WriteLine2(header);
    WriteLine2(StringTable.Text200());
    foreach (object value in values)
    {
      WriteLineFormat(StringTable.LoadString420(), value);
    }
    WriteSpacers();
    WriteLine2(StringTable.Text200());
    WriteLine2(StringTable.Text200());
  }

  /// <summary>
  /// Three spacer lines mark the boundary between major sections of the dump.
  /// </summary>
  private void WriteSpacers()
  {
    WriteLine2(StringTable.Spacer());
    WriteLine2(StringTable.Spacer());
    WriteLine2(StringTable.Spacer());
  }
}
