using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ActiveQueryBuilder.Web.WebForms;
using LS;
using LS.Enums;

/// <summary>
/// What the report editor (Report/editreport.aspx) shows: its query builder session id (null when the user holds the
/// most sessions allowed), the report's title and last save, the SQL of a new computer report and where leaving goes.
/// </summary>
public class EditReportViewModel
{
    public string QbId;
    public bool ShowTitle;
    public string ReportTitle = "";
    public string LastSaved = "";
    public string LastSavedBy = "";
    public string DefaultSql;
    public string PrevLink;
}

/// <summary>
/// Code-behind of Report/editreport.aspx: opens the report of "det" (a report of
/// tsysreports, or another of the console's queries, which has no title) or a new report in the query builder, on
/// a builder session id of the user's AqbIdStore. Saving, testing and freeing the session are EditReportActions'.
/// </summary>
public class qbtest : NoViewStatePage
{
    // The SQL "New computer report" puts in the editor: the assets (computers) with their name and domain.
    private const string NewComputerReportSql = "Select Top 1000000 tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain\r\nFrom tblAssets";

    protected HtmlMeta master_xuaCompatibleMeta;
    protected PlaceHolder PlaceHolderHead;
    protected QueryBuilderControl QueryBuilderControl1;
    protected ObjectTreeView ObjectTreeView1;
    protected SubQueryNavigationBar SubQueryNavigationBar1;
    protected Canvas Canvas1;
    protected StatusBar StatusBar1;
    protected Grid Grid1;
    protected SqlEditor SqlEditor1;
    protected PlaceHolder PlaceHolder1;
    protected HtmlForm sqlEditorFrm;

    public EditReportViewModel ViewModel = new EditReportViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        var user = LS.User.Current();
        user.CheckRoleRedirect(Permission.EditReports);
        string det = Request["det"];
        ViewModel.DefaultSql = NewComputerReportSql;
        ViewModel.ShowTitle = string.IsNullOrEmpty(det) || General.IsReport(det);
        ViewModel.PrevLink = Request.UrlReferrer != null && Request.UrlReferrer.Host == Request.Url.Host && !Request.UrlReferrer.AbsolutePath.EndsWith("/editreport.aspx", StringComparison.OrdinalIgnoreCase)
            ? Request.UrlReferrer.ToString()
            : General.PathPrefix() + (string.IsNullOrEmpty(det) ? "" : "Report/report.aspx?det=" + HttpUtility.UrlEncode(det));
        ViewModel.QbId = user.AqbIdStore.Take();
        if (ViewModel.QbId == null) return;

        using (var connection = DB.NewDbConnection((string)LS.Controllers.CacheController.GetFromCache(CacheItem.ConnectionString)))
            QueryBuilderControl1.LoadMetadata(connection);
        if (string.IsNullOrEmpty(det)) return;
        string title;
        QueryBuilderControl1.SQL = DB.GetReportSQL(det, out title);
        ViewModel.ReportTitle = title ?? Request["title"] ?? "";
        var saved = DB.ExecuteDataset("SELECT Lastchanged, ChangedBy FROM tsysreports WHERE Reportquery=@p1", DB.NewDBParameter("@p1", det));
        if (saved.Rows.Count > 0 && saved.Rows[0]["Lastchanged"] != DBNull.Value)
        {
            ViewModel.LastSaved = ((DateTime)saved.Rows[0]["Lastchanged"]).ToString(user.DateFormat + " hh:mm");
            ViewModel.LastSavedBy = saved.Rows[0]["ChangedBy"].ToString();
        }
    }
}
