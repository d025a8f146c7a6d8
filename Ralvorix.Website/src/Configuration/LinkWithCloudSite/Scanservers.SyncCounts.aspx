<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScanServers.aspx.cs" Inherits="configuration_LinkWithCloudSite_Scanservers" %>
<%@ Import Namespace="System.Globalization"%>
<%@ Import Namespace="System.Xml" %>

<div class="visible">

<% if (ScanServers.Count > 0) { %>
<table class="configtable" id="scanserverstable">
<thead>
    <tr>
        <th></th>
        <th>IP address</th>
        <th>Host name</th>
        <th>Last known inventory update</th>
        <% if (CloudConfig != null)
           { %>
            <th>Last sync timestamp</th>
            <th>Synced</th>
            <th>Not synced</th>
            <th>Last sync action</th>
            <th>Troubleshooting</th>
        <% } %>
            <th>Version</th>
    </tr>
</thead>
<tbody>
    <% foreach (var scanServer in ScanServers)
       { %>
    <tr assetid="<%= scanServer.AssetId%>" <%=scanServer.DateTimeStamp >= DbDateTime.AddMinutes(-1) ? "style=\"color: #000000\"" : ""%>>
        <td>
            <% if (scanServer.HideFromUi == true){ %>
               <img alt="" src="<%=LS.General.PathPrefix() %>images/ad_icon_24.png" width="16" height="16" title="DC Configuration" />
            <% } else{ %>
                <img alt="" src="<%=LS.General.PathPrefix() %>images/ralvorix_server.png" width="16" height="16" title="Scan server" />
        <% } %>
        </td>
        <td id="sendataDateIPAddress"><%: scanServer.IpAddress %></td>
       
      <% if (string.IsNullOrEmpty(scanServer.WebserviceURL))
       { %>
      <% if(scanServer.ScanServerType == ScanServerType.Primary){ %>
        <td id="syncdivServerName"> <a href="assetdetails.aspx?assetid=<%= scanServer.AssetId %>" target="_blank"><%: scanServer.Name%> <span style="color: #999999;">(primary)</span></a></td>
       <% }else if(scanServer.ScanServerType == ScanServerType.Fallback){ %>
        <td id="syncdivServerName"> <a href="assetdetails.aspx?assetid=<%= scanServer.AssetId %>" target="_blank"><%: scanServer.Name%> <span style="color: #999999;">(fallback)</span></a></td>
       <% }else if(scanServer.ScanServerType == ScanServerType.Unlisted){ %>
         <td id="syncdivServerName"> <a target="_blank"><%: scanServer.Name%> <span style="color: #999999;">(unlisted)</span></a></td>
        <% }else if(scanServer.ScanServerType == ScanServerType.CloudSync){ %>
        <td id="syncdivServerName"><%: scanServer.Name%> <span style="color: #999999;">(Cloud Sync)</span></td>
       <% }else { %>
         <td id="syncdivServerName"><a href="assetdetails.aspx?assetid=<%= scanServer.AssetId %>" target="_blank"><%: scanServer.Name%><span style="color: #999999;"> </span></a></td>
       <% }} else{ %>
       <td id="syncdivServerName"><a href="assetdetails.aspx?assetid=<%= scanServer.AssetId %>" target="_blank"><%: scanServer.Name%> <span style="color: #999999;">(<%: scanServer.WebserviceURL%>)</span></a></td>
       <%} %>
       
        <td <%=scanServer.DateTimeStamp >= DbDateTime.AddMinutes(-1) ? "style=\"color: #000000\"" : ""%>><%= scanServer.DateTimeStamp %></td>
        <% if (CloudConfig != null)
           { %>
            <td id="syncdivLastSyncedDate">
                <% if (scanServer.LastSyncedDateTime == null || scanServer.LastSyncedDateTime == DateTime.MinValue)
                   { %>
                    <a href="MoreInformation.aspx?filename=itautodisc&urlref=configuration/linkwithcloudsite/default&h2=Linking+your+Ralvorix+site+with+<%=Constants.CloudPlatform%>"><span class="notice">Setup now</span></a>
                <% }
                   else
                   { %>
                    <div style="max-width: 500px; word-wrap: break-word; white-space: normal;">
                    <% if (CloudConfig.Status == CloudConfigurationStatus.OK || CloudConfig.Status == CloudConfigurationStatus.PartlySynced)
                        {
                                Response.Write(HttpUtility.HtmlEncode(scanServer.LastSyncedDateTime > DbDateTime.AddMinutes(-5) ? scanServer.LastSyncedDateTime.ToString() : scanServer.SyncStatusText));
                             }
                            else
                             {%><%= scanServer.LastSyncedDateTime %><%} %>
                            
                </td>
                <td><%= scanServer.SyncedRows == 0 && scanServer.SyncStatus != SyncStatus.Success && scanServer.SyncStatus != SyncStatus.NoData ? "-" : scanServer.SyncedRows.ToString()%></td>
                <td><%= scanServer.SyncedRows == 0 && scanServer.SyncStatus != SyncStatus.Success && scanServer.SyncStatus != SyncStatus.NoData ? "-" : scanServer.UnsyncedRows.ToString()%></td>
                <td><%:scanServer.SyncStatusText%></td>
                <% } %>
                <td>
                    <% if (string.IsNullOrWhiteSpace(scanServer.ExceptionMessage) && scanServer.ServerStatus != LS.Enums.ScanServerStatus.Error)
                       { %>
                        -
                    <% }
                       else
                       { %>
                        <center>
                            <% if (scanServer.Processing == true)
                                { %>
                                <a href="#" class="btn" disabled="disabled" style="height: 16px;">
                                    <img alt="" src="<%=LS.General.PathPrefix() %>images/indicator.gif" width="12" height="12" align="absmiddle"/>
                                    &nbsp;Retrying...
                                </a>
                        <% }
                        else if (scanServer.Active == false)
                        { %>
                        <a href="#" class="btn" id="setscanserverok" style="height: 16px;">
                            <img src="<%=LS.General.PathPrefix() %>images/refresh.png" width="12" height="12" align="absmiddle" alt="" />
                            &nbsp;Retry now
                        </a>
                        <%}
                        else if (scanServer.Active == true)
                        {%>
                        <a href="#" class="btn" disabled="disabled" style="height: 16px;">
                            <img alt="" src="<%=LS.General.PathPrefix() %>images/indicator.gif" width="12" height="12" align="absmiddle"/>
                            &nbsp;Retrying...
                        </a>
                        <%} %>
                        </center>
                    <% } %>
                </td>
            <% } %>
        
            <% if (scanServer.HideFromUi == true) { %>
                <td title="<%: scanServer.Version %>">DC Configuration</td>
            <% } else { %>
                 <td title="<%: scanServer.Version %>">
                    <%: MinVersion %><br />
                    (<%= new Version(scanServer.Version).ToString(3)%>)
                 </td>
            <% } %>
    </tr>
   <% } %>
</tbody>
</table>
<% } %>

<table width="760">
    <tr>
        <td align="left">
            <% if (Page > 0) { %>
    <a href="configuration/linkwithcloudsite/ScanServers.aspx?page=<% Response.Write(Page - 1); %>" class="btn" style="text-decoration: none;"><img src="<%=LS.General.PathPrefix() %>images/lastrecord.gif" width="16" height="16" align="absbottom" alt=""/>&nbsp;&nbsp;Previous</a>
<% } else { %>
    <a href="configuration/linkwithcloudsite/ScanServers.aspx?page=<% Response.Write(Page - 1); %>" class="btn" disabled="disabled" style="text-decoration: none;"><img src="<%=LS.General.PathPrefix() %>images/lastrecord.gif" width="16" height="16" align="absbottom" alt=""/>&nbsp;&nbsp;Previous</a>
<% } %>
        </td>
        <td align="center">
            <a href="https://app.ralvorix.com" target="_blank" class="btn" style="text-decoration: none;"><img src="<%=LS.General.PathPrefix() %>images/cloudcomp16_orange.png" width="16" height="16" align="absmiddle" alt=""/>&nbsp;&nbsp;Open my <%= Constants.CloudPlatform%> site</a>
        </td>
        <td align="right">
            <% if ((Page + 1) * Top < Amount) { %>
    <a href="configuration/linkwithcloudsite/ScanServers.aspx?page=<% Response.Write(Page + 1); %>" class="btn" style="text-decoration: none;">Next&nbsp;&nbsp;<img src="<%=LS.General.PathPrefix() %>images/nextrecord.gif" width="16" height="16" align="absbottom" alt=""/></a>
<% } else { %>
    <a href="configuration/linkwithcloudsite/ScanServers.aspx?page=<% Response.Write(Page + 1); %>" class="btn" disabled="disabled" style="text-decoration: none;">Next&nbsp;&nbsp;<img src="<%=LS.General.PathPrefix() %>images/nextrecord.gif" width="16" height="16" align="absbottom" alt="" /></a>
<% } %>
