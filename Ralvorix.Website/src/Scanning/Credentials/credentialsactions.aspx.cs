/*
 * Renders the credential dialogs of a scanning configuration page as raw HTML plus inline jQuery.
 * There are three: an edit form for the current Credential, an add form with a type picker, and a
 * CSV import form. FrameworkInitialize builds all three forms, keeps them in fields and gives each
 * one a render delegate. The page's own delegate, RenderPage, then writes one script block and
 * renders only the form that matches the action value, and only on a request that is not a
 * postback. The scripts embed enum integers, server counts, license results and toggle states
 * computed on the server, so the browser's show/hide rules are fixed once the page is rendered.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.DataAccess;
using LS.Controllers;
using LS.Extensions;
using LS.Models;
using LS.Enums;
using System.Collections.Generic;
using Ralvorix.FeatureToggles;

public partial class configuration_Credentials_credentialsactions : System.Web.UI.Page
{
    /// <summary>
    /// Edit dialog form, assigned in BuildEditCredentialsForm and rendered by RenderPage for
    /// action=editcred. It has no child controls: all of its content comes from
    /// RenderEditCredentialsForm through the render delegate.
    /// </summary>
    protected HtmlForm frmEditCredentials;
    /// <summary>
    /// Show-password check box of the add form. It must be the first control added to addcredfrm,
    /// because RenderAddCredentialsForm renders container.Controls[0] next to the password input.
    /// </summary>
    protected CheckBox ScanSSHLink;
    /// <summary>
    /// Add dialog form. It posts as multipart/form-data and holds exactly two check boxes, whose
    /// order RenderAddCredentialsForm relies on.
    /// </summary>
    protected HtmlForm addcredfrm;
    /// <summary>
    /// CSV file picker of the import form. The accept=.csv attribute only narrows what the
    /// browser's file dialog offers.
    /// </summary>
    protected FileUpload FileText;
    /// <summary>
    /// Import form. It posts to this same page with action=importcredentials and targets the hidden
    /// upload_target iframe, so the response lands in the iframe instead of replacing the dialog,
    /// and RenderImportScript reads it from there.
    /// </summary>
    protected HtmlForm importForm;

    /// <summary>
    /// Runs before the control tree is used. It sets the output encoding, turns off view state and
    /// event validation, applies the culture, and adds the three forms. The render delegate set
    /// last replaces the page's default rendering of its children, so none of the three forms
    /// appears in the output unless RenderPage renders it explicitly.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        // With event validation off, posted values are not checked against values registered at
        // render time. The forms here hold inputs written as raw HTML that the scripts also
        // replace in the browser.
        EnableEventValidation = false;
        InitializeCulture();
        // The Build methods assign the form fields, so these calls must run before RenderPage
        // reads frmEditCredentials, addcredfrm or importForm. Otherwise those fields would still
        // be null at render time.
        Controls.Add(BuildEditCredentialsForm());
        Controls.Add(BuildAddCredentialsForm());
        Controls.Add(BuildImportForm());
        SetRenderMethodDelegate(RenderPage);
    }

    /// <summary>
    /// Creates the edit form shell with only an id, a CSS class and a render delegate. When the
    /// form renders its children, RenderEditCredentialsForm writes the table instead of any child
    /// controls.
    /// </summary>
    private HtmlForm BuildEditCredentialsForm()
    {
        frmEditCredentials = new HtmlForm();
        frmEditCredentials.Attributes["class"] = "frmConfigPopup";
        frmEditCredentials.ID = "frmEditCredentials";
        frmEditCredentials.SetRenderMethodDelegate(RenderEditCredentialsForm);
        return frmEditCredentials;
    }

    /// <summary>
    /// Creates the add form with two ASP.NET check boxes as its only child controls.
    /// RenderAddCredentialsForm renders Controls[0] in the password row and Controls[1] in the
    /// certificate-thumbprint row. Adding another control before these two would move the toggles
    /// into the wrong rows.
    /// </summary>
    private HtmlForm BuildAddCredentialsForm()
    {
        addcredfrm = new HtmlForm();
        addcredfrm.Method = "post";
        addcredfrm.Enctype = "multipart/form-data";
        addcredfrm.Attributes["class"] = "frmConfigPopup";
        addcredfrm.ID = "addcredfrm";

        ScanSSHLink = new CheckBox();
        // ApplyStyleSheetSkin applies the page's stylesheet-theme skin now. The property
        // assignments that follow therefore override any value the skin sets.
        ScanSSHLink.ApplyStyleSheetSkin(this);
        ScanSSHLink.ID = "ScanSSHLink";
        // The togglePasswordMode class is what the add script's show/hide handler matches in order
        // to swap the #password input between password and text types.
        ScanSSHLink.Attributes["class"] = "togglePasswordMode";
        ScanSSHLink.Attributes["rel"] = "password1";
        ScanSSHLink.Text = "Show password";
        addcredfrm.Controls.Add(ScanSSHLink);

        // No ID is set, so the control gets a generated id. The add script reaches it only through
        // its toggleCertificateThumbprintMode class, which that handler maps to the
        // #certificateThumbprint input.
        CheckBox showThumbprint = new CheckBox();
        showThumbprint.ApplyStyleSheetSkin(this);
        showThumbprint.Attributes["class"] = "toggleCertificateThumbprintMode";
        showThumbprint.Attributes["rel"] = "thumbprint";
        showThumbprint.Text = "Show thumbprint";
        addcredfrm.Controls.Add(showThumbprint);

        addcredfrm.SetRenderMethodDelegate(RenderAddCredentialsForm);
        return addcredfrm;
    }

    /// <summary>
    /// Builds the CSV import form from literal HTML with one FileUpload in the middle. The two
    /// literals open and close the table cell around FileText, so they must be added in this order.
    /// The post method and multipart encoding are what make the browser send the file content.
    /// </summary>
    private HtmlForm BuildImportForm()
    {
        importForm = new HtmlForm();
        importForm.ID = "importForm";
        importForm.Method = "post";
        importForm.Action = "/Scanning/credentials/credentialsactions.aspx?action=importcredentials";
        importForm.Enctype = "multipart/form-data";
        // Names the zero-size iframe written in the closing literal below. RenderImportScript sets
        // the same target again on submit and reads that iframe's body as the server's answer.
        importForm.Target = "upload_target";

        // The opening literal stops inside an open cell so that FileText, added next, renders in
        // the second column of the row.
        importForm.Controls.Add(new LiteralControl(@"
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (CSV) </label></td>
                   <td>"));

        FileText = new FileUpload();
        FileText.ApplyStyleSheetSkin(this);
        FileText.ID = "FileText";
        FileText.Attributes["size"] = "35";
        FileText.Attributes["accept"] = ".csv";
        FileText.Attributes["data-cy"] = "credentials-choosefile";
        importForm.Controls.Add(FileText);

        // Closes the cell, row, table and div that the opening literal opened, and writes the
        // upload_target iframe that Target and the import script refer to by name.
        importForm.Controls.Add(new LiteralControl(@"</td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>  
   "));
        return importForm;
    }

    /// <summary>
    /// Render delegate for the whole page. It first marks the response as not cacheable. Then, only
    /// on a first (non-postback) request, it picks one dialog by the action value: editcred,
    /// addcred or loadimportcredentials. Each branch writes that dialog's script block and then
    /// renders the matching form. Any other action, or a postback, produces an empty body apart
    /// from the response headers.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        if (Page.IsPostBack == false)
        {
            // This branch reads QueryString only. The other two use Request[...], which also looks
            // at form fields, cookies and server variables.
            if (Request.QueryString["action"] == "editcred")
            {
                // The script goes out first and the form after it. Both belong to the same
                // response, so the dialog receives its handlers and its markup together.
                RenderEditCredentialsScript(writer);
                frmEditCredentials.RenderControl(writer);
                writer.Write(" \r\n\r\n\r\n");
            }
            else if (Request["action"] == "addcred" && !IsPostBack)
            {
                //DO NOT CHANGE THE IDS FOR THE RADIO BUTTONS
                RenderAddCredentialsScript(writer);
                // Rendering addcredfrm writes the form tag, then the RenderAddCredentialsForm
                // output including the two check boxes, then the closing tag.
                addcredfrm.RenderControl(writer);
                writer.Write(" \r\n\r\n\r\n");
            }
            else if (Request["action"] == "loadimportcredentials" && !IsPostBack)
            {
                // The import dialog's script attaches the submit handler that sends the upload to
                // the iframe and reports the JSON answer.
                RenderImportScript(writer);
                importForm.RenderControl(writer);
                writer.Write("   \r\n    \r\n");
            }
        }
    }

    /// <summary>
    /// Writes the edit dialog's script and style. Besides the show/hide handler, the script hides
    /// each show-secret check box until its field gets a keystroke, puts the type icon before the
    /// dialog title, and clears the ***** placeholder when a password field gets focus. It rebinds
    /// the privacytype and authtype handlers with off/on, so opening the dialog again does not
    /// stack duplicate handlers. Selecting privacy type 0 drops the encryption key's required
    /// class, and auth type 0 drops the password's. A name of 100 or more characters, or a login or
    /// password of 500 or more, adds an error note to the button pane.
    /// </summary>
    private void RenderEditCredentialsScript(HtmlTextWriter writer)
    {
        // The show/hide handler replaces the input with a new element of the other type. This
        // keeps the id and name, so the value is still submitted under the same key. Single quotes
        // in the value are turned into &#39; so they do not end the value attribute. Afterwards it
        // fires the authtype and privacytype change events again, because the new input has lost
        // any "required" class those handlers had added.
        writer.Write(@"
<script type=""text/javascript"">

    $(document).ready(function () {
        $("".infoIcon"").tooltip({ 
            content: ""<img src='" + General.PathPrefix() + @"images/exampleSSH2.png' />""        
        });
        $("".jsonKeyInfoIcon"").tooltip({ 
            content: ""<img src='" + General.PathPrefix() + @"images/exampleJSONKey.png' />""        
        });

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');
    });
    $("".togglePasswordMode"").closest(""td"").hide();
    $("".togglePasswordMode2"").closest(""td"").hide();
    $("".togglePasswordModeSudo"").closest(""td"").hide();
    $("".toggleCertificateThumbprintMode"").closest(""td"").hide();
    $("".toggleClientSecretMode"").closest(""td"").hide();
    $(""#chkWinp"").closest(""span"").hide();
    $(""#password"").on(""keyup"", function (event) {
        $("".togglePasswordMode"").closest(""td"").show();
    });
    $(""#password2"").on(""keyup"", function(event) {
        $("".togglePasswordMode2"").closest(""td"").show();
    });
    $(""#passwordsudo"").on(""keyup"", function (event) {
        $("".togglePasswordModeSudo"").closest(""td"").show();
    });
    $(""#certificateThumbprint"").on(""keyup"", function (event) {
        $("".toggleCertificateThumbprintMode"").closest(""td"").show();
    });    
    $(""#clientSecret"").on(""keyup"", function (event) {
        $("".toggleClientSecretMode"").closest(""td"").show();
    });

    $(""#ui-dialog-title-DialogLoader"").before(""<img style='float:left; padding-right:5px;' src='" + General.PathPrefix() + "images/" + CredentialTypeMethods.GetIcon(Credential.CredType) + @"' />"");

    //Show Hide password
    $("".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo"").change(function (event) {
        var id = """";
        var p = """";

        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') {
            id = ""password"";
            p = $(""#password"");
        } else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2'){
            id = ""password2"";
            p = $(""#password2"");
        } else {
            id = ""passwordsudo"";
            p = $(""#passwordsudo"");
        }

        var text = p.val().replace(/\'/g, '&#39;');

        //Password is not always required
        var credType = $('#type').val();
        if (!credType) {
            credType = $('#labelType').html();
            if (credType === 'SSH' && $('#sshCertificateRadio').prop('checked')) {
                credType = 'SSH Certificate';
            }
        }

        var classLevel = """";
        if (credType !== 'SNMP(v3)' && credType !== 'SSH' && credType !== 'SSH Certificate') {
            classLevel = ""class='required'"";
        }

        if (p.prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            p.after(""<input type='text' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 270px;'/>"");
            p.remove();
        } else if (p.prop(""type"") == ""text"") {
            p.after(""<input type='password' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 270px;'/>"");
            p.remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');

        //event.preventDefault();
        ");
        // This C# test runs at render time, and the emitted line lands inside the client-side
        // show/hide handler, whose body continues in the next Write. For id=SNMP, every toggle
        // therefore removes required from the newly inserted input after the authtype and
        // privacytype triggers have run, overriding whatever class those triggers just added.
        if (Request.QueryString["id"] == "SNMP")
        {
            writer.Write("$(\"#\"+id).removeClass(\"required\");");
        }
        // Closes the handler that the earlier Write left open. Splitting the string at this point
        // is what places the optional SNMP line inside the handler.
        writer.Write(@"
    });

    $(""input[type=password]"").focus(function (event) {
        if ($(this).val() == ""*****"") $(this).val("""");
    });

    //Encryption key is obligatory if an privacy type is selected
    $(document).off('change', '#privacytype');
    $(document).on('change', '#privacytype', function () {
        if ($(this).val() == '0') {
            $('#password2').removeClass('required');
        }
        else $('#password2').addClass('required');
    });

    $(document).off('change', '#authtype');
    $(document).on('change', '#authtype', function () {
        if ($(this).val() == '0') {
            $('#password').removeClass('required');
        }
        else $('#password').addClass('required');
    });

    //Trigger event right after event handler is bound
    $('#authtype').trigger('change');
    
    //Not all fields are required
    var selectedCred = $('#type').val();
    if (selectedCred == 'SNMP(v3)') {
        $(""#password"").removeClass('required');
        $(""#password2"").removeClass('required');
    } else if (selectedCred == 'SSH') {
        $(""#password"").removeClass('required');
    } else if (selectedCred == 'SSHCertificate') {
        $(""#password"").removeClass('required');
        $('.sshKey').show();
    }

    $(document).off(""keyup change"", '#name');
    $(document).on('keyup change', '#name', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 100) {
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"");
        }
    });

    $(document).off(""keyup change"", '#login, #password');
    $(document).on('keyup change', '#login, #password', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 500) {
            var fieldname = $(this).closest('td').prev().text();
            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the "" + fieldname + "" is 500 characters.<br /></span><br></div>"");
        }
    });

    $("".sshSubType"").change(function (event) {
        if (event.currentTarget.value == 1) {
            $(""#cellpassword"").text(""Password:"");
            $(""#password"").addClass(""required"");
            $('.sshKey').hide();
        } else if (event.currentTarget.value == 2) {
            $(""#cellpassword"").text(""Passphrase:"");
            $(""#password"").removeClass('required');
            $('.sshKey').show();
        }
    });

    $(""#microsoftcloudserviceAuthType"").change(function (event) {
        $("".toggleCertificateThumbprintMode"").closest(""td"").hide();
        $("".toggleClientSecretMode"").closest(""td"").hide();
        if (event.currentTarget.value == 0) {
            $('#cellClientSecret').show();
            $('#labelClientSecret').show();
            $('#cellCertificateThumbprint').hide();
            $('#labelCertificateThumbprint').hide();
        } else if (event.currentTarget.value == 1) {
            $('#cellClientSecret').hide();
            $('#labelClientSecret').hide();
            $('#cellCertificateThumbprint').show();
            $('#labelCertificateThumbprint').show();
        }
        $('#clientSecret').val('*****');
        $('#certificateThumbprint').val('*****');
    });
</script>

<style> 
.ui-tooltip{min-width: 440px;}
#frmEditCredentials{min-width: 480px !important;}
.togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo, .toggleCertificateThumbprintMode, .toggleClientSecretMode {margin-top: 2px;}
</style>

 ");
    }

    /// <summary>
    /// Writes the edit table for the current Credential, choosing rows, labels and extra fields by
    /// credential type. Every secret field is filled with the literal ***** rather than a stored
    /// value: password, encryption key, sudo password, SSH key, JSON key, API key, client secret
    /// and thumbprint. The script clears that text on focus. Plain values such as the login,
    /// application ids, context, server URL and SCCM server are HTML-encoded into value attributes.
    /// A hidden credtype input at the end carries the type as an integer.
    /// </summary>
    private void RenderEditCredentialsForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n     ");
        CredentialType credentialType = Credential.CredType;
        writer.Write("\r\n<table id=\"editcredd\">\r\n<tr>\r\n    \r\n    ");
        // The license comes from the cache. If it lacks feature access and the type is one of
        // those listed, the Type cell gets a warning icon, and a similar check near the end of the
        // table adds the feature error row.
        License license = (License)CacheController.GetFromCache(CacheItem.SiteLicense);
        if (!license.HasAccessToFeatures()
            && (credentialType == CredentialType.Fabric || credentialType == CredentialType.HyperV || credentialType == CredentialType.AmazonAWS
                || credentialType == CredentialType.Office365 || credentialType == CredentialType.AzureAd || credentialType == CredentialType.Intune
                || credentialType == CredentialType.ChromeOs || credentialType == CredentialType.ApiKey || credentialType == CredentialType.Sccm))
        {
            writer.Write("\r\n        <td>Type: <img alt=\"\" src=\"" + General.PathPrefix() + "images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/></td>\r\n    ");
        }
        else
        {
            writer.Write("\r\n        <td>Type: </td>\r\n    ");
        }

        // The icon file name comes from CredentialTypeMethods.GetIcon and the label text from the
        // enum description. The info icon's rel is "i||" followed by the type integer, the same
        // format the add script writes into #infoType when the type changes.
        writer.Write(@"
    <td>
        <img alt="""" src=""" + General.PathPrefix() + "images/" + CredentialTypeMethods.GetIcon(credentialType) + @""" width=""16"" height=""16"" align=""absbottom""/>
        <label id=""labelType"" style=""float: none;"">" + HttpUtility.HtmlEncode(EnumExtension.GetDescription(credentialType)) + @"</label>
    </td>
    <td> 
        <img id=""infoType"" class=""popup"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help;"" rel=""i||" + (int)credentialType + @""">
    </td>
</tr>
<tr>
    <td>Name: </td>
    <td>
        ");
        // With global=1 the name is written as encoded plain text with no input, so the form posts
        // no name field. Otherwise it is an editable required input capped at 100 characters, the
        // same limit at which the script shows its length note.
        if (!string.IsNullOrEmpty(Request["global"]) && Request["global"] == "1")
        {
            writer.Write(HttpUtility.HtmlEncode(Credential.CredName));
            writer.Write("\r\n        ");
        }
        else
        {
            writer.Write("\r\n            <input type=\"text\" name=\"name\" id=\"name\" class=\"required\" value=\"" + HttpUtility.HtmlEncode(Credential.CredName) + "\" autocomplete=\"off\" style=\"width: 270px\" maxlength=\"100\"/>\r\n        ");
        }
        writer.Write("\r\n    </td>\r\n    <td></td>\r\n</tr>\r\n");

        // The sub-type radios exist only for SSH with the new Linux scanning toggle on, and the
        // radio that matches Credential.SshSubType is checked. The show/hide handler reads
        // #sshCertificateRadio to treat the type as SSH Certificate and leave the password
        // optional.
        if (FeatureTogglesProvider.IsNewLinuxScanningEnabled && credentialType == CredentialType.SSH)
        {
            writer.Write(@"
<tr id=""sshSubTypeRow"">
    <td>Select Type:</td>
    <td>
        <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""1"" class=""sshSubType"" name=""sshSubType"" id=""sshRadio"" " + (Credential.SshSubType == SshCredentialSubType.Ssh ? "checked" : "") + @" style=""float: left;""/><label for=""sshRadio"" style=""padding-top: 2px;"">SSH</label></span>
        <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""2"" class=""sshSubType"" name=""sshSubType"" id=""sshCertificateRadio"" " + (Credential.SshSubType == SshCredentialSubType.SshCertificate ? "checked" : "") + @" style=""float: left;""/><label for=""sshCertificateRadio"" style=""padding-top: 2px;"">SSH Certificate</label></span>
    </td>
</tr>

");
        }

        // Both application-id inputs post under the name appId but use different element ids. A
        // credential has one type, so at most one of the two is ever written.
        if (credentialType == CredentialType.MicrosoftCloudService)
        {
            writer.Write(@"
    <tr class=""microsoftcloudserviceAppId"">
        <td><label for=""microsoftcloudserviceAppId"">Application (client) ID:</label></td>
        <td><input type=""text"" name=""appId"" id=""microsoftcloudserviceAppId"" autocomplete=""off"" class=""required"" style=""width: 270px;"" value=""" + HttpUtility.HtmlEncode((object)Credential.AzureApplicationId) + @"""/></td>
    </tr>
");
        }

        if (credentialType == CredentialType.AzureAd)
        {
            writer.Write(@"    
    <tr class=""azure"">
        <td><label for=""appId"">Application (client) ID:</label></td>
        <td><input type=""text"" name=""appId"" id=""appId"" class=""required"" autocomplete=""off"" placeholder="""" style=""width: 270px;"" value=""" + HttpUtility.HtmlEncode((object)Credential.AzureApplicationId) + @"""/></td>
    </tr>
");
        }

        // For SNMPv1 the login row is hidden and its input disabled. Browsers leave disabled
        // inputs out of a submitted form, so no login value is posted for that type.
        writer.Write("\r\n<tr ");
        if (credentialType == CredentialType.SNMPv1)
        {
            writer.Write("style=\"display: none;\" ");
        }
        writer.Write(" >\r\n    <td>");
        // The same login input gets a type-specific label. Its name stays login in every case, so
        // the posted key does not depend on the label.
        if (credentialType == CredentialType.AmazonAWS)
        {
            writer.Write("\r\n            Access Key:\r\n        ");
        }
        else if (credentialType == CredentialType.AzureAd)
        {
            writer.Write("\r\n            Directory (tenant) ID:\r\n        ");
        }
        else if (credentialType == CredentialType.Intune || credentialType == CredentialType.ChromeOs || credentialType == CredentialType.ApiKey || credentialType == CredentialType.Sccm)
        {
            writer.Write("\r\n            Username:\r\n        ");
        }
        else if (credentialType == CredentialType.MicrosoftCloudService)
        {
            writer.Write("\r\n            Directory (tenant) ID:\r\n        ");
        }
        else
        {
            writer.Write("\r\n            Login:\r\n        ");
        }
        writer.Write(" </td>\r\n    <td><input type=\"text\" autocomplete=\"off\" ");
        if (Credential.CredType == CredentialType.SNMPv1)
        {
            writer.Write("disabled=\"disabled\" ");
        }
        writer.Write(" class=\"required ");
        // Windows logins get extra validation classes on top of required. Every type's login input
        // carries required.
        if (credentialType == CredentialType.Windows)
        {
            writer.Write("windowslogin nospecialsigns usernamecheck");
        }
        writer.Write("\" name=\"login\" id=\"login\" value=\"" + HttpUtility.HtmlEncode(Credential.Username) + "\" style=\"width: 270px\"/></td>\r\n</tr>\r\n");

        // The authentication-method select is preselected from the stored thumbprint: null selects
        // client secret (value 0), and any non-null value selects certificate thumbprint (value
        // 1). Changing it in the browser swaps the visible cells and resets both secret fields to
        // *****.
        if (credentialType == CredentialType.MicrosoftCloudService)
        {
            writer.Write(@"    
    <tr class=""microsoftcloudservice"">  
        <td>Authentication type:</td>
        <td>
            <select id=""microsoftcloudserviceAuthType"" name=""microsoftcloudserviceAuthType"" style=""width: 270px"">
                <option value=""0"" " + (Credential.CertificateThumbprint == null ? " selected " : "") + @">Client secret</option>
                <option value=""1"" " + (Credential.CertificateThumbprint != null ? " selected " : "") + @">Certificate thumbprint</option>
            </select>
        </td>
    </tr>
");
        }

        // ChromeOs gets no password row at all. Its secret is the JSON key textarea written
        // further down.
        if (credentialType != CredentialType.ChromeOs)
        {
            writer.Write("\r\n<tr>\r\n    ");
            if (credentialType == CredentialType.MicrosoftCloudService)
            {
                // Both secret cells and both inputs are written, and display-none hides the pair
                // that does not match. For example, a stored thumbprint shows the thumbprint label
                // and input and hides the client-secret ones. Each input has its own inline check
                // box that flips its type in place, so its name and value stay the same.
                bool usesThumbprint = Credential.CertificateThumbprint != null;
                writer.Write(@"
            <td id=""cellCertificateThumbprint"" class=""" + (usesThumbprint ? "" : " display-none ") + @""">Certificate thumbprint:</td>  
            <td id=""cellClientSecret"" " + (usesThumbprint ? " class=\"display-none\" " : "") + @">Client secret:</td>
            <td id=""labelCertificateThumbprint"" class=""" + (usesThumbprint ? "" : " display-none ") + @""">
                <input type=""password"" name=""certificateThumbprint"" id=""certificateThumbprint"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
            </td>
            <td id=""labelClientSecret"" " + (usesThumbprint ? " class=\"display-none\" " : "") + @">
                <input type=""password"" name=""clientSecret"" id=""clientSecret"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
            </td>
            <td>
                <input type=""checkbox"" onchange=""document.getElementById('certificateThumbprint').type = this.checked ? 'text' : 'password'"" class=""toggleCertificateThumbprintMode""/>
                <label class=""toggleCertificateThumbprintMode"">Show Thumbprint</label>
            </td>
            <td>
                <input type=""checkbox"" onchange=""document.getElementById('clientSecret').type = this.checked ? 'text' : 'password'"" class=""toggleClientSecretMode""/>
                <label class=""toggleClientSecretMode"">Show Secret</label>
            </td>
    ");
            }
            else if (credentialType == CredentialType.SSH && FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
                // For SSH under the toggle, the Ssh sub type gets a required Password field and
                // SshCertificate gets an optional Passphrase field. The script flips the label and
                // the requirement when the radio changes. Any other sub type writes neither cell,
                // and the row then holds only the show toggle that follows.
                if (Credential.SshSubType == SshCredentialSubType.Ssh)
                {
                    writer.Write(@"
            <td id=""cellpassword"">
                Password:
            </td>
            <td>
                <input type=""password"" name=""password"" id=""password"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
            </td>
           ");
                }
                else if (Credential.SshSubType == SshCredentialSubType.SshCertificate)
                {
                    writer.Write(@"
            <td id=""cellpassword"">Passphrase:</td>
            <td>
                <input type=""password"" name=""password"" id=""password"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
            </td>
           ");
                }
            }
            else if (credentialType == CredentialType.SSHKey)
            {
                // SSHKey shows the password input as an optional passphrase. The private key
                // itself goes in the sshKey rows written further down.
                writer.Write(@"
        <td id=""cellpassword"">Passphrase:</td>
        <td>
            <input type=""password"" name=""password"" id=""password"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
        </td>
       ");
            }
            else
            {
                // All remaining types share one required password input and differ only in the
                // label: Community for SNMPv1, Secret Key for AmazonAWS, Client secret for
                // AzureAd, and Password otherwise.
                writer.Write("\r\n        <td id=\"cellpassword\">\r\n            ");
                if (credentialType == CredentialType.SNMPv1)
                {
                    writer.Write("\r\n                Community:\r\n             ");
                }
                else if (credentialType == CredentialType.AmazonAWS)
                {
                    writer.Write("\r\n                Secret Key:\r\n            ");
                }
                else if (credentialType == CredentialType.AzureAd)
                {
                    writer.Write("\r\n                Client secret:\r\n            ");
                }
                else
                {
                    writer.Write("\r\n                Password:\r\n            ");
                }
                writer.Write(@"
        </td>
        <td>
            <input type=""password"" name=""password"" id=""password"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 270px""/>
        </td>
   ");
            }

            // Every type with a password row also gets this check box, which drives the show/hide
            // handler for #password. The script keeps its cell hidden until #password gets a
            // keystroke. The label text follows the same type split as the field label.
            writer.Write("\r\n     \r\n     <td><input type=\"checkbox\" class=\"togglePasswordMode\" id=\"togglepassword\"/>\r\n     <label for=\"togglepassword\" class=\"togglePasswordMode\">\r\n        ");
            if (credentialType == CredentialType.SNMPv1)
            {
                writer.Write("\r\n            Show Community\r\n        ");
            }
            else if (credentialType == CredentialType.AzureAd)
            {
                writer.Write("\r\n            Show secret\r\n        ");
            }
            else
            {
                writer.Write("\r\n            Show password\r\n        ");
            }
            writer.Write("\r\n     </label></td>\r\n</tr>\r\n");
        }

        // Intune adds its own application-id input with a separate name, intuneAppId, so it does
        // not collide with appId.
        if (credentialType == CredentialType.Intune)
        {
            writer.Write(@"    
    <tr class=""intune"">
        <td><label for=""intuneAppId"">Application ID:</label></td>
        <td><input type=""text"" name=""intuneAppId"" id=""intuneAppId"" class=""required"" autocomplete=""off"" placeholder="""" style=""width: 270px;"" value=""" + HttpUtility.HtmlEncode((object)Credential.IntuneApplicationId) + @"""/></td>
    </tr>
");
        }

        if (credentialType == CredentialType.ChromeOs)
        {
            writer.Write(@" 
        <tr class=""chromeOs"">
            <td style=""vertical-align: top;""><label for=""chromeOsJsonKey"">JSON Key:</label></td>
            <td><textarea name=""jsonKey"" id=""jsonKey"" class=""required json"" rows=""13"" style=""width: 270px"">*****</textarea></td>
            <td  style=""vertical-align:top""><img class=""jsonKeyInfoIcon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help;""></td>
        </tr>
    ");
        }

        // Credential.Flags is only read for the two SNMP types below. authType and privacyType
        // start at 0, the None option, so a flags value that matches nothing leaves both selects
        // on None.
        int flags = Credential.Flags;
        int authType = 0;
        int privacyType = 0;

        // Each version box is checked unless flags names only the other version. Flags 1 leaves
        // only v1 checked, flags 2 leaves only v2, and 0 or any other value checks both.
        if (credentialType == CredentialType.SNMPv1)
        {
            writer.Write(@"
        <tr>
            <td>&nbsp;</td>
            <td>
                <table>
                    <tr>
                        <td><input type=""checkbox"" autofocus=""true"" id=""usesnmp1"" name=""usesnmp1"" " + (flags != 2 ? "checked=\"checked\"" : "") + @"/></td>
                        <td><label for=""usesnmp1"">Use SNMP(v1)</label></td>
                    </tr>
                    <tr>
                        <td><input type=""checkbox"" id=""usesnmp2"" name=""usesnmp2"" " + (flags != 1 ? "checked=\"checked\"" : "") + @"/></td>
                        <td><label for=""usesnmp2"">Use SNMP(v2)</label></td>
                    </tr>
                </table>
            </td>
        </tr>
    ");
        }

        if (credentialType == CredentialType.SNMPv3)
        {
            // The encryption key row always starts with *****. Whether it is required depends on
            // the privacy select, through the script's privacytype change handler.
            writer.Write(@"

    <tr>
        <td><label for=""password2"">Encryption key:</label></td>
        <td><input type=""password"" name=""password2"" id=""password2"" value=""*****"" autocomplete=""off"" style=""width: 270px""/></td>
        <td>
            <input type=""checkbox"" class=""togglePasswordMode2"" id=""togglepassword2""/>
            <label for=""togglepassword2"">Show encryption key</label>
        </td>
    </tr>
    ");
            // Values 1 and 2 set the auth type directly. Privacy values come in groups of three
            // starting at each multiple of 16 from 16 to 80, and the group number becomes
            // privacyType. For example, flags 49 falls in the 48–50 group, so privacyType is 3
            // (AES 192). Values outside these cases leave privacyType at 0.
            switch (flags)
            {
                case 1:
                    authType = 1;
                    break;
                case 2:
                    authType = 2;
                    break;
                case 16:
                case 17:
                case 18:
                    privacyType = 1;
                    break;
                case 32:
                case 33:
                case 34:
                    privacyType = 2;
                    break;
                case 48:
                case 49:
                case 50:
                    privacyType = 3;
                    break;
                case 64:
                case 65:
                case 66:
                    privacyType = 4;
                    break;
                case 80:
                case 81:
                case 82:
                    privacyType = 5;
                    break;
            }
            // Works out the auth type again when privacy bits are set: an exact multiple of 16
            // means None, otherwise an even value means SHA1 and an odd one MD5. Exactly 16 is not
            // above 16, so it keeps authType 0 (None) from the switch.
            if (flags > 16)
            {
                authType = flags % 16 == 0 ? 0 : flags % 2 == 0 ? 2 : 1;
            }

            // SelectedIf marks the option that matches each computed type. The privacy option
            // values are the flag bits themselves, privacyType × 16. For example, flags 34 gives
            // privacyType 2, so the option with value 32 (AES 128) is selected. The check above
            // gives authType 2 (SHA1), because 34 % 16 = 2 and 2 is even.
            writer.Write(@"
    <tr class=""snmpv3items"">  
       <td>Authentication type:</td>
        <td>
            <select id=""authtype"" name=""authtype"" style=""width: 270px"">
                <option value=""0"" " + SelectedIf(authType == 0) + @">None</option>
                <option value=""1"" " + SelectedIf(authType == 1) + @">MD5</option>
                <option value=""2"" " + SelectedIf(authType == 2) + @">SHA1</option>
            </select>
        </td>
    </tr>
    <tr class=""snmpv3items"">  
       <td>Privacy type:</td>
        <td>
            <select id=""privacytype"" name=""privacytype"" style=""width: 270px"">
                <option value=""0"" " + SelectedIf(privacyType == 0) + @">None</option>
                <option value=""16"" " + SelectedIf(privacyType == 1) + @">DES</option>
                <option value=""32"" " + SelectedIf(privacyType == 2) + @">AES 128</option>
                <option value=""48"" " + SelectedIf(privacyType == 3) + @">AES 192</option>
                <option value=""64"" " + SelectedIf(privacyType == 4) + @">AES 256</option>
                <option value=""80"" " + SelectedIf(privacyType == 5) + @">Triple DES</option>
            </select>
        </td>
    </tr>
    <tr class=""snmpv3items"">  
        <td>Context:</td>
        <td>
            <input type=""text"" name=""context"" id=""context"" autocomplete=""off"" style=""width: 270px"" maxlength=""100"" value=""" + HttpUtility.HtmlEncode(Credential.Context) + @"""/>
        </td>
    </tr>
");
        }

        // && binds tighter than ||, so SSHKey always gets these rows and SSH gets them only with
        // the new Linux scanning toggle on. The rows get display-none when the sub type is
        // anything other than None or SshCertificate, for example Ssh. The sub-type radio handler
        // shows them again when SSH Certificate is chosen.
        if (credentialType == CredentialType.SSHKey || credentialType == CredentialType.SSH && FeatureTogglesProvider.IsNewLinuxScanningEnabled)
        {
            // The class string is HTML-encoded into the attribute even though it can only be
            // "display-none" or empty.
            string sshKeyClass = Credential.SshSubType != SshCredentialSubType.None && Credential.SshSubType != SshCredentialSubType.SshCertificate ? "display-none" : "";
            writer.Write(@"   
     <tr class=""sshKey " + HttpUtility.HtmlEncode(sshKeyClass) + @""">
        <td style=""vertical-align:top"">Private SSH key:</td>
        <td><textarea name=""sshKey"" id=""sshKeyArea"" class=""required"" rows=""13"" style=""width: 270px;"">*****</textarea></td>
        <td  style=""vertical-align:top""><img class=""infoIcon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help;""></td>
    </tr>
    <tr class=""sshKey " + HttpUtility.HtmlEncode(sshKeyClass) + @""">
        <td><label for=""passwordsudo"">Sudo Password</label></td>
        <td><input type=""password"" name=""passwordsudo"" id=""passwordsudo"" value=""*****"" autocomplete=""off"" style=""width: 270px""/></td>
        <td class=""frmerrorcontainer"">
            <input type=""checkbox"" class=""togglePasswordModeSudo"" id=""togglepasswordsudo""/>
            <label for=""togglepasswordsudo"">Show password</label>
            </td>
        <td>
            <img class=""infoImageBalloon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" rel=""1Used for sudo after initial connection"" style=""cursor: help;""/>
        </td>

    </tr>
");
        }

        // ApiUrl and ApiKey share the required server URL input with the url validation class.
        // Only ApiKey adds the key textarea below.
        if (credentialType == CredentialType.ApiUrl || credentialType == CredentialType.ApiKey)
        {
            writer.Write(@"    
    <tr class=""apiurl"">
        <td><label for=""apiurl"">Server URL:</label></td>
        <td><input type=""text"" name=""apiurl"" id=""apiurl"" class=""url required"" autocomplete=""off"" placeholder=""https://"" style=""width: 270px;"" value=""" + HttpUtility.HtmlEncode(Credential.ApiURL) + @"""/></td>
    </tr>
");
        }

        if (credentialType == CredentialType.ApiKey)
        {
            writer.Write(@"  
    <tr class=""apikey"">
        <td style=""vertical-align: top;""><label for=""apikey"">API Key:</label></td>
        <td><textarea name=""apikey"" id=""apikey"" class=""required"" rows=""13"" style=""width: 270px"">*****</textarea></td>
    </tr>
");
        }

        // The SCCM server value is written encoded and required. Its info balloon text is taken
        // from the rel attribute by client code.
        if (credentialType == CredentialType.Sccm)
        {
            writer.Write(@"    
    <tr class=""sccmServer"">
        <td><label for=""sccmServer"">SCCM Server:</label></td>
        <td><input type=""text"" name=""sccmServer"" id=""sccmServer"" class=""required"" autocomplete=""off""  style=""width: 270px;"" value=""" + HttpUtility.HtmlEncode(Credential.SccmServer) + @"""/></td>
        <td><img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""/images/unknown16.png"" width=""16"" height=""16"" rel=""<FQDN, Computer Name or IP address"">
        </td>
    </tr>
");
        }

        // When the license lacks feature access for one of these types, Server.Execute runs
        // FeatureError.aspx with feature 13. Its output goes to the response and fills the message
        // row spanning two columns.
        if (!license.HasAccessToFeatures()
            && (credentialType == CredentialType.Fabric || credentialType == CredentialType.HyperV || credentialType == CredentialType.AmazonAWS
                || credentialType == CredentialType.Office365 || credentialType == CredentialType.AzureAd || credentialType == CredentialType.Intune
                || credentialType == CredentialType.ChromeOs || credentialType == CredentialType.ApiKey))
        {
            writer.Write("\r\n    <tr>\r\n        <td colspan=\"2\">\r\n        ");
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 13);
            writer.Write("\r\n        </td>\r\n    </tr>\r\n");
        }

        // credtype posts the type integer because the edit form has no type select. For the same
        // reason, the edit script finds no #type value and falls back to the #labelType text.
        writer.Write("\r\n</table>\r\n\r\n<input type=\"hidden\" id=\"credtype\" name=\"credtype\" value=\"" + (int)Credential.CredType + "\"/>\r\n        \r\n");
    }

    /// <summary>
    /// Returns the attribute text or an empty string, so the result can be concatenated straight
    /// into an option tag.
    /// </summary>
    private static string SelectedIf(bool selected)
    {
        return selected ? "selected=\"selected\"" : "";
    }

    /// <summary>
    /// Writes the add dialog's script and style. At its core is a delegated change handler on
    /// #type. It clears errors and every entered value, resets the selects and the SSH radio, hides
    /// the type-specific rows, and then shows rows and sets labels and required classes for the
    /// chosen type. The comparisons use enum integers written in by the server, so they do not
    /// depend on the descriptions shown in the drop-down. Several independent if blocks touch
    /// #password's required class, so the last block that applies decides it.
    /// </summary>
    private void RenderAddCredentialsScript(HtmlTextWriter writer)
    {
        // On ready, the script sets up the tooltips and the select picker and renames the form's
        // __VIEWSTATE id to __VIEWSTATE2. It then fires a #type change after a short timeout, so
        // the default Windows selection gets its rows and labels. The dialog icon starts as
        // windows16.png and is later swapped per type to "<option text>16.png".
        writer.Write(@"

<script type=""text/javascript"">
    $(document).ready(function () {
        $("".infoIcon"").tooltip({
            content: ""<img src='" + General.PathPrefix() + @"images/exampleSSH2.png' />""
        });
        $("".jsonKeyInfoIcon"").tooltip({
            content: ""<img src='" + General.PathPrefix() + @"images/exampleJSONKey.png' />""
        });
        $('#addcreddd .selectp').selectpicker({ 'width': '270px' });
        $('#addcredfrm #__VIEWSTATE').attr('id', '__VIEWSTATE2');

        setTimeout(function() { $('#type').trigger('change'); }, 5);
    });
    $(""#ui-dialog-title-DialogLoader"").before(""<img id='tmpdialogicon' style='float:left; padding-right:5px;' src='" + General.PathPrefix() + @"images/windows16.png' />"");

    $(document).on('change', '#type', function () {
        //Remove all errors
        $('#addcreddd').find('*').removeClass('verror');
        $('div.verror').remove();

        //Remove all previous entries
        $('#addcreddd').find('input:text').val('');
        $('#addcreddd').find('input:password').val('');
        $('#addcreddd').find('textarea').val('');
        $('#authtype').val('0');
        $('#privacytype').val('0');
        $('#microsoftcloudserviceAuthType').val('0');
        $('#sshRadio').prop(""checked"", true);
        $('.scanserverinfo').hide();
        $('.office365info').hide();
        $('.office365error').hide();
        $('#namerow').show();
        $('#loginrow').show();
        $('#passwordRow').show();
        $('#dialogOK').show();
        $('.apiurl').hide();
        $('.apikey').hide();
        $('.scanserverinfo').hide();
        $('.sccmServer').hide();
        $(""#sshSubTypeRow"").hide();

        //Update infoType
        $(""#infoType"").attr('rel', ""i||"" + this.value);
        $(""#infoType"").show();

        if (this.value !== '" + (int)CredentialType.AmazonAWS + @"' && this.value !== '" + (int)CredentialType.AzureAd + @"' && this.value !== '" + (int)CredentialType.Intune + @"'
            && this.value !== '" + (int)CredentialType.ChromeOs + @"') {
            $('#loginlabel').html('Login:');
            $('#cellpassword').html('Password:');
        }

        if (this.value === '" + (int)CredentialType.SNMPv1 + @"') {
            $(""#NoSnmp"").prop(""visibility"", false);

            $(""#login"").prop(""value"", ""Community String"");
            $(""#login"").prop(""disabled"", true);
            $(""#password"").removeClass(""required"");

            $(""#tmpdialogicon"").prop(""src"", """ + General.PathPrefix() + @"images/SNMP16.png"");

            $(""#loginrow"").hide();


            $('label[for=""ScanSSHLink""]').text(""Show community"");

            $(""#cellpassword"").text(""Community:"");

            $('.snmpv12items').show();

        } else {
            $(""#cellpassword"").text(""Password:"");
            $('label[for=""ScanSSHLink""]').text(""Show password"");
            $(""#tmpdialogicon"").prop(""src"", """ + General.PathPrefix() + @"images/"" + $(this).find('option:selected').text() + ""16.png"");
            $(""#login"").prop(""disabled"", false);
            $(""#password"").addClass(""required"");
            $('.snmpv12items').hide();
        }

        if (this.value === '" + (int)CredentialType.SSH + @"' && " + HttpUtility.HtmlEncode(FeatureTogglesProvider.IsNewLinuxScanningEnabled.ToString().ToLowerInvariant()) + @") {
            $(""#sshSubTypeRow"").show();
        }

        if (this.value === '" + (int)CredentialType.Windows + @"') {
            $(""#login"").addClass(""windowslogin"");
            $(""#login"").addClass(""nospecialsigns"");            
        } else {
            $(""#login"").removeClass(""windowslogin"");
            $(""#login"").removeClass(""nospecialsigns"");
        }

        if (this.value === '" + (int)CredentialType.SNMPv3 + @"') {
            $('.snmpv3items').show();
            $('#authtype').trigger('change');
            $(""#password"").removeClass('required');
        } else {
            $('.snmpv3items').hide();
            $(""#password"").addClass('required');  
        }

        if (this.value === '" + (int)CredentialType.SNMPv1 + @"') {
            $(""#password"").removeClass('required');
        } else {
            if (this.value != '" + (int)CredentialType.SNMPv3 + @"') $(""#password"").addClass('required'); 
        }

        if (this.value === '" + (int)CredentialType.SSHKey + @"') {
            // This type becomes deprecated. Code can be removed once IsNewLinuxScanningEnabled toggle is turned on.
            $(""#cellpassword"").text(""Passphrase:"");
            $(""#password"").removeClass('required');
            $('.sshKey').show();
        } else {
            if (this.value != '" + (int)CredentialType.SNMPv1 + @"') $(""#cellpassword"").text(""Password:"");
            $('.sshKey').hide();
            if (this.value != '" + (int)CredentialType.SNMPv3 + @"' && this.value != '" + (int)CredentialType.SSH + @"') $(""#password"").addClass('required');   
        }

        if (this.value === '" + (int)CredentialType.ApiUrl + @"') {
            $('.apiurl').show();
            $('.apiurl input').addClass('required');  
        } else {
            $('.apiurl').hide();
            $('.apiurl input').removeClass('required');
        }

        if (this.value === '" + (int)CredentialType.AzureAd + @"') {
            $('#loginlabel').html('Directory (tenant) ID:');
            $('#cellpassword').html('Client secret:');
            $('label[for=""ScanSSHLink""]').text(""Show secret"");
            $('.azure').show();
            $('.azure .azureRequired').addClass('required');  
        } else {
            $('.azure').hide();
            $('.azure .azureRequired').removeClass('required');
        }

        if (this.value === '" + (int)CredentialType.Intune + @"') {
            $('#loginlabel').html('Username:');
            $('#cellpassword').html('Password:');
            $('.intune').show();
            $('.intune .intuneRequired').addClass('required');  
            $('.scanserverinfo').show();
        } else {
            $('.intune').hide();
            $('.intune .intuneRequired').removeClass('required');
        }

        if (this.value === '" + (int)CredentialType.ChromeOs + @"') {
            $('#loginlabel').html('Username:');
            $('#passwordRow').hide();
            $('.chromeOs').show();
            $('.chromeOs .chromeOsRequired').addClass('required');  
            $('.scanserverinfo').show();
        } else {
            $('.chromeOs').hide();
            $('.chromeOs .chromeOsRequired').removeClass('required');
        }

        if (this.value === '" + (int)CredentialType.AmazonAWS + @"') {
            $('#loginlabel').html('Access Key:');
            $('#cellpassword').html('Secret Key:');
        }

        if (this.value === '" + (int)CredentialType.Office365 + @"') {
            ");
        // This branch is settled at render time from Servers64Bit.Count. With no 64-bit servers,
        // the emitted script hides the name, login and password rows and the OK button, and shows
        // the error row, which the form writes only in that case. Otherwise it shows
        // office365info. That row exists only with at least two servers, so with exactly one
        // server the show finds nothing.
        if (Servers64Bit.Count == 0)
        {
            writer.Write(@"
                $('#namerow').hide();
                $('#loginrow').hide();
                $('#passwordRow').hide();
                $('#dialogOK').hide();
                $('.office365error').show();
            ");
        }
        else
        {
            writer.Write(@"
                $('.office365info').show();
            ");
        }
        writer.Write(@"
        } else if (this.value === '" + (int)CredentialType.Intune + @"') {
            $('.scanserverinfo').show();
        }

        if (this.value === '" + (int)CredentialType.ApiKey + @"') {
            $('#apiurl').addClass('required');
            $('.apiurl').show();
            $('.apikey').show();
            $('#loginlabel').html('Username:');
            $('.scanserverinfo').show();
        }

        if (this.value === '" + (int)CredentialType.Sccm + @"') {
            $('.sccmServer').show();
            $('.sccmServer input').addClass('required');  
            $('#loginlabel').html('Username:');
            $('.scanserverinfo').show();
        } else {
            $('.sccmServer').hide();
            $('.sccmServer input').removeClass('required');
        }

        if (this.value === '" + (int)CredentialType.MicrosoftCloudService + @"') {
            $('#loginlabel').html('Directory (tenant) ID:');
            $('#cellpassword').html('Client secret:');
            $('label[for=""ScanSSHLink""]').text(""Show secret"");
            $('.microsoftcloudservice').show();
        } else {
            $('.microsoftcloudservice').hide();
            $('#cellpassword').css({ 'padding-left': '0px' });
        }

        ");
        // The license is read from the cache again. Without feature access, the script shows the
        // warning row for the listed types. The Office365 clause compares two string literals
        // built from Servers64Bit.Count, so it is fixed at render time: with a count of 0 it is
        // always false. With feature access, the emitted script only ever hides the warning.
        License UnlimitedAssetsLic = (License)CacheController.GetFromCache(CacheItem.SiteLicense);
        if (!UnlimitedAssetsLic.HasAccessToFeatures())
        {
            writer.Write(@"
            if (this.value === '" + (int)CredentialType.Fabric + @"' ||
                this.value === '" + (int)CredentialType.HyperV + @"' ||
                this.value === '" + (int)CredentialType.AmazonAWS + @"' ||
                (this.value === '" + (int)CredentialType.Office365 + @"' && '" + Servers64Bit.Count + @"' !== '0') ||
                this.value === '" + (int)CredentialType.MicrosoftCloudService + @"' ||
                this.value === '" + (int)CredentialType.AzureAd + @"' ||
                this.value === '" + (int)CredentialType.Intune + @"' ||
                this.value === '" + (int)CredentialType.ChromeOs + @"' ||
                this.value === '" + (int)CredentialType.Sccm + @"' ||
                this.value === '" + (int)CredentialType.ApiKey + @"') {
                $('.unlimitedassetswarning').show();
            } else {
                $('.unlimitedassetswarning').hide();            
            }
        ");
        }
        else
        {
            writer.Write(@"
            $('.unlimitedassetswarning').hide();    
        ");
        }
        // Finishes the type handler and adds the others. Switching the SSH sub type clears login,
        // password, key and sudo password before swapping the label and requirement. The
        // authentication-method select toggles between the password row and the thumbprint row and
        // clears both inputs. In the shared show/hide handler, classLevel re-adds required only
        // for the Windows, SNMPv1 and VMware types. The length notes use the same 100 and 500
        // limits as the edit dialog.
        writer.Write(@"
    });

    $("".sshSubType"").change(function (event) {
        $('#login').val('');
        $('#password').val('');
        $('#sshKeyArea').val('');
        $('#passwordsudo').val('');
        if (event.currentTarget.value == 1) {
            $(""#cellpassword"").text(""Password:"");
            $(""#password"").addClass(""required"");
            $('.sshKey').hide();
        } else if (event.currentTarget.value == 2) {
            $(""#cellpassword"").text(""Passphrase:"");
            $(""#password"").removeClass('required');
            $('.sshKey').show();
        }
    });

    $(""#microsoftcloudserviceAuthType"").change(function(event) {
        if (event.currentTarget.value == 0) {
            $('#passwordRow').show();
            $('#certificateThumbprintRow').hide();
        } else if (event.currentTarget.value == 1) {
            $('#passwordRow').hide();
            $('#certificateThumbprintRow').show();
        }
        $('#password').val('');
        $('#certificateThumbprint').val('');
    });

    $("".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo, .toggleCertificateThumbprintMode"").change(function (event) {
        var id = """";

        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') 
            id = ""password"";
        else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2')
            id = ""password2"";
        else if (event.currentTarget.getAttribute('class') == 'toggleCertificateThumbprintMode')
            id = ""certificateThumbprint"";
        else
            id = ""passwordsudo"";

        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');

        //Password is not always required
        var credType = $('#type').val();
        var classLevel = """";
        if (credType === '" + (int)CredentialType.Windows + @"' || credType === '" + (int)CredentialType.SNMPv1 + @"' || credType === '" + (int)CredentialType.VMware + @"')
            classLevel = ""class='required'"";

        if ($(""#"" + id).prop(""type"") == ""password"" || $(""#"" + id).prop(""type"") == ""password2"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after(""<input type='text' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 270px;'/>"");
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after(""<input type='password'"" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 270px;'/>"");
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');

        //event.preventDefault();
    });

    $(""input[type=password]"").focus(function (event) {
        if ($(this).val() == ""*****"") $(this).val("""");
    });


    $(""#password"").on(""blur"", function (event) {
        event.preventDefault();
    });

    //Encryption key is obligatory if an privacy type is selected
    $(document).off('change', '#privacytype');
    $(document).on('change', '#privacytype', function () {
        if ($(this).val() == '0') {
            $('#password2').removeClass('required');
        }
        else $('#password2').addClass('required');
    });

    $(document).off('change', '#authtype');
    $(document).on('change', '#authtype', function () {
        if ($(this).val() == '0') {
            $('#password').removeClass('required');
        }
        else $('#password').addClass('required');
    });

    $(document).off(""keyup change"", '#name');
    $(document).on('keyup change', '#name', function () {
        var currentTarget = $(this);
        if (currentTarget.val() != '') currentTarget.removeClass('verror');
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 100) {
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"");
        }
    });

    $(document).off(""keyup change"", '#login, #password');
    $(document).on('keyup change', '#login, #password', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 500) {
            var fieldname = $(this).closest('td').prev().text();
            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the "" + fieldname + "" is 500 characters.<br /></span><br></div>"");
        }
    });
</script>
<style type=""text/css"">
    .ui-tooltip{min-width: 440px;}
    #add button.btn img {
        float: none;
    }
    #DialogLoader, .appendDialog 
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }
    .togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo, .toggleCertificateThumbprintMode {margin-top: 2px;}

    form.frmConfigPopup .scanserverSelect {
        width: 235px
    }

    .mcsCreateTargetForTable {
        width: max-content
    }

    .scanserverLabel {
        padding-left: 10px
    }
</style>

");
    }

    /// <summary>
    /// Writes the add table: the type select, static rows for every type (most hidden with
    /// display-none), and then rows that depend on the scan-server lists and the license. The add
    /// script shows, hides and relabels elements through these ids and classes, so renaming one
    /// breaks the matching script line. The two ASP.NET check boxes are rendered from the container
    /// by index.
    /// </summary>
    private void RenderAddCredentialsForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
    <div>
        <table id=""addcreddd"" style=""width: 620px; table-layout: fixed;"">
            <colgroup>
                <col width=""150""/>
                <col width=""270""/>
                <col width=""25"" />
                <col width=""140""/>
            </colgroup>
            <tr>
                <td>
                    <span style=""margin-bottom: 10px;"">Type: 
                        <img class=""unlimitedassetswarning display-none"" alt="""" src=""" + General.PathPrefix() + @"images/Warning16.png"" width=""16"" height=""16"" align=""right""/>
                    </span>
                </td>                    
                <td>                   
                    <select id=""type"" name=""type"" class=""selectp"" ");
        // For to=Windows or to=uniquewin the select is disabled, so it stays on the default
        // Windows option. Browsers do not submit disabled fields, so no type value is posted in
        // that case.
        if (Request["to"] == "Windows" || Request["to"] == "uniquewin")
        {
            writer.Write(" disabled=\"disabled\" ");
        }
        writer.Write(" style=\"width: 270px;\">\r\n                        ");

        // With the new Linux scanning toggle on, SSHKey is left out, and SSH with its certificate
        // sub type covers key-based logins.
        List<CredentialType> disabledCredentialTypes = new List<CredentialType>();
        if (FeatureTogglesProvider.IsNewLinuxScanningEnabled)
        {
            disabledCredentialTypes.Add(CredentialType.SSHKey);
        }
        // Takes every enum value except the disabled ones and sorts them by description, so the
        // drop-down is alphabetical by the text the user sees.
        List<CredentialType> credentialTypes = Enum.GetValues(typeof(CredentialType)).Cast<CredentialType>()
            .Where(type => !disabledCredentialTypes.Contains(type))
            .OrderBy(type => EnumExtension.GetDescription(type))
            .ToList();
        // These three types never appear in the drop-down, whatever the request contains.
        List<CredentialType> hiddenCredentialTypes = new List<CredentialType> { CredentialType.ApiUrl, CredentialType.Intune, CredentialType.Office365 };

        foreach (CredentialType credentialType in credentialTypes)
        {
            if (hiddenCredentialTypes.Contains(credentialType))
                continue;
            // For mapping dialogs, IsHiddenForMapping also drops the types that do not fit the
            // mtype value.
            if (Request["to"] == "mapping" && IsHiddenForMapping(credentialType))
                continue;

            // data-content holds encoded HTML that the picker renders as icon plus text. The
            // description is encoded once and used both there and as the plain option text.
            string description = HttpUtility.HtmlEncode(EnumExtension.GetDescription(credentialType));
            writer.Write("\r\n                                <option  " + (credentialType == CredentialType.Windows ? " selected=\"selected\" " : "")
                + " \r\n                                    value=\"" + (int)credentialType
                + "\" data-content=\"<img width='16' height='16' align='absbottom' src='" + HttpUtility.HtmlEncode(General.PathPrefix() + "images/" + CredentialTypeMethods.GetIcon(credentialType))
                + "' data-cy='" + HttpUtility.HtmlEncode(CredentialTypeMethods.GetDataCyValue(credentialType))
                + "' style='float: left;'>&nbsp;<span style='float: left; padding-top: 2px; padding-left: 2px;'>" + description + "</span>\">" + description
                + "\r\n                                </option> \r\n                       \r\n                        ");
        }

        writer.Write(@"
                    </select>
                </td>
                <td>
                    <img id=""infoType"" class=""popup"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help;"" >
                </td>
            </tr>
            <tr id=""namerow"">
                <td>Name:</td>
                <td><input type=""text"" name=""name"" id=""name"" data-cy=""input-cred-name"" class=""required"" autocomplete=""off"" style=""width: 270px"" maxlength=""100""/></td>
            </tr>
            <tr id=""sshSubTypeRow"" class=""display-none"">
                <td>Select Type:</td>
                <td>
                    <span class=""inline-block""><input type=""radio"" value=""1"" class=""sshSubType"" name=""sshSubType"" id=""sshRadio"" checked=""checked""/><label for=""sshRadio"">SSH</label></span>
                    <span class=""inline-block""><input type=""radio"" value=""2"" class=""sshSubType"" name=""sshSubType"" id=""sshCertificateRadio""/><label for=""sshCertificateRadio"">SSH Certificate</label></span>
                </td>
            </tr>
            <tr class=""microsoftcloudservice display-none"">
                <td><label for=""overridingApplicationId"">Application (client) ID:</label></td>
                <td><input type=""text"" name=""microsoftcloudserviceAppId"" id=""appId"" data-cy=""input-cred-application-id"" class=""required appId"" autocomplete=""off"" style=""width: 270px;""/></td>
            </tr>
            <tr class=""azure display-none"">
                <td><label for=""appId"">Application (client) ID:</label></td>
                <td><input type=""text"" name=""appId"" id=""appId"" class=""azureRequired"" autocomplete=""off"" placeholder="""" style=""width: 270px;""/></td>
            </tr>
            <tr id=""loginrow"">
                <td><label id=""loginlabel"" ofr=""login"">Login:</label></td>
                <td>
                <input type=""text"" name=""login"" id=""login"" data-cy=""input-cred-login"" class=""required windowslogin nospecialsigns usernamecheck"" autocomplete=""off"" style=""width: 270px"" maxlength=""500""/>
                </td>
            </tr>
            <tr class=""microsoftcloudservice display-none"">  
                <td>Authentication type:</td>
                <td>
                    <select id=""microsoftcloudserviceAuthType"" name=""microsoftcloudserviceAuthType"" style=""width: 270px"">
                        <option value=""0"">Client secret</option>
                        <option value=""1"">Certificate thumbprint</option>
                    </select>
                </td>
            </tr>
            <tr id=""passwordRow"">  
               <td id=""cellpassword"">Password:</td>
                <td><input type=""password"" name=""password"" id=""password"" data-cy=""input-cred-password"" class=""required"" autocomplete=""off"" style=""width: 270px"" maxlength=""500""/></td>
                <td></td>
                <td>");
        // Controls[0] is ScanSSHLink, the password toggle, in the order BuildAddCredentialsForm
        // added the controls.
        container.Controls[0].RenderControl(writer);
        writer.Write(@"</td>
            </tr>
            <tr id=""certificateThumbprintRow"" class=""display-none"">  
                <td id=""cellCertificateThumbprint"">Certificate thumbprint:</td>
                <td><input type=""password"" name=""certificateThumbprint"" id=""certificateThumbprint"" class=""required"" autocomplete=""off"" style=""width: 270px"" maxlength=""500""/>
                <td></td>
                <td>");
        // Controls[1] is the unnamed thumbprint toggle. Its class maps it to
        // #certificateThumbprint in the show/hide handler.
        container.Controls[1].RenderControl(writer);
        writer.Write(@"</td>
            </tr>
            <tr class=""intune display-none"">
                <td><label for=""intuneAppId"">Application ID:</label></td>
                <td><input type=""text"" name=""intuneAppId"" id=""intuneAppId"" class=""intuneRequired"" autocomplete=""off"" placeholder="""" style=""width: 270px;""/></td>
            </tr>
        <tr class=""microsoftcloudservice display-none"">
                <td><label for=""createMicrosoftCloudServiceTargets"">Create target for:</label></td>
                <td>
                    <table class=""mcsCreateTargetForTable"">
                        ");
        // The Azure AD target row is written only with its toggle on. Each target row may also get
        // a scan-server select from RenderScanServerSelect.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write(@"
                            <tr>
                                <td><input type=""checkbox"" data-cy=""check-create-azuread-target"" id=""toggleCreateAzureAdTarget"" name=""toggleCreateAzureAdTarget"" /></td>
                                <td><label for=""toggleCreateAzureAdTarget"">Azure Active Directory</label></td>
                                
                            ");
            // Writes nothing when there is at most one scan server, leaving only the check box and
            // the label in the row.
            RenderScanServerSelect(writer, "azureAdScanserverSelect");
            writer.Write("\r\n                            </tr>\r\n                        ");
        }
        writer.Write(@"
                        <tr>
                            <td><input type=""checkbox"" data-cy=""check-create-office365v2-target"" id=""toggleCreateOffice365V2Target"" name=""toggleCreateOffice365V2Target"" /></td>
                            <td><label for=""toggleCreateOffice365V2Target"">" + HttpUtility.HtmlEncode("Microsoft 365") + @"</label></td>

                            ");
        RenderScanServerSelect(writer, "office365V2ScanserverSelect");
        writer.Write(@"
                        </tr>
                        <tr>
                            <td><input type=""checkbox"" data-cy=""check-create-intunev2-target"" id=""toggleCreateIntuneV2Target"" name=""toggleCreateIntuneV2Target"" /></td>
                            <td><label for=""toggleCreateIntuneV2Target"">Intune v2</label></td>

                            ");
        RenderScanServerSelect(writer, "intuneV2scanserverSelect");
        // The remaining static rows start hidden: SNMPv3, SNMP v1/v2, SSH key, JSON key, API, and
        // SCCM. The #type handler shows the set that matches the chosen type. Both SNMP version
        // boxes start checked.
        writer.Write(@"
                        </tr>
                    </table>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">
                <td><label for=""password2"">Encryption key:</label></td>
                <td><input type=""password"" name=""password2"" id=""password2"" autocomplete=""off"" style=""width: 270px""/></td>
                <td></td>
                <td>
                    <input type=""checkbox"" class=""togglePasswordMode2"" id=""togglepassword2""/>
                    <label for=""togglepassword2"">Show encryption key</label>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">  
               <td>Authentication type:</td>
                <td>
                    <select id=""authtype"" name=""authtype"" style=""width: 270px"">
                        <option value=""0"">None</option>
                        <option value=""1"">MD5</option>
                        <option value=""2"">SHA1</option>
                    </select>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">  
               <td>Privacy type:</td>
                <td>
                    <select id=""privacytype"" name=""privacytype"" style=""width: 270px"">
                        <option value=""0"">None</option>
                        <option value=""1"">DES</option>
                        <option value=""2"">AES 128</option>
                        <option value=""3"">AES 192</option>
                        <option value=""4"">AES 256</option>
                        <option value=""5"">Triple DES</option>
                    </select>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">  
                <td>Context:</td>
                <td>
                    <input type=""text"" name=""context"" id=""context"" autocomplete=""off"" style=""width: 270px"" maxlength=""100""/>
                </td>
            </tr>
            <tr class=""snmpv12items display-none"">
                <td>&nbsp;</td>
                <td>
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""usesnmp1"" name=""usesnmp1"" checked=""checked""/></td>
                            <td><label for=""usesnmp1"">Use SNMP(v1)</label></td>
                        </tr>
                        <tr>
                            <td><input type=""checkbox"" id=""usesnmp2"" name=""usesnmp2"" checked=""checked""/></td>
                            <td><label for=""usesnmp2"">Use SNMP(v2)</label></td>
                        </tr>
                    </table>
                </td>
            </tr>
             <tr class=""sshKey display-none"">
                    <td style=""vertical-align: top;"">Private SSH key:</td>
                    <td><textarea name=""sshKey"" id=""sshKey"" class=""required"" rows=""13"" style=""width: 270px""> </textarea></td>
                 <td style=""vertical-align: top;""><img class=""infoIcon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help; margin-left: 0px;""></td>
            </tr>
            <tr class=""sshKey display-none"">
                <td><label for=""passwordsudo"">Sudo Password:</label></td>
                <td><input type=""password"" name=""passwordsudo"" id=""passwordsudo"" autocomplete=""off"" style=""width: 270px""/></td>
                <td><img class=""infoImageBalloon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" rel=""1Used for sudo after initial connection"" style=""cursor: help;""/></td>
                <td>
                    <input type=""checkbox"" class=""togglePasswordModeSudo"" id=""togglepasswordsudo""/>
                    <label for=""togglepasswordsudo"">Show password</label>                    
                </td>
            </tr>
            <tr class=""chromeOs display-none"">
                <td style=""vertical-align: top;""><label for=""chromeOsJsonKey"">JSON Key:</label></td>
                <td><textarea name=""jsonKey"" id=""jsonKey"" class=""required json"" rows=""13"" style=""width: 270px""> </textarea></td>
                <td style=""vertical-align: top;""><img class=""jsonKeyInfoIcon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""" + General.PathPrefix() + @"images/unknown16.png"" style=""cursor: help; margin-left: 0px;""></td>
            </tr>
            <tr class=""apiurl display-none"">
                <td><label for=""apiurl"">Server URL:</label></td>
                <td><input type=""text"" name=""apiurl"" id=""apiurl"" class=""url"" autocomplete=""off"" placeholder=""https://"" style=""width: 270px;""/></td>
            </tr>
            <tr class=""apikey display-none"">
                <td style=""vertical-align: top;""><label for=""apiurlvalue"">API Key:</label></td>
                <td><textarea name=""apikey"" id=""apikey"" class=""required"" rows=""13"" style=""width: 270px""> </textarea></td>
            </tr>
            <tr class=""sccmServer display-none"">
                <td><label for=""sccmServerValue"">SCCM Server:</label></td>
                <td><input type=""text"" name=""sccmServer"" id=""sccmServer"" class="""" autocomplete=""off"" style=""width: 270px;""/></td>
                <td>
                    <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""/images/unknown16.png"" width=""16"" height=""16"" rel=""<FQDN, Computer Name or IP address"">
                </td>
            </tr>
            ");

        // A separate picker that lists Servers64Bit, encoded, for office365info. It is written
        // only when there are two or more of those servers.
        if (Servers64Bit.Count > 1)
        {
            writer.Write(@"
                <tr class=""office365info display-none"">
                    <td><label for=""scanserver"">Scanserver:</label></td>
                    <td>
                        <select id=""o365scanserver"" name =""o365scanserver"" class=""selectp"">
                            ");
            foreach (string server in Servers64Bit)
            {
                writer.Write("\r\n                                <option value=\"" + HttpUtility.HtmlEncode(server) + "\">" + HttpUtility.HtmlEncode(server) + "</option>\r\n                            ");
            }
            writer.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
        }

        // The error row is written only when there is no 64-bit server, matching the Office365
        // branch that the add script emits for that count.
        if (Servers64Bit.Count == 0)
        {
            writer.Write(@"
                <tr><td colspan=""4""></td></tr>
                <tr class=""office365error display-none"">
                    <td colspan=""4"">
                        <img src=""" + General.PathPrefix() + @"images/Error32.png"" alt=""error""/>
                        <span>" + HttpUtility.HtmlEncode("Microsoft 365") + @" scanning only works when your scanning server is installed on a 64-bit operating system.</span>
                    </td>
                </tr>
            ");
        }

        // The general scanserver select exists only when ScanServers has more than one row. With
        // one row or none, no scanserver field is posted.
        if (ScanServers.Rows.Count > 1)
        {
            writer.Write(@"
                <tr class=""scanserverinfo display-none"">
                    <td><label for=""scanserver"">Scanserver:</label></td>
                    <td>
                        <select id=""scanserver"" name =""scanserver"" class=""selectp"">
                            ");
            RenderScanServerOptions(writer);
            writer.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
        }

        // The warning row is always written but hidden. The license part of the add script decides
        // whether to show it. Server.Execute writes the feature error content into the response.
        writer.Write("\r\n           <tr class=\"unlimitedassetswarning display-none\">\r\n                <td colspan=\"4\">\r\n                    ");
        Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 13);
        writer.Write("\r\n                </td>\r\n            </tr>\r\n        </table>        \r\n    </div>\r\n");
    }

    /// <summary>
    /// Decides whether a credential type is left out of the drop-down for a mapping dialog, based
    /// on mtype. Most rules come in pairs. When mtype names a type's mapping, every other type is
    /// hidden. When mtype names something else, that type is hidden.
    /// </summary>
    private bool IsHiddenForMapping(CredentialType credentialType)
    {
        // mtype is lower-cased for the comparisons, so "Windows" matches "windows". hasMappingType
        // tests the raw value, so any non-empty value counts.
        string mappingType = Request["mtype"].ToLowerInvariant();
        bool hasMappingType = Request["mtype"] != "";
        List<string> microsoftCloudServiceMappingTypes = new List<string> { "intunev2", "office365v2", "azuread" };
        bool isIpMapping = mappingType == "ipaddress" || mappingType == "iprange";

        // Domain and Windows mapping types accept only Windows credentials. For example, mtype=dom
        // hides ChromeOs here.
        if ((mappingType == "dom" || mappingType == "windows" || mappingType == "windowscomputer" || mappingType == "workgroupordomain") && credentialType != CredentialType.Windows)
            return true;
        if (mappingType == "aws" && credentialType != CredentialType.AmazonAWS)
            return true;
        // The second rule of each pair only applies with a non-empty mtype. With an empty mtype,
        // the cloud types pass every pair.
        if (mappingType != "aws" && hasMappingType && credentialType == CredentialType.AmazonAWS)
            return true;
        if (mappingType == "office365" && credentialType != CredentialType.Office365)
            return true;
        if (mappingType != "office365" && hasMappingType && credentialType == CredentialType.Office365)
            return true;
        if (mappingType == "azure" && credentialType != CredentialType.AzureAd)
            return true;
        if (mappingType != "azure" && hasMappingType && credentialType == CredentialType.AzureAd)
            return true;
        if (mappingType == "intune" && credentialType != CredentialType.Intune)
            return true;
        if (mappingType != "intune" && hasMappingType && credentialType == CredentialType.Intune)
            return true;
        // The three listed mapping types all map to the MicrosoftCloudService credential. Any
        // other non-empty mtype hides that credential.
        if (microsoftCloudServiceMappingTypes.Contains(mappingType) && credentialType != CredentialType.MicrosoftCloudService)
            return true;
        if (!microsoftCloudServiceMappingTypes.Contains(mappingType) && hasMappingType && credentialType == CredentialType.MicrosoftCloudService)
            return true;
        if (mappingType == "sccm" && credentialType != CredentialType.Sccm)
            return true;
        if (mappingType != "sccm" && hasMappingType && credentialType == CredentialType.Sccm)
            return true;
        // The types in this list are only offered for ipaddress or iprange. With an empty mtype,
        // isIpMapping is false, so Fabric, both SNMP types, SSH, SSHKey, HyperV and VMware are
        // hidden.
        if (!isIpMapping
            && (credentialType == CredentialType.Fabric || credentialType == CredentialType.SNMPv1 || credentialType == CredentialType.SNMPv3
                || credentialType == CredentialType.SSH || credentialType == CredentialType.SSHKey || credentialType == CredentialType.HyperV
                || credentialType == CredentialType.VMware))
            return true;
        // The reverse case: ApiKey and ChromeOs are hidden for IP mappings.
        if (isIpMapping && (credentialType == CredentialType.ApiKey || credentialType == CredentialType.ChromeOs))
            return true;
        // Reached when no rule matched. For example, mtype=iprange with SSH passes every test, so
        // SSH is listed.
        return false;
    }

    /// <summary>
    /// Writes a label cell and a scan-server select named selectId. It writes nothing with one scan
    /// server or none, so the target checkbox row then has no server choice.
    /// </summary>
    private void RenderScanServerSelect(HtmlTextWriter writer, string selectId)
    {
        if (ScanServers.Rows.Count > 1)
        {
            writer.Write(@"
                                <td ><label class=""scanserverLabel"" for=""" + selectId + @""">Scanserver:</label></td>
                                <td>
                                    <select class=""scanserverSelect"" id=""" + selectId + @""" name=""" + selectId + @""">
                                
                                        ");
            RenderScanServerOptions(writer);
            writer.Write("\r\n                                    </select>\r\n                                </td>\r\n                            ");
        }
    }

    /// <summary>
    /// Each row's Servername is HTML-encoded and used both as the option value and as the visible
    /// text.
    /// </summary>
    private void RenderScanServerOptions(HtmlTextWriter writer)
    {
        foreach (DataRow scanServer in ScanServers.Rows)
        {
            writer.Write("\r\n                                <option value=\"" + HttpUtility.HtmlEncode(scanServer["Servername"]) + "\">" + HttpUtility.HtmlEncode(scanServer["Servername"]) + "</option>\r\n                            ");
        }
    }

    /// <summary>
    /// Writes the import dialog's script. On submit, it points the form at the upload_target iframe
    /// and binds that iframe's load event to uploadDone. uploadDone reads the iframe body as JSON
    /// with Error and Emsg fields. On success, Emsg is read as a row count and "s" is added only
    /// when it parses above 1, so 1 gives "1 row" and 3 gives "3 rows". Success then destroys the
    /// dialog and refreshes the credential list. An empty body shows no message.
    /// </summary>
    private void RenderImportScript(HtmlTextWriter writer)
    {
        writer.Write(@"
    
        <script type=""text/javascript"">
            $(document).ready(function () {
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    $(""#upload_target"").load(function () { uploadDone(); });
                };
            });

            function uploadDone() {
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                var success = false;

                if (ret != """") {
                    var r = $.parseJSON(ret); //Parse JSON
                    if (!r.Error) {
                        success = true;
                        CustomAlert(r.Emsg + "" row"" + (parseInt(r.Emsg) > 1 ? ""s"" : """") + "" successfully imported."", ""Import"", ""info"");
                    } else {
                        success = false;
                        CustomAlert(""The csv file could not be imported. </br> "" + r.Emsg, ""Import"", ""error"");
                    }
                }
                if (success) {
                    $(""#DialogLoader"").dialog('destroy');
                    $(""#DialogLoader"").remove();
                    RefreshCredentials(true);
                }
            }

        </script>
 
");
    }
}
