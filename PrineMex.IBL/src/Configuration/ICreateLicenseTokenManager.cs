/*
 * Declares one asynchronous call returning a CreateLicenseTokenResponse for an environment and
 * token type, using a caller-given context.
 */
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.ISA.CreateLicenseToken;

namespace PrineMex.IBL.Configuration
{
    public interface ICreateLicenseTokenManager
    {
        Task<CreateLicenseTokenResponse> FetchNewToken(ConfigurationEnvironment environment, IDbContext context, TokenType tokenType);
    }
}
