using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// helpdesk/HelpdeskActions2.aspx, the helpdesk's second actions page (010's object factory creates it), which the
    /// masters' scripts post to: its load dispatches the request's action to LS.WS.HelpdeskActions2.Load, which writes
    /// the answer.
    /// </summary>
    public class helpdesk_helpdeskactions2_aspx : Page, IRequiresSessionState, IHttpHandler
    {
        public helpdesk_helpdeskactions2_aspx()
        {
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions2.aspx";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LS.WS.HelpdeskActions2.Load(this, e);
        }
    }
}
