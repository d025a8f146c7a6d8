/*
 * Declares saving of scanned credentials over a raw IDbConnection rather than the toolkit's
 * IDbContext. One call also takes a LogSection, and the other takes a single credential string.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using System.Data;

namespace PrineMex.IBL.Credentials;

public interface IScannedCredentialsManager
{
    void SaveScannedCredentials(IScanningAsset scanningAsset, IDbConnection dbConnection, LogSection logSection);
    void SaveCustomScannedCredential(IScanningAsset scanningAsset, string credential, IDbConnection dbConnection);
}
