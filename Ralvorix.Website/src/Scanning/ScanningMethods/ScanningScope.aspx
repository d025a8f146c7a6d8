<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScanningScope.aspx.cs" Inherits="Scanning_ScanningMethods_ScanningScope" EnableViewState="false" %>
<% if (!string.Equals(Request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase))
   { %>
    <div id="scanningScopeConfigBlock" class="configblock" style="margin-top: 15px;">
        <strong>Scanning Scope</strong>
        &nbsp;
        <img align="absmiddle" class="popup" style="cursor: help;" src="<%: LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="hpt||1"/>
        <div class="settingsseparator"></div>
        <table>
            <tr>
                <td>
                    <input type="checkbox" id="ScanDisabledComputers" name="ScanDisabledComputers" data-cy="server-options-saddcomp" <% if (ScanningOptions.ScanDisabledComputers && !ScanningOptions.RemoveDisabledComputers) { %>checked="checked"<% } %><% if (ScanningOptions.RemoveDisabledComputers) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanDisabledComputers">Scan computers that are disabled in on-premises Active Directory.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||2||<%: Request["Server"] %>" />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ScanDisabledUsers" name="ScanDisabledUsers" <% if (ScanningOptions.ScanDisabledUsers && !ScanningOptions.RemoveDisabledUsers) { %>checked="checked"<% } %><% if (ScanningOptions.RemoveDisabledUsers) { %>disabled="disabled"<% } %>/>
                </td>
                <td>
                    <label for="ScanDisabledUsers">Scan users that are disabled in on-premises Active Directory.</label>&nbsp;
                    <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||3||<%: Request["Server"] %>" />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ScanLastLogon" name="ScanLastLogon" <% if (ScanningOptions.ScanLastLogon) { %>checked="checked"<% } %>/>
                </td>
                <td>
                    <label for="ScanLastLogon">Scan LastLogon attribute of users in on-premises Active Directory.</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="RefreshComputerDetails" name="RefreshComputerDetails" <% if (ScanningOptions.RefreshComputerDetails) { %>checked="checked"<% } %>/>
                </td>
                <td>
                    <label for="RefreshComputerDetails">Refresh on-premises Active Directory computer details (OU,description,... ).</label>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="RefreshUserDetails" name="RefreshUserDetails" <% if (ScanningOptions.RefreshUserDetails) { %>checked="checked"<% } %>/>
                </td>
                <td>
                    <label for="RefreshUserDetails">Refresh on-premises Active Directory user details (Department, telephone,... ) in the Ralvorix database.</label>
                </td>
            </tr>
        </table>
        <br class="clear"/>

        <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
           { %>
            <div class="configblock">
                <div class="configbar">Azure Active Directory Scanning Options</div>
            </div>
            <strong>Scanning Scope</strong>
            &nbsp;
            <img align="absmiddle" class="popup" style="cursor: help;" src="<%: LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="hpt||4"/>
            <div class="settingsseparator"></div>
            <table>
                <tr>
                    <td>
                        <input type="checkbox" id="ScanDisabledAzureAdDevices" name="ScanDisabledAzureAdDevices" <% if (ScanningOptions.ScanDisabledAzureAdDevices && !ScanningOptions.RemoveDisabledAzureAdDevices) { %>checked="checked"<% } %><% if (ScanningOptions.RemoveDisabledAzureAdDevices) { %>disabled="disabled"<% } %>/>
                    </td>
                    <td>
                        <label for="ScanDisabledAzureAdDevices">Scan devices that are disabled in Azure Active Directory.</label>&nbsp;
                        <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||5||<%: Request["Server"] %>" />
                    </td>
                </tr>
                <tr>
                    <td>
                        <input type="checkbox" id="ScanDisabledAzureAdUsers" name="ScanDisabledAzureAdUsers" <% if (ScanningOptions.ScanDisabledAzureAdUsers && !ScanningOptions.RemoveDisabledAzureAdUsers) { %>checked="checked"<% } %><% if (ScanningOptions.RemoveDisabledAzureAdUsers) { %>disabled="disabled"<% } %>/>
                    </td>
                    <td>
                        <label for="ScanDisabledAzureAdUsers">Scan users that are disabled in Azure Active Directory.</label>&nbsp;
                        <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||6||<%: Request["Server"] %>" />
                    </td>
                </tr>
                <tr>
                    <td>
                        <input type="checkbox" id="RefreshAzureAdDeviceDetails" name="RefreshAzureAdDeviceDetails" <% if (ScanningOptions.RefreshAzureAdDeviceDetails) { %>checked="checked"<% } %>/>
                    </td>
                    <td>
                        <label for="RefreshAzureAdDeviceDetails">Refresh Azure Active Directory device details (OU, description,... ).</label>
                    </td>
                </tr>
                <tr>
                    <td>
                        <input type="checkbox" id="RefreshAzureAdUserDetails" name="RefreshAzureAdUserDetails" <% if (ScanningOptions.RefreshAzureAdUserDetails) { %>checked="checked"<% } %>/>
                    </td>
                    <td>
                        <label for="RefreshAzureAdUserDetails">Refresh Azure Active Directory user details (Department, telephone,... ).</label>
                    </td>
                </tr>
                <tr>
                    <td>
                        <input class="ConfirmationPopUp" type="checkbox" id="MergeAzureAdDevice" name="MergeAzureAdDevice" <% if (ScanningOptions.MergeAzureAdDevice) { %>checked="checked"<% } %> />
                    </td>
                    <td>
                        <label for="MergeAzureAdDevice">Merge Azure Active Directory devices if they have the same asset name.</label>&nbsp;
                        <img class="popup" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="hpt||8||<%: Request["Server"] %>" />
                    </td>
                </tr>
            </table>
            <br class="clear"/>
        <% } %>
    </div>
<% } %>
