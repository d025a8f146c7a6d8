// A member of 066's page class configuration_HelpdeskEmail_HelpdeskEmailActions that its page methods
// (HelpdeskEmailActions.aspx.PageMethods.cs) call.
public partial class configuration_HelpdeskEmail_HelpdeskEmailActions
{
	/// <summary>Whether the signed-in user may change the helpdesk mail setup (the page's Admin permission, as Page_Load checks).</summary>
	protected static bool IsAdmin()
	{
		return LS.User.Current().IsInRole(LS.Enums.Permission.Admin);
	}
}
