/*
 * Page code-behind whose load hands ServerName by reference to the first-run service to fill.
 */
using LS;
using LS.Models;
using System;

public partial class Firstrun_AdminCredentials : System.Web.UI.Page
{
    public string ServerName;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.FirstRun.GetFirstRunBuiltInCredentialNecessaryData(ref this.ServerName);
    }
}
