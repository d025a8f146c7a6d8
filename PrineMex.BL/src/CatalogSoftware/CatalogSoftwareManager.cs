/*
 * Keeps the configuration environment read from application settings and three sets of asset ids
 * whose catalog software is to be rescanned. NormalizeNewSoftware loads the recognition
 * configuration once and hands it to the fetcher for Windows, Linux and macOS in that order.
 * MarkAssetSoftwareForRescan files an id into the set that matches its asset type, holding a lock
 * so that the membership check and the add happen as one step.
 */
using System.Collections.Concurrent;
using System.Configuration;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IBL.Configuration;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.CatalogSoftware;

[CLSCompliant(false)]
public partial class CatalogSoftwareManager : ICatalogSoftwareManager
{
    private readonly IDateTimeService _dateTimeService;
    private readonly IRecognitionConfigurationManager _recognitionConfigurationManager;
    private readonly ICatalogSoftwareFetcher _catalogSoftwareFetcher;
    private readonly ConfigurationEnvironment _environment;
    private readonly object _lock = new();

    private readonly ConcurrentBag<string> _assetsToRescanCatalogSoftware = [];
    private readonly ConcurrentBag<string> _printersToRescanCatalogSoftware = [];
    private readonly ConcurrentBag<string> _networkDevicesToRescanCatalogSoftware = [];

    public CatalogSoftwareManager(IDateTimeService dateTimeService, IRecognitionConfigurationManager recognitionConfigurationManager, ICatalogSoftwareFetcher catalogSoftwareFetcher)
    {
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
        _catalogSoftwareFetcher = catalogSoftwareFetcher ?? throw new ArgumentNullException(nameof(catalogSoftwareFetcher));
        string? environment = ConfigurationManager.AppSettings["Environment"];
        // A missing "Environment" setting falls back to the text "1". A value that is not an
        // integer makes int.Parse throw, so construction fails.
        _environment = (ConfigurationEnvironment)int.Parse(environment ?? "1");
    }

    public async Task NormalizeNewSoftware()
    {
        // Loaded once and awaited first, because each of the three fetch calls below needs it.
        RecognitionConfiguration recognitionConfiguration = await _recognitionConfigurationManager.GetRecognitionConfigurationIfEnabled(_environment, null);

        // The three calls run one after another; an exception in one means the later ones never
        // run.
        await _catalogSoftwareFetcher.AddWindowsCatalogSoftwareAsync(recognitionConfiguration);
        await _catalogSoftwareFetcher.AddLinuxCatalogSoftwareAsync(recognitionConfiguration);
        await _catalogSoftwareFetcher.AddMacOsCatalogSoftwareAsync(recognitionConfiguration);
    }

    public void MarkAssetSoftwareForRescan(string assetId, AssetTypes assetType)
    {
        // ConcurrentBag allows duplicates, so Contains and Add must run under the lock as one step
        // to keep each id at most once per set.
        lock (_lock)
        {
            // An id already in its set fails the when guard. Asset types with no case here fall
            // through, so both are ignored.
            switch (assetType,assetId)
            {
                case (AssetTypes.Windows,_) when !_assetsToRescanCatalogSoftware.Contains(assetId):
                    _assetsToRescanCatalogSoftware.Add(assetId);
                    break;
                case (AssetTypes.Networkdevice, _) when !_networkDevicesToRescanCatalogSoftware.Contains(assetId):
                    _networkDevicesToRescanCatalogSoftware.Add(assetId);
                    break;
                case (AssetTypes.Printer, _) when !_printersToRescanCatalogSoftware.Contains(assetId):
                    _printersToRescanCatalogSoftware.Add(assetId);
                    break;
            }
        }
    }
}
