<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_LinkWithCloudSite_Scanservers" EnableViewState="false" %>
<% if (CloudConfig != null) { %>
    <style type="text/css">
        #tblscanservers tbody tr:nth-child(2n) {
            background: #f0f0f0 none repeat scroll 0 0;
        }
    </style>

    <script type="text/javascript">
        $(document).ready(function () {
            <% if (Page > 0) { %>
                $('.prevtargetpage').removeClass('lowopacity').removeAttr('disabled');
            <% } else { %>
                $('.prevtargetpage').addClass('lowopacity').attr('disabled', 'disabled');
            <% } %>

            $('.scanserversshown').html('<%= Page * Top + 1 %> - <%= Page * Top + ScanServers.Count %> of <%= Amount %> shown');

            <% if (Amount > Page * Top + ScanServers.Count) { %>
                $('.nexttargettpage').removeClass('lowopacity').removeAttr('disabled');
            <% } else { %>
                $('.nexttargettpage').addClass('lowopacity').attr('disabled', 'disabled');
            <% } %><% if (Amount < Top + 1) { %>
                $('.scanserversshown').parent().hide();
                $('.scanserversshown').parent().next().hide();
            <% } else { %>
                $('.scanserversshown').parent().show();
                $('.scanserversshown').parent().next().show();
                $('.prevtargetpage').removeClass('notshown');
                $('.nexttargettpage').removeClass('notshown');
            <% } %>
        });
    </script>

    <table class="configtable" id="tblscanservers">
        <thead>
            <tr>
                <th></th>
                <th>Scanserver</th>
                <th>Status</th>
                <th>Current version</th>
                <th>Minimum version&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1This is the minimum Ralvorix version a server should have to successfully <%: LS.Utility.Constants.CloudPlatformSyncAndParticularNoun %>. Older versions are not supported." width="14" height="14" align="absbottom"></th>
                <th>Last batch &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1This is the number of database entities your sync server sent to <%: LS.Utility.Constants.CloudPlatform %> during the last sync batch. Your sync server sends batches continuously to guarantee full synchronization." width="14" height="14" align="absbottom"></th>
                <th>Next batch &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1This is the number of database entities your sync server is going to send to <%: LS.Utility.Constants.CloudPlatform %> during the next sync batch. Your sync server sends batches continuously to guarantee full synchronization." width="14" height="14" align="absbottom"></th>
            </tr>
        </thead>
        <tbody>
            <%
                bool isSyncServer, isOnline, isOutdated;
                foreach (LS.Models.ScanServer scanServer in ScanServers)
                {
                    isSyncServer = CloudConfig.ScanningServerName.ToLowerInvariant() == scanServer.ServerName.ToLowerInvariant();
                    isOnline = (scanServer.ServiceLastPolled - DbDateTime).TotalSeconds > -90d;
            %>
                <tr>
                    <td><img alt="" src="<%= LS.General.PathPrefix() %>images/server<%: isSyncServer ? "_sync" : "" %>.png" width="16" height="16"/></td>
                    <td><%: scanServer.ServerName %></td>
                    <td>
                        <center>
                            <img class="infoImageBalloon2" style="cursor: help;" alt="" src="<%= LS.General.PathPrefix() %>images/<%: isOnline ? "" : "n" %>ok.png" width="10" height="10" 
                                     <% if (!isOnline) {
                                            if (isSyncServer) { %>
                                                rel="1This scan server is down and configured as the sync server for <%: LS.Utility.Constants.CloudPlatform %>. No data can be synced until the sync server is brought back up.<br/><br/><a href='https://kb.example/knowledgebase/scanserver-unavailable-or-not-listed-in-web-console/' target='_blank'>Learn more</a>"
                                            <% } else { %>
                                                rel="1This scan server is down. Its data cannot be <%: LS.Utility.Constants.CloudPlatformSyncedAndParticularNoun %> until it is brought back up.<br/><br/><a href='https://kb.example/knowledgebase/scanserver-unavailable-or-not-listed-in-web-console/'  target='_blank'>Learn more</a>"
                                            <% }
                                        } %>/>
                        </center>
                    </td>
                    <td <% isOutdated = LS.General.CompareVersions(MinVersion, scanServer.Version) > 0;
                           if (isOutdated) { %>
                            style="color: red"
                        <% } %> ><% if (isOutdated && isSyncServer) { %><%: scanServer.Version %>&nbsp;<img class="infoImageBalloon2" style="display:inline" alt="" src="<%= LS.General.PathPrefix() %>images/everror.png" width="10" height="10" rel="1Your sync server for <%: LS.Utility.Constants.CloudPlatform %> is out-of-date. You may experience sync issues until the server is updated.<br/><br/>Minimum version required: <%: MinVersion %><br/><br/><a href='https://kb.example/knowledgebase/updating-your-installation/' target='_blank'>Learn more</a>"/><% } else { %><%: scanServer.Version %><% } %>
                    </td>
                    <td><%: MinVersion %></td>
                    <% if (isSyncServer) { %>
                        <td><%: CloudConfig.NumberOfLastSyncedRecords %></td>
                        <td><%: CloudConfig.NumberOfChangesForNextSync %></td>
                    <% } else { %>
                        <td>&nbsp;</td>
                        <td>&nbsp;</td>
                    <% } %>
                </tr>
            <% } %>
        </tbody>
    </table>
<% } %>
