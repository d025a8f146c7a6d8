<%@ Page Language="C#" AutoEventWireup="true" CodeFile="General.aspx.cs" Inherits="User_Tabs_Office365_General" %>
<%@ Import Namespace="LS.Enums" %>
<%-- Laid out as the user page's other tabs: the user's Office 365 account, its groups and licences. --%>
<div data-parent-id="<%: (int)UserDataType.Office365 %>" data-id="<%: (int)Office365UserDataType.General %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: Office365UserDataTypeMethods.GetIcon(Office365UserDataType.General) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Office 365 Information
    </div>
    <% if (UserOffice365Data != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable">
                <% foreach (var field in new[] { new[] { "Display name", UserOffice365Data.DisplayName }, new[] { "UPN", UserOffice365Data.UserPrincipalName },
                       new[] { "Mail", UserOffice365Data.Mail }, new[] { "Job title", UserOffice365Data.JobTitle }, new[] { "Department", UserOffice365Data.Department },
                       new[] { "Company", UserOffice365Data.Company }, new[] { "City", UserOffice365Data.City }, new[] { "Mobile", UserOffice365Data.Mobile } }) {
                       if (string.IsNullOrEmpty(field[1])) continue; %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong><%: field[0] %>:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: field[1] %></td>
                    </tr>
                <% } %>
                <% if (UserOffice365Data.AccountEnabled.HasValue) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>State:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: UserOffice365Data.AccountEnabled.Value ? "Enabled" : "Disabled" %></td>
                    </tr>
                <% } %>
                <% foreach (var group in UserOffice365Data.Groups ?? new System.Collections.Generic.List<LS.Models.Office365.Office365Group>()) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Group:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: group.DisplayName %></td>
                    </tr>
                <% } %>
                <% foreach (var license in UserOffice365Data.Licenses ?? new System.Collections.Generic.List<LS.Models.Office365.Office365License>()) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Licence:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: string.IsNullOrEmpty(license.DisplayName) ? license.SkuPartNumber : license.DisplayName %></td>
                    </tr>
                <% } %>
            </table>
        </div>
    <% } %>
</div>
