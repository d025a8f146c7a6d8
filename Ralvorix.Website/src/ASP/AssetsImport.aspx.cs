/*
 * Builds and renders the web page for importing assets from a CSV file, placed inside the main
 * master page through two named content slots. The head slot writes a stylesheet link, inline
 * jQuery and page CSS, and the main slot writes the left navigation, a file picker, Validate and
 * Import buttons, a template download link and a results area. The browser submits the chosen CSV
 * with the page form, then calls an options endpoint with type=validate and type=import and shows
 * the returned text. Three server controls are built once and later rendered by their position in
 * the main slot, so their build order and render indexes must agree.
 */
#pragma warning disable 1591

namespace ASP
{
    using LS;
    using LS.CustomControls;
    using LS.Enums;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page class over the AssetsImport code-behind; IRequiresSessionState gives the request
    /// read/write session access, and IHttpHandler lets the runtime invoke it directly through
    /// ProcessRequest.
    /// </summary>
    public class assetsimport_aspx : global::AssetsImport, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        
        /// <summary>
        /// Shared by every instance, so the dependency list below is computed only by the first
        /// constructor call in the process.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list from GetWrappedFileDependencies; it stays null until
        /// the first instance is constructed and is reused by each later request in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [DebuggerNonUserCodeAttribute]
        public assetsimport_aspx()
        {
            // Every instance sets its own virtual path, but the dependency array is only built
            // when the static flag is still false.
            string[] dependencies;
            ((global::AssetsImport)(this)).AppRelativeVirtualPath = "~/AssetsImport.aspx";
            if ((global::ASP.assetsimport_aspx.__initialized == false))
            {
                // Four files: the page markup, the master page and both code files; a change to
                // any of them makes the cached page stale.
                dependencies = new string[4];
                dependencies[0] = "~/AssetsImport.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/AssetsImport.aspx.cs";
                global::ASP.assetsimport_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set after the field is stored, so a later instance skips this block
                // and reuses the stored list.
                global::ASP.assetsimport_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the HeadContent template by attaching a render delegate instead of child
        /// controls, so the head content is written straight to the output.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the title, an optional navigation stylesheet, the client script and the CSS for
        /// the head slot, in that order.
        /// </summary>
        private void __RenderContent1(HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    <title>Import Assets | Ralvorix</title>\r\n    ");
            
            #line 6 "AssetsImport.aspx"
            // With modernization enabled, an extra Navigation stylesheet link is emitted; the
            // legacy layout gets no link here.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                
            #line default
            #line hidden
            __w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 7 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/Navigation.css.aspx?");
            
            #line 7 "AssetsImport.aspx"
            // The web version is appended as a query string, presumably to make browsers fetch a
            // fresh stylesheet when it changes; it is HTML-encoded because it sits inside an
            // attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n    ");
            
            #line 8 "AssetsImport.aspx"
            }
            
            #line default
            #line hidden
            // Script setup: results height tracks the window height minus 210px, and valid starts
            // false so that the first Import click always validates first; choosing a file copies
            // its name into the read-only text box, then clears it and shows a small spinner.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n\r\n            \r\n\r\n            $(window).scroll(function () {\r\n                $(\'.menuleft\').css({ \'left\': 0 - $(this).scrollLeft() });\r\n            });\r\n            $(window).resize(function () {\r\n                $(\'.assetImportResults\').height($(window).height()-210);\r\n            });\r\n            $(\'.assetImportResults\').height($(window).height()- 210);\r\n            var valid = false;\r\n            // checks if the selected file is a csv, then sends to form to upload it\r\n            $(\'.FileImportAssets\').change(function (e) {\r\n\r\n                $(\'.TextbrowseOverlap\').val($(\'.FileImportAssets\').val());\r\n                var value = $(\".FileImportAssets\").val();\r\n                if (value != \'\') {\r\n\r\n                    e.preventDefault();\r\n                    $(\'.TextbrowseOverlap\').val(\'\');\r\n                    $(\'#msgImportAssets\').html(\'<img src=\"");
            
            #line 67 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The CSV check upper-cases the path and looks for ".CSV" at its end, e.g. "DATA.CSV"
            // has length 8, the search starts at 4 and finds it; "a.csv.txt" fails, clears the
            // picker and shows a red message, otherwise the whole form is posted.
            __w.Write("img/spinnerSmall.gif\" alt=\"please wait...\"/>\');\r\n\r\n                    var str = $(\'.FileImportAssets\').val().toUpperCase();\r\n                    suffix = \".CSV\";\r\n                    if (!(str.indexOf(suffix, str.length - suffix.length) !== -1)) {\r\n\r\n                        $(\'.FileImportAssets\').val(\'\');\r\n                        $(\'#msgImportAssets\').html(\'<span style=\"color:red;\">Only .csv files!</span>\');\r\n                    }\r\n                    else {\r\n                        $(\"#serverform\").submit();\r\n                    }\r\n                    $(\'.assetImportResults\').html(\'\');\r\n                }\r\n            });\r\n\r\n            // gives the button placed over the browse button the same hover effects as the other buttons, when hovering the browse button\r\n            $(\'.FileImportAssets\').mouseenter(function () {\r\n                $(\'#ButtonBrowseOverlap\').css({ \'-moz-transition\': \'background-position 0.1s linear 0s\', \'transition\': \'background-position 0.1s linear 0s\', \'-webkit-transition\': \'background-position 0.1s linear 0s\', \'background-position\': \'0 -15px\' });\r\n            });\r\n\r\n            $(\'.FileImportAssets\').mouseleave(function () {\r\n                $(\'#ButtonBrowseOverlap\').css({ \'-moz-transition\': \'none\', \'transition\': \'background-position 0.1s linear 0s\', \'-webkit-transition\': \'none\', \'background-position\': \'inherit\' });\r\n            });\r\n            \r\n            // if the rows of the csv file already got validated, then call ImportAssets.aspx to try and add them\r\n            // otherwise first call ValidateImportAssets.aspx to validate the rows\r\n            $(\'#btnImportAssets\').click(function importAssets(e) {\r\n                e.preventDefault();\r\n                $(\'.assetImportResults\').html(\'<img src=\"");
            
            #line 143 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Import click: a large spinner replaces the results, then the path depends on valid,
            // which only the Validate handler sets to true.
            __w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>\');\r\n\r\n                if (valid) {\r\n                    $.get(\'");
            
            #line 145 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Direct import when already validated; the reply text is shown blue if it contains
            // "Everything imported." and red otherwise, and valid is reset so the next import
            // validates again.
            __w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import\', \'\', fun" +
                    "ction (data) {\r\n                        $(\'.TextbrowseOverlap\').val(\'\');\r\n                " +
                    "        $(\'.assetImportResults\').html(\'<span style=\"color:\' + (data.indexOf(\'Everyth" +
                    "ing imported.\') >= 0 ? \'blue\' : \'red\') + \';\">\' + data + \'</span>\');\r\n           " +
                    "             valid = false;\r\n                    });\r\n                }\r\n\r\n      " +
                    "          else {\r\n                    $.get(\'");
            
            #line 154 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Not yet validated: validate first, and only if the reply contains "Everything
            // checked out." is the import request chained; any other reply is shown in red.
            __w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate\', \'\', fu" +
                    "nction (data) {\r\n\r\n                        if (data.indexOf(\'Everything checked out" +
                    ".\') >= 0) {\r\n\r\n                            $.get(\'");
            
            #line 156 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Each branch of the chained import resets valid to false; the text box is cleared
            // right after the requests are sent, without waiting for the replies.
            __w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import\', \'\', fu" +
                    "nction (data) {\r\n\r\n                                if (data.indexOf(\'Everything impo" +
                    "rted.\') >= 0) {\r\n                                    $(\'.TextbrowseOverlap\').val(\'\');\r" +
                    "\n                                    $(\'.assetImportResults\').html(\'<span style=\"col" +
                    "or:blue;\">Everything imported.</span>\');\r\n                                    valid " +
                    "= false;\r\n                                } else {\r\n                                    $(" +
                    "\'.assetImportResults\').html(\'<span style=\"color: red;\">\' + data + \'</span>\');\r\n      " +
                    "                              valid = false;\r\n                                }\r\n    " +
                    "                        });\r\n                        } else {\r\n                  " +
                    "          $(\'.assetImportResults\').html(\'<span style=\"color: red;\">\' + data + \'</spa" +
                    "n>\');\r\n                            valid = false;\r\n                        }\r\n       " +
                    "             });\r\n                }\r\n\r\n                $(\'.TextbrowseOverlap\').val(\'\');" +
                    "\r\n            });\r\n\r\n            /*re-enable this if you\'d like to enforce validate" +
                    " before import\r\n            $(\'#btnImportAssets\').addClass(\"ui-state-disabled\");\r\n         " +
                    "   $(\'#btnImportAssets\').prop(\'disabled\', true);*/\r\n\r\n            // calls ValidateIm" +
                    "portAssets.aspx in order to validate the rows of the csv (previously put in a session " +
                    "object), and tell the user whether it is correctly filled in\r\n            $(\'#btnValida" +
                    "teImportAssets\').click(function validate(e) {\r\n                e.preventDefault();\r\n\r\n  " +
                    "              $(\'.assetImportResults\').html(\'<img src=\"");
            
            #line 205 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>\');\r\n\r\n                $.get(\'");
            
            #line 207 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Validate click: a reply containing "Everything checked out." is shown green and sets
            // valid, so the next Import skips validation; a failure shows the reply in red and
            // clears the file name.
            __w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate\', \'\', f" +
                    "unction (data) {\r\n                    if (data.indexOf(\'Everything checked out.\')" +
                    " >= 0) {\r\n                        $(\'.assetImportResults\').html(\'<span style=\"color:" +
                    "green;\">Everything checked out.</span>\');\r\n                        valid = true;\r\n" +
                    "                        /*re-enable this if you\'d like to enforce validate before i" +
                    "mport\r\n                        $(\'#btnImportAssets\').removeClass(\"ui-state-disabled" +
                    "\");\r\n                        $(\'#btnImportAssets\').prop(\'disabled\', false);\r\n   " +
                    "                     */\r\n                    } else {\r\n                        $(\'.as" +
                    "setImportResults\').html(\'<span style=\"color: red;\">\' + data + \'</span>\');\r\n            " +
                    "            valid = false;\r\n                        $(\'.TextbrowseOverlap\').val(\'\');\r" +
                    "\n                    }\r\n                });\r\n            });\r\n        });\r\n\r\n    " +
                    "    $(document).on(\'click\', \'.TextbrowseOverlap \', function () {\r\n            $(\'.Fil" +
                    "eImportAssets\').trigger(\'click\');\r\n        });\r\n    </script>\r\n     \r\n     \r\n<styl" +
                    "e type=\"text/css\">     \r\n    .menuleft {\r\n        width: 130px;\r\n        position: fi" +
                    "xed;          \r\n        height:100%;\r\n\t\tborder-right: 1px solid #B6B6B6;  \r\n\t\tz-index: " +
                    "5; \r\n\t\tbackground-color: white;   \r\n\t\t\t    \r\n    }\r\n        \r\n    .menuleft td.s" +
                    "tippel {\r\n        padding-left: 2px;\r\n    } \r\n        \r\n    .menuleft td.configheade" +
                    "r {\r\n        /*padding-top: 5px;*/            \r\n        padding: 0px;\r\n        font-s" +
                    "ize: 13px;\r\n        height: 28px;\r\n        padding-left: 5px;\r\n    } \r\n        \r\n   " +
                    " .configbar \r\n        {\r\n            \r\n        width: 900%;\r\n        position: fi" +
                    "xed;\r\n        background-image: url(\"");
            
            #line 248 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/topbar.png\");\r\n        background-repeat: repeat-x;\r\n        border-bottom" +
                    ": 1px solid #B6B6B6;\r\n        border-left: 1px solid #B6B6B6;\r\n        border-right:" +
                    " 1px solid #B6B6B6;\r\n        color: #333333;\r\n        font-size: 12px;\r\n        font" +
                    "-weight: bold;\r\n        height: 16px;\r\n        padding: 6px 5px;\r\n        text-align" +
                    ": left;\r\n        margin: 0px;\r\n        margin-left: ");
            
            #line 258 "AssetsImport.aspx"
            // Config bar offset: modernized layout uses navigation width plus 10, e.g. a width of
            // 200 gives 210px; the legacy layout uses a fixed 130px to clear the 130px menuleft
            // column.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 130)));
            
            #line default
            #line hidden
            __w.Write("px;\r\n        float: left;\r\n        z-index: 15;\r\n        margin-top: -1px;\r\n    }     \r\n        \r\n    #frmImportAssets \r\n    {\r\n        position: fixed;\r\n        margin-top: 45px;\r\n        width: 100%;\r\n        clear: both;\r\n        margin-left: ");
            
            #line 270 "AssetsImport.aspx"
            // Form offset follows the same rule with 35 instead of 10, e.g. 200 gives 235px;
            // legacy uses 155px.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 35 : 155)));
            
            #line default
            #line hidden
            __w.Write("px;\r\n    }\r\n    .FileImportAssets {\r\n        opacity: 0;\r\n        filter: alpha(opacity=0);\r\n        z-index: 2;\r\n    }\r\n    .assetImportResults {\r\n        float: left;\r\n        width: 90%;\r\n        overflow-y: scroll;\r\n        border: 1px solid #B6B6B6;\r\n        max-width: 835px;\r\n    }\r\n    \r\n    .assetImportResults span {\r\n        float: left;\r\n        width: 100%;\r\n    }\r\n    #ButtonBrowseOverlap {\r\n        position: absolute;\r\n        left: ");
            
            #line 296 "AssetsImport.aspx"
            // Browse button position: navigation width minus 80 in the modern layout, e.g. 200
            // gives 120px, or a fixed 169px.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() - 80 : 169)));
            
            #line default
            #line hidden
            __w.Write("px;\r\n        top: -2px;\r\n        width: 70px;\r\n        background-color: #E6E6E6;\r\n        color: #333333;\r\n    }\r\n    \r\n    #uploadImportAssets {\r\n        width: 450px;\r\n        float: left;\r\n        position: relative;\r\n        height: 40px;\r\n    }\r\n\r\n    .TextbrowseOverlap {\r\n        cursor: pointer;\r\n    }\r\n    .FileImportAssets {\r\n        width: 100px;\r\n    }\r\n</style>\r\n");
        }
        
        /// <summary>
        /// Builds the text box that displays the chosen file name; its class list includes
        /// TextbrowseOverlap, which the script and CSS select on.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private global::System.Web.UI.WebControls.TextBox __BuildControlTextbrowseOverlap()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            
            #line 337 "AssetsImport.aspx"
            this.TextbrowseOverlap = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextbrowseOverlap";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "24");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "TextbrowseOverlap stylish");
            
            #line 339 "AssetsImport.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 160px;");
            
            #line default
            #line hidden
            
            #line 340 "AssetsImport.aspx"
            // Read-only, so its value only changes through the script; clicking it triggers a
            // click on the hidden file input through the delegated handler in the head script.
            @__ctrl.ReadOnly = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the file input that carries the CSV in the form post; script and CSS find it by
        /// the FileImportAssets class, not by its ID.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private global::System.Web.UI.HtmlControls.HtmlInputFile __BuildControlFileImportAssets()
        {
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputFile();
            
            #line 341 "AssetsImport.aspx"
            this.FileImportAssets = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "FileImportAssets";
            
            #line 342 "AssetsImport.aspx"
            // Type is forced to file so the browser renders a file picker that the form post can
            // carry.
            @__ctrl.Attributes["type"] = "file";
            
            #line default
            #line hidden
            
            #line 343 "AssetsImport.aspx"
            @__ctrl.Size = 25;
            
            #line default
            #line hidden
            
            #line 344 "AssetsImport.aspx"
            // The FileImportAssets class gets opacity 0 in the page CSS, so the picker is
            // invisible while the visible Browse button reacts to its mouse events.
            @__ctrl.Attributes["class"] = "btn FileImportAssets stylish";
            
            #line default
            #line hidden
            // The accept hint only filters the browser dialog; the client script still checks the
            // .CSV suffix itself.
            @__ctrl.Accept = "application/csv";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the div that receives spinners and the validate/import replies; the script sizes
        /// it by its assetImportResults class.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlassetImportResults()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            
            #line 356 "AssetsImport.aspx"
            this.assetImportResults = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assetImportResults";
            
            #line 357 "AssetsImport.aspx"
            @__ctrl.Attributes["class"] = "assetImportResults";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the MainContent template; the three controls are added in a fixed order that
        /// __RenderContent2 depends on.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl)
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl1;
            // Order: text box, file input, results div, becoming indexes 0, 1 and 2 in the
            // container's Controls collection; reordering these calls would render controls in the
            // wrong places.
            @__ctrl1 = this.__BuildControlTextbrowseOverlap();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl2;
            @__ctrl2 = this.__BuildControlFileImportAssets();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.__BuildControlassetImportResults();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The render delegate replaces normal child rendering, so each control appears only
            // where __RenderContent2 calls RenderControl for it.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main slot: left navigation, config bar, upload row, action buttons, template
        /// link and results area, placing the three parsed controls by index.
        /// </summary>
        private void __RenderContent2(HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n\r\n    ");
            
            #line 3 "AssetsImport.aspx"
            // Modern layout renders a NavigationFrameControl; otherwise a table-based menuleft
            // block is written by hand.
            if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled())
            {
                
            #line default
            #line hidden
            __w.Write("\r\n        <div id=\"navigationLeft\">\r\n            ");
            
            #line 5 "AssetsImport.aspx"
            // The frame carries Permission.Asset_Modify along with the three links; the Import
            // assets link is marked with the active CSS class.
            __w.Write(new NavigationFrameControl{Text = "Basic actions", Permission = Permission.Asset_Modify, Links = new NavigationLinkControl[]{new NavigationLinkControl{Image = "addtab.png", Text = "New asset", Link = LS.General.PathPrefix() + "editasset.aspx?new=1"}, new NavigationLinkControl{Image = "addloc.png", Text = "New location", Link = LS.General.PathPrefix() + "Map.aspx?new=1"}, new NavigationLinkControl{CssClass = "active", Image = "runreport.png", Text = "Import assets", Link = LS.General.PathPrefix() + "AssetsImport.aspx"}}});
            
            #line default
            #line hidden
            __w.Write("\r\n        </div>\r\n    ");
            
            #line 11 "AssetsImport.aspx"
            }
            else
            {
                
            #line default
            #line hidden
            __w.Write("\r\n    <div class=\"menuleft\">\r\n        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\"" +
                    " width=\"100%\" id=\"navigationLeft \">\r\n            <tr>\r\n                <td colspan=\"2\" " +
                    "class=\"tabheader\">Basic Actions</td>\r\n            </tr>\r\n                ");
            
            #line 20 "AssetsImport.aspx"
            // Legacy menu: users without Asset_Modify get only the header row, without any of the
            // three links.
            if(LS.User.Current().IsInRole(Permission.Asset_Modify))
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                      \r\n                          <tr>\r\n                            <td" +
                    " width=\"16\" align=\"left\"><img src=\"");
            
            #line 23 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/addtab.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td widt" +
                    "h=\"100%\" class=\"stippel\"><a href=\"");
            
            #line 24 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("editasset.aspx?new=1\">New Asset</a></td>\r\n                          </tr>\r\n             " +
                    "         \r\n                      <tr>\r\n                        <td width=\"16\" al" +
                    "ign=\"left\"><img src=\"");
            
            #line 27 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/addloc.png\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n                        <t" +
                    "d align=\"left\" class=\"stippel\"><a href=\"");
            
            #line 28 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Map.aspx?new=1\">New Location</a></td>\r\n                      </tr>\r\n                 " +
                    "     <tr>\r\n                        <td width=\"10\" align=\"left\"><img src=\"");
            
            #line 30 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/runreport.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                  " +
                    "      <td align=\"left\" class=\"stippel\"><a href=\"");
            
            #line 31 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The current page's link is highlighted with an inline orange colour instead of a CSS
            // class.
            __w.Write("AssetsImport.aspx\" style=\"color: #FF6600;\">Import Assets</a></td>\r\n                  " +
                    "    </tr>\r\n                  ");
            
            #line 33 "AssetsImport.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n        </table>\r\n    </div>\r\n    ");
            
            #line 36 "AssetsImport.aspx"
            }
            
            #line default
            #line hidden
            // Config bar heading with an external help link opened in a new tab.
            __w.Write("\r\n    \r\n    <div class=\"configbar\">Import Assets <a href=\"http://www.help.example" +
                    "/kb/88/importing-assets.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            
            #line 39 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                    "lp</a></div>\r\n        \r\n        <div id=\"frmImportAssets\">\r\n\r\n            <div id" +
                    "=\"uploadImportAssets\">\r\n                ");
            
            #line 45 "AssetsImport.aspx"
            // Index 0 is the read-only file name box.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n                <input id=\"ButtonBrowseOverlap\" title=\"");
            
            #line 46 "AssetsImport.aspx"
            __w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
            
            #line default
            #line hidden
            __w.Write(".\" type=\"button\" value=\"Browse\" class=\"btn infoIcon\"/>\r\n                ");
            
            #line 47 "AssetsImport.aspx"
            // Index 1 is the invisible file input, written after the Browse button inside the same
            // relatively positioned container.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            // Validate and Import are plain anchors; the script intercepts their clicks with
            // preventDefault, so href="#" is never followed.
            __w.Write("      \r\n                <label id=\"msgImportAssets\" style=\"margin-left: 20px;\"></" +
                    "label>\r\n            </div>\r\n            \r\n            <a href=\"#\" style=\"height: 1" +
                    "6px;\" id=\"btnValidateImportAssets\" class=\"btn\" value=\"Validate Import\">Validate Imp" +
                    "ort</a>\r\n            &nbsp;\r\n            <a href=\"#\" id=\"btnImportAssets\" class=\"bt" +
                    "n\" value=\"Import Assets\"><img src=\"configuration/../images/runreport.png\" width=\"16\" " +
                    "height=\"16\" align=\"absbottom\" />&nbsp;Import Assets</a>\r\n            <br/><br/>\r\n   " +
                    "         <a href=\"");
            
            #line 53 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The import template link gets the same version query string as the stylesheet link.
            __w.Write("templates/ImportAssets.xlsx?");
            
            #line 53 "AssetsImport.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" target=\"_blank\"><img alt=\"\" src=\"");
            
            #line 53 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download import template</a>\r\n   " +
                    "         &nbsp;\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"" +
                    "cursor: help;\" src=\"");
            
            #line 55 "AssetsImport.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The rel attribute holds HTML-escaped tooltip markup for the info icon: save as
            // comma-delimited CSV, rows with only OScode, Assettype and State are ignored, and
            // dates must use the current user's format.
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1&lt;b&gt;After editing, save as" +
                    ":&lt;/b&gt; CSV (Comma delimited) (*.csv)&lt;br/&gt;&lt;b&gt;Rows with only \'OScode\', \'Asset" +
                    "type\' and \'State\' will be ignored.&lt;/b&gt;&lt;br/&gt;&lt;b&gt;Date format needs to " +
                    "be the same as the current user\'s.&lt;/b&gt;\"/>\r\n            <br /><br />\r\n            ");
            
            #line 57 "AssetsImport.aspx"
            // Index 2 is the results div, rendered last under the links.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n       \r\n\r\n        </div>\r\n\r\n\r\n");
        }
        
        /// <summary>
        /// Sets page directives, binds both content templates to the master page's placeholders and
        /// adds the page's own literal whitespace.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        private void __BuildControlTree(global::ASP.assetsimport_aspx __ctrl)
        {
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/main.master";
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off, so postbacks do not check control state or
            // registered event arguments.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is initialized here, before the content templates are registered.
            this.InitializeCulture();
            // The names HeadContent and MainContent must match ContentPlaceHolder IDs in
            // main.master, or ASP.NET fails the page at runtime.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new LiteralControl("\r\n"));
            
            #line 2 "AssetsImport.aspx"
            @__parser.AddParsedSubObject(new LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Runs during page construction: the base setup first, then the control tree, then the
        /// cached file dependencies.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetsimport_aspx.__fileDependencies);
            // Turns on request validation, so reading form, query string or cookie values that
            // look like markup raises an HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCodeAttribute]
        public override int GetTypeHashCode()
        {
            return -119269040;
        }
        
        [DebuggerNonUserCodeAttribute]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
