using System;
using LS.DAL;
using LS.Enums.AssetChangeLog;

namespace LS.Controllers
{
    /// <summary>Service layer over AssetChangeLogRepository for the asset scan-time page.</summary>
    public class AssetChangeLogController
    {
        private readonly AssetChangeLogRepository _assetChangeLogRepository;

        public AssetChangeLogController(AssetChangeLogRepository assetChangeLogRepository)
        {
            _assetChangeLogRepository = assetChangeLogRepository ?? throw new ArgumentNullException("assetChangeLogRepository");
        }

        /// <summary>The last time the source changed the asset; null when it never did.</summary>
        public DateTime? GetLastLogDate(int assetId, AssetChangeSource source)
        {
            return _assetChangeLogRepository.GetLastLogDate(assetId, source);
        }
    }
}
