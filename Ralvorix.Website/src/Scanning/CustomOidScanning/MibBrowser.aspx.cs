/*
 * Base page for the MIB browser that reads the cached license for every page instance.
 */
using System;
using LS;

public class Scanning_MibBrowser_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e) {
    }
}
