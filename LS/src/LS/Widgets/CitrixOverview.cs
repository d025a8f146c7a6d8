/*
 * Loads and saves the display settings of a Citrix overview widget, then fetches the pools and
 * unpooled hosts it shows. Load reads the posted checkboxes and height into XML state and saves
 * it, or else loads the stored state. Either way ShowWidget turns that state into the ref flags
 * and queries CitrixPoolController with them. As in other widgets, the current HTTP handler must
 * be a BaseControl.
 */
using System;
using System.Collections.Generic;

namespace LS.Widgets
{
    public static class CitrixOverview
    {
        public static void Load(object sender, EventArgs e, ref System.Web.UI.HtmlControls.HtmlForm WidgetForm,
            ref List<LS.Models.Citrix.CitrixPool> pools, ref List<LS.Models.Citrix.CitrixHost> hostsWithNoPool,
            ref bool Showhosts, ref bool showguests, ref bool showstorages, ref bool shownetworks, ref bool showvdi, ref bool showtemplates, ref bool defaultexpanded, ref string height)
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            BaseControl control = (BaseControl)System.Web.HttpContext.Current.CurrentHandler;
            WidgetForm.Action = control.FormAction;

            // Checkboxes are stored as 1 or 0; a posted value of "on" means checked, and an
            // unchecked box posts nothing, which gives 0.
            if (control.IsSaveState())
            {
                control.State = new System.Xml.Linq.XElement("state", "");
                control.State.Add(new System.Xml.Linq.XElement("showhosts", context.Request["showhosts"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("showguests", context.Request["showguests"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("showstorages", context.Request["showstorages"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("shownetworks", context.Request["shownetworks"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("showvdi", context.Request["showvdi"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("showtemplates", context.Request["showtemplates"] == "on" ? 1 : 0));
                control.State.Add(new System.Xml.Linq.XElement("defaultexpanded", context.Request["defaultexpanded"] == "on" ? 1 : 0));
                // Height is kept only when it parses to more than 100. "250" is stored as 250,
                // while "80", "abc" or an empty field are stored as "auto".
                Int32 tempInt = 0;
                if (!String.IsNullOrEmpty(context.Request["citrixheight"]))
                {
                    Int32.TryParse(context.Request["citrixheight"], out tempInt);
                }
                control.State.Add(new System.Xml.Linq.XElement("height", tempInt > 100 ? tempInt.ToString() : "auto"));
                // State is saved before ShowWidget so the same state-reading path serves both
                // saving and loading.
                control.SaveState();

                ShowWidget(ref pools, ref hostsWithNoPool, ref Showhosts,
                           ref showguests, ref showstorages, ref shownetworks,
                           ref showvdi, ref showtemplates, ref defaultexpanded, ref height);

            }
            else
            {
                control.LoadState();

                ShowWidget(ref pools, ref hostsWithNoPool, ref Showhosts,
                           ref showguests, ref showstorages, ref shownetworks,
                           ref showvdi, ref showtemplates, ref defaultexpanded, ref height);
            }
        }

        /// <summary>
        /// Turns state into the flags and loads the data. Flags default to hosts, guests and
        /// storages on when no state exists. With state present, a missing element counts as off.
        /// </summary>
        private static void ShowWidget(ref List<LS.Models.Citrix.CitrixPool> pools, ref List<LS.Models.Citrix.CitrixHost> hostsWithNoPool, ref bool showhosts,
            ref bool showguests, ref bool showstorages, ref bool shownetworks, ref bool showvdi, ref bool showtemplates,
            ref bool defaultexpanded, ref string height)
        {
            BaseControl control = (BaseControl)System.Web.HttpContext.Current.CurrentHandler;
            if (control.State != null)
            {
                // The null-conditional comparison makes an absent element false instead of
                // throwing.
                showhosts = control.State.Element("showhosts")?.Value == "1";
                showguests = control.State.Element("showguests")?.Value == "1";
                showstorages = control.State.Element("showstorages")?.Value == "1";
                shownetworks = control.State.Element("shownetworks")?.Value == "1";
                showvdi = control.State.Element("showvdi")?.Value == "1";
                showtemplates = control.State.Element("showtemplates")?.Value == "1";
                defaultexpanded = control.State.Element("defaultexpanded")?.Value == "1";
                height = control.State.Element("height")?.Value ?? "auto";
            }
            else
            {
                // Without state, shownetworks, showvdi, showtemplates and defaultexpanded are not
                // assigned, so they keep whatever values the caller passed in.
                showhosts = true;
                showguests = true;
                showstorages = true;
                height = "auto";
            }

            // The pool query receives every visibility flag. Hosts that belong to no pool are
            // fetched only when hosts are shown; otherwise the list is empty rather than null.
            pools = Controllers.Citrix.CitrixPoolController.GetPoolsForWidget(showhosts, showguests, showstorages, shownetworks, showvdi, showtemplates);
            if (showhosts)
            {
                hostsWithNoPool = Controllers.Citrix.CitrixPoolController.GetXenserversWithMissingPool();
            }
            else
            {
                hostsWithNoPool = new List<Models.Citrix.CitrixHost>();
            }
            
        }
    }
}
