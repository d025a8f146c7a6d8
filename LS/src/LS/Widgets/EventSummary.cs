/*
 * Shows the event sources with the most log entries over a recent number of days, optionally
 * limited to one domain and to servers or workstations. Load stores the posted domain, domain role
 * and day count in ctrl.State and saves it, or restores saved state. ShowWidget then reads the
 * state back into the controls and ref outputs and runs a grouped count query. With no state at
 * all, ShowWidget only sets defaults and returns an empty result.
 */
using System;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;


namespace LS.Widgets
{
    public static class EventSummary
    {

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int dayss, ref string displaydomainrole, ref string domain, ref DataTable result, ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;
            #region Save state
            if (ctrl.IsSaveState())
            {
                //Create state
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("domain", txtdomain.Text));
                ctrl.State.Add(new XElement("domainrole", HttpContext.Current.Request["domainrole"]));
                // int.Parse throws on a non-numeric day count before SaveState runs, so nothing is
                // saved for that post.
                ctrl.State.Add(new XElement("days", int.Parse(days.Text).ToString()));
                ctrl.SaveState();
                ShowWidget(ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole);
            }
            #endregion
        }

        private static void ShowWidget(ref int dayss, ref string displaydomainrole, ref string domain, ref DataTable result, ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            domainrole.DataTextField = "Domainrolename";
            domainrole.DataValueField = "Domainrole";
            domainrole.DataBind();
            // The list is cleared after binding and refilled by hand. Each Insert at index 0
            // pushes earlier items down, so the final order is All (0), Workstations (3), Servers
            // (2).
            domainrole.Items.Clear();
            domainrole.Items.Insert(0, new ListItem("Servers", "2"));
            domainrole.Items.Insert(0, new ListItem("Workstations", "3"));
            domainrole.Items.Insert(0, new ListItem("All", "0"));

            if (ctrl.State == null)
            {
                // With no state, days only gets its default of 7 and the query is skipped.
                days.Text = "7";
                result = new DataTable();
                return;
            }

            domain = ctrl.State.Element("domain").Value;
            String domainrole1 = ctrl.State.Element("domainrole").Value;
            dayss = Int32.Parse(ctrl.State.Element("days").Value);
                // Role codes other than 0, 2 or 3 leave displaydomainrole unchanged.
                switch (Convert.ToInt32(ctrl.State.Element("domainrole").Value))
                {
                    case 2:
                        displaydomainrole = "Servers";
                        break;

                    case 3:
                        displaydomainrole = "Workstations";
                        break;

                    case 0:
                        displaydomainrole = "";
                        break;
                }

            txtdomain.Text = domain;
            domainrole.SelectedValue = domainrole1;
            days.Text = dayss.ToString();
            thedomainrole = Convert.ToInt32(domainrole1);
                

            string sqlQuery = "SELECT TOP 17 tblNtlog.SourcenameID, tblNtlog.Eventtype, tblNtlogSource.Sourcename, COUNT(tblNtlog.EventlogID) AS Total FROM tblNtlog INNER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID INNER JOIN tblAssets ON tblAssets.AssetID = tblComputersystem.AssetID WHERE ";

            // An empty domain drops the domain condition altogether rather than matching an empty
            // domain name.
            if (domain != "")
            {
                sqlQuery += "tblAssets.Domain=@domain AND  (tblNtlog.TimeGenerated >= DATEADD(day, - @days, GETDATE())) ";
            }
            else
            {
                sqlQuery += "(tblNtlog.TimeGenerated >= DATEADD(day, - @days, GETDATE())) ";
            }

            // Role 3 keeps Domainrole values below 2, role 2 keeps values above 1, and 0 adds no
            // role condition. Any other nonzero code takes the same branch as 2.
            if (Int32.Parse(domainrole1) == 3)
                sqlQuery += "  AND (tblComputersystem.Domainrole < 2) " ;
            else if (Int32.Parse(domainrole1) != 0)
                sqlQuery += "  AND (tblComputersystem.Domainrole > 1) " ;
  
            // Counts are grouped per source and event type, and the TOP 17 with the highest totals
            // are kept.
            sqlQuery += "  GROUP BY tblNtlog.SourcenameID, tblNtlog.Eventtype, tblNtlogSource.Sourcename ORDER BY Total DESC";

            // @domain is always supplied, even when the query text does not use it.
            result = DB.ExecuteDataset(sqlQuery, true ,
                                    DB.NewDBParameter("@domain", domain),
                                    DB.NewDBParameter("@days", dayss));
            
         }
    }
}
