<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="configuration_Assetgroups_AssetgroupsJson" CodeFile="Assetgroupsjson.aspx.cs" %>
<%-- The add-assets form of a group (action=addassets): the asset type filter, the search,
     and the chosen assets in the hidden "addingassets"; the list (list=1) and the other actions answer JSON
     (LS.CF.Assetgroupjson). Its labels are placeholders. --%>
<% if (Assettypes != null) { %>
<form id="frmaddassets" runat="server">
    <input type="hidden" name="groupid" value="<%: Request["groupid"] %>" />
    <select name="assettype">
        <option value="-99">-</option>
        <% foreach (System.Data.DataRow type in Assettypes.Rows) { %>
        <option value="<%: type["AssetType"] %>"><%: type["AssetTypename"] %></option>
        <% } %>
    </select>
    <input type="text" name="search" />
    <input type="hidden" id="addingassets" runat="server" />
</form>
<% } %>
