<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_VCenterOverview" CodeFile="VCenterOverview.aspx.cs" %>
<%@ Import Namespace="LS.Models.vCenter" %>
<%-- The widget; the edit panel's form posts the fields the widget saves (showhosts,
     showguests, showstorages, shownetworks, defaultexpanded: "on"; vcenterheight). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Hosts]</td><td><input type="checkbox" name="showhosts"<%= Showhosts ? " checked=\"checked\"" : "" %> /></td></tr>
        <tr><td>[lost: Guests]</td><td><input type="checkbox" name="showguests"<%= showguests ? " checked=\"checked\"" : "" %> /></td></tr>
        <tr><td>[lost: Datastores]</td><td><input type="checkbox" name="showstorages"<%= showstorages ? " checked=\"checked\"" : "" %> /></td></tr>
        <tr><td>[lost: Networks]</td><td><input type="checkbox" name="shownetworks"<%= shownetworks ? " checked=\"checked\"" : "" %> /></td></tr>
        <tr><td>[lost: Expanded]</td><td><input type="checkbox" name="defaultexpanded"<%= defaultexpanded ? " checked=\"checked\"" : "" %> /></td></tr>
        <tr><td>[lost: Height]</td><td><input type="text" name="vcenterheight" value="<%: height %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<div style="height: <%: height == "auto" ? "auto" : height + "px" %>; overflow: auto">
<ul class="vcentertree<%= defaultexpanded ? " expanded" : "" %>">
<% foreach (VCenter v in vCenters) { %>
    <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= v.AssetId %>"><%: v.FullHostName %></a>
    <ul>
<% foreach (DataCenter d in v.Datacenters ?? new System.Collections.Generic.List<DataCenter>()) { %>
        <li><%: d.Name %>
        <ul>
<% if (Showhosts) foreach (Esxi h in Hosts(d)) { %>
            <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= h.AssetId %>"><%: h.Hostname %></a> <%: h.EsxiClusterName %>
            <ul>
<% if (showguests && h.VirtualMachines != null) foreach (VirtualMachine g in h.VirtualMachines) { %>
                <li class="guest"><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= g.AssetId %>"><%: g.HostName %></a> <%: g.GuestFullName %></li>
<% } %>
<% if (showstorages && h.Datastores != null) foreach (Datastore s in h.Datastores) { %>
                <li class="datastore"><%: s.Name %></li>
<% } %>
<% if (shownetworks && h.Networks != null) foreach (VmwareNetwork n in h.Networks) { %>
                <li class="network"><%: n.Name %></li>
<% } %>
            </ul></li>
<% } %>
        </ul></li>
<% } %>
    </ul></li>
<% } %>
</ul>
</div>
