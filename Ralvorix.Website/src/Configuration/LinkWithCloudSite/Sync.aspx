<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Sync.aspx.cs" Inherits="configuration_LinkWithCloudSite_Sync" %>
<% if (CloudConfig != null)
    { %>
    <input type="hidden" id="autoUpdateTypeForAdp" value="<%= IsAutoUpdateEnabled %>" />
    <table class="configtable" id="synctable">
        <thead>
            <tr>
                <th></th>
                <th>Site</th>
                <th>Installation name</th>
                <th>Installation description</th>
                <th>Status</th>
                <th>Last full sync date &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" rel="1Last moment when all data was <%: Constants.CloudPlatformSyncedAndParticularNoun%>, even if nothing was changed." width="14" height="14" align="absbottom"></th>
                <th>Last minor sync date &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" rel="1Last moment when specific data changes were <%: Constants.CloudPlatformSyncedAndParticularNoun%>." width="14" height="14" align="absbottom"></th>
                <th>Last sync action</th>
                <% if (ShowRefreshButton) { %>
                    <th>Refresh token&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" rel="1Every so often, your sync server automatically generates a new token that is used in the communication with <%: Constants.CloudPlatform%>. In case of a token error, you can also manually refresh the token." width="14" height="14" align="absbottom"></th>
                <% } %>
                <% if (ShowRetryNowButton) { %>
                    <th>Troubleshooting</th>
                <% } %>
            </tr>
        </thead>
        <tbody>
            <tr>
                <td>
                    <img alt="" src="<%=LS.General.PathPrefix() %>images/cloudcomp16_orange.png" width="16" height="16"/>
                    <span id="syncdivServerName" style="display: none;"><%: CloudConfig.ScanningServerName%></span>
                </td>
                <td id="syncdivSiteName"><a href="https://app.ralvorix.com/<%= HttpUtility.UrlEncode(CloudConfig.ClientName) %>" target="_blank"><%: CloudConfig.ClientName %></a></td>
                <td><%: CloudConfig.InstallationName%></td>
                <td title="<%: CloudConfig.InstallationDescription %>">
                    <div style="width: 250px; overflow: hidden; text-overflow: ellipsis;">
                        <%: CloudConfig.InstallationDescription %>
                    </div>
                </td>
                <td style="color: <%: Color %>;" id="syncdivStatus"><%: CloudConfig.StatusText() %></td>
                <% if (IsLastFullSyncDateInError)
                   { %>
                    <td style="color: red">
                            <table>
                                <tr>
                                    <td><%: SyncStatus.LastFullSyncDateUserFormatString %></td>
                                    <td><img alt="" class="infoImageBalloon2" src="<%=LS.General.PathPrefix() %>images/everror.png" width="16" height="16" rel="1Some of your local data hasn't been <%: Constants.CloudPlatformSyncedAndParticularNoun%> in a while. If this issue does not resolve itself, you may need to check your sync speed.<br/><br/><a href='https://www.ralvorix.com/knowledgebase/cloud-sync-speed-issue/' target='_blank'>Learn more</a>"/></td>
                                </tr>
                            </table>
                     </td>
                    
                    <% } else { %>
                <td>   <%: SyncStatus.LastFullSyncDateUserFormatString %></td>
                <% } %>
                <td><%: SyncStatus.LastMinSyncDateUserFormatString %></td>
                <td <% if(CloudConfig.IsDeleted == true){ %>style="color: #FF8A00;"<% } %>>
                    <div style="max-width: 500px; word-wrap: break-word; white-space: normal;">
                        <%: CloudConfig.IsDeleted != true ? GetFeedbackMessage() : "Unlinking... This may take a few moments." %>
                    </div>  
                </td>
                <% if (ShowRefreshButton) {%>
                <td>
                    <center>
                        <a href="#" class="btn" <% if (DisableRefreshButton) { %> disabled="disabled" <% } %> id="refreshTokenButton" style="height: 12px;">
                            <img alt="" src="<%=LS.General.PathPrefix() %>images/refresh.png" width="12" height="12" align="absbottom"/>
                            &nbsp;Refresh
                        </a>
                    </center>
                </td>
                <% } %>
                <% if (ShowRetryNowButton) {%>
                <td>
                    <center>

                        <% if (DisableRetryNowButton) { %> 
                            <a href="#" class="btn" disabled="disabled" id="setretryinitialpushnowflag" style="height: 12px;">
                                <img alt="" src="<%=LS.General.PathPrefix() %>images/indicator.gif" width="12" height="12" align="absbottom"/>
                                &nbsp;Retrying initial push
                            </a>
                        <% } else { %>
                            <a href="#" class="btn" id="setretryinitialpushnowflag" style="height: 12px;">
                                <img alt="" src="<%=LS.General.PathPrefix() %>images/refresh.png" width="12" height="12" align="absbottom"/>
                                &nbsp;Retry initial push now
                            </a>
                        <% } %>
                    </center>
                </td>
                <% } %>
            </tr>
        </tbody>
    </table>
<% } %>
