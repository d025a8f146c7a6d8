using System;
using System.Data;
using LS.DAL;
using LS.Models.Sccm;

namespace LS.Controllers.Sccm
{
    /// <summary>Service layer over SccmRepository for the SCCM sections of the asset page.</summary>
    public class SccmController
    {
        private readonly SccmRepository _sccmRepository;

        public SccmController(SccmRepository sccmRepository)
        {
            _sccmRepository = sccmRepository ?? throw new ArgumentException("sccmRepository");
        }

        /// <summary>The SCCM server that is this asset, with its sites; null when the asset is none.</summary>
        public SccmServer GetSccmServerByAssetId(int assetId)
        {
            SccmServer server = _sccmRepository.GetSccmServerByAssetId(assetId);
            if (server != null)
                server.SccmSites = _sccmRepository.GetSccmSitesBySccmServerId(server.SccmServerId);
            return server;
        }

        /// <summary>The asset's SCCM record with its software and network adapters; an empty one when SCCM reported none.</summary>
        public SccmAsset GetSccmInfoByAssetId(int assetId)
        {
            SccmAsset asset = _sccmRepository.GetSccmAssetByAssetId(assetId);
            if (asset == null)
                return new SccmAsset();
            asset.SccmSoftwares = _sccmRepository.GetSccmSoftwares(asset.SccmAssetId);
            asset.SccmNetworkAdapters = _sccmRepository.GetSccmNetworkAdapters(asset.SccmAssetId);
            return asset;
        }

        public SccmSite GetSccmSiteInfoBySccmSiteId(int sccmSiteId)
        {
            return _sccmRepository.GetSccmSiteBySccmSiteId(sccmSiteId);
        }

        /// <summary>The assets (Inv.SccmAsset rows) the site reported.</summary>
        public DataTable GetAssetsForSccmSiteId(int sccmSiteId)
        {
            return _sccmRepository.GetAssetsForSccmSiteId(sccmSiteId);
        }
    }
}
