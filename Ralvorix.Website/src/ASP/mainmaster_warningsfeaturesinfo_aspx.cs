/*
 * Renders a notification dropdown for the main master layout, made of a warning icon with a count
 * badge and a hidden panel of sections. The constructor records the page's file dependencies once
 * in static fields. FrameworkInitialize then builds the control tree, which routes all rendering
 * to __Render__control1. That method reads ViewModel and the current user and writes HTML straight
 * to the writer in a fixed section order: new features, Installation notifications, disabled
 * features, Gated notifications, the unsupported-browser notice, then Config, Informative and
 * Security notifications. Each local notification is handed to
 * LocalInstallationNotificationsInfo.aspx through one shared session key before a Server.Execute
 * call.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using LS.Extensions;
    
    
    /// <summary>
    /// Implements IRequiresSessionState so Session is available during rendering, which the
    /// notification loops need for their hand-off key.
    /// </summary>
    public class mainmaster_warningsfeaturesinfo_aspx : global::MainMaster_WarningsFeaturesInfo, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; once true, later constructors skip rebuilding the dependency
        /// list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the markup and code-behind paths, built by the first constructor and
        /// reused by every instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public mainmaster_warningsfeaturesinfo_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/MainMaster/WarningsFeaturesInfo.aspx";
            // Only the first instance fills the static fields; later instances reuse
            // __fileDependencies as it stands.
            if ((global::ASP.mainmaster_warningsfeaturesinfo_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/MainMaster/WarningsFeaturesInfo.aspx";
                dependencies[1] = "~/MainMaster/WarningsFeaturesInfo.aspx.cs";
                // The flag is set only after the dependencies are stored, so an exception here
                // leaves the flag false and the next constructor tries again.
                global::ASP.mainmaster_warningsfeaturesinfo_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mainmaster_warningsfeaturesinfo_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Culture is initialised before anything renders. The page then gets a render delegate in
        /// place of child controls, so all output comes from __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.mainmaster_warningsfeaturesinfo_aspx __ctrl) {
            this.InitializeCulture();
            // With this delegate set, Render calls __Render__control1 with the writer and writes
            // no child control markup.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the whole widget by hand, section by section, straight to __w. It reads ViewModel
        /// several times, and calls User.Current() and License.HasAccessToFeatures() again for each
        /// check, so those values are expected to stay the same within one render. disabledCount
        /// carries the number of disabled-feature rows into the browser notice. The session key
        /// localInstallationNotification is overwritten before each Server.Execute.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // && binds tighter than ||, so the role-and-license pair is one case. The widget
            // appears if an installation administrator's license lacks feature access, or the
            // browser is deprecated, or new features are shown, or any local notification exists.
            // If none of these holds, nothing at all is written.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AdministratorInstallation) && !ViewModel.License.HasAccessToFeatures() ||
                LS.User.Current().IsBrowserDeprecated ||
                ViewModel.ShowNewFeatures ||
                ViewModel.LocalInstallationNotifications.Any()) {
                __w.Write("\r\n<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px; ");
                // The container width grows with the digits of the badge. A TotalCount of 0 gives
                // 20px (icon only), 7 gives 38px, and 12 or more gives 43px.
                if (ViewModel.TotalCount == 0)
                {
                    __w.Write("width: 20px; ");
                }
                else if (ViewModel.TotalCount < 10)
                {
                    __w.Write("width: 38px; ");
                }
                else
                {
                    __w.Write("width: 43px; ");
                }
                __w.Write("\" id=\"licensewarnings\">\r\n    <a href=\"#\" class=\"warningsFeaturesInfo\">\r\n        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/warning.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" alt=\"warningsFeaturesInfo\" />\r\n        <span class=\"licenseWarningCount\" ");
                // When TotalCount is 0, the badge span is hidden and its text is empty (see the
                // next write), so only the icon is visible.
                if (ViewModel.TotalCount == 0)
                {
                    __w.Write("style=\"display: none;\"\r\n            ");
                }
                __w.Write(">");
                // A negative count also writes an empty string here. The span is hidden only at
                // exactly 0.
                __w.Write(ViewModel.TotalCount > 0 ? ViewModel.TotalCount.ToString() : "");
                __w.Write("</span>\r\n    </a>\r\n\r\n    <div style=\"display: none; min-width: 380px; border-radius: 5px; background-color: #f2f2f2;\" id=\"licensewarningsdiv\">\r\n        <p class=\"rightmenuitemarrow\" style=\"background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: ");
                // The arrow's fixed top offset depends on the UI modernization setting: 40px when
                // it is enabled and 28px otherwise. HtmlEncode takes the int as an object and
                // writes its string form.
                __w.Write(HttpUtility.HtmlEncode(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? 40 : 28));
                __w.Write("px; right: 257px; padding: 0px; margin: 0px; border: none;\"></p>\r\n        ");
                // Incremented once per disabled-feature block below. The browser notice later uses
                // its parity to choose a row background.
                int disabledCount = 0;
                // Pixel width and height for every feature, gated-feature and browser icon below.
                const int ICON_SIZE = 30;
                __w.Write("\r\n        <div style=\"max-height: 600px; overflow-y: auto; overflow-x: hidden;\">\r\n            ");
                // The feature list is written only when new features are shown or notifications
                // exist. Either case also opens the article element that wraps it.
                if (ViewModel.ShowNewFeatures || ViewModel.LocalInstallationNotifications.Count > 0)
                {
                    __w.Write("\r\n                <article id=\"menuFeatureInfos\">\r\n                    ");
                    // Every entry in NewFeatures gets a feature table. The access check below
                    // decides only whether a version heading can be written before it.
                    for (int i = 0; i < ViewModel.NewFeatures.Count; i++)
                    {
                        // A heading is considered for a feature only if the license has feature
                        // access or the feature is not gated.
                        if (ViewModel.License.HasAccessToFeatures() || !ViewModel.NewFeatures[i].IsGated)
                        {
                            // A heading is written when the version differs from the previous
                            // entry's. This groups correctly only if NewFeatures is ordered so
                            // that equal versions are adjacent. Example: versions [A, A, B] give
                            // headings before index 0 and index 2. With [A, B, A], A's heading
                            // appears twice.
                            if (i == 0 || ViewModel.NewFeatures[i].Version != ViewModel.NewFeatures[i - 1].Version)
                            {
                                __w.Write("\r\n                            <table id=\"newFeatureTitle");
                                __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Version));
                                __w.Write("\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                                <tr>\r\n                                    <td style=\"display: block;\">\r\n                                        <p style=\"float: left; border: none;\">New features in ");
                                __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Version));
                                __w.Write(" </p>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        ");
                            }
                        }
                        // The table id embeds the FeatureId, so two features with the same id
                        // would produce duplicate element ids.
                        __w.Write("\r\n                        <table id=\"newfeaturetable");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].FeatureId));
                        __w.Write("\" style=\"width: 100%; border-spacing: 5px; border-collapse: separate\">\r\n                            <tr>\r\n                                <td class=\"NotificationBorderInfo\">\r\n                                    <table style=\"width: 100%\">\r\n                                        <tr id=\"newfeaturedetails\">\r\n                                            <td style=\"padding-top: 10px; padding-bottom: 10px\">\r\n                                                <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Icon));
                        __w.Write("\" width=\"");
                        __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                        __w.Write("\" height=\"");
                        __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                        __w.Write("\" />\r\n                                            </td>\r\n                                            <td style=\"vertical-align: middle;\">\r\n                                                <dl>\r\n                                                    <dd class=\"notificationTitle\">\r\n                                                        <strong>");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Name));
                        __w.Write("</strong>\r\n                                                    </dd>\n                                                    ");
                        // The description row is omitted when Description is null or empty. A
                        // whitespace-only description still produces a row.
                        if (!string.IsNullOrEmpty(ViewModel.NewFeatures[i].Description)) {
                            __w.Write("\n                                                        <dd class=\"notificationDescription\">\r\n                                                            ");
                            __w.Write(ViewModel.NewFeatures[i].Description);
                            __w.Write("\r\n                                                        </dd>\n                                                    ");
                        }
                        // The dismiss control carries the feature id and version as data
                        // attributes for client-side handling. Its cell is marked stoppropagation.
                        __w.Write("\r\n                                                </dl>\r\n                                            </td>\r\n                                            <td style=\"vertical-align: middle;\" class=\"stoppropagation\">\r\n                                                <div class=\"closeFeatureInfo\" data-featureid=\"");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].FeatureId));
                        __w.Write("\" data-version=\"");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Version));
                        __w.Write("\">\r\n                                                    <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/closesmall.png\" width=\"10\" height=\"10\" align=\"absmiddle\" title=\"Dismiss\">\r\n                                                </div>\r\n                                            </td>\r\n                                        </tr>\r\n                                        ");
                        // The links row appears if either link is non-blank. Each button inside
                        // has its own check, so a feature can show one button or both.
                        if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].Link) || !string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].MenuLink))
                        {
                            __w.Write("\r\n                                            <tr id=\"newfeaturelinks\">\r\n                                                <td colspan=\"3\">\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            ");
                            if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].MenuLink))
                            {
                                __w.Write("\r\n                                                                <td><a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                // MenuLink is treated as relative to the application path prefix.
                                // Link, below, is written as given.
                                __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].MenuLink));
                                __w.Write("\" target=\"_blank\" class=\"btn\"><b>View config</b></a></td>\r\n                                                            ");
                            }
                            if (!string.IsNullOrWhiteSpace(ViewModel.NewFeatures[i].Link))
                            {
                                __w.Write("\r\n                                                                <td><a href=\"");
                                __w.Write(HttpUtility.HtmlEncode(ViewModel.NewFeatures[i].Link));
                                // ?data= and the encoded FeatureWarningQuerystring are appended to
                                // Link as given.
                                __w.Write("?data=");
                                __w.Write(HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring));
                                __w.Write("\" target=\"_blank\" class=\"btn\"><b>More info</b></a></td>\r\n                                                            ");
                            }
                            __w.Write("\r\n                                                            <td style=\"width: 100%\">&nbsp;</td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                </td>\r\n                                            </tr>\r\n                                        ");
                        }
                        __w.Write("\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
                    }
                }

                // The Installation heading and its notifications appear only when at least one
                // notification has that category.
                if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Installation)) {
                    __w.Write("\r\n                <table id=\"installationStatusTitle\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                    <tr>\r\n                        <td style=\"display: block;\">\r\n                            <p style=\"float: left; border: none;\">");
                    __w.Write(LS.Enums.Notification.Category.Installation.GetDescription());
                    __w.Write(" </p>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n\r\n\r\n                ");
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        // Notifications come in three passes, Critical, then Normal, then
                        // Information, each sorted by Title. A notification with any other
                        // criticality is not rendered in this section.
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Critical).OrderBy(x => x.Title))
                        {
                            // The session key is overwritten before each call, so at each
                            // Server.Execute it holds the current iteration's item. After all the
                            // loops it holds the last notification rendered.
                            Session["localInstallationNotification"] = attention;
                            // Server.Execute runs the child page inside this request and returns
                            // here. The loop then continues with the next notification.
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Normal).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Information).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                }

                // This test is on the license alone: unlike the outer condition, the administrator
                // role is not checked, so any user whose license lacks access sees this section.
                if (!ViewModel.License.HasAccessToFeatures()) {
                    __w.Write("\r\n                <table id=\"disabledFeaturesTitle\" style=\"border-collapse: collapse; width: 100%; background-color: #ffffff;\">\r\n                    <tbody>\r\n                        <tr>\r\n                            <td id=\"gatingWarningHeader\" colspan=\"3\" ");
                    // The top border is added when new features are shown.
                    if (ViewModel.ShowNewFeatures) {
                        __w.Write("style=\"border-top: solid 3px lightgrey;\"\r\n                                ");
                    }
                    __w.Write(">\r\n                                <p style=\"float: left; border: none;\">Features disabled</p>\r\n                            </td>\r\n                        </tr>\r\n                        ");
                    // Each gated feature is a sequence read by index: [0] is the icon file, [1]
                    // the display name and sort key, [2] the path segment of the Enable link. An
                    // entry with fewer than three items would fail at the indexing.
                    foreach (var gatedfeature in ViewModel.GatedFeatures.OrderBy(x => x[1]))
                    {
                        __w.Write("\r\n                        <table id=\"featureDisabledTable\" style=\"width: 100%; border-spacing: 5px; border-collapse: separate\">\r\n                            <tr>\r\n                                <td class=\"NotificationBorderWarning\">\r\n                                    <table style=\"width: 100%\">\r\n                                        <tr id=\"gatedfeaturedetails\">\r\n                                            <td style=\"vertical-align: middle; padding-top: 10px; padding-bottom: 10px\">\r\n                                                <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(gatedfeature[0]));
                        __w.Write("\" width=\"");
                        __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                        __w.Write("\" height=\"");
                        __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                        __w.Write("\" />\r\n                                            </td>\r\n                                            <td style=\"vertical-align: middle;\">\r\n                                                <dl>\r\n                                                    <dd class=\"notificationTitle\">\r\n                                                        <strong>");
                        __w.Write(HttpUtility.HtmlEncode(gatedfeature[1]));
                        __w.Write("</strong>\r\n                                                    </dd>\r\n                                                </dl>\r\n                                            </td>\r\n                                            <td></td>\r\n                                        </tr>\r\n                                        <tr id=\"gatedfeaturelinks\">\r\n                                            <td colspan=\"3\">\r\n                                                <table>\r\n                                                    <tr>\r\n                                                        <td>\r\n                                                            <table>\r\n                                                                <tr>\r\n                                                                    <td><a href=\"https://ralvorix.com/");
                        // The segment sits between a fixed site root and /?data=, followed by the
                        // same querystring used by the More info buttons.
                        __w.Write(HttpUtility.HtmlEncode(gatedfeature[2]));
                        __w.Write("/?data=");
                        __w.Write(HttpUtility.HtmlEncode(ViewModel.FeatureWarningQuerystring));
                        __w.Write("\" target=\"_blank\" class=\"btn\"><b>Enable</b></a></td>\r\n                                                                </tr>\r\n                                                            </table>\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                </table>\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n\r\n                        ");
                        // Example: three disabled features leave disabledCount at 3, which is odd,
                        // so the browser notice row below gets no grey background.
                        disabledCount++;
                    }
                    __w.Write("\r\n                    </tbody>\r\n                </table>\r\n                ");
                }

                // Gated notifications are rendered whenever any exist. The test that follows
                // decides only whether their heading is written.
                if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Gated)) {
                    // The heading is written only when the license has feature access. Without
                    // access, the Features disabled section above is followed directly by the
                    // Gated notifications, with no heading of their own.
                    if (ViewModel.License.HasAccessToFeatures()) {
                        __w.Write("\r\n                <table id=\"installationStatusTitle\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                    <tr>\r\n                        <td style=\"display: block;\">\r\n                            <p style=\"float: left; border: none;\">");
                        __w.Write(LS.Enums.Notification.Category.Gated.GetDescription());
                        __w.Write(" </p>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                ");
                    }
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        // Same three-pass order as the Installation section: Critical, Normal,
                        // Information, each sorted by Title.
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Gated && x.Criticality == LS.Enums.Notification.Criticality.Critical).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Gated && x.Criticality == LS.Enums.Notification.Criticality.Normal).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Gated && x.Criticality == LS.Enums.Notification.Criticality.Information).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                }

                // The notice depends only on the user's deprecated-browser flag, not on the view
                // model.
                if (LS.User.Current().IsBrowserDeprecated) {
                    __w.Write("\r\n                <table style=\"border-collapse: collapse; width: 100%;\">\r\n                    <tbody>\r\n                        <tr>\r\n                            <td id=\"above95percentWarningHeader\" colspan=\"3\" ");
                    // The top border is added when new features are shown.
                    if (ViewModel.ShowNewFeatures) {
                        __w.Write("style=\"border-top: solid 3px lightgrey;\"\r\n                                ");
                    }
                    __w.Write(">\r\n                                <p style=\"float: left; border: none;\">Licensing</p>\r\n                            </td>\r\n                        </tr>\r\n                        <tr ");
                    // The row is grey when disabledCount is even, including 0. So with no disabled
                    // features, or with two, the notice is grey; with one or three it is not.
                    if (disabledCount % 2 == 0)
                    {
                        __w.Write("style=\"background-color: #f2f2f2;\"\r\n                            ");
                    }
                    __w.Write(">\r\n                            <td>\r\n                                <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/Unsupported.png\" width=\"");
                    __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                    __w.Write("\" height=\"");
                    __w.Write(HttpUtility.HtmlEncode(ICON_SIZE));
                    __w.Write("\" />\r\n                            </td>\r\n                            <td>\r\n                                <div style=\"margin: 5px 0px 5px 5px;\">\r\n                                    Your web browser is unsupported.<br />\r\n                                    Use one of these browsers instead to enjoy Ralvorix at its full potential:\r\n                                               \r\n                                    <br />\r\n                                    <b>Internet Explorer 11</b>, <b>Firefox</b> or <b>Chrome</b>.\r\n                                   \r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </tbody>\r\n                </table>\r\n                ");
                }

                // The Config section follows the same pattern: a heading appears only if a Config
                // notification exists, then the same three criticality passes run.
                if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Config)) {
                    __w.Write("\r\n                <table id=\"installationStatusTitle\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                    <tr>\r\n                        <td style=\"display: block;\">\r\n                            <p style=\"float: left; border: none;\">");
                    __w.Write(LS.Enums.Notification.Category.Config.GetDescription());
                    __w.Write(" </p>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n\r\n                ");
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Config && x.Criticality == LS.Enums.Notification.Criticality.Critical).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Config && x.Criticality == LS.Enums.Notification.Criticality.Normal).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Config && x.Criticality == LS.Enums.Notification.Criticality.Information).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                }

                // The Informative section follows the same pattern and the same pass order as the
                // Config section.
                if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Informative)) {
                    __w.Write("\r\n                <table id=\"installationStatusTitle\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                    <tr>\r\n                        <td style=\"display: block;\">\r\n                            <p style=\"float: left; border: none;\">");
                    __w.Write(LS.Enums.Notification.Category.Informative.GetDescription());
                    __w.Write(" </p>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n\r\n                ");
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Informative && x.Criticality == LS.Enums.Notification.Criticality.Critical).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Informative && x.Criticality == LS.Enums.Notification.Criticality.Normal).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Informative && x.Criticality == LS.Enums.Notification.Criticality.Information).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                }

                // The Security section differs: Critical and Normal are merged into one pass
                // sorted by Title, so they interleave alphabetically. Information items follow in
                // a second pass.
                if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Security)) {
                    __w.Write("\r\n                <table id=\"installationStatusTitle\" style=\"display: block; width: 100%; background-color: #ffffff;\">\r\n                    <tr>\r\n                        <td style=\"display: block;\">\r\n                            <p style=\"float: left; border: none;\">");
                    __w.Write(LS.Enums.Notification.Category.Security.GetDescription());
                    __w.Write(" </p>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n\r\n                ");
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        // Example: critical "Zeta" and normal "Alpha" render as Alpha then Zeta.
                        // In the other sections, Zeta would come first.
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Security && (x.Criticality == LS.Enums.Notification.Criticality.Critical || x.Criticality == LS.Enums.Notification.Criticality.Normal)).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                    if (ViewModel.LocalInstallationNotifications.Any())
                    {
                        // A second pass handles Information items. Any other criticality is
                        // skipped, as in the other sections.
                        foreach (var attention in ViewModel.LocalInstallationNotifications.Where(x => x.Category == LS.Enums.Notification.Category.Security && x.Criticality == LS.Enums.Notification.Criticality.Information).OrderBy(x => x.Title))
                        {
                            Session["localInstallationNotification"] = attention;
                            Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                        }
                    }
                }
                // Closes the scroll area, the hidden panel and the outer container opened at the
                // top of the widget.
                __w.Write("\r\n            </article>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
            }
        }

        /// <summary>
        /// The dependencies are attached after the control tree is built. The constructor has
        /// already filled the static field before the framework calls this.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mainmaster_warningsfeaturesinfo_aspx.__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 699977000;
        }
        
        /// <summary>
        /// Delegates to the base page pipeline, which ends up in the render delegate set up in
        /// __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
