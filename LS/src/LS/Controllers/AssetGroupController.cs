/*
 * Passes asset group reads straight through to the AssetGroupRepository given at construction,
 * with no caching or checks of its own.
 */
using LS.DAL;
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace LS.Controllers
{
    public class AssetGroupController
    {
        private readonly AssetGroupRepository _assetGroupRepository;

        public AssetGroupController(AssetGroupRepository assetGroupRepository)
        {
            // A null repository fails here, at construction, with an ArgumentException rather than
            // at the first read.
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentException();
        }

        public List<AssetGroup> GetAssetGroups()
        {
            return _assetGroupRepository.GetAssetGroups();
        }

        /// <summary>
        /// Load one AssetGroup
        /// </summary>
        public AssetGroup GetAssetGroup(int id)
        {
            return _assetGroupRepository.GetAssetGroup(id);
        }
    }
}
