using System.Linq;
using LS.Models.AzureAd;
using LS.Models.AzureAd.AzureAdUserData;

namespace LS.DAL
{
    /// <summary>Reads the Azure AD objects the scanning service stores (AzureAdUser, AzureAdObject, its container and organization).</summary>
    public class AzureAdRepository
    {
        public AzureAdUser GetAzureAdUserByUpn(string upn)
        {
            return Utils.DataTableToList<AzureAdUser>(DB.ExecuteDataset("SELECT Id AS AzureAdUserId, * FROM AzureAdUser WHERE UserPrincipalName = @upn",
                DB.NewDBParameter("@upn", upn ?? ""))).FirstOrDefault();
        }

        public AzureAdTenant GetTenantIdAndNameByAdObjectId(int azureAdObjectId)
        {
            return Utils.DataTableToList<AzureAdTenant>(DB.ExecuteDataset(@"SELECT AzureScanning.AzCtrnrs.TenantId, AzureAdOrganization.Displayname AS Name
                FROM AzureAdObject
                JOIN AzureScanning.AzCtrnrs ON AzureScanning.AzCtrnrs.ContainerId = AzureAdObject.AzureAdContainerId
                LEFT JOIN AzureAdOrganization ON AzureAdOrganization.Id = AzureAdObject.AzureAdContainerId
                WHERE AzureAdObject.AzureAdObjectId = @id", DB.NewDBParameter("@id", azureAdObjectId))).FirstOrDefault();
        }
    }
}
