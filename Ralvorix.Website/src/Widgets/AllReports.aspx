<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_AllReports" CodeFile="AllReports.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget; the edit panel's form posts the fields LS.Widgets.AllReports saves
     (allReportsHeight, allReportsNoEmpty: "on" shows the reports without results too). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Height]</td><td><input type="text" name="allReportsHeight" value="<%= height %>" /></td></tr>
        <tr><td>[lost: Show empty reports]</td><td><input type="checkbox" name="allReportsNoEmpty"<%= empty ? " checked=\"checked\"" : "" %> /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<div style="height: <%= height %>px; overflow: auto">
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in reports.Rows) { %>
    <tr>
        <td><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=<%: HttpUtility.UrlEncode(r["Reportquery"].ToString()) %>&amp;title=<%: HttpUtility.UrlEncode(r["Reporttitle"].ToString()) %>"><%: r["Reporttitle"] %></a></td>
        <td style="text-align: right"><%: r["Total"] %></td>
    </tr>
<% } %>
</table>
</div>
