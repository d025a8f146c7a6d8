using System.Collections.Generic;
using System.Data;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Exchange;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL;

/// <summary>
/// Exchange server detection, scanning, parsing and storage.
/// </summary>
[System.CLSCompliant(false)]
public interface IExchangeManager
{
    /// <summary>
    /// Tells whether an asset is an active Exchange server in its domain, using the given
    /// credentials.
    /// </summary>
    bool IsActiveExchangeServerInDomain(Asset asset, List<SystemCredential> credentials);

    /// <summary>
    /// Scans and parses without saving; pass the result to Save to store it.
    /// </summary>
    ExchangeScanResult ScanAndParseExchange(string assetUnique, List<SystemCredential> credentials, IDbContext dbContext);

    /// <summary>
    /// Scans, parses, and saved the exchange server information from an asset
    /// </summary>
    /// <param name="assetUnique">The asset that represents the exchange server</param>
    /// <param name="credentials">The set of credential that can be used to scan the given exchange asset</param>
    /// <param name="connection">A connection with the database</param>
    /// <returns>The scan result</returns>
    ExchangeScanResult ScanParseAndSaveExchange(string assetUnique, List<SystemCredential> credentials, IDbConnection connection);

    /// <summary>
    /// Saves the <see cref="ExchangeScanResult"/>
    /// </summary>
    /// <param name="scanResult">The <see cref="ExchangeScanResult"/>to save</param>
    /// <param name="dbContext">The database context</param>
    void Save(ExchangeScanResult scanResult, IDbContext dbContext);

    /// <summary>
    /// Saves an imported scan result (a scan file) in a context of its own, replacing the server's stored data.
    /// </summary>
    void UpdateOrInsertScanResult(ExchangeScanResult scanResult);

    /// <summary>
    /// WaitTime is the minimum gap since the last Exchange scan, together with the scan mode.
    /// </summary>
    bool IsScanNow(int assetId, int waitTime, ScanItemMode mode, IDbContext dbContext);

    /// <summary>
    /// Checks if it can reach the LSInstaller service on the provided host 
    /// </summary>
    /// <param name="ipAddress">The target of the ipaddress</param>
    /// <param name="credentials">The credentials</param>
    /// <returns>True if the service can be reached (with wmi)</returns>
    bool HasRunningExchangeService(string ipAddress, List<ICredential> credentials);

    /// <summary>
    /// Removes the stored Exchange data of one asset and server, such as before a new scan result
    /// is saved.
    /// </summary>
    void DeleteOldServerData(int assetId, ExchangeServer server, IDbContext dbContext);
    /// <summary>
    /// Full scan of a scanning asset; credentials are obtained through the credential manager
    /// rather than passed in.
    /// </summary>
    void ScanAsset(ScanningAsset scanningAsset, ICredentialManager credentialManager, IDB db);
}
