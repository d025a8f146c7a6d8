/*
 * Declares warranty scanning: a start call, per-asset add and fill steps, saving warranties over a
 * raw IDbConnection, and recording a try by asset id.
 */
using PrineMex.Domain.Scanning;
using Ralvorix.WarrantyScanning;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IBL
{
    public interface IWarrantyScanning
    {
        void StartScanning();
        void AddAssetIfNeeded(IScanningAsset scanningAsset, IDbConnection sqlConn);
        void FillScanningAsset(IScanningAsset scanningAsset);
        /// <summary>
        /// The only call here with an optional flag; forceStartDate defaults to false.
        /// </summary>
        void SaveWarranties(IScanningAsset scanningAsset, IEnumerable<Warranty> warranties, IDbConnection sqlConn, bool forceStartDate = false);
        void SaveWarrantyTry(int assetId);
    }
}
