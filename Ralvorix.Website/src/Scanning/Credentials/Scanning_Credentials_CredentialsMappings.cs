/*
 * Backs the credential mappings view. Page_Load has LS.CF.CredentialsMappings.Load fill
 * CredentialMappings by reference, and rendering reads Item1 as the shown count and Item2 as the
 * mappings, keyed by string.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.CF;
using LS.Enums;
using LS.Models;
using System.Collections.Generic;


public class Scanning_Credentials_CredentialsMappings : System.Web.UI.Page, IRequiresSessionState
{
    public Tuple<int, Dictionary<string, CredentialMapping>> CredentialMappings;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The field is passed by reference, so Load can replace the tuple. If Load never assigns
        // it, it stays null.
        LS.CF.CredentialsMappings.Load(sender, e, ref CredentialMappings);
    }
    
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
