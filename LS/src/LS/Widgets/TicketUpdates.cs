/*
 * Keeps the settings of a ticket-changes widget: which report to show and how many changes to
 * list. On save, Load writes the posted report and the number from the text box into the handler's
 * XML state; otherwise it loads the stored state. Either way, ShowWidget pushes that state into
 * the dropdown, title and text box, using report 1 and 15 changes when nothing is stored.
 */
using System;
using System.Xml.Linq;
using LS.Models;
using LS.WS;
using LS.Enums;
using LS.Controllers;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// Settings holder for the ticket-changes widget: report choice and how many changes to list.
    /// </summary>
    public class TicketUpdates
    {
        public TicketUpdates()
        {
        }

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string title, ref DropDownList ticketschangerep, ref TextBox topchanges)
        {
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = control.FormAction;
            if (control.IsSaveState())
            {
                control.State = new XElement("state", "");
                // The report comes straight from the posted form field, while the count below is
                // read from the text box control.
                XElement reportel = new XElement("report", HttpContext.Current.Request["ticketschangerep"]);
                control.State.Add(reportel);
                // TryParse sets top to 0 when it fails, so the starting 15 would be lost without
                // the reset below; e.g. "abc" gives 0, then 15. A negative entry such as "-5"
                // parses and is stored as is.
                int top = 15;
                // A non-numeric or empty entry falls back to 15 changes.
                if (!int.TryParse(topchanges.Text, out top))
                {
                    top = 15;
                }
                XElement topel = new XElement("top", top);

                control.State.Add(topel);

                // The state is saved before ShowWidget runs, so the controls show exactly what was
                // stored.
                control.SaveState();

                ShowWidget(ref title, ref ticketschangerep, ref topchanges);
            }
            else
            {
                // ShowWidget writes defaults if State is still null after loading.
                control.LoadState();

                ShowWidget(ref title, ref ticketschangerep, ref topchanges);
            }
        }

        private static void ShowWidget(ref string title, ref DropDownList ticketschangerep, ref TextBox topchanges)
        {
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            // Defaults when nothing is saved: report 1 with 15 changes.
            if (control.State == null)
            {
                control.State = new XElement("state", "");
                control.State.Add(new XElement("report", 1));
                control.State.Add(new XElement("top", 15));
            }
            // The stored report string is selected as is and then bound.
            ticketschangerep.SelectedValue = control.State.Element("report").Value;
            ticketschangerep.DataBind();
            // Report "2" means the user's own and assigned tickets; every other value gets the
            // team-changes title.
            title = (control.State.Element("report").Value == "2" ? Tr.Do("My assigned tickets & my tickets changes", Tr.TranslationEncoding.Html) : Tr.Do("My teams ticket changes", Tr.TranslationEncoding.Html));
            // The text box shows the stored count, e.g. 15 after an unparsable entry was saved.
            topchanges.Text = control.State.Element("top").Value;
        }
    }
}
