<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_StateSummary" CodeFile="StateSummary.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the report and the excluded states (the ids in excludestates, comma separated). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="report" runat="server" />
    <asp:HiddenField ID="excludestates" runat="server" />
    <% foreach (DataRow s in allstates.Rows) { %>
    <span class="widgetstate" data-id="<%: s["ticketstateid"] %>"><%: s["statename"] %></span>
    <% } %>
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<table class="statesummary" cellpadding="0" cellspacing="0" width="100%" data-states="<%: statesstr %>">
    <tr><th></th><% foreach (DataRow s in states.Rows) { %><th style="color: <%: s["color"] %>"><%: s["statename"] %></th><% } %></tr>
<% foreach (DataRow r in result.Rows) { %>
    <tr><td><%: r["uname"] %></td><td class="state<%: r["ticketstateid"] %>"><%: r["statename"] %></td><td class="amount"><%: r["Total"] %></td></tr>
<% } %>
</table>
