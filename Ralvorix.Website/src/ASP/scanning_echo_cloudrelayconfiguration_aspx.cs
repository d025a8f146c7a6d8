/*
 * Renders the cloud relay configuration page inside the scanning master page, along with the
 * browser script that drives it. The constructor records the page's file dependencies once, in
 * static fields. FrameworkInitialize then builds the control tree and attaches two content
 * templates: one writes the head markup and script, the other writes the main panel. The main
 * panel reads ViewModel.RelayConfig and the license check to decide which status blocks start
 * visible. The script then updates those blocks every 15 seconds from the GetRelayStatus action of
 * EchoActions.aspx, and posts checkbox, server and override changes to that same actions page.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Implementing IRequiresSessionState gives the request read and write access to session state.
    /// The markup rendered below uses ViewModel and License, and the Scanning.master page is set as
    /// its master page.
    /// </summary>
    public class scanning_echo_cloudrelayconfiguration_aspx : global::Scanning_Echo_RemoteServiceConfiguration, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler  {
        
        /// <summary>
        /// Shared by every instance in the application domain. It is set to true after the first
        /// constructor has stored the dependency list, so later constructions skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once by the constructor. FrameworkInitialize
        /// attaches it to each page instance, so the page is tied to the six files named below.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_cloudrelayconfiguration_aspx() {
            string[] dependencies;
            // This is set on every construction, not only the first, because each instance needs
            // its own virtual path.
            base.AppRelativeVirtualPath = "~/Scanning/Echo/CloudRelayConfiguration.aspx";
            // Only the first construction builds the list. Later instances reuse the static value.
            if ((global::ASP.scanning_echo_cloudrelayconfiguration_aspx.@__initialized == false)) {
                // The list has six entries: this page, both master pages, and the three matching
                // code files.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/Echo/CloudRelayConfiguration.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Echo/CloudRelayConfiguration.aspx.cs";
                // GetWrappedFileDependencies converts the virtual paths into the form that
                // AddWrappedFileDependencies accepts in FrameworkInitialize.
                global::ASP.scanning_echo_cloudrelayconfiguration_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_echo_cloudrelayconfiguration_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Replaces child-control rendering with a direct call to __RenderContent1, so the head
            // content is written straight to the output writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        /// <summary>
        /// Writes the head content: a stylesheet link, a style rule that greys out disabled
        /// sections, and the script that handles relay status polling and user actions.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link rel=\"stylesheet\" href=\"");
            // PathPrefix is written before every application-relative URL on the page, both in
            // links and in the script's post targets.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/echo.css?");
            // The web version is HTML-encoded and used as the stylesheet's query string, so a
            // different version produces a different stylesheet URL.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The featureNotAllowed function returns true when the license allows the feature.
            // When it does not, the function shows an alert and returns undefined, which is falsy,
            // so every handler guarded by it skips its post.
            @__w.Write("\">\r\n    <style type=\"text/css\">\r\n        .disabledbutton {\r\n            pointer-events: none;\r\n            opacity: 0.4;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n\r\n        function featureNotAllowed() {\r\n            ");
            // The license is checked on the server at render time, so the browser receives only
            // one of the two function bodies.
            if ((License.HasAccessToFeatures() == false)) {
                @__w.Write("\r\n            CustomAlert(\"This feature is disabled for your license type.\", \"Warning\", \"warning\");\r\n            ");
            }
            else {
                @__w.Write(" return true; ");
            }
            @__w.Write("\r\n        }\r\n        var pollingValidation = false;\r\n\r\n        $(document).ready(function () {\r\n            ");
            // When the license lacks access, the script adds the disabledbutton class to the
            // legacyDiv section on load, which blocks pointer events and dims it to 0.4 opacity.
            if ((License.HasAccessToFeatures() == false)) {
                @__w.Write("\r\n            $(\"#legacyDiv\").addClass(\"disabledbutton\");\r\n            ");
            }
            // On load, the script marks the left navigation link active and, only if the checkbox
            // is checked, schedules the first status poll 15000 ms later. Toggling the checkbox
            // posts EnableRelay with true or false, then calls startRelayPolling.
            @__w.Write("\r\n\r\n\r\n\r\n            $(\"#navigationLeft a#echoremoteconfig\").addClass(\'active\');\r\n            if ($(\'#enableRelay\').prop(\'checked\'))\r\n                window.pollingRelay = setTimeout(pollValidation, 15000);\r\n        });\r\n\r\n        $(document).on(\'change\', \'#enableRelay\', function (e) {\r\n            if (featureNotAllowed()) {\r\n                var enabled = $(this).is(\":checked\");\r\n                $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Changing the synchronization server posts ChangeRelayCommunicationServer with the
            // selected option's value, then calls startRelayPolling.
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=EnableRelay&enabled=\' + enabled, function () {\r\n                    startRelayPolling();\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on(\'change\', \'#echoCommunicationServer\', function (e) {\r\n            if (featureNotAllowed()) {\r\n                var server = $(this).val();\r\n                $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // After confirmation, the override link shows the wait message, clears and hides the
            // other messages, and posts OverrideRelayAccess. The post has no callback, so the next
            // scheduled poll updates the display.
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeRelayCommunicationServer&server=\' + server, function () {\r\n                    startRelayPolling();\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#overrideLink\', function () {\r\n            CustomConfirmdialog(\'If you proceed the other installation using your license key will no longer have access to the relay server. Are you sure?\', function (cont) {\r\n                if (cont) {\r\n                    $(\"#relayWaitMessage\").show();\r\n                    $(\"#relayErrorMessageBlock\").hide();\r\n                    $(\"#relayErrorMessage\").text(\"\");\r\n                    $(\"#overrideMessage\").hide();\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                    $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // startRelayPolling first disables the checkbox. If the box is checked and no poll is
            // running, it cancels the pending timer and polls at once. Otherwise it hides all four
            // message blocks. The pollingValidation flag prevents a second overlapping request.
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=OverrideRelayAccess\');\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        function startRelayPolling() {\r\n            $(\'#enableRelay\').attr(\'disabled\', true);\r\n            if ($(\'#enableRelay\').prop(\'checked\')) {\r\n                if (!pollingValidation) {\r\n                    clearTimeout(window.pollingRelay);\r\n                    pollValidation();\r\n                }\r\n            } else {\r\n                $(\"#relayWaitMessage\").hide();\r\n                $(\"#overrideMessage\").hide();\r\n                $(\"#relayErrorMessageBlock\").hide();\r\n                $(\"#relayErrorMessage\").text(\"\");\r\n                $(\"#echoSuccessMessage\").hide();\r\n            }\r\n        }\r\n\r\n        function pollValidation() {\r\n            pollingValidation = true;\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Each poll parses the GetRelayStatus reply and sets the checkbox from enabled. It
            // then shows or hides the error, wait, override and success blocks, and schedules the
            // next poll 15000 ms later. For example, if enabled is true, the message is "timeout"
            // and all request flags are false, success is shown first, then hidden by the final
            // check because "granted" is missing, and the error block is shown instead. The
            // checkbox is re-enabled only once the wait message is hidden.
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=GetRelayStatus\', function (data) {\r\n                data = JSON.parse(data);\r\n\r\n                $(\"#enableRelay\").prop(\"checked\", data.ReturnValues.enabled);\r\n\r\n                var kbText = \" Review <a href=\'https://kb.example/the-relay-could-not-be-contacted/\' target=\'_blank\'>this knowledge base article</a> for troubleshooting tips.\";\r\n                var requestingValidation = data.ReturnValues.requestValidation || data.ReturnValues.requestOverride || data.ReturnValues.overrideAvailable;\r\n\r\n                //error\r\n                if (!data.ReturnValues.relayErrorMessage || !requestingValidation) {\r\n                    $(\"#relayErrorMessageBlock\").hide();\r\n                } else {\r\n                    $(\"#relayErrorMessage\").html(data.ReturnValues.relayErrorMessage + kbText);\r\n                    $(\"#relayErrorMessageBlock\").show();\r\n                }\r\n\r\n                //wait\r\n                if ((data.ReturnValues.requestValidation || data.ReturnValues.requestOverride) && !data.ReturnValues.relayErrorMessage) {\r\n                    $(\"#relayWaitMessage\").show();\r\n                } else {\r\n                    $(\"#relayWaitMessage\").hide();\r\n                }\r\n\r\n                //override\r\n                if (data.ReturnValues.overrideAvailable && data.ReturnValues.relayErrorMessage) {\r\n                    $(\"#overrideMessage\").show();\r\n                } else {\r\n                    $(\"#overrideMessage\").hide();\r\n                }\r\n\r\n                //success\r\n                if (!requestingValidation && $(\'#enableRelay\').prop(\'checked\')) {\r\n                    $(\"#echoSuccessMessage span\").text(data.ReturnValues.relayErrorMessage);\r\n                    $(\"#echoSuccessMessage\").show();\r\n                } else {\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                }\r\n\r\n                if (data.ReturnValues.agentKey) {\r\n                    $(\"#agentKey\").text(data.ReturnValues.agentKey);\r\n                }\r\n\r\n                if ((data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage && data.ReturnValues.relayErrorMessage.indexOf(\"granted\") == -1)\r\n                    || (!data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage)) {\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                    $(\"#relayErrorMessageBlock\").show();\r\n                    $(\"#relayErrorMessage\").html(data.ReturnValues.relayErrorMessage + kbText);\r\n                }\r\n\r\n                setTimeout(pollValidation, 15000);\r\n                pollingValidation = false;\r\n                if ($(\"#relayWaitMessage\").css(\'display\') == \"none\") {\r\n                    $(\'#enableRelay\').attr(\'disabled\', false);\r\n                }\r\n\r\n            });\r\n        }\r\n    </script>\r\n    <title>Cloud Relay Configuration</title>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Like __BuildControlContent1, but renders the main panel through __RenderContent2.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        /// <summary>
        /// Writes the main panel: a title bar, the license notice, an information block, and then
        /// either the relay settings table or a one-line message.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div id=\"relayConfigurationPanel\">\r\n        <div class=\"configbartop\" style=\"padding-left: 15px;\" data-cy=\"scanning-cloudrelayconfigurationtitle\">\r\n            Cloud Relay Configuration\r\n           \r\n            <a href=\"https://kb.example/daltelor/\" class=\"onlinehelp\" target=\"_blank\">\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />\r\n                Online Help\r\n            </a>\r\n        </div>\r\n\r\n        <div style=\"margin-left: 10px;\">\r\n            ");
            if ((License.HasAccessToFeatures() == false)) {
                // Only when the license lacks access, FeatureError.aspx is run for this request,
                // with the feature number passed in its query string.
                this.Server.Execute((LS.General.PathPrefix() + ("FeatureError.aspx?feature=" + 17)));
            }
            @__w.Write("\r\n        </div>\r\n        <div class=\"panelBody\" style=\"margin: 25px; font-size: 12px;\" id=\"legacyDiv\">\r\n            <div class=\"infoBlock\">\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lightbulb_new.png\" alt=\"info\" /></td>\r\n                        <td>The cloud relay service temporarily stores all <b>DalteLor</b> scans that can\'t be sent directly to your Ralvorix scanningserver. Every 60 minutes the scanningservice will pick up these scans. The relay service is useful for devices that leave your company network.</td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div class=\"panelBody\" style=\"margin: 25px; font-size: 12px;\" id=\"legacyDiv\">\r\n                ");
            // The settings table needs a non-null RelayConfig and a non-preview installation. In
            // preview, the preview notice is shown even when a configuration exists. Otherwise the
            // "no configuration" text is shown.
            if ((ViewModel.RelayConfig != null) && (LS.PreviewTrialChecker.IsPreview == false)) {
                @__w.Write("\r\n\r\n                    <table style=\"border-spacing: 7px;\">\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">Cloud Relay Authentication Key</td>\r\n                            <td>\r\n                                <span style=\"color: slategray; font-style: italic\" id=\"agentKey\">");
                System.Web.UI.HtmlTextWriter @__o = @__w;
                // AgentKey is a nullable Guid. When it has a value, the Guid text is written
                // encoded. When it is null, a prompt to enable the relay is shown instead. The
                // script later replaces this span's text when a poll returns an agentKey.
                global::System.Nullable<global::System.Guid> agentKey = ViewModel.RelayConfig.AgentKey;
                if ((agentKey.HasValue == true)) {
                    @__o.Write(System.Web.HttpUtility.HtmlEncode((object)agentKey.Value));
                }
                else {
                    @__o.Write(System.Web.HttpUtility.HtmlEncode("Enable the cloud relay to receive an authentication key."));
                }
                @__w.Write("</span>\r\n                            </td>\r\n                        </tr>\r\n                        ");
                // The server selector appears only when there are at least two scan server rows.
                // With zero or one row, no select element is written, so its change handler never
                // fires.
                if ((ViewModel.Scanservers.Rows.Count > 1)) {
                    @__w.Write("\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">\r\n                                <label>Cloud Relay Synchronization Server</label>\r\n                            </td>\r\n                            <td>\r\n                                <select id=\"echoCommunicationServer\" class=\"stylish\">\r\n\r\n                                    ");
                    foreach (System.Data.DataRow scanserver in ViewModel.Scanservers.Rows) {
                        @__w.Write("\r\n                                    <option value=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(scanserver["Servername"]));
                        @__w.Write("\" ");
                        // This is an exact, case-sensitive string comparison. If no row matches
                        // RelayConfig.ServerName, no option is marked selected, and the browser
                        // shows the first one.
                        if ((ViewModel.RelayConfig.ServerName == scanserver["Servername"].ToString())) {
                            @__w.Write("selected=\"selected\"\r\n                                        ");
                        }
                        @__w.Write(">\r\n                                        ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(scanserver["Servername"]));
                        @__w.Write("\r\n                                            </option>\r\n                                    ");
                    }
                    @__w.Write("\r\n                                </select>\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                @__w.Write("\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">\r\n                                <label for=\"enableRelay\">Enable Cloud Relay Service</label>\r\n                            </td>\r\n                            <td>\r\n                                <input type=\"checkbox\" name=\"onoffswitch\" id=\"enableRelay\" ");
                // The initial checked state decides whether the load handler starts polling.
                if (ViewModel.RelayConfig.Enabled) {
                    @__w.Write("checked=\"checked\" ");
                }
                @__w.Write(" style=\"margin: 0\" />\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">Sync Interval</td>\r\n                            <td><span style=\"color: slategray\">60 Minutes</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td colspan=\"2\" style=\"padding: 0\">\r\n                                <div id=\"relayWaitMessage\" style=\"margin: 9px 0; ");
                // The wait block starts visible only when the message is blank and a validation or
                // override request is pending. For example, with an empty message and
                // RequestValidation true it is shown. With the message "x" it is hidden, whatever
                // the flags.
                if ((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) == false) 
                            || ((ViewModel.RelayConfig.RequestValidation || ViewModel.RelayConfig.RequestOverride) == false)) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("\">\r\n                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/loading.gif\" alt=\"loading\" width=\"16\" height=\"16\" style=\"vertical-align: middle; margin-right: 5px;\" />\r\n                                    <span style=\"color: #ff9612; vertical-align: middle\">Requesting relay access. This might take a few moments.</span>\r\n                                </div>\r\n                                <div id=\"relayErrorMessageBlock\" style=\"margin: 9px 0; font-weight: bold; color: tomato; vertical-align: middle; ");
                // The error block starts visible only when the message is non-blank and at least
                // one of OverrideAvailable, RequestValidation or RequestOverride is true. A
                // non-blank message with all three flags false stays hidden here.
                if ((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) 
                            || ((ViewModel.RelayConfig.OverrideAvailable
                            || (ViewModel.RelayConfig.RequestValidation || ViewModel.RelayConfig.RequestOverride)) == false))) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("\">\r\n                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/exclamation-mark.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle\" /><span style=\"margin-left: 7px; vertical-align: middle;\" id=\"relayErrorMessage\">");
                // The message is HTML-encoded and followed by fixed text pointing to a knowledge
                // base article. The script later writes the same text into this span.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
                @__w.Write(" Review <a href=\"https://kb.example/the-relay-could-not-be-contacted/\" target=\"_blank\">this knowledge base article</a> for troubleshooting tips.</span>\r\n                                </div>\r\n                                <div id=\"overrideMessage\" style=\"margin: 9px 0; ");
                // The override link starts visible only when there is a non-blank message and
                // OverrideAvailable is true.
                if ((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) 
                            || (ViewModel.RelayConfig.OverrideAvailable == false))) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("\">\r\n                                    <span style=\"vertical-align: middle\">\r\n                                        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/swap.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle\" /><a id=\"overrideLink\" style=\"color: #0084B4; vertical-align: middle; margin-left: 7px; cursor: pointer\">Override Relay Access</a></span>\r\n                                </div>\r\n                                <div id=\"echoSuccessMessage\" style=\"margin: 9px 0; ");
                // The success block starts visible only when all of these hold: the relay is
                // enabled, the message is non-blank and contains "granted", and none of the three
                // request flags is set. For example, Enabled true, "Access granted" and all flags
                // false shows it. "Access Granted" stays hidden, because Contains is
                // case-sensitive.
                if (((ViewModel.RelayConfig.Enabled == false) 
                            || (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) 
                            || ((ViewModel.RelayConfig.RelayErrorMessage.Contains("granted") == false) 
                            || (ViewModel.RelayConfig.OverrideAvailable 
                            || (ViewModel.RelayConfig.RequestValidation || ViewModel.RelayConfig.RequestOverride)))))) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("\">\r\n                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/check-circle.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle; margin-right: 5px;\" />\r\n                                    <span style=\"vertical-align: middle; color: #11aa11;\">");
                // The success text is the same RelayErrorMessage value that the error block uses.
                // Which block shows depends only on the conditions above.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
                @__w.Write("</span>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n            ");
            }
            else if ((LS.PreviewTrialChecker.IsPreview == true)) {
                @__w.Write(" \r\n                Relay configuration cannot be manipulated in preview.\r\n            ");
            }
            else {
                @__w.Write(" \r\n                No cloud relay configuration found to display.\r\n            ");
            }
            @__w.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(scanning_echo_cloudrelayconfiguration_aspx @__ctrl) {
            // The parser accessor is used below to add the literal whitespace around the content
            // regions as child controls.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            // The master page is set here because it must be known before the page's PreInit stage
            // ends. FrameworkInitialize runs earlier than that.
            @__ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            // View state is turned off. All later state changes arrive through the script's posts
            // to the actions page, not through postbacks.
            @__ctrl.EnableViewState = false;
            // The culture is set up before the templates are attached, so rendering uses the
            // request's culture settings.
            this.InitializeCulture();
            System.Web.UI.ITemplate @__tmp1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1));
            // HeadContent and MainContent must match the content placeholder IDs in the master
            // page, or the templates have nowhere to render.
            this.AddContentTemplate("HeadContent", @__tmp1);
            System.Web.UI.ITemplate @__tmp2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2));
            this.AddContentTemplate("MainContent", @__tmp2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base initialization must run before the tree is built, and the dependencies must
            // be attached after it.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_echo_cloudrelayconfiguration_aspx.@__fileDependencies);
            // Turns on request validation for this request's input collections. Values are checked
            // when they are first read, not here.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a constant, so every instance of this page type reports the same hash.
            return 1567236571;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base page, which runs the full page life cycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
