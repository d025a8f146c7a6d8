using System.Web.UI;

using System.Web.UI.HtmlControls;
using LS;

public partial class RemoveTab : System.Web.UI.Page {}
