using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AzureAd
{
    public interface IAzureAdOrganizationRepository : IRepositoryBase<Domain.AzureAd.AzureAdOrganization>
    {
    }
}
