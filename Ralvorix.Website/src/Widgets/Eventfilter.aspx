<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Eventfilter" CodeFile="Eventfilter.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Xml.Linq" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form posts
     the fields LS.Widgets.Eventfilter saves (txtdays, txttitle, txttop, txtheight, nrFilters and one filter<i>/oper<i>/selec<i>
     row per filter; a new row's number is nrFilters + 1). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Title]</td><td><asp:TextBox ID="txttitle" runat="server" /></td></tr>
        <tr><td>[lost: Days]</td><td><asp:TextBox ID="txtdays" runat="server" /></td></tr>
        <tr><td>[lost: Show top]</td><td><asp:TextBox ID="txttop" runat="server" /></td></tr>
        <tr><td>[lost: Height]</td><td><asp:TextBox ID="txtheight" runat="server" /></td></tr>
    </table>
    <table class="eventfilters">
<% int i = 0; foreach (XElement f in filters.Elements()) { i++; %>
        <tr>
            <td><select name="selec<%= i %>"><%= Options(Selectors, f.Element("selector").Value) %></select></td>
            <td><select name="oper<%= i %>"><%= Options(Operators, f.Element("operator").Value) %></select></td>
            <td><input type="text" name="filter<%= i %>" value="<%: f.Element("filter").Value %>" list="eventfiltervalues<%= TabControlID %>" /></td>
        </tr>
<% } %>
    </table>
    <datalist id="eventfiltervalues<%= TabControlID %>">
        <%= Lookup(domainroles, "Domainrole", "domainrolename") %><%= Lookup(ntlogfiles, "LogfileID", "logfile") %><%= Lookup(sources, "SourcenameID", "Sourcename") %>
    </datalist>
    <asp:TextBox ID="nrFilters" runat="server" style="display: none" />
    <input type="submit" value="Save" />
</form>
</div>
<div class="widgettitle"><%: title %></div>
<div style="height: <%: height == "auto" ? "auto" : height + "px" %>; overflow: auto">
<table class="widgettable" cellpadding="0" cellspacing="0" width="100%">
<% foreach (DataRow r in result.Rows) { %>
    <tr>
        <td><%: r["TimeGenerated"] %></td>
        <td><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%: r["AssetID"] %>"><%: r["AssetName"] %></a></td>
        <td><%: r["Sourcename"] %></td>
        <td><%: r["eventcode"] %></td>
        <td><%: r["Message"] %></td>
    </tr>
<% } %>
</table>
</div>
