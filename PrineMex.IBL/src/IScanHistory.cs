/*
 * Declares logging scans on an IDbConnection, either from an IScanningAsset or from an explicit
 * asset id, ScanMethod, description and time. LogScans applies one method and time to many asset
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL
{
    public interface IScanHistory
    {
        void LogScan(IScanningAsset scanningAsset, IDbConnection conn);

        void LogScan(int assetId, ScanMethod scanMethod, string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn);

        void LogScans(IEnumerable<int> assetIds, ScanMethod scanMethod,
            string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn);
    }
}
