namespace Ralvorix.OT.BL
{
    using Ralvorix.OT.DL.Interfaces;
    using Ralvorix.OT.Models;
    using PrineMex.Logging;
    using PrineMex.Utilities.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The assets' part of Save: each asset is
    /// found by its IP, each of its scan records by its Mac, and stored under the sensor that reported them; a scan
    /// record's errors and extended information are replaced by the ones of this scan.
    /// </summary>
    internal partial class OtManager
    {
        internal bool SaveAssets(Sensor sensor, List<Asset> assets)
        {
            Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Trying to save Assets.", LoggingType.Info);

            try
            {
                using (var context = _otDbContextFactory.Create())
                {
                    foreach (var asset in assets)
                    {
                        var dbAsset = _assetRepository.GetByIp(asset.IP, context);
                        asset.Id = dbAsset?.Id ?? 0;
                        asset.SensorId = sensor.Id;
                        asset.LastChanged = DateTime.UtcNow;
                        dbAsset = _assetRepository.UpdateGraph(context, asset, mapping: null, allowDelete: true);

                        foreach (var scanInfo in asset.ScanInfos)
                        {
                            SaveScanInfo(dbAsset, scanInfo, context);
                        }
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Error, $"Error happened in SaveAssets: { ex.GetInnermostExceptionMessage()}.", LoggingType.Info);
                throw;
            }
        }

        private void SaveScanInfo(Asset asset, ScanInfo scanInfo, IOtDbContext context)
        {
            var dbScanInfo = _scanInfoRepository.GetByMac(scanInfo.Mac, context);
            scanInfo.Id = dbScanInfo?.Id ?? 0;
            scanInfo.AssetId = asset.Id;
            scanInfo.LastChanged = DateTime.UtcNow;
            dbScanInfo = _scanInfoRepository.UpdateGraph(context, scanInfo, mapping: null, allowDelete: true);

            context.Set<ScanError>().RemoveRange(dbScanInfo.ScanErrors.ToList());
            context.Set<ExtendedScanInfo>().RemoveRange(dbScanInfo.ExtendedScanInfos.ToList());
            foreach (var error in scanInfo.ScanErrors)
            {
                context.Set<ScanError>().Add(new ScanError { ErrorMessage = error.ErrorMessage, ScanInfoId = dbScanInfo.Id });
            }

            foreach (var info in scanInfo.ExtendedScanInfos)
            {
                context.Set<ExtendedScanInfo>().Add(new ExtendedScanInfo { Key = info.Key, Value = info.Value, ScanInfoId = dbScanInfo.Id });
            }

            context.SaveChanges();
        }
    }
}
