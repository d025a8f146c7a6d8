/*
 * Three Exchange widgets share one save/load pattern. Load writes the posted domain filter into
 * ctrl.State, plus a clamped top count for two of the widgets, and saves it; otherwise it restores
 * saved state. ShowWidget then reads the state back and asks ExchangeWidgetController for the
 * data. The results come back through ref parameters: the fullest mailboxes, all servers with user
 * license counts, and recently synced ActiveSync devices.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Models.Exchange;

// Excahnge Widgets
namespace LS.Widgets
{
    public static class ExchangeFullestMailboxes
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string domainfilter, ref int topMailboxes, ref List<ExchangeMailbox> fullestMailboxes)
        {
            HttpContext context = System.Web.HttpContext.Current;
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;

            #region Save state
            if (ctrl.IsSaveState())
            {
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("domainfilter", context.Request["domainfilter"]));
                string topMailboxesString = context.Request["topmailboxes"];
                int topMailboxesInt = 5;
                // TryParse sets the out value to 0 on failure, overwriting the 5, so a missing or
                // bad value ends up as 1 after clamping. Valid values are clamped to the range 1
                // to 50; for example, 80 becomes 50.
                int.TryParse(topMailboxesString, out topMailboxesInt);
                if (topMailboxesInt < 1) topMailboxesInt = 1;
                if (topMailboxesInt > 50) topMailboxesInt = 50;
                ctrl.State.Add(new XElement("topmailboxes", topMailboxesInt));

                ctrl.SaveState();
                ShowWidget(ref domainfilter, ref topMailboxes, ref fullestMailboxes);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref domainfilter, ref topMailboxes, ref fullestMailboxes);
            }
            #endregion
        }

        private static void ShowWidget(ref string domainfilter, ref int topMailboxes, ref List<ExchangeMailbox> fullestMailboxes)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            // Initialize default values
            domainfilter = "";
            topMailboxes = 5;

            if (ctrl.State != null)
            {
                // The ?. operator yields null when the element is missing, so domainfilter can be
                // null, not just empty.
                domainfilter = ctrl.State.Element("domainfilter")?.Value;

                // A missing element parses the fallback "5". A value that is present but not
                // numeric leaves topMailboxes at 0, because TryParse overwrites it.
                int.TryParse(ctrl.State.Element("topmailboxes")?.Value ?? "5", out topMailboxes);
            }

            // Use the LS.Controllers.Exchange.ExchangeWidgetController to get the data
            fullestMailboxes = LS.Controllers.Exchange.ExchangeWidgetController.GetFullestMailboxes(topMailboxes, domainfilter);
        }
    }

    /// <summary>
    /// Follows the same save/load flow but stores only the domain filter.
    /// </summary>
    public static class ExchangeOverview
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string domainfilter, ref List<ExchangeServer> servers, ref Dictionary<string, int> userLicenses)
        {
            HttpContext context = System.Web.HttpContext.Current;
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;

            #region Save state
            if (ctrl.IsSaveState())
            {
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("domainfilter", context.Request["domainfilter"]));
                
                ctrl.SaveState();
                ShowWidget(ref domainfilter, ref servers, ref userLicenses);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref domainfilter, ref servers, ref userLicenses);
            }
            #endregion
        }

        private static void ShowWidget(ref string domainfilter, ref List<ExchangeServer> servers, ref Dictionary<string, int> userLicenses)
        {
            BaseControl ctrlBase = (BaseControl)HttpContext.Current.CurrentHandler;

            // Initialize default values
            if (ctrlBase.State != null)
            {
                domainfilter = ctrlBase.State.Element("domainfilter")?.Value;
            }
            else
            {
                domainfilter = "";
            }

            // Use the LS.Controllers.Exchange.ExchangeWidgetController to get the data
            servers = LS.Controllers.Exchange.ExchangeWidgetController.GetAllServers(domainfilter);
            // Servers and license counts are fetched in two separate calls that use the same
            // filter.
            userLicenses = LS.Controllers.Exchange.ExchangeWidgetController.GetUserLicenses(domainfilter);
        }
    }

    public static class ExchangeRecentActiveSync
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string domainfilter, ref int topDevices, ref List<ExchangeActiveSyncDevice> lastSyncDevices)
        {
            HttpContext context = System.Web.HttpContext.Current;
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;

            #region Save state
            if (ctrl.IsSaveState())
            {
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("domainfilter", context.Request["domainfilter"]));
                string topDevicesString = context.Request["topdevices"];
                int topDevicesInt = 5;
                // As with mailboxes, a failed parse gives 0, which the clamp raises to 1.
                int.TryParse(topDevicesString, out topDevicesInt);
                if (topDevicesInt < 1) topDevicesInt = 1;
                if (topDevicesInt > 50) topDevicesInt = 50;
                ctrl.State.Add(new XElement("topdevices", topDevicesInt));
                
                ctrl.SaveState();
                ShowWidget(ref domainfilter, ref topDevices, ref lastSyncDevices);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref domainfilter, ref topDevices, ref lastSyncDevices);
            }
            #endregion
        }

        private static void ShowWidget(ref string domainfilter, ref int topDevices, ref List<ExchangeActiveSyncDevice> lastSyncDevices)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;

            // Initialize default values
            domainfilter = "";
            topDevices = 5;

            if (ctrl.State != null)
            {
                domainfilter = ctrl.State.Element("domainfilter")?.Value;
                // A present but non-numeric topdevices value leaves topDevices at 0.
                int.TryParse(ctrl.State.Element("topdevices")?.Value ?? "5", out topDevices);
            }

            // Use the LS.Controllers.Exchange.ExchangeWidgetController to get the data
            lastSyncDevices = LS.Controllers.Exchange.ExchangeWidgetController.GetLastSyncedDevices(topDevices, domainfilter);
        }
    }
}
