/*
 * Drives an all-reports widget. On a save request it writes the posted height and empty-report
 * setting into the handler's XML state and saves it. Otherwise it loads the stored state. Either
 * way, ShowWidget reads that state back into the ref outputs and fills the report table. Both
 * paths reach the current HTTP handler, which must be a BaseControl.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using LS;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web;

namespace LS.Widgets
{
    public static class AllReports
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref int height, ref DataTable reports, ref bool empty)
        {
            HttpContext context = HttpContext.Current;

            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                bc.State = new XElement("state", "");

                //Save height
                height = 150;
                // TryParse writes 0 on a blank or non-numeric value, so the next line restores the
                // default: "abc" gives 0, then 150.
                Int32.TryParse(context.Request["allReportsHeight"], out height);
                if (height == 0) height = 150;
                XElement heighte = new XElement("height", height);
                bc.State.Add(new XElement(heighte));

                //Save empty
                XElement emptye = new XElement("empty", context.Request["allReportsNoEmpty"] == null ? "" : context.Request["allReportsNoEmpty"].ToString() );
                // A missing allReportsNoEmpty field is stored as an empty string, which ShowWidget
                // reads as a value other than "on".
                bc.State.Add(new XElement(emptye));

                bc.SaveState();

                ShowWidget(ref height, ref reports, ref empty);

                return;
            }
            bc.LoadState();
            ShowWidget(ref height, ref reports, ref empty);
        }
        private static void ShowWidget(ref int height, ref DataTable reports, ref bool empty)
        {
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            height = 150;
            empty = true;

            if (bc.State != null)
            {
                Int32.TryParse(bc.State.Element("height").Value, out height);
                try
                {
                    // Only the value "on" keeps empty true and lists every report; any other value
                    // selects only reports whose Total is not 0. A missing empty element makes
                    // .Value throw, and the catch falls back to true.
                    if (bc.State.Element("empty").Value != "on") empty = false;
                }
                catch
                {
                    empty = true;
                }
            }
            else
            {
                // With no stored state, defaults matching the values set above are written and
                // saved: height 150 and empty "on".
                bc.State = new XElement("state", "");

                //Save height
                XElement heighte = new XElement("height", 150);
                bc.State.Add(new XElement(heighte));

                //Save empty
                XElement emptye = new XElement("empty", "on");
                bc.State.Add(new XElement(emptye));

                bc.SaveState();
            }

            //Get all reports   
            if(empty)
                reports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true, new IDbDataParameter[0]);
            else
                reports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports WHERE Total <> 0 order by reporttitle asc", true, new IDbDataParameter[0]);
        }
    }
}
