<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_LinkWithCloudSite_Sync" EnableViewState="false" %><%@ Import Namespace="LS.Models.Cloud" %><% if (CloudConfig != null) { %>
    <input type="hidden" id="syncv2_sitename" value="<%= HttpUtility.HtmlEncode(CloudConfig.ClientName) %>" />
    <input type="hidden" id="autoUpdateTypeForAdp" value="<%= IsAutoUpdateEnabled %>" />
    <table class="configtable" id="synctable">
        <thead>
            <tr>
                <th>
                    <span class="configtable__infoheader">
                        <span>Sync server assigned</span>
                        <img class="infoImageBalloon" style="float: left; width: 15px; cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1The sync server is the scanning server responsible for communication between this installation and your <%= HttpUtility.HtmlEncode("Cloud site") %>." />
                    </span>
                </th>
                <th>
                    <span class="configtable__infoheader">
                        <span>Sync status</span>
                        <img class="infoImageBalloon" style="float: left; width: 15px; cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This shows the status of the synchronization connection between this installation and your <%= HttpUtility.HtmlEncode("Cloud site") %>." />
                    </span>
                </th>
                <th>Last full sync</th>
                <th>Pending items</th>
                <th>Last sync action</th>
                <% if (CloudConfig.ShouldRetry && !CloudConfig.IsBackingUp() && !CloudConfig.IsUnlinking()) { %>
                    <th id="troubleshootingheader">Troubleshooting</th>
                <% } %>
            </tr>
        </thead>
        <tbody>
            <tr>
                <td>
                    <span class="configtable__infocell">
                        <img alt="" src="<%= LS.General.PathPrefix() %>images/server_sync.png" width="16" height="16"/>
                        <span id="syncdivServerName"><%= HttpUtility.HtmlEncode(CloudConfig.ScanningServerName) %></span>
                    </span>
                </td>
                <td>
                    <span class="configtable__infocell">
                        <img src="<%= LS.General.PathPrefix() %>images/Syncstatus-<%= HttpUtility.HtmlEncode(CloudConfig.GetSyncStatus() == SyncStatus.Connected ? "up" : "down") %>.png" alt="" width="16" height="16"/>
                        <span style="color: <%= HttpUtility.HtmlEncode(CloudConfig.GetSyncStatus() == SyncStatus.Connected ? "#27c686" : "#ff5f3d") %>"><%= HttpUtility.HtmlEncode(CloudConfig.GetSyncStatus().ToString()) %></span>
                    </span>
                </td>
                <% if (CloudConfig.IsLastFullSyncDateInError) { %>
                    <td style="color: red">
                        <table>
                            <tr>
                                <td><%= HttpUtility.HtmlEncode(CloudConfig.LastSyncedDateUserFormatString) %></td>
                                <td><img alt="" class="infoImageBalloon" src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" rel="1Some of your local data hasn't been <%= HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSyncedAndParticularNoun) %> in a while. If this issue does not resolve itself, you may need to check your sync speed.<br/><br/><a href='https://docs.example/knowledgebase/cloud-sync-speed-issue/' target='_blank'>Learn more</a>"/></td>
                            </tr>
                        </table>
                    </td>
                <% } else { %>
                    <td>
                        <% if (CloudConfig.IsInitialPushSuccessful) { %><%= HttpUtility.HtmlEncode(CloudConfig.LastSyncedDateUserFormatString) %>
                        <% } %>
                    </td>
                <% } %>
                <td>
                    <% if (CloudConfig.IsInitialPushSuccessful) { %><%= HttpUtility.HtmlEncode(CloudConfig.NumberOfChangesForNextSync) %>
                    <% } %>
                </td>
                <td <% if (CloudConfig.IsDeleted == true) { %>style="color: #FF8A00;"<% } %>>
                    <div style="max-width: 500px; word-wrap: break-word; white-space: normal;" id="syncdivStatus">
                        <%= HttpUtility.HtmlEncode(CloudConfig.IsDeleted == true ? "Unlinking... This may take a few moments." : CloudConfig.GetFeedbackMessage()) %>
                    </div>  
                </td>
                <% if (CloudConfig.ShouldRetry && !CloudConfig.IsBackingUp() && !CloudConfig.IsUnlinking()) { %>
                <td id="troubleshootingdata">
                    <center>
                        <% if (CloudConfig.IsRetrying) { %> 
                            <div class="btn" disabled="disabled" style="height: 12px;">
                                <img alt="" src="<%= LS.General.PathPrefix() %>images/indicator.gif" width="12" height="12" align="absbottom"/>
                                &nbsp;Retrying initial push
                            </div>
                        <% } else { %>
                            <a href="#" class="btn" id="setretryinitialpushnowflag" style="height: 12px;">
                                <img alt="" src="<%= LS.General.PathPrefix() %>images/refresh.png" width="12" height="12" align="absbottom"/>
                                &nbsp;Retry initial push now
                            </a>
                        <% } %>
                    </center>
                </td>
                <% } %>
            </tr>
        </tbody>
    </table>

    <div class="linkwithcloudsite__linkactions linkwithcloudsite__unlink">
        <a href="#" id="unlinktoplatform" class="btn" <% if (CloudConfig != null && CloudConfig.IsDeleting) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/chain-unchain.png" alt="" width="16" height="16" align="absbottom">&nbsp;<%= HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageUnlinkButton) %></a>
    </div>

<% } %>
