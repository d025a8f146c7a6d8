<%@ Page Language="C#" AutoEventWireup="true" CodeFile="EditRelations.aspx.cs" Inherits="Asset_Relations_EditRelations" EnableViewState="false" %>
<%-- What its code-behind loads: the asset's parent and child assets and its users,
     each with its relation type, and the relation types to choose from (the page has no add or remove actions). --%>
<div id="editrelations">
    <table class="tabTable" width="100%" border="0" cellpadding="2" cellspacing="0" id="assetrelations">
        <thead><tr><td class="tblcell">Relation</td><td class="tblcell">Asset</td><td class="tblcell">Comments</td></tr></thead>
        <tbody>
        <% foreach (var relation in AssetRelationsParents.Concat(AssetRelationsChildren)) { %>
            <tr data-relationid="<%: relation.RelationID %>">
                <td><% if (!string.IsNullOrEmpty(relation.TypeIcon)) { %><img src="<%= LS.General.PathPrefix() %>images/<%: relation.TypeIcon %>" width="16" height="16" alt="" align="absbottom" /> <% } %><%: relation.TypeName %></td>
                <td><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: relation.OtherAssetID %>"><%: relation.OtherAssetName %></a></td>
                <td><%: relation.Comments %></td>
            </tr>
        <% } %>
        </tbody>
    </table>
    <table class="tabTable" width="100%" border="0" cellpadding="2" cellspacing="0" id="userrelations">
        <thead><tr><td class="tblcell">Relation</td><td class="tblcell">User</td><td class="tblcell">Since</td><td class="tblcell">Comments</td></tr></thead>
        <tbody>
        <% foreach (var relation in UserRelations) { %>
            <tr data-relationid="<%: relation.RelationID %>">
                <td><% if (!string.IsNullOrEmpty(relation.TypeIcon)) { %><img src="<%= LS.General.PathPrefix() %>images/<%: relation.TypeIcon %>" width="16" height="16" alt="" align="absbottom" /> <% } %><%: relation.TypeName %></td>
                <td><a href="<%= LS.General.PathPrefix() %>user.aspx?username=<%: HttpUtility.UrlEncode(relation.Username) %>&amp;userdomain=<%: HttpUtility.UrlEncode(relation.Userdomain) %>"><%: relation.Userdomain %>\<%: relation.Username %></a></td>
                <td><%: relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateTimeFormat) : "" %></td>
                <td><%: relation.Comments %></td>
            </tr>
        <% } %>
        </tbody>
    </table>
    <select id="relationtype" name="relationtype">
        <% foreach (var type in AssetRelationTypes) { %>
            <option value="<%: type.RelationTypeID %>"><%: type.Name %></option>
        <% } %>
    </select>
</div>
