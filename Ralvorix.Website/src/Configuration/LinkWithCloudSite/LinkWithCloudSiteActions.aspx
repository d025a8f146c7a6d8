<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="configuration_LinkWithCloudSite_Default" %>
<div class="visible">
<table style="border-collapse: collapse;" class="configtable" id="actionstable">
    <thead>
        <tr>
            <th rowspan="2" align="center">Enable/Disable action</th>
            <th rowspan="2" align="center">Action name</th>
            <th colspan="2" align="center">Synchronization schedule &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" rel="1Sets how often the selected action is performed." width="14" height="14" align="absbottom"></th>
            <th rowspan="2" align="center">Restrictions</th>
        </tr>
        <tr>
            <th align="center">Every</th>
            <th align="center">Unit</th>
        </tr>
    </thead>
    <tbody>
        <% foreach (var action in ViewModel.CloudOptions.Actions)
           { %>
            <tr>
                <td colspan="5"><strong><%=action.Key %></strong></td>
            </tr>
            <% foreach (var item in action.Value)
               {
                   var isChecked = string.IsNullOrEmpty(item.Restriction) || ((item.Restriction.ToLwrCurrent() == "auto" && InstallationMode == LS.Enums.SiteMode.Auto) || (item.Restriction.ToLwrCurrent() == "manual" && InstallationMode == LS.Enums.SiteMode.Manual));
                   var isDisabled = InstallationMode == LS.Enums.SiteMode.Auto && item.Restriction.ToLwrCurrent() == "manual";
                   var itemType = item.SupportsInterval && ViewModel.CloudOptions.SupportsInterval ? "interval" : "action"; %>
                <tr>
                    <td align="center" width="240">
                        <label class="switch">
                            <input type="checkbox" class="<%= item.IsGlobal ? "global-item" : "action-item" %>" value="" <% if (isChecked) { Response.Write("checked"); } %> <% if (isDisabled) { %> disabled="disabled" <% } %> id="<% Response.Write(item.ActionName); %>"/>
                            <span class="slider"></span>
                        </label>
                    </td>
                    <td id="<% Response.Write(item.ActionName); %>Description"><a href="#" rel="dt:<%= (string.IsNullOrEmpty(item.Hyperlink) ? "" : "0m4f43h" + item.Hyperlink)  %><%= (!item.DialogType.HasValue ? "|" : ("47h247r2m489d" + (int)item.DialogType)) %>|over:<% Response.Write(item.Help); %>"><% Response.Write(item.Label); %></a></td>
                    <td align="center">
                        <% if (item.SupportsInterval && ViewModel.CloudOptions.SupportsInterval) { %>
                            <input id="txtInterval<% Response.Write(item.ActionInterval.ActionName); %>" update="true" class="input" style="width: 60px;" type='number' step='1' <% if (!isChecked) { %> disabled="disabled" <% } %> value="<% Response.Write(item.ActionInterval.Interval); %>" min="<% Response.Write(ViewModel.CloudOptions.MinimumInterval); %>" max="<% Response.Write(ViewModel.CloudOptions.MaximumInterval); %>"/>
                        <% } else { %>
                            <span style="color: #cccccc;">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp&nbsp;</span>
                        <% } %>
                    </td>
                    <td>
                        <% if (item.SupportsInterval && ViewModel.CloudOptions.SupportsInterval) { %>
                            <span id="<% Response.Write(item.ActionInterval.ActionName); %>_UnitString" style="color: #006eaa"><% Response.Write(ViewModel.CloudOptions.UnitString); %></span>
                        <% } else { %>
                            <span style="color: #cccccc;">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp&nbsp;</span>
                        <% } %>
                    </td>
                    <td align="center">
                        <% if (!item.SupportsInterval && string.IsNullOrEmpty(item.Restriction)) { %>
                            <span style="color: #cccccc;">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp&nbsp;</span>
                        <% } else if (item.SupportsInterval && ViewModel.CloudOptions.SupportsInterval) { %>
                            <label class="switch">
                                <input update="true" class="slider round action-mode" value="" <% if (item.ActionInterval.SelectiveAutoSync == true) { Response.Write("checked"); } %> <% if (!isChecked) { %> disabled="disabled" <% } %> id="chkSelectiveAutoSync<% Response.Write(item.ActionInterval.ActionName); %>"/>
                                <span class="slider round"></span>
                                <span style="position:absolute;left:40px;top:6px;font-size:9px;font-weight:600;color:#006eaa">Selective auto sync</span>
                            </label>
                        <% } else { %>
                            <span style="color: #006eaa"><% Response.Write(item.Restriction); %></span>
                        <% } %>
                    </td>
                </tr>
            <% } %>
        <% } %>
