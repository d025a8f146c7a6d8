/*
 * Gives the echo assets page a License object taken from the application cache.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.Enums;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    /// <summary>
    /// Set when the page is constructed; a null cache entry leaves this field null, and a
    /// non-License entry makes the cast throw.
    /// </summary>
    public License License = (License)CacheController.GetFromCache(CacheItem.License);
}
