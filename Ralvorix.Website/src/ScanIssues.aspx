<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScanIssues.aspx.cs" Inherits="Asset_ScanIssues" %>
<%-- As the style sheet's scanIssues/scanIssuesPopup blocks lay it out: the asset's scan issues,
     each with its type and text, the date it was last seen in the corner. --%>
<% if (ViewModel.Issues.Rows.Count > 0) { %>
<div class="<%= ViewModel.IsPopup ? "scanIssuesPopup" : "scanIssues" %>">
    <table width="100%" cellspacing="0" cellpadding="2" border="0">
        <% foreach (System.Data.DataRow issue in ViewModel.Issues.Rows) { %>
        <tr>
            <td valign="top" width="16"><img src="<%= LS.General.PathPrefix() %>images/warning-orange16.png" alt="" width="16" height="16" /></td>
            <td style="position: relative;">
                <% if (issue["Lastchanged"] != DBNull.Value) { %>
                <span class="scanIssueDateTag"><%: ((DateTime)issue["Lastchanged"]).ToString(LS.User.Current().DateTimeFormat) %></span>
                <% } %>
                <table cellspacing="0" cellpadding="0" border="0">
                    <tr><td><strong><%: issue["Errorname"] == DBNull.Value ? issue["ErrorType"].ToString() : issue["Errorname"].ToString() %></strong></td></tr>
                    <tr><td><%: issue["ErrorText"].ToString() %></td></tr>
                </table>
            </td>
        </tr>
        <% } %>
    </table>
</div>
<% } else { %>
<div style="margin: 15px 5px;">
    No information found.
</div>
<% } %>
