/*
 * Reconciles one Linux scan result with the stored records for a single asset. It covers installed
 * software, sound cards, system details and a few general asset fields. SyncSoftwareForAsset drops
 * any scanned item that has no matching stored catalog entry (SoftwareUni), so
 * AddMissingSoftwareUnis must create those entries first; the remaining items are then split into
 * removals, updates and additions, saved in chunks of 500. For the sound card and system sections,
 * IsSectionScanned is checked first: a scanned but empty section deletes the stored rows, while a
 * filled one is merged so that empty scanned values never overwrite stored ones. The Sync and
 * Update methods open their own context over the given connection and log any exception instead of
 * rethrowing it.
 */
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Domain.Linux.Extensions;
using PrineMex.Domain.Softwares;
using PrineMex.IDL;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;
using PrineMex.IBL.Linux;

namespace PrineMex.BL.Linux;

public partial class LinuxScanningManager : ILinuxScanningManager
{
    /// <summary>
    /// Mutates the scanned items it keeps, giving each its catalog entry, id, asset id and
    /// timestamp. Items with a blank name, a foreign OS type or no stored catalog entry are
    /// silently left out of both the add and the update lists.
    /// </summary>
    private void SyncSoftwareForAsset(HashSet<LinuxSoftware> scannedSoftware, int assetId, DateTime lastChangeDateTime, IDbContext dbContext)
    {
        // TryGetValue on this set returns the stored instance rather than the probe, which is how
        // each item picks up the database Id of its catalog entry.
        var softwareUnis = softwareUniRepository.GetSoftwareUnisByOsType(OsType.Linux, dbContext).ToHashSet(new SoftwareUniComparer());
        var savedSoftwares = softwareRepository.GetByAssetId(assetId, dbContext).ToHashSet(softwareComparer);

        var newSoftware = new List<LinuxSoftware>();
        var updatedSoftware = new List<LinuxSoftware>();

        foreach (var software in scannedSoftware)
        {
            if (string.IsNullOrWhiteSpace(software.SoftwareUni.SoftwareName))
                continue;

            // An OS type of None is accepted and treated as Linux; any other OS type skips the
            // item.
            if (software.SoftwareUni.OSType != (int)OsType.None && software.SoftwareUni.OSType != (int)OsType.Linux)
                continue;

            // The probe carries name, publisher and application id with OSType set to Linux, the
            // same shape AddMissingSoftwareUnis gives the entries it creates.
            softwareUnis.TryGetValue(
                new SoftwareUni
                {
                    SoftwareName = software.SoftwareUni.SoftwareName,
                    SoftwarePublisher = software.SoftwareUni.SoftwarePublisher,
                    ApplicationId = software.SoftwareUni.ApplicationId,
                    OSType = (int)OsType.Linux
                },
                out var retrievedSoftwareUni
            );

            if (retrievedSoftwareUni is null)
                continue;

            software.SoftwareUni = retrievedSoftwareUni;
            software.SoftwareUniId = retrievedSoftwareUni.Id;
            software.AssetId = assetId;
            software.LastChanged = lastChangeDateTime;

            // This is a linear scan of the saved rows for each scanned item, matched on catalog
            // entry equality rather than on the set's comparer.
            var savedSoftware = savedSoftwares.FirstOrDefault(s => s.SoftwareUni.IsEqual(software.SoftwareUni));

            if (savedSoftware is null)
            {
                newSoftware.Add(software);
            }
            else if (MapSoftware(savedSoftware, software))
            {
                updatedSoftware.Add(savedSoftware);
            }
        }

        // A saved row is removed when the full scanned set, using its own comparer, does not
        // contain it; that set still holds the items skipped above.
        var softwareToRemove = savedSoftwares.Where(s => !scannedSoftware.Contains(s)).ToList();

        SaveSoftwareChanges(softwareToRemove, updatedSoftware, newSoftware, dbContext);
    }

    /// <summary>
    /// Runs deletes, then updates, then inserts, each split into chunks of 500 with one save per
    /// chunk. For example, 1,201 additions become inserts of 500, 500 and 201. An empty list writes
    /// nothing but is still logged.
    /// </summary>
    private void SaveSoftwareChanges(
        List<LinuxSoftware> softwareToRemove,
        List<LinuxSoftware> softwareToUpdate,
        List<LinuxSoftware> softwareToAdd,
        IDbContext dbContext
    )
    {
        const LogSection logSection = LogSection.IAssetReceiver;
        const LogLevel logLevel = LogLevel.DEBUG;
        Logger.LogSection(logSection, logLevel, $@"Removing [{softwareToRemove.Count}] Linux Software records ...");

        foreach (var chunk in Utils.Chunk(softwareToRemove, 500))
        {
            softwareRepository.BulkDeleteAndSave(chunk, dbContext);
        }
        Logger.LogSection(logSection, logLevel, $@"Updating [{softwareToUpdate.Count}] Linux Software records ...");

        foreach (var chunk in Utils.Chunk(softwareToUpdate, 500))
        {
            softwareRepository.BulkUpdateAndSave(chunk, dbContext);
        }

        Logger.LogSection(logSection, logLevel, $@"Adding [{softwareToAdd.Count}] new Linux Software records ...");

        foreach (var chunk in Utils.Chunk(softwareToAdd, 500))
        {
            softwareRepository.BulkInsertAndSave(chunk, dbContext);
        }
    }

    /// <summary>
    /// Reads the database time once, so every entry created in this call shares the same Added
    /// value.
    /// </summary>
    private void AddMissingSoftwareUnis(HashSet<LinuxSoftware> softwares, IDbContext dbContext)
    {
        var lastChange = dateTimeService.GetDatabaseDateTime();

        // Holding syncLock for the whole read-check-insert sequence stops threads that share the
        // lock from inserting the same catalog entry twice.
        lock (syncLock)
        {
            var newSoftwareUnis = new List<SoftwareUni>();
            var softwareUnis = softwareUniRepository.GetSoftwareUnisByOsType(OsType.Linux, dbContext).ToHashSet(new SoftwareUniComparer());

            foreach (var software in softwares)
            {
                if (string.IsNullOrWhiteSpace(software.SoftwareUni.SoftwareName))
                    continue;

                if (software.SoftwareUni.OSType != (int)OsType.None && software.SoftwareUni.OSType != (int)OsType.Linux)
                    continue;

                softwareUnis.TryGetValue(
                    new SoftwareUni
                    {
                        SoftwareName = software.SoftwareUni.SoftwareName,
                        SoftwarePublisher = software.SoftwareUni.SoftwarePublisher,
                        ApplicationId = software.SoftwareUni.ApplicationId,
                        OSType = (int)OsType.Linux
                    },
                    out var retrievedSoftwareUni
                );

                if (retrievedSoftwareUni is not null)
                    continue;

                // New catalog entries start unapproved and always carry the Linux OS type, even
                // when the scanned OS type was None.
                retrievedSoftwareUni = new SoftwareUni
                {
                    Added = lastChange,
                    Approved = 0,
                    OSType = (int)OsType.Linux,
                    SoftwareName = software.SoftwareUni.SoftwareName,
                    SoftwarePublisher = software.SoftwareUni.SoftwarePublisher,
                    ApplicationId = software.SoftwareUni.ApplicationId,
                };

                if (newSoftwareUnis.Contains(retrievedSoftwareUni, new SoftwareUniComparer()))
                    continue;

                newSoftwareUnis.Add(retrievedSoftwareUni);
                // Adding the new entry to the lookup set makes any later item with the same key
                // find it at TryGetValue and skip.
                softwareUnis.Add(retrievedSoftwareUni);
            }

            // Called even when the list is empty, and still inside the lock, so no other thread
            // can see a half-updated catalog.
            softwareUniRepository.BulkInsertAndSave(newSoftwareUnis, dbContext);
        }
    }

    /// <summary>
    /// Returns true only if a persisted field really changed. The SoftwareUniId copy and the
    /// LastChanged stamp never count as a change. Example: saved Version "1.2" and scanned "" keeps
    /// "1.2" with no change, while scanned "1.3" replaces it and returns true.
    /// </summary>
    public static bool MapSoftware(
        LinuxSoftware savedSoftware,
        LinuxSoftware scannedSoftware
    )
    {
        var hasChanges = false;

        savedSoftware.SoftwareUniId = scannedSoftware.SoftwareUniId;

        savedSoftware.Version = MergeStringField(savedSoftware.Version, scannedSoftware.Version, ref hasChanges);
        savedSoftware.Release = MergeStringField(savedSoftware.Release, scannedSoftware.Release, ref hasChanges);
        savedSoftware.Architecture = MergeStringField(savedSoftware.Architecture, scannedSoftware.Architecture, ref hasChanges);
        savedSoftware.InstallDate = MergeStringField(savedSoftware.InstallDate, scannedSoftware.InstallDate, ref hasChanges);

        // Install date and size are compared only when the scan supplies a value, so a missing
        // value never clears the stored one.
        if (scannedSoftware.InstallDateUtc.HasValue)
        {
            if (!Equals(savedSoftware.InstallDateUtc, scannedSoftware.InstallDateUtc))
            {
                savedSoftware.InstallDateUtc = scannedSoftware.InstallDateUtc;
                hasChanges = true;
            }
        }

        if (scannedSoftware.Size.HasValue)
        {
            if (!Equals(savedSoftware.Size, scannedSoftware.Size))
            {
                savedSoftware.Size = scannedSoftware.Size;
                hasChanges = true;
            }
        }

        // Type is always taken from the scan, whatever its value.
        if (savedSoftware.Type != scannedSoftware.Type)
        {
            savedSoftware.Type = scannedSoftware.Type;
            hasChanges = true;
        }

        // save the sync time
        savedSoftware.LastChanged = scannedSoftware.LastChanged;

        // LastChanged is set even when nothing changed, but the caller queues the row only when
        // this returns true.
        return hasChanges;
    }

    /// <summary>
    /// A null or empty scanned value never clears the stored one. The ordinal, case-sensitive
    /// comparison means "x86_64" versus "X86_64" counts as a change.
    /// </summary>
    private static string MergeStringField(string savedValue, string scannedValue, ref bool hasChanges)
    {
        if (!string.IsNullOrEmpty(scannedValue) && !string.Equals(savedValue, scannedValue))
        {
            hasChanges = true;
            return scannedValue;
        }

        return savedValue;
    }

    /// <summary>
    /// Has three outcomes: section not scanned means nothing is touched, no cards found means all
    /// stored cards are deleted, otherwise a merge is done.
    /// </summary>
    public void ProcessSoundCardsInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        const LogSection logSection = LogSection.IAssetReceiver;
        const LogLevel logLevel = LogLevel.DEBUG;
        Logger.LogSection(logSection, logLevel, @"ProcessSoundCardsInfo ...");

        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(section => section.Section == LinuxSection.SoundCard);
        if (!IsSectionScanned(sectionInfo, LinuxSection.SoundCard))
        {
            return;
        }

        if (!linuxScanResult.SoundCards.IsNullOrEmpty())
        {
            SyncSoundCards(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
        }
        else
        {
            DeleteSectionByAssetId(assetId, sqlCon, soundCardRepository, LinuxSection.SoundCard);
        }
    }

    /// <summary>
    /// Matches scanned and stored sound cards by Handle: matched cards are merged, unmatched
    /// scanned cards are added, and stored cards left unmatched are removed.
    /// </summary>
    private void SyncSoundCards(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon,
        DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.IAssetReceiver, LogLevel.DEBUG, @"Inserting Sound Cards ...");

        try
        {
            using var dbContext = dbContextFactory.Create(
                sqlCon,
                1524,
                @"Processing Sound Cards", @"database");

            var scannedSoundCards = linuxScanResult.SoundCards;

            var savedSoundCards = soundCardRepository.GetByAssetId(assetId, dbContext);

            // This copy starts as all stored cards; each matched handle is taken out, so what
            // remains at the end is the set of stale cards to remove.
            var savedSoundCardsList = savedSoundCards.ToList();

            foreach (var soundCard in scannedSoundCards)
            {
                var savedSoundCard = savedSoundCards.FirstOrDefault(sc => sc.Handle == soundCard.Handle);

                if (savedSoundCard != null)
                {
                    savedSoundCardsList.Remove(savedSoundCardsList.First(sc => sc.Handle == soundCard.Handle));

                    var updatedSoundCard = MapSoundCard(savedSoundCard, soundCard, assetId, lastChangeDateTime);

                    soundCardRepository.UpdateNoSave(updatedSoundCard, dbContext);
                }
                else
                {
                    // New cards are stamped with the asset and the sync time before being tracked
                    // for insert.
                    soundCard.AssetId = assetId;

                    soundCard.LastChanged = lastChangeDateTime;

                    soundCardRepository.AddNoSave(soundCard, dbContext);
                }
            }

            soundCardRepository.RemoveMultiple(savedSoundCardsList, dbContext);

            // A single SaveChanges commits the additions, updates and removals together; an
            // exception earlier in the try means none of them are saved.
            dbContext.SaveChanges();
        }
        catch (Exception ex)
        {
            // Only the innermost exception is logged and nothing is rethrown, so the caller
            // carries on with the other sections.
            Logger.LogSection(LogSection.IAssetReceiver, LogLevel.ERROR, ex.GetInnermostException());
        }
    }

    /// <summary>
    /// Overwrites Parent, Name and Manufacturer only with non-empty scanned values, while AssetId
    /// and LastChanged are always set.
    /// </summary>
    public static LinuxSoundCard MapSoundCard(
        LinuxSoundCard savedSoundCard,
        LinuxSoundCard soundCard,
        int assetId,
        DateTime lastChangeDateTime
    )
    {
        savedSoundCard.AssetId = assetId;

        savedSoundCard.Parent = string.IsNullOrEmpty(soundCard.Parent) ? savedSoundCard.Parent : soundCard.Parent;

        savedSoundCard.Name = string.IsNullOrEmpty(soundCard.Name) ? savedSoundCard.Name : soundCard.Name;

        savedSoundCard.Manufacturer = string.IsNullOrEmpty(soundCard.Manufacturer)
            ? savedSoundCard.Manufacturer
            : soundCard.Manufacturer;

        savedSoundCard.LastChanged = lastChangeDateTime;

        return savedSoundCard;
    }

    /// <summary>
    /// Follows the same three outcomes as the sound card section, but for a single system record.
    /// </summary>
    public void ProcessSystemInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        const LogSection logSection = LogSection.IAssetReceiver;
        const LogLevel logLevel = LogLevel.DEBUG;
        Logger.LogSection(logSection, logLevel, @"ProcessSystemInfo ...");

        var sectionInfo = linuxScanResult.SectionInfos.FirstOrDefault(section => section.Section == LinuxSection.System);
        if (!IsSectionScanned(sectionInfo, LinuxSection.System))
        {
            return;
        }

        if (linuxScanResult.System != null)
        {
            SyncSystemInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
        }
        else
        {
            DeleteSectionByAssetId(assetId, sqlCon, systemRepository, LinuxSection.System);
        }
    }

    private void SyncSystemInfo(
        LinuxScanResult linuxScanResult,
        int assetId,
        IDbConnection sqlCon,
        DateTime lastChangeDateTime)
    {
        Logger.LogSection(LogSection.IAssetReceiver, LogLevel.DEBUG, @"Inserting System Info ...");

        try
        {
            using var dbContext = dbContextFactory.Create(
                sqlCon,
                1595,
                @"Processing System", @"database");

            var scannedSystem = linuxScanResult.System;

            // GetByAssetId returns one record here, so each asset keeps at most one system row
            // that is either updated or created.
            var savedSystem = systemRepository.GetByAssetId(assetId, dbContext);

            if (savedSystem is not null)
            {
                var system = MapSystemInfo(savedSystem, scannedSystem, assetId, lastChangeDateTime);

                systemRepository.UpdateAndSave(system, dbContext);
            }
            else
            {
                scannedSystem.AssetId = assetId;

                scannedSystem.LastChanged = lastChangeDateTime;

                systemRepository.AddAndSave(scannedSystem, dbContext);
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.IAssetReceiver, LogLevel.ERROR, ex.GetInnermostException());
        }
    }

    /// <summary>
    /// Every text field follows the same rule: a null or empty scanned value keeps the stored one,
    /// so a partial scan cannot erase known details.
    /// </summary>
    public static LinuxSystem MapSystemInfo(
        LinuxSystem savedSystem,
        LinuxSystem system,
        int assetId,
        DateTime lastChangeDateTime
    )
    {
        savedSystem.AssetId = assetId;

        savedSystem.Manufacturer = string.IsNullOrEmpty(system.Manufacturer) ? savedSystem.Manufacturer : system.Manufacturer;

        savedSystem.Model = string.IsNullOrEmpty(system.Model) ? savedSystem.Model : system.Model;

        savedSystem.Version = string.IsNullOrEmpty(system.Version) ? savedSystem.Version : system.Version;

        savedSystem.Serial = string.IsNullOrEmpty(system.Serial) ? savedSystem.Serial : system.Serial;

        savedSystem.Uuid = string.IsNullOrEmpty(system.Uuid) ? savedSystem.Uuid : system.Uuid;

        savedSystem.WakeupTime = string.IsNullOrEmpty(system.WakeupTime) ? savedSystem.WakeupTime : system.WakeupTime;

        savedSystem.BootStatus = string.IsNullOrEmpty(system.BootStatus) ? savedSystem.BootStatus : system.BootStatus;

        savedSystem.NetworkNodeHostname = string.IsNullOrEmpty(system.NetworkNodeHostname) ? savedSystem.NetworkNodeHostname : system.NetworkNodeHostname;

        savedSystem.KernelName = string.IsNullOrEmpty(system.KernelName) ? savedSystem.KernelName : system.KernelName;

        savedSystem.KernelRelease = string.IsNullOrEmpty(system.KernelRelease) ? savedSystem.KernelRelease : system.KernelRelease;

        savedSystem.KernelVersion = string.IsNullOrEmpty(system.KernelVersion) ? savedSystem.KernelVersion : system.KernelVersion;

        savedSystem.MachineHardwareName = string.IsNullOrEmpty(system.MachineHardwareName) ? savedSystem.MachineHardwareName : system.MachineHardwareName;

        savedSystem.ProcessorType = string.IsNullOrEmpty(system.ProcessorType) ? savedSystem.ProcessorType : system.ProcessorType;

        savedSystem.HardwarePlatform = string.IsNullOrEmpty(system.HardwarePlatform) ? savedSystem.HardwarePlatform : system.HardwarePlatform;

        savedSystem.OperatingSystem = string.IsNullOrEmpty(system.OperatingSystem) ? savedSystem.OperatingSystem : system.OperatingSystem;

        savedSystem.OsRelease = string.IsNullOrEmpty(system.OsRelease) ? savedSystem.OsRelease : system.OsRelease;

        savedSystem.SystemSku = string.IsNullOrEmpty(system.SystemSku) ? savedSystem.SystemSku : system.SystemSku;

        savedSystem.LastChanged = lastChangeDateTime;

        return savedSystem;
    }

    /// <summary>
    /// Updates memory, processor count and processor name on the asset record, keeping the old
    /// value whenever the scan gives zero or empty.
    /// </summary>
    public void UpdateAssetWithExtraGeneralInfo(LinuxScanResult scanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
    {
        const LogSection logSection = LogSection.IAssetReceiver;
        const LogLevel logLevel = LogLevel.DEBUG;
        Logger.LogSection(logSection, logLevel, @"UpdateAssetExtraLinuxGeneralWithInfo ...");

        try
        {
            using var dbContext = dbContextFactory.Create(
                sqlCon,
                1650,
                @"UpdateAssetInfo", @"database");

            var asset = assetRepository.GetAsset(assetId, dbContext);

            // If the asset does not exist, the method returns without saving anything.
            if (asset is null)
            {
                return;
            }

            // ParseSizeToDecimal returns 0 for a missing or blank value, so zero means keep the
            // current memory. For example, "16384 MB" sets Memory to 16384.
            asset.Memory = ParseSizeToDecimal(scanResult.System?.TotalMemory) == 0 ? asset.Memory : ParseSizeToDecimal(scanResult.System?.TotalMemory);

            // Only the first physical processor entry is read; a missing entry or zero sockets
            // keeps the current count.
            asset.NrProcessors = (scanResult.PhysicalProcessors.FirstOrDefault()?.Sockets ?? 0) == 0
                ? asset.NrProcessors
                : scanResult.PhysicalProcessors.FirstOrDefault()?.Sockets;

            asset.Processor = string.IsNullOrEmpty(scanResult.PhysicalProcessors.FirstOrDefault()?.ModelName)
                ? asset.Processor
                : scanResult.PhysicalProcessors.FirstOrDefault()?.ModelName;

            asset.LastChanged = lastChangeDateTime;

            assetRepository.UpdateAndSave(asset, dbContext);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.IAssetReceiver, LogLevel.ERROR, ex.GetInnermostException());
        }
    }

    /// <summary>
    /// Normalises a size string to a whole number in the megabyte range. "mb" or "mib" stay as they
    /// are, "b" is divided by 1,048,576, and any other unit or no unit is divided by 1024.
    /// Examples: "2147483648 B" gives 2048 and "8000000 kB" gives 7812, because integer division
    /// drops the remainder.
    /// </summary>
    private static decimal? ParseSizeToDecimal(string stringNumberWithUnitMeasure)
    {
        var memory = stringNumberWithUnitMeasure;

        if (string.IsNullOrWhiteSpace(memory))
        {
            return 0;
        }

        memory = memory.Trim();

        var indexSpace = memory.IndexOf(' ');

        var unitMeasure = string.Empty;

        // The unit is the text after the first space, lower-cased and trimmed. With no space, the
        // unit is empty and falls to the default division by 1024.
        if (indexSpace > 0)
        {
            unitMeasure = memory.Substring(indexSpace).ToLowerInvariant().Trim();
            memory = memory.Remove(indexSpace);
        }

        // Convert.ToInt64 throws on non-numeric or oversized text. Here that exception reaches the
        // catch in UpdateAssetWithExtraGeneralInfo, so none of the asset fields are saved.
        var numericValue = Convert.ToInt64(memory);

        switch (unitMeasure)
        {
            case "mb":
            case "mib":
                break;
            case "b":
                numericValue /= 1024 * 1024;
                break;
            default:
                numericValue /= 1024;
                break;
        }

        var result = (decimal?)numericValue;

        return result;
    }
}
