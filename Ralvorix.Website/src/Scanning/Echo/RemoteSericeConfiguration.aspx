<%@ Page Language="C#" AutoEventWireup="true" CodeFile="RemoteSericeConfiguration.aspx.cs" Inherits="Scanning_Echo_RemoteServiceConfiguration" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>

<form runat="server" id="Form2" onkeydown="return (event.keyCode!=13)">
    <div class="section clearfix">
        <div class="notice">
            <%=General.Language(166) %>
        </div>
    </div>

    <table class="table">
        <tr>
            <td colspan="2"><%=General.Language(185) %></td>
            <td><%=General.Language(186) %></td>
        </tr>
        <tr>
            <td colspan="2"><%=General.Language(206) %></td>
            <td>
                <input type="text" id="txtRelaycredentials" value="<%: ViewModel.RelayConfig.RelayCredentials %>" style="width:350px;"/>
                <a class='Formbody BulbMenuOption' href="<%=General.PathPrefix() %>Scanning/Selectcredentials.aspx?type=echorelaycredentials&Valueform=txtRelaycredentials"><img border="0" src="<%=General.PathPrefix() %>images/magnifier.png" style="padding-left:5px;" width="16" height="16" title="<%=General.Language(187) %>" alt="<%=General.Language(187) %>" /></a>
            </td>
        </tr>
        <tr>
            <td colspan="2"><%=General.Language(207) %></td>
            <td>
                <input type="text" id="txtScanStorageFolder" value="<%: ViewModel.Config.EchoSettings.ScanStorageFolder %>" style="width:350px;" />
                <input type="hidden" value="<%: ViewModel.Scanservers.Rows.Count %>" id="ScanserversCountstorage" />
                <a class='BulbMenuOption OpenFolderBrowser' href="<%=General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=FolderBrowser&path=" target="_blank">
                    <img border="0" src="<%=General.PathPrefix() %>images/magnifier.png" style="padding-left: 5px;" width="16" height="16" title="<%: General.Language(1096) %>" alt="<%: General.Language(1096) %>" /></a>
                <img src='<%= LS.General.PathPrefix() %>images/questionsmall.png' alt='Tip' title='<%=General.Language(56) %>' id='tipstoragefolder' />
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <div>
                   <span><%=General.Language(767) %></span>
                </div>
            </td>
            <td>
                <div>
                    <select id="cmbScanserver" name="scanserver" style="width:350px;">
                        <% foreach (DataRow dr in this.ViewModel.Scanservers.Rows)
                            {
                        %>
                        <option value="<%: dr["Name"] %>" <%if (ViewModel.RelayConfig.ScanServerId == Convert.ToInt32(dr["ASID"])) { %>selected="selected" <% } %>><%: dr["ServerName"]%></option>
                        <% } %>
                    </select>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <div>
                   <span><%=General.Language(858) %></span>
                </div>
            </td>
            <td>
                <div>
                    <select name="ScheduleId" id="ScheduleId">
                        <% foreach (DataRow row in this.ViewModel.Schedules.Rows)
                            {
                        %>
                        <option value="<%: row["scheduleid"] %>" <% if(ViewModel.Schedule != null) { if(ViewModel.Schedule.ScheduleId == (int)row["scheduleid"]) { %>selected="selected" <% } } %>><%: row["Name"]%></option>
                        <% } %>
                    </select>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2"><%=General.Language(1095) %></td>
            <td>
                <input type="number" min="1" step="0" id="txtMaxAge" value="<%: ViewModel.RelayConfig.MaxAge %>" style="width:350px;" />
            </td>
        </tr>
        <tr>
            <td colspan="2"><%=General.Language("Event log tracking")%></td>
            <td>
                <input type="checkbox" id="chkEventTracking" <% if(ViewModel.RelayConfig.EventTracking) { Response.Write("checked"); } %> />
            </td>
        </tr>
        <tr>
            <td colspan="3"><p><%=General.Language("Advanced settings")%></p></td>
        </tr>
        <tr>
            <td><div style="visibility: hidden; margin-right: 1px;">|</div></td>
            <td colspan="2">
                <%=General.Language("Use dynamic scan server configuration when possible")%>
                <input type="checkbox" id="chkAllowEchoRelayServiceScanServerConfiguration" <% if(ViewModel.Config.EchoSettings.AllowEchoRelayServiceScanServerConfiguration) { Response.Write("checked"); } %> />
                <img title="<%= General.Language("Allow Echo Relay Service to get its scan server configuration from the dashboard for all credentials related to it.\n\nWarning: while this setting is enabled, changes to scan server configuration in this remote service configuration are overwritten by the dashboard.") %>" src="<%= LS.General.PathPrefix() %>images/questionsmall.png" title="<%=General.Language(56) %>"/>
            </td>
        </tr>
    </table>
</form>
