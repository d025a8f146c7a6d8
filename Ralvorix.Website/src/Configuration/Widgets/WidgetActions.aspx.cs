/*
 * Checks the Configuration permission, then fills the icon list via LS.CF.WidgetActions.Load.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS;
using LS.Enums;

    public partial class configuration_Widgets_WidgetActions : NoViewStatePage
    {
        public List<string> Icons;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(Permission.Configuration);
            // Gives Load a fresh list to fill on each request.
            Icons = new List<string>();

            
            LS.CF.WidgetActions.Load(ref Icons);
        }
    }
