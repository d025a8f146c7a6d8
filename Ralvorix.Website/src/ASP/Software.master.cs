/*
 * Builds the Software section's master page, nested inside a parent master, and renders its two
 * content regions with delegates that write HTML directly. The head region sends no-cache headers
 * and writes inline styles, versioned script tags and a jQuery ready handler. The main region
 * writes a left navigation column followed by the child page's content. One flag, UI
 * modernization, picks both the CSS and the menu: frames built from NavigationFrameControl, or a
 * nested HTML table. The order is fixed: FrameworkInitialize builds the tree, the template
 * callbacks create the placeholders, and the render delegates later render each placeholder as
 * their container's first child.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.CustomControls;
using LS.Enums;
using LS.Models.Exchange;
using LS.Models.Office365;
using LS.Utility;
using LS.WS;
using System.Collections.Generic;

namespace ASP
{
    /// <summary>
    /// Page-level behaviour comes from Software_Software. This class only builds the control tree
    /// and writes markup around the content regions.
    /// </summary>
    public class software_software_master : Software_Software
    {
        /// <summary>
        /// Records where this master lives and registers the two placeholder names, so content
        /// pages that target them are accepted.
        /// </summary>
        public software_software_master()
        {
            // The framework uses this app-relative path when it resolves relative URLs and locates
            // this master.
            AppRelativeVirtualPath = "~/Software/Software.master";
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// The base call has to run before BuildControlTree. The tree is then in place before the
        /// content templates are instantiated during page setup.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // This master is itself nested in main.master. The casts to global::main further down
            // depend on this value, and a different parent type would throw InvalidCastException
            // there.
            MasterPageFile = "~/main.master";
            // The templates are registered under the names of the parent master's regions. The
            // parent calls back into BuildHeadContent and BuildMainContent when it instantiates
            // them.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            // The two newline literals only reproduce whitespace from between the content blocks
            // and carry no markup.
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Creates a placeholder under the given id. If the child page supplied a template for that
        /// id, the template is instantiated into it. Otherwise defaultText is added as a literal,
        /// and when defaultText is null the holder stays empty. For example, a page with no
        /// MainContent template gets an empty main holder, while the head holder gets only
        /// whitespace.
        /// </summary>
        private ContentPlaceHolder BuildPlaceHolder(string id, string defaultText)
        {
            ContentPlaceHolder holder = new ContentPlaceHolder();
            // Binds the holder to this master, so controls created inside it belong to this
            // template control.
            holder.TemplateControl = this;
            holder.ID = id;
            // ContentTemplates can be null when no content page has supplied any templates. The
            // null check keeps the lookup from throwing.
            ITemplate template = ContentTemplates != null ? (ITemplate)ContentTemplates[id] : null;
            if (template != null)
            {
                InstantiateInContentPlaceHolder(holder, template);
            }
            else if (defaultText != null)
            {
                ((IParserAccessor)holder).AddParsedSubObject(new LiteralControl(defaultText));
            }
            return holder;
        }

        /// <summary>
        /// The parent master calls this when it builds its head region. The holder is stored in
        /// HeadContent and is the container's only parsed child, which is why RenderHeadContent can
        /// reach it as Controls[0].
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            HeadContent = BuildPlaceHolder("HeadContent", "\r\n    ");
            ((IParserAccessor)container).AddParsedSubObject(HeadContent);
            // A render delegate replaces the container's default child rendering.
            // RenderHeadContent must therefore render the holder itself, or the child page's head
            // content would be lost.
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        /// <summary>
        /// Works the same way as BuildHeadContent, but passes no default text: a page without a
        /// main template gets an empty region.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            MainContent = BuildPlaceHolder("MainContent", null);
            ((IParserAccessor)container).AddParsedSubObject(MainContent);
            // RenderMainContent takes over rendering, so it has to render Controls[0], the
            // MainContent holder, itself.
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Each call fetches the current user again through LS.User.Current(). Nothing is cached
        /// between checks, so every permission test in the menus does a fresh lookup.
        /// </summary>
        private static bool HasPermission(Permission permission)
        {
            return LS.User.Current().IsInRole(permission);
        }

        /// <summary>
        /// Writes one script tag whose URL is prefix + path + "?" + the HTML-encoded web version.
        /// For prefix "/" and path "js/JSON2.js" the src becomes "/js/JSON2.js?" followed by the
        /// version. When the version string changes the URL changes too, so browsers will not reuse
        /// an older cached copy.
        /// </summary>
        private static void WriteScriptReference(HtmlTextWriter writer, string path)
        {
            writer.Write("\r\n    <script src=\"");
            writer.Write(General.PathPrefix());
            writer.Write(path);
            writer.Write("?");
            writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
            writer.Write("\" type=\"text/javascript\"></script>");
        }

        /// <summary>
        /// Writes the head region: caching headers, an optional navigation stylesheet, inline CSS,
        /// script tags and the ready handler. The child page's own head content goes last.
        /// </summary>
        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    ");
            // The headers are set during rendering. They only take effect if the response has not
            // yet been flushed to the client when this runs.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // The flag is read once and reused for every branch in this method. RenderMainContent
            // reads it again on its own.
            bool modern = ApplicationProperties.IsUiModernizationEnabled();
            if (modern)
            {
                // Only the modern layout loads the separate navigation stylesheet. It uses the
                // same version-query scheme as the script tags.
                writer.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("css/Navigation.css.aspx?");
                writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
                writer.Write("\" />\r\n    ");
            }

            writer.Write("\r\n    <style type=\"text/css\">\r\n        body {\r\n            font-family: Arial, sans-serif;\r\n            font-size: 12px;\r\n            margin: 1px 0px 20px 0px;\r\n            color: #333333;\r\n            min-width: 1000px;\r\n            padding: 0;\r\n            margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n\r\n        ");
            // Classic mode styles #navigationLeft inline as a fixed 160px column. That width
            // matches the 160px content margin computed below.
            if (!modern)
            {
                writer.Write("\r\n            /* MENU LEFT */\r\n            #navigationLeft {\r\n                position: fixed;\r\n                left: 0px;\r\n                width: 160px;                       /*EDITED*/\r\n\t\t\t    height:100%;\r\n\t\t\t    border-right: 1px solid #B6B6B6;\r\n\t\t\t    background-color: white;\r\n\t\t\t    z-index: 10;\r\n            }\r\n            #navigationLeft {\r\n                overflow-y: auto;\r\n            }\r\n            #navigationLeft a.active{ color: #FF6600;}\r\n        ");
            }
            writer.Write("\r\n        \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n            left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  \r\n            margin-left: ");
            // In the modern layout the content margin is the navigation width plus a 10px gap; in
            // classic mode it is the fixed 160px column. For example, a navigation width of 200
            // gives "margin-left: 210px".
            int leftMargin = modern ? General.GetNavigationLeftWidth() + 10 : 160;
            // The value is an integer, so HTML encoding leaves the digits unchanged.
            writer.Write(HttpUtility.HtmlEncode(leftMargin.ToString()));
            writer.Write("px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-left: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n            color: black;          \r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n            width: 100%;\r\n        }\r\n\r\n        /* PAGE TEST */\r\n        .content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r\n\r\n        \r\n        .configcell {\r\n            background-color: white;\r\n           border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n                width: 100%;\r\n            float: left;\r\n            padding: 0px;\r\n            margin-top: -13px;\r\n            padding-bottom: 10px;\r\n        }\r\n\r\n        .btn img {\r\n            float: left;\r\n        }\r\n        .showdetails img {\r\n            float: left;\r\n        }\r\n        a.scannow {\r\n            width: 75px;\r\n        }\r\n\r\n        /* UI SPINNER TIME */\r\n        .ui-spinner {\r\n            display: inline-block;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: relative;\r\n            vertical-align: middle; \r\n        }\r\n\r\n        .ui-spinner-input {\r\n            background: none repeat scroll 0 0 transparent;\r\n            border: medium none;\r\n            margin: 0.2em 22px 0.2em 0.4em;\r\n            padding: 0;\r\n            vertical-align: middle;\r\n        }\r\n        .ui-spinner-button {\r\n            cursor: default;\r\n            display: block;\r\n            font-size: 0.5em;\r\n            height: 50%;\r\n            margin: 0;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: absolute;\r\n            right: 0;\r\n            text-align: center;\r\n            width: 16px;\r\n            z-index: 100;\r\n        }\r\n        .ui-spinner a.ui-spinner-button {\r\n            border-bottom: medium none;\r\n            border-right: medium none;\r\n            border-top: medium none;\r\n        }\r\n        .ui-spinner .ui-icon {\r\n            left: 0;\r\n            margin-top: -8px;\r\n            position: absolute;\r\n            top: 50%;\r\n        }\r\n        .ui-spinner-up {\r\n            top: 0;\r\n        }\r\n        .ui-spinner-down {\r\n            bottom: 0;\r\n        }\r\n        span.ui-spinner {\r\n            background: none repeat scroll 0 0 transparent;\r\n        }\r\n        .ui-spinner .ui-icon-triangle-1-s {\r\n            background-position: -65px -16px;\r\n        }    \r\n\r\n        #actworkscan h5\r\n        {\r\n            margin-top: 5px;    \r\n        }\r\n    </style>");

            // The tags are written in this order. Browsers run ordinary script tags in document
            // order, so later files can use what earlier ones define.
            WriteScriptReference(writer, "js/globalize.js");
            WriteScriptReference(writer, "js/jquery.jeditable.js");
            WriteScriptReference(writer, "js/ConfigTable.js.aspx");
            WriteScriptReference(writer, "js/jquery.dataTables.Tomextensions.js");
            WriteScriptReference(writer, "js/JSON2.js");

            // On ready, the handler turns off jQuery AJAX caching and shifts .configheader left by
            // the horizontal scroll offset to keep it in place. It floats #contentSite left when
            // the table is wider than the content area minus 50px. For example, a content width of
            // 900 gives w = 850, and a 1000px table then triggers the float.
            writer.Write("\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n            var confhleft = parseInt($('.configheader').css('left'));\r\n\r\n            $(window).scroll(function () {\r\n                $('.configheader').css({ 'left': confhleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#contentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width());\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let's float...\r\n\r\n            ");
            // Firing resize once on ready sizes the navigation column straight away. The resize
            // handler written below is registered when the script is parsed, which is before ready
            // fires.
            if (modern)
            {
                writer.Write("\r\n                $(window).trigger('resize');\r\n            ");
            }
            writer.Write("\r\n        });\r\n      \r\n        ");
            if (modern)
            {
                // The handler sets the navigation height to the window height minus the menu
                // height minus 16px. A 900px window with a menu height of 60 gives 824px. The menu
                // height is written into a JavaScript string literal and read back with parseInt.
                writer.Write("\r\n            $(window).resize(function () {\r\n                $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('");
                writer.Write(HttpUtility.HtmlEncode(General.GetMenuHeight().ToString()));
                writer.Write("') - 16 + 'px');\r\n            });\r\n        ");
            }
            writer.Write("\r\n\r\n    </script>\r\n    ");
            // Controls[0] is the HeadContent holder added in BuildHeadContent. Rendering it after
            // the inline styles means equally specific rules from the child page come later and
            // win.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }

        /// <summary>
        /// Wraps the navigation in #navigationLeft and the child page's content in #contentSite.
        /// Both are styled by the CSS written in RenderHeadContent.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    \r\n    <div id=\"navigationLeft\">\r\n        ");
            // The head CSS was chosen with the same flag. The menu markup matches its styles only
            // as long as both reads return the same value.
            if (ApplicationProperties.IsUiModernizationEnabled())
            {
                RenderNavigationFrames(writer);
            }
            else
            {
                RenderClassicMenu(writer);
            }
            writer.Write("\r\n    </div>\r\n\r\n        <div id=\"contentSite\">\r\n            ");
            // Controls[0] is the MainContent holder created in BuildMainContent, so the child
            // page's body lands inside #contentSite.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n\r\n");
        }

        /// <summary>
        /// HtmlTextWriter.Write(object) writes the object's string form. The frame's markup
        /// therefore comes from NavigationFrameControl's ToString, not from RenderControl.
        /// </summary>
        private static void WriteFrame(HtmlTextWriter writer, string title, LsControl[] links)
        {
            writer.Write(new NavigationFrameControl { Text = title, Links = links });
        }

        /// <summary>
        /// Writes the modern menu as a fixed sequence of frames, in the same order as the classic
        /// table. Links that carry a Permission are passed to the control with that value. Apart
        /// from the license keys frame, this method does not test permissions itself.
        /// </summary>
        private void RenderNavigationFrames(HtmlTextWriter writer)
        {
            string prefix = General.PathPrefix();

            // Report options always come first here and are built by Reportaspx from the shared
            // url. The classic menu instead writes its own report options, and only on report
            // pages.
            writer.Write(Reportaspx.LeftMenuReportOptions(url, false));
            writer.Write("\r\n\r\n            ");

            WriteFrame(writer, "Windows", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "windowsreport", Image = "software.png", Text = "Windows software", Link = prefix + "Software/report.aspx?det=web50windowssoftware&title=Windows%20software" },
                new NavigationLinkControl { CssClass = "licensetrackSoftware", Image = "editlicense.png", Text = "Edit purchased licenses", Link = prefix + "Software/licenses/SoftwareLicenses.aspx", Permission = Permission.EditLicenses },
                new NavigationLinkControl { ID = "licenseRegular", Image = "license.png", Text = "License compliance", Link = prefix + "Software/licenses/licensecalc.aspx", Permission = Permission.LicenseCompliance },
                new NavigationLinkControl { ID = "author", Image = "activexsoft.png", Text = "Authorization", Link = prefix + "Software/Authorization", Permission = Permission.Configuration }
            });
            writer.Write("\r\n\r\n            ");

            WriteFrame(writer, "Linux", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "linuxreport", Image = "disc-blue-linux.png", Text = "Linux software", Link = prefix + "Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20software", CypressAttribute = "software-linux" }
            });
            writer.Write("\r\n\r\n            ");

            WriteFrame(writer, "Apple Mac", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "macreport", Image = "disc-blue-mac.png", Text = "Apple Mac software", Link = prefix + "Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20software", CypressAttribute = "software-mac" }
            });
            writer.Write("\r\n\r\n            ");

            // The frame is written only when the user holds at least one of the two permissions.
            // Each link still carries the specific permission it needs.
            if (HasPermission(Permission.LicenseKeys) || HasPermission(Permission.ProductKeys))
            {
                WriteFrame(writer, "License keys", new LsControl[]
                {
                    new NavigationLinkControl { CssClass = "licensereport", Image = "key.png", Text = "Scanned license keys", Link = prefix + "Software/report.aspx?det=web50scannedlicensekeys&title=License%3a+software+licensekey+summary", Permission = Permission.LicenseKeys, CypressAttribute = "software-scannedlicensekeys" },
                    new NavigationLinkControl { ID = "productkeys", Image = "application_key.png", Text = "License key settings", Link = prefix + "Software/ProductKeys", Permission = Permission.ProductKeys }
                });
                writer.Write("\r\n            ");
            }

            WriteFrame(writer, "Anti-virus", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "antivirusreport", Image = "tick-shield.png", Text = "Scanned anti-virus", Link = prefix + "Software/report.aspx?det=web50scannedantivirus&title=Scanned anti-virus", CypressAttribute = "software-scannedantivirus" },
                new NavigationLinkControl { ID = "antivir", Image = "shield.png", Text = "Anti-virus settings", Link = prefix + "Software/Antivirus", Permission = Permission.Configuration }
            });
            writer.Write("\r\n\r\n            ");

            WriteFrame(writer, "Operating systems", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "osreport", Image = "Windows16.png", Text = "Scanned OS", Link = prefix + "Software/report.aspx?det=web50scannedos&title=Scanned%20OS", CypressAttribute = "software-scannedos" },
                new NavigationLinkControl { CssClass = "licensetrackOS", Image = "editlicense.png", Text = "Edit purchased licenses", Link = prefix + "Software/licenses/WindowsLicenses.aspx", Permission = Permission.EditLicenses },
                new NavigationLinkControl { ID = "licenseOS", Image = "license.png", Text = "License compliance", Link = prefix + "Software/licenses/licensecalcOS.aspx", Permission = Permission.LicenseCompliance }
            });
            writer.Write("\r\n\r\n            ");

            WriteFrame(writer, "SQL servers", new LsControl[]
            {
                new NavigationLinkControl { CssClass = "sqlreport", Image = "sqlserver16.png", Text = "Scanned SQL servers", Link = prefix + "Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20servers", CypressAttribute = "software-scannedsqlservers" },
                new NavigationLinkControl { CssClass = "licensetrackSQL", Image = "editlicense.png", Text = "Edit purchased Licenses", Link = prefix + "Software/licenses/SQLLicenses.aspx", Permission = Permission.EditLicenses },
                new NavigationLinkControl { ID = "licenseSQL", Image = "license.png", Text = "License compliance", Link = prefix + "Software/licenses/licensecalcSQL.aspx", Permission = Permission.LicenseCompliance }
            });
            writer.Write("\r\n\r\n            ");

            // The cast depends on MasterPageFile being main.master. It gives access to the
            // organization and server lists that the parent master holds.
            global::main mainMaster = (global::main)Master;
            // The Count check means no frame is written for an empty list. The collection itself
            // must be non-null, or this line throws.
            if (mainMaster.Office365Organizations.Count > 0)
            {
                // Each organization becomes one link. Its ID is "office365organization" followed
                // by the tenant id, and the tenant id is URL-encoded in the query. ToArray yields
                // a NavigationLinkControl array, which array covariance lets the code pass as
                // LsControl[].
                WriteFrame(writer, "Microsoft 365 Organizations", mainMaster.Office365Organizations.Select(x => new NavigationLinkControl
                {
                    ID = "office365organization" + x.TenantId,
                    Image = "office365_16.png",
                    Text = x.Displayname,
                    Link = prefix + "Software/OrganizationOffice365.aspx?tenantid=" + HttpUtility.UrlEncode(x.TenantId.ToString())
                }).ToArray());
                writer.Write("\r\n            ");
            }
            if (mainMaster.ExchangeServers.Count > 0)
            {
                // Each server becomes one link labelled with its name. AssetId is inserted into
                // the query string in its plain string form.
                WriteFrame(writer, "Exchange servers", mainMaster.ExchangeServers.Select(x => new NavigationLinkControl
                {
                    Image = "exchange16.png",
                    Text = x.Name,
                    Link = prefix + "AssetExchange.aspx?assetid=" + x.AssetId + "&maindet=exchange&subdet=server"
                }).ToArray());
                writer.Write("\r\n            ");
            }
        }

        /// <summary>
        /// Writes the classic menu as one table with id configtable. The sections follow in the
        /// same order as the modern frames, and most optional links are gated by a HasPermission
        /// check.
        /// </summary>
        private void RenderClassicMenu(HtmlTextWriter writer)
        {
            string prefix = General.PathPrefix();
            // This is a case-sensitive substring test on the whole URL, query string included. Any
            // URL containing "report.aspx" anywhere counts, but "Report.aspx" does not.
            bool isReport = Request.Url.ToString().Contains("report.aspx");

            writer.Write("\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n                 ");
            if (isReport)
            {
                RenderClassicReportOptions(writer, prefix);
            }
            // The first category header gets a top border only when report options sit above it,
            // so that a line separates the two blocks.
            writer.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; ");
            if (isReport)
            {
                writer.Write("border-top:1px solid #b6b6b6;");
            }
            writer.Write("\">\r\n                        Windows\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/software.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a class=\"windowsreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50windowssoftware&title=Windows%20Software\">Windows Software</a></td>\r\n                            </tr>\r\n                            ");
            // Each optional row has its own permission check. A user with only LicenseCompliance,
            // for example, sees the compliance row but not the edit row.
            if (HasPermission(Permission.EditLicenses))
            {
                writer.Write("\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/SoftwareLicenses.aspx\" class=\"licensetrackSoftware\">Edit Purchased Licenses</a></td>\r\n                                </tr>\r\n                            ");
            }
            if (HasPermission(Permission.LicenseCompliance))
            {
                writer.Write("\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/licensecalc.aspx\" id=\"licenseRegular\">License Compliance</a></td>\r\n                                </tr>\r\n                            \r\n                            ");
            }
            if (HasPermission(Permission.Configuration))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/activexsoft.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/Authorization\" id=\"author\">Authorization</a></td>\r\n                            </tr>\r\n                            ");
            }
            // The Linux and Mac rows are written for every user, with no permission check.
            writer.Write("\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Linux\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/disc-blue-linux.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                        <td class=\"stippel\"><a class=\"linuxreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software\" data-cy=\"software-linux\">Linux Software</a></td>\r\n                    </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Apple Mac\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/disc-blue-mac.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                        <td class=\"stippel\"><a class=\"macreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software\" data-cy=\"software-mac\">Apple Mac Software</a></td>\r\n                    </tr>\r\n                    </table></td>\r\n                </tr>");

            // The later sections are written in fixed order. Each helper adds complete table rows
            // to the configtable.
            RenderClassicLicenseKeys(writer, prefix);
            RenderClassicAntivirus(writer, prefix);
            RenderClassicOperatingSystems(writer, prefix);
            RenderClassicSqlServers(writer, prefix);

            // Uses the same cast to the parent master as the modern menu, for the same
            // organization and server lists.
            global::main mainMaster = (global::main)Master;
            if (mainMaster.Office365Organizations.Count > 0)
            {
                RenderClassicOffice365(writer, prefix, mainMaster.Office365Organizations);
            }
            if (mainMaster.ExchangeServers.Count > 0)
            {
                RenderClassicExchange(writer, prefix, mainMaster.ExchangeServers);
            }
            // The final row adds 62px of empty space below the last section before the table
            // closes.
            writer.Write("\r\n                <tr style=\"height: 62px;\">\r\n                    <td></td>   \r\n                </tr>\r\n            </table>\r\n        ");
        }

        /// <summary>
        /// Writes the report-option rows: rescan, wake-on-LAN, ping, three export links and a
        /// deployment block. The action rows start hidden with display:none, and nothing in this
        /// method makes them visible.
        /// </summary>
        private void RenderClassicReportOptions(HtmlTextWriter writer, string prefix)
        {
            // Request["det"] searches the request's collections in turn. A missing value becomes
            // "", so ToLower never sees null. Lowercasing makes the comparisons below
            // case-insensitive: "Changes" matches "changes".
            string det = (Request["det"] ?? string.Empty).ToLower();

            writer.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">\r\n                            Report options\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                ");
            // Rescan is left out for the "changes" and "web50deploymentlogs" reports, while
            // wake-on-LAN is left out only for deployment logs. So det=changes with both
            // permissions shows the wake-on-LAN row but not the rescan row.
            if (HasPermission(Permission.Rescan) && det != "changes" && det != "web50deploymentlogs")
            {
                writer.Write("\r\n                                    <tr id=\"rescanrow\" style=\"display: none;\">\r\n                                        <td valign=\"middle\" colspan=\"2\" style=\"border-bottom: 1px solid #B6B6B6;\">\r\n                                            <a class=\"clickrescan btn\" style=\"float: left; margin: 5px 3px;\" href=\"");
                writer.Write(prefix);
                writer.Write("rescan.aspx?");
                // url is written as is between "rescan.aspx?" and "&amp;full=1". It therefore has
                // to be query-string text that is already valid inside an href attribute.
                writer.Write(url);
                writer.Write("&amp;full=1\" target=\"frmrescan\" data-action=\"rescan\">\r\n                                                <img src=\"");
                writer.Write(prefix);
                writer.Write("actions/fullscan.png\" alt=\"\" width=\"12\" height=\"12\" style=\"float: initial;\"/>\r\n                                                Rescan asset(s)\r\n                                            </a>\r\n                                            &nbsp;\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
            }
            if (HasPermission(Permission.WakeOnLan) && det != "web50deploymentlogs")
            {
                writer.Write("\r\n                                <tr id=\"wolrow\" style=\"display: none;\">\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
                writer.Write(prefix);
                writer.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clickwol clicklink\" href=\"");
                writer.Write(prefix);
                writer.Write("rescan.aspx?");
                // Same link shape as rescan, with wol=1 added. It also targets the frmrescan
                // frame.
                writer.Write(url);
                writer.Write("&amp;full=1&amp;wol=1\"\r\n                                            target=\"frmrescan\">Wake On Lan Assets</a>\r\n                                    </td>\r\n                                </tr>\r\n                                ");
            }
            // The ping row has no permission check and starts hidden, like the other action rows.
            writer.Write("\r\n                                <tr id=\"pingassetrow\" style=\"display: none;\">\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            writer.Write(prefix);
            writer.Write("actions/tester.png\" width=\"16\" height=\"16\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pingassets()\">Ping Assets </a>\r\n                                    </td>\r\n                                </tr>");

            // Each query fragment ends with "&amp;" because the shared url is appended right after
            // it. The ampersands are HTML-encoded because they sit inside an href attribute. Only
            // the Excel link gets an id (exportxls).
            WriteExportRow(writer, prefix, "excel.png", "Export to Excel", "export=xls&amp;", " id=\"exportxls\"");
            WriteExportRow(writer, prefix, "csv.png", "Export to CSV", "export=csv&amp;type=2&amp;", string.Empty);
            WriteExportRow(writer, prefix, "xml.png", "Export to XML", "export=xml&amp;type=2&amp;", string.Empty);

            // The deployment header and its row share the class deploymentMenu and start hidden.
            // The "Deploy package" link points to "#", so clicking it does not leave the page.
            writer.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                        <td class=\"tabheader\" style=\"border-top:1px solid #b6b6b6;\">\r\n                            Deployment\r\n                        </td>\r\n                    </tr>\r\n                    <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy package</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
        }

        /// <summary>
        /// Writes one export row. The same title serves as the icon's title attribute and as the
        /// link text, and the href is prefix + "export.aspx?" + query + url. For the Excel call
        /// this gives "export.aspx?export=xls&amp;amp;" followed by url, with id="exportxls" after
        /// the closing quote. title and idAttribute are written without encoding.
        /// </summary>
        private void WriteExportRow(HtmlTextWriter writer, string prefix, string icon, string title, string query, string idAttribute)
        {
            writer.Write("\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            writer.Write(prefix);
            writer.Write("images/" + icon + "\" border=\"0\" align=\"absbottom\" title=\"" + title + "\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
            writer.Write(prefix);
            writer.Write("export.aspx?" + query);
            writer.Write(url);
            writer.Write("\"" + idAttribute + ">" + title + "</a>\r\n                                    </td>\r\n                                </tr>");
        }

        /// <summary>
        /// Writes the license-keys section. Unlike the modern menu, its header and inner table are
        /// written even when the user has neither permission, which leaves an empty section.
        /// </summary>
        private void RenderClassicLicenseKeys(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        License keys\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        ");
            if (HasPermission(Permission.LicenseKeys))
            {
                writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a class=\"licensereport\" href=\"");
                writer.Write(prefix);
                writer.Write("Software/report.aspx?det=web50scannedlicensekeys&title=License%3a+Software+licensekey+summary\" data-cy=\"software-scannedlicensekeys\">Scanned license keys</a></td>\r\n                        </tr>\r\n                        ");
            }
            // The settings row is shown to users with ProductKeys, independently of the
            // scanned-keys row above it.
            if (HasPermission(Permission.ProductKeys))
            {
                writer.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
                writer.Write(prefix);
                writer.Write("images/application_key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/ProductKeys\" id=\"productkeys\">License Key Settings</a></td>\r\n                        </tr>\r\n                        ");
            }
            writer.Write("\r\n                    </table></td>\r\n                </tr>");
        }

        /// <summary>
        /// The scanned anti-virus link is written for every user. The settings row requires
        /// Configuration, the same permission as the Authorization link in the Windows section.
        /// </summary>
        private void RenderClassicAntivirus(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Anti-Virus\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/tick-shield.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a class=\"antivirusreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50scannedantivirus&amp;title=Scanned Anti-virus\" data-cy=\"software-scannedantivirus\">Scanned Anti-virus</a></td>\r\n                        </tr>\r\n                        ");
            if (HasPermission(Permission.Configuration))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/shield.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/Antivirus\" id=\"antivir\">Anti-Virus Settings</a></td>\r\n                            </tr>\r\n                        ");
            }
            writer.Write("\r\n                    </table></td>\r\n                </tr>");
        }

        /// <summary>
        /// Has the same shape as the Windows section without the Authorization row. The report link
        /// is always written, and the edit and compliance rows each have their own permission
        /// check.
        /// </summary>
        private void RenderClassicOperatingSystems(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Operating systems\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/Windows16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a class=\"osreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50scannedos&title=Scanned%20OS\" data-cy=\"software-scannedos\">Scanned OS</a></td>\r\n                        </tr>\r\n                        ");
            if (HasPermission(Permission.EditLicenses))
            {
                writer.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
                writer.Write(prefix);
                writer.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/WindowsLicenses.aspx\" class=\"licensetrackOS\">Edit Purchased Licenses</a></td>\r\n                        </tr>\r\n                        ");
            }
            if (HasPermission(Permission.LicenseCompliance))
            {
                writer.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
                writer.Write(prefix);
                writer.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/licensecalcOS.aspx\" id=\"licenseOS\">License Compliance</a></td>\r\n                        </tr>\r\n                        ");
            }
            writer.Write("\r\n                    </table></td>\r\n                </tr>");
        }

        /// <summary>
        /// Has the same shape as the operating-systems section, pointing to the SQL report and
        /// license pages.
        /// </summary>
        private void RenderClassicSqlServers(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        SQL Servers\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/sqlserver16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td class=\"stippel\"><a class=\"sqlreport\" href=\"");
            writer.Write(prefix);
            writer.Write("Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers\" data-cy=\"software-scannedsqlservers\">Scanned SQL Servers</a></td>\r\n                        </tr>\r\n                        ");
            if (HasPermission(Permission.EditLicenses))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
                writer.Write(prefix);
                writer.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/SQLLicenses.aspx\" class=\"licensetrackSQL\">Edit Purchased Licenses</a></td>\r\n                            </tr>\r\n                        ");
            }
            if (HasPermission(Permission.LicenseCompliance))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
                writer.Write(prefix);
                writer.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
                writer.Write(prefix);
                writer.Write("Software/licenses/licensecalcSQL.aspx\" id=\"licenseSQL\">License Compliance</a></td>\r\n                            </tr>\r\n                        ");
            }
            writer.Write("\r\n                    </table></td>\r\n                </tr>\r\n                ");
        }

        /// <summary>
        /// Writes one row per organization under a category header. The caller only calls it when
        /// the list is non-empty, so the header never appears with an empty table.
        /// </summary>
        private void RenderClassicOffice365(HtmlTextWriter writer, string prefix, IEnumerable<Office365Organization> organizations)
        {
            writer.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                            ");
            writer.Write(HttpUtility.HtmlEncode("Microsoft 365"));
            writer.Write(" Organizations\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                ");
            foreach (Office365Organization organization in organizations)
            {
                writer.Write("\r\n                                    <tr>\r\n                                        <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/office365_16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                        <td class=\"stippel\">\r\n                                            <a href=\"");
                writer.Write(prefix);
                writer.Write("Software/OrganizationOffice365.aspx?tenantid=");
                // The tenant id is URL-encoded inside the query string but HTML-encoded inside the
                // id attribute, because each spot has its own escaping rules.
                writer.Write(HttpUtility.UrlEncode(organization.TenantId.ToString()));
                writer.Write("\" id=\"office365organization");
                writer.Write(HttpUtility.HtmlEncode(organization.TenantId.ToString()));
                writer.Write("\">");
                // The display name is HTML-encoded, so a name such as "A & B" is written as "A
                // &amp; B".
                writer.Write(HttpUtility.HtmlEncode(organization.Displayname));
                writer.Write("</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
            }
            writer.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
        }

        /// <summary>
        /// Writes one row per server under a category header. Like the organization section, it is
        /// only called when the list is non-empty.
        /// </summary>
        private void RenderClassicExchange(HtmlTextWriter writer, string prefix, IEnumerable<ExchangeServer> servers)
        {
            writer.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                            Exchange Servers\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                ");
            foreach (ExchangeServer server in servers)
            {
                writer.Write("\r\n                                    <tr>\r\n                                        <td width=\"16\"><img src=\"");
                writer.Write(prefix);
                writer.Write("images/exchange16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                        <td class=\"stippel\">\r\n                                            <a href=\"");
                writer.Write(prefix);
                writer.Write("AssetExchange.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(server.AssetId.ToString()));
                writer.Write("&maindet=exchange&subdet=server\">");
                // The server name is HTML-encoded before it becomes the link text, so markup
                // characters in a name show up as plain text.
                writer.Write(HttpUtility.HtmlEncode(server.Name));
                writer.Write("</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
            }
            writer.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
        }
    }
}
