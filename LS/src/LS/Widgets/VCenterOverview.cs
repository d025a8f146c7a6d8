/*
 * Turns a posted widget settings form into saved XML state, or reloads state saved earlier, and
 * then fills the caller's ref variables with the four show flags, the expanded flag, the height
 * and the vCenter list. Load must run inside a request whose handler is a BaseControl page. It
 * decides between saving and loading. ShowWidget always reads page.State afterwards, so both paths
 * end in the same query.
 */
using LS.Controllers;
using LS.Controllers.vCenter;
using LS.DAL;
using LS.Models;
using LS.Models.vCenter;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using LS;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;


namespace LS.Widgets
{
    public static class VCenterOverview
    {
        /// <summary>
        /// Results reach the caller only through the ref parameters; sender and e are not read.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm,
            ref List<VCenter> vCenters, 
            ref bool Showhosts,
            ref bool showguests,
            ref bool shownetworks,
            ref bool showstorages,
            ref bool defaultexpanded,
            ref string height)
        {
            HttpContext hcontext = HttpContext.Current;
            // The cast throws InvalidCastException when the current handler is not a BaseControl.
            BaseControl page = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = page.FormAction;

            if (page.IsSaveState())
            {
                page.State = new XElement("state", "");
                // A checkbox posts "on" only when ticked, so an absent field stores 0.
                page.State.Add(new XElement("showhosts", hcontext.Request["showhosts"] == "on" ? 1 : 0));
                page.State.Add(new XElement("showguests", hcontext.Request["showguests"] == "on" ? 1 : 0));
                page.State.Add(new XElement("showstorages", hcontext.Request["showstorages"] == "on" ? 1 : 0));
                page.State.Add(new XElement("shownetworks", hcontext.Request["shownetworks"] == "on" ? 1 : 0));
                page.State.Add(new XElement("defaultexpanded", hcontext.Request["defaultexpanded"] == "on" ? 1 : 0));
                
                int heightint = 0;
                if (!string.IsNullOrEmpty(hcontext.Request["vcenterheight"]))
                    int.TryParse(hcontext.Request["vcenterheight"], out heightint);
                // A missing, unparsable or small value leaves heightint at most 100 and stores
                // "auto"; for example "80" gives "auto" and "250" gives "250".
                page.State.Add(new XElement("height", heightint > 100 ? heightint.ToString() : "auto"));
              
                page.SaveState();

                // ShowWidget reads back the State just built, so the flags handed out match what
                // was posted.
                ShowWidget( ref vCenters, ref Showhosts, ref showguests, ref shownetworks, ref showstorages, ref defaultexpanded, ref height);
            }
            else
            {
                // LoadState runs first because ShowWidget takes every setting from page.State.
                page.LoadState();
                ShowWidget(ref vCenters, ref Showhosts, ref showguests, ref shownetworks, ref showstorages, ref defaultexpanded, ref height);
            }
        }

        private static void ShowWidget(ref List<VCenter> vCenters, 
            ref bool showhosts,
            ref bool showguests,
            ref bool shownetworks,
            ref bool showstorages,
            ref bool defaultexpanded,
            ref string height)
        {
           
            #region Variables

            BaseControl page = (BaseControl)HttpContext.Current.CurrentHandler;

            #region Default state
            if (page.State != null)
            {
                // An element missing from the saved XML yields null here, so its flag becomes
                // false.
                showhosts = page.State.Element("showhosts")?.Value == "1";
                showguests = page.State.Element("showguests")?.Value == "1";
                showstorages = page.State.Element("showstorages")?.Value == "1";
                shownetworks = page.State.Element("shownetworks")?.Value == "1";
                defaultexpanded = page.State.Element("defaultexpanded")?.Value == "1";
                height = page.State.Element("height")?.Value ?? "auto";
            }
            else
            {
                // With no saved state the four show flags default to true, while defaultexpanded
                // is left as the caller passed it.
                showhosts = true;
                showguests = true;
                shownetworks = true;
                showstorages = true;
                height = "auto";
            }
            #endregion

            #endregion
            VCenterController vController = new VCenterController(new VmwareRepository());
            
            // The query runs on both paths, only after all four flags are final.
            vCenters = vController.GetVCentersForWidget(showhosts, showguests, shownetworks, showstorages);
           
        }
    }
}
