/*
 * Master page for reports that sets a read-only flag from the "det" request value and loads the
 * scan server and history table lists into public fields.
 */
using System;
using System.Data;

using System.Web;

using System.Web.Profile;


public partial class Reports_Reports : System.Web.UI.MasterPage
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    public bool isreadonly;
    public DataTable ScanServers;
    public DataTable dschanges;
    public string url = LS.Utils.GetEncodedQueryString();
    protected void Page_Load(object sender, EventArgs e)
    {

        HttpContext c = HttpContext.Current;
        string det = c.Request["det"];
        // A missing or empty det, "all", "changes" or any value LS.General.IsReport rejects sets
        // isreadonly; otherwise it keeps its default of false.
        if (!String.IsNullOrEmpty(det))
        {
            det = c.Server.UrlDecode(det);
            if (det == "all" || det == "changes" || !LS.General.IsReport(det))
            {
                isreadonly = true;
            }
        }
        else
        {
            isreadonly = true;
        }
        // Both queries run on every load, postbacks included.
        ScanServers = LS.DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY ServerName", true, new IDbDataParameter[0]);
        dschanges = LS.DB.ExecuteDataset("SELECT * FROM tsyshisttables ORDER BY Display", true, new IDbDataParameter[0]);
    }
}
