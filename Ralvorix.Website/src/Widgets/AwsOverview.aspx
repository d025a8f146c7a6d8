<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_AwsOverview" CodeFile="AwsOverview.aspx.cs" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="LS.Models.AWS" %>
<%-- The widget; the edit panel's form posts the fields the widget saves (the show*
     check boxes and defaultexpanded: "on"; awsheight). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
<% foreach (var o in Options()) { %>
        <tr><td>[lost: <%= o.Key %>]</td><td><input type="checkbox" name="<%= o.Key %>"<%= o.Value ? " checked=\"checked\"" : "" %> /></td></tr>
<% } %>
        <tr><td>[lost: Height]</td><td><input type="text" name="awsheight" value="<%: height %>" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<div style="height: <%: height == "auto" ? "auto" : height + "px" %>; overflow: auto">
<ul class="awstree<%= defaultexpanded ? " expanded" : "" %>">
<% foreach (AwsContainer c in awsContainers) { %>
    <li><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= c.AssetId %>"><%: c.AssetName %></a> <%: c.Region %> <%: c.VpcId %>
    <ul>
<% foreach (AwsSubnet s in c.AwsSubnets ?? new List<AwsSubnet>()) { %>
        <li class="subnet"><%: s.SubnetId %></li>
<% } %>
<% foreach (AwsInstance i in c.AwsInstances ?? new List<AwsInstance>()) { %>
        <li class="instance"><a href="<%= LS.General.PathPrefix() %>Asset.aspx?AssetID=<%= i.AssetId %>"><%: i.AssetName %></a></li>
<% } %>
<% foreach (AwsSecurityGroup g in c.AwsSecurityGroups ?? new List<AwsSecurityGroup>()) { %>
        <li class="securitygroup"><%: g.Name %> (<%: g.GroupId %>)</li>
<% } %>
    </ul></li>
<% } %>
</ul>
</div>
