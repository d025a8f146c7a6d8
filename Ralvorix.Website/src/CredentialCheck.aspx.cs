/// <summary>
/// Code-behind of CredentialCheck.aspx, whose page only checks website access; it needs the session
/// the signed-in web user is kept in.
/// </summary>
public class CredentialCheck : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
}
