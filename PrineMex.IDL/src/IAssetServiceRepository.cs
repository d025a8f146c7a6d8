/*
 * Declares lookups of AssetService records by asset id on top of the shared repository base; every
 * query runs in a database context the caller passes in.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;


namespace PrineMex.IDL
{
    public interface IAssetServiceRepository : IRepositoryBase<AssetService>
    {
        IList<AssetService> GetStartedByAssetIdAndServiceName(int assetId, string serviceName, IDbContext context);

        /// <summary>
        /// Returns a plain DateTime, not a nullable one.
        /// </summary>
        DateTime GetLastScannedByAssetId(int assetId, IDbContext context);
    }
}
