<%@ Page Language="C#" AutoEventWireup="true" CodeFile="EchoAssets.aspx.cs" Inherits="Scanning_Echo_EchoAssets" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>

<style>
    .configtable .sorting_desc {
        background-origin: content-box !important;
    }

    .configtable .sorting_asc {
        background-origin: content-box !important;
    }
</style>
<div class="echoGroupContent">
    <% if (ViewModel.Assets.Rows.Count > 0) { %>
        <table class="echoGroupTable" style="width: 100%">
            <tr>
                <td>
                    <table>
                        <tr>
                            <td>
                                <a href="<%= LS.General.PathPrefix() %>scanning/echo/EchoActions.aspx?action=MoveToGroup" class="moveAssets groupAction btn" style="margin-right: 5px"><img src="<%= LS.General.PathPrefix() %>images/move.png" width="14" height="14" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Move</span></a>
                                <a href="<%= LS.General.PathPrefix() %>scanning/echo/EchoActions.aspx?action=DeleteAssetsFromGroup" class="groupAction removeFromGroup btn" style="margin-right: 5px"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="14" height="14" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Delete</span></a>
                            </td>
                            <% if (ViewModel.TotalAssets > 100){%>
                                <td>
                                    <select id="pageselect" class="pageselect" style="width: 70px;">
                                        <% for(int i=1;((i-1)*100) < ViewModel.TotalAssets; i++) { %>
                                            <option value="<%=i%>" <% if(ViewModel.Page == i) { %>selected="selected"<% } %>><%=i%></option> 
                                        <% } %>
                                    </select>
                                </td>
                            <% } %>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td>
                    <table class="configtable linkedAssets" style="float: none; width: 100%;" data-sort="<%: ViewModel.Sort %>" data-order="<%:ViewModel.Order %>" data-page="<%:ViewModel.Page %>" data-total="<%:ViewModel.TotalAssets %>">               
                        <tr>
                            <th style="text-align: center"  width="24"><input type="checkbox" id="checkAll"/></th>
                            <th style="width: 50px; cursor: pointer;" <% if(ViewModel.Sort == 1) { %>class="sorting_<%: ViewModel.Order.ToLower() %>"<% } %>>Enabled</th>
                            <th style="width: 100%; cursor: pointer;" <% if(ViewModel.Sort == 2) { %>class="sorting_<%: ViewModel.Order.ToLower() %>"<% } %>>Name</th>
                            <th style="width: 100px; cursor: pointer;" <% if(ViewModel.Sort == 3) { %>class="sorting_<%: ViewModel.Order.ToLower() %>"<% } %>>IP Adress</th>
                            <th style="width: 120px; cursor: pointer;" <% if(ViewModel.Sort == 4) { %>class="sorting_<%: ViewModel.Order.ToLower() %>"<% } %>>Last DalteLor Scan</th>
                            <th style="width: 16px;"></th>
                        </tr>
                            
                        <% foreach(DataRow row in ViewModel.Assets.Rows) { %>
                            <tr data-assetId="<%= row["DalteLorAssetID"] %>" data-status="<%= (DalteLorAssetState)Enum.ToObject(typeof(DalteLorAssetState), row["Status"]) %>">
                                <td><input type="checkbox" class="row-selector"/></td>
                                <td style="text-align: center">
                                    <% if((DalteLorAssetState)row["Status"] == DalteLorAssetState.enabled) { %>
                                        <img src="<%= LS.General.PathPrefix() %>images/check-circle.png" title="enabled" alt="enabled" width="16"/>
                                    <% } else { %>
                                        <img src="<%= LS.General.PathPrefix() %>images/cross-circle.png" title="disabled" alt="disabled" width="16"/>
                                    <% } %>
                                </td>
                                <td><%: row["AssetName"] %></td>
                                <td><%: row["IPAddress"] %></td>
                                <td><%: row["LastDalteLor"] != DBNull.Value ? ((DateTime)row["LastDalteLor"]).ToString(LS.User.Current().DateTimeFormat) : string.Empty %></td>
                                <td style="text-align: center"><% if (row["AssetType"] != DBNull.Value) { AssetType assetType = (AssetType)row["AssetType"]; %> 
                                        <% string assetPicture;
                                            switch(assetType)
                                            {
                                                case AssetType.windows:
                                                    assetPicture = "os.png";
                                                break;

                                                case AssetType.linux: 
                                                    assetPicture = "linux16.png"; 
                                                break;

                                                case AssetType.macosx: 
                                                    assetPicture = "applemac16.png"; 
                                                break;

                                                default: 
                                                    assetPicture = "os.png"; 
                                                break;
                                            } %>
                                    <img src="<%= LS.General.PathPrefix() %>images/<%:assetPicture%>" alt="assetType"/>
                                    <% } %>
                                </td>
                                
                                <td>
                                    <a href="#" class="deleteechoasset">
                                        <img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/>
                                    </a>
                                </td>
                            </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } else { %>
        There are no assets linked to this group.
    <% } %>
    <input type="hidden" id="echoassetsshown" value="<%=ViewModel.TotalAssets <= 100 ? "" : ((ViewModel.Page - 1) * 100) + 1 + " - " + (ViewModel.Page* 100 > ViewModel.TotalAssets ? ViewModel.TotalAssets : ViewModel.Page*100 ) + " of " + ViewModel.TotalAssets  +" shown"%>"/>
</div>
