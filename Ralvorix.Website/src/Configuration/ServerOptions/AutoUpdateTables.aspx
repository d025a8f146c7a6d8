<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AutoUpdateTables.aspx.cs" Inherits="configuration_ServerOptions_AutoUpdateTables" %>

<div id="autoUpdateAvailability">
    <strong>
        <label>
            Availability
        </label>
    </strong>
    <br class="clear"/> 
    <br/>
    <div style="width: 100%" class="stippel"></div>
    <br />
    <a id="autoupdateinstallupdates" href="" class="btn " <% if (DisableTriggerAutoUpdateButton) { %> disabled="disabled" <% } %> title="Install updates">
        <img src="<%=LS.General.PathPrefix() %>images/scannow.png" width="10" height="10" style="padding-top: 2px;">&nbsp;Install Updates
    </a>
    <a id="autoupdatecheckforupdates" href="" class="btn" <% if (DisableTriggerCheckUpdatesButton) { %> disabled="disabled" <% } %> title="<%=Server.HtmlEncode(FetchingUpdates ? "Checking For Updates" : "Check for updates") %>">
        <img src="<%=LS.General.PathPrefix() %><%=FetchingUpdates ? "img/spinner.gif" : "images/scannow.png"  %>" width="10" height="10" style="padding-top: 2px;">&nbsp;<%=Server.HtmlEncode(FetchingUpdates ? "Checking For Updates" : "Check for updates") %>
    </a>
    <span style="margin-left: 10px">
        <label class="stylish" id="lblAutoUpdateLastUpdateCheck" style="color: <%=Server.HtmlEncode(FetcherServerDown ? "#ff0000;" : "#000000") %>">
            <%if (CheckCriticalUpdates) {
                    if (FetcherServerDown) { %>
                        Update check cannot be performed because scan server <%=Server.HtmlEncode(FetcherServerName) %> is down.
                    <%} else if (!string.IsNullOrEmpty(LastTimeCheckedForUpdates)) { %>
                        Last update check by server <%=Server.HtmlEncode(FetcherServerName) %>: <%=Server.HtmlEncode(LastTimeCheckedForUpdates) %>
                    <%}
            }%>
        </label>
    </span>
    <br class="clear"/> 
    <%if (!string.IsNullOrWhiteSpace(AutoUpdateFeedbackMessage)) {%>
        <span id="AutoUpdateFeedbackMessageBox">
            <br class="clear"/> 
            <label class="stylish" style="color:#ff0000;"><%=AutoUpdateFeedbackMessage %></label>
            <br class="clear"/> 
        </span>
    <%} %>
    <br/>
    <% if (AvailableUpdates.Count > 0)
       { %>
        <div id="autoUpdateAvailable">
            <br class="clear"/> 
            The below updates are available for installation:
            <br class="clear"/> 
            <br/>
            <table class="configtable" id="autoupdateavailableupdatetable">
                <thead>
                    <th>Description</th>
                    <th>Version&nbsp;<img class="infoImageBalloon2" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1Information on the changes included in each Ralvorix version can be found in the online changelog.<br/><br/><a href='https://www.vendor.example/changelog/' target='_blank'>Learn more</a>" />

                    </th>
                    <% if (Servers.Count > 1)
                       { %>
                        <th>Scan Server</th>
                    <% } %>
                    <th>Date</th>
                    <th>Status</th>
                </thead>
                <tbody>
                    <%
                       foreach (var update in AvailableUpdates)
                       {
                    %>
                        <tr data-id="<%: update.Id %>">
                            <td style="max-width: 350px; width: 350px; text-overflow: ellipsis; overflow: hidden;" title="<%=Server.HtmlEncode(update.Description) %>"><%=Server.HtmlEncode(update.Description) %></td>
                            <%if (update.IsManualInstallationRequired)
                              {%>
                                <td><a href='https://www.vendor.example/changelog/'  target='_blank'>View latest</a></td>
                                <%} else {%>
                                <td><%=Server.HtmlEncode(update.Version) %></td>
                                <%}
                               if (Servers.Count > 1)
                               { %>
                                <td><%=Server.HtmlEncode(update.ScanServer) %></td>
                            <% } %>
                            <td><%=Server.HtmlEncode(update.DateInUserFormat) %></td>
                            <td <% if (update.Status == LS.Enums.AutoUpdateStatus.IN_PROGRESS) { %> style="color:red" <% } %>><%=Server.HtmlEncode(update.StatusText) %>
                                <% if(update.Status == LS.Enums.AutoUpdateStatus.AWAITING_SHUTDOWN) {%>
                                    <img class="infoImageBalloon2" style="float: right; margin-left:10px" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<span>This update contains database, web console or other changes that cannot be automatically installed yet. This update must be manually applied instead.</span><br/><br/><a href='https://www.vendor.example/knowledgebase/auto-update-manual-installation-required/'  target='_blank'>Learn more</a>" />
                                <% } %>
                            </td>
                        </tr>
                    <%
                        }
                    %>
                </tbody>
            </table>
        </div>
    <% }
       else
       { %>
        <div id="noAutoUpdateAvailable">
            <span>No updates are available for installation.</span>        
        </div>
    <% } %>
    <br class="clear"/>
</div>
    <div id="autoUpdateHistory">
    <br/>
    <strong>
        <label>
            History
        </label>
    </strong>
    <br class="clear"/> 
    <br/>
    <div style="width: 100%" class="stippel"></div>
    <br /> 
    <% if (AutoUpdateHistory.Count > 0)
        { %>
        <div id="autoUpdateHistoryAvailable">
            Below is a list of auto-updates previously applied to this scan server. Up to 10 previously installed updates are shown.
            <br class="clear"/> 
            <br/>
            <table id="autoupdatehistorytable" cellspacing="0" cellpadding="0" class="configtable" style="*table-layout: fixed;">
                <thead>
                    <th>Description</th>
                    <th>Version
                        <img class="infoImageBalloon2" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1Information on the changes included in each Ralvorix version can be found in the online changelog.<br/><a href='https://www.vendor.example/changelog/'  target='_blank'>View changelog</a>" />
                    </th> 
                    <% if (Servers.Count > 1)
                        { %>
                        <th>Scan Server</th>
                    <% } %>
                    <th>Date</th>
                    <th>Status</th>
                </thead>
                <tbody>
                    <%
                        foreach (var update in AutoUpdateHistory)
                        {
                    %>
                        <tr data-id="<%: update.Id %>">
                            <td class="description" style="max-width: 350px; width: 350px; text-overflow: ellipsis; overflow: hidden;" title="<%=Server.HtmlEncode(update.Description) %>"><%=Server.HtmlEncode(update.Description) %></td>
                            <td><%=Server.HtmlEncode(update.Version) %></td> 
                            <% if (Servers.Count > 1)
                                { %>
                                <td><%=Server.HtmlEncode(update.ScanServer) %></td>
                            <% } %>
                            <td><%=Server.HtmlEncode(update.DateInUserFormat) %></td>
                            <td <% if(update.Status == LS.Enums.AutoUpdateStatus.SUCCESS) {%> style="color: green"<%} else {%> style="color: red"<%}%>><%=Server.HtmlEncode(update.StatusText) %>&nbsp;
                                <% if(update.Status == LS.Enums.AutoUpdateStatus.INSTALLED_AND_REVERTED) {%>
                                    <img class="infoImageBalloon2" style="float: right; margin-left:10px" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<a href='https://www.vendor.example/knowledgebase/auto-update-reverted/'  target='_blank'>Learn more</a>" />
                                <% } %>
                            </td>
                        </tr>
                    <%
                        }
                    %>
                </tbody>
            </table> 
        </div>
    <% }
    else
    { %>
        <div id="noAutoUpdateHistoryAvailable">
            <span>No auto-updates have been installed on this scan server yet.</span>
        </div>
    <% } %>
    <br class="clear"/>
</div>
