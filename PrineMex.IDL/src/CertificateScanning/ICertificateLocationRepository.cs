/*
 * Adds asset-scoped queries for certificate locations: the certificate ids as longs, and the
 * location records themselves.
 */
using System.Collections.Generic;

using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.CertificateScanning
{
	public interface ICertificateLocationRepository : IRepositoryBase<CertificateLocation>
	{
		/// <summary>
		/// dbContext defaults to null here, while the location query below requires one.
		/// </summary>
		List<long> GetCertificateIdsByAssetId(int assetId, EF.Toolkit.IDbContext dbContext = null);
		ICollection<CertificateLocation> GetCertificateLocationsForAsset(int assetId, EF.Toolkit.IDbContext context);
	}
}
