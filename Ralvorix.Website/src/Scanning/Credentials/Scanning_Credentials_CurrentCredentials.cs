/*
 * Backs the current credentials view. Page_Load has LS.CF.CurrentCredentials.Load fill
 * credentials, globalcredentials, hasherror and amount by reference, and the rendering class reads
 * them and calls CheckLoginAssigned for global rows.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Resources;
using System.Web.Compilation;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Caching;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.Security;
using System.Web.Profile;
using System.Web.Configuration;
using System.Collections.Generic;
using System.Web.Routing;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using Ralvorix;


public class Scanning_Credentials_CurrentCredentials : System.Web.UI.Page, IRequiresSessionState {
    
    public int amount;
    
    public bool hasherror;
    
    public System.Data.DataTable Uniqueipcredentials;
    
    public System.Data.DataTable Uniquewindowscredentials;
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    




    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CurrentCredentials.Load(sender, e, ref credentials, ref globalcredentials,ref hasherror, ref amount);
    }

    
/// <summary>
/// Created empty, so the render loops still find a table with no rows if Load leaves it unchanged.
/// </summary>
public DataTable credentials=new DataTable();

public DataTable globalcredentials = new DataTable();


public List < string > UniqueIps = new List < string >();
    	


/// <summary>
/// Returns HTML, not plain text. An empty login yields a red "no login assigned" span, and anything
/// else is Server.HtmlEncode'd, so "a&amp;b" becomes "a&amp;amp;b". Callers write the result
/// without encoding it again.
/// </summary>
public string CheckLoginAssigned(string login)
    {
        if (login == "")
        {
            return "<span style='color: rgb(255, 0, 0);'>no login assigned</span>";
        }
        return Server.HtmlEncode(login);
    }
}
