using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Credentials;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL;

/// <summary>
/// Interface for the class that scans devices related to Citrix
/// </summary>
public interface ICitrixScanning
{
    /// <summary>
    /// Scan XenServer
    /// </summary>
    /// <param name="myDevice">my xenserver</param>
    /// <param name="credentials">List of credentials to use</param>
    void ScanXenserver(IScanningAsset myDevice, KeyRing credentials);

    /// <summary>
    /// Updates database pool.last_negotiate_attempt with current time in UTC.
    /// </summary>
    /// <param name="ipAddress">Pool ip address</param>
    /// <param name="dbContext">The <see cref="IDbContext"/></param>
    void SetPoolLastTried(string ipAddress, IDbContext dbContext);
}
