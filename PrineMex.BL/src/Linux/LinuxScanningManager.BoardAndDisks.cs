/*
 * Stores per-asset hardware details from a Linux scan result into repository-backed tables:
 * baseboard, BIOS, enclosure, graphics cards, hard disks and memory controller. Each public
 * Process method finds its section's entry in SectionInfos and returns early if IsSectionScanned
 * says no. Otherwise it saves the scanned data, or calls DeleteSectionByAssetId when the scan
 * holds nothing for that section. Single-row sections merge into the stored row through a static
 * Map method or insert the scanned object, while list sections match scanned items to stored rows
 * by a key, update matches, add the rest and remove stored rows left unmatched. Every Save method
 * opens its own context on the passed connection and logs any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL.Linux;
using PrineMex.IDL.Linux;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL.Linux
{
    public partial class LinuxScanningManager : ILinuxScanningManager
    {
        #region Baseboard
        /// <summary>
        /// Upserts the asset's single baseboard row. If a stored row exists, the scan is merged
        /// into it through MapBaseboard; otherwise the scanned object itself is stamped and
        /// inserted.
        /// </summary>
        private void SaveBaseboard(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Baseboard Info.", LoggingType.Log);
            try
            {
                // A fresh context bound to the caller's connection is created per call and
                // disposed when the try block ends, so nothing tracked here carries over to other
                // sections.
                using var dbContext = dbContextFactory.Create(sqlCon);
                LinuxBaseboard retrievedBaseboard = linuxScanResult.Baseboard;
                // A null result selects the insert branch below.
                var existingBaseboard = baseboardRepository.GetByAssetId(assetId, dbContext);
                if (existingBaseboard != null)
                {
                    var updatedBaseboard = MapBaseboard(existingBaseboard, retrievedBaseboard, assetId, lastChangeDateTime);
                    baseboardRepository.UpdateAndSave(updatedBaseboard, dbContext);
                }
                else
                {
                    // The scanned entity is inserted as is, so it must carry the asset id and
                    // change time first; this modifies the object inside the scan result.
                    retrievedBaseboard.AssetId = assetId;
                    retrievedBaseboard.LastChanged = lastChangeDateTime;
                    baseboardRepository.AddAndSave(retrievedBaseboard, dbContext);
                }
            }
            catch (Exception e)
            {
                // Only the innermost exception is logged, and the exception is swallowed, so a
                // database failure for this section does not reach the caller.
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }
        /// <summary>
        /// Merges a scan into a stored baseboard in place and returns that same instance. Each text
        /// field keeps the stored value when the scanned one is null or empty, so a scan cannot
        /// blank a field: stored Version "1.0" with scanned "" stays "1.0", while scanned "2.0"
        /// replaces it. AssetId and LastChanged are overwritten even when no field changed.
        /// </summary>
        public static LinuxBaseboard MapBaseboard(LinuxBaseboard savedBaseboard, LinuxBaseboard baseboard, int assetId, DateTime lastChangeDateTime)
        {
            savedBaseboard.AssetId = assetId;
            savedBaseboard.ProductName = string.IsNullOrEmpty(baseboard.ProductName) ? savedBaseboard.ProductName : baseboard.ProductName;
            savedBaseboard.Manufacturer = string.IsNullOrEmpty(baseboard.Manufacturer) ? savedBaseboard.Manufacturer : baseboard.Manufacturer;
            savedBaseboard.Version = string.IsNullOrEmpty(baseboard.Version) ? savedBaseboard.Version : baseboard.Version;
            savedBaseboard.SerialNumber = string.IsNullOrEmpty(baseboard.SerialNumber) ? savedBaseboard.SerialNumber : baseboard.SerialNumber;
            savedBaseboard.LocationInChassis = string.IsNullOrEmpty(baseboard.LocationInChassis) ? savedBaseboard.LocationInChassis : baseboard.LocationInChassis;
            savedBaseboard.Type = string.IsNullOrEmpty(baseboard.Type) ? savedBaseboard.Type : baseboard.Type;
            savedBaseboard.LastChanged = lastChangeDateTime;
            return savedBaseboard;
        }
        #endregion
        #region Bios
        /// <summary>
        /// Entry point for the BIOS section, with three outcomes. If the section was not scanned,
        /// stored data is left untouched. If it was scanned and Bios is present, it is saved. If it
        /// was scanned but Bios is null, the asset's stored BIOS data is deleted.
        /// </summary>
        public void ProcessBiosInfo(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon,
            DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Bios Info.", LoggingType.Log);

            // FirstOrDefault yields null when the scan lists no BIOS entry; that value is passed
            // to IsSectionScanned unchanged.
            var linuxBiosInfo = linuxScanResult.SectionInfos
                .FirstOrDefault(x => x.Section == LinuxSection.Bios);
            // Returning here before any database work keeps data from an earlier scan when this
            // scan skipped the section.
            if (!IsSectionScanned(linuxBiosInfo, LinuxSection.Bios))
            {
                return;
            }
            if (linuxScanResult.Bios != null)
            {
                SaveBios(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                // The entity type, repository and section are passed in so the same helper can
                // clear any of the sections in this file.
                DeleteSectionByAssetId<LinuxBios>(assetId, sqlCon, biosRepository, LinuxSection.Bios);
            }
        }
        /// <summary>
        /// Upserts the asset's single BIOS row; in this file it is reached from ProcessBiosInfo
        /// after the section check and a non-null Bios.
        /// </summary>
        private void SaveBios(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Bios Info.", LoggingType.Log);
            try
            {
                using var dbContext = dbContextFactory.Create(sqlCon);
                LinuxBios retrievedBios = linuxScanResult.Bios;
                // A stored row is merged and updated; without one, the scanned object is stamped
                // and inserted, as in SaveBaseboard.
                var existingBios = biosRepository.GetByAssetId(assetId, dbContext);
                if (existingBios != null)
                {
                    var updatedBios = MapBios(existingBios, retrievedBios, assetId, lastChangeDateTime);
                    biosRepository.UpdateAndSave(updatedBios, dbContext);
                }
                else
                {
                    retrievedBios.AssetId = assetId;
                    retrievedBios.LastChanged = lastChangeDateTime;
                    biosRepository.AddAndSave(retrievedBios, dbContext);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }
        /// <summary>
        /// In-place merge that keeps a stored text field whenever the scanned one is null or empty;
        /// the returned object is savedBios itself.
        /// </summary>
        public static LinuxBios MapBios(LinuxBios savedBios, LinuxBios bios, int assetId, DateTime lastChangeDateTime)
        {
            savedBios.AssetId = assetId;
            savedBios.Version = string.IsNullOrEmpty(bios.Version) ? savedBios.Version : bios.Version;
            savedBios.ReleaseDate = string.IsNullOrEmpty(bios.ReleaseDate) ? savedBios.ReleaseDate : bios.ReleaseDate;
            // ReleaseDateUtc is nullable, so null rather than empty marks a missing value; a scan
            // with a null date keeps the stored date.
            savedBios.ReleaseDateUtc = bios.ReleaseDateUtc ?? savedBios.ReleaseDateUtc;
            savedBios.Address = string.IsNullOrEmpty(bios.Address) ? savedBios.Address : bios.Address;
            savedBios.Vendor = string.IsNullOrEmpty(bios.Vendor) ? savedBios.Vendor : bios.Vendor;
            savedBios.RuntimeSize = string.IsNullOrEmpty(bios.RuntimeSize) ? savedBios.RuntimeSize : bios.RuntimeSize;
            savedBios.RomSize = string.IsNullOrEmpty(bios.RomSize) ? savedBios.RomSize : bios.RomSize;
            savedBios.LastChanged = lastChangeDateTime;
            return savedBios;
        }
        #endregion
        #region Enclosure
        /// <summary>
        /// Enclosure entry point with the same outcomes as ProcessBiosInfo. It skips when the
        /// section is not scanned, saves when Enclosure is present and deletes stored data when
        /// Enclosure is null.
        /// </summary>
        public void ProcessEnclosureInfo(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon,
            DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Enclosure Info.",
                LoggingType.Log);

            var enclosureInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.Enclosure);
            if (!IsSectionScanned(enclosureInfo, LinuxSection.Enclosure))
            {
                return;
            }

            if (linuxScanResult.Enclosure != null)
            {
                SaveEnclosure(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                DeleteSectionByAssetId<LinuxEnclosure>(assetId, sqlCon, enclosureRepository, LinuxSection.Enclosure);
            }
        }
        /// <summary>
        /// Upserts the asset's single enclosure row; any failure is logged and swallowed like in
        /// the other Save methods.
        /// </summary>
        private void SaveEnclosure(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Enclosure Info.", LoggingType.Log);

            try
            {
                using var dbContext = dbContextFactory.Create(sqlCon);
                LinuxEnclosure retrievedEnclosure = linuxScanResult.Enclosure;
                var existingEnclosure = enclosureRepository.GetByAssetId(assetId, dbContext);
                if (existingEnclosure != null)
                {
                    var updatedBios = MapEnclosure(existingEnclosure, retrievedEnclosure, assetId, lastChangeDateTime);
                    enclosureRepository.UpdateAndSave(updatedBios, dbContext);
                }
                else
                {
                    retrievedEnclosure.AssetId = assetId;
                    retrievedEnclosure.LastChanged = lastChangeDateTime;
                    enclosureRepository.AddAndSave(retrievedEnclosure, dbContext);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }
        /// <summary>
        /// Numeric fields treat 0 as not reported. ChassisTypes or SecurityStatus of 0 keeps the
        /// stored value, and any other value replaces it. LockPresent has no such guard and is
        /// always copied from the scan, whatever its value. Text fields follow the keep-when-empty
        /// rule.
        /// </summary>
        public static LinuxEnclosure MapEnclosure(LinuxEnclosure savedEnclosure, LinuxEnclosure enclosure, int assetId, DateTime lastChangeDateTime)
        {
            savedEnclosure.AssetId = assetId;
            savedEnclosure.ChassisTypes = enclosure.ChassisTypes == 0 ? savedEnclosure.ChassisTypes : enclosure.ChassisTypes;
            savedEnclosure.LockPresent = enclosure.LockPresent;
            savedEnclosure.Manufacturer = string.IsNullOrEmpty(enclosure.Manufacturer) ? savedEnclosure.Manufacturer : enclosure.Manufacturer;
            savedEnclosure.SecurityStatus = enclosure.SecurityStatus == 0 ? savedEnclosure.SecurityStatus : enclosure.SecurityStatus;
            savedEnclosure.Serial = string.IsNullOrEmpty(enclosure.Serial) ? savedEnclosure.Serial : enclosure.Serial;
            savedEnclosure.SmBiosAssetTag = string.IsNullOrEmpty(enclosure.SmBiosAssetTag) ? savedEnclosure.SmBiosAssetTag : enclosure.SmBiosAssetTag;
            savedEnclosure.Version = string.IsNullOrEmpty(enclosure.Version) ? savedEnclosure.Version : enclosure.Version;
            savedEnclosure.LastChanged = lastChangeDateTime;
            return savedEnclosure;
        }
        #endregion

        #region GraphicsCards
        /// <summary>
        /// Graphics card entry point. For a scanned section, a null or empty GraphicsCards list
        /// means no cards and deletes the asset's stored cards; otherwise SaveGraphicsCards
        /// synchronises the list.
        /// </summary>
        public void ProcessGraphicsCardsInfo(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon,
            DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing GraphicsCards Info.",
                LoggingType.Log);

            var gfxInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.GraphicsCard);
            if (!IsSectionScanned(gfxInfo, LinuxSection.GraphicsCard))
            {
                return;
            }

            if (!linuxScanResult.GraphicsCards.IsNullOrEmpty())
            {
                SaveGraphicsCards(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                DeleteSectionByAssetId<LinuxGraphicsCard>(assetId, sqlCon, graphicsCardRepository, LinuxSection.GraphicsCard);
            }
        }

        /// <summary>
        /// Synchronises the asset's stored graphics cards with the scan, keyed on PciSlot compared
        /// case-insensitively. Stored cards whose slot matches a scanned card are merged through
        /// MapPciCard and updated, scanned cards with no match are added, and stored cards left
        /// unclaimed are removed. Example: stored slots "00:02.0" and "01:00.0" with scanned
        /// "00:02.0" and "02:00.0" give one update, one insert and one removal.
        /// </summary>
        private void SaveGraphicsCards(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Graphics Card Info.", LoggingType.Log);

            try
            {
                using var dbContext = dbContextFactory.Create(sqlCon);
                var retrievedGraphicCards = linuxScanResult.GraphicsCards;
                var existingGraphicCards = graphicsCardRepository.GetByAssetId(assetId, dbContext);
                // This copy is the removal list. Each matched card is taken out of it, so whatever
                // remains after the loop is what the scan no longer reports.
                var existingGraphicCardsList = existingGraphicCards.ToList();
                foreach (var retrievedCard in retrievedGraphicCards)
                {
                    if (existingGraphicCards.Any(graphicsCard =>
                        graphicsCard.PciSlot.Equals(retrievedCard.PciSlot, StringComparison.OrdinalIgnoreCase)))
                    {
                        existingGraphicCardsList.Remove(existingGraphicCardsList.First(graphicsCard =>
                            graphicsCard.PciSlot.Equals(retrievedCard.PciSlot, StringComparison.OrdinalIgnoreCase)));
                        var updatedGraphicCard = MapPciCard(existingGraphicCards.First(gfx =>
                                                         gfx.PciSlot.Equals(retrievedCard.PciSlot,
                                                            StringComparison.OrdinalIgnoreCase)),
                                                     retrievedCard, assetId, lastChangeDateTime);
                        graphicsCardRepository.UpdateNoSave(updatedGraphicCard, dbContext);
                    }
                    else
                    {
                        // New cards are inserted as the scanned objects themselves, after being
                        // stamped with the asset id and change time.
                        retrievedCard.AssetId = assetId;
                        retrievedCard.LastChanged = lastChangeDateTime;
                        graphicsCardRepository.AddNoSave(retrievedCard, dbContext);
                    }
                }
                // Deletes the stored cards still in the copy, meaning those whose slot no scanned
                // card matched.
                graphicsCardRepository.RemoveMultiple(existingGraphicCardsList, dbContext);
                // Updates, inserts and removals all go through this one SaveChanges call. An
                // exception before this point leaves nothing from this pass saved through this
                // context.
                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }
        #endregion

        #region Harddisks
        /// <summary>
        /// Hard disk entry point. As with graphics cards, a scanned section with a null or empty
        /// HardDisks list deletes all stored disks for the asset.
        /// </summary>
        public void ProcessHardDisksInfo(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon,
            DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing HardDisks Info.",
                LoggingType.Log);

            var disksInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.HardDisk);
            if (!IsSectionScanned(disksInfo, LinuxSection.HardDisk))
            {
                return;
            }

            if (!linuxScanResult.HardDisks.IsNullOrEmpty())
            {
                SaveHardDisks(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                DeleteSectionByAssetId<LinuxHardDisk>(assetId, sqlCon, hardDiskRepository, LinuxSection.HardDisk);
            }
        }

        /// <summary>
        /// Synchronises the asset's stored disks with the scan, keyed on Filesystem compared
        /// case-insensitively. Matches are looked up only in the shrinking copy, so each stored row
        /// can be claimed by at most one scanned disk. Example: stored "/dev/sda1" and "/dev/sdb1"
        /// with scanned "/DEV/SDA1" and "/dev/sdc1" update sda1, add sdc1 and remove sdb1.
        /// </summary>
        private void SaveHardDisks(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Hard Disk Info.", LoggingType.Log);

            try
            {
                using var dbContext = dbContextFactory.Create(sqlCon);
                var retrievedHardDisks = linuxScanResult.HardDisks;
                var existingHardDisks = hardDiskRepository.GetByAssetId(assetId, dbContext);
                // This copy holds the stored disks not yet matched; whatever it still holds after
                // the loop is deleted.
                var existingHardDisksList = existingHardDisks.ToList();
                foreach (var retrievedDisk in retrievedHardDisks)
                {
                    var matchedHardDrive = existingHardDisksList.FirstOrDefault(hardDrive =>
                        hardDrive.Filesystem.Equals(retrievedDisk.Filesystem, StringComparison.OrdinalIgnoreCase));
                    if (matchedHardDrive != null)
                    {
                        // Taking the match out of the leftovers keeps it from being deleted.
                        // Duplicate Filesystem values in the scan each take and update their own
                        // stored row; those without one left are added as new rows.
                        existingHardDisksList.Remove(matchedHardDrive);
                        // MapHardDisk also copies a non-empty scanned Filesystem, so the stored
                        // key takes the scan's casing: "/dev/sda1" becomes "/DEV/SDA1".
                        var updatedHardDrive = MapHardDisk(matchedHardDrive,
                            retrievedDisk, assetId, lastChangeDateTime);
                        hardDiskRepository.UpdateNoSave(updatedHardDrive, dbContext);
                    }
                    else
                    {
                        // An unmatched scanned disk is inserted as the scan's own object, stamped
                        // with the asset id and change time.
                        retrievedDisk.AssetId = assetId;
                        retrievedDisk.LastChanged = lastChangeDateTime;
                        hardDiskRepository.AddNoSave(retrievedDisk, dbContext);
                    }
                }
                // Stored disks still in the copy were matched by no scanned disk and are deleted.
                hardDiskRepository.RemoveMultiple(existingHardDisksList, dbContext);
                // The updates, inserts and removals from this pass are persisted by this single
                // call.
                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }

        /// <summary>
        /// Size, Used, Available and Percentage are merged as strings, so the scan's text is stored
        /// as reported. An empty value keeps the previous reading rather than clearing it: stored
        /// Used "10G" with scanned "" stays "10G".
        /// </summary>
        public static LinuxHardDisk MapHardDisk(LinuxHardDisk savedHardDisk, LinuxHardDisk hardDisk, int assetId, DateTime lastChangeDateTime)
        {
            savedHardDisk.AssetId = assetId;
            savedHardDisk.Filesystem = string.IsNullOrEmpty(hardDisk.Filesystem) ? savedHardDisk.Filesystem : hardDisk.Filesystem;
            savedHardDisk.Type = string.IsNullOrEmpty(hardDisk.Type) ? savedHardDisk.Type : hardDisk.Type;
            savedHardDisk.Size = string.IsNullOrEmpty(hardDisk.Size) ? savedHardDisk.Size : hardDisk.Size;
            savedHardDisk.Used = string.IsNullOrEmpty(hardDisk.Used) ? savedHardDisk.Used : hardDisk.Used;
            savedHardDisk.Available = string.IsNullOrEmpty(hardDisk.Available) ? savedHardDisk.Available : hardDisk.Available;
            savedHardDisk.Percentage = string.IsNullOrEmpty(hardDisk.Percentage) ? savedHardDisk.Percentage : hardDisk.Percentage;
            savedHardDisk.MountedOn = string.IsNullOrEmpty(hardDisk.MountedOn) ? savedHardDisk.MountedOn : hardDisk.MountedOn;
            savedHardDisk.LastChanged = lastChangeDateTime;
            return savedHardDisk;
        }
        #endregion

        #region MemoryController
        /// <summary>
        /// Memory controller entry point with the same skip, save or delete outcomes as the BIOS
        /// section.
        /// </summary>
        public void ProcessMemoryControllerInfo(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon,
            DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing MemoryController Info.",
                LoggingType.Log);

            var memoryControllerInfo = linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.MemoryController);
            if (!IsSectionScanned(memoryControllerInfo, LinuxSection.MemoryController))
            {
                return;
            }

            if (linuxScanResult.MemoryController != null)
            {
                SaveMemoryController(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                DeleteSectionByAssetId<LinuxMemoryController>(assetId, sqlCon, memoryControllerRepository, LinuxSection.MemoryController);
            }
        }

        /// <summary>
        /// Upserts the asset's single memory controller row. A stored row is merged through
        /// MapMemoryController; otherwise the scanned object is stamped and inserted.
        /// </summary>
        private void SaveMemoryController(LinuxScanResult linuxScanResult, int assetId, System.Data.IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, "Processing Memory Controller Info.",
                LoggingType.Log);

            try
            {
                // A separate context per section means a failure here does not roll back sections
                // saved earlier through their own contexts.
                using var dbContext = dbContextFactory.Create(sqlCon);
                LinuxMemoryController retrievedMemoryController = linuxScanResult.MemoryController;
                var existingMemoryController = memoryControllerRepository.GetByAssetId(assetId, dbContext);
                if (existingMemoryController != null)
                {
                    var updatedMemoryController = MapMemoryController(existingMemoryController, retrievedMemoryController, assetId, lastChangeDateTime);
                    memoryControllerRepository.UpdateAndSave(updatedMemoryController, dbContext);
                }
                else
                {
                    retrievedMemoryController.AssetId = assetId;
                    retrievedMemoryController.LastChanged = lastChangeDateTime;
                    memoryControllerRepository.AddAndSave(retrievedMemoryController, dbContext);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Error, e.GetInnermostException(), null, LoggingType.Log);
            }
        }
        /// <summary>
        /// All eight descriptive fields, NumberOfSlots included, are strings that keep the stored
        /// value when the scanned one is null or empty. For example, stored NumberOfSlots "4" with
        /// scanned "" stays "4". LastChanged is always refreshed.
        /// </summary>
        public static LinuxMemoryController MapMemoryController(LinuxMemoryController savedMemoryController, LinuxMemoryController memoryController, int assetId, DateTime lastChangeDateTime)
        {
            savedMemoryController.AssetId = assetId;
            savedMemoryController.SupportedInterleave = string.IsNullOrEmpty(memoryController.SupportedInterleave) ? savedMemoryController.SupportedInterleave : memoryController.SupportedInterleave;
            savedMemoryController.CurrentInterleave = string.IsNullOrEmpty(memoryController.CurrentInterleave) ? savedMemoryController.CurrentInterleave : memoryController.CurrentInterleave;
            savedMemoryController.MaxMemoryModuleSize = string.IsNullOrEmpty(memoryController.MaxMemoryModuleSize) ? savedMemoryController.MaxMemoryModuleSize : memoryController.MaxMemoryModuleSize;
            savedMemoryController.MaxTotalMemorySize = string.IsNullOrEmpty(memoryController.MaxTotalMemorySize) ? savedMemoryController.MaxTotalMemorySize : memoryController.MaxTotalMemorySize;
            savedMemoryController.SupportedSpeeds = string.IsNullOrEmpty(memoryController.SupportedSpeeds) ? savedMemoryController.SupportedSpeeds : memoryController.SupportedSpeeds;
            savedMemoryController.SupportedMemTypes = string.IsNullOrEmpty(memoryController.SupportedMemTypes) ? savedMemoryController.SupportedMemTypes : memoryController.SupportedMemTypes;
            savedMemoryController.MemoryModuleVoltage = string.IsNullOrEmpty(memoryController.MemoryModuleVoltage) ? savedMemoryController.MemoryModuleVoltage : memoryController.MemoryModuleVoltage;
            savedMemoryController.NumberOfSlots = string.IsNullOrEmpty(memoryController.NumberOfSlots) ? savedMemoryController.NumberOfSlots : memoryController.NumberOfSlots;
            savedMemoryController.LastChanged = lastChangeDateTime;
            return savedMemoryController;
        }
        #endregion

    }
}
