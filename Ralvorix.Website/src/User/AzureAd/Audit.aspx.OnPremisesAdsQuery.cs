/*
 * Loads the user named by the upn query-string value when the page loads, leaving the default
 * empty user when upn is blank, and sets ManagerId from the loaded user's Manager.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LS;
using LS.DB;

using LsOnPremisesAdDelegations;
using Newtonsoft.Json;

public partial class User_Tabs_AzureAd_Audit : System.Web.UI.Page
{
    protected AzureAdUser AzureAdUser = new AzureAdUser();

	protected void Page_Load(object sender, EventArgs e)
	{
        var upn = Request.QueryString["upn"];

        // Exit when a UserPrincipalName is not provided.
        if (string.IsNullOrWhiteSpace(upn))
        {
            return;
        }

        // Get the user from the database.
        AzureAdUser = db.OnPremisesAdsGetModel<AzureAdUser>(
            upn,
            sql: "azureAdUserGet"
        );

        // A failed lookup leaves AzureAdUser null, replacing the empty default.
        if (AzureAdUser == null)
        {
            return;
        }

        // A user with no Manager gets ManagerId 0; otherwise ManagerId copies Manager.Id.
        AzureAdUser.ManagerId = AzureAdUser.Manager == null ? 0 : AzureAdUser.Manager.Id;

	}
}
