/*
 * Adds a license-token lookup keyed by both configuration environment and token type, on top of
 * the shared repository contract.
 */
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Configuration
{
	public interface ILicenseTokenRepository : IRepositoryBase<LicenseToken>
	{
		LicenseToken GetLicenseTokenByEnvironmentAndTokenType(ConfigurationEnvironment environment, TokenType tokenType, EF.Toolkit.IDbContext context);
	}
}
