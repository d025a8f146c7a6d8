/*
 * Reads a notifications API while rendering this master page: HasNotifications checks a config
 * setting and a cookie, then, if the session holds Notification_Data, has AppIterator call
 * GetNotifications to fetch the response text. It writes that text into a script literal. The
 * property returns false on every path.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class main : System.Web.UI.MasterPage
{

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected bool HasNotifications
    {
        get
        {
            bool show = false;

            DateTime dt = DateTime.Now;

            TextWriter textWriter = null;


            // A missing setting counts as true; when false, the script literal is left unchanged.
            if(!LSDBConfig.GetConfigBool("checkForNotifications", true))
            {
                return false;
            }
            
            // With no cookie, check stays true; an unparsable value makes TryParse set it to
            // false.
            bool check = true;
            try
            {
                if (Request.Cookies["check_Notifications"] != null)
                    bool.TryParse(Request.Cookies["check_Notifications"].Value, out check);
            }
            catch { }

            if(check)
            {
                DateTime nextCheck = dt;
                if (Session["Notification_Data"] != null)
                {
                    string data = "";
                    try
                    {
                        data = Session["Notification_Data"].ToString();

                        // Errors here, including Convert.ToDateTime failing after a successful
                        // fetch, are swallowed, and textWriter keeps whatever was fetched.
                        bool bresult = AppIterator.IterateAppPoolRequest(new AppIterator.SiteIterator(GetNotifications), out textWriter);

                        if (bresult)
                        {

                            nextCheck = Convert.ToDateTime(data);
                        }
                        

                    }
                    catch {

                    }
                }

            }
            // Null or empty output becomes "-", so the script always assigns a non-empty string.
            string v = textWriter != null && textWriter.ToString().Length > 0 ? textWriter.ToString() : "-";


            foreach (Control c in scripttext.Controls)
            {
                if (c.GetType() == typeof(LiteralControl))
                {
                    if (c.ID == "literal1")
                    {
                        LiteralControl c1 = ((LiteralControl)c);
                        // JavaScriptStringEncode escapes quotes and line breaks so the text stays
                        // inside the single-quoted literal.
                        c1.Text = "dataBox.value = '" + HttpUtility.JavaScriptStringEncode(v) + "';";
                    }
                }

            }


            return show;
        }
    }
    bool GetNotifications(string AppPoolId, string SiteId, out TextWriter response)
    {
        response = new StringWriter();
        // Both ids are ignored; the URL uses the current request's scheme, host and port plus the
        // path prefix.
        string url = Request.Url.GetLeftPart(UriPartial.Authority) + LS.General.PathPrefix() + "Api/Notification/Notifications";

        if (string.IsNullOrEmpty(url))
            return false;
        try
        {
            // On an exception the method returns false.
            AppIterator.CreateWebRespon(url, "GET", ref response);

            return true;
        }
        catch (Exception)
        {

        }
        return false;
    }
    protected bool ShowLicenseWarning
    {
        get
        {
            // True whenever the session lacks the SAAS feature.
            return !Feature.IsFeatureUnlocked(this.SessionGlobal, Feature.FeatureEnum.SAAS);
        }
    }
}
