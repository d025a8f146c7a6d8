/*
 * Runs one discovered device through the IT scan pipeline: map it to an asset, look for a stored
 * match, merge into that match when there is one, and save. For a saved asset with a positive id,
 * it then adds the asset to the default asset group and records which sensor scanned it. One
 * database timestamp is taken at the start and reused for both the asset and the sensor record.
 * Any exception along the way is logged with its innermost message and turned into a failed result
 * instead of being thrown.
 */
using System.Security.Cryptography;
using Ralvorix.Discovery.Model.Proto.Hub;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.IT;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.IT;
using PrineMex.IDL;
using PrineMex.IDL.IT;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using IpAddressExtensions = Ralvorix.IpTools.IpAddressExtensions;
using LogSection = PrineMex.Logging.LogSection;

namespace PrineMex.BL.NetworkDiscovery.IT;

public class ScanDataManagerIT(
    IDataMapper dataMapper,
    IDeduplicationManager deduplicationManager,
    IDbContextFactory dbContextFactory,
    IItScannedByRepository itScannedByRepository,
    IAssetGroupRepository assetGroupRepository,
    IDateTimeService dateTimeService) : IScanDataManagerIT
{
    public FluentResults.Result ProcessData(Device device)
    {
        try
        {
            var currentDbDateTime = dateTimeService.GetDatabaseDateTime();

            Logger.LogSection(LogSection.NID, LogLevel.Vrb, "Mapping device to asset. (" + device.Id + ")", LoggingType.FILE);
            var newAsset = dataMapper.MapDeviceToAsset(device, currentDbDateTime);

            Logger.LogSection(LogSection.NID, LogLevel.Vrb, "Finding existing asset.", LoggingType.FILE);
            var existingAsset = deduplicationManager.GetExistingAsset(newAsset);

            if (existingAsset is not null)
            {
                Logger.LogSection(LogSection.NID, LogLevel.Vrb, $"Updating existing asset. (Id: {existingAsset.Id})", LoggingType.FILE);
                // newAsset now holds the merged existing asset, so the save below writes to that
                // stored record.
                newAsset = dataMapper.UpdateAsset(existingAsset, newAsset);
            }

            Logger.LogSection(LogSection.NID, LogLevel.Vrb, "Saving asset.", LoggingType.FILE);

            deduplicationManager.SaveAsset(newAsset);

            // The id is checked after saving; a non-positive id skips group assignment and sensor
            // tracking.
            if (newAsset.Id > 0)
            {
                AssignToAssetGroup(newAsset.Id);
                UpdateITScannedBy(newAsset.Id, device, currentDbDateTime);
            }

            return FluentResults.Result.Ok();
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.NID, LogLevel.Err, "Management Process IT Error: " + device.Id + " - " + ex.GetInnermostExceptionMessage(),
                LoggingType.FILE);
            // The returned failure message leaves out the exception details, which go only to the
            // log.
            return FluentResults.Result.Fail("Management Process IT Error: " + device.Id + " - Exception occurred.");
        }
    }

    private void UpdateITScannedBy(int assetId, Device device, DateTime currentDbDateTime)
    {
        // A sensor id that does not parse as a GUID skips tracking entirely.
        if (!Guid.TryParse(device.SensorId, out var sensorId))
            return;

        using var contextManager = new ContextManager(dbContextFactory);
        var context = contextManager.Context;

        var itScannedBy = itScannedByRepository.GetByAssetId(assetId, context);

        // Each asset has one row: an existing row is updated in place, and otherwise a new one is
        // added.
        if (itScannedBy is not null)
        {
            itScannedBy.SensorId = sensorId;
            itScannedBy.SensorName = TruncateString(device.ScanServerName, 100);
            itScannedBy.LastScan = currentDbDateTime;
            itScannedByRepository.UpdateAndSave(itScannedBy, context);
            return;
        }

        var itScannedByNew = new ItScannedBy
        {
            AssetId = assetId,
            SensorId = sensorId,
            SensorName = TruncateString(device.ScanServerName, 100),
            LastScan = currentDbDateTime
        };
        itScannedByRepository.AddAndSave(itScannedByNew, context);
    }

    private void AssignToAssetGroup(int assetId)
    {
        using var contextManager = new ContextManager(dbContextFactory);
        assetGroupRepository.AddAssetsToDefaultGroup([assetId], contextManager.Context);
    }

    /// <summary>
    /// Returns null or empty input unchanged; a 150-character name becomes its first 100
    /// characters, while a 40-character name is kept whole.
    /// </summary>
    private static string? TruncateString(string? value, int maxLength)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return value.Length <= maxLength ? value : value[..maxLength];
    }
}
