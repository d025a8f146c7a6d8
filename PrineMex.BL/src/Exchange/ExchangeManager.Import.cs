using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;

namespace PrineMex.BL
{
    public partial class ExchangeManager
    {
        /// <summary>
        /// An imported scan result (a scan file of another scanning server) is saved as a scan's, in a context of
        /// its own; the server data stored for its asset before is removed first, so the import replaces it.
        /// </summary>
        public void UpdateOrInsertScanResult(ExchangeScanResult scanResult)
        {
            if (scanResult?.Server == null)
            {
                return;
            }

            using DatabaseContext dbContext = new DatabaseContext();
            Asset? asset = GetServerAsset(scanResult.AssetUnique, dbContext);
            if (asset == null)
            {
                return;
            }

            ExchangeServer? storedServer = exchangeServerRepository.GetByAssetId(asset.Id, dbContext, false);
            if (storedServer != null)
            {
                exchangeServerRepository.RemoveAndSave(storedServer, dbContext);
            }

            scanResult.Server.AssetId = asset.Id;
            Save(scanResult, dbContext);
        }
    }
}
