/*
 * Loads the user named by the upn query-string value, filtered by a domain id from the query
 * string or else the current user's domain, and exposes the user's tenant id through a nullable
 * property.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using LS;
using LS.DB;

using LsOnPremisesAdDelegations;
using LsEnums;

public partial class User_Tabs_AzureAd_Organization : System.Web.UI.Page
{
    protected AzureAdUser AzureAdUser = new AzureAdUser();

    /// <summary>
    /// Reading gives null once a failed lookup leaves AzureAdUser null; assigning null throws,
    /// because the Guid cast needs a value.
    /// </summary>
    public Guid? AzureAdUserTenantId
    {
        get
        {
            return AzureAdUser?.TenantId;
        }
        set
        {
            AzureAdUser.TenantId = (Guid)value;
        }
    }

	protected void Page_Load(object sender, EventArgs e)
	{
        // A missing domainId converts to 0, while a non-numeric one throws FormatException.
        var domainId = Convert.ToInt32(Request.QueryString["domainId"]);

        if (domainId == 0)
        {
            domainId = LS.User.Current().DomainId;
        } 

        var upn = Request.QueryString["upn"];

        // Exit when a UserPrincipalName is not provided.
        if (string.IsNullOrWhiteSpace(upn))
        {
            return;
        }

        // Get the user from the database.
        AzureAdUser = db.OnPremisesAdsGetModel<AzureAdUser>(
            upn,
            sql: "azureAdUserGet",
            filters: new Dictionary<string, object>() { 
                { "@domainId", domainId } 
            }
        );

        if (AzureAdUser == null)
        {
            return;
        }

        AzureAdUser.ManagerId = AzureAdUser.Manager == null ? 0 : AzureAdUser.Manager.Id;

	}
}
