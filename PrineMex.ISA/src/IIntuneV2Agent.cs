/*
 * Contract for scanning Intune and checking credentials with a Microsoft Graph credential. Each
 * operation comes as a blocking call and a Task-returning twin.
 */
using System.Threading.Tasks;
using PrineMex.Domain.Intune;
using PrineMex.Domain.MsGraph;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    public interface IIntuneV2Agent
    {
        IntuneContainer ScanIntuneContainer(MsGraphCredential credential);

        Task<IntuneContainer> ScanIntuneContainerAsync(MsGraphCredential credential);

        CredentialCheckResult IsValidCredential(MsGraphCredential credential);

        Task<CredentialCheckResult> IsValidCredentialAsync(MsGraphCredential credential);
    }
}
