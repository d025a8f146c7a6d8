<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_ExchangeOverview" CodeFile="ExchangeOverview.aspx.cs" %>
<%-- The widget; the edit panel's form posts the field the widget saves (domainfilter). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Domain]</td><td><input type="text" name="domainfilter" value="<%: domainfilter %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (var s in servers) { %>
    <tr>
        <td><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= s.AssetId %>"><%: s.Name %></a></td>
        <td><%: s.Edition %> <%: s.ExchangeVersion %></td>
        <td><%: s.ServerRole %></td>
        <td style="text-align: right"><%: s.MailboxCount %></td>
        <td style="text-align: right"><%: s.UserCount %></td>
        <td style="text-align: right"><%: s.DeviceCount %></td>
    </tr>
<% } %>
</table>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (var l in userLicenses) { %>
    <tr><td><%: l.Key %></td><td style="text-align: right"><%= l.Value %></td></tr>
<% } %>
</table>
