/*
 * Renders the cloud relay configuration page inside the Scanning master page. The constructor
 * loads the string resource and file dependency list once into static fields, and each instance
 * attaches them in FrameworkInitialize. BuildControlTree registers two content templates, and
 * their render delegates write the head and main markup at render time. The head part emits the
 * stylesheet and script, with script bodies that depend on the license. The main part shows the
 * relay key, a server picker, the enabled checkbox and several status blocks, each hidden or shown
 * through an inline display style chosen from RelayConfig flags.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;

namespace ASP
{
    /// <summary>
    /// Gets ViewModel from the Scanning_Echo_RemoteServiceConfiguration base, and implementing
    /// IHttpHandler lets the page serve requests directly.
    /// </summary>
    public class scanning_echo_cloudrelayconfiguration_aspx : global::Scanning_Echo_RemoteServiceConfiguration, IHttpHandler
    {
        /// <summary>
        /// Static and shared by every instance, so the resource and dependency loading below runs
        /// on the first construction only.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// Filled once, then handed to each instance through SetStringResourcePointer so later
        /// WriteUTF8ResourceString calls can copy stored segments from it.
        /// </summary>
        private static object stringResource;
        /// <summary>
        /// Wrapped list of the page's source files, added to every instance in FrameworkInitialize.
        /// </summary>
        private static object fileDependencies;

        public scanning_echo_cloudrelayconfiguration_aspx()
        {
            // Set on every construction, outside the one-time block, because the path belongs to
            // the instance rather than to the shared statics.
            AppRelativeVirtualPath = "~/Scanning/Echo/CloudRelayConfiguration.aspx";
            if (!initialized)
            {
                stringResource = ReadStringResource();
                // Six entries: the page markup, both master pages and the code file of each.
                string[] dependencies = new string[6];
                dependencies[0] = "~/Scanning/Echo/CloudRelayConfiguration.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Echo/CloudRelayConfiguration.aspx.cs";
                fileDependencies = GetWrappedFileDependencies(dependencies);
                // Set only after both statics are filled, so a constructor that fails before this
                // point leaves loading to be retried by the next instance.
                initialized = true;
            }
        }

        /// <summary>
        /// Called through CompiledTemplateBuilder when the master instantiates the HeadContent
        /// placeholder; it installs a render delegate instead of adding child controls, so the
        /// markup is written only when the container renders.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            // The encoded web version is appended as a query string, so the stylesheet URL changes
            // whenever that version changes.
            writer.Write("\n    <link rel=\"stylesheet\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("css/echo.css?");
            writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
            writer.Write("\">\n    <style type=\"text/css\">\n        .disabledbutton {\n            pointer-events: none;\n            opacity: 0.4;\n        }\n    </style>\n    <script type=\"text/javascript\">\n\n        function featureNotAllowed() {\n            ");
            // Without feature access, featureNotAllowed shows the warning alert and returns
            // nothing; with access it only returns true.
            if (!License.HasAccessToFeatures())
            {
                writer.Write("\n            CustomAlert(\"This feature is disabled for your license type.\", \"Warning\", \"warning\");\n            ");
            }
            else
            {
                writer.Write(" return true; ");
            }
            writer.Write("\n        }\n        var pollingValidation = false;\n\n        $(document).ready(function () {\n            ");
            // Second license check: without access, the disabledbutton class (pointer-events none,
            // opacity 0.4) is added to legacyDiv, which wraps the whole main settings panel.
            if (!License.HasAccessToFeatures())
            {
                writer.Write("\n            $(\"#legacyDiv\").addClass(\"disabledbutton\");\n            ");
            }
            // The rest of the script comes from stored resource segments, with the site path
            // prefix written between each pair.
            WriteUTF8ResourceString(writer, 23737, 393, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 24130, 356, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 24486, 691, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 25177, 774, true);
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 25951, 2557, true);
        }

        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Writes the main panel, mixing fixed markup with values from ViewModel.RelayConfig; every
        /// value taken from data is HTML-encoded.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            WriteUTF8ResourceString(writer, 28508, 275, true);
            writer.Write(General.PathPrefix());
            writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />\n                Online Help\n            </a>\n        </div>\n        \n        <div style=\"margin-left: 10px;\">\n        ");
            if (!License.HasAccessToFeatures())
            {
                // The feature error page runs within the current request, and its output goes to
                // the response.
                Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 17);
            }
            writer.Write("\n        </div>\n        <div class=\"panelBody\" style=\"margin: 25px;font-size: 12px;\" id=\"legacyDiv\">\n            <div class=\"infoBlock\">\n                <table><tr><td><img src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 28783, 595, true);
            // With a key the Guid is shown; without one the instruction text is shown instead. The
            // cast to object gives both branches of the conditional a common type.
            Guid? agentKey = ViewModel.RelayConfig.AgentKey;
            writer.Write(HttpUtility.HtmlEncode(agentKey.HasValue ? (object)agentKey.Value : "Enable the cloud relay to receive an authentication key."));
            writer.Write("</span>\n                    </td>\n                </tr>\n                ");
            // The server picker appears only with two or more scan server rows; with zero or one
            // row the whole select row is left out.
            if (ViewModel.Scanservers.Rows.Count > 1)
            {
                WriteUTF8ResourceString(writer, 29378, 307, true);
                foreach (DataRow server in ViewModel.Scanservers.Rows)
                {
                    writer.Write("\n                                    <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(server["Servername"]));
                    writer.Write("\" ");
                    // An option is marked selected when its Servername text equals
                    // RelayConfig.ServerName; if none matches, the browser selects the first
                    // option.
                    if (ViewModel.RelayConfig.ServerName == server["Servername"].ToString())
                    {
                        writer.Write("selected=\"selected\"");
                    }
                    writer.Write(">\n                                        ");
                    writer.Write(HttpUtility.HtmlEncode(server["Servername"]));
                    writer.Write("\n                                    </option>\n                                ");
                }
                writer.Write("\n                            </select>\n                        </td>\n                    </tr>\n                ");
            }
            WriteUTF8ResourceString(writer, 29685, 265, true);
            // The enable checkbox mirrors RelayConfig.Enabled.
            if (ViewModel.RelayConfig.Enabled)
            {
                writer.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(writer, 29950, 384, true);
            // This block is visible only when there is no error message and validation or override
            // has been requested. Example: empty message with RequestValidation true gives false
            // || false, so no display:none is written.
            if (!string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\n                            <img src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 30334, 426, true);
            // The error block is visible only when a message exists and at least one of
            // OverrideAvailable, RequestValidation and RequestOverride is true. Example: message
            // "x" with only RequestOverride true gives false || false, so it shows.
            if (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.OverrideAvailable && !ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\n                            <img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/exclamation-mark.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle\"/><span style=\"margin-left: 7px;vertical-align: middle;\" id=\"relayErrorMessage\">");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
            writer.Write("</span>\n                        </div>  \n                        <div id=\"overrideMessage\" style=\"margin: 9px 0; ");
            // The override message shows only when there is an error message and OverrideAvailable
            // is true.
            if (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.OverrideAvailable)
            {
                writer.Write("display: none;");
            }
            writer.Write("\"> \n                            <span style=\"vertical-align: middle\"><img src=\"");
            writer.Write(General.PathPrefix());
            WriteUTF8ResourceString(writer, 30760, 313, true);
            // The green success block reuses RelayErrorMessage as its text. It shows only when the
            // relay is enabled, the message contains "granted" (a case-sensitive match), and none
            // of the override or validation flags is set.
            if (!ViewModel.RelayConfig.Enabled
                || string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage)
                || !ViewModel.RelayConfig.RelayErrorMessage.Contains("granted")
                || ViewModel.RelayConfig.OverrideAvailable
                || ViewModel.RelayConfig.RequestValidation
                || ViewModel.RelayConfig.RequestOverride)
            {
                writer.Write("display: none;");
            }
            writer.Write("\">\n                            <img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/check-circle.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle; margin-right: 5px;\"/>\n                            <span style=\"vertical-align: middle; color: #11aa11;\">");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
            writer.Write("</span>\n                        </div>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    </div>\n");
        }

        /// <summary>
        /// The content template keys must match the ContentPlaceHolder IDs in Scanning.master. The
        /// two literals are only the whitespace between Content blocks in the markup.
        /// </summary>
        private void BuildControlTree(scanning_echo_cloudrelayconfiguration_aspx page)
        {
            page.Title = "";
            page.MasterPageFile = "~/Scanning/Scanning.master";
            InitializeCulture();
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            IParserAccessor parser = page;
            parser.AddParsedSubObject(new LiteralControl("\n"));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
        }

        /// <summary>
        /// Order matters: the resource pointer must be set before any render delegate calls
        /// WriteUTF8ResourceString. The tree is built after the base initialization, and
        /// ValidateInput turns on validation of request values for later reads.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            Request.ValidateInput();
        }
    }
}
