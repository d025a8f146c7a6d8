<%@ Page Language="C#" AutoEventWireup="true" CodeFile="General.aspx.cs" Inherits="User_Tabs_Exchange_General" %>
<%@ Import Namespace="LS.Enums" %>
<%-- Laid out as the user page's other tabs: the user's Exchange server, mailboxes, groups and
     licences that its code-behind loads (only while the licence gives access to the features). --%>
<div data-parent-id="<%: (int)UserDataType.Exchange %>" data-id="<%: (int)ExchangeUserDataType.General %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: ExchangeUserDataTypeMethods.GetIcon(ExchangeUserDataType.General) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Exchange Information
    </div>
    <% if (UserExchangeData != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable">
                <tr>
                    <td width="90" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                    <td align="left" class="stippel"><%: UserExchangeData.UserPrincipalName %></td>
                </tr>
                <% if (UserExchangeData.Server != null) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Server:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: UserExchangeData.Server.AssetId %>"><%: UserExchangeData.Server.Name %></a></td>
                    </tr>
                <% } %>
                <% foreach (var mailbox in UserExchangeData.Mailboxes ?? new System.Collections.Generic.List<LS.Models.Exchange.ExchangeMailbox>()) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Mailbox:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: mailbox.DisplayName %> (<%: mailbox.Alias %>, <%: mailbox.RecipientTypeDetails %>)</td>
                    </tr>
                <% } %>
                <% foreach (var group in UserExchangeData.Groups ?? new System.Collections.Generic.List<LS.Models.Exchange.ExchangeGroup>()) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Group:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: group.DisplayName %></td>
                    </tr>
                <% } %>
                <% foreach (var license in UserExchangeData.Licenses ?? new System.Collections.Generic.List<LS.Models.Exchange.ExchangeLicense>()) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Licence:</strong>&nbsp;</td>
                        <td align="left" class="stippel"><%: license.ProductName %></td>
                    </tr>
                <% } %>
            </table>
        </div>
    <% } %>
</div>
