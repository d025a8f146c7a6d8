/*
 * Declares one asynchronous call returning a LicenseToken for an environment and token type, with
 * a LogSection and an optional context defaulting to null.
 */
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Logging;

namespace PrineMex.IBL.Configuration
{
    public interface ILicenseTokenManager
    {
        Task<LicenseToken> GetLicenseTokenAsync(ConfigurationEnvironment environment, LogSection logSection, TokenType tokenType, IDbContext context = null);
    }
}
