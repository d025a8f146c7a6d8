<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_ExchangeRecentActiveSync" CodeFile="ExchangeRecentActiveSync.aspx.cs" %>
<%-- The widget; the edit panel's form posts the fields the widget saves
     (domainfilter, topdevices). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Domain]</td><td><input type="text" name="domainfilter" value="<%: domainfilter %>" /></td></tr>
        <tr><td>[lost: Show top]</td><td><input type="text" name="topdevices" value="<%= topDevices %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (var d in lastSyncDevices) { %>
    <tr>
        <td><%: d.DeviceFriendlyName %> <%: d.DeviceModel %></td>
        <td><%: d.DeviceOs %></td>
        <td><%: d.Mailbox %></td>
        <td><%: d.LastSuccessSync.ToString(LS.User.Current().DateTimeFormat) %></td>
    </tr>
<% } %>
</table>
