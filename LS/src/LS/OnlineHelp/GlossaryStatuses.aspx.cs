/*
 * Code-behind for the online help page that lists glossary statuses. Page_Load checks access,
 * binds the status list from OnlineHelpController to the ListView only on the first request, and
 * sets the titles on every request. DeleteGlossaryStatus is a static page method that script can
 * call to delete one status by id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Models;

namespace LS.OnlineHelp {
    public partial class GlossaryStatuses : RalvoRixPage {
        protected void Page_Load(object sender, EventArgs e) {
            if (!Access.CanAccessOnlineHelpGlossaryStatus()) {
                Security.SendHereUnauthorized("OnlineHelp/GlossaryStatuses.aspx");
            }
            // Binding only when the request is not a postback keeps the list from being reloaded
            // on postbacks, where the ListView relies on its view state.
            if(!IsPostBack) {
                List<OnlineHelpGlossaryStatus> glossaryList = OnlineHelpController.GetGlossaryStatuses();
                lvGlossaryStatuses.DataSource = glossaryList;
                lvGlossaryStatuses.DataBind();
            }
            this.Title = "OHelp - Glossary - Statuses";
            this.PageTitle = Tr.Do("Online Help");
        }

        /// <summary>
        /// Static so it can be called as an ASP.NET page method. It runs without a page instance,
        /// so the Page_Load access check does not run for it, and its access requirement is given
        /// by the WebInvokable attribute.
        /// </summary>
        [WebMethod()]
        [WebInvokable(Access.VIEW_ONLINEHELP_GLOSSARY_STATUS)]
        public static void DeleteGlossaryStatus(int statusId) {
            OnlineHelpController.DeleteGlossaryStatus(statusId);
        }
    }
}
