<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_CitrixOverview" CodeFile="CitrixOverview.aspx.cs" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="LS.Models.Citrix" %>
<%-- The widget; the edit panel's form posts the fields the widget saves (the show*
     check boxes and defaultexpanded: "on"; citrixheight). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
<% foreach (var o in Options()) { %>
        <tr><td>[lost: <%= o.Key %>]</td><td><input type="checkbox" name="<%= o.Key %>"<%= o.Value ? " checked=\"checked\"" : "" %> /></td></tr>
<% } %>
        <tr><td>[lost: Height]</td><td><input type="text" name="citrixheight" value="<%: height %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<div style="height: <%: height == "auto" ? "auto" : height + "px" %>; overflow: auto">
<ul class="citrixtree<%= defaultexpanded ? " expanded" : "" %>">
<% foreach (CitrixPool p in pools) { %>
    <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= p.AssetId %>"><%: p.Name %></a>
    <ul>
<% foreach (CitrixHost h in p.Hosts ?? new List<CitrixHost>()) { %>
        <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= h.AssetId %>"><%: h.Name %></a>
        <ul>
<% foreach (CitrixGuest g in h.Guests ?? new List<CitrixGuest>()) { %>
            <li class="guest"><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= g.AssetId %>"><%: g.Name %></a></li>
<% } %>
<% foreach (var s in h.Storages ?? new List<CitrixStorage>()) { %>
            <li class="storage"><%: s.Name %></li>
<% } %>
        </ul></li>
<% } %>
    </ul></li>
<% } %>
<% foreach (CitrixHost h in hostsWithNoPool) { %>
    <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= h.AssetId %>"><%: h.Name %></a> [lost: (no pool)]</li>
<% } %>
</ul>
</div>
