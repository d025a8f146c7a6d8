<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LdapConfigurationsActions.aspx.cs" Inherits="Scanning_ScanningMethods_LdapConfigurationsActions" EnableViewState="false" %>
<%@ Import Namespace="System.Linq" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && (Request["action"] == "addLdapConfig" || Request["action"] == "editLdapConfig"))
    { %>
    <style type="text/css">
        #addEditLdapConfigFrm td {
            vertical-align: top;
        }
        #addEditLdapConfigFrm label {
            white-space: nowrap;
        }
        #addEditLdapConfigFrm input[type="text"], #addEditLdapConfigFrm textarea {
            width: 250px;
        }
        #addEditLdapConfigFrm textarea {
            height: 100px;
        }
        #addEditLdapConfigFrm input[type="number"] {
            width: 75px;
        }
    </style>
    <script type="text/javascript">
        $(document).off('change', '#ldapConfigLdapEnabled');
        $(document).on('change', '#ldapConfigLdapEnabled', function () {
            if ($(this).prop('checked')) {
                $('#ldapConfigLdapPort').removeAttr('disabled');
                if ($('#ldapConfigLdapPort').val() === '') {
                    $('#ldapConfigLdapPort').val('<%: 389 %>');
                }
            }
            else {
                $('#ldapConfigLdapPort').attr('disabled', 'disabled');
            }
        });

        $(document).off('change', '#ldapConfigLdapsEnabled');
        $(document).on('change', '#ldapConfigLdapsEnabled', function () {
            if ($(this).prop('checked')) {
                $('#ldapConfigLdapsPort').removeAttr('disabled');
                if ($('#ldapConfigLdapsPort').val() === '') {
                    $('#ldapConfigLdapsPort').val('<%: 636 %>');
                }
            }
            else {
                $('#ldapConfigLdapsPort').attr('disabled', 'disabled');
            }
        });

        $(document).off('change', '#chooseLdapScanningServers input:not("#isGlobal")');
        $(document).on('change', '#chooseLdapScanningServers input:not("#isGlobal")', function () {
            if ($(this).prop('checked')) $(this).parent().parent().css("background", "lightblue");
            else $(this).parent().parent().css("background", "none");

            if ($('#chooseLdapScanningServers input:not("#isGlobal"):not(:checked)').length === 0) $('#chooseLdapScanningServers #isGlobal').prop('checked', true);
            else $('#chooseLdapScanningServers #isGlobal').prop('checked', false);
        });

        $(document).off('change', '#chooseLdapScanningServers #isGlobal');
        $(document).on('change', '#chooseLdapScanningServers #isGlobal', function () {
            if ($(this).prop('checked')) $('#chooseLdapScanningServers input:not("#isGlobal")').prop('checked', true).parent().parent().css("background", "lightblue");
            else $('#chooseLdapScanningServers input:not("#isGlobal")').prop('checked', false).parent().parent().css("background", "none");
        });
    </script>
    <form id="addEditLdapConfigFrm" runat="server">
        <% bool allDomains = Request["action"] == "editLdapConfig" && string.IsNullOrEmpty(Configuration.Dns) && string.IsNullOrEmpty(Configuration.Netbios); %>
        <table cellpadding="3" cellspacing="1" style="margin-top: 10px; margin-left: 10px; float: left; margin-right: 15px; padding-right: 10px; <% if (!allDomains && AsServerNames.Count() > 1) { %>border-right: solid 1px #dddddd;<% } %>">
            <tr>
                <td><label for="ldapConfigDns">Domain DNS name:</label></td>
                <td>
                    <% if (allDomains) { %>
                        All domains
                    <% } else { %>
                        <input type="text" id="ldapConfigDns" name="ldapConfigDns" class="stylish required nospecialsigns" maxlength="150" value="<%: Configuration.Dns %>"/>
                    <% } %>
                </td>
            </tr>
            <tr>
                <td><label for="ldapConfigNetbios">Domain NetBIOS name:</label></td>
                <td>
                    <% if (allDomains) { %>
                        All domains
                    <% } else { %>
                        <input type="text" id="ldapConfigNetbios" name="ldapConfigNetbios" class="stylish required netbios nospecialsigns" maxlength="15" value="<%: Configuration.Netbios %>"/>
                    <% } %>
                </td>
            </tr>
            <tr>
                <td><label for="ldapConfigDescription">Description:</label></td>
                <td>
                    <% if (allDomains) { %><%: Configuration.Description %>
                    <% } else { %>
                        <textarea type="text" id="ldapConfigDescription" name="ldapConfigDescription" class="stylish nospecialsigns" maxlength="4000"><%: Configuration.Description %></textarea>
                    <% } %>
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ldapConfigLdapEnabled" name="ldapConfigLdapEnabled" 
                        <% if (Configuration.LdapPort.HasValue) { %>checked="checked"<% } %>/>
                    <label for="ldapConfigLdapEnabled">Use LDAP over port:</label></td>
                <td>
                    <input type="number" id="ldapConfigLdapPort" name="ldapConfigLdapPort" class="stylish required" maxlength="9"
                        <% if (Configuration.LdapPort.HasValue) { %>
                            value="<%: Configuration.LdapPort.Value %>"
                        <% } else { %>
                            value="<%: 389 %>" disabled="disabled"
                        <% } %>
                    />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="ldapConfigLdapsEnabled" name="ldapConfigLdapsEnabled" 
                    <% if (Configuration.LdapsPort.HasValue) { %>checked="checked"<% } %>/>
                    <label for="ldapConfigLdapsEnabled">Use LDAPS over port:</label></td>
                <td>
                    <input type="number" id="ldapConfigLdapsPort" name="ldapConfigLdapsPort" class="stylish required" maxlength="9"
                        <% if (Configuration.LdapsPort.HasValue) { %>
                            value="<%: Configuration.LdapsPort.Value %>"
                        <% } else { %>
                            value="<%: 636 %>" disabled="disabled"
                        <% } %>
                    />
                </td>
            </tr>
        </table>

        <% if (!allDomains) {
               if (AsServerNames.Count() > 1) { %>
                <table style="float: left; margin-top: 10px; margin-right: 15px; border-collapse: collapse;" id="chooseLdapScanningServers">
                    <tr>
                        <td style="vertical-align: top;"><label>Scan servers</label></td>
                        <td style="vertical-align: top;">
                            <table>
                                <tr>
                                    <td style="vertical-align: top;"><input type="checkbox" name="isGlobal" id="isGlobal" style="margin-top: 2px;"></td>
                                    <td style="vertical-align: top;"><label for="isGlobal">All</label></td>
                                </tr>
                            </table>
                            <div style="max-height: 220px; overflow-y: auto; overflow-x: hidden; width: 210px; border:1px solid #DFDFDF;">
                                <table style="margin-left: 10px; border-collapse: collapse;">
                                    <% foreach (string serverName in AsServerNames) {
                                           bool isSelected = serverName.Equals(Request["Servername"], StringComparison.InvariantCultureIgnoreCase)
                                               || Configuration.ServerNames.Any(x => x.Equals(serverName, StringComparison.InvariantCultureIgnoreCase)); %> 
                                        <tr <% if (isSelected) { %>style="background: lightblue;"<% } %>>
                                            <td style="vertical-align: top;">
                                                <input type="checkbox" name="server<%: serverName %>" id="server<%: serverName %>" style="margin-top: 2px;" <% if (isSelected) { %>checked="checked"<% } %>/>
                                            </td>
                                            <td style="vertical-align: top;"><label for="server<%: serverName %>"><%: serverName %></label></td>
                                        </tr>
                                    <% } %>
                                </table>
                            </div>
                        </td>
                    </tr>
                </table>
            <% } else { %>
                <input type="hidden" value="on" name="server<%: Request["Servername"] %>" id="server<%: Request["Servername"] %>"/>
            <% }
           } %>
        <input type="hidden" value="<%: Configuration.LdapId %>" name="editldapid" id="editldapid"/>
        <input type="hidden" value="<%: Request["Servername"] %>" name="addeditservername" id="addeditservername"/>
  </form>
<%
        return;
    }
    if (!IsPostBack && Request["action"] == "delLdapConfig")
    { %>
    <script type="text/javascript">
        $(document).ready(function () {
            $('#dialogCancel span').text('No');
        });
    </script>
    <form id="delLdapConfigFrm" runat="server">
        <p>Are you sure you want to delete the LDAP(S) configuration of domain <%: Configuration.Netbios %>?</p>
        <p>If you delete this configuration and the domain is still submitted for scanning, <br />the All Domains configuration will be used for the domain connections instead.</p>
        <input type="hidden" value="<%: Configuration.LdapId %>" name="delldapid" id="delldapid"/>
        <input type="hidden" value="<%: Request["Servername"] %>" name="delservername" id="delservername"/>
    </form>
<%
    } %>
