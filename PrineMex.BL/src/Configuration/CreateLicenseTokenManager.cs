/*
 * Requests a new license token from a remote service and logs failures. FetchNewToken builds the
 * request from three sources: the stored system config, the scan config's service version, and
 * license information read over the caller's database connection. It then posts the request
 * through the service agent. The caller supplies the context, so this class neither opens nor
 * saves one. The response is returned unchanged, whether or not it signals success.
 */
using System;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Logging;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.Strings;
using Microsoft.EntityFrameworkCore;
using System.Text;

namespace PrineMex.BL.Configuration;

public class CreateLicenseTokenManager : ICreateLicenseTokenManager
{
    private readonly IScanConfig scanConfig;
    private readonly ISystemConfigRepository systemConfigRepository;
    private readonly IEncodedLicenseInformationSource encodedLicenseInformationSource;
    private readonly ICreateLicenseTokenServiceAgent serviceAgent;

    public CreateLicenseTokenManager(IScanConfig scanConfig, ISystemConfigRepository systemConfigRepository, IEncodedLicenseInformationSource encodedLicenseInformationSource, ICreateLicenseTokenServiceAgent serviceAgent)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
        this.encodedLicenseInformationSource = encodedLicenseInformationSource ?? throw new ArgumentNullException(nameof(encodedLicenseInformationSource));
        this.serviceAgent = serviceAgent ?? throw new ArgumentNullException(nameof(serviceAgent));
    }

    public async Task<CreateLicenseTokenResponse?> FetchNewToken(ConfigurationEnvironment environment, IDbContext context, TokenType tokenType)
    {
        CreateLicenseTokenRequest cleanNewTokenRequest = this.CreateNewTokenRequest(environment, context, tokenType);
        CreateLicenseTokenResponse? createLicenseTokenResponse = await this.serviceAgent.PostRequest(cleanNewTokenRequest);
        // A missing response, or any Status other than 1, is logged as an error using the response
        // message when there is one. The result is still returned, so callers must check Status
        // themselves.
        if (createLicenseTokenResponse == null || createLicenseTokenResponse.Status != 1)
        {
            Logger.LogSection(LogSection.CreateLicenseToken, LogLevel.Error, "[CreateLicenseToken] Error : " + (createLicenseTokenResponse?.Message ?? "Unknown error"));
        }

        return createLicenseTokenResponse;
    }

    private CreateLicenseTokenRequest CreateNewTokenRequest(ConfigurationEnvironment environment, IDbContext context, TokenType tokenType)
    {
        PrineMex.Domain.SystemConfig config = this.systemConfigRepository.GetConfig(context);
        // The IDbContext is cast to an EF Core DbContext to reach its underlying connection. A
        // context of any other type makes this cast throw InvalidCastException.
        global::System.Data.Common.DbConnection dbConnection = ((Microsoft.EntityFrameworkCore.DbContext)(object)context).Database.GetDbConnection();
        EncodedLicenseInformation information = this.encodedLicenseInformationSource.GetInformation(dbConnection);
        // The license key and order reference are passed through EncodeBase64String with UTF-8. A
        // null OrderedByName becomes an empty string first. Both enums are sent as their integer
        // values.
        CreateLicenseTokenRequest result = new CreateLicenseTokenRequest
        {
            License = config.Licensekey.EncodeBase64String(UTF8Encoding.UTF8),
            Version = this.scanConfig.ServiceVersion,
            Environment = (int)environment,
            OrderReference = (information.OrderedByName ?? string.Empty).EncodeBase64String(UTF8Encoding.UTF8),
            TokenType = (int)tokenType,
            AssetState = config.AssetState
        };
        return result;
    }
}
