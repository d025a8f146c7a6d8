// The control of Map.aspx's markup that its code-behind sets (the error box).
public partial class Maps
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl idError;
}
