/*
 * Builds and renders the report editor page. FrameworkInitialize builds a control tree of two
 * children: a head (title, two meta tags and a placeholder of includes and inline script) and a
 * form that wraps the query builder widgets. Render delegates then write the markup around those
 * controls. Most output turns on whether ViewModel.QbId is empty. With an id, the page shows the
 * editor, a toolbar and a script that ties CodeMirror to the query builder and posts test, save,
 * heartbeat and release requests. Without one, it shows a blocking limit message and a script that
 * polls every 15 seconds and reloads once an id is free.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// report_editreport_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class report_editreport_aspx : global::qbtest, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag that the first constructor run sets after the dependency list is built.
        /// Every later instance in the same application domain sees true and reuses the cached list
        /// instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the markup and code-behind paths. All instances share it, and
        /// FrameworkInitialize passes it to AddWrappedFileDependencies, so the page is tied to both
        /// files.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative virtual path on every instance. The two-entry dependency list is
        /// built only while __initialized is false. __fileDependencies is assigned before the flag
        /// is set, so an instance that later sees true reads a value that is already in place.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public report_editreport_aspx() {
            string[] dependencies;
            // The virtual path is instance state and must be set each time, unlike the static
            // dependency cache below.
            this.AppRelativeVirtualPath = "~/Report/editreport.aspx";
            if ((@__initialized == false)) {
                // Exactly two entries: index 0 is the markup file and index 1 is its code-behind
                // file.
                dependencies = new string[2];
                dependencies[0] = "~/Report/editreport.aspx";
                dependencies[1] = "~/Report/editreport.aspx.cs";
                // GetWrappedFileDependencies converts the virtual paths into the object form that
                // AddWrappedFileDependencies takes in FrameworkInitialize.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set last, so the cache is filled before any later instance skips
                // this block.
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the title element with no static text. Its only content comes from a render
        /// delegate, so the title is computed from ViewModel when the page renders, not when the
        /// tree is built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            
            #line 51 ".\Report\editreport.aspx"
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            // With a render delegate set, the title renders by calling __Render__control3 instead
            // of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));
            
            #line default
            #line hidden
            // The title is returned without an ID or field, so nothing else in the page refers to
            // it directly.
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the text inside the title element, from the report title held by ViewModel.
        /// </summary>
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 51 ".\Report\editreport.aspx"
            // An empty or null ReportTitle gives "Create new report"; otherwise a title such as
            // "Q1 Sales" gives "Edit report: Q1 Sales". The whole string is HTML-encoded, so "A &
            // B" is written as "Edit report: A &amp; B".
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(string.IsNullOrEmpty(ViewModel.ReportTitle) ? "Create new report" : "Edit report: " + ViewModel.ReportTitle));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the X-UA-Compatible meta element and stores it in the master_xuaCompatibleMeta
        /// field, so page code can reach it by that name. It gets the same value as both ID and
        /// Name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControlmaster_xuaCompatibleMeta() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            
            #line 52 ".\Report\editreport.aspx"
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            // The field is assigned before ID and attributes are set, so the field and the tree
            // hold the same object.
            this.master_xuaCompatibleMeta = @__ctrl;
            @__ctrl.ID = "master_xuaCompatibleMeta";
            @__ctrl.Name = "master_xuaCompatibleMeta";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // The http-equiv attribute is set through IAttributeAccessor just above. Together with
            // this Content value it forms the complete meta tag.
            @__ctrl.Content = "IE=edge,chrome=1";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Content-Type meta element with a utf-8 charset. Unlike the compatibility
        /// meta, it gets no ID and no field, so only the head tree holds it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            
            #line 53 ".\Report\editreport.aspx"
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head placeholder and keeps it in the PlaceHolderHead field. Its render
        /// delegate makes it output what __RenderPlaceHolderHead writes: every include, the inline
        /// CSS and the page script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlPlaceHolderHead() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            
            #line 54 ".\Report\editreport.aspx"
            
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolderHead = @__ctrl;
            @__ctrl.ID = "PlaceHolderHead";
            // Without this delegate the placeholder would render nothing, because no child
            // controls are ever added to it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderPlaceHolderHead));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes all script and style includes, then the inline style and script. Each include URL
        /// is LS.General.PathPrefix() + relative path + "?" + HTML-encoded GetWebversion(false).
        /// For a version value "5.2" the URL ends in "jquery-ui.min.js?5.2", so a new version value
        /// changes every URL. The script text depends on ViewModel.QbId. It also embeds server
        /// values: QbId, PrevLink, DefaultSql and the det request value.
        /// </summary>
        private void @__RenderPlaceHolderHead(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 56 ".\Report\editreport.aspx"
            // jQuery is included first. The jQuery UI include and all inline script below use $
            // and must run after it.
            @__w.Write("\r\n        \r\n        <script type=\"text/javascript\" src=\"");
            
            #line default
            #line hidden
            
            #line 58 ".\Report\editreport.aspx"
            // The path prefix is written as-is, while the version appended after "?" is
            // HTML-encoded.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 58 ".\Report\editreport.aspx"
            @__w.Write("js/aqb/jquery-3.3.1.min.js?");
            
            #line default
            #line hidden
            
            #line 58 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 58 ".\Report\editreport.aspx"
            // Each closing write also opens the next tag, so every include is built from four
            // writes: opening text, prefix, path plus "?", version.
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            
            #line default
            #line hidden
            
            #line 59 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 59 ".\Report\editreport.aspx"
            @__w.Write("js/aqb/jquery-ui.min.js?");
            
            #line default
            #line hidden
            
            #line 59 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 59 ".\Report\editreport.aspx"
            @__w.Write("\"></script>\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line default
            #line hidden
            
            #line 60 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 60 ".\Report\editreport.aspx"
            @__w.Write("css/aqb/jquery-ui.min.css?");
            
            #line default
            #line hidden
            
            #line 60 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 60 ".\Report\editreport.aspx"
            @__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line default
            #line hidden
            
            #line 61 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 61 ".\Report\editreport.aspx"
            @__w.Write("css/aqb/theme.css?");
            
            #line default
            #line hidden
            
            #line 61 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 61 ".\Report\editreport.aspx"
            @__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line default
            #line hidden
            
            #line 62 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 62 ".\Report\editreport.aspx"
            @__w.Write("css/style.aspx?");
            
            #line default
            #line hidden
            
            #line 62 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 62 ".\Report\editreport.aspx"
            @__w.Write("\" />\r\n        <script src=\"");
            
            #line default
            #line hidden
            
            #line 63 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 63 ".\Report\editreport.aspx"
            @__w.Write("js/jquery.browser.min.js?");
            
            #line default
            #line hidden
            
            #line 63 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 63 ".\Report\editreport.aspx"
            @__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            // This script include is the one whose URL also carries per-user values, appended
            // after the version.
            @__w.Write("js/ralvorix.js.aspx?");
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            @__w.Write("&lang=");
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            // The current user's Lang is cast to int before encoding. With version 5, a Lang value
            // of 2 and date format dd-MM-yyyy, the URL ends "?5&lang=2&dateformat=dd-MM-yyyy".
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((int)LS.User.Current().Lang)));
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            @__w.Write("&dateformat=");
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            // LS.User.Current() is called again here rather than reused, once for Lang and once
            // for DateFormat.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
            
            #line default
            #line hidden
            
            #line 64 ".\Report\editreport.aspx"
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <link type=\"text/" +
                    "css\" rel=\"stylesheet\" href=\"");
            
            #line default
            #line hidden
            
            #line 65 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 65 ".\Report\editreport.aspx"
            @__w.Write("css/codemirror.css?");
            
            #line default
            #line hidden
            
            #line 65 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 65 ".\Report\editreport.aspx"
            @__w.Write("\" />\r\n        <script type=\"text/javascript\" src=\"");
            
            #line default
            #line hidden
            
            #line 66 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 66 ".\Report\editreport.aspx"
            // The CodeMirror core include has no version query string, unlike the includes around
            // it. Its URL therefore stays the same when the version value changes.
            @__w.Write("js/codemirror.js\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            
            #line default
            #line hidden
            
            #line 67 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 67 ".\Report\editreport.aspx"
            @__w.Write("js/mode/sql.min.js?");
            
            #line default
            #line hidden
            
            #line 67 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 67 ".\Report\editreport.aspx"
            @__w.Write("\"></script>\r\n        \r\n        <link type=\"text/css\" rel=\"stylesheet\" href=\"");
            
            #line default
            #line hidden
            
            #line 69 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 69 ".\Report\editreport.aspx"
            @__w.Write("css/aqb/Custom.css?");
            
            #line default
            #line hidden
            
            #line 69 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 69 ".\Report\editreport.aspx"
            // Closes the last stylesheet link and opens the inline style block that follows.
            @__w.Write("\" />\r\n        \r\n        <style type=\"text/css\">");
            
            #line default
            #line hidden
            // Inline CSS for the layout. The .tabheader rules float the toolbar links and title
            // table side by side. .qb-ui-layout is positioned absolutely 39px from the top, below
            // the toolbar. .compmenu pins the last-saved bar to the bottom of the window with
            // z-index 9900, above the editor panes.
            @__w.Write(@"/* TODO: height calculation (ex. bookmarks bar & without)*/
            .tabheader {
                border-bottom: none;
            }
            .tabheader a, .tabheader table {
                float: left;
            }
            .tabheader a {
                margin-right: 5px;
            }
             .qb-ui-layout .qb-ui-editor {
                 overflow-x: hidden;
             }
            /*.qb-ui-layout__bottom .qb-ui-editor textarea {
                height: 204px;
            }
            .qb-ui-layout__bottom .qb-ui-editor {
                height: 206px;
                padding-bottom: 25px;
            }*/
            .qb-ui-layout {
                position: absolute;
                top: 39px;
            }
            .compmenu {
                position: fixed;
                bottom : 0px;
                left: 0px;
                z-index: 9900;
                width: 100%;
            }
            .properties__root .clearfix {
                height: auto;
            }
            .context-menu-item.icon 
            {
                padding: 2px 5px 2px 30px;
                height: auto;
                width: auto;
            }
            .properties__root input.properties__editor {
                box-shadow: 1px 1px 2px rgb(175, 175, 175);
                border: 1px solid rgb(175, 175, 175);
                border-radius: 4px;
                padding: 2px 7px;
                box-sizing: border-box;
            }
            .qb-ui-layout__right .qb-ui-editor-statusbar {
                background-color: transparent;
            }
            .qb-ui-editor-statusbar .qb-ui-editor-statusbar-message {
                color: #ff0000;
                padding-top: 2px;
            }
            .qb-ui-editor .error {
                border: none;
                background: transparent;
            }
            .qb-ui-editor-refresh-button-container .qb-ui-editor-refresh-button {
                bottom: 15px;
            }
            .qb-ui-editor-refresh-button-container .ui-state-default {
                cursor: pointer;
            }
            .qb-ui-layout__right {
                border-left: solid 1px #cccccc;
            }
            .ui-widget-overlay {
                opacity: 0.5 !important;
                filter: Alpha(Opacity=50) !important;
            }
            .qb-ui-tree-items > ul > li.node-collapsed {
                background: url(");
            
            #line default
            #line hidden
            
            #line 147 ".\Report\editreport.aspx"
            // The collapsed tree node background url() is split around this call so that the
            // spinner image path starts with the prefix.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Finishes the CSS, including the two drag bar styles, and opens the page script. It
            // declares three globals before document-ready: the bottom and middle drag flags, and
            // the CodeMirror instance. Every handler written later shares these.
            @__w.Write(@"img/spinner.gif) no-repeat top 26px left 120px;
            }
            .breadcrumbs {
                color: #ffffff;
            }
            .qb-ui-tree-items {
                overflow: hidden;
            }
            .qb-ui-overlay {
                display: normal;
                left: -9999px;
                float: left;
            }
            #dragbarBottom {
                cursor: s-resize;
                background: url(/ActiveQueryBuilder/Handler/resources/svg/splitter_h);
                background-repeat: no-repeat;
                background-position: center;
                bottom: 1px;
                height: 7px;
                width: 100%;
                left: 0px;  
            }
            #dragbarMiddle {
                cursor: s-resize;
                background: url(/ActiveQueryBuilder/Handler/resources/svg/splitter_h);
                background-repeat: no-repeat;
                background-position: center;
                bottom: 1px;
                height: 7px;
                width: 100%;
                left: 0px;
                position: relative;
                z-index: 90;
            }
            .qb-ui-layout__right > .qb-ui-canvas {
                border-bottom: solid 1px #cccccc;
            }
            #sqlEditorFrm {
                margin-top: -10px;
            }
        </style>
        <script type=""text/javascript"">
            var draggingBottom = false;
            var draggingMiddle = false;
            var codeMirror;

            $(document).ready(function () {

                ");
            
            #line default
            #line hidden
            
            #line 266 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 266 ".\Report\editreport.aspx"
            // Branch chosen on the server for each request. With no QbId, the ready handler only
            // starts the availability check and the heartbeat. With one, it builds the whole
            // editor. All function definitions written after the branch appear in both cases.
            if (string.IsNullOrEmpty(ViewModel.QbId)) {
                
                #line default
                #line hidden
                
                #line 267 ".\Report\editreport.aspx"
                // No-id path: the first CheckAqbIdAvailability call runs 15 seconds after load and
                // then reschedules itself. heartbeat posts every 20 seconds.
                @__w.Write("\r\n                    setTimeout(CheckAqbIdAvailability, 15000);\r\n                    setInterval(" +
                        "function () {\r\n                        heartbeat();\r\n                    }, 20000);\r\n    " +
                        "            ");
                
                #line default
                #line hidden
                
                #line 271 ".\Report\editreport.aspx"
            }
            else {
                
                #line default
                #line hidden
                // Editor path. CodeMirror is created on document.body in SQL mode. The resize
                // handler splits the usable height into thirds. For example, innerHeight 902 gives
                // windowHeight 900, layout 858px and itemHeight parseInt(837/3) = 279, so the top
                // panes get 558px and the bottom editor 279px. onApplicationReady then hides the
                // loading overlay and triggers a resize after 500 ms. It also inserts the two drag
                // bars, whose mousemove handlers resize panes until mouseup unbinds them, calls
                // setSyntaxHighlighting and removes the disabled class from the toolbar links.
                @__w.Write(@"
                    codeMirror = CodeMirror(document.body,
                    {
                        mode: 'text/x-sql',
                        indentWithTabs: true,
                        smartIndent: true,
                        lineNumbers: true,
                        matchBrackets: true,
                        lineWrapping: true
                    });

                    $(window).resize(function () {
                        var windowHeight = parseInt($(window).height());
                        if (!navigator.userAgent.match(/Trident\/7\./)) {
                            windowHeight = parseInt(window.innerHeight) - 2;
                        }

                        $('.qb-ui-layout').css('height', windowHeight - 42 + 'px');

                        var itemHeight = parseInt((windowHeight - 63) / 3);
                        $('.qb-ui-layout__right .qb-ui-canvas').css({'height':itemHeight + 'px', 'min-height':'100px'});
                        $('.qb-ui-layout__right .ui-qb-grid').css({'height':(itemHeight - 45) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                        $('.qb-ui-layout__right').css('height', itemHeight * 2 + 'px');
                        $('.qb-ui-layout__top').css('height', itemHeight * 2 + 'px');
                        $('.qb-ui-layout__left').css('height', itemHeight * 2 + 5 + 'px');
                        $('.qb-ui-structure-tabs__content').css('height', itemHeight * 2 -27 + 'px');
                        $('.qb-ui-tree-view').css('height', itemHeight * 2 - 38 + 'px');
                        $('.qb-ui-layout__bottom .qb-ui-editor').css('height', itemHeight + 'px');
                        $('.qb-ui-layout__bottom .qb-ui-editor textarea, .CodeMirror').css('height', itemHeight - 7 + 'px');
                        $('.qb-ui-layout__bottom').css('height', itemHeight + 'px');

                        $('.qb-ui-tree-item-block').css('height', itemHeight * 2 - 76 + 'px');

                        window.AQB.Web.QueryBuilder.refreshSql();

                        $('#dragbarMiddle').css('bottom', '1px');

                        setTimeout(function() {
                            if (parseInt($('.ui-qb-grid-row-header').width()) < parseInt($('.ui-qb-grid').width())) {
                                $('.ui-qb-grid').css('overflow-x', 'hidden');
                            }
                        }, 1000);
                    });

                    window.AQB.Web.onApplicationReady(function (qb) {
                        $('.qb-ui-layout__bottom .ui-resizable-handle').remove();

                        HideLoadingx();

                        setTimeout(function() {
                            $(window).trigger('resize');
                        }, 500);

                        var ie = false;
                        if ($.browser.msie) ie = true;
                        if(!!navigator.userAgent.match(/Trident\/7\./)) ie = true;
                    
                        $('.qb-ui-layout__bottom').prepend('<div id=""dragbarBottom"" ' + (ie ? '' : 'style=""background-size: 56px;""') + '></div>');
                        $('.qb-ui-layout__right .ui-resizable-handle.ui-resizable-s').remove();
                        $('.qb-ui-layout__right .ui-qb-grid').before('<div id=""dragbarMiddle"" ' + (ie ? '' : 'style=""background-size: 56px;""') + '></div>');

                        $('#dragbarBottom').mousedown(function(e) {
                            e.preventDefault();
                            draggingBottom = true;

                            $(document).mousemove(function (e) {

                                var position = parseInt($(window).height()) - e.pageY;
                                if (!/webkit/.test(navigator.userAgent.toLowerCase()) && /mozilla/.test(navigator.userAgent.toLowerCase())) position += 35;
                                var newItemHeight = parseInt((e.pageY - 63) / 2);

                                $('.qb-ui-layout__right .qb-ui-canvas').css({'height':newItemHeight + 'px', 'min-height':'100px'});
                                $('.qb-ui-layout__right .ui-qb-grid').css({'height':(newItemHeight - 45) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                                $('.qb-ui-layout__right').css('height', newItemHeight * 2 + 'px');
                                $('.qb-ui-layout__top').css('height', newItemHeight * 2 + 'px');
                                $('.qb-ui-layout__left').css('height', newItemHeight * 2 + 5 + 'px');
                                $('.qb-ui-structure-tabs__content').css('height', newItemHeight * 2 - 27 + 'px');
                                $('.qb-ui-tree-view').css('height', newItemHeight * 2 - 38 + 'px');

                                $('.qb-ui-tree-item-block').css('height', newItemHeight * 2 - 76 + 'px');

                                $('.qb-ui-layout__bottom').css('height', position + 'px');
                                $('.qb-ui-layout__bottom .qb-ui-editor').css('height', position + 'px');
                                $('.qb-ui-layout__bottom .qb-ui-editor textarea, .CodeMirror').css('height', position - 7 + 'px');
                            });
                        });

                        $('#dragbarMiddle').mousedown(function(e) {
                            e.preventDefault();
                            draggingBottom = true;
                        
                            $(document).mousemove(function(e) {
                                var cursorheight = parseInt(e.pageY) - 80;
                                if(cursorheight < 100) cursorheight = 100;

                                var newItemHeight = parseInt($('.qb-ui-layout__left').height()) - cursorheight;

                                $('.qb-ui-layout__right .qb-ui-canvas').css({'height':cursorheight + 'px', 'min-height':'100px'});
                                $('.qb-ui-layout__right .ui-qb-grid').css({'height':(newItemHeight - 50) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                            });
                        });

                        $(document).mouseup(function(e){
                            if (draggingBottom) 
                            {
                                $(document).unbind('mousemove');
                                draggingBottom = false;
                            }
                            else if(draggingMiddle) {
                                $(document).unbind('mousemove');
                                draggingMiddle = false;
                            }
                        });

                        setTimeout(function() {
                            $('.qb-ui-layout__right .ui-resizable-handle.ui-resizable-s').remove();
                        }, 500);

                        setSyntaxHighlighting();

                        $('.tabheader a').removeClass('disabled');

                        setTimeout(function() {
                            $('.tree-node-icon').filter(function() {
                                return $(this).next().text() === 'Tables';
                            }).attr('db-type', 'database');

                            $('.tree-node-icon').filter(function() {
                                return $(this).next().text() === 'Views';
                            }).attr('db-type', 'schema');
                        }, 1);

                        $('.qb-ui-tree-item-filter-block input').attr('placeholder', 'Search...');

                        $(document).on('mouseup', '.ui-resizable-handle', function () {
                            var newGridHeight = parseInt($('.qb-ui-layout__left').height()) - parseInt($('.qb-ui-layout__right .qb-ui-canvas').height());
                            $('.qb-ui-layout__right .ui-qb-grid').css({ 'height': (newGridHeight - 50) + 'px', 'box-shadow': '0px 3px 0px #ddd' });
                        });
                    });

                    setInterval(function () {
                        heartbeat();
                    }, 20000);

                    //Save As form
                    $(""#dialog-saveasform"").dialog({
                        autoOpen: false,
                        height: 150,
                        width: 400,
                        modal: true,
                        buttons: {
                            ""Save"": function () {
                                var title = $('#dialog-saveasform #title').val();
                                if (title === '') showSaveAsError('Please enter a title before running/saving the report.');
                                else {
                                    ShowLoadingx();
                                    $.post('");
                
                #line default
                #line hidden
                
                #line 450 ".\Report\editreport.aspx"
                // Sets up the Save As dialog, closed at first. Its Save button rejects an empty
                // title in the browser. It then asks isacceptedtitle on the server, and only for
                // an accepted title copies it into #reporttitle, sets window.saveas, calls
                // QueryBuilder.update(), closes the dialog and runs saveQuery with 'saveas'.
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                // On rejection, HideLoadingx undoes the ShowLoadingx called before the post, and
                // the server's Emsg is shown under the buttons. Cancel clears window.saveas.
                // Closing the dialog removes any error styling that showSaveAsError added, so the
                // dialog opens clean next time.
                @__w.Write("Report/EditReportActions.aspx?action=isacceptedtitle\', { title: title }, functio" +
                        "n (data) {\r\n                                        data = JSON.parse(data);\r\n       " +
                        "                                 if (data.Error) {\r\n                                     " +
                        "       showSaveAsError(data.Emsg);\r\n                                            Hid" +
                        "eLoadingx();\r\n                                        } else {\r\n                    " +
                        "                        $(\"#reporttitle\").val($(\"#dialog-saveasform #title\").val());" +
                        "\r\n                                            window.saveas = true;\r\n                " +
                        "                            window.AQB.Web.QueryBuilder.update();\r\n                 " +
                        "                           $(\"#dialog-saveasform\").dialog(\"close\");\r\n              " +
                        "                              saveQuery($(\"#reporttitle\").val(), \'saveas\');\r\n       " +
                        "                                 }\r\n                                    });    \r\n  " +
                        "                              }               \r\n                            },\r\n     " +
                        "                       Cancel: function () {\r\n                                window.sa" +
                        "veas = false;\r\n                                $(this).dialog(\"close\");\r\n              " +
                        "              }\r\n                        },\r\n                        close: function " +
                        "() {\r\n                            $(\"#dialog-saveasform #title\").removeClass(\"verror" +
                        "\");\r\n                            $(\".ui-dialog-buttonpane div.verror\").remove();\r\n     " +
                        "                   }\r\n                    });\r\n                ");
                
                #line default
                #line hidden
                
                #line 475 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            // Shared script, written in both branches. showSaveAsError removes the previous error
            // line before adding one, so repeated failures show a single message, and it returns
            // false. On focusout from any input or textarea, a visible refresh button is clicked
            // first. One second later, if the builder shows no error state, the CodeMirror text is
            // posted to testquery.
            @__w.Write("\r\n            });\r\n\r\n            function showSaveAsError(errorMessage) {\r\n       " +
                    "         $(\"#dialog-saveasform #title\").removeClass(\"verror\");\r\n                $(\"#d" +
                    "ialog-saveasform #title\").addClass(\"verror\");\r\n                $(\".ui-dialog-buttonpane" +
                    " div.verror\").remove();\r\n                $(\".ui-dialog-buttonpane\").append(\"<div style=\'f" +
                    "loat: left;\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>* \" + errorMessa" +
                    "ge + \"</span><br></div>\");\r\n                window.saveas = false;\r\n                re" +
                    "turn false;\r\n            }\r\n\r\n            $(document).on(\'focusout\', \'textarea, input" +
                    "\', function (e) {\r\n                if ($(\'.qb-ui-editor-refresh-button-container\').css(" +
                    "\'display\') != \'none\') $(\'.qb-ui-editor-refresh-button\').trigger(\'click\');\r\n            " +
                    "    setTimeout(function () {\r\n                    if (!$(\'.qb-ui-editor-refresh-button-c" +
                    "ontainer\').is(\":visible\") || !$(\'.qb-ui-editor-refresh-button-container\').hasClass(\'error\'" +
                    ")) {\r\n                        var sqlValue = codeMirror.getValue();\r\n                    " +
                    "    $.post(\'");
            
            #line default
            #line hidden
            
            #line 502 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The testquery reply is parsed as JSON with Error and Emsg. Error shows Emsg in red
            // through setErrorMessage, otherwise the status bar is cleared. Any change, keyup or
            // paste in an input or textarea clears the message. #btnNewCrep replaces the editor
            // text through setDefaultSQL.
            @__w.Write("Report/EditReportActions.aspx?action=testquery\', { query: sqlValue }, function (da" +
                    "ta) {\r\n                            data = JSON.parse(data);\r\n                            " +
                    "if (data.Error) {\r\n                                setErrorMessage(data.Emsg, true);\r\n    " +
                    "                        } else {\r\n                                setErrorMessage(\'\');" +
                    "\r\n                            }\r\n                        });\r\n                    }\r\n " +
                    "               }, 1000);\r\n            });\r\n\r\n            $(document).on(\'change keyup" +
                    " paste\', \'input\', function (e) {\r\n                setErrorMessage(\'\');\r\n            });" +
                    "\r\n            $(document).on(\'change keyup paste\', \'textarea\', function (e) {\r\n         " +
                    "       setErrorMessage(\'\');\r\n            });\r\n            \r\n            $(document)." +
                    "on(\'click\', \'#btnNewCrep\', function (event) {\r\n                event.preventDefault()" +
                    ";\r\n                setDefaultSQL();\r\n            });\r\n\r\n            function heartbeat ()" +
                    " {\r\n                $.post(\'");
            
            #line default
            #line hidden
            
            #line 526 ".\Report\editreport.aspx"
            // Builds the URL that heartbeat posts to every 20 seconds in both branches.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/SessionHeartbeat.ashx\', {aqb: \'");
            
            #line default
            #line hidden
            
            #line 526 ".\Report\editreport.aspx"
            // QbId is URL-encoded into the single-quoted aqb literal. An empty or null id writes
            // nothing, so the post sends aqb as ''.
            @__w.Write(global::System.Web.HttpUtility.UrlEncode(ViewModel.QbId));
            
            #line default
            #line hidden
            // The .sqlEditorSave click handler does nothing while the link still has the disabled
            // class, which stays until onApplicationReady removes it. Empty SQL shows "Query not
            // filled in.". For Save and Save & Run, #reporttitle must be non-empty and accepted by
            // isacceptedtitle before saveQuery runs. The other shown sqlEditorSave link,
            // btnSaveAs, opens the Save As dialog instead.
            @__w.Write(@"'});
            }

            $(document).on('click', '.sqlEditorSave', function (e) {
                e.preventDefault();
                var actionId = $(this).attr('id');
                if (!$(this).hasClass('disabled')) {
                    if (codeMirror.getValue() === '') setErrorMessage('Query not filled in.', true);
                    else {
                        if (actionId === 'asavereport' || actionId === 'arunreport') {
                            var title = $('#reporttitle').val();
                            if (title === '') CustomAlert('Please enter a title before running/saving the report.', 'Error', 'error');
                            else {
                                ShowLoadingx();
                                $.post('");
            
            #line default
            #line hidden
            
            #line 547 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // After a title check fails, the overlay is hidden and Emsg is shown in an error
            // alert. saveQuery clicks a visible refresh button and then waits 1000 ms. If the
            // refresh container is still visible with class error, it only hides the loading
            // overlay and posts nothing.
            @__w.Write("Report/EditReportActions.aspx?action=isacceptedtitle\', { title: title }, function (" +
                    "data) {\r\n                                    data = JSON.parse(data);\r\n                  " +
                    "                  if (data.Error) {\r\n                                        HideLoadingx" +
                    "();\r\n                                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n     " +
                    "                               } else {\r\n                                        saveQuery(" +
                    "title, actionId);\r\n                                    }\r\n                               " +
                    " });\r\n                            }\r\n                        }\r\n                        els" +
                    "e {\r\n                            $(\"#dialog-saveasform\").dialog(\"open\");\r\n              " +
                    "          }\r\n                    }\r\n                }\r\n            });\r\n\r\n            funct" +
                    "ion saveQuery(title, actionId) {\r\n                if ($(\'.qb-ui-editor-refresh-button-cont" +
                    "ainer\').css(\'display\') != \'none\') {\r\n                    $(\'.qb-ui-editor-refresh-butt" +
                    "on\').trigger(\'click\');\r\n                }\r\n\r\n                setTimeout(function () {\r" +
                    "\n                    if (!$(\'.qb-ui-editor-refresh-button-container\').is(\":visible\") || !$(\'.q" +
                    "b-ui-editor-refresh-button-container\').hasClass(\'error\')) {\r\n                        var" +
                    " sqlValue = codeMirror.getValue();\r\n                        $.post(\'");
            
            #line default
            #line hidden
            
            #line 573 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The savereport post sends the title through encodeURI and the SQL as typed. det is
            // '' for 'saveas' and otherwise is this page's own det request value, so Save As never
            // passes the current det.
            @__w.Write("Report/EditReportActions.aspx?action=savereport\', { title: encodeURI(title), query: " +
                    "sqlValue, det: actionId === \'saveas\' ? \'\' : encodeURI(\'");
            
            #line default
            #line hidden
            
            #line 573 ".\Report\editreport.aspx"
            // Request["det"] is JavaScriptStringEncode'd, which escapes quotes and backslashes for
            // the single-quoted literal. A missing det writes an empty string, giving
            // encodeURI('').
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(base.Request["det"]));
            
            #line default
            #line hidden
            // The reply is JSON. Error shows Emsg and hides the overlay. On success, Save & Run
            // releases the builder id and then goes to report.aspx with Det and Title taken from
            // ReturnValues.
            @__w.Write("\') }, function (data) {\r\n                            data = JSON.parse(data);\r\n        " +
                    "                    if (data.Error) {\r\n                                setErrorMessage(d" +
                    "ata.Emsg, true);\r\n                                HideLoadingx();\r\n                      " +
                    "      } else {\r\n                                if (actionId === \'arunreport\') {\r\n          " +
                    "                          freeAqbAndRedirect(\'");
            
            #line default
            #line hidden
            
            #line 581 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValues.Ti" +
                    "tle);\r\n                                }\r\n                                else if (actio" +
                    "nId === \'saveas\') {\r\n                                    freeAqbAndRedirect(window.loc" +
                    "ation = \'");
            
            #line default
            #line hidden
            
            #line 584 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // What follows for a plain Save was decided on the server from this request's det when
            // the page was rendered, not in the browser.
            @__w.Write("Report/editreport.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValues" +
                    ".Title);\r\n                                }\r\n                                else {\r\n     " +
                    "                               ");
            
            #line default
            #line hidden
            
            #line 587 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 587 ".\Report\editreport.aspx"
            // With no det, a plain Save redirects back to this editor with the returned det and
            // title, so the reloaded page has a det and later saves send it. With a det, the page
            // stays and updates the last-saved date and user, shows #querylastsaved, and displays
            // Emsg as an info alert.
            if (string.IsNullOrEmpty(base.Request["det"])) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    freeAqbAndRedirect(\'");
                
                #line 588 ".\Report\editreport.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("Report/editreport.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValu" +
                        "es.Title);\r\n                                    ");
                
                #line 589 ".\Report\editreport.aspx"
            }
            else {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    $(\'#lastsaved\').html(data.ReturnValues." +
                        "LastSaved);\r\n                                    $(\'#lastsavedby\').html(data.Retur" +
                        "nValues.LastSavedBy);\r\n                                    HideLoadingx();\r\n          " +
                        "                          $(\'#querylastsaved\').show();\r\n                               " +
                        "     CustomAlert(data.Emsg, \'Info\', \'info\');\r\n                                    ");
                
                #line 596 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            // Closes the save callbacks. The trailing else is the error-state path, which only
            // hides the overlay. freeAqbAndRedirect posts freeaqb with this page's id and
            // redirects only in the jQuery success callback, so a failed release does not
            // navigate.
            @__w.Write("\r\n                                }\r\n                            }\r\n                       " +
                    " });\r\n                    }\r\n                    else\r\n                    {\r\n       " +
                    "                 HideLoadingx();\r\n                    }\r\n                }, 1000);\r\n   " +
                    "         }\r\n\r\n            function freeAqbAndRedirect(redirectLocation) {\r\n                " +
                    "$.post(\'");
            
            #line default
            #line hidden
            
            #line 609 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/EditReportActions.aspx?action=freeaqb\', { aqbid: \'");
            
            #line default
            #line hidden
            
            #line 609 ".\Report\editreport.aspx"
            // QbId is HTML-encoded into the aqbid literal here, as in the other freeaqb posts
            // below.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.QbId));
            
            #line default
            #line hidden
            // setErrorMessage hides the status bar and resets #dragbarMiddle to 1px when the
            // message is empty or while the refresh button is visible. Otherwise colors follow the
            // error flag, the text is set and shown, and the bar height follows the rendered text
            // height. Over 26px gives a 52px bar with the drag bar at 66px, otherwise 26px with it
            // at 40px. ShowLoadingx and HideLoadingx toggle both overlay elements together.
            @__w.Write(@"' }, function () {
                    window.location = redirectLocation;
                });
            }

            function setErrorMessage(msg, error) {
                if(msg === '' || $('.qb-ui-editor-refresh-button-container').is(':visible')) {
                    $('.qb-ui-editor-statusbar-message').html(' ');
                    $('.qb-ui-editor-statusbar').addClass('slideup').hide();
                    $('#dragbarMiddle').css('bottom', '1px');
                } else {
                    if(error) {
                        $('.qb-ui-editor-statusbar-message').css('color', '#ff0000');
                        $('.qb-ui-editor-statusbar').css('background-color', '#ffefef');
                    } else {
                        $('.qb-ui-editor-statusbar-message').css('color', '#000000');
                        $('.qb-ui-editor-statusbar').css('background-color', '#f0f0f0');
                    }

                    var image = error ? 'warning.gif' : 'evinformation.png';
                    $('.qb-ui-editor-statusbar-message').html(msg);
                    
                    $('.qb-ui-editor-statusbar').removeClass('slideup');

                    $('#dragbarMiddle').css('bottom', '66px');
                    $('.qb-ui-editor-statusbar').show();
                    $('.qb-ui-editor-statusbar-message').effect('highlight', 2000);

                    console.info(parseInt($('.qb-ui-editor-statusbar-message').height()));
                    if (parseInt($('.qb-ui-editor-statusbar-message').height()) > 26) {
                        $('#dragbarMiddle').css('bottom', '66px');
                        $('.qb-ui-editor-statusbar').css('height', '52px');
                    } else {
                        $('#dragbarMiddle').css('bottom', '40px');
                        $('.qb-ui-editor-statusbar').css('height', '26px');
                    }
                }
            }

            $(document).on('click', '.ui-state-default', function() {setErrorMessage('');});

            function ShowLoadingx() {
                $(""#loadingDialogx"").show();
                $(""#loadingDialogx2"").show();
            }
            function HideLoadingx() {
                $(""#loadingDialogx"").hide();
                $(""#loadingDialogx2"").hide();
            }

            function setDefaultSQL() {
                codeMirror.setValue('");
            
            #line default
            #line hidden
            
            #line 693 ".\Report\editreport.aspx"
            // DefaultSql is JavaScriptStringEncode'd into the setValue literal, so line breaks
            // become \n escapes and the SQL stays one JavaScript string. A null value writes an
            // empty string.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(ViewModel.DefaultSql));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n                window.AQB.Web.QueryBuilder.refreshSql();\r\n                setE" +
                    "rrorMessage(\'\');\r\n            }\r\n\r\n            function setSyntaxHighlighting() {\r\n    " +
                    "            window.AQB.Web.QueryBuilder.setEditor({\r\n                    element: docum" +
                    "ent.querySelector(\'.CodeMirror\'),\r\n                    getSql: function () {\r\n          " +
                    "              return codeMirror.getValue();\r\n                    },\r\n                  " +
                    "  setSql: function (sql) {\r\n                        codeMirror.setValue(sql);\r\n          " +
                    "          },\r\n                    setCursorPosition: function (pos, col, line) {\r\n    " +
                    "                    this.focus();\r\n                        codeMirror.setCursor(line - " +
                    "1, col - 1, { scroll: true });\r\n                    },\r\n                    focus: func" +
                    "tion () {\r\n                        codeMirror.focus();\r\n                    },\r\n          " +
                    "          onChange: function (callback) {\r\n                        this.changeCallback " +
                    "= callback;\r\n                        codeMirror.on(\'change\', this.changeCallback);\r\n      " +
                    "              },\r\n                    remove: function () {\r\n                        cod" +
                    "eMirror.off(\'change\', this.changeCallback);\r\n                        this.element.remove" +
                    "();\r\n                    }\r\n                });\r\n                setTimeout(function() {\r\n" +
                    "                    window.AQB.Web.QueryBuilder.refreshSql();\r\n                }, 500);" +
                    "\r\n            }\r\n\r\n            $(document).on(\'click\', \'#CloseReport\', function (e) {" +
                    "\r\n                e.preventDefault();\r\n                freeAqbAndRedirect(\'");
            
            #line default
            #line hidden
            
            #line 733 ".\Report\editreport.aspx"
            // PrevLink is HTML-encoded into the literal; it is where Leave Editor goes once
            // freeaqb succeeds.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.PrevLink));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            });\r\n\r\n            function CheckAqbIdAvailability() {\r\n\r\n     " +
                    "           $.post(\'");
            
            #line default
            #line hidden
            
            #line 737 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // CheckAqbIdAvailability posts without data. A reply with no Error and a ReturnValue
            // that parses above 0 reloads the page, so the server renders it again, possibly with
            // an id. Otherwise it retries in 15 seconds. A non-numeric ReturnValue parses to NaN,
            // and NaN > 0 is false, so polling goes on. onbeforeunload shows the overlay and posts
            // freeaqb with async: false.
            @__w.Write("Report/EditReportActions.aspx?action=checkaqbavailability\', function (data) {\r\n   " +
                    "                 data = JSON.parse(data);\r\n                    if (!data.Error && pars" +
                    "eInt(data.ReturnValue) > 0) {\r\n                        window.location.reload();\r\n    " +
                    "                }\r\n                    else {\r\n                        setTimeout(" +
                    "CheckAqbIdAvailability, 15000);\r\n                    }\r\n                });\r\n          " +
                    "  }\r\n\r\n            window.onbeforeunload = function () {\r\n                ShowLoadingx();" +
                    "\r\n                $.ajax({\r\n                    type: \'POST\',\r\n                    url" +
                    ": \'");
            
            #line default
            #line hidden
            
            #line 750 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/EditReportActions.aspx?action=freeaqb\',\r\n                    data: { aqbid: \'");
            
            #line default
            #line hidden
            
            #line 751 ".\Report\editreport.aspx"
            // Same HTML-encoded id as the other releases, sent in the data of the blocking unload
            // request.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.QbId));
            
            #line default
            #line hidden
            // Cancels the browser default for the key codes checked (one key alone, or another
            // with Ctrl). It then releases the id before doing its own reload, so a reload through
            // these keys goes through freeaqb first.
            @__w.Write("\' },\r\n                    async: false\r\n                });\r\n            };\r\n\r\n     " +
                    "       $(document).on(\'keydown\', function (e) {\r\n                if (e.which == 116 |" +
                    "| (e.ctrlKey && e.which == 82)) {\r\n                    e.preventDefault();\r\n            " +
                    "        $.post(\'");
            
            #line default
            #line hidden
            
            #line 756 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/EditReportActions.aspx?action=freeaqb\', { aqbid: \'");
            
            #line default
            #line hidden
            
            #line 756 ".\Report\editreport.aspx"
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.QbId));
            
            #line default
            #line hidden
            // window.location.reload() runs only in the success callback, after the server has
            // handled freeaqb.
            @__w.Write(@"' }, function () {
                        window.location.reload();
                    });
                }
            });

            window.onpopstate = function () {
                freeAqbAndRedirect('");
            
            #line default
            #line hidden
            
            #line 765 ".\Report\editreport.aspx"
            // onpopstate releases the id and goes to the HTML-encoded PrevLink.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.PrevLink));
            
            #line default
            #line hidden
            // pushState adds one history entry at load. The first Back press therefore fires
            // popstate on this page and the release runs, instead of the browser leaving directly.
            @__w.Write(@"');
            };
            history.pushState({}, '');
        </script>
    ");
        }
        
        /// <summary>
        /// Builds the head element with its four children. AddParsedSubObject appends, so they
        /// render in this order: title, compatibility meta, Content-Type meta, then the placeholder
        /// with includes and script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            
            #line 50 ".\Report\editreport.aspx"
            // "head" is passed as the tag name the control renders.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            
            #line default
            #line hidden
            
            #line 51 ".\Report\editreport.aspx"
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            // One parser accessor is taken from the head and reused for all four children.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 52 ".\Report\editreport.aspx"
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;
            @__ctrl2 = this.@__BuildControlmaster_xuaCompatibleMeta();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 53 ".\Report\editreport.aspx"
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            
            #line 54 ".\Report\editreport.aspx"
            System.Web.UI.WebControls.PlaceHolder @__ctrl4;
            @__ctrl4 = this.@__BuildControlPlaceHolderHead();
            // The placeholder is added last, so the includes and script come after the meta tags
            // in the output.
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the QueryBuilderControl, keeps it in QueryBuilderControl1 and applies the page's
        /// style sheet skin before setting its ID and the "jqueryui" Theme. The skin is applied
        /// first, so the values set here come after it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl @__BuildControlQueryBuilderControl1() {
            global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl @__ctrl;
            
            #line 80 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl();
            this.QueryBuilderControl1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 80 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "QueryBuilderControl1";
            
            #line 80 ".\Report\editreport.aspx"
            @__ctrl.Theme = "jqueryui";
            
            #line default
            #line hidden
            
            #line 80 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the ObjectTreeView and keeps it in ObjectTreeView1. SortingType is set to the
        /// enum's zero value through default(...).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView @__BuildControlObjectTreeView1() {
            global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView @__ctrl;
            
            #line 98 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView();
            this.ObjectTreeView1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 98 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "ObjectTreeView1";
            
            #line 98 ".\Report\editreport.aspx"
            @__ctrl.SortingType = default(ActiveQueryBuilder.View.DatabaseSchemaView.ObjectsSortingType);
            
            #line default
            #line hidden
            
            #line 98 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the SubQueryNavigationBar and keeps it in SubQueryNavigationBar1. It gets a skin
        /// and an ID only; all other settings stay at their defaults.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar @__BuildControlSubQueryNavigationBar1() {
            global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar @__ctrl;
            
            #line 111 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar();
            this.SubQueryNavigationBar1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 111 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "SubQueryNavigationBar1";
            
            #line default
            #line hidden
            
            #line 111 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Canvas and keeps it in Canvas1. The inline script sizes it through the
        /// .qb-ui-layout__right .qb-ui-canvas selector.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.Canvas @__BuildControlCanvas1() {
            global::ActiveQueryBuilder.Web.WebForms.Canvas @__ctrl;
            
            #line 113 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.Canvas();
            this.Canvas1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 113 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Canvas1";
            
            #line default
            #line hidden
            
            #line 113 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the StatusBar and keeps it in StatusBar1; it gets only a skin and an ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.StatusBar @__BuildControlStatusBar1() {
            global::ActiveQueryBuilder.Web.WebForms.StatusBar @__ctrl;
            
            #line 118 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.StatusBar();
            this.StatusBar1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 118 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "StatusBar1";
            
            #line default
            #line hidden
            
            #line 118 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Grid and keeps it in Grid1. The script sizes it through .ui-qb-grid and
        /// places #dragbarMiddle right before it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.Grid @__BuildControlGrid1() {
            global::ActiveQueryBuilder.Web.WebForms.Grid @__ctrl;
            
            #line 123 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.Grid();
            this.Grid1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 123 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Grid1";
            
            #line default
            #line hidden
            
            #line 123 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the SqlEditor and keeps it in SqlEditor1. The bottom editor pane the script sizes
        /// is the .qb-ui-layout__bottom .qb-ui-editor element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.SqlEditor @__BuildControlSqlEditor1() {
            global::ActiveQueryBuilder.Web.WebForms.SqlEditor @__ctrl;
            
            #line 132 ".\Report\editreport.aspx"
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.SqlEditor();
            this.SqlEditor1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 132 ".\Report\editreport.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "SqlEditor1";
            
            #line default
            #line hidden
            
            #line 132 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds PlaceHolder1, which holds the query builder control and then the layout. Literal
        /// HTML carries the opening and closing divs, and each widget is added between them: the
        /// tree view in the left tab, the navigation bar, canvas, status bar and grid on the right,
        /// and the SQL editor at the bottom. The order of AddParsedSubObject calls fixes the
        /// nesting in the output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlPlaceHolder1() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            
            #line 77 ".\Report\editreport.aspx"
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolder1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 77 ".\Report\editreport.aspx"
            @__ctrl.ID = "PlaceHolder1";
            
            #line default
            #line hidden
            
            #line 77 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl @__ctrl1;
            // The QueryBuilderControl is the first child, ahead of the layout markup.
            @__ctrl1 = this.@__BuildControlQueryBuilderControl1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            // The tree-tab radio input is written as checked, so the Database tab is open when the
            // page loads.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"qb-ui-layout\">\r\n                    <div class=\"qb-ui-layout__top\">" +
                        "\r\n                        <div class=\"qb-ui-layout__left\">\r\n                        " +
                        "    <div class=\"qb-ui-structure-tabs\">\r\n                                <div class=\"" +
                        "qb-ui-structure-tabs__tab\">\r\n                                    <input type=\"radi" +
                        "o\" id=\"tree-tab\" name=\"qb-tabs\" checked />\r\n                                   " +
                        " <label class=\"ui-widget-header qb-widget-header\" for=\"tree-tab\">Database</label>" +
                        "\r\n                                    <div class=\"qb-ui-structure-tabs__content" +
                        "\">\r\n                                        "));
            
            #line 96 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 98 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView @__ctrl2;
            @__ctrl2 = this.@__BuildControlObjectTreeView1();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            // Closes the left tab divs and opens the right pane that holds the next four widgets.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </div>\r\n                                </div>\r\n      " +
                        "                      </div>\r\n                        </div>\r\n                        <" +
                        "div class=\"qb-ui-layout__right\">\r\n                            "));
            
            #line 109 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 111 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar @__ctrl3;
            @__ctrl3 = this.@__BuildControlSubQueryNavigationBar1();
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line default
            #line hidden
            
            #line 113 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.Canvas @__ctrl4;
            @__ctrl4 = this.@__BuildControlCanvas1();
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line default
            #line hidden
            
            #line 118 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.StatusBar @__ctrl5;
            @__ctrl5 = this.@__BuildControlStatusBar1();
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line default
            #line hidden
            
            #line 123 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.Grid @__ctrl6;
            @__ctrl6 = this.@__BuildControlGrid1();
            @__parser.AddParsedSubObject(@__ctrl6);
            
            #line default
            #line hidden
            // Closes the right and top panes and opens the bottom pane for the SQL editor.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n               " +
                        "     </div>\r\n                    <div class=\"qb-ui-layout__bottom\">\r\n              " +
                        "          "));
            
            #line 130 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 132 ".\Report\editreport.aspx"
            global::ActiveQueryBuilder.Web.WebForms.SqlEditor @__ctrl7;
            @__ctrl7 = this.@__BuildControlSqlEditor1();
            @__parser.AddParsedSubObject(@__ctrl7);
            
            #line default
            #line hidden
            // Closes the bottom pane and the layout container that the script sizes.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n              " +
                        "      </div>\r\n                </div>\r\n            "));
            
            #line 134 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the sqlEditorFrm form with the same ID and Name, and adds PlaceHolder1 as its
        /// only child. It then sets a render delegate, so __RendersqlEditorFrm writes the toolbar
        /// and decides whether Controls[0] is rendered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlsqlEditorFrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            #line 140 ".\Report\editreport.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.sqlEditorFrm = @__ctrl;
            @__ctrl.ID = "sqlEditorFrm";
            
            #line default
            #line hidden
            
            #line 140 ".\Report\editreport.aspx"
            @__ctrl.Name = "sqlEditorFrm";
            
            #line default
            #line hidden
            
            #line 77 ".\Report\editreport.aspx"
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl1;
            @__ctrl1 = this.@__BuildControlPlaceHolder1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // PlaceHolder1 is the form's first and only child, which is why the render method can
            // reach it as Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 140 ".\Report\editreport.aspx"
            // The delegate is set after the child is added. Rendering then runs through
            // __RendersqlEditorFrm, not the default child rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendersqlEditorFrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form body: the toolbar, then PlaceHolder1 and the last-saved bar only when
        /// QbId is set, then the CSRF markup. With no QbId, the toolbar has only Leave Editor, and
        /// PlaceHolder1 is built but never rendered.
        /// </summary>
        private void @__RendersqlEditorFrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 142 ".\Report\editreport.aspx"
            @__w.Write("\r\n        <div class=\"grtop\">\r\n            <table width=\"100%\" border=\"0\" cellspacing=" +
                    "\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                    <td valign=\"middle\"" +
                    " class=\"tabheader\">\r\n                        ");
            
            #line default
            #line hidden
            
            #line 145 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 145 ".\Report\editreport.aspx"
            // Save and Save & Run start with the disabled class; onApplicationReady removes it
            // once the builder is ready.
            if (!string.IsNullOrEmpty(ViewModel.QbId)) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                            <a class=\"btn sqlEditorSave disabled\" href=\"#\" title" +
                        "=\"Save report\" id=\"asavereport\">\r\n                                <img src=\"");
                
                #line 147 ".\Report\editreport.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/savereport.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Save\r\n      " +
                        "                      </a> \r\n                            <a class=\"btn sqlEditorSave" +
                        " disabled\" title=\"Run report\" href=\"#\" id=\"arunreport\">\r\n                          " +
                        "      <img src=\"");
                
                #line 150 ".\Report\editreport.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/runreport.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save &amp; Run\r\n" +
                        "                            </a> \r\n                            ");
                
                #line 152 ".\Report\editreport.aspx"
                
                #line default
                #line hidden
                
                #line 152 ".\Report\editreport.aspx"
                // ShowTitle adds Save As, Default SQL, the #reporttitle input and the
                // documentation link. Without it, none of these elements exist in the page.
                if (ViewModel.ShowTitle) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <a class=\"btn sqlEditorSave disabled\" title" +
                            "=\"Save as new report\" href=\"#\" id=\"btnSaveAs\"><img src=\"");
                    
                    #line 153 ".\Report\editreport.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/save.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save As</a>\r\n      " +
                            "                          <a class=\"btn\" href=\"#\" title=\"New computer report\" " +
                            "id=\"btnNewCrep\"><img src=\"");
                    
                    #line 154 ".\Report\editreport.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/rep.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Default SQL</a> " +
                            "\r\n                                <table>\r\n                                    <t" +
                            "r>\r\n                                        <td>\r\n                                   " +
                            "         <label for=\"reporttitle\">Title: </label>\r\n                            " +
                            "            </td>\r\n                                        <td>\r\n               " +
                            "                             <input name=\"reporttitle\" id=\"reporttitle\" type=\"" +
                            "text\" style=\"width:315px;\" value=\"");
                    
                    #line 160 ".\Report\editreport.aspx"
                    // ReportTitle is HTML-encoded into the value attribute. The script reads it
                    // back through $('#reporttitle').val() when saving.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.ReportTitle));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" class=\"stylish\"/>\r\n                                        </td>\r\n      " +
                            "                              </tr>\r\n                                </table>" +
                            "\r\n                                <table style=\"margin-top: 3px;\">\r\n           " +
                            "                         <tr>\r\n                                        <td>" +
                            "\r\n                                            <img src=\"");
                    
                    #line 167 ".\Report\editreport.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" />\r\n                         " +
                            "               </td>\r\n                                        <td>\r\n        " +
                            "                                    <a href=\"");
                    
                    #line 170 ".\Report\editreport.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    // The documentation link opens in a new window through target="_blank".
                    @__w.Write("Report/DatabaseDocumentation.aspx\" target=\"_blank\">View Database Documentation" +
                            "</a>\r\n                                        </td>\r\n                            " +
                            "        </tr>\r\n                                </table>\r\n                  " +
                            "          ");
                    
                    #line 174 ".\Report\editreport.aspx"
                }
                
                #line default
                #line hidden
                
                #line 175 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            // The Leave Editor link is written in both branches, fixed 30px from the right. Its
            // click handler releases the id and goes to PrevLink.
            @__w.Write("\r\n                        <a class=\"btn\" style=\"position:fixed;right: 30px;\" title=\"Close editor\" href=\"#\"" +
                    " id=\"CloseReport\"><img src=\"");
            
            #line default
            #line hidden
            
            #line 175 ".\Report\editreport.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/return.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Leave Editor</a>" +
                    "\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n      " +
                    "              <td></td>\r\n                </tr>\r\n            </table>\r\n        </d" +
                    "iv>\r\n        ");
            
            #line default
            #line hidden
            
            #line 186 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 186 ".\Report\editreport.aspx"
            // The builder and the last-saved bar are rendered only when an id is available.
            if (!string.IsNullOrEmpty(ViewModel.QbId)) {
                
                #line default
                #line hidden
                
                #line 187 ".\Report\editreport.aspx"
                // Controls[0] is PlaceHolder1. Rendering it here puts the whole builder layout
                // after the toolbar.
                parameterContainer.Controls[0].RenderControl(__w);
                
                #line default
                #line hidden
                @__w.Write("\r\n            <div class=\"compmenu sml\" style=\"border-top:1px solid #CCCC" +
                        "CC;color:#727272\">\r\n                <div style=\"float: right;\">\r\n                 " +
                        "   <img src=\"");
                
                #line 190 ".\Report\editreport.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" style=\"float: left; margin-rig" +
                        "ht: 2px; padding-top: 5px;\" align=\"absbottom\"/>\r\n                    <div id=\"que" +
                        "rylastsaved\" style=\"");
                
                #line 191 ".\Report\editreport.aspx"
                
                #line default
                #line hidden
                
                #line 191 ".\Report\editreport.aspx"
                // An empty or whitespace LastSavedBy hides #querylastsaved with display:none. A
                // later plain Save can reveal it with jQuery show().
                if (string.IsNullOrWhiteSpace(ViewModel.LastSavedBy)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("display: none;");
                    
                    #line 191 ".\Report\editreport.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(" float: left; margin-right: 5px; padding-top: 4px;\">Last saved on <span id=\"la" +
                        "stsaved\">");
                
                #line 191 ".\Report\editreport.aspx"
                // Last-saved date and user are HTML-encoded. The script replaces these spans' HTML
                // with the values returned after a save.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.LastSaved));
                
                #line default
                #line hidden
                @__w.Write("</span> by <span id=\"lastsavedby\">");
                
                #line 191 ".\Report\editreport.aspx"
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ViewModel.LastSavedBy));
                
                #line default
                #line hidden
                @__w.Write("</span></div>\r\n                </div>\r\n            </div>\r\n        ");
                
                #line 194 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            
            #line 195 ".\Report\editreport.aspx"
            // The CSRF markup is written inside the form in both branches, after all other form
            // content.
            @__w.Write(LS.General.GetCsrfHtml());
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 196 ".\Report\editreport.aspx"
        }
        
        /// <summary>
        /// Calls InitializeCulture first, then adds the head as child 0 and the form as child 1,
        /// then sets the page render delegate. The render method picks both children by position,
        /// so this order must stay as it is.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(report_editreport_aspx @__ctrl) {
            this.InitializeCulture();
            
            #line 50 ".\Report\editreport.aspx"
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The head must be the page's first child, because __Render__control1 renders
            // Controls[0] between the html tag and the body.
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 140 ".\Report\editreport.aspx"
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlsqlEditorFrm();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            // The page renders through __Render__control1 instead of rendering its children in
            // sequence.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the doctype, html tag and head (Controls[0]), and opens the body. It then writes
        /// the loading overlay or the limit message, the form (Controls[1]), the Save As dialog
        /// markup when an id exists, and the closing tags.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 45 ".\Report\editreport.aspx"
            @__w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                    ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/" +
                    "xhtml\">\r\n");
            
            #line default
            #line hidden
            
            #line 50 ".\Report\editreport.aspx"
            parameterContainer.Controls[0].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n<body>\r\n    ");
            
            #line 201 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 201 ".\Report\editreport.aspx"
            if (!string.IsNullOrEmpty(ViewModel.QbId)) {
                
                #line default
                #line hidden
                // With an id, both loading elements are visible at load. HideLoadingx in
                // onApplicationReady hides them, and ShowLoadingx shows them again during saves.
                @__w.Write("\r\n        <div id=\"loadingDialogx\" class=\"ui-widget-overlay\" style=\"position" +
                        ":fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;\"></div>\r\n     " +
                        "   <div id=\"loadingDialogx2\" style=\"padding: 5px;border: 1px solid black; backgrou" +
                        "nd-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-ind" +
                        "ex: 1009;\"><img style=\"float:left;margin-right:5px;\" src=\"");
                
                #line 203 ".\Report\editreport.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/loading.gif\" /><div style=\"float:left;\">Loading ...</div></div>\r\n    ");
                
                #line 204 ".\Report\editreport.aspx"
            }
            else {
                
                #line default
                #line hidden
                // Without an id, the overlay and message have no ids, and no script hides them.
                // The page stays blocked until CheckAqbIdAvailability reloads it.
                @__w.Write("\r\n        <div class=\"ui-widget-overlay\" style=\"position:fixed;text-align: cen" +
                        "ter; width: 100%; height: 100%; z-index: 1001;\"></div>\r\n        <div style=\"borde" +
                        "r: 1px solid black; background-color: white;color: black; position:fixed; top:50%; " +
                        "left:40%; z-index: 1009; user-select: none;\">\r\n            <div class=\"ui-dialog-" +
                        "titlebar ui-corner-all ui-widget-header ui-helper-clearfix\" style=\"padding: 10px; f" +
                        "ont-size: 14px;\">Too many reports being added or edited</div>\r\n            <div st" +
                        "yle=\"float:left; padding: 10px; font-size: 16px;\">\r\n                Only ");
                
                #line 213 ".\Report\editreport.aspx"
                // The limit shown is the current user's AqbIdStore.MaxPossibleAqbIds,
                // HTML-encoded.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.User.Current().AqbIdStore.MaxPossibleAqbIds));
                
                #line default
                #line hidden
                @__w.Write(" reports can be added or edited at the same time per user.<br />\r\n          " +
                        "      Please close another browser tab or window containing the report builder.\r\n   " +
                        "         </div>\r\n        </div>\r\n    ");
                
                #line 217 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            
            #line 218 ".\Report\editreport.aspx"
            // Controls[1] is the sqlEditorFrm form, rendered in both branches after the overlay or
            // message.
            parameterContainer.Controls[1].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 219 ".\Report\editreport.aspx"
            
            #line default
            #line hidden
            
            #line 219 ".\Report\editreport.aspx"
            if (!string.IsNullOrEmpty(ViewModel.QbId)) {
                
                #line default
                #line hidden
                // Markup for #dialog-saveasform and its #title input. The head script turns it
                // into a dialog on document-ready, after the body has been parsed.
                @__w.Write(@"
        <div id=""dialog-message"" title=""Info""></div>
        <div id=""dialog-saveasform"" title=""Save As"">
            <form>
                <br class=""clear""/>
                <label for=""title"">Title:</label>
                <input type=""text"" name=""name"" id=""title"" class=""text ui-widget-content ui-corner-all"" style=""width: 320px;"" />
                <br class=""clear""/>
            </form>
        </div>
    ");
                
                #line 231 ".\Report\editreport.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    </body>\r\n</html>\r\n");
            
            #line 235 ".\Report\editreport.aspx"
        }
        
        /// <summary>
        /// Calls the base setup first, then builds the control tree, then adds the cached file
        /// dependencies. ValidateInput marks the request collections to be validated when they are
        /// read, as with Request["det"] during rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built here, before any page event runs, so the fields such as
            // QueryBuilderControl1 are set for later page code.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant as this page type's hash code.
            return 236458864;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request unchanged to the base page handler, which drives the page life
            // cycle and rendering.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
