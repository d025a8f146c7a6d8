<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_TicketsSummary" CodeFile="TicketsSummary.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the chosen types, teams and agents (check boxes widget<TabControlID>type|team|agent<id>), the range (a
     preset or the dates) and the height. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <% foreach (DataRow r in dttypes.Rows) { %><label><%= Check("type", r["tickettypeid"], types) %> <%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, r["tickettypeid"].ToString()) %></label><% } %>
    <% foreach (DataRow r in dtteams.Rows) { %><label><%= Check("team", r["teamid"], teams) %> <%: r["teamname"] %></label><% } %>
    <% foreach (DataRow r in dtagents.Rows) { %><label><%= Check("agent", r["agentid"], agents) %> <%: r["name"] %></label><% } %>
    <input type="radio" id="rangeTypeAT1" name="rangeTypeAT" value="0" runat="server" /><select id="rangeselect" name="rangeselect" runat="server"></select>
    <input type="radio" id="rangeTypeAT2" name="rangeTypeAT" value="1" runat="server" />
    <input type="text" name="txtstartdate<%= TabControlID %>" value="<%: txtstartdate %>" />
    <input type="text" name="txtenddate<%= TabControlID %>" value="<%: txtenddate %>" />
    <label><input type="checkbox" name="chktoday<%= TabControlID %>"<%= chktoday ? " checked=\"checked\"" : "" %> /> [lost: today]</label>
    <input type="text" name="height<%= TabControlID %>" value="<%: height %>" />
    <input type="submit" value="Save" />
</form>
</div>
<div class="ticketssummary" style="height: <%: height == "" ? "auto" : height + "px" %>; overflow: auto">
<table cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in tickets.Rows) { %>
    <tr><td><a href="<%= LS.General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%: r["ticketid"] %>"><%: r["subject"] %></a></td><td><%: r["date"] %></td><td><%: r["closeddate"] %></td></tr>
<% } %>
</table>
</div>
