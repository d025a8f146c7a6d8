/*
 * Lets the user pick a stored report query and remembers its title, height and row limit. On a
 * save request, Load writes the posted report query, its title looked up in tsysreports, and the
 * height and top text into the handler's XML state and saves it; otherwise it loads the stored
 * state. Both paths call ShowWidget, which binds all reports to the drop-down and restores the
 * selection, title and sizes through ref parameters.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using System.Web;

namespace LS.Widgets
{
    public static class OneReport
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref int count, ref DataTable dschanges, ref string errormessage, ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txttop, ref int top)
        {
            BaseControl baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = baseControl.FormAction;

            if (baseControl.IsSaveState())
            {
                baseControl.State = new System.Xml.Linq.XElement("state", "");
                baseControl.State.Add(new System.Xml.Linq.XElement("report", HttpContext.Current.Request["report"]));
                // The title is found by matching the query text, which is also the drop-down's
                // item value.
                baseControl.State.Add(new System.Xml.Linq.XElement("reporttitle", (string)DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports where reportquery=@reportquery", new[] { DB.NewDBParameter("@reportquery", HttpContext.Current.Request["report"]) })));
                baseControl.State.Add(new System.Xml.Linq.XElement("height", txtheight.Text));
                baseControl.State.Add(new System.Xml.Linq.XElement("top", txttop.Text));
                baseControl.SaveState();
                ShowWidget(ref count, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
            else {
                baseControl.LoadState();
                ShowWidget(ref count, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
        }

        private static void ShowWidget(ref int count, ref string errormessage, ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txttop, ref int top)
        {
            BaseControl baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            // Each item's value is the query text itself, and the report title is its display
            // text.
            DataTable reports = DB.ExecuteDataset("SELECT ReportQuery,Reporttitle FROM tsysreports order by reporttitle asc");
            report.DataSource = reports;
            report.DataTextField = "Reporttitle";
            report.DataValueField = "ReportQuery";

            top = 100;

            if (baseControl.State == null)
            {

                height = "350";
				txttop.Text  = "100";
                result = new DataTable();
                report.DataBind();
            }
            else
            {
                try
                {
                    // A non-numeric stored value makes TryParse set top to 0 rather than keep 100;
                    // the catch handles a missing top element.
                    Int32.TryParse(baseControl.State.Element("top").Value, out top);
                }
                catch
                {
                    //default
                }

                height = baseControl.State.Element("height").Value;
                // Binding has to come before FindByValue, because the items exist only after
                // DataBind.
                report.DataBind();

                // If the stored report is no longer listed, the title falls back to the first
                // report's text and the selection is left unchanged; this needs at least one
                // report row.
                if (report.Items.FindByValue(baseControl.State.Element("report").Value) != null)
                {
                    report.SelectedValue = baseControl.State.Element("report").Value;
                    title = baseControl.State.Element("reporttitle").Value;
                }
                else
                {
                    title = report.Items[0].Text;
                }
            }
			// Both boxes are refilled with the values now in effect.
			txtheight.Text = height;
			txttop.Text = top.ToString();
        }
    }
}
