<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_FollowUp" CodeFile="FollowUp.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves whose follow ups (1 the teams', 2 mine), the height and the three flag-date check boxes. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <select name="whichfollowups">
        <option value="1"<%= report == 1 ? " selected=\"selected\"" : "" %>>[lost: team follow ups]</option>
        <option value="2"<%= report != 1 ? " selected=\"selected\"" : "" %>>[lost: my follow ups]</option>
    </select>
    <input type="text" name="followupheight" value="<%: height %>" />
    <label><input type="checkbox" name="show1"<%= options[0] == '1' ? " checked=\"checked\"" : "" %> /> [lost: no date]</label>
    <label><input type="checkbox" name="show2"<%= options[1] == '1' ? " checked=\"checked\"" : "" %> /> [lost: due]</label>
    <label><input type="checkbox" name="show3"<%= options[2] == '1' ? " checked=\"checked\"" : "" %> /> [lost: later]</label>
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<div class="followups" style="height: <%: height %>px; overflow: auto">
<table cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in tickets.Rows) { %>
    <tr><td style="color: <%: r["flagcolor"] %>"><%: r["fld"] %></td><td><a href="<%= LS.General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%: r["ticketid"] %>"><%: r["subject"] %></a></td></tr>
<% } %>
</table>
</div>
