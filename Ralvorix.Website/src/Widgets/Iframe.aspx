<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Iframe" CodeFile="Iframe.aspx.cs" %>
<%-- The widget; the edit panel's form posts the fields LS.Widgets.Iframe saves
     (siteURL, siteHeight, siteTitle, dailyURL<TabControlID>, sunURL..satURL). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Title]</td><td><input type="text" name="siteTitle" value="<%: title %>" /></td></tr>
        <tr><td>[lost: Address]</td><td><input type="text" name="siteURL" value="<%: url %>" /></td></tr>
        <tr><td>[lost: Height]</td><td><input type="text" name="siteHeight" value="<%= height %>" /></td></tr>
        <tr><td>[lost: An address a day]</td><td><input type="checkbox" name="dailyURL<%= TabControlID %>"<%= dailyURL ? " checked=\"checked\"" : "" %> /></td></tr>
<% for (int d = 0; d < 7; d++) { %>
        <tr><td><%= ((DayOfWeek)d).ToString() %></td><td><input type="text" name="<%= DayFields[d] %>" value="<%: URLs[d] %>" /></td></tr>
<% } %>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<div class="widgettitle"><%: title %></div>
<iframe src="<%: Shown() %>" width="100%" height="<%= height %>" frameborder="0"></iframe>
