<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Tickets" CodeFile="Tickets.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the type (1 my assigned tickets, 2 my teams, 3 all tickets). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <select name="type">
        <option value="1"<%= type == "1" ? " selected=\"selected\"" : "" %>>[lost: my assigned tickets]</option>
        <option value="2"<%= type == "2" ? " selected=\"selected\"" : "" %>>[lost: my teams]</option>
        <option value="3"<%= type == "3" ? " selected=\"selected\"" : "" %>>[lost: all tickets]</option>
    </select>
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<table class="ticketstates" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in data.Rows) { %>
    <tr data-state="<%: r["ticketstateid"] %>"><td style="<%: r["color"] %>"><%: r["statename"] %></td><td class="amount"><%: r["amount"] %></td></tr>
<% } %>
</table>
