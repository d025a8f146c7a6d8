<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_EventSummary" CodeFile="EventSummary.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form posts
     the fields LS.Widgets.EventSummary saves (txtdomain, domainrole, days). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Domain]</td><td><asp:TextBox ID="txtdomain" runat="server" /></td></tr>
        <tr><td>[lost: Assets]</td><td><asp:DropDownList ID="domainrole" runat="server" /></td></tr>
        <tr><td>[lost: Days]</td><td><asp:TextBox ID="days" runat="server" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<% if (State == null) { %>
<div class="widgetinfo">[lost: Please edit this widget's settings.]</div>
<% } else { %>
<div class="widgettitle"><%: domain %> <%: displaydomainrole %> (<%= dayss %>)</div>
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in result.Rows) { %>
    <tr class="eventtype<%: r["Eventtype"] %>">
        <td><%: r["Sourcename"] %></td>
        <td style="text-align: right"><%: r["Total"] %></td>
    </tr>
<% } %>
</table>
<% } %>
