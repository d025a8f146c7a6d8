<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_DashBoard" CodeFile="DashBoard.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the chosen report page (SaveState). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="SelectPage" runat="server" DataTextField="Pagename" DataValueField="PageID" />
    <input type="submit" value="Save" />
</form>
</div>
<table class="dashboardreports" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in dsreports.Rows) { %>
    <tr>
        <td><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=<%: HttpUtility.UrlEncode(r["HomepageQuery"].ToString()) %>&amp;title=<%: HttpUtility.UrlEncode(r["homepagetitle"].ToString()) %>"><%: r["homepagetitle"] %></a></td>
        <td style="text-align: right"><%: r["Total"] %></td>
    </tr>
<% } %>
</table>
