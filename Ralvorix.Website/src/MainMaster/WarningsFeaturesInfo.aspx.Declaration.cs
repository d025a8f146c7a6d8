using System.Web.UI;
using LS;
using LS.Enums;
using LS.Models;
using LS.Extensions;

public partial class MainMaster_WarningsFeaturesInfo : System.Web.UI.Page
{
  
}
