<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_AgentTracker" CodeFile="AgentTracker.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the team or agents, the report (0 none, 1 notes per closed ticket, 2 closed tickets per type), the chart, the
     range (a preset or the dates), the report's limits and whether to show the agents' statistics. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="selectteams" runat="server" />
    <asp:DropDownList ID="selectagent" runat="server" />
    <asp:DropDownList ID="selectagent2" runat="server" />
    <asp:DropDownList ID="selectreport" runat="server">
        <asp:ListItem Value="0" Text="[lost: no report]" />
        <asp:ListItem Value="1" Text="[lost: notes per closed ticket]" />
        <asp:ListItem Value="2" Text="[lost: closed tickets per type]" />
    </asp:DropDownList>
    <asp:RadioButtonList ID="charttype" runat="server" RepeatLayout="Flow" />
    <asp:CheckBox ID="chkdatatable" runat="server" />
    <asp:CheckBox ID="chkShowlegend" runat="server" />
    <asp:DropDownList ID="drplegendposition" runat="server" />
    <input type="radio" id="rangeTypeAT1" name="rangeTypeAT" value="0" runat="server" /><select id="rangeselect" name="rangeselect" runat="server"></select>
    <input type="radio" id="rangeTypeAT2" name="rangeTypeAT" value="1" runat="server" />
    <input type="text" name="txtstartdate<%= TabControlID %>" value="<%: txtstartdate %>" />
    <input type="text" name="txtenddate<%= TabControlID %>" value="<%: txtenddate %>" />
    <label><input type="checkbox" name="chktoday<%= TabControlID %>"<%= chktoday ? " checked=\"checked\"" : "" %> /> [lost: today]</label>
    <asp:TextBox ID="txtrange1" runat="server" />
    <asp:TextBox ID="txtrange2" runat="server" />
    <asp:CheckBox ID="chkagentdata" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<% if (error != "") { %><div class="error"><%: error %></div><% } %>
<div class="agenttracker" data-from="<%: date1 %>" data-to="<%: date2 %>">
<% for (int i = 0; i < agentslist.Count; i++) { %>
    <div class="agent" data-user="<%: agentslist[i] %>">
    <% if (i < agentdata.Count) { %>
        <table cellpadding="0" cellspacing="0">
        <% foreach (DataRow r in agentdata[i].Rows) { %><tr data-tt="<%: r["tt"] %>"><td class="amount"><%: r["cnt"] %></td></tr><% } %>
        </table>
        <div class="stats"><span class="avgworked"><%: At(avgworked, i) %></span> <span class="avgresponse"><%: At(avgresponse, i) %></span> <span class="avgresolution"><%: At(avgresolution, i) %></span> <span class="sla"><%: At(slapercentage, i) %></span></div>
    <% } %>
    <% if (i < tabledata.Count) { DataTable t = tabledata[i]; %>
        <table class="report" cellpadding="0" cellspacing="0">
            <tr><% foreach (DataColumn c in t.Columns) { %><th><%: c.ColumnName %></th><% } %></tr>
        <% foreach (DataRow r in t.Rows) { %><tr><% foreach (DataColumn c in t.Columns) { %><td><%: r[c] %></td><% } %></tr><% } %>
        </table>
    <% } %>
    </div>
<% } %>
</div>
