<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_ExchangeFullestMailboxes" CodeFile="ExchangeFullestMailboxes.aspx.cs" %>
<%-- The widget; the edit panel's form posts the fields the widget saves
     (domainfilter, topmailboxes). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Domain]</td><td><input type="text" name="domainfilter" value="<%: domainfilter %>" /></td></tr>
        <tr><td>[lost: Show top]</td><td><input type="text" name="topmailboxes" value="<%= topMailboxes %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (var m in fullestMailboxes) { %>
    <tr>
        <td><%: m.DisplayName %></td>
        <td><%: m.EmailAddress %></td>
        <td><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= m.ServerAssetId %>"><%: m.ExchangeServer %></a></td>
        <td style="text-align: right"><%: m.Size %></td>
    </tr>
<% } %>
</table>
