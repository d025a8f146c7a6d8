/*
 * Code-behind for a helpdesk email settings page. It exposes the page's text boxes, check boxes
 * and forms as fields. Its load handler checks the current user against the Admin permission, then
 * passes the same sender and event arguments to LS.CF.HelpdeskEmailActions.Load.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ASP;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions : LS.NoViewStatePage
{
	/// <summary>
	/// The value is HTML markup, so it must be rendered unencoded for its line breaks and link to
	/// work.
	/// </summary>
	public string GraphTooltipContent = "In order to use Microsoft Graph mailing you need register an app in your azure portal. <br/><br/> You can read more about this <a href='https://www.ralvorix.com/knowledgebase/microsoft-graph-email-configuration'>here</a>";
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			// A direct cast, so a profile of any other type throws InvalidCastException.
			return (System.Web.Profile.DefaultProfile)base.Context.Profile;
		}
	}

	protected global_asax ApplicationInstance
	{
		get
		{
			return (global_asax)base.Context.ApplicationInstance;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		// The permission check comes before the delegated load, so the load logic runs only after
		// the Admin check.
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
		LS.CF.HelpdeskEmailActions.Load(sender, e);
	}
	protected TextBox displayname;

	protected TextBox address;

	protected TextBox mailserver;

	protected TextBox serverport;

	protected CheckBox authentication;

	protected TextBox username;

	protected TextBox password;

	protected TextBox inboxfolders;

	protected TextBox archivefolder;

	protected TextBox ignoredfolder;

	/// <summary>
	/// The outgoing SMTP settings have their own authentication, username and password controls,
	/// marked with the suffix 2.
	/// </summary>
	protected TextBox SMTPserver;

	protected TextBox SMTPport;

	protected CheckBox authentication2;

	protected TextBox username2;

	protected TextBox password2;

	protected HtmlForm addemailaccountfrm;

	protected HtmlForm Form2;

	protected HtmlForm addtemplatefrm;

	protected HtmlForm frmchangetemplatetext;

	protected HtmlForm frmchangetemptt;

	protected HtmlForm frmAddRule;

	protected HtmlForm editrulefrm;

	protected HtmlForm autoclosefrm;

	protected HtmlForm autoclosetypesfrm;
}
