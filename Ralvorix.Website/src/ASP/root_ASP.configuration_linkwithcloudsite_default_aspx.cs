/*
 * Renders the configuration page that links this installation with a cloud site, and returns both
 * the server-side first view and the browser script that keeps it current. The constructor records
 * the page's file dependencies once for all instances. FrameworkInitialize builds the control
 * tree, which registers two templates, HeadContent and MainContent, for the master page. Each
 * template's build method attaches a render delegate that writes markup straight to the writer.
 * The head part emits the title, styles and jQuery script. The main part writes the initial state
 * and pulls in child pages with Server.Execute, branching on whether CloudConfig exists and on the
 * ImproveLinkToCloud toggle. In the browser, the script then reloads the same child pages every 15
 * seconds and sends user actions to the LinkWithCloudSiteActions.aspx endpoint.
 */
namespace ASP
{
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Extends the code-behind base class, which supplies CloudConfig, ViewModel and
    /// HasNoConfigOrHasSingleScanServer. It serves requests itself as an IHttpHandler. The
    /// IRequiresSessionState marker gives every request read-write session access.
    /// </summary>
    public class configuration_linkwithcloudsite_default_aspx : global::configuration_LinkWithCloudSite_Default, System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page. It turns true after the first
        /// constructor has filled __fileDependencies, and later constructions then skip building
        /// the list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list from GetWrappedFileDependencies. The list is built
        /// once and handed to AddWrappedFileDependencies on each FrameworkInitialize. It is typed
        /// as object because its contents are only passed back to the base class.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_linkwithcloudsite_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/LinkWithCloudSite/Default.aspx";
            if ((global::ASP.configuration_linkwithcloudsite_default_aspx.@__initialized == false)) {
                // Five entries tie the page to its own markup, both master pages and the two code
                // files. If this list changes, the array size must change with it.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/LinkWithCloudSite/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/LinkWithCloudSite/Default.aspx.cs";
                global::ASP.configuration_linkwithcloudsite_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the field has been assigned. An instance that finds
                // the flag true therefore finds the field already filled.
                global::ASP.configuration_linkwithcloudsite_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.RenderMethod @renderMethod = new System.Web.UI.RenderMethod(this.@__RenderContent1);
            @__ctrl.SetRenderMethodDelegate(@renderMethod);
        }
        
        /// <summary>
        /// Writes the head content as literal text. The server-side ifs choose which script
        /// statements appear, so the browser receives only one variant and the toggle is never
        /// checked on the client. The parameterContainer argument is not read.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control @parameterContainer) {
            @__w.Write("\r\n    <title>");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageTitle));
            @__w.Write(" | Configuration</title>\r\n    <script type=\"text/javascript\">\r\n        var globalSites = \"\";\r\n        var refreshSyncDataTimeout;\r\n        var targetspage = 0;\r\n        $(document).ready(function () {\r\n            $(\"#navigationLeft a#inventoryHost\").addClass(\"active\");\r\n            ");
            // The refresh-token poller is emitted only when the ImproveLinkToCloud toggle is off.
            // With the toggle on, pollRefreshTokenPopup is still defined in the script, but
            // nothing schedules it.
            if (!Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n                setInterval(pollRefreshTokenPopup, 15000);\r\n            ");
            }
            // The first refreshSyncData is scheduled only when a configuration existed at render
            // time. A page rendered without one starts refreshing only after closeAction runs,
            // which happens at the end of a successful link dialog.
            if ((object)CloudConfig != null) {
                @__w.Write("\r\n                refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);\r\n            ");
            }
            // pollRefreshTokenPopup asks the actions endpoint with action=showrefreshtokenpopup.
            // When it shows an alert, the alert's close callback sends disablerefreshtokenpopup,
            // so the server can stop reporting ShowToken on later polls.
            @__w.Write("\r\n        });\r\n\r\n        function pollRefreshTokenPopup() {\r\n            $.get(\"");
            // Each actions URL is built as PathPrefix() + "configuration/" + "LinkWithCloudSite" +
            // "/" + "LinkWithCloudSite" + "Actions.aspx". Encoding the fixed segment leaves it
            // unchanged because it has no special characters. For example, a prefix of "/app/"
            // gives
            // "/app/configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=...".
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            // The response text is parsed as JSON and read from ReturnValues.ShowToken,
            // CloudConfigStatus and CloudConfigFeedback. A status of 5 or 8 with ShowToken true
            // shows the server's feedback as an error alert. Any other response with ShowToken
            // true shows the fixed success message. When ShowToken is not true, nothing is shown.
            @__w.Write("Actions.aspx?action=showrefreshtokenpopup\",\r\n                function (data) {\r\n                    data = JSON.parse(data);\r\n                    var showtoken = data.ReturnValues.ShowToken;\r\n                    var cloudStatus = data.ReturnValues.CloudConfigStatus;\r\n                    var feedbackMessage = data.ReturnValues.CloudConfigFeedback;\r\n\r\n                    if (showtoken === true && (cloudStatus === 5 || cloudStatus === 8)) {\r\n                        CustomAlert(feedbackMessage, 'Retry Denied', 'error', undefined, function (data) {\r\n                            $.get(\r\n                                \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("Actions.aspx?action=disablerefreshtokenpopup\");\r\n                        });\r\n                    } else if (showtoken === true && (cloudStatus !== 5 || cloudStatus !== 8)) {\r\n                        CustomAlert(\"The retry attempt was successful. The installation is now connected again.\", 'Retry Success', 'info', undefined, function (data) {\r\n                            $.get(\r\n                                \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            // The refresh-token click handler is bound on document, so it also works for a button
            // that arrives later in markup loaded by .load. The disabled attribute is checked and
            // set before the request, so repeated clicks send only one refreshLicenseToken request
            // until the button is re-rendered enabled.
            @__w.Write("Actions.aspx?action=disablerefreshtokenpopup\");\r\n                        });\r\n                    }\r\n                });\r\n        }\r\n\r\n        function isNullOrWhitespace(input) {\r\n\r\n            if (typeof input === 'undefined' || input == null) return true;\r\n\r\n            return input.replace(/\\s/g, '').length < 1;\r\n        }\r\n\r\n        $(document).on('click', '#refreshTokenButton', function (e) {\r\n            e.preventDefault();\r\n            //button is disabled when RefreshLicenseToken flag is True on cloudConfig. \r\n            //Once the service has processed the new token, it will be reset to false and the button will be available again.\r\n            //LAN-5208\r\n            if ($(this).attr('disabled') !== 'disabled') {\r\n                $(this).attr('disabled', 'disabled');\r\n                $.get('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            // The Previous and Next links are both disabled before targetspage changes, so a
            // second click cannot shift the page again while the load is in flight. The selectors
            // must match the class names written in the paging markup of __RenderContent2 exactly
            // as spelled there. Nothing in this script re-enables the links.
            @__w.Write("Actions.aspx?action=refreshLicenseToken');\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '.prevtargetpage', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr('disabled') != 'disabled') {\r\n                $('.prevtargetpage').attr('disabled', 'disabled');\r\n                $('.nexttargettpage').attr('disabled', 'disabled');\r\n                targetspage--;\r\n                $('#scanningserversdiv').load('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/Scanservers");
            // Appends "V2" only under the toggle. For example, with the toggle on and targetspage
            // 2 the request is ".../LinkWithCloudSite/ScanserversV2.aspx?page=2", and with it off
            // it is ".../Scanservers.aspx?page=2".
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled ? "V2" : ""));
            // Same as Previous but increments the counter. targetspage is a single page-wide
            // variable that refreshSyncData also sends, so the periodic refresh keeps showing
            // whichever page the user moved to.
            @__w.Write(".aspx?page=' + targetspage);\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '.nexttargettpage', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr('disabled') != 'disabled') {\r\n                $('.prevtargetpage').attr('disabled', 'disabled');\r\n                $('.nexttargettpage').attr('disabled', 'disabled');\r\n                targetspage++;\r\n                $('#scanningserversdiv').load('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/Scanservers");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled ? "V2" : ""));
            @__w.Write(".aspx?page=' + targetspage);\r\n            }\r\n        });\r\n\r\n        function refreshSyncData() {\r\n            ");
            // The toggle is read when the page renders, so the chain of loads chosen here holds
            // until the next full page load, even if the toggle changes in the meantime.
            if (Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                // Each .load starts in the completion callback of the previous one: sync, then
                // installation status, then scan servers, then database. The display decision runs
                // only after all four have arrived, because it inspects #synctable and
                // #tblscanservers inside the loaded markup.
                @__w.Write("\r\n                $('#syncdiv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                @__w.Write("/SyncV2.aspx', function () {\r\n                    $('#installdiv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                @__w.Write("/InstallationStatus.aspx', function () {\r\n                        $('#scanningserversdiv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                @__w.Write("/ScanserversV2.aspx?page=' + targetspage, function () {\r\n                            $('#databasediv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                // If the loaded markup has no #synctable, the installation is treated as unlinked:
                // the intro is shown and the sync sections are hidden. Otherwise the info is
                // shown. The Change sync server button is enabled only when the scan server table
                // body has more than one row, so two rows show it and one row leaves it as it was.
                // The V2 test uses includes, so any status text containing 'Unlinking...' matches.
                @__w.Write("/Database.aspx', function () {\r\n                                if ($('#synctable').length === 0) {\r\n                                    $('#syncInfoText').show();\r\n                                    $('#basicSyncInfo').hide();\r\n                                    $('#syncConfigBar').hide();\r\n                                    $('.syncInfo').hide();\r\n                                    $('#changesyncserverV2').hide();\r\n                                    $('.linkwithcloudsite__scanserversactionrow').hide();\r\n                                }\r\n                                else {\r\n                                    $('.syncInfo').show();\r\n                                    $('#syncInfoText').hide();\r\n                                    $('#basicSyncInfo').show();\r\n                                    $('#syncConfigBar').show();\r\n                                    $('.linkwithcloudsite__scanserversactionrow').show();\r\n\r\n                                    if ($('#tblscanservers tbody tr').length > 1) {\r\n                                        $('#changesyncserverV2').show().removeAttr('disabled');\r\n                                    }\r\n\r\n                                    if ($('#synctable #syncdivStatus').text().includes('Unlinking...')) {\r\n                                        $('#changesyncserverV2').attr('disabled', 'disabled');\r\n\r\n                                        thisTable = $(\"#menuFeatureInfos > table:contains('");
                // The notification title is placed inside a jQuery :contains selector, so the
                // matching table in the feature info menu is found by its text. The warning
                // counter is updated while the table still exists, and then the table is removed.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((LS.Models.Notification)LS.LocalInstallationNotifications.AdpInitialPushComplete).Title));
                @__w.Write("')\");\r\n                                        if (thisTable.length > 0) {\r\n                                            UpdateLicenseWarningCounter(thisTable);\r\n                                            thisTable.remove();\r\n                                        }\r\n                                    }\r\n                                    var isAutoUpdateEnabled = $('#autoUpdateTypeForAdp').val();\r\n                                    if (isAutoUpdateEnabled === 'True') {\r\n                                        $('#autoUpdate').text('Enabled');\r\n                                        $('#autoUpdate').css('color', 'black');\r\n                                    } else {\r\n                                        $('#autoUpdate').text('Disabled');\r\n                                        $('#autoUpdate').css('color', 'red');\r\n                                    }\r\n\r\n                                    refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);\r\n                                }\r\n                            });\r\n                        });\r\n                    });\r\n                });\r\n            ");
            } else {
                // Legacy chain of three loads: sync, scan servers, then database. There is no
                // installation status step. The summary checks below run only after the database
                // load completes.
                @__w.Write("\r\n                $('#syncdiv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                @__w.Write("/Sync.aspx', function () {\r\n                    $('#scanningserversdiv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                @__w.Write("/Scanservers.aspx?page=' + targetspage, function () {\r\n                        $('#databasediv').load('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
                // When linked, the site name, server and status text are copied from the freshly
                // loaded #syncdiv into the summary cells that __RenderContent2 wrote under ids
                // currentSiteName, currentSyncServer and currentStatus. The site name is copied as
                // HTML so its link survives. The status colour is copied too. This branch needs an
                // exact match on 'Unlinking...' before it disables both buttons.
                @__w.Write("/Database.aspx', function () {\r\n                            if ($('#synctable').length === 0) {\r\n                                $('#syncInfoText').show();\r\n                                $('#basicSyncInfo').hide();\r\n                                $('#syncConfigBar').hide();\r\n                                $('.syncInfo').hide();\r\n                                $('#changesyncserver').hide();\r\n                                $('#unlinktoplatform').hide();\r\n                                $('#linktoplatform').show();\r\n                            }\r\n                            else {\r\n                                $('#currentSiteName').html($('#syncdiv #syncdivSiteName').html());\r\n                                $('#currentSyncServer').text($('#syncdiv #syncdivServerName').text());\r\n                                $('#currentStatus').text($('#syncdiv #syncdivStatus').text());\r\n                                $('#currentStatus').css('color', $('#syncdiv #syncdivStatus').css('color'));\r\n\r\n                                $('.syncInfo').show();\r\n                                $('#syncInfoText').hide();\r\n                                $('#basicSyncInfo').show();\r\n                                $('#syncConfigBar').show();\r\n\r\n                                if ($('#tblscanservers tbody tr').length > 1) {\r\n                                    $('#changesyncserver').show().removeAttr('disabled');\r\n                                }\r\n                                $('#unlinktoplatform').show().removeAttr('disabled');\r\n                                $('#linktoplatform').hide();\r\n                               \r\n                                if ($('#synctable #syncdivStatus').text() === 'Unlinking...') {\r\n                                    $('#changesyncserver').attr('disabled', 'disabled');\r\n                                    $('#unlinktoplatform').attr('disabled', 'disabled');\r\n\r\n                                    thisTable = $(\"#menuFeatureInfos > table:contains('");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((LS.Models.Notification)LS.LocalInstallationNotifications.AdpInitialPushComplete).Title));
                @__w.Write("')\");\r\n                                    if (thisTable.length > 0) {\r\n                                        UpdateLicenseWarningCounter(thisTable);\r\n                                        thisTable.remove();\r\n                                    }\r\n                                }\r\n                            }\r\n                            var isAutoUpdateEnabled = $('#autoUpdateTypeForAdp').val();\r\n                            if (isAutoUpdateEnabled === 'True') {\r\n                                $('#autoUpdate').text('Enabled');\r\n                                $('#autoUpdate').css('color', 'black');\r\n                            } else {\r\n                                $('#autoUpdate').text('Disabled');\r\n                                $('#autoUpdate').css('color', 'red');\r\n                            }\r\n\r\n                            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);\r\n                        }\r\n                        });\r\n                    });\r\n                });\r\n            ");
            }
            // Both the legacy and the V2 Change sync server buttons call one function.
            // StandardDialog first loads checkprerequisites with changeserver=1. If the parsed
            // reply has Error set, its Emsg is alerted and false is returned. Otherwise the server
            // name chosen in ReturnValue is posted as changeconfigserver, and closeAction then
            // starts a quick refresh.
            @__w.Write("\r\n        }\r\n\r\n        $(document).on('click', '#changesyncserver', e => changeSyncServer(e));\r\n\r\n        $(document).on('click', '#changesyncserverV2', e => changeSyncServer(e));\r\n\r\n        function changeSyncServer(e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("Actions.aspx?action=checkprerequisites&changeserver=1', 'Choose sync server', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                    return false;\r\n                } else {\r\n                    $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            // Unlinking goes through the confirmunlinkinstallation dialog. On success both action
            // buttons are disabled at once, before the refresh, so the user cannot start a second
            // unlink or server change while the status is still catching up.
            @__w.Write("Actions.aspx',\r\n                        {\r\n                            action: 'changeconfigserver',\r\n                            serverName: data.ReturnValue\r\n                        }, function () {\r\n                            closeAction();\r\n                        });\r\n                }\r\n            }, 'Next');\r\n        }\r\n\r\n        $(document).on('click', '#unlinktoplatform', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("Actions.aspx?action=confirmunlinkinstallation', '");
            // The dialog title comes from the same constant family as the page title and the
            // button texts, and is HTML-encoded like them.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageUnlinkTitle));
            @__w.Write("', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                    return false;\r\n                } else {\r\n                    $('#changesyncserver').attr('disabled', 'disabled');\r\n                    $('#unlinktoplatform').attr('disabled', 'disabled');\r\n                    closeAction();\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#setretryinitialpushnowflag', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("Actions.aspx?action=confirmretryinitialpush', 'Retry initial push to ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
            // On a successful retry-initial-push confirmation, the handler unbinds the element's
            // click handler, removes the troubleshooting header and data, and blanks the status,
            // and then refreshes. closeAction cancels any pending refresh timer and schedules one
            // in 100 ms. For example, a refresh due in 14 seconds is replaced by one due almost at
            // once, which keeps this path down to a single pending timer.
            @__w.Write("', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                    return false;\r\n                } else {\r\n                    $('#setretryinitialpushnowflag').unbind(\"click\");\r\n                    $('#troubleshootingdata').remove();\r\n                    $('#troubleshootingheader').remove();\r\n                    $('#syncdivStatus').html('');\r\n                    closeAction();\r\n                }\r\n            });\r\n        });\r\n\r\n        function closeAction() {\r\n            clearTimeout(refreshSyncDataTimeout);\r\n            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 100);\r\n        }\r\n\r\n        $(document).on('click', '#linktoplatform', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            // Linking takes two dialogs. checkprerequisites returns the chosen server in
            // ReturnValue. That value becomes the servername query value of addcloudconfiguration,
            // which opens in a second, appended dialog. Only when the second reply has no Error
            // does closeAction run, and that starts the refresh loop on a page first rendered
            // without a configuration.
            @__w.Write("Actions.aspx?action=checkprerequisites', 'Choose sync server', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                    return false;\r\n                } else {\r\n                    StandardAppendDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("/");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("LinkWithCloudSite"));
            @__w.Write("Actions.aspx?action=addcloudconfiguration&servername=' + data.ReturnValue, '");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Ralvorix"));
            // The .notshown class uses visibility: hidden instead of display: none, so the hidden
            // paging links keep their space and the layout does not shift when they appear. The
            // 250px width applies to inputs and selects in the add-configuration forms.
            @__w.Write(" account details', function (data2) {\r\n                        data2 = JSON.parse(data2);\r\n                        if (data2.Error) {\r\n                            CustomAlert(data2.Emsg, 'Error', 'error');\r\n                            return false;\r\n                        } else {\r\n                            closeAction();\r\n                        }\r\n                    });\r\n                }\r\n            }, 'Next');\r\n        });\r\n        \r\n    </script>\r\n    <style type=\"text/css\"> \r\n        #addCloudConfigFrm input,\r\n        #addCloudConfigFrm select,\r\n        #addCloudConfigFrmPart1 input,\r\n        #addCloudConfigFrmPart1 select {\r\n            width: 250px;\r\n        }\r\n\r\n        .lowopacity \r\n        {\r\n            opacity: 0.5;\r\n        }\r\n\r\n        .notshown {\r\n            visibility: hidden;\r\n        }\r\n\r\n        .scanserversshown {\r\n            font-weight: bold;\r\n            float: left;\r\n            min-width: 110px;\r\n        }\r\n\r\n        .linkwithcloudsite__sitetable {\r\n            line-height: 1.25rem;\r\n            margin-bottom: 1rem;\r\n        }\r\n\r\n        .linkwithcloudsite__sitename {\r\n            display: flex;\r\n            align-items: center;\r\n        }\r\n\r\n        .linkwithcloudsite__sitename > a {\r\n            margin-left: 0.5rem;\r\n        }\r\n\r\n        .linkwithcloudsite__infotable {\r\n            margin-bottom: 1rem;\r\n        }\r\n\r\n        .linkwithcloudsite__infotable > table {\r\n            float: none;\r\n        }\r\n\r\n        .linkwithcloudsite__infotable > table th,\r\n        .linkwithcloudsite__infotable > table td {\r\n            padding-left: 0.5rem;\r\n            padding-right: 0.5rem;\r\n        }\r\n\r\n        .configtable__infocell,\r\n        .configtable__infoheader {\r\n            display: flex;\r\n            align-items: center;\r\n        }\r\n\r\n        .configtable__infoheader > img {\r\n            margin-left: 0.5rem;\r\n        }\r\n\r\n        .configtable__infocell > img {\r\n            margin-right: 0.5rem;\r\n        }\r\n\r\n        .linkwithcloudsite__scanserversactionrow {\r\n            display: flex;\r\n            align-items: center;\r\n\r\n        }\r\n\r\n        .linkwithcloudsite__action2{\r\n            margin: 0 0.25rem;\r\n        }\r\n\r\n        .linkwithcloudsite__action3{\r\n            margin-left: 4rem;\r\n        }\r\n\r\n        .linkwithcloudsite__action4{\r\n            margin-left: 0.5rem;\r\n        }\r\n\r\n        .linkwithcloudsite__linkactions{\r\n            margin-top: 1.5rem;\r\n        }\r\n\r\n        .linkwithcloudsite__unlink > a {\r\n            color: #FF5F3D \r\n        }\r\n    </style>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.RenderMethod @renderMethod = new System.Web.UI.RenderMethod(this.@__RenderContent2);
            @__ctrl.SetRenderMethodDelegate(@renderMethod);
        }
        
        /// <summary>
        /// Writes the first view of the main area before any script runs. Most elements are shown
        /// or hidden from whether CloudConfig is null, and the script later flips them using the
        /// same ids. When reading CloudConfig members, every branch first checks it for null,
        /// either directly or through an enclosing condition.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control @parameterContainer) {
            @__w.Write("\r\n    <div class=\"configbartop\">");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageTitle));
            @__w.Write(" <a href=\"https://www.cloudvendor.example/knowledgebase/cloud\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\r\n        <div class=\"panelBody\">\r\n            <div ");
            // The intro (#syncInfoText) is hidden when a configuration exists, and #basicSyncInfo
            // is hidden when none exists. Exactly one of them is therefore visible on first
            // render.
            if ((object)CloudConfig != null) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" id=\"syncInfoText\">\r\n                \r\n                ");
            // Under the toggle, the intro carries its own link button. Without the toggle, the
            // link button sits in the button row further down. Since that row is written only when
            // the toggle is off, the page always holds exactly one #linktoplatform.
            if (Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n                    <div>\r\n                        <p>You can extend Ralvorix capabilities by linking this installation with a ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
                @__w.Write(". Click <b><a href=\"https://www.cloudvendor.example/cloud/\" target=\"_blank\">here</a></b>\r\n                            to have an introduction about our Cloud product.</p>\r\n                        <p>For an optimal link, <a href=\"https://app.cloudvendor.example/\" target=\"_blank\">login</a> to your cloud console and make sure you have a site created.</p>\r\n                        <p>If you don't have an account, <a href=\"https://app.cloudvendor.example/\" target=\"_blank\">register</a> and create a site.</p>\r\n                    </div>\r\n                    <div class=\"linkwithcloudsite__linkactions\">\r\n                        <a href=\"#\" id=\"linktoplatform\" class=\"btn\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/link.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageLinkButton));
                @__w.Write("</a>\r\n                    </div>\r\n                ");
            } else {
                @__w.Write("\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                You can extend Ralvorix's capabilities by linking this installation with ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSiteAndNonParticularNoun));
                @__w.Write(". To learn more, please visit <a href='https://www.cloudvendor.example/cloud' target='_blank'>this knowledge base article.</a> \r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
            }
            @__w.Write("\r\n            </div>\r\n            <div ");
            if ((object)CloudConfig == null) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" id=\"basicSyncInfo\">\r\n                ");
            if (Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n                <div id=\"installdiv\" class=\"syncInfo linkwithcloudsite__infotable\">\r\n                    ");
                // Installation status and SyncV2 are executed under the toggle even when
                // CloudConfig is null. Their output then sits inside the hidden #basicSyncInfo. By
                // contrast, the scan server and database pages are executed only when a
                // configuration exists.
                this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/InstallationStatus.aspx");
                @__w.Write("\r\n                </div>\r\n                <div id=\"syncdiv\" class=\"syncInfo linkwithcloudsite__infotable\">\r\n                    ");
                this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/SyncV2.aspx");
                @__w.Write("\r\n                </div>\r\n            ");
            } else {
                // Legacy summary table. The ids currentSiteName, currentSyncServer and
                // currentStatus are the targets that the legacy refresh script overwrites on each
                // cycle.
                @__w.Write("\r\n                <table>\r\n                    <tr>\r\n                        <td><b>");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
                @__w.Write(" name:</b></td>\r\n                        <td id=\"currentSiteName\">\r\n                            ");
                if ((object)CloudConfig != null) {
                    @__w.Write("\r\n                                <a href=\"https://app.cloudvendor.example/");
                    // The client name is encoded twice for two contexts: UrlEncode for the URL
                    // path and HtmlEncode for the visible text. For example, "North Site" becomes
                    // "North+Site" in the href and stays "North Site" in the link text.
                    @__w.Write(global::System.Web.HttpUtility.UrlEncode(CloudConfig.ClientName));
                    @__w.Write("\" target=\"_blank\">");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(CloudConfig.ClientName));
                    @__w.Write("</a>\r\n                            ");
                }
                @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>Sync server:</b></td>\r\n                        <td id=\"currentSyncServer\">");
                // A missing configuration falls back to an empty server name, the colour "inherit"
                // and an empty status. The table therefore still renders with empty cells.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode((object)CloudConfig == null ? "" : CloudConfig.ScanningServerName));
                @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>Status:</b></td>\r\n                        <td id=\"currentStatus\" style=\"color: ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode((object)CloudConfig == null ? "inherit" : CloudConfig.GetSyncColor()));
                @__w.Write(";\">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode((object)CloudConfig == null ? string.Empty : CloudConfig.StatusText()));
                @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><b>Auto-update:</b></td>\r\n                        <td><span id=\"autoUpdate\" style=\"color: ");
                // ViewModel.IsAutoUpdateEnabled drives both the colour and the word, black
                // "Enabled" or red "Disabled". These are the same pairs the refresh script writes
                // later from the #autoUpdateTypeForAdp value.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.IsAutoUpdateEnabled ? "black" : "red"));
                @__w.Write(";\">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.IsAutoUpdateEnabled ? "Enabled" : "Disabled"));
                @__w.Write("</span></td>\r\n                        <td><img class=\"infoImageBalloon2\" style=\"float: left; width: 15px; cursor: help;\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The auto-update feature keeps your Ralvorix installation compatible with ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud"));
                @__w.Write(". It is recommended to enable auto-update to prevent sync issues.<br/><br/><a href='..\\ServerOptions\\#gotoAutoUpdate'  target='_blank'>View config</a>\" /></td>\r\n                    </tr>\r\n                </table>\r\n            ");
            }
            @__w.Write("\r\n            </div>\r\n            ");
            // The legacy button row is written only with the toggle off. The toggle branch puts
            // its change button in the scan servers action row instead.
            if (!Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n                <br class=\"clear\"/>\r\n                <div>\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                <a href=\"#\" class=\"btn\" id=\"changesyncserver\" ");
                // The change button is hidden when HasNoConfigOrHasSingleScanServer is true. It is
                // disabled while an initial push or a deletion is running. The null check is
                // nested so that IsInitialPush and IsDeleting are read only when a configuration
                // exists.
                if (HasNoConfigOrHasSingleScanServer) {
                    @__w.Write("style=\"display: none;\"");
                }
                if ((object)CloudConfig != null) {
                    if (CloudConfig.IsInitialPush || CloudConfig.IsDeleting) {
                        @__w.Write("disabled=\"disabled\"");
                    }
                }
                @__w.Write("><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/server.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;Change sync server</a>\r\n                            </td>\r\n                            <td>\r\n                                <a href=\"#\" class=\"btn\" id=\"unlinktoplatform\" ");
                // Unlink is hidden without a configuration and disabled while deleting. Link is
                // hidden when a configuration exists, so exactly one of the two starts out
                // visible.
                if ((object)CloudConfig == null) {
                    @__w.Write("style=\"display: none;\"");
                }
                if ((object)CloudConfig != null && CloudConfig.IsDeleting) {
                    @__w.Write("disabled=\"disabled\"");
                }
                @__w.Write("><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/chain-unchain.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageUnlinkButton));
                @__w.Write("</a>\r\n                            </td>\r\n                            <td>\r\n                                <a href=\"#\" class=\"btn\" id=\"linktoplatform\" ");
                if ((object)CloudConfig != null) {
                    @__w.Write("style=\"display: none;\"");
                }
                @__w.Write("><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/link.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformPageLinkButton));
                @__w.Write("</a>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            ");
            }
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n\r\n\r\n    <div class=\"configbar\" id=\"syncConfigBar\" ");
            // The Scan Servers header is hidden without a configuration. The V2 refresh script
            // shows and hides it again through #syncConfigBar.
            if ((object)CloudConfig == null) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n        Scan Servers\r\n    </div>\r\n    ");
            // The V2 action row exists only when both a configuration and the toggle are present.
            // That outer condition is what makes reading CloudConfig.ScanningServerName below safe
            // from a null reference.
            if ((object)CloudConfig != null && Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n        <div class=\"linkwithcloudsite__scanserversactionrow\">\r\n            ");
                // The V2 change button and its help balloon appear only when more than one scan
                // server is available, which is the inverse of the flag that hides the legacy
                // button.
                if (!HasNoConfigOrHasSingleScanServer) {
                    @__w.Write("\r\n                <a href=\"#\" class=\"btn linkwithcloudsite__action1\" id=\"changesyncserverV2\"  ");
                    if ((object)CloudConfig != null) {
                        if (CloudConfig.IsInitialPush || CloudConfig.IsDeleting) {
                            @__w.Write("disabled=\"disabled\"");
                        }
                    }
                    @__w.Write("><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/server.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;Change sync server</a>\r\n                <img class=\"infoImageBalloon linkwithcloudsite__action2\" style=\"float: left; cursor: help;\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The scanserver selected as sync server is responsible for communication between this installation and your ");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode("Cloud site"));
                    @__w.Write(".\" />\r\n            ");
                }
                @__w.Write("\r\n\r\n            <span ");
                // The extra left margin class is added only when the change button precedes the
                // label. This keeps Auto-update flush left when it stands alone.
                if (!HasNoConfigOrHasSingleScanServer) {
                    @__w.Write("class=\"linkwithcloudsite__action3\" ");
                }
                @__w.Write(">Auto-update: </span>\r\n            <b><span id=\"autoUpdate\" style=\"color: ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.IsAutoUpdateEnabled ? "black" : "red"));
                @__w.Write(";\">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.IsAutoUpdateEnabled ? "Enabled" : "Disabled"));
                @__w.Write("</span></b>\r\n            <a href=\"");
                // The server name is URL-encoded for the query string and then HTML-encoded for
                // the attribute. For example, "SRV 01" becomes server=SRV+01 and is followed by
                // the #gotoAutoUpdate anchor.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                @__w.Write("configuration/ServerOptions/Default.aspx?server=");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(CloudConfig.ScanningServerName)));
                @__w.Write("#gotoAutoUpdate\" class=\"linkwithcloudsite__action4\" target='_blank'>View config</a>\r\n\r\n        </div>\r\n     ");
            }
            // In legacy mode #syncdiv is placed here, below the Scan Servers header. Under the
            // toggle it lives inside #basicSyncInfo instead, so either way the page holds one
            // #syncdiv for the refresh script to reload.
            if (!Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                @__w.Write("\r\n            <div id=\"syncdiv\" class=\"syncInfo\">\r\n                ");
                this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/Sync.aspx");
                @__w.Write("\r\n            </div>\r\n        ");
            }
            // The paging links start with the notshown class and the counter paragraph starts
            // empty. Their class names must stay in step with the selectors in the head script's
            // click handlers.
            @__w.Write("\r\n    <br class=\"clear\"/>\r\n    <br class=\"clear\"/>\r\n    <br />\r\n    \r\n    <div class=\"syncInfo\">\r\n        <div style=\"float: left; margin-top: 5px;\">\r\n            <a class=\"prevtargetpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; margin-right: 7px; margin-top: 7px; *margin-top: 0px;\">\r\n                <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n                    Previous\r\n            </a>\r\n            <p class=\"scanserversshown\"></p>\r\n            <a class=\"nexttargettpage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px; *margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n            </a>\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <div id=\"scanningserversdiv\">\r\n            ");
            // Without a configuration, the scan server and database divs start empty. They stay
            // empty until a successful link triggers closeAction and refreshSyncData loads them.
            if ((object)CloudConfig != null) {
                if (Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) {
                    this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/ScanserversV2.aspx");
                } else {
                    this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/Scanservers.aspx");
                }
            }
            @__w.Write("\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br class=\"clear\"/>\r\n    <br />\r\n\r\n    <div id=\"databasediv\" class=\"syncInfo\">\r\n        ");
            if ((object)CloudConfig != null) {
                this.Server.Execute(LS.General.PathPrefix() + "configuration/LinkWithCloudSite/Database.aspx");
            }
            @__w.Write("\r\n    </div>\r\n\r\n    <br />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_linkwithcloudsite_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Configuration/Config.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.ITemplate @__template1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1));
            @__ctrl.AddContentTemplate(@"HeadContent", @__template1);
            System.Web.UI.ITemplate @__template2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2));
            @__ctrl.AddContentTemplate(@"MainContent", @__template2);
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_linkwithcloudsite_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1465791755;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
