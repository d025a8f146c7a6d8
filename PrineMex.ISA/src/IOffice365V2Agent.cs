/*
 * Contract for scanning an Office 365 organization with a Microsoft Graph credential. It offers
 * blocking and Task-returning forms of the scan and the credential check, plus an endpoint setter
 * keyed by Exchange environment name.
 */
using System.Threading.Tasks;
using PrineMex.Domain.Office365;
using PrineMex.Domain.MsGraph;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    public interface IOffice365V2Agent
    {
        Office365Organization ScanOffice365(MsGraphCredential credential);

        Task<Office365Organization> ScanOffice365Async(MsGraphCredential credential);

        CredentialCheckResult IsValidCredential(MsGraphCredential credential);

        Task<CredentialCheckResult> IsValidCredentialAsync(MsGraphCredential credential);

        void SetEndpoint(ExchangeEnvironmentName exchangeEnvironmentName);
    }
}
