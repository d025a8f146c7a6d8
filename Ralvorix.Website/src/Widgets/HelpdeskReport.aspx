<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_HelpdeskReport" CodeFile="HelpdeskReport.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the report, the height and the number of rows. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="report" runat="server" />
    <asp:TextBox ID="txtheight" runat="server" />
    <asp:TextBox ID="txttop" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<div class="hdreport" style="height: <%: height %>px; overflow: auto" data-top="<%: top %>">
<% if (errormessage != "") { %><div class="error"><%: errormessage %></div><% } %>
<table cellpadding="0" cellspacing="0" width="100%">
    <tr><% foreach (DataColumn c in result.Columns) { %><th><%: c.ColumnName %></th><% } %></tr>
<% foreach (DataRow r in result.Rows) { %>
    <tr><% foreach (DataColumn c in result.Columns) { %><td><%: r[c] %></td><% } %></tr>
<% } %>
</table>
</div>
