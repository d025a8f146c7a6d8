/*
 * Declares one asynchronous call that posts a license-token request and returns its parsed
 * response.
 */
using System.Threading.Tasks;

namespace PrineMex.ISA.CreateLicenseToken
{
    public interface ICreateLicenseTokenServiceAgent
    {
        Task<CreateLicenseTokenResponse> PostRequest(CreateLicenseTokenRequest request);
    }
}
