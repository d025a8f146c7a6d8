/*
 * Answers the request with JSON that EchoActions builds from the current HTTP context, the
 * postback flag and the view model, after a permission check. An exception becomes a JSON error
 * object carrying its message.
 */
using System;
using System.Web;
using System.Web.UI;
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ViewModels;
using LS.WS.Exclude;

public partial class Scanning_Echo_EchoActions : System.Web.UI.Page
{
    public EchoViewModel ViewModel = new EchoViewModel();
    public License License = (License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        var page = (Page)HttpContext.Current.Handler;
        JsReturnObject jso = null;

        try
        {
            LS.User.Current().CheckRoleRedirect(Permission.ViewOnlyScanning);

            // Controllers & services
            var actions = new EchoActions(new DalteLorController(new DalteLorRepository()), new ScanServerController(new ScanServerRepository()));

            // Load content
            jso = actions.Load(HttpContext.Current, page.IsPostBack, ViewModel);
        }
        catch (Exception ex)
        {
            if (jso == null) jso = new JsReturnObject();
            // Only one level of inner exception is unwrapped; its message is what the client sees.
            var e1 = ex.InnerException ?? ex;
            // CustomException messages are reported to the client but not written to the log file.
            if (e1.GetType() != typeof(LS.Exceptions.CustomException))
                ErrorLogging.LogToFile(e1);
            jso.Error = true;
            jso.Emsg = e1.Message;
        }

        // When Load returns null, nothing is written and the page keeps its normal output.
        if (jso != null)
        {
            // Clearing first ensures the response body holds only the JSON.
            page.Response.Clear();
            page.Response.Write(jso.GetJson());
        }
    }
}
