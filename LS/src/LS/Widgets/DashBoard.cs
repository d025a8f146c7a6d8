/*
 * Fills the dashboard widget by choosing which page to show, binding the page list and loading
 * that page's reports, then reading a refresh interval. Load either builds new state from the
 * posted SelectPage value and saves it, or restores saved state. In both cases it then calls
 * ShowWidget, which reads ctrl.State and hands its results back through ref parameters. After the
 * first successful config read, the refresh interval is cached in application state, so later
 * requests skip the lookup.
 */
using System;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace LS.Widgets
{
    public static class DashBoard
    {

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DropDownList SelectPage, ref DataTable dspages, ref DataTable dsreports, ref int alertReportRefresh)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;
            #region Save state
            if (ctrl.IsSaveState())
            {
                //Create state
                ctrl.State = new XElement("state", "");
                // If SelectPage was not posted, the element is created empty, and ShowWidget then
                // finds no matching list item for it.
                ctrl.State.Add(new XElement("SelectPage", HttpContext.Current.Request["SelectPage"]));
                ctrl.SaveState();
                ShowWidget(ref SelectPage, ref dspages, ref dsreports);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref SelectPage, ref dspages, ref dsreports);
            }
            #endregion
            // Get AlertReportRefreshConfig
            alertReportRefresh = -1;
            // alertReportRefresh keeps -1 whenever the config read or the cast below fails,
            // because the catch only logs.
            try
            {
                if (HttpContext.Current.Application["AlertReportRefresh"] == null)
                {
                    DataTable dtConfig = new LS.Controllers.ConfigController().GetConfig(new string[] { "AlertReportRefresh", "Reportrefresh" });
                    // Only row 0 is read. The unboxing cast needs the column to hold an Int32;
                    // otherwise the exception goes to the catch, nothing is cached, and the next
                    // request retries the lookup.
                    HttpContext.Current.Application["AlertReportRefresh"] = (Int32)(dtConfig.Rows[0]["AlertReportRefresh"]);
                }
                alertReportRefresh = (Int32)HttpContext.Current.Application["AlertReportRefresh"];
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
            }
        }

        private static void ShowWidget(ref DropDownList SelectPage,ref DataTable dspages,ref DataTable dsreports)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            //INITIALIZE COOKIE VALUES
            if (ctrl.State == null)
            {
                // With no saved or loaded state, page "1" is the default.
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("SelectPage", "1"));
            }

            dspages = DB.ExecuteDataset("SELECT * FROM tsyspages ORDER BY Pagename");

            SelectPage.DataSource = dspages;
            SelectPage.DataBind();
            // The stored page is applied only if the freshly bound list contains it. A page id
            // that no longer exists leaves the list's default selection, while the report query
            // below still filters by the stored id.
            if (SelectPage.Items.FindByValue(ctrl.State.Element("SelectPage").Value) != null)
            {
                SelectPage.SelectedValue = ctrl.State.Element("SelectPage").Value;
            }
            try
            {
                // Getreporttotals runs before the report query with the selected page id.
                // int.Parse throws on an empty selection, which sends control to the catch.
                WidgetActions.Getreporttotals(int.Parse(SelectPage.SelectedValue));
                    dsreports = DB.ExecuteDataset("SELECT  tsysreportpages.*, tsysreports.Reporttitle AS homepagetitle  , tsysreports.Total \n                    FROM  tsysreports  INNER JOIN   tsysreportpages ON tsysreports.Reportquery = tsysreportpages.HomepageQuery \n                    WHERE  (tsysreportpages.PageID = @page)   \n                    ORDER BY tsysreportpages.Priority, tsysreportpages.Sortorder"
                , true, DB.NewDBParameter("@page", ctrl.State.Element("SelectPage").Value));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "SelectPage: " + ctrl.State.Element("SelectPage").Value);
                // Setting an empty table on failure means dsreports never keeps the value it had
                // before the call.
                dsreports = new DataTable();
            }
        }
    }
}
