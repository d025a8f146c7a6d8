using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;

namespace PrineMex.DL.Repositories.Configuration
{
    public class LicenseTokenRepository : RepositoryBase<LicenseToken>, ILicenseTokenRepository
    {
        public LicenseTokenRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// The first token of that environment and type; null when there is none.
        /// </summary>
        public LicenseToken GetLicenseTokenByEnvironmentAndTokenType(ConfigurationEnvironment environment, TokenType tokenType, IDbContext context)
        {
            return base.FirstOrDefault(x => x.Environment == environment && x.TokenType == tokenType, context);
        }
    }
}
