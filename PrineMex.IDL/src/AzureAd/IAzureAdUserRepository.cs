using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AzureAd
{
    public interface IAzureAdUserRepository : IRepositoryBase<Domain.AzureAd.AzureAdUser>
    {
    }
}
