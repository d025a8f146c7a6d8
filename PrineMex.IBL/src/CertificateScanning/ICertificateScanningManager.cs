/*
 * Declares a scan that yields certificates for an asset using a credential, and a save by asset id
 * with an optional context defaulting to null.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.CertificateScanning;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Credentials;

namespace PrineMex.IBL.CertificateScanning
{
    public interface ICertificateScanningManager
    {
        IEnumerable<Certificate> ScanCertificates(IScanningAsset asset, ICredential credential);
        /// <summary>
        /// Takes an IList while the scan returns an IEnumerable, so scan output needs converting,
        /// for example with ToList, before saving.
        /// </summary>
        void SaveCertificatesForAsset(int assetId, IList<Certificate> certificates, IDbContext dbContext = null);
    }
}
