/*
 * Returns local admin credentials for one asset and domain from a supplied credential set and
 * PasswordEncoder, and cleans up expired entries for a day count through a caller-supplied
 * context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Encryption;
using System.Collections.Generic;
using System.Runtime.Versioning;

namespace PrineMex.BL.Credentials;

public interface ILapsCredentialManager
{
	IReadOnlyCollection<ICredential> GetLocalAdminCredentials(IReadOnlyCollection<ICredential> lapsCredentials, PasswordEncoder passwordEncoder, string assetUnique, string domain);
	void CleanupExpired(int days, IDbContext context);
}
