using System;
using System.Data;

using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Interfaces
{
    /// <summary>
    /// Contract for reacting to errors raised while an asset is being scanned, given the asset, the
    /// scan section and the open database connection.
    /// </summary>
    public interface IScanningCore
    {
        /// <summary>
        /// Handles an error that occurred during a scan
        /// </summary>
        /// <param name="ex">thrown exception</param>
        /// <param name="section">scan section</param>
        /// <param name="sqlConnection">SQL connection</param>
        void HandleConnectionError(Exception ex, ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection);
    }
}
