/*
 * Page code-behind with an empty load handler and no members.
 */
using LS;
using LS.Models;
using System;

public partial class Firstrun_LicenseKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
