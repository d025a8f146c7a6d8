<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="configuration_LinkWithCloudSite_CloudOverview" CodeFile="CloudOverview.aspx.cs" %>
<%-- The cloud link's overview fragment (a tab of the cloud link page, as Sync.aspx is):
     the site, the installation's name, the syncing scan server with its state and the sync status; nothing without a link. --%>
<% if (CloudConfigOverView != null) { %>
<table class="configtable" id="cloudoverviewtable">
    <tbody>
        <tr><td>Site</td><td><%: CloudConfigOverView.SiteName %></td></tr>
        <tr><td>Installation name</td><td><%: CloudConfigOverView.InstallationName %></td></tr>
        <tr><td>Sync server</td><td><img src="<%= LS.General.PathPrefix() %>images/<%= CloudConfigOverView.SyncServerStatus ? "ok.png" : "nok.png" %>" alt="" width="16" height="16" /> <%: CloudConfigOverView.SyncServer %></td></tr>
        <tr><td>Status</td><td id="cloudoverviewstatus"><%: CloudConfigOverView.Status %></td></tr>
    </tbody>
</table>
<% } %>
