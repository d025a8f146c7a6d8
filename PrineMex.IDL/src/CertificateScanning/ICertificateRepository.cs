/*
 * Adds two certificate operations: a thumbprint lookup that includes enhanced key usages, and
 * attaching further usages to a certificate.
 */
using System.Collections.Generic;

using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.CertificateScanning
{
	public interface ICertificateRepository : IRepositoryBase<Certificate>
	{
		Certificate GetByThumbprintWithEnhancedKeyUsages(string thumbprint, EF.Toolkit.IDbContext context);

		/// <summary>
		/// Returns a bool, so callers must check the result to learn whether the usages were added.
		/// </summary>
		bool TryAddEnhancedKeyUsages(Certificate certificate, IEnumerable<CertificateEnhancedKeyUsage> usages, EF.Toolkit.IDbContext context);
	}
}
