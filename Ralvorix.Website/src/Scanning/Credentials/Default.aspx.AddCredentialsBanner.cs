/*
 * Page_Load sets the public banner flag through the out parameter of CF.Credentials.Load.
 */
using System;
using System.Web.UI;
using LS;
using LS.FeatureToggles;

public partial class scanning_Credentials_Default : NoViewStatePage
{
    public bool ShowAddCredentialsBanner;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Because the argument is out, Load must assign the flag whenever it returns normally.
        CF.Credentials.Load(out ShowAddCredentialsBanner);
    }
}
