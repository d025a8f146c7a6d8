using System;
using LS.DAL;
using LS.Models.AzureAd;
using LS.Models.AzureAd.AzureAdUserData;

namespace LS.Controllers
{
    /// <summary>Service layer over AzureAdRepository for the user pages' Azure AD tabs.</summary>
    public class AzureAdController
    {
        private readonly AzureAdRepository _azureAdRepository;

        public AzureAdController(AzureAdRepository azureAdRepository)
        {
            _azureAdRepository = azureAdRepository ?? throw new ArgumentException("azureAdRepository");
        }

        /// <summary>The user with this user principal name and its manager; null when there is none.</summary>
        public AzureAdUser GetAzureAdUserByUpn(string upn)
        {
            AzureAdUser user = _azureAdRepository.GetAzureAdUserByUpn(upn);
            if (user != null && !string.IsNullOrEmpty(user.ManagerUpn))
                user.Manager = _azureAdRepository.GetAzureAdUserByUpn(user.ManagerUpn);
            return user;
        }

        /// <summary>The tenant of an Azure AD object (a user's AzureAdUserId); null when the object is unknown.</summary>
        public AzureAdTenant GetTenantIdAndNameByAdObjectId(int azureAdObjectId)
        {
            return _azureAdRepository.GetTenantIdAndNameByAdObjectId(azureAdObjectId);
        }
    }
}
