using System.Web.UI;

using System.Web.UI.HtmlControls;
using RalvorixMenu;
using LS;
using LS.Controls;

public partial class RemoveTab : System.Web.UI.Page {}
