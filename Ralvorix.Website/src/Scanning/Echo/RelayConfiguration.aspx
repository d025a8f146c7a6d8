<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="RelayConfiguration.aspx.cs" Inherits="Scanning_Echo_RemoteServiceConfiguration" Title="" EnableViewState="false" %>

<asp:Content ID="Content2" ContentPlaceHolderID="HeadContent" runat="server">
    <link rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/echo.css?<%: LS.General.GetWebversion(false) %>">
    <style type="text/css">
        .disabledbutton {
            pointer-events: none;
            opacity: 0.4;
        }

        #contentSite {
            margin-left: <%:LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 210%>px;
        }
    </style>
    <script type="text/javascript">

        function featureNotAllowed() {
            <% if (!License.HasAccessToFeatures()) { %>
            CustomAlert("This feature is disabled for your license type.", "Warning", "warning");
            <% } else {
            %> return true; <%
        } %>
        }
        var pollingValidation = false;

        $(document).ready(function () {
            <% if (!License.HasAccessToFeatures()) { %>
            $("#legacyDiv").addClass("disabledbutton");
            <% } %>




            $("#navigationLeft a#echoremoteconfig").addClass('active');
            if ($('#enableRelay').prop('checked'))
                window.pollingRelay = setTimeout(pollValidation, 15000);
        });

        $(document).on('change', '#enableRelay', function (e) {
            if (featureNotAllowed()) {
                var enabled = $(this).is(":checked");
                $.post('<%= LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=EnableRelay&enabled=' + enabled, function () {
                    startRelayPolling();
                });
            }
        });

        $(document).on('change', '#echoCommunicationServer', function (e) {
            if (featureNotAllowed()) {
                var server = $(this).val();
                $.post('<%= LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=ChangeRelayCommunicationServer&server=' + server, function () {
                    startRelayPolling();
                });
            }
        });

        $(document).on('click', '#overrideLink', function () {
            CustomConfirmdialog('If you proceed the other installation using your license key will no longer have access to the relay server. Are you sure?', function (cont) {
                if (cont) {
                    $("#relayWaitMessage").show();
                    $("#relayErrorMessageBlock").hide();
                    $("#relayErrorMessage").text("");
                    $("#overrideMessage").hide();
                    $("#echoSuccessMessage").hide();
                    $.post('<%= LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=OverrideRelayAccess');
                }
                else return false;
            });
        });

        function startRelayPolling() {
            $('#enableRelay').attr('disabled', true);
            if ($('#enableRelay').prop('checked')) {
                if (!pollingValidation) {
                    clearTimeout(window.pollingRelay);
                    pollValidation();
                }
            } else {
                $("#relayWaitMessage").hide();
                $("#overrideMessage").hide();
                $("#relayErrorMessageBlock").hide();
                $("#relayErrorMessage").text("");
                $("#echoSuccessMessage").hide();
            }
        }

        function pollValidation() {
            pollingValidation = true;
            $.post('<%= LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=GetRelayStatus', function (data) {
                data = JSON.parse(data);

                $("#enableRelay").prop("checked", data.ReturnValues.enabled);

                var kbText = " Review <a href='https://www.product-help.example/knowledgebase/the-relay-could-not-be-contacted/' target='_blank'>this knowledge base article</a> for troubleshooting tips.";
                var requestingValidation = data.ReturnValues.requestValidation || data.ReturnValues.requestOverride || data.ReturnValues.overrideAvailable;

                //error
                if (!data.ReturnValues.relayErrorMessage || !requestingValidation) {
                    $("#relayErrorMessageBlock").hide();
                } else {
                    $("#relayErrorMessage").html(data.ReturnValues.relayErrorMessage + kbText);
                    $("#relayErrorMessageBlock").show();
                }

                //wait
                if ((data.ReturnValues.requestValidation || data.ReturnValues.requestOverride) && !data.ReturnValues.relayErrorMessage) {
                    $("#relayWaitMessage").show();
                } else {
                    $("#relayWaitMessage").hide();
                }

                //override
                if (data.ReturnValues.overrideAvailable && data.ReturnValues.relayErrorMessage) {
                    $("#overrideMessage").show();
                } else {
                    $("#overrideMessage").hide();
                }

                //success
                if (!requestingValidation && $('#enableRelay').prop('checked')) {
                    $("#echoSuccessMessage span").text(data.ReturnValues.relayErrorMessage);
                    $("#echoSuccessMessage").show();
                } else {
                    $("#echoSuccessMessage").hide();
                }

                if (data.ReturnValues.agentKey) {
                    $("#agentKey").text(data.ReturnValues.agentKey);
                }

                if ((data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage && data.ReturnValues.relayErrorMessage.indexOf("granted") == -1)
                    || (!data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage)) {
                    $("#echoSuccessMessage").hide();
                    $("#relayErrorMessageBlock").show();
                    $("#relayErrorMessage").html(data.ReturnValues.relayErrorMessage + kbText);
                }

                setTimeout(pollValidation, 15000);
                pollingValidation = false;
                if ($("#relayWaitMessage").css('display') == "none") {
                    $('#enableRelay').attr('disabled', false);
                }

            });
        }
    </script>
    <title>Relay Configuration</title>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
    <div id="relayConfigurationPanel">
        <div class="configbartop" style="padding-left: 15px;" data-cy="scanning-cloudrelayconfigurationtitle">
            Relay Configuration
           
            <a href="https://www.product-help.example/knowledgebase/daltelor/" class="onlinehelp" target="_blank">
                <img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />
                Online Help
            </a>
        </div>

        <div style="margin-left: 10px;">
            <% if (!License.HasAccessToFeatures()) { Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Features.Relay); } %>
        </div>
        <div class="panelBody" style="margin: 25px; font-size: 12px;" id="legacyDiv">
            <div class="infoBlock">
                <table>
                    <tr>
                        <td>
                            <img src="<%= LS.General.PathPrefix() %>images/lightbulb_new.png" alt="info" /></td>
                        <td>The relay service temporarily stores all <b>DalteLor</b> scans that can't be sent directly to your Ralvorix scanningserver. Every 60 minutes the scanningservice will pick up these scans. The relay service is useful for devices that leave your company network.</td>
                    </tr>
                </table>
            </div>
            <div class="panelBody" style="margin: 25px; font-size: 12px;" id="legacyDiv">
                <%  if (ViewModel.RelayConfig != null && !LS.PreviewTrialChecker.IsPreview) { %>

                    <table style="border-spacing: 7px;">
                        <tr>
                            <td style="padding-right: 25px;">Relay Authentication Key</td>
                            <td>
                                <span style="color: slategray; font-style: italic" id="agentKey"><%: (object)ViewModel.RelayConfig.AgentKey ?? "Enable the relay to receive an authentication key."%></span>
                            </td>
                        </tr>
                        <%if (ViewModel.Scanservers.Rows.Count > 1) { %>
                        <tr>
                            <td style="padding-right: 25px;">
                                <label>Relay Synchronization Server</label>
                            </td>
                            <td>
                                <select id="echoCommunicationServer" class="stylish">

                                    <%foreach (System.Data.DataRow row in ViewModel.Scanservers.Rows)
                                        { %>
                                    <option value="<%:row["Servername"]%>" <% if (ViewModel.RelayConfig.ServerName == row["Servername"].ToString())
                                        { %>selected="selected"
                                        <%} %>>
                                        <%:row["Servername"]%>
                                            </option>
                                    <%} %>
                                </select>
                            </td>
                        </tr>
                        <%} %>
                        <tr>
                            <td style="padding-right: 25px;">
                                <label for="enableRelay">Enable Relay Service</label>
                            </td>
                            <td>
                                <input type="checkbox" name="onoffswitch" id="enableRelay" <%if (ViewModel.RelayConfig.Enabled)
                                        { %>checked="checked" <%} %> style="margin: 0" />
                            </td>
                        </tr>
                        <tr>
                            <td style="padding-right: 25px;">Sync Interval</td>
                            <td><span style="color: slategray">60 Minutes</span></td>
                        </tr>
                        <tr>
                            <td colspan="2" style="padding: 0">
                                <div id="relayWaitMessage" style="margin: 9px 0; <%if (!string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || (!ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride))
                                        { %>display: none; <%} %>">
                                    <img src="<%= LS.General.PathPrefix() %>images/loading.gif" alt="loading" width="16" height="16" style="vertical-align: middle; margin-right: 5px;" />
                                    <span style="color: #ff9612; vertical-align: middle">Requesting relay access. This might take a few moments.</span>
                                </div>
                                <div id="relayErrorMessageBlock" style="margin: 9px 0; font-weight: bold; color: tomato; vertical-align: middle; <%if (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || (!ViewModel.RelayConfig.OverrideAvailable && !ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride))
                                        { %>display: none; <%} %>">
                                    <img src="<%= LS.General.PathPrefix() %>images/exclamation-mark.png" width="16" height="16" style="vertical-align: middle" /><span style="margin-left: 7px; vertical-align: middle;" id="relayErrorMessage"><%:ViewModel.RelayConfig.RelayErrorMessage%> Review <a href="https://www.product-help.example/knowledgebase/the-relay-could-not-be-contacted/" target="_blank">this knowledge base article</a> for troubleshooting tips.</span>
                                </div>
                                <div id="overrideMessage" style="margin: 9px 0; <%if (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.OverrideAvailable)
                                        { %>display: none; <%} %>">
                                    <span style="vertical-align: middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/swap.png" width="16" height="16" style="vertical-align: middle" /><a id="overrideLink" style="color: #0084B4; vertical-align: middle; margin-left: 7px; cursor: pointer">Override Relay Access</a></span>
                                </div>
                                <div id="echoSuccessMessage" style="margin: 9px 0; <%if (!ViewModel.RelayConfig.Enabled
                                        || string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage)
                                        || !ViewModel.RelayConfig.RelayErrorMessage.Contains("granted")
                                        || ViewModel.RelayConfig.OverrideAvailable || ViewModel.RelayConfig.RequestValidation || ViewModel.RelayConfig.RequestOverride)
                                        { %>display: none; <%} %>">
                                    <img src="<%= LS.General.PathPrefix() %>images/check-circle.png" width="16" height="16" style="vertical-align: middle; margin-right: 5px;" />
                                    <span style="vertical-align: middle; color: #11aa11;"><%:ViewModel.RelayConfig.RelayErrorMessage%></span>
                                </div>
                            </td>
                        </tr>
                    </table>
            <% } else if (LS.PreviewTrialChecker.IsPreview) { %> 
                Relay configuration cannot be manipulated in preview.
            <% } else { %> 
                No relay configuration found to display.
            <% } %>
            </div>
        </div>
    </div>
</asp:Content>
