<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ServerOptionsActions.aspx.cs" Inherits="configuration_ServerOptions_ServerOptionsActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% if (!IsPostBack && Action == "addautoupdatefetcher") { %>
<style type="text/css">
    #DialogLoader {
        overflow-x: hidden;
    }
    .ui-dialog .customDialogButton {
        color: #ffffff;
        background: #0571A6;
        border: solid 1px #045A8B;
        color: #FFFFFF;
        border-radius: 3px 3px 3px 3px;
        font-size: 12px;
        line-height: 1.35;
        font-weight: 700;
    }
    .ui-dialog .ui-dialog-buttonset {
        float: left;
        width: 500px;
    }
        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }
        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }
</style>

<form id="FetcherForm" runat="server" class="frmConfigPopup">
    <table>
        <tr>
            <td>Which server would you like to use as your update fetcher?
                    <br />
                <br />
            </td>
        </tr>
        <tr>
            <td>This server will retrieve the updates online and place them in your local<br />
                database, where other scan servers can also retrieve them.
                    <br />
                <br />
            </td>
        </tr>
        <tr>
            <td>
                <select name="Fetcher" id="Fetcher" style="width: 250px;" class="required">
                    <% foreach (LS.Models.ScanServer fetcher in Fetchers) { %>
                    <option value="<%: fetcher.ServerName %>" <% if (fetcher.IsAutoUpdateFetcher) { %>
                        selected <% } %>><%= Server.HtmlEncode(fetcher.ServerName) %>
                    </option>
                    <% } %>
                </select>
            </td>
        </tr>
        <tr>
            <td></td>
        </tr>
    </table>
</form>
<% } %><% if (!IsPostBack && Action == "autoupdateinstallupdates") { %>
    <style type="text/css">
        #DialogLoader {
            overflow-x: hidden;
        }
        .ui-dialog .customDialogButton {
            color: #ffffff;
            background: #0571A6;
            border: solid 1px #045A8B;
            color: #FFFFFF;
            border-radius: 3px 3px 3px 3px;
            font-size: 12px;
            line-height: 1.35;
            font-weight: 700;
        }
        .ui-dialog .ui-dialog-buttonset {
            float: left;
            width: 500px;
        }
        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }
        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }
        #manualUpdateForm > table {
            width: 480px;
        }
    </style>

    <form id="manualUpdateForm" runat="server" class="frmConfigPopup">
        <table>
            <tr>
                <td>Are you sure you want to install Ralvorix version <%: Version %> on scan server <%: CurrentServerName %> right now?
                    <br />
                    <br />
                </td>
            </tr>
            <% if (ScanServerCount > 1) { %>
                <tr>
                    <td>
                        <table>
                            <tr>
                                <td>
                                    <input type="checkbox" id="chkManuallyUpdateAllServers" name="chkManuallyUpdateAllServers"/>
                                </td>
                                <td>
                                    <label for="chkManuallyUpdateAllServers">Install available updates on all <%= ScanServerCount %> scan servers.</label>
                                </td>
                            </tr>
                        </table>
                        <br />
                    </td>
                </tr>
            <% } %>
        </table>
    </form>
<% } %><% if (!IsPostBack && Action == "autoupdatemaintenanceperiod") { %>
<style type="text/css">
    #DialogLoader {
        overflow-x: hidden;
    }
    .ui-dialog .customDialogButton {
        color: #ffffff;
        background: #0571A6;
        border: solid 1px #045A8B;
        color: #FFFFFF;
        border-radius: 3px 3px 3px 3px;
        font-size: 12px;
        line-height: 1.35;
        font-weight: 700;
    }
    .ui-dialog .ui-dialog-buttonset {
        float: left;
        width: 590px;
    }
        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }
        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }
    .licenseWarning {
        width: 570px;
    }
</style>

<script type="text/javascript">
    $(document).ready(function () {
        parsePeriodDateChange();
    });
    $(document).off('click', '#maintenancePeriodFrm .time');
    $(document).on('click', '#maintenancePeriodFrm .time', function () {
        if (!$(this).hasClass('hasDatepicker')) {
            $(this).LSTimePicker();
            $(this).trigger('focus');
        }
    });

    $(document).off('change keyup', '#maintenancePeriodFrm .time');
    $(document).on('change keyup', '#maintenancePeriodFrm .time', function () {
        parsePeriodDateChange();
    });
    function parsePeriodDateChange() {
        var startTimeVal = $('#txtMaintenancePeriodeStart').val().split(':');
        var endTimeVal = $('#txtMaintenancePeriodeEnd').val().split(':');
        var startTime = startTimeVal.length === 1 ? 0 : parseInt(startTimeVal[0]) * 60 + parseInt(startTimeVal[1]);
        var endTime = endTimeVal.length === 1 ? 0 : parseInt(endTimeVal[0]) * 60 + parseInt(endTimeVal[1]);
        var timeDiff = (endTime === startTime) ? 0 : (endTime > startTime ? (endTime - startTime) : (24 * 60 - startTime + endTime));
        if ($('#txtMaintenancePeriodeStart').val().length !== 5 || $('#txtMaintenancePeriodeEnd').val().length !== 5 || startTimeVal.length === 1 || endTimeVal.length === 1 || timeDiff < 60) {
            $('#lblMaintenanceTotalTimeError').show();
            $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass("ui-state-disabled").prop("disabled", true);
            $('#lblMaintenanceTotalTime').hide();
        }
        else {
            var hours = Math.floor(timeDiff / 60);
            var minutes = timeDiff % 60;
            $('#lblMaintenanceTotalTimeError').hide();
            $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass("ui-state-disabled").prop("disabled", false);
            $('#lblMaintenanceTotalTime').html("The maintenance period is configured to last " + hours + " hour(s) " + minutes + " minute(s).").show();
        }
    }
</script>

<form id="maintenancePeriodFrm" runat="server" class="frmConfigPopup">
    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 41); %><br />
    
    <table>
        <tr>
            <td>The maintenance period will take place every day from</td>
            <td>
                <input type="text" id="txtMaintenancePeriodeStart" name="txtMaintenancePeriodeStart" class="time" style="width: 60px;" value="<%: AutoUpdateMaintenanceWindow.StartToString %>"/>
            </td>
            <td>to</td>
            <td>
                <input type="text" id="txtMaintenancePeriodeEnd" name="txtMaintenancePeriodeEnd" class="time" style="width: 60px;" value="<%: AutoUpdateMaintenanceWindow.EndToString %>"/>
            </td>
            <td>(database time).</td>
        </tr>
    </table>
    <br />
    <label id="lblMaintenanceTotalTimeError" class="verror">Please select a period of at least one hour.</label>
    <label id="lblMaintenanceTotalTime" style="color: #808080;"></label>
    <br />
    <% if (ScanServerCount > 1) { %>
        <br />
        <table style="margin-left: -5px;">
            <tr>
                <td>
                    <input type="checkbox" id="chkAllServers" name="chkAllServers"/>
                </td>
                <td>
                    <label id="lblScanServerCount" for="chkAllServers">Apply the same maintenance period to all <%: ScanServerCount %> scan servers.</label>
                </td>
            </tr>
        </table>
        <br />
    <% } %></form>
<% } %><% if (Request["action"] == "checkwarrantyprerequisites" && !IsPostBack) { %><% if (ServiceDown) { %>
        <script type="text/javascript">
            $(document).ready(function () {
                CustomAlert('Scanserver <%= System.Web.HttpUtility.JavaScriptStringEncode(Server.HtmlEncode(ServerName)) %> is down.', 'Warning', 'warning');
                $('.ui-dialog .ui-dialog-buttonset #dialogCancel').trigger('click');
            });
        </script>
    <% return; } %>
        <script type="text/javascript">
            var checkWarrantyPrerequisiteResultsTimeout;

            $(document).ready(function () {
                $('.ui-dialog .ui-dialog-buttonset #dialogOK').addClass('ui-state-disabled').attr('disabled', 'disabled');
                <% if (WarrantyTracker != null) { %>
                    $('.ui-dialog .ui-dialog-buttonset #dialogOK').hide();
                    $('.ui-dialog .ui-dialog-buttonset #dialogOK').after('<button id="confirmButton" class="ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only" role="button"><span class="ui-button-text">Yes</span></button>');
                    $('.ui-dialog .ui-dialog-buttonset #dialogCancel span').text('No');
                <% } else { %>
                    startWarrantyPrerequisiteChecks();
                <% } %>
            });

            $(document).off('click', '.ui-dialog .ui-dialog-buttonset #confirmButton');
            $(document).on('click', '.ui-dialog .ui-dialog-buttonset #confirmButton', function (e) {
                e.preventDefault();
                $('#warrantyServerConfirmPane').hide();
                $('#warrantyPrerequisitesPane').show();
                $('.ui-dialog .ui-dialog-buttonset #dialogCancel span').text('Cancel');
                $(this).hide();
                $('.ui-dialog .ui-dialog-buttonset #dialogOK').show();
                startWarrantyPrerequisiteChecks();
            });

            function startWarrantyPrerequisiteChecks() {
                $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=startwarrantyprerequisitechecks', { servername: '<%= System.Web.HttpUtility.JavaScriptStringEncode(ServerName) %>' }, function (data) {
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                    }
                    else {
                        checkWarrantyPrerequisiteResultsTimeout = setTimeout(function () { checkWarrantyPrerequisiteResults(); }, 5000);
                    }
                });
            }

            function checkWarrantyPrerequisiteResults() {
                $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=checkwarrantyprerequisiteresults', { servername: '<%= System.Web.HttpUtility.JavaScriptStringEncode(ServerName) %>' }, function (data) {
                    data = JSON.parse(data);
                    if (!data.Error) {
                        if ($('#checkWarrantyPrerequisitesForm').length > 0) {
                            if (data.ReturnValue === '0') {
                                $('#checkWarrantyPrerequisitesForm .prerequisiteVerifying').hide();
                                $('#checkWarrantyPrerequisitesForm .prerequisiteSuccess').show();
                                $('#checkWarrantyPrerequisitesForm #warrantyPrerequisiteSuccess').show();
                                $('.ui-dialog .ui-dialog-buttonset #dialogOK').removeClass('ui-state-disabled').removeAttr('disabled');
                            }
                            else if (data.ReturnValue === '1') {
                                $('#checkWarrantyPrerequisitesForm .prerequisiteVerifying').hide();
                                $('#checkWarrantyPrerequisitesForm .prerequisiteFailure').show();
                                $('#checkWarrantyPrerequisitesForm #warrantyPrerequisiteError').show();
                            }
                            else {
                                checkWarrantyPrerequisiteResultsTimeout = setTimeout(function () { checkWarrantyPrerequisiteResults(); }, 5000);
                            }
                        }
                    }
                    else {
                        CustomAlert(data.Emsg, 'Error', 'error');
                    }
                });
            }
        </script>
        <form id="checkWarrantyPrerequisitesForm" runat="server" class="frmConfigPopup" style="width: 470px;">
            <% if (WarrantyTracker != null) { %>
                <div id="warrantyServerConfirmPane">
                    Are you sure you want to change the scanserver tracking warranty to <b><%: ServerName %></b> (currently done by <b><%: WarrantyTracker.ServerName %></b>)? This requires <b><%: ServerName %></b> to have an Internet connection to the manufacturer warranty source locations.
                </div>
            <% } %>
            <div id="warrantyPrerequisitesPane" <% if (WarrantyTracker != null) { %>style="display: none;"<% } %>>
                <div id="warrantyPrerequisiteError" style="color: #ff0000; font-weight: bold; display: none;">
                    <p>
                        Scanserver <b><%: ServerName %></b> cannot connect to the online manufacturer warranty source.
                    </p>
                    <% if (WarrantyTracker != null) { %>
                        <p>
                            Keeping <b><%: WarrantyTracker.ServerName %></b> as the scanserver to track warranty.
                        </p>
                    <% } %>
                </div>
                <p id="warrantyPrerequisiteSuccess" style="color: #43A047; font-weight: bold; display: none;">
                    Scanserver <b><%: ServerName %></b> can connect to the online manufacturer warranty source.
                </p>
                <table cellspacing="0" cellpadding="0" style="margin-left: -19px; width: 500px;">
                    <tbody>
                        <tr class="ne">
                            <td style="padding: 10px 20px; width: 100%;">
                                <b>Checking Internet connection</b>
                            </td>
                            <td style="padding: 10px;">
                                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>img/spinner.gif" class="prerequisiteVerifying"/>
                                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/check-circle.png" class="prerequisiteSuccess" style="display: none;"/>
                                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/cross-circle.png" class="prerequisiteFailure" style="display: none;"/>
                            </td>
                        </tr>
                    </tbody>
                </table>
            </div>
        </form>
    <% } %>
