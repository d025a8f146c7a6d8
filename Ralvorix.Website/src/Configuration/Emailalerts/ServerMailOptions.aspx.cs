using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Models.ViewModels;

/// <summary>
/// A scan server's mail options (the code-behind of ServerMailOptions.aspx): the controls
/// show the server's tsysMailConfig row, the rows the chosen protocol uses are shown as the page's script shows them,
/// and the posted actions are LS.CF.ServerMailOptions'.
/// </summary>
public partial class Configuration_Emailalerts_ServerMailOptions : LS.NoViewStatePage
{
    protected HtmlForm frmEmailServeroptions;
    protected HtmlSelect protocol;
    protected HtmlGenericControl graphTooltipContainer;
    protected HtmlTableRow smtpServerRow, securityRow, SMTPAuthenticateRow, basicAuthenticationRow, msGraphAuthenticationRow;
    protected TextBox SMTPserver, SMTPport, SMTPFROM, SMTPFROMDISPLAY, SMTPUsername, SMTPPassword, clientId, tenantId, clientSecret;
    protected HtmlSelect SMTPSSL;
    protected CheckBox SMTPAuthenticate;
    protected HtmlTableCell passwordCheckboxRow;
    protected PlaceHolder useforall;
    protected HtmlInputCheckBox forall;

    public ServerMailOptionsViewModel ViewModel;

    /// <summary>The Microsoft Graph protocol's tooltip: a placeholder.</summary>
    public string GraphTooltipContent = "[lost: Microsoft Graph mail tooltip]";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        if (LS.CF.ServerMailOptions.RunAction(Context))
        {
            Response.AppendHeader("SaveServerInfoExecuted", "true");
            return;
        }

        ViewModel = LS.CF.ServerMailOptions.Load(Request["servername"]);
        useforall.Visible = ViewModel.SeveralServers;
        var config = ViewModel.MailConfig;
        int mailProtocol = config == null || config["AlertProtocol"] == DBNull.Value ? 1 : Convert.ToInt32(config["AlertProtocol"]);
        if (config != null)
        {
            protocol.Value = mailProtocol.ToString();
            SMTPserver.Text = config["MailServer"].ToString();
            SMTPport.Text = config["Port"].ToString();
            SMTPFROM.Text = config["MailFrom"].ToString();
            SMTPFROMDISPLAY.Text = config["FromDisplayName"].ToString();
            SMTPSSL.Value = config["MailSsl"] == DBNull.Value ? "0" : config["MailSsl"].ToString();
            SMTPAuthenticate.Checked = config["NeedsAuthentication"] as bool? ?? false;
            SMTPUsername.Text = config["UserName"].ToString();
            clientId.Text = config["ClientId"].ToString();
            tenantId.Text = config["TenantId"].ToString();
            clientSecret.Attributes["value"] = config["ClientSecret"].ToString();
        }

        // As the script's protocol change does: 1 SMTP, 2 Exchange (EWS, no security choice), 3 Microsoft Graph.
        bool graph = mailProtocol == 3;
        Show(graphTooltipContainer, graph);
        Show(msGraphAuthenticationRow, graph);
        Show(smtpServerRow, !graph);
        Show(basicAuthenticationRow, !graph);
        Show(SMTPAuthenticateRow, !graph);
        Show(securityRow, mailProtocol == 1);
    }

    private static void Show(HtmlControl control, bool shown)
    {
        if (!shown)
        {
            control.Style["display"] = "none";
        }
    }
}
