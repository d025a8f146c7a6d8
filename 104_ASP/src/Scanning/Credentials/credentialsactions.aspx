<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="configuration_Credentials_credentialsactions" CodeFile="credentialsactions.aspx.cs" %>
<%-- Lost markup, written plainly: the credentials page's dialogs, one a request (?action=): the edit form
     (frmEditCredentials, on the Credentials row the code-behind loads), the add form (addcredfrm, with the
     ScanSSHLink password toggle) and the import form (importForm with FileText, posting to a hidden iframe).
     Each form posts back to its own address; LS.CF.Credentialsactions.Load saves and answers JSON. The fields are
     the ones Load reads (Savecred, Addcred, ImportCredentials). The other actions (delcred, delMapping, ...) write
     their answer from Load alone. --%>
<% if (!IsPostBack && Request.QueryString["action"] == "editcred" && Credentials != null && Credentials.Rows.Count > 0) { %>
<form id="frmEditCredentials" runat="server" class="frmConfigPopup">
    <% var cred = Credentials.Rows[0];
       int credType = Convert.ToInt32(cred["Credtype"]);
       int flags = cred["Flags"] == DBNull.Value ? 0 : Convert.ToInt32(cred["Flags"]); %>
    <input type="hidden" name="credtype" value="<%= credType %>" />
    <input type="hidden" name="global" value="<%: Request["global"] %>" />
    <table>
        <tr><td>Type</td><td id="labelType"><%: LS.Enums.CredentialTypeMethods.GetDescription((LS.Enums.CredentialType)credType) %></td></tr>
        <% if (Request["global"] != "1") { %>
        <tr><td>Name</td><td><input type="text" id="name" name="name" maxlength="100" style="width: 270px;" value="<%: cred["Credname"] %>" class="required" /></td></tr>
        <% } %>
        <% if (credType != (int)LS.Enums.CredentialType.SNMP) { %>
        <tr><td>Login</td><td><input type="text" id="login" name="login" maxlength="500" style="width: 270px;" value="<%: cred["Username"] %>" /></td></tr>
        <% } %>
        <tr><td><%= credType == (int)LS.Enums.CredentialType.SNMP ? "Community string" : "Password" %></td>
            <td><input type="password" id="password" name="password" maxlength="500" style="width: 270px;" value="*****" /></td></tr>
        <% if (credType == (int)LS.Enums.CredentialType.SNMP) { %>
        <tr><td></td><td><label><input type="checkbox" name="usesnmp1" <%= flags != 2 ? "checked=\"checked\"" : "" %> /> SNMP v1</label>
            <label><input type="checkbox" name="usesnmp2" <%= flags != 1 ? "checked=\"checked\"" : "" %> /> SNMP v2</label></td></tr>
        <% } else if (credType == (int)LS.Enums.CredentialType.SNMPv3) { %>
        <tr><td>Authentication</td><td><select id="authtype" name="authtype">
            <% foreach (var auth in new[] { new[] { "0", "None" }, new[] { "1", "MD5" }, new[] { "2", "SHA" } }) { %>
            <option value="<%= auth[0] %>" <%= (flags & 15).ToString() == auth[0] ? "selected=\"selected\"" : "" %>><%= auth[1] %></option>
            <% } %></select></td></tr>
        <tr><td>Privacy</td><td><select id="privacytype" name="privacytype">
            <% for (int privacy = 0; privacy <= 96; privacy += 16) { %>
            <option value="<%= privacy %>" <%= (flags & 240) == privacy ? "selected=\"selected\"" : "" %>><%= privacy == 0 ? "None" : "[lost: privacy protocol " + privacy / 16 + "]" %></option>
            <% } %></select></td></tr>
        <tr><td>Encryption key</td><td><input type="password" id="password2" name="password2" style="width: 270px;" value="*****" /></td></tr>
        <% } else if (credType == (int)LS.Enums.CredentialType.SSHCertificate) { %>
        <tr><td>Private key</td><td><textarea id="SSHKey" name="SSHKey" rows="6" style="width: 270px;">*****</textarea></td></tr>
        <tr><td>Sudo password</td><td><input type="password" id="passwordsudo" name="passwordsudo" style="width: 270px;" value="*****" /></td></tr>
        <% } else if (credType == (int)LS.Enums.CredentialType.Azure) { %>
        <tr><td>Application ID</td><td><input type="text" id="appId" name="appId" style="width: 270px;" value="<%: cred["AzureApplicationID"] %>" /></td></tr>
        <% } else if (credType == (int)LS.Enums.CredentialType.Intune) { %>
        <tr><td>Application ID</td><td><input type="text" id="intuneAppId" name="intuneAppId" style="width: 270px;" value="<%: cred["IntuneApplicationID"] %>" /></td></tr>
        <% } %>
    </table>
    <span class="verror"></span>
    <input type="submit" value="Save" />
</form>
<% } else if (!IsPostBack && Request["action"] == "addcred") { %>
<form id="addcredfrm" runat="server" method="post" class="frmConfigPopup">
    <table>
        <tr><td>Type</td><td><select id="type" name="type">
            <% foreach (var type in typeof(LS.Enums.CredentialType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                                     .Where(f => f.IsDefined(typeof(System.ComponentModel.DescriptionAttribute), false))
                                     .Select(f => (LS.Enums.CredentialType)f.GetValue(null)).Distinct()) { %>
            <option value="<%= (int)type %>"><%: LS.Enums.CredentialTypeMethods.GetDescription(type) %></option>
            <% } %></select></td></tr>
        <tr><td>Name</td><td><input type="text" id="name" name="name" maxlength="100" style="width: 270px;" class="required" /></td></tr>
        <tr><td>Login</td><td><input type="text" id="login" name="login" maxlength="500" style="width: 270px;" /></td></tr>
        <tr><td>Password</td><td><input type="password" id="password1" name="password" maxlength="500" style="width: 270px;" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="ScanSSHLink" runat="server" CssClass="togglePasswordMode" Text="Show password" /></td></tr>
        <tr><td>Encryption key (SNMP v3)</td><td><input type="password" id="password2" name="password2" style="width: 270px;" /></td></tr>
        <tr><td>Authentication (SNMP v3)</td><td><select id="authtype" name="authtype"><option value="0">None</option><option value="1">MD5</option><option value="2">SHA</option></select></td></tr>
        <tr><td>Privacy (SNMP v3)</td><td><select id="privacytype" name="privacytype"><option value="0">None</option>
            <% for (int privacy = 1; privacy <= 6; privacy++) { %><option value="<%= privacy %>">[lost: privacy protocol <%= privacy %>]</option><% } %></select></td></tr>
        <tr><td>SNMP (V1/V2)</td><td><label><input type="checkbox" name="usesnmp1" checked="checked" /> SNMP v1</label>
            <label><input type="checkbox" name="usesnmp2" checked="checked" /> SNMP v2</label></td></tr>
        <tr><td>Private key (SSH)</td><td><textarea id="sshKey" name="sshKey" rows="6" style="width: 270px;"></textarea></td></tr>
        <tr><td>Sudo password (SSH)</td><td><input type="password" id="passwordsudo" name="passwordsudo" style="width: 270px;" /></td></tr>
        <tr><td>Application ID (Azure)</td><td><input type="text" id="appId" name="appId" style="width: 270px;" /></td></tr>
        <tr><td>Application ID (Intune)</td><td><input type="text" id="intuneAppId" name="intuneAppId" style="width: 270px;" /></td></tr>
    </table>
    <span class="verror"></span>
    <input type="submit" value="Add" />
</form>
<% } else if (!IsPostBack && Request["action"] == "loadimportcredentials") { %>
<form id="importForm" runat="server" action="credentialsactions.aspx?action=importcredentials" method="post" enctype="multipart/form-data" target="upload_target">
    <div>
        <label>Import File (CSV)</label>
        <asp:FileUpload ID="FileText" runat="server" accept=".csv" />
        <iframe id="upload_target" name="upload_target" style="width: 0; height: 0; border: 0px solid #fff;"></iframe>
        <input type="submit" value="Import" />
    </div>
</form>
<% } %>
