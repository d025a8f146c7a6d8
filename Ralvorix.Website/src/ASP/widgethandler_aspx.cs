using System;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// WidgetHandler.aspx, which the dashboard's script calls: its load dispatches the request's action to the
    /// LS.WS.WidgetHandler method of that name, which writes the answer.
    /// </summary>
    public class widgethandler_aspx : Page, IRequiresSessionState
    {
        public widgethandler_aspx()
        {
            this.AppRelativeVirtualPath = "~/WidgetHandler.aspx";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            switch (Request["action"])
            {
                case "GetWidgets": LS.WS.WidgetHandler.GetWidgets(Context); break;
                case "Sort": LS.WS.WidgetHandler.Sort(Context); break;
                case "DeleteWidgets": LS.WS.WidgetHandler.DeleteWidgets(Context); break;
                case "SaveTemplate": LS.WS.WidgetHandler.SaveTemplate(Context); break;
                case "DeleteTabs": LS.WS.WidgetHandler.DeleteTabs(Context); break;
                case "ChangeTabOrder": LS.WS.WidgetHandler.ChangeTabOrder(Context); break;
            }
        }
    }
}
