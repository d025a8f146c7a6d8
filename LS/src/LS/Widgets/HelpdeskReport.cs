/*
 * Fills a report-picker widget with the cached helpdesk reports and restores its saved height, row
 * limit and selected report. On a save request, Load stores the posted report, height and top
 * values into the handler's XML state and saves it; otherwise it loads the stored state. Both
 * paths continue in ShowWidget, which binds the drop-down and writes the height, title, top and an
 * empty result table back through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.Widgets {
    public class HelpdeskReport {
        public HelpdeskReport() {}

        public static void Load(Object sender,
                                EventArgs e,
                                ref HtmlForm WidgetForm,
                                ref int count,
                                ref DataTable dschanges,
                                ref string errormessage,
                                ref bool hasassetid,
                                ref bool hasthestate,
                                ref string height,
                                ref DataTable result,
                                ref string title,
                                ref DropDownList report,
                                ref TextBox txtheight,
                                ref TextBox txttop,
                                ref int top) {
            BaseControl baseControl = (BaseControl) HttpContext.Current.CurrentHandler;
            WidgetForm.Action = baseControl.FormAction;

            // On save the state is rebuilt from the request and the text boxes, so ShowWidget
            // reads back what was just posted.
            if (baseControl.IsSaveState()) {
                baseControl.State = new System.Xml.Linq.XElement("state", "");
                baseControl.State.Add(new System.Xml.Linq.XElement("report", HttpContext.Current.Request["report"]));
                baseControl.State.Add(new System.Xml.Linq.XElement("height", txtheight.Text));
                baseControl.State.Add(new System.Xml.Linq.XElement("top", txttop.Text));
                baseControl.SaveState();
                ShowWidget(ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
            else {
                baseControl.LoadState();
                ShowWidget(ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
        }

        static void ShowWidget(ref string height, ref DataTable result, ref string title, ref DropDownList report,
                            ref TextBox txtheight, ref TextBox txttop, ref int top) {
            var baseControl = (BaseControl) HttpContext.Current.CurrentHandler;

            // Only building the translated key/title pairs from a cloned cache copy and assigning
            // DataSource happen under the cache's lock object; binding comes later at DataBind.
            lock (CacheController.GetFromCache(CacheItem.HDReport_lock)) {
                List<KeyValuePair<int, string>> reportslist = HDReportController.GetClonedCachedReports().AsEnumerable().Select(
                    rep =>
                    new KeyValuePair<int, string>(rep.Key, Tr.Do(rep.Value.Title, Tr.TranslationEncoding.None))).ToList();

                report.DataSource = reportslist;
            }
            report.DataTextField = "Value";
            report.DataValueField = "Key";
            // The row limit defaults to 100, and stored state may override it below.
            top = 100;
            // Without state the widget shows default sizes and an empty result, and title keeps
            // the value the caller passed.
            if (baseControl.State == null) {
                height = "350";
                txttop.Text = "100";
                result = new DataTable();
            }
            else {
                try {
                    // A non-numeric stored value makes TryParse set top to 0 rather than keep 100;
                    // the catch handles a missing top element.
                    int.TryParse(baseControl.State.Element("top").Value, out top);
                }
                catch {}
                height = baseControl.State.Element("height").Value;
                // A SelectedValue set before DataBind is applied when the list is bound below.
                report.SelectedValue = baseControl.State.Element("report").Value;
                // The title comes from the cached report entry for the stored report key and is
                // HTML-encoded for the page.
                title =
                    Tr.Do(
                        CacheController.GetItemFromCache(CacheItem.HDReport, TranslationAttribute.Title,
                                                         baseControl.State.Element("report").Value), Tr.TranslationEncoding.Html);
            }
            report.DataBind();
            // The boxes are refilled so the edit form shows the values now in effect.
            txtheight.Text = height;
            txttop.Text = top.ToString();
        }
    }
}
