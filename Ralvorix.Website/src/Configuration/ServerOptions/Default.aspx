<%@ Assembly Name="Ralvorix" %>
<%@ Page Title=""  MasterPageFile="~/Configuration/Config.master" ResponseEncoding="utf-8"
    EnableEventValidation="false" Inherits="Configuration_Serveroptions_Default" EnableViewState="false" CodeFile="Default.aspx.cs" %>

<asp:Content ID="HeadContent" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Server Options | Configuration</title>
    <script type="text/javascript">

        var server = "<%=HttpUtility.HtmlEncode(ServerName) %>";
        var fetcher = "<%=HttpUtility.HtmlEncode(Fetcher) %>";
        var autoUpdateHistoryCount = "<%=HttpUtility.HtmlEncode(AutoUpdateHistoryCount)%>";;
        var autoUpdatesEnabled = "<%=HttpUtility.HtmlEncode(AreAutoUpdatesEnabled) %>";
        var firstLoad = true;
        var sourceCheckboxId = ""; 
        var serverCount = "<%=HttpUtility.HtmlEncode(Servers.Count) %>";
        var autoUpdateMaintenancePeriodAsString = "<%=HttpUtility.HtmlEncode(AutoUpdateMaintenancePeriod != null ? AutoUpdateMaintenancePeriod.ToString() : String.Empty) %>";
        
        $(document).ready(function () {
            HideLoading();
            setInterval(pollAutoUpdateChanges, 15000);
            $("#configcont").css("margin-top", (parseInt($("#selectserverd").height()) - 20) + 'px');

            //set menu act
            $("#navigationLeft a#serveroptions").addClass("active");
            $("#serveroptionstblleft a").filter(function () {
                return $(this).text().indexOf(server) >= 0;
            }).first().addClass("active");

            $("#MainContent_MainContent_proxyPassword").prop("value", "*****");
            $("#MainContent_MainContent_proxyPassword").on("focus", function (event) {
                this.value = "";
            });
            
            checkOrcheckboxes();
            chkScanLogBoxes();
            CheckDisabledADOptions();
            CheckDisabledRenameDetection();
            <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                 CheckDisabledAzureAdOptions();
            <% } %>


            if (autoUpdatesEnabled) {
                checkCriticalUpdate();
            }

            pollAutoUpdateChanges();
            toggleDisplayAutoUpdateData();

            var form = $("#<%=Page.Form.ClientID %>");
            form.validate({ errorLabelContainer: "#FrmValError" });

            $(document).on('change', '#<%=Page.Form.ClientID %> input', function (eventObject) {
                if ($(this).parent().hasClass("OR") || $(this).prop("id") == "MainContent_MainContent_DELCOMP") {
                    var id = eventObject.target.id;
                    if ($("#" + id).prop("checked") && (id.indexOf("RM") != -1 || id.indexOf("DEL") != -1 || id.indexOf("EVUptime") != -1
                        || id == "MainContent_MainContent_RemoveNotFoundAzureAdDevices" || id == "MainContent_MainContent_RemoveDisabledAzureAdDevices")) {

                        sourceCheckboxId = id;
                        var text = "Are you sure you want to set this value to remove?";
                        if ($(this).prop("id") == "MainContent_MainContent_DELCOMP") text = "Are you sure you want to set this value to 'Permanently delete'?";

                        CustomConfirmdialog(text, function (data) {
                            if (data) {
                                checkOrcheckboxes();
                                if (sourceCheckboxId === "MainContent_MainContent_RMDICOMP") CheckDisabledADOptions();
                                <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                                    if (sourceCheckboxId === "MainContent_MainContent_RemoveDisabledAzureAdDevices") CheckDisabledAzureAdOptions();
                                <% } %>
                                postform();
                            }
                            else {
                                $("#" + id).prop("checked", false);
                            }
                            sourceCheckboxId = "";
                        });

                    } else {
                        checkOrcheckboxes();
                        if ($(this).prop("id") === "MainContent_MainContent_RMDICOMP" || $(this).prop("id") === "MainContent_MainContent_SADDCOMP") {
                            CheckDisabledADOptions();
                        }
                        <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                            if ($(this).prop("id") === "MainContent_MainContent_RemoveDisabledAzureAdDevices" || $(this).prop("id") === "MainContent_MainContent_ScanDisabledAzureAdDevices") {
                                CheckDisabledAzureAdOptions();
                            }
                        <% } %>
                        
                        postform();
                    }
                } else if ($(this).prop("id") == "MainContent_MainContent_enableProxyAuth" || $(this).prop("id") == "MainContent_MainContent_enableProxy" || $(this).prop("id") == "MainContent_MainContent_NonActiveAssetRadarComp" || $(this).prop("id") == "MainContent_MainContent_DelAssetRadarComp") {
                    checkOrcheckboxes();
                    postform();
                } else if ($(this).prop("id") == "MainContent_MainContent_KEEPSCANLOGS" || $(this).prop("id") == "MainContent_MainContent_DELETESCANLOGS") {
                    chkScanLogBoxes();
                    postform(); 
                } else if ($(this).prop("id") == "MainContent_MainContent_chkinstallnoncriticalupdates") {
                    checkNonCriticalUpdate();
                    pollAutoUpdateChanges();
                    postform();
                } else if ($(this).prop("id") == "MainContent_MainContent_chkinstallcriticalupdates") {
                    checkCriticalUpdate();
                    pollAutoUpdateChanges();
                    postform();
                }
                else if ($(this).prop("id") === "MainContent_MainContent_renamedComputerDetection") {
                    CheckDisabledRenameDetection();
                    postform();
                } else {
                    if ((($(this).prop("id") == "MainContent_MainContent_IPscanThreads" || $(this).prop("id") == "MainContent_MainContent_ConcurrentThreads" || $(this).prop("id") == "MainContent_MainContent_MaxDeploymentThreads") && parseInt($(this).val()) < 1 || $(this).val() == "")) {
                        postform();
                    }
                    else if ($(this).prop("id") == "MainContent_MainContent_Listenport" && (parseInt($(this).val()) < 1 || parseInt($(this).val()) > 65535) || $(this).val() == "") {
                        $(this).val(9524);
                        CustomAlert('The listen port is a number between 1 and 65535.', 'Error', 'error');
                        postform();
                    }
                    else if ($(this).prop("id") == "MainContent_MainContent_RMDICOMP"
                        || $(this).prop("id") == "MainContent_MainContent_SADDCOMP"
                        || $(this).prop('id') == "MainContent_MainContent_SADDUSER"
                        || $(this).prop('id') == "MainContent_MainContent_RMDIUSER") {
                        CheckDisabledADOptions();
                        postform();
                    }
                    else if (<%=HttpUtility.HtmlEncode(Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled.ToString().ToLower())%> 
                        && $(this).prop("id") == "MainContent_MainContent_RemoveDisabledAzureAdDevices"
                        || $(this).prop("id") == "MainContent_MainContent_ScanDisabledAzureAdDevices"
                        || $(this).prop('id') == "MainContent_MainContent_ScanDisabledAzureAdUsers"
                        || $(this).prop('id') == "MainContent_MainContent_RemoveDisabledAzureAdUsers") {
                        
                        CheckDisabledAzureAdOptions();
                        postform();
                        
                    }
                    else if ($(this).prop("id") == "MainContent_MainContent_NumberOfDevicesToSetInterfaceAsUplink") {
                        postform();
                    }
                    else postform();
                }
            });

            function postform() {
                setTimeout(effectivePost, 500);
            }

            function effectivePost() {
                form = $("#<%=Page.Form.ClientID %>");
                form.validate({ errorLabelContainer: "#FrmValError" });
                var isValid = form.valid();
                if (isValid) {// Save Dialog
                    setChksm();
                    var postParams = $("#<%=Page.Form.ClientID %>").serialize();
                    $.post("<%=LS.General.PathPrefix()%>Configuration/ServerOptions/Default.aspx?server=" + server, postParams)
                        .fail(function (data) { CustomAlert(data.responseText, "Error", "error"); })
                        .done(function () {
                            $("#MainContent_MainContent_proxyPassword").prop("value", "*****");
                            $.post("<%=LS.General.PathPrefix()%>Configuration/ServerOptions/ServerOptionsActions.aspx?action=testproxypasshash&servername=" + server, function (data2) {
                                data2 = JSON.parse(data2);
                                if (data2.Error) {
                                    CustomAlert(data2.Emsg, "Error", "error");
                                } else {
                                    if (data2.Emsg == "1") $('#proxyhashtd').html('');
                                    else $('#proxyhashtd').html('<span style="color: #ff0000;">Proxy server password and website hashes don\'t match</span>');
                                }
                            });
                        });
                } else {
                    return false;
                }
            }

            $(".delserver").on("click", function (event) {
                event.preventDefault();
                var element = this;
                var arrayOfErrors = new Array();
                if ($('#disableWarrantyScanning').parent().css('display') !== 'none') {
                    arrayOfErrors.push('<li><a id="gotowarranty" href="#gotoWarrantyTracking">Warranty tracking</a></li>');
                }
                if ($('#disableAssetRecognition').parent().css('display') !== 'none') {
                    arrayOfErrors.push('<li><a id="gotoassetrecognition" href="#gotoAssetRecognition"><%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%></a></li>');
                }
                if (arrayOfErrors.length === 0) {
                    CustomConfirmdialog("Are you sure you want to delete this scan server?",
                        function(data) {
                            if (data) {
                                $.post(element.href,
                                    function(data) {
                                        data = JSON.parse(data);
                                        if (data.Error) {
                                            CustomAlert(data.Emsg, 'Error', 'error');
                                        } 
                                        else window.location = "<%=LS.General.PathPrefix()%>Configuration/ServerOptions/";
                                    }).fail(function(data) {
                                    CustomAlert("An error occurred while removing the scan server from the database", "Error", "error");
                                });
                            }
                        });
                } else {
                    CustomAlert('This server is currently used for <ul>'+arrayOfErrors.join('')+'</ul>');
                }
            });

            $(document).on('click', '#gotoassetrecognition', function () {
                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');
                $('#disableAssetRecognition').effect('highlight', 2000);
            });

            $(document).on('click', '#gotowarranty', function () {
                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');
                $('#disableWarrantyScanning').effect('highlight', 2000);
            });

            $(".POST").on("click", function (event) {
                event.preventDefault();
                var dit = this;

                //show loading
                ShowLoading();
                $.post(dit.href, function (data) {
                    HideLoading(); //hideloading
                    CustomAlert(dit.rel, "Rescan added to queue!", "info");
                }).fail(function (data) {
                    HideLoading(); //hideloading
                    CustomAlert(data.responseText, "Error while saving!", "error");
                });
            });

            $(document).on('click', '#autoupdateinstallupdates', function (e) {
                e.preventDefault();
                $.get('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdateinstallupdates&server=' + server);
            });

            $(document).on('click', '#autoupdatecheckforupdates', function (e) {
                e.preventDefault();
                $(this).attr('disabled');
                $.get('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdatecheckforupdates&server=' + server, pollAutoUpdateChanges);
            });

        });            

        function htmlEncode(str) {
            return String(str)
                .replace(/&/g, '&amp;')
                .replace(/"/g, '&quot;')
                .replace(/'/g, '&#39;')
                .replace(/</g, '&lt;')
                .replace(/>/g, '&gt;');
        }
        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        function CheckDisabledADOptions() {
            $("#MainContent_MainContent_RMDICOMP").prop("checked") ? disableSADDCOMP() : enableSADDCOMP();
            $("#MainContent_MainContent_SADDCOMP").prop("checked") ? disableRMDICOMP() : enableRMDICOMP();
            $("#MainContent_MainContent_RMDIUSER").prop("checked") ? disableSADDUSER() : enableSADDUSER();
            $("#MainContent_MainContent_SADDUSER").prop("checked") ? disableRMDIUSER() : enableRMDIUSER();
            window.firstLoad = false;
        }
        function disableSADDUSER() {
            $('#MainContent_MainContent_SADDUSER').prop('disabled', true);
        }

        function enableSADDUSER() {
            $('#MainContent_MainContent_SADDUSER').prop('disabled', false);
        }

        function disableRMDIUSER() {
            $('#MainContent_MainContent_RMDIUSER').prop('disabled', true);
        }

        function enableRMDIUSER() {
            $('#MainContent_MainContent_RMDIUSER').prop('disabled', false);
        }

        function CheckDisabledAzureAdOptions() {
            $("#MainContent_MainContent_RemoveDisabledAzureAdDevices").prop("checked") ? disableScanDisabledAzureAdDevices() : enableScanDisabledAzureAdDevices();
            $("#MainContent_MainContent_ScanDisabledAzureAdDevices").prop("checked") ? disableRemoveDisabledAzureAdDevices() : enableRemoveDisabledAzureAdDevices();
            $("#MainContent_MainContent_RemoveDisabledAzureAdUsers").prop("checked") ? disableScanDisabledAzureAdUsers() : enableScanDisabledAzureAdUsers();
            $("#MainContent_MainContent_ScanDisabledAzureAdUsers").prop("checked") ? disableRemoveDisabledAzureAdUsers() : enableRemoveDisabledAzureAdUsers();
            window.firstLoad = false;
        }

        function disableScanDisabledAzureAdUsers() {
            $('#MainContent_MainContent_ScanDisabledAzureAdUsers').prop('disabled', true);
        }
        function enableScanDisabledAzureAdUsers() {
            $('#MainContent_MainContent_ScanDisabledAzureAdUsers').prop('disabled', false);
        }

        function disableRemoveDisabledAzureAdUsers() {
            $('#MainContent_MainContent_RemoveDisabledAzureAdUsers').prop('disabled', true);
        }
        function enableRemoveDisabledAzureAdUsers() {
            $('#MainContent_MainContent_RemoveDisabledAzureAdUsers').prop('disabled', false);
        }

        function disableScanDisabledAzureAdDevices() {
            if ($('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('checked')) {
                $('#MainContent_MainContent_ScanDisabledAzureAdDevices').click();
            }

            $('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('disabled', true);
        }

        function enableScanDisabledAzureAdDevices() {
            if (!$('#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive').prop('checked')) {
                $('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('disabled', false);
            }
        }

        function disableRemoveDisabledAzureAdDevices() {
            if ($('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('checked')) {
                $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').click();
            }

            $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('disabled', true);
        }

        function enableRemoveDisabledAzureAdDevices() {
            if (!$('#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive').prop('checked')) {
                $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('disabled', false);
            }
        }

        function CheckDisabledRenameDetection() {
            if (!$('#MainContent_MainContent_renamedComputerDetection').prop('checked')) {
                $('#MainContent_MainContent_renamedComputerDetectionWithoutMac').prop('checked', false).prop('disabled', true);
            }
            else {
                $('#MainContent_MainContent_renamedComputerDetectionWithoutMac').prop('disabled', false);
            }
        }

        function pollAutoUpdateChanges() {
            if (!fetcher) {
                getFetcher();
            }
            if (autoUpdatesEnabled && fetcher) {
                $('#autoUpdateTablesWrapper').load('<%=LS.General.PathPrefix()%>configuration/ServerOptions/AutoUpdateTables.aspx?server=' + server);
            }
        }
        
        function checkNonCriticalUpdate() {
            if ($('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked')) {
                $('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked', true);
            }

            toggleDisplayAutoUpdateData();
            if (<%=HttpUtility.HtmlEncode(Servers.Count)%> > 1 && (fetcher === null || fetcher === "")) {
                chooseAutoUpdateFetcherPopup();
            }
        }
        function checkCriticalUpdate() {
            if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') === false) {
                $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked', false);
                disableAutoUpdate();
            }
            else if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') === true) {
                toggleDisplayAutoUpdateData();
                if (<%=HttpUtility.HtmlEncode(Servers.Count)%> > 1 && (fetcher === null || fetcher === "")){
                    chooseAutoUpdateFetcherPopup();
                }
            }
        }
        function disableAutoUpdate() {
            fetcher = "";
            autoUpdatesEnabled = false;
            autoUpdateMaintenancePeriodAsString = "";
            toggleDisplayAutoUpdateData();
        }
        function toggleDisplayFetcherData() {
            if ($("#MainContent_MainContent_chkinstallcriticalupdates").prop('checked') && <%=HttpUtility.HtmlEncode(Servers.Count)%> > 1) {
                $('#Fetcher').show();
            } else {
                $('#Fetcher').hide();
            }
        }
        function toggleDisplayAutoUpdateData() {
            if ($("#MainContent_MainContent_chkinstallcriticalupdates").prop('checked')) {
                $('#autoUpdateTablesWrapper').show();
                $('#AutoUpdateMaintenancePeriod').show();
                $('#autoUpdateHistory').show();
                $('#autoUpdateAvailability').show();
                var tbody = $("#autoupdateavailableupdatetable tbody");
                if (tbody.children().length === 0) {
                    $('#autoUpdateAvailable').hide();
                } else {
                    $('#autoUpdateAvailable').show();
                }
            } else {
                $('#autoUpdateTablesWrapper').show();
                $('#autoUpdateAvailability').hide();
                $('#autoupdateavailableupdatetable tbody').empty();
                $('#AutoUpdateMaintenancePeriod').hide();
                if (autoUpdateHistoryCount === 0) {
                     getAutoUpdateHistoryCount();
                }
                if (autoUpdateHistoryCount > 0) {
                    $('#autoUpdateHistory').show();
                } else {
                    $('#autoUpdateHistory').hide();
                }
            }
            toggleDisplayFetcherData();
        }
        function chooseAutoUpdateFetcherPopup() {
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=addautoupdatefetcher&server=' + server, 'Choose Update Fetcher', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                } else {
                    fetcher = data.ReturnValue;
                    $('#lblFetcherDetail').html(fetcher);
                    if (autoUpdateMaintenancePeriodAsString) {
                        setAutoUpdateDetails(false);
                    } else {
                        setAutoUpdateDetails(true);
                    }
                    toggleDisplayFetcherData();
                }
            }, undefined, undefined, undefined, {
                cancelCloseAction: function () {
                    if ($('#dialogCancel').prop('clicked', true)) {
                        $('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked', false);
                        $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked', false);
                        disableAutoUpdate();
                        $.post("<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=cancelautoupdatefetcherpopup");
                    }
                }
            });
        }
        function setAutoUpdateDetails(setDefault) {
            var functionToCall = setDefault ? "setdefaultautoupdatemaintenanceperiod&server=" + server : "getautoupdatemaintenanceperiod&server=" + server;
            $.post("<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=" + functionToCall, function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') || $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked')) {
                        var returnValues = data.ReturnValues;
                        autoUpdateMaintenancePeriodAsString = returnValues["maintenancePeriodAsString"];
                        $('#lblAutoUpdateMaintenancePeriodDetail').html(autoUpdateMaintenancePeriodAsString);
                        $('#lblAutoUpdateMaintenancePeriodDiff').html(returnValues["maintenancePeriodDiffAsString"]);
                        $('#AutoUpdateMaintenancePeriod').show();
                    }
                }
            });
        }
        function getFetcher() {
            $.post("<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=getfetcher", function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    fetcher = data.ReturnValue; 
                }
            });
        }
        function getAutoUpdateHistoryCount() {
            $.post("<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=getautoupdatehistorycount&server=" + server, function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return 0;
                } else {
                    autoUpdateHistoryCount = data.ReturnValue;
                }
            });
        }    

        $(document).on('click', '#autoupdatefetcher', function (e) { 
            e.preventDefault();           
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=addautoupdatefetcher&server=' + server, 'Choose Update Fetcher', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    fetcher = data.ReturnValue; 
                    $('#Fetcher').show();
                    $('#lblFetcherDetail').html(fetcher);
                } 
            });
        });
        $(document).on('click', '#autoupdatemaintenanceperiod', function (e) {
            e.preventDefault();
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdatemaintenanceperiod&server=' + server, 'Auto-update maintenance hours', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    var returnValues = data.ReturnValues;
                    autoUpdateMaintenancePeriodAsString = returnValues["maintenancePeriodAsString"];
                    $('#lblAutoUpdateMaintenancePeriodDetail').html(autoUpdateMaintenancePeriodAsString);
                    $('#lblAutoUpdateMaintenancePeriodDiff').html(returnValues["maintenancePeriodDiffAsString"]);
                    $('#AutoUpdateMaintenancePeriod').show();
                }
            });
       });      
        $(document).on('click', '#autoupdateinstallupdates', function (e) {
           e.preventDefault();
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdateinstallupdates&server=' + server, 'Install Updates', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                }
            });
        });
        $(document).on('click', '#MainContent_MainContent_chkinstallcriticalupdates', function (e) {
            if ($("#MainContent_MainContent_chkinstallcriticalupdates").prop('checked')) {
                autoUpdatesEnabled = true;
                if (serverCount === "1") {
                    if (autoUpdateMaintenancePeriodAsString) {
                        setAutoUpdateDetails(false);
                    } else {
                        setAutoUpdateDetails(true);
                    }
                }
            }
        });
        $(document).on('click', '#MainContent_MainContent_chkinstallnoncriticalupdates', function (e) {
            if ($("#MainContent_MainContent_chkinstallnoncriticalupdates").prop('checked')) {
                $("#MainContent_MainContent_chkinstallnoncriticalupdates").prop('checked', true);
                autoUpdatesEnabled = true;
                if (serverCount === "1") {
                    if (autoUpdateMaintenancePeriodAsString) {
                        setAutoUpdateDetails(false);
                    } else {
                        setAutoUpdateDetails(true);
                    }
                }
            } else {
                $("#MainContent_MainContent_chkinstallnoncriticalupdates").prop('checked', false);
            }
        });

        function checkOrcheckboxes() {

            $("#MainContent_MainContent_RMADCOMP").prop("checked") ? $("#MainContent_MainContent_NAADCOMP").prop('disabled', true) : $("#MainContent_MainContent_NAADCOMP").prop('disabled', false);
            $("#MainContent_MainContent_NAADCOMP").prop("checked") ? $("#MainContent_MainContent_RMADCOMP").prop('disabled', true) : $("#MainContent_MainContent_RMADCOMP").prop('disabled', false);

            $("#MainContent_MainContent_RMDICOMP").prop("checked") ? $("#MainContent_MainContent_NADICOMP").prop('disabled', true) : $("#MainContent_MainContent_NADICOMP").prop('disabled', false);
            $("#MainContent_MainContent_NADICOMP").prop("checked") ? $("#MainContent_MainContent_RMDICOMP").prop('disabled', true) : ($("#MainContent_MainContent_SADDCOMP").prop("checked") ? $("#MainContent_MainContent_RMDICOMP").prop('disabled', true) : $("#MainContent_MainContent_RMDICOMP").prop('disabled', false));

            <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
            $("#MainContent_MainContent_RemoveNotFoundAzureAdDevices").prop("checked")
                ? $("#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive").prop('disabled', true)
                : $("#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive").prop('disabled', false);

            $("#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive").prop("checked")
                ? $("#MainContent_MainContent_RemoveNotFoundAzureAdDevices").prop('disabled', true)
                : $("#MainContent_MainContent_RemoveNotFoundAzureAdDevices").prop('disabled', false);

            $("#MainContent_MainContent_RemoveDisabledAzureAdDevices").prop("checked")
                ? $("#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive").prop('disabled', true)
                : $("#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive").prop('disabled', false);

            $("#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive").prop("checked")
                ? $("#MainContent_MainContent_RemoveDisabledAzureAdDevices").prop('disabled', true)
                : ($("#MainContent_MainContent_ScanDisabledAzureAdDevices").prop("checked")
                    ? $("#MainContent_MainContent_RemoveDisabledAzureAdDevices").prop('disabled', true)
                    : $("#MainContent_MainContent_RemoveDisabledAzureAdDevices").prop('disabled', false));
            <% } %>

            if($('#MainContent_MainContent_enableProxy').prop('checked')) {
                $("#MainContent_MainContent_enableProxyAuth").prop('disabled', false);
            }
            else {
                $("#MainContent_MainContent_enableProxyAuth").prop('checked', false);
                $("#MainContent_MainContent_enableProxyAuth").prop('disabled', true);
            }
            
            if ($("#MainContent_MainContent_enableProxyAuth").prop("checked") ) {
                $("#MainContent_MainContent_proxyLogin").prop('disabled', false);
                $("#MainContent_MainContent_proxyPassword").prop('disabled', false);
                $("#MainContent_MainContent_proxyDomain").prop('disabled', false);
            } else {
                $("#MainContent_MainContent_proxyLogin").prop('disabled', true);
                $("#MainContent_MainContent_proxyPassword").prop('disabled', true);
                $("#MainContent_MainContent_proxyDomain").prop('disabled', true);
                //remove required css
                $("#MainContent_MainContent_proxyLogin").removeClass('verror');
                $("#MainContent_MainContent_proxyPassword").removeClass('verror');
                $("#MainContent_MainContent_proxyDomain").removeClass('verror');
            }

            if ($("#MainContent_MainContent_enableProxy").prop("checked")) {
                $("#MainContent_MainContent_proxyName").prop('disabled', false);
                $("#MainContent_MainContent_proxyPort").prop('disabled', false);
                $("#MainContent_MainContent_ProxyTimeout").prop('disabled', false);
            } else {
                $("#MainContent_MainContent_proxyName").prop('disabled', true);
                $("#MainContent_MainContent_proxyPort").prop('disabled', true);
                $("#MainContent_MainContent_ProxyTimeout").prop('disabled', true);

                $("#MainContent_MainContent_proxyName").removeClass('verror');
                $("#MainContent_MainContent_proxyPort").removeClass('verror');
                $("#MainContent_MainContent_ProxyTimeout").removeClass('verror');
            }

            if ($("#MainContent_MainContent_DelAssetRadarComp").prop("checked")) {
                $("#MainContent_MainContent_DelAssetRadarCompUnknownOnly").prop('disabled', true);
                $("#MainContent_MainContent_DelAssetRadarCompUnknownOnly").prop('checked', false);
            }
            else $("#MainContent_MainContent_DelAssetRadarCompUnknownOnly").prop('disabled', false);

            if ($("#MainContent_MainContent_NonActiveAssetRadarComp").prop("checked")) {
                $("#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly").prop('disabled', true);
                $("#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly").prop('checked', false);
            }
            else $("#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly").prop('disabled', false); 
        }
        
        function chkScanLogBoxes() {
            var checkbox = $("#MainContent_MainContent_KEEPSCANLOGS");
            var deleteChkBox = $("#MainContent_MainContent_DELETESCANLOGS");
            var deleteDaysBox = $("#MainContent_MainContent_KEEPSCANLOGSDAYS");
            
            if (checkbox.prop("checked")) {
                deleteChkBox.prop('disabled', false);
                deleteDaysBox.prop('disabled', false);
            } else {
                deleteChkBox.prop('disabled', true);
                deleteChkBox.prop('checked', false);
                deleteDaysBox.prop('disabled', true);

                deleteDaysBox.removeClass('verror');
            }
            
            if (deleteChkBox.prop("checked")) {
                deleteDaysBox.prop('disabled', false);
            } else {
                deleteDaysBox.prop('disabled', true);
                deleteDaysBox.removeClass('verror');
            }
        }

        function setChksm() {
            $('#chkr').val('<%= System.IO.Path.GetRandomFileName() %>');
            var chksm = $('#chkr').val();
            var chksm2 = '';
            for (var j = 0; j < chksm.length; j++) {
                chksm2 += chksm.charCodeAt(j);
            }
            $('#chksm').val(((chksm2 / 15) + "").replace('.', '').replace(',', '').substring(0, 10));
        }

        function disableSADDCOMP() {
            if ($('#MainContent_MainContent_SADDCOMP').prop('checked')) {
                $('#MainContent_MainContent_SADDCOMP').click();
            }

            $('#MainContent_MainContent_SADDCOMP').prop('disabled', true);
        }

        function enableSADDCOMP() {
            if (!$('#MainContent_MainContent_NADICOMP').prop('checked')) {
                $('#MainContent_MainContent_SADDCOMP').prop('disabled', false);
            }
        }

        function disableRMDICOMP() {
            if ($('#MainContent_MainContent_RMDICOMP').prop('checked')) {
                $('#MainContent_MainContent_RMDICOMP').click();
            }

            $('#MainContent_MainContent_RMDICOMP').prop('disabled', true);
        }

        function enableRMDICOMP() {
            if (!$('#MainContent_MainContent_NADICOMP').prop('checked')) {
                $('#MainContent_MainContent_RMDICOMP').prop('disabled', false);
            }
        }
        
        $(document).on('click', '#disableAssetRecognition', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to disable <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%>?', function (data) {
                if (data) {
                    $.post('<%=LS.General.PathPrefix()%>Prerequisites/PrerequisitesCheck.aspx', { type: '<%=HttpUtility.HtmlEncode((int) LS.Models.Prerequisites.PrerequisiteType.AssetRecognition)%>', servername: '<%=HttpUtility.UrlEncode(ServerName) %>', action: 'disable' }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#disableAssetRecognition').parent().hide();
                            $('#enableAssetRecognition').parent().show();
                            $('#currentRecognitionPerformer').remove();
                        }
                    });
                }
                else return false;
            });
        });
        $(document).on('click', '#enableAssetRecognition', function (e) {
            e.preventDefault();
            StandardDialog('<%=LS.General.PathPrefix()%>Prerequisites/PrerequisitesCheck.aspx?action=checkprerequisites&servername=<%=HttpUtility.UrlEncode(ServerName) %>&type=<%=HttpUtility.HtmlEncode((int) LS.Models.Prerequisites.PrerequisiteType.AssetRecognition)%>', 'Enable <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%> on <%=HttpUtility.HtmlEncode(ServerName)%>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#disableAssetRecognition').parent().show();
                    $('#enableAssetRecognition').parent().hide();
                    $('#currentRecognitionPerformer').remove();
                }
            });
        });

        $(document).on('click', '#disableWarrantyScanning', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to disable warranty tracking?', function (data) {
                if (data) {
                    $.post('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=disablewarrantyscanning', {servername: '<%=HttpUtility.UrlEncode(ServerName) %>'}, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#disableWarrantyScanning').parent().hide();
                            $('#enableWarrantyScanning').parent().show();
                            $('.warrantyAction').attr('disabled', 'disabled');
                            $('#currentWarrantyTracker').remove();
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '#enableWarrantyScanning', function (e) {
            e.preventDefault();
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/ServerOptions/ServerOptionsActions.aspx?action=checkwarrantyprerequisites&servername=<%=HttpUtility.UrlEncode(ServerName) %>', 'Enable warranty tracking on <%=HttpUtility.HtmlEncode(ServerName)%>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#disableWarrantyScanning').parent().show();
                    $('#enableWarrantyScanning').parent().hide();
                    $('.warrantyAction').removeAttr('disabled');
                    $('#currentWarrantyTracker').remove();
                }
            });
        });

    </script>
</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="Server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>
<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img style='float:left;margin-right:5px;' src='<%=LS.General.PathPrefix()%>images/loading.gif' /><div style='float:left;'>Processing ...</div></div>
 
         <% if (Servers.Count > 1)
         { %>
            <div class="scanningblock" style="width: 100%; padding-right: 0;">
            <div id="SelectServerTab" style="margin-left: -9px; margin-top: 0px;width:100%">
                <div class="menubar" id="MainContent_Div1">
                    <div id="menuheader">
                        <div>
                            <div id="selectserverd" style="float: left;">
                                <div style="width: 2px; float: left;">
                                </div>
                                <% foreach (LS.Models.ScanServer Server in Servers)
                                   {
                                       if (string.Equals(Server.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase))
                                       {%>
                                <div style="float: left; margin-bottom: 2px;">
                                    <div style="float: left; margin-left: 4px;">
                                        <img src="<%=LS.General.PathPrefix()%>images/tablw.png" style="border-bottom: 1px solid #FFFFFF;" height="21"
                                            width="3"></div>
                                    <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabbackw.png);
                                        border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;">
                                        <a style="cursor: pointer; margin-left: 2px; margin-right: 2px;" xml:lang="60" class="selected"
                                            href="<%=LS.General.PathPrefix()%>configuration/ServerOptions/Default.aspx?server=<%=HttpUtility.HtmlEncode(Server.ServerName) %>" rel="<%=HttpUtility.HtmlEncode(Server.ServerName) %>">
                                            <span lang="default.aspx?tabID=60">
                                                <%=HttpUtility.HtmlEncode(Server.ServerName)%></span> </a>
                                        <a class="delserver" rel="Delete Server" href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=delserver&server=<%=HttpUtility.HtmlEncode(Server.ServerName) %>" ><img src="../../images/delete.png" width="10" height="10" border="0" style="padding-left: 4px;" /></a>
                                    </div>
                                    <div style="float: left;">
                                        <img src="<%=LS.General.PathPrefix()%>images/tabrw.png" style="border-bottom: 1px solid #FFFFFF;"></div>
                                </div>
                                <%}else{%>
                                <div style="float: left; margin-bottom: 2px;">
                                    <div style="float: left; margin-left: 4px;">
                                        <img src="<%=LS.General.PathPrefix()%>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21"
                                            width="3"></div>
                                    <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabback.png);
                                        border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;">
                                        <a style="cursor: pointer; margin-left: 2px; margin-right: 2px;" xml:lang="63" class="mnu"
                                            href="<%=LS.General.PathPrefix()%>configuration/ServerOptions/Default.aspx?server=<%=HttpUtility.HtmlEncode(Server.ServerName) %>" rel="<%=HttpUtility.HtmlEncode(Server.ServerName) %>">
                                            <span lang="default.aspx?tabID=63">
                                                <%=HttpUtility.HtmlEncode(Server.ServerName)%></span> </a>
                                    </div>
                                    <div style="float: left;">
                                        <img src="<%=LS.General.PathPrefix()%>images/tabr.png" style="border-bottom: 1px solid #cccccc;"></div>
                                </div>
                                <%}
                                   } %>
                            </div>
                        </div>
                        <div class="clearall">
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <br class="clear" />
        <br />
        <%} %>
        <div class="config" id="configcont">
        <div class="configbartop" <% if (Servers.Count > 1)
                          { %>style="border-top: 1px solid #B6B6B6;" <% } %>>
            Asset Cleanup Options <a href="http://www.vendor.example/kb/167/performing-automated-database-cleanups.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <img src="<%=LS.General.PathPrefix()%>images/lightbulb.png" width="16" height="16" align="absbottom" />
        <span style="color: #3300FF">Cleanup actions run when the service starts recurring every
            24 hours.</span><br />
        <br />
        <h3>General</h3>
        <asp:CheckBox ID="MAKEACTIVE" runat="server" Text="Automatically make non-active assets active when they are rescanned." />
        <br class="clear" />
        </div>
        <asp:CheckBox ID="NACOMP" runat="server" Text="Set assets to non-active if not seen in the last" data-cy="server-options-nacomp"/>
        <asp:TextBox ID="NACOMPDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            "  data-cy="server-options-nacomp-days"/>
        <label>
            days.</label>
        <br class="clear" />
        <asp:CheckBox ID="DELCOMP" runat="server" Text="Permanently delete assets not seen in the last" />
        <asp:TextBox ID="DELCOMPDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label>
            days.</label>
        <br class="clear" />

        <h3>Asset Radar</h3>
        <asp:CheckBox ID="NonActiveAssetRadarComp" data-cy="server-options-nonactiveassetradarcomp" runat="server" Text="Set Asset Radar assets to non-active if not seen in the last" />
        <asp:TextBox ID="NonActiveAssetRadarCompDays" data-cy="server-options-nonactiveassetradarcomp-days" runat="server" CssClass="digits required stylish" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will set assets only discovered by Asset Radar (and by no other scanning) of any asset type to non-active" />
        <br class="clear" />
        <asp:CheckBox ID="DelAssetRadarComp" runat="server" Text="Permanently delete Asset Radar assets if not seen in the last" />
        <asp:TextBox ID="DelAssetRadarDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will delete assets only discovered by Asset Radar (and by no other scanning) of any asset type" />
        <br class="clear" />
        <asp:CheckBox ID="NonActiveAssetRadarCompUnknownOnly" runat="server" Text="Set Asset Radar assets of the types 'Unknown' and 'Network device' to non-active if not seen in the last" />
        <asp:TextBox ID="NonActiveAssetRadarCompUnknownOnlyDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Set Asset Radar assets to non-active if not seen in the last x days'" />
        <br class="clear" />
        <asp:CheckBox ID="DelAssetRadarCompUnknownOnly" runat="server" Text="Permanently delete Asset Radar assets of the types 'Unknown' and 'Network device' if not seen in the last" />
        <asp:TextBox ID="DelAssetRadarCompUnknownOnlyDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Permanently delete Asset Radar assets if not seen in the last x days'" />
        <br class="clear" />
    
        <h3>On-premises Active Directory</h3>
        <asp:CheckBox ID="RMADCOMP" runat="server" Text="Remove computers not found in on-premises Active Directory from the Ralvorix database." CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Set computers to non-active if not found in on-premises Active Directory'" />
        <br class="clear" />
        <asp:CheckBox ID="NAADCOMP" runat="server" Text="Set computers to non-active if not found in on-premises Active Directory." CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove computers not found in on-premises Active Directory from the Ralvorix database'" />
        <br class="clear" />
        <asp:CheckBox ID="RMDICOMP" runat="server" Text="<span>Remove computers disabled in on-premises Active Directory from the Ralvorix database.</span>" CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if one of the following incompatible options is enabled: <br/> 'Scan computers that are disabled in on-premises Active Directory' <br /> 'Set computers to non-active if disabled in on-premises Active Directory'" />
        <label ID="DADRMDICOMPWarning" style="display: none; color:gray">This setting conflicts with settings in the On-premises Active Directory Scanning Options ('Scan computers that are disabled in on-premises Active Directory') and settings in the Asset Cleanup Options ('Set computers to non-active if disabled in on-premises Active Directory'). Confirmation will disable both options.</label>
        <br class="clear" />
        <asp:CheckBox ID="NADICOMP" runat="server" Text="Set computers to non-active if disabled in on-premises Active Directory." data-cy="server-options-nadicomp" CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Remove computers disabled in on-premises Active Directory from the Ralvorix database'" />
        <br class="clear" />

        

            <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>

                <!-- Commented out as part of LAN-12995 as Azure AD Device scanning has to be reworked
        <h3>Azure Active Directory</h3>
        <asp:CheckBox ID="RemoveNotFoundAzureAdDevices" runat="server" Text="Remove devices not found in Azure Active Directory from the Ralvorix database." CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Set devices to non-active if not found in Azure Active Directory'" />
        <br class="clear" />
        <asp:CheckBox ID="SetNotFoundAzureAdDevicesToNonActive" runat="server" Text="Set devices to non-active if not found in Azure Active Directory." CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove devices not found in Azure Active Directory from the Ralvorix database'" />
        <br class="clear" />
        <asp:CheckBox ID="RemoveDisabledAzureAdDevices" runat="server" Text="<span>Remove devices disabled in Azure Active Directory from the Ralvorix database.</span>" CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if one of the following incompatible options is enabled: <br/> 'Scan devices that are disabled in Azure Active Directory' <br /> 'Set devices to non-active if disabled in Azure Active Directory'" />
        <label ID="RemoveNonActiveAzureAdDevicesWarning" style="display: none; color:gray">This setting conflicts with settings in the Azure Active Directory Scanning Options ('Scan computers that are disabled in Azure Active Directory') and settings in the Asset Cleanup Options ('Set devices to non-active if disabled in Azure Active Directory'). Confirmation will disable both options.</label>
        <br class="clear" />
        <asp:CheckBox ID="SetDisabledAzureAdDevicesToNonActive" runat="server" Text="Set devices to non-active if disabled in Azure Active Directory." CssClass="OR" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Remove devices disabled in Azure Active Directory from the Ralvorix database'" />
        <br class="clear" /> -->
        <% } %>

        <h3>SCCM</h3>
        <asp:CheckBox ID="DELSCCMCOMP" runat="server" Text="Permanently delete SCCM data not scanned by an SCCM scanning target after" data-cy="server-options-delsccmcomp" />
        <asp:TextBox ID="DELSCCMCOMPDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;"  data-cy="server-options-delsccmcomp-days"/><label> days.</label>

        <div class="configbar">
            User Cleanup Options <a href="http://www.vendor.example/kb/167/performing-automated-database-cleanups.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        
        <h3>On-premises Active Directory</h3>
        <asp:CheckBox ID="RMADUSER" runat="server" Text="Remove users not found in on-premises Active Directory from the Ralvorix database." data-cy="server-options-rmaduser" />
        <br class="clear" />
        <asp:CheckBox ID="RMDIUSER" runat="server" Text="Remove users disabled in on-premises Active Directory from the Ralvorix database." />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in on-premises Active Directory'" />
        <br class="clear" />
        
        <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
            <h3>Azure Active Directory</h3>
            <asp:CheckBox ID="RemoveNotFoundAzureAdUsers" runat="server" Text="Remove users not found in Azure Active Directory from the Ralvorix database." />
            <br class="clear" />
            <asp:CheckBox ID="RemoveDisabledAzureAdUsers" runat="server" Text="Remove users disabled in Azure Active Directory from the Ralvorix database." />
            <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in Azure Active Directory'" />
            <br class="clear" />
        <% } %>

        <div class="configbar">
            History Cleanup Options <a href="http://www.vendor.example/kb/167/performing-automated-database-cleanups.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <asp:CheckBox ID="DELHIST" runat="server" Text="Delete history from all history tables after" data-cy="server-options-delhist" />
        <asp:TextBox ID="DELHISTDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " data-cy="server-options-delhist-days"/><label>
            days.</label>
        <br class="clear" />
        <label>
            Delete eventlog entries after
        </label>
        <asp:TextBox ID="DELEVENTDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " data-cy="server-options-deleventdays" />
        <label>
            days.</label>
        <br class="clear" />
        <label>
            Delete serverlog entries after
        </label>
        <asp:TextBox ID="DELSYSLOGDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label>
            days.</label>
        <br class="clear" />
        <label>
            Delete logon information after
        </label>
        <asp:TextBox ID="DELLOGONINFO" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label>
            days.</label>
        <% if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled) {%>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1Deletes logon information of assets running Windows and Linux." alt=""/>
        <% } %>
       <br class="clear" />

<label>Delete uptime data after</label> 
        <asp:TextBox ID="DELUptimeDays" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label>
            days.</label>

        <br class="clear" />
        <label>Delete deployment logs after</label>
        <asp:TextBox ID="DELDEPLOYMENTLOGDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label> days.</label>

        <br class="clear" />
        <label>Delete configurations logs older than</label>
        <asp:TextBox ID="delconfigurationlogdays" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Ralvorix login logs after</label>
        <asp:TextBox ID="delloginlogdays" runat="server" CssClass="digits required stylish" Style="width: 50px;
            " />
        <label> days.</label>
        
        <br class="clear" />
        <label>Delete performance counter data after</label>
        <asp:TextBox ID="delPerformanceCounterDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" />
        <label> days.</label>
        
        <br class="clear" />
        <label>Delete Windows cluster logs after</label>
        <asp:TextBox ID="delWindowsClusterLogsDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" />
        <label> days.</label>
        
        <br class="clear" />
        <label>Delete Hyper-V logs after</label>
        <asp:TextBox ID="delHyperVLogsDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Asset Radar logs after</label>
        <asp:TextBox ID="DelAssetRadarLogDays" runat="server" CssClass="digits required stylish" Style="width: 50px;" />
    <label> days.</label>
        <br class="clear" />
        <div class="configbar">Scan Logging <a href="http://www.vendor.example/kb/145/enabling-scan-logging.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <table>
            <tr>
                <td>
                    <asp:CheckBox ID="KEEPSCANLOGS" runat="server" Text="Enable scan logging"  data-cy="server-options-keepscanlogs"/>
                </td>
            </tr>
            <tr>
                <td>
                    <asp:CheckBox ID="DELETESCANLOGS" runat="server" Text="Delete scan logs after " />
                    <asp:TextBox ID="KEEPSCANLOGSDAYS" runat="server" CssClass="digits required stylish" Style="width: 50px;
                        " />
                    <label> days</label>
                </td>
            </tr>
        </table>
        <br class="clear" />
        <div class="configbar">Proxy Server</div>
        <table>
            <tbody>
                <tr>
                    <td style="vertical-align: top;" width="16">
                        <img src="<%=LS.General.PathPrefix()%>images/lightbulb.png" width="16" height="16" align="absbottom">
                    </td>
                    <td colspan="2">
                        <div style="color: #3300FF; margin-top: 2px;">
                            <span>The proxy server settings are only relevant for the following features</span>
                            <ul style="margin: 5px 0px 0px 27px; padding: 0px;">
                                <li>AWS cloud scanning</li>
                                <li>Azure Active Directory scanning</li>
                                <li>Chrome OS device scanning</li>
                                <li><%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%></li>
                                <li>Intune scanning</li>
                                <li>Ralvorix local web console: RSS reader widget</li>
                                <li>Ralvorix DalteLor Relay syncing</li>
                                <li><%=HttpUtility.HtmlEncode(Resources.AppRes.Office365product)%> scanning</li>
                                <li>VMware AirWatch scanning</li>
                                <li>Warranty scanning</li>
                            </ul>
                        </div>
                    </td>
                </tr>
            </tbody>
        </table>
        <br class="clear" />
        <table>
            <tr>
                <td colspan="3"><asp:CheckBox ID="enableProxy" runat="server" Text="Enable Proxy Server" data-cy="server-options-enableproxy" /></td>
            </tr>
            <tr>
                <td><label>Proxy server: </label></td>
                <td colspan="2"><asp:TextBox ID="proxyName" CssClass="required stylish" runat="server" MaxLength="100" style="margin-right: 5px" data-cy="server-options-proxyname"></asp:TextBox> </td>
            </tr>
            <tr>
                <td><label>Proxy port: </label></td>
                <td colspan="2"><asp:TextBox ID="proxyPort" CssClass="digits required stylish max65535" runat="server" Width="55px" style="margin-right: 5px" data-cy="server-options-proxyport" ></asp:TextBox></td>
            </tr>
            <tr>
                <td><label>Timeout in seconds: </label></td>
                <td colspan="2"><asp:TextBox ID="ProxyTimeout" CssClass="digits required stylish max1000 min100" runat="server" Width="55px" style="margin-right: 5px"></asp:TextBox></td>
            </tr>

            <tr>
                <td colspan="3"><asp:CheckBox ID="enableProxyAuth" runat="server" Text="Enable Proxy Authorization" data-cy="server-options-enableproxyauth" /></td>
            </tr>            
            <tr>
                <td><label>Username: </label></td>
                <td><asp:TextBox ID="proxyLogin" CssClass="required stylish" runat="server" MaxLength="255" autocomplete="off" style="margin-right: 5px" data-cy="server-options-proxylogin" ></asp:TextBox></td>
                <td></td>
            </tr>            
            <tr>
                <td><label>Password: </label></td>
                <td> <asp:TextBox ID="proxyPassword" CssClass="required stylish" runat="server" MaxLength="500" TextMode="Password" autocomplete="off" style="margin-right: 5px"></asp:TextBox> </td>
                <td id="proxyhashtd"><asp:Literal ID="proxyhash" runat="server"></asp:Literal></td>
            </tr>
            <tr>
                <td> <label>Domain: </label></td>
                <td> <asp:TextBox ID="proxyDomain" runat="server" class="stylish" MaxLength="255" autocomplete="off" style="margin-right: 5px"></asp:TextBox></td>
                <td></td>
            </tr>
        </table>
        <br class="clear" />
    
        <div class="configbar">
            <span><%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%>
                <a href="https://www.vendor.example/knowledgebase/credential-free-device-recognition/" class="onlinehelp" target="_blank">
                    <img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help
                </a>
            </span>
            <span style="top: -88px; display: block; position:relative" id="gotoAssetRecognition"/>
        </div>
        <img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix()%>images/lightbulb.png">
        <span style="color: #3300FF"><%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%> can only be enabled on <strong>one</strong> scanserver.</span>
        <br />
        <br />

        <%
            var recognitionPerformer = Servers.FirstOrDefault(x => x.EnableAssetRecognition != null && x.EnableAssetRecognition.Value);
            var thisServerIsPerformingRecognition = recognitionPerformer != null && string.Equals(recognitionPerformer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase);
        %>

        <div <% if (!thisServerIsPerformingRecognition){%>style="display: none;"<% } %>>
            <div>
                <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/check-circle.png" align="absbottom"/>&nbsp;
                This server is performing <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%>.
            </div>
            <br/>
            <a href="#" id="disableAssetRecognition" class="btn"><img alt="" width="10" height="10" src="<%=LS.General.PathPrefix()%>images/scannow.png" style="padding-top:2px"/>&nbsp;Disable <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%> on this server</a>
        </div>

        <div <% if (thisServerIsPerformingRecognition){%>style="display: none;"<% } %>>
            <div>
                <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/cross-circle.png" align="absbottom"/>&nbsp;
                This server is not performing <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%>. <% if (!thisServerIsPerformingRecognition && recognitionPerformer != null) { %><span id="currentRecognitionPerformer">Currently: <a href="<%=LS.General.PathPrefix()%>Configuration/ServerOptions/Default.aspx?server=<%=HttpUtility.HtmlEncode(recognitionPerformer.ServerName) %>#gotoassetrecognition"><%=HttpUtility.HtmlEncode(recognitionPerformer.ServerName)%></a>.<% } %></span>
            </div>
            <br/>
            <a href="#" id="enableAssetRecognition" class="btn"><img alt="" width="10" height="10" src="<%=LS.General.PathPrefix()%>images/scannow.png" style="padding-top:2px"/>&nbsp;Enable <%=HttpUtility.HtmlEncode(LS.AppRes.AssetRecognition)%> on this server</a>
        </div>

        <br class="clear"/>

        <div class="configbar">
            <span>
                Warranty tracking&nbsp;
                <a href="https://www.vendor.example/knowledgebase/scanning-warranty-information/" class="onlinehelp" target="_blank">
                    <img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help
                </a>
            </span>
            <span style="top: -88px; display: block;position:relative" id="gotoWarrantyTracking"></span>
        </div> 
        <img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix()%>images/lightbulb.png">
        <span style="color: #3300FF">Warranty tracking can only be enabled on <strong>one</strong> scanserver.</span>
        <br />
        <br />
        <% if (!this.HasCloudConfiguration)
            {
                Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.Models.InfoBlockType.Gray + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LifecycleData.InfoBlockId);
            }
        %>
        Warranty tracking connects to the manufacturer website to download asset warranty information.<br />
        If your server doesn't have a direct internet connection you might need to configure a proxy server.
        <br />
        <br class="clear" />
    
        <%
            var warrantyScanningServer = Servers.FirstOrDefault(x => x.EnableWarrantyScanning);
            var thisServerIsWarrantyTracking = warrantyScanningServer != null && string.Equals(warrantyScanningServer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase);
        %>

        <div <% if (!thisServerIsWarrantyTracking){%>style="display: none;"<% } %>>
            <div>
                <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/check-circle.png" align="absbottom"/>&nbsp;
                This server is tracking warranty.
            </div>
            <br/>
            <a href="#" id="disableWarrantyScanning" class="btn"><img alt="" width="10" height="10" src="<%=LS.General.PathPrefix()%>images/scannow.png" style="padding-top:2px"/>&nbsp;Disable warranty tracking on this server</a>
        </div>

        <div <% if (thisServerIsWarrantyTracking){%>style="display: none;"<% } %>>
            <div>
                <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/cross-circle.png" align="absbottom"/>&nbsp;
                This server is not tracking warranty. <% if (!thisServerIsWarrantyTracking && warrantyScanningServer != null) { %><span id="currentWarrantyTracker">Currently: <a href="<%=LS.General.PathPrefix()%>Configuration/ServerOptions/Default.aspx?server=<%=HttpUtility.HtmlEncode(warrantyScanningServer.ServerName) %>"><%=HttpUtility.HtmlEncode(warrantyScanningServer.ServerName)%></a>.<% } %></span>
            </div>
            <br/>
            <a href="#" id="enableWarrantyScanning" class="btn"><img alt="" width="10" height="10" src="<%=LS.General.PathPrefix()%>images/scannow.png" style="padding-top:2px"/>&nbsp;Enable warranty tracking on this server</a>
        </div>

        <br class="clear"/>
        <br />
        <a class="POST btn warrantyAction" rel="All failed warranties are added to the scanqueue." href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanfailedwarranties" <% if(warrantyScanningServer == null) { %>disabled="disabled"<% } %>><img width="10" height="10" style="padding-top:2px" src="<%=LS.General.PathPrefix()%>images/scannow.png">&nbsp;Rescan all failed warranties now</a>
        <br class="clear"/>
        <br />
        <a class="POST btn warrantyAction"  rel="All warranties are added to the scanqueue." href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanallwarranties" <% if(warrantyScanningServer == null) { %>disabled="disabled"<% } %>><img width="10" height="10" style="padding-top:2px" src="<%=LS.General.PathPrefix()%>images/scannow.png">&nbsp;Rescan all assets warranties now</a>
        <br class="clear" />

        <div class="configbar">
            Eventlog scanning <a href="http://www.vendor.example/kb/128/scanning-non-error-events.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix()%>images/lightbulb.png">
        <span style="color: #3300FF">Enabling these options will increase the size of your database
            and might slow down overall performance.</span>
        <br />
        <br class="clear" />
        <asp:CheckBox ID="chkscanevwarning" runat="server" Text="Scan Warning events." data-cy="server-options-chkscanevwarning"/>
        <br class="clear" />
        <asp:CheckBox ID="chkscanevinformation" runat="server" Text="Scan Information events."/>
        <br class="clear" />
        <asp:CheckBox ID="chkscanevsuccess" runat="server" Text="Scan Success audit events."/>
        <br class="clear" />
        <asp:CheckBox ID="chkscanevfailure" runat="server" Text="Scan Failure events."/>
        <br class="clear" />

        

        <div class="configbar">
            Service Options</div>
        <img src="<%=LS.General.PathPrefix()%>images/lightbulb.png" width="16" height="16" align="absbottom" />
        <span style="color: #3300FF">Changing these settings requires a service restart.<br />
        </span>
        <br />
        <table border="0" cellspacing="2" cellpadding="2">
            <tr>
                <td>
                    <strong>
                        <label>
                            Listen port:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox ID="Listenport" runat="server" CssClass="integer stylish" Style="width: 60px;"  data-cy="server-options-listenport"/>
                </td>
            </tr>
            <tr>
                <td>
                    <strong>
                        <label>
                            Computer Threads:</label>
                        &nbsp; </strong>
                </td>
                <td>
                    <asp:TextBox ID="ConcurrentThreads" runat="server" CssClass="integer stylish" Style="width: 60px;" data-cy="server-options-concurrentthreads" />&nbsp;(Number of simultaneous computer scans)
                </td>
            </tr>
            <tr>
                <td>
                    <strong>
                        <label>
                            IP Threads:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox ID="IPscanThreads" runat="server" CssClass="integer stylish" Style="width: 60px;" />&nbsp;(Number of simultaneous IP address scans)
                </td>
            </tr>
                <tr>
                <td>
                    <strong>
                        <label>
                            Deployment Threads:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox ID="MaxDeploymentThreads" runat="server" CssClass="integer stylish" Style="width: 60px;" />&nbsp;(Number of simultaneous deployments)
                </td>
            </tr>
        </table>
        <% if (Servers.Count > 1) { %>
            <br class="clear"/>
            <div>
                <asp:CheckBox ID="UseFileEncryption" runat="server" CssClass="stylish" Text="Use key file on disk to encrypt passwords (More Secure) (Global Option)" data-cy="server-options-usefileencryption"/>
            </div>
        <% } %>

        <div class="configbar">Switch scanning <a href="https://www.vendor.example/knowledgebase/switch-uplink/" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <span>A network interface will be set as an &quot;Uplink&quot; when more than</span>
        <asp:TextBox ID="NumberOfDevicesToSetInterfaceAsUplink" runat="server" CssClass="integer stylish" Style="width: 60px;" data-cy="server-options-numberOfDevicesToSetInterfaceAsUplink" />
        <span>connected devices have been scanned (default 4).</span>
        <br />
        <br class="clear" />
        
        <div class="configbar">Windows renaming detection <a href="http://www.vendor.example/kb/87/windows-rename-detection.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <asp:CheckBox ID="renamedComputerDetection" runat="server" Text="Detect when a Windows computer has been renamed." data-cy="server-options-renamedcomputerdetection"/>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" alt="" width="14" height="14" rel="1This default detection compares MAC address, serial number and model for Windows computers." />
        <br class="clear" />
        <asp:CheckBox ID="renamedComputerDetectionWithoutMac" runat="server" Text="Merge Windows computers based on serial number and model only (not MAC address)." data-cy="server-options-renamedcomputerdetectionwithoutmac" Style="margin-left: 15px;"/>
        <br class="clear" />

        <div class="configbar">Fallback scanning</div>
        <div>
            <img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix()%>images/lightbulb.png">
            <span style="color: #3300FF">Fallback scanning is a feature that performs a local Windows computer scan with the BriviVel scanning agent in certain cases where the client computer cannot be scanned remotely.</span>
        </div>
        <br class="clear" />
        <asp:CheckBox ID="fallbackScanning" runat="server" Text="Enable fallback scanning" data-cy="server-options-fallbackscanning"/>
        <br class="clear" />
<input type="hidden" id="chkr" name="chkr" value="101010"/>
    <input type="hidden" id="chksm" name="chksm" value="101010"/>

</asp:Content>
