/*
 * Reconciles one asset's stored rows with a fresh Linux scan for four sections: memory devices,
 * memory modules, network detections and optical drives. Each public Process method first checks
 * that its section was scanned. If so, it either deletes all stored rows of that section for the
 * asset when the scanned list is null or empty, or hands off to a private Sync method. Each Sync
 * method loads the stored rows through one context, matches scanned items to them by a key,
 * updates matches in place, inserts unmatched scanned items, deletes stored rows left unmatched
 * and commits once with SaveChanges. Errors inside a sync are logged and not rethrown.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL.Linux;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL.Linux;

public partial class LinuxScanningManager : ILinuxScanningManager
{
    #region Memory Devices

    /// <summary>
    /// Entry point for the memory device section. An unscanned section leaves stored rows
    /// untouched, while a scanned but empty result clears them, so these two cases must stay
    /// distinct.
    /// </summary>
    public void ProcessMemoryDevicesInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.TimeProcessMemoryDevicesInfo, LoggingType.lt_File);

        #region Pre-Checks

        // FirstOrDefault yields null when the scan carries no info for this section, and
        // IsSectionScanned receives that null as is.
        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.LinuxSection is LinuxSection.ls_MemoryDevice);
        if (!IsSectionScanned(sectionInfo, LinuxSection.ls_MemoryDevice)) return;

        // A scanned section with no devices is treated as having none, so every stored memory
        // device row for the asset is deleted rather than synced.
        if (linuxScanResult.MemoryDevices.IsNullOrEmpty())
            DeleteSectionByAssetId(assetId, sqlCon, memoryDeviceRepository, LinuxSection.ls_MemoryDevice);
        else
            SyncMemoryDevices(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

        #endregion
    }

    /// <summary>
    /// Matches scanned devices to stored ones by DeviceName, ignoring case. extraMemoryDevices
    /// starts as a copy of all stored rows and loses each one that gets matched, so after the loop
    /// it holds the stored devices absent from this scan. Example: stored A and B, scanned a and C
    /// gives an update of A, an insert of C and a removal of B.
    /// </summary>
    private void SyncMemoryDevices(LinuxScanResult scanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.LetsCheckMemoryDevices, LoggingType.lt_File);

        try
        {
            // All adds, updates and removes below are staged on this one context and written
            // together by the SaveChanges at the end.
            using var context = dbContextFactory.Create(sqlCon, 728);
            var memoryDevices = scanResult.MemoryDevices;
            var savedMemoryDevices = memoryDeviceRepository.GetByAssetId(assetId, context);
            var extraMemoryDevices = savedMemoryDevices.ToList();

            foreach (var memoryDevice in memoryDevices)
            {
                //check if existing, update if required
                if (savedMemoryDevices.Any(x => string.Equals(x.DeviceName, memoryDevice.DeviceName, StringComparison.OrdinalIgnoreCase)))
                {
                    // Drops the match from the leftover list so that it is not deleted after the
                    // loop.
                    extraMemoryDevices.Remove(extraMemoryDevices.First(x => string.Equals(x.DeviceName, memoryDevice.DeviceName, StringComparison.OrdinalIgnoreCase)));
                    // The stored entity is updated in place and keeps its identity; the scanned
                    // object only supplies values.
                    var m = MapMemoryDevice(savedMemoryDevices.First(x => string.Equals(x.DeviceName, memoryDevice.DeviceName, StringComparison.OrdinalIgnoreCase)), memoryDevice, assetId, lastChangeDateTime);
                    memoryDeviceRepository.UpdateNoSave(m, context);
                }
                else
                {
                    // Unmatched scanned devices are inserted as they are, after being tied to this
                    // asset and stamped with this run's change time.
                    memoryDevice.AssetId = assetId;
                    memoryDevice.LastChanged = lastChangeDateTime;
                    memoryDeviceRepository.AddNoSave(memoryDevice, context);
                }
            }

            // Stored devices that no scanned device matched are deleted.
            memoryDeviceRepository.RemoveMultiple(extraMemoryDevices, context);

            context.SaveChanges();
        }
        catch (Exception exception)
        {
            // Any failure, including one from SaveChanges, is logged as its innermost exception
            // and not rethrown, so ProcessMemoryDevicesInfo returns normally.
            Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Error, exception.GetInnermostException()!, LoggingType.lt_File);
        }
    }

    /// <summary>
    /// Merges a scanned device into the stored one. Each text field is overwritten only when the
    /// scanned value is non-empty, so a blank reading never erases a known value. Example: stored
    /// Speed "2400" with scanned Speed "" stays "2400", while scanned "3200" replaces it. AssetId
    /// and LastChanged are always set. DeviceName, the match key, is not copied, so the stored
    /// casing survives a case-only difference.
    /// </summary>
    public static LinuxMemoryDevice MapMemoryDevice(LinuxMemoryDevice savedMemoryDevice, LinuxMemoryDevice memoryDevice, int assetId, DateTime lastChangeDateTime)
    {
        savedMemoryDevice.AssetId = assetId;
        savedMemoryDevice.TotalWidth = string.IsNullOrEmpty(memoryDevice.TotalWidth) ? savedMemoryDevice.TotalWidth : memoryDevice.TotalWidth;
        savedMemoryDevice.DataWidth = string.IsNullOrEmpty(memoryDevice.DataWidth) ? savedMemoryDevice.DataWidth : memoryDevice.DataWidth;
        savedMemoryDevice.Size = string.IsNullOrEmpty(memoryDevice.Size) ? savedMemoryDevice.Size : memoryDevice.Size;
        savedMemoryDevice.FormFactor = string.IsNullOrEmpty(memoryDevice.FormFactor) ? savedMemoryDevice.FormFactor : memoryDevice.FormFactor;
        savedMemoryDevice.Set = string.IsNullOrEmpty(memoryDevice.Set) ? savedMemoryDevice.Set : memoryDevice.Set;
        savedMemoryDevice.Locator = string.IsNullOrEmpty(memoryDevice.Locator) ? savedMemoryDevice.Locator : memoryDevice.Locator;
        savedMemoryDevice.BankLocator = string.IsNullOrEmpty(memoryDevice.BankLocator) ? savedMemoryDevice.BankLocator : memoryDevice.BankLocator;
        savedMemoryDevice.Type = string.IsNullOrEmpty(memoryDevice.Type) ? savedMemoryDevice.Type : memoryDevice.Type;
        savedMemoryDevice.TypeDetail = string.IsNullOrEmpty(memoryDevice.TypeDetail) ? savedMemoryDevice.TypeDetail : memoryDevice.TypeDetail;
        savedMemoryDevice.Speed = string.IsNullOrEmpty(memoryDevice.Speed) ? savedMemoryDevice.Speed : memoryDevice.Speed;
        savedMemoryDevice.Manufacturer = string.IsNullOrEmpty(memoryDevice.Manufacturer) ? savedMemoryDevice.Manufacturer : memoryDevice.Manufacturer;
        savedMemoryDevice.SerialNumber = string.IsNullOrEmpty(memoryDevice.SerialNumber) ? savedMemoryDevice.SerialNumber : memoryDevice.SerialNumber;
        savedMemoryDevice.LastChanged = lastChangeDateTime;

        return savedMemoryDevice;
    }

    #endregion

    #region Memory Modules

    /// <summary>
    /// Same gating as the memory device section: nothing happens unless the section was scanned,
    /// and an empty module list deletes the stored modules.
    /// </summary>
    public void ProcessMemoryModulesInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.TimeProcessMemoryModulesInfo, LoggingType.lt_File);

        #region Pre-Checks

        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.LinuxSection is LinuxSection.ls_MemoryModule);
        if (!IsSectionScanned(sectionInfo, LinuxSection.ls_MemoryModule)) return;

        if (linuxScanResult.MemoryModules.IsNullOrEmpty())
            DeleteSectionByAssetId(assetId, sqlCon, memoryModuleRepository, LinuxSection.ls_MemoryModule);
        else
            SyncMemoryModules(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

        #endregion
    }

    /// <summary>
    /// Follows the same staged sync as memory devices, but the match key is Locator, compared
    /// ignoring case.
    /// </summary>
    private void SyncMemoryModules(LinuxScanResult scanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.LetsCheckMemoryModules, LoggingType.lt_File);

        try
        {
            using var context = dbContextFactory.Create(sqlCon, 808);
            var memoryModules = scanResult.MemoryModules;
            var savedMemoryModules = memoryModuleRepository.GetByAssetId(assetId, context);
            var extraMemoryModules = savedMemoryModules.ToList();

            foreach (var memoryModule in memoryModules)
            {
                //check if existing, update if required
                if (savedMemoryModules.Any(x => string.Equals(x.Locator, memoryModule.Locator, StringComparison.OrdinalIgnoreCase)))
                {
                    // A matched stored module leaves the leftover list; whatever remains there is
                    // deleted after the loop.
                    extraMemoryModules.Remove(extraMemoryModules.First(x => string.Equals(x.Locator, memoryModule.Locator, StringComparison.OrdinalIgnoreCase)));
                    var m = MapMemoryModule(savedMemoryModules.First(x => string.Equals(x.Locator, memoryModule.Locator, StringComparison.OrdinalIgnoreCase)), memoryModule, assetId, lastChangeDateTime);
                    memoryModuleRepository.UpdateNoSave(m, context);
                }
                else
                {
                    memoryModule.AssetId = assetId;
                    memoryModule.LastChanged = lastChangeDateTime;
                    memoryModuleRepository.AddNoSave(memoryModule, context);
                }
            }

            memoryModuleRepository.RemoveMultiple(extraMemoryModules, context);

            context.SaveChanges();
        }
        catch (Exception exception)
        {
            // Logged and swallowed as in the other sections, so a failure here does not propagate
            // to the caller.
            Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Error, exception.GetInnermostException()!, LoggingType.lt_File);
        }
    }

    /// <summary>
    /// Keeps the stored value where the scan reports null or empty and takes the scanned value
    /// otherwise. Locator is not copied because it is the match key.
    /// </summary>
    public static LinuxMemoryModule MapMemoryModule(LinuxMemoryModule savedMemoryModule, LinuxMemoryModule memoryModule, int assetId, DateTime lastChangeDateTime)
    {
        savedMemoryModule.AssetId = assetId;
        savedMemoryModule.Socket = string.IsNullOrEmpty(memoryModule.Socket) ? savedMemoryModule.Socket : memoryModule.Socket;
        savedMemoryModule.BankConnections = string.IsNullOrEmpty(memoryModule.BankConnections) ? savedMemoryModule.BankConnections : memoryModule.BankConnections;
        savedMemoryModule.CurrentSpeed = string.IsNullOrEmpty(memoryModule.CurrentSpeed) ? savedMemoryModule.CurrentSpeed : memoryModule.CurrentSpeed;
        savedMemoryModule.Type = string.IsNullOrEmpty(memoryModule.Type) ? savedMemoryModule.Type : memoryModule.Type;
        savedMemoryModule.InstalledSize = string.IsNullOrEmpty(memoryModule.InstalledSize) ? savedMemoryModule.InstalledSize : memoryModule.InstalledSize;
        savedMemoryModule.EnabledSize = string.IsNullOrEmpty(memoryModule.EnabledSize) ? savedMemoryModule.EnabledSize : memoryModule.EnabledSize;
        savedMemoryModule.ErrorStatus = string.IsNullOrEmpty(memoryModule.ErrorStatus) ? savedMemoryModule.ErrorStatus : memoryModule.ErrorStatus;
        savedMemoryModule.LastChanged = lastChangeDateTime;

        return savedMemoryModule;
    }

    #endregion

    #region Network Detections

    /// <summary>
    /// Same gating as the other sections, applied to network detections.
    /// </summary>
    public void ProcessNetworkDetectionsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.TimeProcessLinuxNetDetecInfo, LoggingType.lt_File);

        #region Pre-Checks

        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.LinuxSection is LinuxSection.ls_NetworkDetection);
        if (!IsSectionScanned(sectionInfo, LinuxSection.ls_NetworkDetection)) return;

        if (linuxScanResult.NetworkDetections.IsNullOrEmpty())
            DeleteSectionByAssetId(assetId, sqlCon, networkDetectionRepository, LinuxSection.ls_NetworkDetection);
        else
            SyncNetworkDetections(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

        #endregion
    }

    /// <summary>
    /// Matches in two passes so that exact name matches are handled before case-insensitive ones.
    /// The first pass pairs each scanned detection with a stored one whose Name is equal by
    /// case-sensitive ==. Unmatched detections wait in newNetworkDetections, and the second pass
    /// retries them ignoring case and inserts the rest. Example: stored eth0 and scanned ETH0 fail
    /// the first pass, then the second pass updates eth0 instead of inserting a second row.
    /// </summary>
    private void SyncNetworkDetections(LinuxScanResult scanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.CheckIfDeleteNetDetecInDB, LoggingType.lt_File);

        try
        {
            using var context = dbContextFactory.Create(sqlCon, 883);
            var networkDetections = scanResult.NetworkDetections;
            // Materialized as a list because UpdateNetworkDetection receives it, and every entry
            // still in it after both passes is deleted.
            var savedNetworkDetections = networkDetectionRepository.GetByAssetId(assetId, context).ToList();
            var newNetworkDetections = new List<LinuxNetworkDetection>();

            foreach (var networkDetection in networkDetections)
            {
                // == also pairs a null scanned Name with a stored null Name.
                var savedNetworkDetection = savedNetworkDetections.FirstOrDefault(x => x.Name == networkDetection.Name);

                if (savedNetworkDetection is not null)
                {
                    UpdateNetworkDetection(savedNetworkDetection, networkDetection, scanResult, assetId, lastChangeDateTime, context, savedNetworkDetections);
                }
                else
                {
                    newNetworkDetections.Add(networkDetection);
                }
            }

            foreach (var networkDetection in newNetworkDetections)
            {
                // A null or empty name skips the case-insensitive lookup and falls through to
                // insertion.
                var existingNetworkDetection = string.IsNullOrEmpty(networkDetection.Name) ? null : savedNetworkDetections.FirstOrDefault(x => string.Equals(x.Name, networkDetection.Name, StringComparison.OrdinalIgnoreCase));
                if (existingNetworkDetection is not null)
                {
                    UpdateNetworkDetection(existingNetworkDetection, networkDetection, scanResult, assetId, lastChangeDateTime, context, savedNetworkDetections);
                }
                else
                {
                    // the adapter does not exist in the DB, no update needed, we can add it
                    networkDetection.AssetId = assetId;
                    networkDetection.LastChanged = lastChangeDateTime;
                    networkDetectionRepository.AddNoSave(networkDetection, context);
                }
            }


            // Deletes whatever stored detections are still in the list after both passes.
            networkDetectionRepository.RemoveMultiple(savedNetworkDetections, context);

            context.SaveChanges();
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Error, exception.GetInnermostException()!, LoggingType.lt_File);
        }
    }

    /// <summary>
    /// Unlike the other Map methods, this one copies every scanned value, empty or not, so a field
    /// that the scan reports as blank clears the stored one. Gateway is the exception: it is copied
    /// only when defaultGatewayScanned is true. When the flag is false, the stored gateway stays as
    /// it was.
    /// </summary>
    public static LinuxNetworkDetection MapNetworkDetection(LinuxNetworkDetection savedNetworkDetection, LinuxNetworkDetection networkDetection, bool defaultGatewayScanned, int assetId, DateTime lastChangeDateTime)
    {
        savedNetworkDetection.AssetId = assetId;
        savedNetworkDetection.Name = networkDetection.Name;
        savedNetworkDetection.LinkEncap = networkDetection.LinkEncap;
        savedNetworkDetection.Mac = networkDetection.Mac;
        savedNetworkDetection.Ip4 = networkDetection.Ip4;
        savedNetworkDetection.Broadcast = networkDetection.Broadcast;
        savedNetworkDetection.Mask = networkDetection.Mask;
        savedNetworkDetection.Ip6 = networkDetection.Ip6;
        savedNetworkDetection.Scope = networkDetection.Scope;
        if (defaultGatewayScanned)
        {
            savedNetworkDetection.Gateway = networkDetection.Gateway;
        }
        savedNetworkDetection.State = networkDetection.State;
        savedNetworkDetection.QDisc = networkDetection.QDisc;
        savedNetworkDetection.Master = networkDetection.Master;
        savedNetworkDetection.Mtu = networkDetection.Mtu;
        savedNetworkDetection.Group = networkDetection.Group;
        savedNetworkDetection.LastChanged = lastChangeDateTime;
        return savedNetworkDetection;
    }

    #endregion

    #region Optical Drives

    /// <summary>
    /// Same gating as the other sections, applied to optical drives.
    /// </summary>
    public void ProcessOpticalDrivesInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.TimeProcessOpticalDrivesInfo, LoggingType.lt_File);

        #region Pre-Checks

        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.LinuxSection is LinuxSection.ls_OpticalDrive);
        if (!IsSectionScanned(sectionInfo, LinuxSection.ls_OpticalDrive)) return;

        if (linuxScanResult.OpticalDrives.IsNullOrEmpty())
            DeleteSectionByAssetId(assetId, sqlCon, opticalDriveRepository, LinuxSection.ls_OpticalDrive);
        else
            SyncOpticalDrives(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

        #endregion
    }

    /// <summary>
    /// Matches by the pair Vendor and Product, both compared ignoring case. Only the leftover list
    /// is searched, so each stored drive is claimed at most once. Example: two identical scanned
    /// drives with one stored match; the first updates it, and the second finds nothing left and is
    /// inserted.
    /// </summary>
    private void SyncOpticalDrives(LinuxScanResult scanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Debug7, Translate.LetsCheckOpticalDrives, LoggingType.lt_File);

        try
        {
            // As in the other syncs, nothing is written before the final SaveChanges.
            using var context = dbContextFactory.Create(sqlCon, 995);
            var opticalDrives = scanResult.OpticalDrives;
            var savedOpticalDrives = opticalDriveRepository.GetByAssetId(assetId, context);
            var extraOpticalDrives = savedOpticalDrives.ToList();

            foreach (var opticalDrive in opticalDrives)
            {
                //check if existing, update if required
                var savedOpticalDrive = extraOpticalDrives.FirstOrDefault(x => string.Equals(x.Vendor, opticalDrive.Vendor, StringComparison.OrdinalIgnoreCase) && string.Equals(x.Product, opticalDrive.Product, StringComparison.OrdinalIgnoreCase));
                if (savedOpticalDrive is not null)
                {
                    extraOpticalDrives.Remove(savedOpticalDrive);
                    var m = MapOpticalDrive(savedOpticalDrive, opticalDrive, assetId, lastChangeDateTime);
                    opticalDriveRepository.UpdateNoSave(m, context);
                }
                else
                {
                    opticalDrive.AssetId = assetId;
                    opticalDrive.LastChanged = lastChangeDateTime;
                    opticalDriveRepository.AddNoSave(opticalDrive, context);
                }
            }

            // Stored drives that no scanned drive claimed are deleted.
            opticalDriveRepository.RemoveMultiple(extraOpticalDrives, context);

            context.SaveChanges();
        }
        catch (Exception exception)
        {
            // Logged and not rethrown, so ProcessOpticalDrivesInfo returns normally.
            Logger.LogSection(LogSection.sLog_InternalScaninformation, LogLevel.sLevel_Error, exception.GetInnermostException()!, LoggingType.lt_File);
        }
    }

    /// <summary>
    /// Same merge rule as the memory maps: non-empty scanned values replace stored ones and blanks
    /// keep them. Unlike those maps, the key fields Vendor and Product are copied too, so a
    /// case-only difference takes the scanned casing.
    /// </summary>
    public static LinuxOpticalDrive MapOpticalDrive(LinuxOpticalDrive savedOpticalDrive, LinuxOpticalDrive opticalDrive, int assetId, DateTime lastChangeDateTime)
    {
        savedOpticalDrive.AssetId = assetId;
        savedOpticalDrive.Vendor = string.IsNullOrEmpty(opticalDrive.Vendor) ? savedOpticalDrive.Vendor : opticalDrive.Vendor;
        savedOpticalDrive.Path = string.IsNullOrEmpty(opticalDrive.Path) ? savedOpticalDrive.Path : opticalDrive.Path;
        savedOpticalDrive.Product = string.IsNullOrEmpty(opticalDrive.Product) ? savedOpticalDrive.Product : opticalDrive.Product;
        savedOpticalDrive.Bus = string.IsNullOrEmpty(opticalDrive.Bus) ? savedOpticalDrive.Bus : opticalDrive.Bus;
        savedOpticalDrive.BusType = string.IsNullOrEmpty(opticalDrive.BusType) ? savedOpticalDrive.BusType : opticalDrive.BusType;
        savedOpticalDrive.Mount = string.IsNullOrEmpty(opticalDrive.Mount) ? savedOpticalDrive.Mount : opticalDrive.Mount;
        savedOpticalDrive.LastChanged = lastChangeDateTime;

        return savedOpticalDrive;
    }

    #endregion
}
