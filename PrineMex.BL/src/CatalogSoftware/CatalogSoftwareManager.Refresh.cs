using PrineMex.Domain.Configuration;
using PrineMex.Logging;

namespace PrineMex.BL.CatalogSoftware;

/// <summary>
/// The catalog refresh (hourly job, and once when the installation is linked to the cloud) and the
/// normalization of the software of assets marked for a rescan.
/// </summary>
public partial class CatalogSoftwareManager
{
    /// <summary>
    /// Adds the software never normalized and renews the recently changed, for Windows, Linux and
    /// macOS, then stamps the configuration's last catalog software update. Nothing runs while
    /// recognition has no configuration for this environment.
    /// </summary>
    public void RefreshCatalogSoftware(bool triggeredByLinkingToCloud = false)
    {
        RecognitionConfiguration recognitionConfiguration = _recognitionConfigurationManager.GetRecognitionConfigurationIfEnabled(_environment, null).GetAwaiter().GetResult();
        if (recognitionConfiguration == null)
        {
            Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Debug, $"Catalog software refresh skipped: no recognition configuration for {_environment}");
            return;
        }

        Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Debug, $"Catalog software refresh started{(triggeredByLinkingToCloud ? " (linked to the cloud)" : string.Empty)}");
        _catalogSoftwareFetcher.AddAndUpdateWindowsCatalogSoftwareAsync(recognitionConfiguration).GetAwaiter().GetResult();
        _catalogSoftwareFetcher.AddAndUpdateLinuxCatalogSoftwareAsync(recognitionConfiguration).GetAwaiter().GetResult();
        _catalogSoftwareFetcher.AddAndUpdateMacCatalogSoftwareAsync(recognitionConfiguration).GetAwaiter().GetResult();

        recognitionConfiguration.LastCatalogSoftwareUpdate = _dateTimeService.GetServiceDateTime();
        _recognitionConfigurationManager.UpdateRecognitionConfiguration(recognitionConfiguration);
        Logger.LogSection(LogSection.CatalogSoftware, LogLevel.Debug, "Catalog software refresh finished");
    }

    /// <summary>
    /// Takes every asset id queued for a rescan out of its bag and normalizes its software again:
    /// each id goes to the Windows, Linux and macOS normalization, which each read only their own
    /// software of the asset. Nothing is taken while recognition has no configuration.
    /// </summary>
    public void NormalizeSoftwareMarkedForRescan()
    {
        RecognitionConfiguration recognitionConfiguration = _recognitionConfigurationManager.GetRecognitionConfigurationIfEnabled(_environment, null).GetAwaiter().GetResult();
        if (recognitionConfiguration == null)
        {
            return;
        }

        var assetIds = new List<string>();
        lock (_lock)
        {
            foreach (var bag in new[] { _assetsToRescanCatalogSoftware, _printersToRescanCatalogSoftware, _networkDevicesToRescanCatalogSoftware })
            {
                while (bag.TryTake(out var assetId))
                {
                    assetIds.Add(assetId);
                }
            }
        }

        if (assetIds.Count == 0)
        {
            return;
        }

        _catalogSoftwareFetcher.NormalizeWindowsSoftwareMarkedForRescan(assetIds, recognitionConfiguration).GetAwaiter().GetResult();
        _catalogSoftwareFetcher.NormalizeLinuxSoftwareMarkedForRescan(assetIds, recognitionConfiguration).GetAwaiter().GetResult();
        _catalogSoftwareFetcher.NormalizeMacOsSoftwareMarkedForRescan(assetIds, recognitionConfiguration).GetAwaiter().GetResult();
    }
}
