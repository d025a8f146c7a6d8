using System.Data;
using Ralvorix.EF.Toolkit;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL.Recognition;

/// <summary>
/// Manager & coordinator class that interacts with the recognition environment.
/// <para>Responsible for sending devices to analyze to the web endpoint, storing the device -> result relations
/// in the database and dealing with the RecognitionQueue.</para>
/// <para>Clustering device -> data (<see cref="IDeviceFingerPrintData"/> objects) to this mapping is done
/// in <see cref="RecognitionDataDispatcher"/>.</para>
/// </summary>
[CLSCompliant(false)]
public interface IRecognitionManager
{
    /// <summary>
    /// Sends a batch of queued devices to the API backend at an asynchrounous interval.
    /// </summary>
    /// <returns>Task of type void</returns>
    Task<RecognizedBatch> SendToApiForRecognition(IList<SystemRecognitionQueue> queueItems,
        RecognitionConfiguration config, IDbContext? context = null);

    /// <summary>
    /// Updates a device that was already captured before, with a new fingerprint.
    /// <para>The implementation will throw an exception when no fingerprint was found for
    /// <paramref name="scanningAsset"/>.<see cref="ScanningAsset.AssetId"/> and <paramref name="captureProtocol"/></para>
    /// </summary>
    /// <param name="scanningAsset">Asset that will be updated</param>
    /// <param name="captureProtocol">Protocol to update the data on</param>
    /// <param name="newData">New fixed data to upload</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    /// <returns>
    /// <para>True when the update was performed, device was enqueued for recognition and it was the first time the given captureprotocol data was captured.</para>
    /// <para>False when the update was skipped and it wasn't the first time the given captureprotocol data was captured.</para>
    /// </returns>
    /// <exception cref="InvalidOperationException"></exception>
    bool UpdateDeviceData(IScanningAsset scanningAsset,
                          CaptureProtocol captureProtocol,
                          string newData,
                          IDbContext context);

    /// <summary>
    /// Updates a device that was already captured before, with a new CaptureDetails fingerprint.
    /// <para>The implementation will throw an exception when no fingerprint was found for
    /// <paramref name="macAddress"/> and <paramref name="detailsData"/>.<see cref="CaptureDetailsData.CaptureProtocol"/></para>
    /// </summary>
    /// <param name="detailsData">Device detail data that will be evaluated and uploaded</param>
    /// <param name="macAddress">Mac address that belongs to this device</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    /// <exception cref="InvalidOperationException"></exception>
    bool UpdateDeviceData(CaptureDetailsData detailsData,
                          string macAddress,
                          IDbContext context);

    /// <summary>
    /// Adds capture-detail data for a MAC. Returns whether it was added.
    /// </summary>
    bool AddDeviceData(CaptureDetailsData detailsData,
                       string macAddress,
                       IDbContext context);

    /// <summary>
    /// Updates a device that was already captured before, with a new CaptureDetails fingerprint.
    /// </summary>
    /// <param name="print">The fingerprint to be added</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    IFingerPrint AddDeviceData(DeviceFingerPrint print,
                               IDbContext context);

    /// <summary>
    /// Asset as DeviceFingerPrint only if an entry doesn't exist already
    /// </summary>
    /// <param name="asset">The Asset to add</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    void AddAssetAsFingerPrintIfNotExists(Asset asset, IDbContext context);

    /// <summary>
    /// AssetRadarDevice as DeviceFingerPrint only if an entry doesn't exist already
    /// </summary>
    /// <param name="device">The AssetRadarDevice to add</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    void AddAssetRadarDeviceAsFingerPrintIfNotExists(AssetRadarDevice device, IDbContext context);

    /// <summary>
    /// Find all assets as DeviceFingerPrint supporting mac ouis with multiple macs for 1 device/asset
    /// <para>and insert the ones that don't exist in the DB already. (SaveChanges wasn't called)</para>
    /// </summary>
    /// <param name="assets">The Assets to add</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    void AddAssetsAsFingerPrintWithoutSave(IList<Asset> assets, IDbContext context);

    /// <summary>
    /// Find all AssetRadarDevices as DeviceFingerPrint supporting mac ouis with multiple macs for 1 device/asset
    /// <para>and insert the ones that don't exist in the DB already. (SaveChanges wasn't called)</para>
    /// </summary>
    /// <param name="assetRadarDevices">The AssetRadarDevices to add</param>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    void AddAssetRadarDevicesAsFingerPrintWithoutSave(IList<AssetRadarDevice> assetRadarDevices, IDbContext context);

    /// <summary>
    /// Fetch all asset and assetradar device fingerprints.
    /// </summary>
    /// <param name="context">Optionally the database context to use for GetAsQueryable, Insert and SaveChanges operations.</param>
    IList<DeviceFingerPrint> FetchAllFingerPrints(IDbContext context);

    /// <summary>
    /// Only fingerprints for the given MACs, unlike FetchAllFingerPrints.
    /// </summary>
    IList<DeviceFingerPrint> FetchFingerPrintsByMacAddresses(List<string> macAddresses,
        IDbContext context);

    /// <summary>
    /// Returns null when the MAC has no recognition.
    /// </summary>
    DeviceRecognition? GetRecognizedDevice(string mac);
    /// <summary>
    /// Returns null when the asset has no recognition.
    /// </summary>
    AssetRecognition? GetRecognizedAsset(int assetId);

    #region Accessors for SystemRecognitionData

    /// <summary>
    /// Uses EF context.
    /// </summary>
    SystemRecognitionData GetSystemRecognitionData(
        int assetId, CaptureProtocol protocol, IDbContext context);
    /// <summary>
    /// Same lookup over a raw connection, for callers without a context.
    /// </summary>
    SystemRecognitionData GetSystemRecognitionData(
        int assetId, CaptureProtocol protocol, IDbConnection connection);
    #endregion

    /// <summary>
    /// A consumer of the RiskInsight Api that sends a list of devices to the RecognitionApi endpoint and saves the results in the database table awk_RiskInsightDevice
    /// </summary>
    /// <param name="assetsToCheck">List of assets to send to the endpoint</param>
    void GetAndSaveRiskInsightResults(IList<Asset> assetsToCheck, RecognitionConfiguration config, DateTime startUtc,
                                      IDbContext context);

    /// <summary>
    /// A crud driver that takes the results from <see cref="GetAndSaveRiskInsightResults"/> and saves it to an awk_RiskInsightDevice
    /// and vulnerability hash tables. From there the core will handle it from there
    /// </summary>
    /// <param name="assetIds">Asset Ids of devices queued</param>
    /// <param name="newRiskInsightDevices">The list of results coming back from</param>
    void RiskInsightDevicesCrud(List<int> assetIds, IDbContext context, List<RiskInsightDevice>? newRiskInsightDevices);
}
