/*
 * Passes every asset error operation straight to the injected repository and adds no logic of its
 * own. The caller supplies the EF context, or, for deleting old scan errors, an IDB handle and an
 * IDbConnection. This means the caller and the repository decide the transaction scope and when
 * changes are saved.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using System.Data;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL
{
    public class AssetErrorManager : IAssetErrorManager
    {
        private readonly IAssetErrorRepository assetErrorRepository;

        public AssetErrorManager(IAssetErrorRepository assetErrorRepository)
        {
            // A null repository is rejected here, so every later call can use the field without a
            // check.
            this.assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException("assetErrorRepository");
        }

        public void Add(AssetError assetError, IDbContext context)
        {
            this.assetErrorRepository.Add(assetError, context);
        }

        public void RemoveErrorByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            this.assetErrorRepository.RemoveErrorByAssetIdAndErrorType(assetId, type, context);
        }

        public void DeleteOldScanErrors(int assetId, IDB db, IDbConnection sqlCon)
        {
            this.assetErrorRepository.DeleteOldScanErrors(assetId, db, sqlCon);
        }

        public IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            return this.assetErrorRepository.GetErrorsByAssetIdAndErrorType(assetId, type, context);
        }

        /// <summary>
        /// The list is passed on unchanged, and both removal and saving happen inside the
        /// repository call.
        /// </summary>
        public void RemoveAndSaveMultiple(IList<AssetError> oldErrors, IDbContext context)
        {
            this.assetErrorRepository.RemoveAndSaveMultiple(oldErrors, context);
        }
    }
}
