/*
 * Declares a page class with typed fields for its markup controls and public fields for per-page
 * settings. Profile, ApplicationInstance and Master re-expose the base values as concrete types by
 * casting them on every access.
 */
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Common;

/// <summary>
/// With IReadOnlySessionState, ASP.NET gives this page read-only session access.
/// </summary>
public class ViewPage : LS.NoViewStatePage, IReadOnlySessionState, IRequiresSessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    /// <summary>
    /// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
    /// </summary>
    protected new DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected global::ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
	protected global::System.Web.UI.WebControls.RadioButtonList template;
	protected global::System.Web.UI.WebControls.DataList listDiv;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageHeader;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl mainWidgets;

  
    new public ASP.main_master Master { get { return (ASP.main_master)base.Master; } }
	public string Loadertext;
	public int NumberOfWidgets;
	public int tabID;
	/// <summary>
	/// Starts at 1, while the other settings start at their type defaults.
	/// </summary>
	public int TemplateID = 1;
	public bool isGlobal;
}
