<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="configuration_Widgets_Default" CodeFile="Default.aspx.cs" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS.Enums" %>
<asp:Content ID="ContentHead" ContentPlaceHolderID="HeadContent" runat="Server">
</asp:Content>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbartop">Web Widgets <a href="http://help.example/kb/53/How-to-create-custom-widgets.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix() %>images/help16.png"> Help</a></div>
    <div style="margin-top: 20px; border-top: 1px solid #c0c0c0">
        <a class="greenbtn" href="<%=LS.General.PathPrefix() %>configuration/Widgets/WidgetActions.aspx?action=addWidget" title="Add Widget" class="btn AddForm" rel="widgettable"><img src="<%=LS.General.PathPrefix() %>images/modules/Add16.png"> Add</a>
    </div>
    <table cellpadding="0" cellspacing="0" class="table-content">
        <tbody>
         <tr>
            <th class="table-header lock" style="width:32px;"></th>
            <th axis="canedit" class="table-header lock" style="width:15px;" title="CanEdit"><img src="../../images/edit.png" style="width:15px;"></th>
             <th class="table-header">
                  Widget Permissions
              </th>
            <th axis="controlname" class="table-header" width="200px"><img src="../../images/text-x-generic.png">ID</th>
            <th axis="path" class="table-header" ><img src="../../images/text-x-generic.png">Path</th>
              <th axis="icon" class="table-header" style="width:270px;">Icon</th>
              <th class="table-header" style="width:1px;" title="The id in the database"></th>
              <th class="table-header" style="width:24px;"></th>
        </tr>
        <% foreach (DataRow r in StandardWidgets.Rows)
           {
               %>
                      <tr class="disabled">
                        <td class="lock"><img src="<%=LS.General.PathPrefix() %><%=HttpUtility.UrlEncode(LS.Strings.StripLeftSlash(r["Icon"].ToString())) %>"/></td>
                        <td><input disabled="disabled" title="Canedit" type="checkbox" <%if((bool)r["CanEdit"]){%>checked="checked"<% } %> /></td>
                        <td>
                            <input class="WidgetPermission" disabled="disabled" title="IsAssetManagement" type="checkbox" 
                                   <%List<WidgetCategory> widgetCategories = GetWidgetCategories((int)r["Category"]);
                                    if (widgetCategories.Contains(WidgetCategory.AssetManagement)) {%>
                                        checked="checked"
                                 <%}%>/>
                            <label>Asset Management</label>
                            <div></div>
                            <input class="WidgetPermission" disabled="disabled" title="IsHelpdesk" type="checkbox" 
                                   <%if (widgetCategories.Contains(WidgetCategory.Helpdesk)) {%>
                                        checked="checked"
                                   <%}%>/>
                            <label>Helpdesk (Agent)</label>
                        </td>
                        <td  class="lock"><%:r["ControlName"] %></td>
                        <td class="lock"><%:getFileName(r["Path"].ToString()) %></td>
                        <td class="lock"><%:getFileName(r["Icon"].ToString()) %></td>
                        <td class="dummy" axis="rid"></td>
                        <td class="lock"></td>
                     </tr>
                <% } %>
            <% foreach (DataRow r in Widgets.Rows)
           {
               %>
                     <tr>
                        <td><img src="<%=LS.General.PathPrefix() %><%=HttpUtility.UrlEncode(LS.Strings.StripLeftSlash(r["Icon"].ToString())) %>"/></td>
                        <td><input title="Canedit" type="checkbox" <%if((bool)r["CanEdit"]){%>checked="checked"<% } %> /></td>
                        <td>
                            <input class="WidgetPermission" title="IsAssetManagement" type="checkbox" 
                                   <%List<WidgetCategory> widgetCategories = GetWidgetCategories((int)r["Category"]);
                                     if (widgetCategories.Contains(WidgetCategory.AssetManagement)) {%>
                                        checked="checked"
                                   <%}%>/>
                            <label>Asset Management</label>
                            <div></div>
                            <input class="WidgetPermission" title="IsHelpdesk" type="checkbox" 
                                   <%if (widgetCategories.Contains(WidgetCategory.Helpdesk)) {%>
                                        checked="checked"
                                   <%}%>/>
                            <label>Helpdesk (Agent)</label>
                        </td>                 
                        <td axis="controlname"><%:r["ControlName"] %></td>
                        <td axis="path" ><%:getFileName(r["Path"].ToString()) %></td>
                        <td>
                            <select title="icon">
                                <% foreach(string i in Icons)
                                   {
                                        %>
                                        <option value="<%:i%>" <% if( getFileName(r["Icon"].ToString()) == i) {%> selected="selected"<%}%>><%:i%></option>
                                   <%}%>
                            </select>
                        </td>
                        <td class="dummy" axis="rid"><%:r["ControlID"] %></td>
                         <td><a href="#" rel="delwidgets" class="table-action-deletelink"><img src="../../images/delete16.png"></a></td>
                    </tr>
                <% } %>
        </tbody>
    </table>


    <div class="clear"></div>
</asp:Content>
