<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_MonthlyTickets" CodeFile="MonthlyTickets.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves what to count the tickets by (2 priority, 3 type, 4 source) and the year. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="monthwidgettype" runat="server">
        <asp:ListItem Value="2" Text="[lost: priority]" />
        <asp:ListItem Value="3" Text="[lost: type]" />
        <asp:ListItem Value="4" Text="[lost: source]" />
    </asp:DropDownList>
    <asp:DropDownList ID="monthwidgetyear" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<table class="monthlytickets" cellpadding="0" cellspacing="0" width="100%" data-year="<%: year %>">
<% foreach (DataRow r in data.Rows) { %>
    <tr data-<%: elementtype %>="<%: r["elementid"] %>"><td><%: r["month"] %></td><td class="amount"><%: r["total"] %></td></tr>
<% } %>
</table>
