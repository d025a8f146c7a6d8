/*
 * Code-behind for the scanning credentials default page; its Page_Load handler is empty, so the
 * page does no server-side setup and renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LDB;
using LS.Enums;
using LS.Controllers;
using Ralvorix.Utilities.Logging;
 
using System.Security.Principal;
using LS.Models.Authentication;


/// <summary>
/// Default page scanning - credentials.
/// </summary>
public partial class scanning_Credentials_Default : System.Web.UI.Page
{
    #region Page scripts
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    #endregion
}
