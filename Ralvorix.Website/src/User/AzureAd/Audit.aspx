<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Audit.aspx.cs" Inherits="User_Tabs_AzureAd_Audit" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="Newtonsoft.Json" %>

<div data-parent-id="<%: 2 %>" data-id="<%: 5 %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.AzureAdAudit) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Azure Active Directory Audit Information
        <span id="lastuserscan" class="lastuserscan">
            <% if (AzureAdUser != null && AzureAdUser.LastChanged.HasValue) { %>
                &nbsp;-&nbsp;
                Last scan attempt:&nbsp;<%: AzureAdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat) %>
            <% } %>
        </span>
    </div>
    <% if (AzureAdUser != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable" >
                <tr>
                    <td width="95" align="right" valign="top"><strong>State:</strong>&nbsp;</td>
                    <td align="left" class="stippel">
                        <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50GetAzureAdUsersByIsEnabled&title=<%: AzureAdUser.AccountEnabled ? "Enabled" : "Disabled" %>%20in%20Azure%20AD&@enabled=<%: AzureAdUser.AccountEnabled ? "1" : "0" %>"><%: AzureAdUser.AccountEnabled ? "Enabled" : "Disabled" %> in Azure AD</a>
                    </td>
                </tr>
                <% if (AzureAdUser.LastLogon.HasValue) { %>
                    <tr>
                        <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Last Resource logon:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.LastLogon.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                    </tr>
                <% } %>
                <% if (AzureAdUser.DeletedDateTime.HasValue) { %>
                    <tr>
                        <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>User Deletion Date:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.DeletedDateTime.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                    </tr>
                <% } %>
                <% if (AzureAdUser.LastPasswordChangeDateTime.HasValue) { %>
                    <tr>
                        <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Password last set:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.LastPasswordChangeDateTime.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrWhiteSpace(AzureAdUser.PasswordProfile)) {
                       var passwordProfile = JsonConvert.DeserializeObject<Dictionary<string, string>>(AzureAdUser.PasswordProfile); %>
                    <tr>
                        <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Password Profile:</strong>&nbsp;</td>
                        <td align="left" class="stippel">
                            <% foreach (var setting in passwordProfile) {
                                   if (!setting.Key.StartsWith("@")) { %>
                                    <div class="passwordProfileSetting"><%: setting.Key %>: <%: setting.Value %></div>
                                <% }
                               } %>
                        </td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrWhiteSpace(AzureAdUser.PasswordPolicies)) { %>
                    <tr>
                        <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Password PasswordPolicies:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.PasswordPolicies %></td>
                    </tr>
                <% } %>
                
            </table>
        </div>
    <% } %>
</div>
