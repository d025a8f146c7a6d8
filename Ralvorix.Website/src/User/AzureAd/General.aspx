<%@ Page Language="C#" AutoEventWireup="true" CodeFile="General.aspx.cs" Inherits="User_Tabs_AzureAd_General" %>
<%@ Import Namespace="LS.Enums" %>
<%-- Laid out as the Organization and Audit tabs beside it: the Azure AD user's General fields that
     its code-behind's AzureAdUser holds. --%>
<div data-parent-id="<%: (int)UserDataType.AzureAd %>" data-id="<%: (int)AzureAdUserDataType.General %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: AzureAdUserDataTypeMethods.GetIcon(AzureAdUserDataType.General) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Azure Active Directory General Information
        <span id="lastuserscan" class="lastuserscan">
            <% if (AzureAdUser != null && AzureAdUser.LastChanged.HasValue) { %>
                &nbsp;-&nbsp;
                Last scan attempt:&nbsp;<%: AzureAdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat) %>
            <% } %>
        </span>
    </div>
    <% if (AzureAdUser != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable">
                <% if (!string.IsNullOrEmpty(AzureAdUser.DisplayName)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Display name:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.DisplayName %></td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.UserPrincipalName)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.UserPrincipalName %></td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.EmployeeId)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Employee ID:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.EmployeeId %></td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.EmployeeType)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Employee type:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.EmployeeType %></td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.PasswordPolicies)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Password policies:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: AzureAdUser.PasswordPolicies %></td>
                    </tr>
                <% } %>
            </table>
        </div>
    <% } %>
</div>
