/*
 * Renders the user detail page at ~/user.aspx inside the main.master layout. Its output is built
 * as two content templates: a head with assets, editing styles and a large inline jQuery script,
 * and a body with the user header, a two-level tab strip and embedded tab pages.
 * FrameworkInitialize calls __BuildControlTree, which sets page options and registers both
 * template builders. Each builder only attaches a render delegate, so all markup is written later
 * by __RenderHeadContent1 and __RenderContent2, which read the inherited ViewModel and the request
 * values to decide which tabs, styles and links appear. The static dependency fields are filled by
 * the first constructed instance and reused by later ones.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using LS.Extensions;
    
    
    /// <summary>
    /// Page handler class for ~/user.aspx. It derives from global::user, from which members used
    /// below such as ViewModel are inherited. The IRequiresSessionState marker makes ASP.NET load
    /// session state before the request is processed, so session data can be read while the page
    /// renders.
    /// </summary>
    public class user_aspx : global::user, System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        
        /// <summary>
        /// Static flag shared by all instances in the application domain. It stays false until a
        /// constructor has built the dependency list, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the constructor and handed to
        /// AddWrappedFileDependencies in FrameworkInitialize for every instance. It has to be
        /// assigned before FrameworkInitialize reads it, and that holds because the constructor
        /// runs first.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public user_aspx()
        {
            string[] dependencies;
            // Set on every instance, not only the first, because it is per-instance state the page
            // uses to resolve app-relative paths such as the master page file.
            this.AppRelativeVirtualPath = "~/user.aspx";
            // Only a constructor that finds the flag false builds the dependency list; after that
            // the flag is true and the shared object is reused.
            if ((global::ASP.user_aspx.@__initialized == false)) {
                // Four files are listed: the page markup, the master page, the master page's code
                // file and this page's code file. ASP.NET treats a change to any of them as a
                // reason to rebuild this page.
                dependencies = new string[4];
                dependencies[0] = "~/user.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/user.aspx.cs";
                // The flag is set only after the wrapped list has been stored, so an instance that
                // sees true also finds the shared field already filled.
                global::ASP.user_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Registered by __BuildControlTree as the builder for the HeadContent template. Instead of
        /// adding child controls, it gives the placeholder control a render delegate, so the head
        /// markup comes from __RenderHeadContent1 when that control renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlHeadContent1(global::System.Web.UI.Control @__ctrl)
        {
            // The delegate runs when the placeholder renders and receives the placeholder itself
            // as parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHeadContent1));
        }
        
        /// <summary>
        /// Writes the head section in document order: icon link, sort script, stylesheet, an inline
        /// style block whose rules depend on ViewModel.Editing, JSON2.js, and one inline script
        /// block that holds the page's client behaviour. C# values are spliced between the literal
        /// chunks as the script is written out.
        /// </summary>
        private void @__RenderHeadContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            // Most asset URLs here are built as PathPrefix() followed by a relative path, for
            // example PathPrefix() then "images/user3.png". Whatever PathPrefix returns must
            // therefore end where a relative path can follow directly.
            @__w.Write("\r\n    <link href=\"");
            
            #line 6 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/user3.png\" rel=\"icon\" type=\"image/png\" />\r\n    <script src=\"");
            
            #line 7 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The web version string is appended as a query string, so when it changes the script
            // URL changes too and browsers request the file again instead of reusing a cached
            // copy. HtmlEncode keeps the value from breaking the surrounding attribute quotes.
            @__w.Write("js/sorttable.js?");
            
            #line 7 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=" +
                    "\"");
            
            #line 8 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Same versioning as the script above, here under the named parameter webversion, and
            // again HTML-encoded because it sits inside an attribute value.
            @__w.Write("css/User.css?webversion=");
            
            #line 8 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n    <style type=\"text/css\">\r\n        ");
            
            #line 10 "..\..\user.aspx"
             // The rules below are emitted only in edit mode. The picture gets a pointer cursor to
             // show it can be clicked, and .reldate and .changeComment elements get an arrow
             // background. Outside edit mode the style block is empty.
             if (ViewModel.Editing) { 
            
            #line default
            #line hidden
            @__w.Write(" \r\n            #userPicture:hover \r\n            {\r\n                cursor: pointer;   \r" +
                    "\n            }\r\n            \r\n            .reldate, .changeComment \r\n            {\r\n  " +
                    "              background: url(\"");
            
            #line 18 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The arrow is drawn once at the bottom right over a transparent background, so it
            // marks the element without covering its text.
            @__w.Write("images/editArrow.png\") no-repeat scroll right bottom rgba(0, 0, 0, 0);   \r\n            }\r" +
                    "\n        ");
            
            #line 20 "..\..\user.aspx"
             } 
            
            #line default
            #line hidden
            // Start of the inline script. On document ready it selects the initial tab and hides
            // the element just before #hduseredittbl when that table has no rows. It then binds
            // the save handler, which clears window.onbeforeunload first so the leave-page prompt
            // set in edit mode does not fire when the page redirects after saving.
            @__w.Write("\r\n    </style>\r\n    <script src=\"js/JSON2.js\" type=\"text/javascript\"></script>\r\n    <script " +
                    "type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            initiali" +
                    "zeTabs();\r\n\r\n            if($(\'#hduseredittbl table tr\').length == 0) $(\'#hduseredittb" +
                    "l\').prev().hide();\r\n            \r\n            $(document).on(\'click\', \'#saveUserChang" +
                    "es\', function (e) {\r\n                e.preventDefault();\r\n                window.onbefor" +
                    "eunload = null;\r\n                var form = $(\"#");
            
            #line 36 "..\..\user.aspx"
            // The form's ClientID is the id it gets in the rendered HTML, so the jQuery selector
            // finds the actual form element and form.serialize() posts all of its named fields.
            @__w.Write(this.Page.Form.ClientID);
            
            #line default
            #line hidden
            @__w.Write("\");\r\n                $.post(\'");
            
            #line 37 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The save request goes to UserActions.aspx with action=saveuser. Username, userdomain
            // and Ou are URL-encoded because they become query parameters; for example, a domain
            // "a&b" is sent as "a%26b" instead of being split into a new parameter.
            @__w.Write("UserActions.aspx?action=saveuser&username=");
            
            #line 37 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 37 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            @__w.Write("&Ou=");
            
            #line 37 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Ou));
            
            #line default
            #line hidden
            // The response text is parsed as JSON. When its Error field is truthy, the Emsg text
            // is shown in an error dialog; otherwise the browser reloads this page for the same
            // user. A failed request shows a generic database error instead.
            @__w.Write("\', form.serialize(), function (data) {\r\n                    data = JSON.parse(data)" +
                    ";\r\n                    if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n   " +
                    "                 else window.location = \"");
            
            #line 39 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("user.aspx?username=");
            
            #line 39 "..\..\user.aspx"
            // The redirect after saving targets user.aspx for the same username and domain,
            // encoded the same way as the POST parameters, but it does not carry Ou.
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 39 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            // Delete goes through StandardDialog with the deleteuser URL and a dialog title. Its
            // callback clears the leave-page prompt and then sends the browser to Default.aspx.
            @__w.Write("\";\r\n                })\r\n                .fail(function () {\r\n                    C" +
                    "ustomAlert(\'Database error.\');\r\n                });\r\n            });\r\n\r\n            $" +
                    "(document).on(\'click\', \'#deleteuser\', function(e) {\r\n                e.preventDef" +
                    "ault();\r\n                StandardDialog(\'");
            
            #line 47 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("UserActions.aspx?action=deleteuser&username=");
            
            #line 47 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 47 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            @__w.Write("\', \'Deleting a user\', function(data) {\r\n                    window.onbeforeunload = n" +
                    "ull;\r\n                    window.location = \'");
            
            #line 49 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Upload flow: the iframe's src is set to itself to reload it, and the upload dialog
            // is created closed. The dialog's Ok button reaches into the iframe to click #btnOK
            // and show #loading, which only works when the iframe page shares this page's origin.
            // Closing the dialog calls UploadImg, which reloads the iframe again. The off-then-on
            // bindings for #imgUpload and #userPicture keep a click from firing more than one
            // handler if this block runs repeatedly.
            @__w.Write("Default.aspx\';\r\n                });\r\n            });\r\n            \r\n            $(\"" +
                    "#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\")); //reload i" +
                    "frame FIX\r\n\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false" +
                    ",\r\n                title: \"Upload user image\",\r\n                width: \"440px\",\r\n   " +
                    "             close: function (event, ui) { UploadImg(event, ui); },\r\n                " +
                    "modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n             " +
                    "       \"Ok\": function () {\r\n                        //access iframe trick\r\n        " +
                    "                $(\'#frfileupload iframe\').contents().find(\'#btnOK\').click();\r\n         " +
                    "               $(\'#frfileupload iframe\').contents().find(\'#loading\').css(\"visibility\"," +
                    " \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {" +
                    "\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n         " +
                    "       }\r\n            });\r\n            \r\n            $(document).off(\'click\', \'#img" +
                    "Upload\');\r\n            $(document).on(\'click\', \'#imgUpload\', function (event) {\r\n   " +
                    "             event.preventDefault();\r\n                $(\"#frfileupload iframe\").attr" +
                    "(\"src\", $(\"#imgUpload\").attr(\"href\"));\r\n                $(\'#frfileupload iframe\').conte" +
                    "nts().find(\'#btnOK\').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog" +
                    "(\'open\');\r\n            });\r\n            $(document).off(\'click\', \'#userPicture\');\r\n     " +
                    "       $(document).on(\'click\', \'#userPicture\', function (){ $(\'#imgUpload\').click();});\r" +
                    "\n            \r\n            $(\".datepicker\").datepicker({ dateFormat: \'");
            
            #line 84 "..\..\user.aspx"
            // The datepicker format and first day of the week come from the current user's
            // settings, so .datepicker fields follow that user's preferences. LS.User.Current() is
            // evaluated separately for each of the two values.
            @__w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            @__w.Write("\', firstDay: \'");
            
            #line 84 "..\..\user.aspx"
            // The first-day value is written inside quotes, so the datepicker receives it as a
            // string.
            @__w.Write(LS.User.Current().Firstdayofweek);
            
            #line default
            #line hidden
            // The ticket header overlay is built once on load. Every .userdataTab that contains a
            // table.tabTable with no rows gets a "No data found." note inserted after its first
            // div.cbar. Tabs without a tabTable are left unchanged.
            @__w.Write("\' });\r\n\r\n            ticketstblReplace();\r\n\r\n            $(\'.userdataTab\').each(function" +
                    " () {\r\n                if ($(this).find(\'table.tabTable\').length !== 0 && $(this).fin" +
                    "d(\'table.tabTable tr\').length === 0) {\r\n                    $(this).find(\'div.cbar:fi" +
                    "rst-child\').after(\'<div style=\"margin: 10px;\">No data found.</div>\');\r\n               " +
                    " }\r\n            });\r\n        });\r\n\r\n        function initializeTabs() {\r\n            " +
                    "var mainTabId = ");
            
            #line 92 "..\..\user.aspx"
            // The main tab id comes from the maintab request value and defaults to 1. For
            // ?maintab=3 the script gets "var mainTabId = 3;", and when the value is absent or
            // empty it gets 1. The value must parse as an integer for int.Parse to succeed.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(!string.IsNullOrEmpty(Request["maintab"]) ? int.Parse(Request["maintab"]) : 1)));
            
            #line default
            #line hidden
            @__w.Write(";\r\n            var subTabId = ");
            
            #line 93 "..\..\user.aspx"
            // Same rule for subtab: ?subtab=2 yields "var subTabId = 2;", and a missing or empty
            // value yields 1.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(!string.IsNullOrEmpty(Request["subtab"]) ? int.Parse(Request["subtab"]) : 1)));
            
            #line default
            #line hidden
            // initializeTabs first checks that both requested tabs exist in the markup. If either
            // is missing, it falls back to the first main tab but keeps the requested sub tab id.
            // Only when no main tab exists at all does it show content directly.
            @__w.Write(";\r\n\r\n            var mainTab = $(\"#mainTabs tr:first-child td[data-id=\" + mainTabI" +
                    "d + \"]\");\r\n            var subTab = $(\".subTabRow[data-parent-id=\" + mainTabId + \"] t" +
                    "r:first-child td[data-id=\" + subTabId + \"]\");\r\n\r\n            if (mainTab.length !==" +
                    " 0 && subTab.length !== 0) {\r\n                selectMainAndSubTab(mainTabId, subTabId);" +
                    "\r\n            } else {\r\n                var firstMainTab = $(\"#mainTabs tr:first-chil" +
                    "d td:first-child\");\r\n                if (firstMainTab.length !== 0) {\r\n               " +
                    "     selectMainAndSubTab(firstMainTab.attr(\'data-id\'), subTabId);\r\n                }" +
                    " else {\r\n                    // if there are no tabs, still show general data\r\n       " +
                    "             showTabContent(");
            
            #line 106 "..\..\user.aspx"
            // With no tabs, the script calls showTabContent with the literal ids 1 and 1 written
            // here and below. The .userdataTab that should appear must therefore carry
            // data-parent-id 1 and data-id 1.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            
            #line default
            #line hidden
            @__w.Write(", ");
            
            #line 106 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            
            #line default
            #line hidden
            // UploadImg only reloads the iframe. closeIframe compares its argument against three
            // exact error strings. Each match shows an alert, reloads the iframe and hides #btnOK
            // inside it, while a string that matches none of them is handled as a successful
            // upload.
            @__w.Write(");\r\n                }\r\n                \r\n            }\r\n        }\r\n\r\n        functi" +
                    "on UploadImg(event, ui) {\r\n            //reload iframe\r\n            $(\"#frfile" +
                    "upload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n        }\r\n\r\n\r\n    " +
                    "    function closeIframe(data) {\r\n            if (data == \"error: no file selected\") " +
                    "{\r\n                CustomAlert(\"please select file\", \"Error\", \"error\");\r\n           " +
                    "     //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfi" +
                    "leupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents()" +
                    ".find(\'#btnOK\').css(\"display\", \"none\");\r\n            } else if (data == \"Error: dur" +
                    "ing uploading script\") {\r\n                CustomAlert(\"error during uploading file\", " +
                    "\"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileup" +
                    "load iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'" +
                    "#frfileupload iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n          " +
                    "  } else if (data == \"Error: filesize exeeded\") {\r\n                CustomAlert(\"Max si" +
                    "ze exceeded(standard 4MB)\", \"Error\", \"error\");\r\n                $(\"#frfileupload ifr" +
                    "ame\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupl" +
                    "oad iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n            }\r\n       " +
                    "     else {\r\n                $(\'#imgInfo\').show();\r\n                $(\'#imgInfo td\').sho" +
                    "w();\r\n                $(\'.customdefaultimg\').show();\r\n                $(\'#userPictur" +
                    "e\').attr(\'src\', \'");
            
            #line 137 "..\..\user.aspx"
            // On success the picture first switches to the loading image and then straight to the
            // thumbnail URL. Before that, #imgInfo, its cells and .customdefaultimg are shown.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/loading.gif");
            
            #line 137 "..\..\user.aspx"
            @__w.Write("\');\r\n                $(\'#userPicture\').attr(\'src\', \'Thumbnail.aspx?user=");
            
            #line 138 "..\..\user.aspx"
            // The thumbnail request carries the URL-encoded user and domain, size=100 and temp=1.
            // It also adds ddd, set to Math.round(Math.random()*10000), a number from 0 to 10000,
            // so the URL usually differs from the previous one and the browser fetches the new
            // image.
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&domain=");
            
            #line 138 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            @__w.Write("&size=100&temp=1&ddd=\' + Math.round(Math.random()*10000) + \'");
            
            #line 138 "..\..\user.aspx"
            // Server-side lookup in an application-wide Dictionary<string, int> keyed as domain,
            // backslash, username. For domain CORP and user jdoe the key is CORP\jdoe, and a
            // stored value of 3 adds "&imageversion=3". Nothing is added when the dictionary is
            // absent or has no entry for that key.
            if (Application["UserThumbnailVersions"] != null && ((System.Collections.Generic.Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey(ViewModel.Userdomain + "\\" + ViewModel.Username)) { Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string, int>)Application["UserThumbnailVersions"])[ViewModel.Userdomain + "\\" + ViewModel.Username]); }
            
            #line default
            #line hidden
            // After a successful upload, #delimg is reset to 0 so the next save posts 0 for it.
            // Closing the dialog then runs UploadImg through the dialog's close handler.
            @__w.Write("\');\r\n                $(\'#delimg\').val(\'0\');\r\n                $(\'#frfileupload\').dialog" +
                    "(\'close\');\r\n            }\r\n        }\r\n        \r\n        ");
            
            #line 144 "..\..\user.aspx"
             // In edit mode the browser is asked to confirm before leaving the page. The save and
             // delete handlers clear window.onbeforeunload before they navigate, so only other
             // navigation triggers the prompt.
             if (ViewModel.Editing) { 
            
            #line default
            #line hidden
            // Returning a string from this handler is what asks the browser to confirm leaving;
            // the text itself is the message offered for that prompt.
            @__w.Write("\r\n            window.onbeforeunload = function() {\r\n                return \"Conti" +
                    "nue without saving?\";\r\n            };\r\n        ");
            
            #line 148 "..\..\user.aspx"
             } 
            
            #line default
            #line hidden
            // ticketstblReplace removes any earlier #ticketstblreplace and builds a new absolutely
            // positioned header table. Its seven column widths are copied from the first body row
            // of #ticketstable, and it is rebuilt on resize because those widths change. Clicking
            // a copied header clicks the original header with the same data-index and copies its
            // HTML back. The remaining handlers tick a row's checkbox on image click or keyup, set
            // #makehd to 1 for #makehduser, and route tab clicks to the selection functions.
            @__w.Write("\r\n\r\n        $(window).resize(function () {\r\n            ticketstblReplace();\r\n        });" +
                    "\r\n        \r\n        function ticketstblReplace() {\r\n            if($(\'#ticketstable" +
                    "\').length > 0) {\r\n                $(\'#ticketstblreplace\').remove();\r\n                v" +
                    "ar table = \'<table id=\"ticketstblreplace\" style=\"position: absolute; left: 0px; top: 0" +
                    "px; z-index: 5;\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead><tr><th class=\"tblce" +
                    "ll\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').width() + \'\">&nbs" +
                    "p;</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketst" +
                    "able tbody tr:first-child td:first-child\').next().width() + \'\">Created</th>\';\r\n      " +
                    "          table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-" +
                    "child td:first-child\').next().next().width() + \'\">ID</th>\';\r\n                table += " +
                    "\'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child" +
                    "\').next().next().next().width() + \'\">Subject</th>\';\r\n                table += \'<th cla" +
                    "ss=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next()." +
                    "next().next().next().width() + \'\">Type</th>\';\r\n                table += \'<th cla" +
                    "ss=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next()." +
                    "next().next().next().next().width() + \'\">State</th>\';\r\n                table += \'<" +
                    "th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').n" +
                    "ext().next().next().next().next().next().width() + \'\">&nbsp;</th></tr></thead></" +
                    "table>\';\r\n                $(\'#ticketstablediv\').append(table);\r\n            } \r\n    " +
                    "    }\r\n        \r\n        var sortticktbl = undefined;\r\n        $(document).on(\'clic" +
                    "k\', \'#ticketstblreplace th\', function () {\r\n            $(\'#ticketstblreplace th span\'" +
                    ").remove();\r\n            $(\'#ticketstable thead tr th[data-index=\"\' + $(this).index()" +
                    " + \'\"]\').trigger(\'click\');\r\n            $(this).html($(\'#ticketstable thead tr th[dat" +
                    "a-index=\"\' + $(this).index() + \'\"]\').html());\r\n        });\r\n\r\n        $(document).o" +
                    "n(\'click\', \'#hduseredittbl img\', function() {\r\n            if($(this).prev().is(\'i" +
                    "nput:checkbox\')) $(this).prev().trigger(\'click\');\r\n        });\r\n        $(document)" +
                    ".on(\'keyup\', \'#hduseredittbl input, #hduseredittbl textarea\', function() {\r\n            " +
                    "$(this).closest(\'tr\').find(\'input:checkbox\').prop(\'checked\', true);\r\n        });\r\n\r\n    " +
                    "    $(document).on(\'click\', \'#makehduser\', function(e) {\r\n            e.preventDefa" +
                    "ult();\r\n            $(\'#makehd\').val(\'1\');\r\n            $(\'.ishduser\').show();\r\n     " +
                    "       $(this).remove();\r\n        });\r\n\r\n        $(document).on(\'click\', \'#mainTabs" +
                    " tr td:not(.selected)\', function () {\r\n            var id = $(this).data(\'id\');\r\n     " +
                    "       selectMainAndSubTab(id);\r\n        });\r\n\r\n        $(document).on(\'click\', \'.s" +
                    "ubTabTable tr td:not(.selected)\', function () {\r\n            var mainTabId = $(this)" +
                    ".parents(\".subTabRow\").data(\"parent-id\");\r\n            var subTabId = $(this).data(" +
                    "\'id\');\r\n            selectSubTab(mainTabId, subTabId);\r\n        });\r\n\r\n        functi" +
                    "on selectMainAndSubTab(mainTabId, subTabId) {\r\n            if (!mainTabId) {\r\n      " +
                    "          var firstMainTab = $(\"#mainTabs tr:first-child td:first-child\");\r\n           " +
                    "     mainTabId = firstMainTab.data(\"id\");\r\n            }\r\n\r\n            selectMainTab(" +
                    "mainTabId);\r\n            var subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId +" +
                    " \']\');\r\n            if (!subTabId) {\r\n                var firstSubTab = subTabRow.find" +
                    "(\".subTabTable tr:first-child td:first-child\");\r\n                subTabId = firstSubTa" +
                    "b.data(\"id\");\r\n            }\r\n            selectSubTab(mainTabId, subTabId);\r\n        }\r" +
                    "\n\r\n        function selectMainTab(mainTabId) {\r\n            var mainTab = $(\'#mainTabs " +
                    "tr td[data-id=\'+mainTabId+\']\');\r\n            $(\'#mainTabs tr td\').removeClass(\'selecte" +
                    "d\');\r\n            selectTab(mainTab);\r\n            $(\'.subTabRow\').hide();\r\n            va" +
                    "r subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n            var subTa" +
                    "bs = $(subTabRow.find(\'.subTabTable tr td\'));\r\n            if (subTabs.length > 1) {\r" +
                    "\n                $(\"#mainTabsDivider\").show();\r\n                subTabRow.show();\r\n    " +
                    "        } else {\r\n                $(\"#mainTabsDivider\").hide();\r\n            }\r\n        }" +
                    "\r\n\r\n        function selectSubTab(mainTabId, subTabId) {\r\n            var subTabRow " +
                    "= $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n            var subTab = subTab" +
                    "Row.find(\'tr td[data-id=\' + subTabId + \']\');\r\n            subTabRow.find(\'.subTabTable" +
                    " tr td\').removeClass(\'selected\');\r\n            selectTab(subTab);\r\n            showTabC" +
                    "ontent(mainTabId, subTabId);\r\n\r\n            // exception for helpdesk\r\n            if " +
                    "(mainTabId == \'");
            
            #line 307 "..\..\user.aspx"
            // The helpdesk check compares the selected ids with the literal written here and the
            // one in the next write. Ids read through data() may be numbers, and the loose ==
            // comparison still lets them match these quoted strings. When both match, the ticket
            // header overlay is rebuilt.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)5));
            
            #line default
            #line hidden
            @__w.Write("\' && subTabId == \'");
            
            #line 307 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
            
            #line default
            #line hidden
            // showTabContent hides every .userdataTab and then shows only the one whose data-id
            // and data-parent-id both match, so a sub tab id means something only together with
            // its main tab id. selectTab only adds the selected class, and its callers remove that
            // class from sibling cells first.
            @__w.Write("\') {\r\n                ticketstblReplace();\r\n            }\r\n        }\r\n\r\n        functio" +
                    "n showTabContent(parentId, subTabId) {\r\n            $(\'.userdataTab\').css(\'display" +
                    "\', \'none\');\r\n            var tabContent = $(\'.userdataTab[data-id=\' + subTabId + " +
                    "\'][data-parent-id=\' + parentId + \']\');\r\n            tabContent.show();\r\n        }\r\n" +
                    "\r\n        function selectTab(tab) {\r\n            tab.addClass(\'selected\');\r\n        }\r" +
                    "\n\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builder for the MainContent template. Like the head builder, it only attaches a render
        /// delegate, so the body markup is produced by __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body. It produces either an early missing-username notice or the full layout:
        /// navigation column, user header, main tabs, hidden sub-tab rows, the server-executed tab
        /// pages, and two hidden inputs used by the client script.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n");
            
            #line 322 "..\..\user.aspx"
             // The notice appears only when all four conditions hold: no Office 365 data, no Azure
             // AD data, no Exchange data, and an empty or missing username request value.
             // On-premises data and local-user state are not part of this check.
             if (!ViewModel.HasOffice365Data && !ViewModel.HasAzureAdData && string.IsNullOrEmpty(Request["username"]) && !ViewModel.HasExchangeData) {
            
            #line default
            #line hidden
            @__w.Write("\r\n    <table style=\"margin-left: 10px; margin-top: 0px; float: left; font-weight: b" +
                    "old;\">\r\n        <tr>\r\n            <td style=\"position: relative;\">\r\n                <" +
                    "img alt=\"\" src=\"");
            
            #line 326 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/users_gnome.png\" width=\"64\" height=\"64\"/>\r\n                <span style=\"p" +
                    "osition: absolute; top: 42px; left: 37px;\">?</span>\r\n            </td>\r\n            <" +
                    "td>\r\n                <span style=\"color: #FF0000;\">Missing username.</span>\r\n       " +
                    "     </td>\r\n        </tr>\r\n    </table>     \r\n");
            
            #line 335 "..\..\user.aspx"
                // Returning here ends the body output, so the navigation, tabs, tab pages and the
                // #delimg and #makehd inputs are not written in this case.
                return;
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr>\r" +
                    "\n        <td id=\"navigationLeft\" width=\"160\" valign=\"top\" bgcolor=\"#FFFFFF\">\r\n        " +
                    "    ");
            
            #line 339 "..\..\user.aspx"
            // The navigation page runs within this request through Server.Execute.
            // TabUrlParameters is followed directly by "&", so it has to carry the opening "?" of
            // the query. With on-premises data, no local user and HdUserId 42, the tail is
            // "&existsindatabase=1&islocaluser=0&hduserid=42".
            Server.Execute(LS.General.PathPrefix() + "User/Navigation.aspx" + ViewModel.TabUrlParameters + "&existsindatabase=" + (ViewModel.HasOnPremisesAdData ? "1" : "0") + "&islocaluser=" + (ViewModel.IsLocalUser ? "1" : "0") + "&hduserid=" + ViewModel.HdUserId);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </td>\r\n\r\n        <td id=\"usercontent\" valign=\"top\" bgcolor=\"#FFFFFF\"><div" +
                    " class=\"mcontent0\">\r\n          <div class=\"compback\" width=\"100%\">\r\n            <tab" +
                    "le width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n              <tr>\r\n   " +
                    "             <td width=\"50\"><img src=\"");
            
            #line 345 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/usersbig.png\" alt=\"\" width=\"50\" height=\"50\" hspace=\"14\" vspace=\"2\" /></t" +
                    "d>\r\n                <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n      " +
                    "            <tr>\r\n                    <td class=\"lijntje\"><span class=\"bigt\">\r\n       " +
                    "               ");
            
            #line 350 "..\..\user.aspx"
            // The heading uses GetUserDisplayName, HTML-encoded so that markup characters in the
            // name show as text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.GetUserDisplayName()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                      </span>\r\n                      ");
            
            #line 352 "..\..\user.aspx"
                      // The red disabled marker needs both on-premises data and a false IsEnabled.
                      // Users without on-premises data never show it, whatever IsEnabled holds.
                      if (ViewModel.HasOnPremisesAdData && !ViewModel.IsEnabled) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            - <span class=\"bigt\" style=\"color: red\">Disabled in" +
                    " AD</span>\r\n                      ");
            
            #line 354 "..\..\user.aspx"
                      } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                  </tr>\r\n                  <tr>\r\n   " +
                    "                 <td>");
            
            #line 359 "..\..\user.aspx"
            // The line under the name shows the page Title as it stands at render time,
            // HTML-encoded like the name.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Title));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                  </tr>\r\n                </table></td>\r\n                </" +
                    "tr>\r\n                <tr>\r\n                    <td colspan=\"2\">\r\n                  " +
                    "      <div id=\"mainTabs\" class=\"tabs\">\r\n                            <table cellpadd" +
                    "ing=\"0\" cellspacing=\"0\" ");
            
            #line 366 "..\..\user.aspx"
             // With at most one data source, the main tab table is still written but hidden by an
             // inline style. initializeTabs and the tab functions can therefore still find
             // #mainTabs cells and select content.
             if (ViewModel.NumberOfSourcesWithData <= 1) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"display:none\" ");
            
            #line 366 "..\..\user.aspx"
             } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                                <tr>\r\n                                    ");
            
            #line 368 "..\..\user.aspx"
                                     // The first main tab cell carries the OnPremisesAd id and the
                                     // selected class, both for on-premises users and for local
                                     // users. Local users get the HelpdeskLocal icon and label but
                                     // the same id, so they reuse the on-premises sub-tab row and
                                     // content ids.
                                     if (ViewModel.HasOnPremisesAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 369 "..\..\user.aspx"
            // Main tab ids are the integer values of UserDataType, cast to int and HTML-encoded.
            // The script matches them against data-parent-id on sub-tab rows and content blocks.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                            <img" +
                    " alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 370 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 370 "..\..\user.aspx"
            // The icon file name and label come from the UserDataType helpers, so a change there
            // changes every tab of that type.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.OnPremisesAd)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 370 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.OnPremisesAd.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 372 "..\..\user.aspx"
                                    } else if (ViewModel.IsLocalUser) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 373 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                            <img" +
                    " alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 374 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 374 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.HelpdeskLocal)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 374 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.HelpdeskLocal.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 376 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            
            #line 377 "..\..\user.aspx"
                                     // Each remaining main tab is written only when its source
                                     // applies. Unlike the first cell, these are not preselected,
                                     // so with no on-premises or local tab no cell starts selected
                                     // and initializeTabs picks one on the client.
                                     if (ViewModel.HasAzureAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 378 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.AzureAd));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 379 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 379 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.AzureAd)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 379 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.AzureAd.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 381 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            
            #line 382 "..\..\user.aspx"
                                     // The helpdesk tab appears when the helpdesk id is above zero
                                     // or the page is in edit mode, so in edit mode it is shown
                                     // even when HdUserId is 0.
                                     if (ViewModel.HdUserId > 0 || ViewModel.Editing) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 383 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Helpdesk));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=" +
                    "\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 384 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 384 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.Helpdesk)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 384 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.Helpdesk.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 386 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            
            #line 387 "..\..\user.aspx"
                                     // The Office 365 and Exchange tabs depend only on their own
                                     // data flags.
                                     if (ViewModel.HasOffice365Data) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 388 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Office365));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 389 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 389 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.Office365)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 389 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.Office365.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 391 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            
            #line 392 "..\..\user.aspx"
                                     if (ViewModel.HasExchangeData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 393 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Exchange));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 394 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 394 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.UserDataType.Exchange)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 394 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.Exchange.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 396 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            // After the main strip come the sub-tab rows, one per data source, each hidden by the
            // display-none class. selectMainTab shows a row only when it holds more than one sub
            // tab; otherwise it also hides #mainTabsDivider.
            @__w.Write("\r\n                                </tr>  \r\n                            </table>\r\n    " +
                    "                        <div id=\"mainTabsDivider\" class=\"lijntje\"/>\r\n               " +
                    "         </div>\r\n                    </td>\r\n                </tr>\r\n                <" +
                    "tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 401 "..\..\user.aspx"
            // Each row's data-parent-id is the same integer used as its main tab's data-id. That
            // shared value is how selectMainTab and selectSubTab pair a main tab with its row.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs" +
                    "\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTa" +
                    "ble\">\r\n                                <tr>\r\n                                    <td d" +
                    "ata-id=\"");
            
            #line 405 "..\..\user.aspx"
            // The General sub tab is always written for the on-premises row and starts selected in
            // the markup. The client script clears and sets the selected class again whenever a
            // tab is chosen.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img al" +
                    "t=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 406 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 406 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.General)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 406 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>        \r\n                                    ");
            
            #line 408 "..\..\user.aspx"
                                     // The other five on-premises sub tabs are written only for
                                     // users who are not local. A local user's row therefore has a
                                     // single sub tab, and selectMainTab keeps it hidden.
                                     if (!ViewModel.IsLocalUser) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 409 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.Address));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 410 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 410 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.Address)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 410 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Address.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        " +
                    "<td data-id=\"");
            
            #line 412 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.Phones));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 413 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 413 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.Phones)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 413 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Phones.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        " +
                    "<td data-id=\"");
            
            #line 415 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.Organization));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 416 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 416 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.Organization)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 416 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Organization.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        " +
                    "<td data-id=\"");
            
            #line 418 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.Audit));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 419 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 419 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.Audit)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 419 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Audit.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        " +
                    "<td data-id=\"");
            
            #line 421 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width" +
                    "=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 422 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 422 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 422 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 424 "..\..\user.aspx"
                                     } 
            
            #line default
            #line hidden
            // The Azure AD row always lists all five of its sub tabs, with General preselected, so
            // selectMainTab shows it whenever that main tab is chosen.
            @__w.Write("\r\n                                </tr>  \r\n                            </table>\r\n    " +
                    "                    </div>\r\n                    </td>\r\n                </tr>\r\n    " +
                    "            <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 430 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.AzureAd));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs" +
                    "\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTa" +
                    "ble\">\r\n                                <tr>\r\n                                    <td d" +
                    "ata-id=\"");
            
            #line 434 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.AzureAdUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img al" +
                    "t=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 435 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 435 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataTypeMethods.GetIcon(LS.Enums.AzureAdUserDataType.General)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 435 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td da" +
                    "ta-id=\"");
            
            #line 437 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.AzureAdUserDataType.Address));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" he" +
                    "ight=\"16\" align=\"absbottom\" src=\"");
            
            #line 438 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 438 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataTypeMethods.GetIcon(LS.Enums.AzureAdUserDataType.Address)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 438 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Address.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td da" +
                    "ta-id=\"");
            
            #line 440 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.AzureAdUserDataType.Phones));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" he" +
                    "ight=\"16\" align=\"absbottom\" src=\"");
            
            #line 441 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 441 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataTypeMethods.GetIcon(LS.Enums.AzureAdUserDataType.Phones)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 441 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Phones.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td da" +
                    "ta-id=\"");
            
            #line 443 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.AzureAdUserDataType.Organization));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" he" +
                    "ight=\"16\" align=\"absbottom\" src=\"");
            
            #line 444 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 444 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataTypeMethods.GetIcon(LS.Enums.AzureAdUserDataType.Organization)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 444 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Organization.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td da" +
                    "ta-id=\"");
            
            #line 446 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.AzureAdUserDataType.Audit));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" he" +
                    "ight=\"16\" align=\"absbottom\" src=\"");
            
            #line 447 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 447 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataTypeMethods.GetIcon(LS.Enums.AzureAdUserDataType.Audit)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 447 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Audit.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  \r\n    " +
                    "                        </table>\r\n                        </div>\r\n                    <" +
                    "/td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow\" dat" +
                    "a-parent-id=\"");
            
            #line 452 "..\..\user.aspx"
            // The Exchange row holds a single General sub tab, so selectMainTab never shows the
            // row. Its content is reached through the main tab alone.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Exchange));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs" +
                    "\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTa" +
                    "ble\">\r\n                                <tr>\r\n                                    <td d" +
                    "ata-id=\"");
            
            #line 456 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.ExchangeUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img al" +
                    "t=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 457 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 457 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ExchangeUserDataTypeMethods.GetIcon(LS.Enums.ExchangeUserDataType.General)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 457 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ExchangeUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  " +
                    "\r\n                            </table>\r\n                        </div>\r\n              " +
                    "      </td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow" +
                    "\" data-parent-id=\"");
            
            #line 462 "..\..\user.aspx"
            // The Office 365 row also has one General sub tab and is handled the same way as the
            // Exchange row.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Office365));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs" +
                    "\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTa" +
                    "ble\">\r\n                                <tr>\r\n                                    <td d" +
                    "ata-id=\"");
            
            #line 466 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.Office365UserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img al" +
                    "t=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 467 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 467 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.Office365UserDataTypeMethods.GetIcon(LS.Enums.Office365UserDataType.General)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 467 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.Office365UserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  " +
                    "\r\n                            </table>\r\n                        </div>\r\n              " +
                    "      </td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow" +
                    "\" data-parent-id=\"");
            
            #line 472 "..\..\user.aspx"
            // The helpdesk row has a single Tickets sub tab, so like the other one-tab rows it
            // stays hidden when its main tab is selected.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.UserDataType.Helpdesk));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs" +
                    "\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTa" +
                    "ble\">\r\n                                <tr>\r\n                                    <td d" +
                    "ata-id=\"");
            
            #line 476 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)LS.Enums.HelpdeskUserDataType.Tickets));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img al" +
                    "t=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 477 "..\..\user.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 477 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.HelpdeskUserDataTypeMethods.GetIcon(LS.Enums.HelpdeskUserDataType.Tickets)));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 477 "..\..\user.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.HelpdeskUserDataType.Tickets.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  " +
                    "\r\n                            </table>\r\n                        </div>\r\n              " +
                    "      </td>\r\n                </tr>\r\n            </table>\r\n            </div>\r\n  " +
                    "              \r\n            ");
            
            #line 483 "..\..\user.aspx"
            // The on-premises General tab page runs unconditionally, unlike every other tab page,
            // so its content is present even for users without on-premises data. These pages
            // receive the same TabUrlParameters string as the navigation page.
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/General.aspx" + ViewModel.TabUrlParameters);
            // The helpdesk General page runs for users with on-premises data or for local users.
            if (ViewModel.HasOnPremisesAdData || ViewModel.IsLocalUser) {
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/Helpdesk/General.aspx" + ViewModel.TabUrlParameters);
            }
            // The five other on-premises pages, one for each non-General sub tab of that row, run
            // only when on-premises data exists.
            if (ViewModel.HasOnPremisesAdData) {
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Address.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Phones.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Organization.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Audit.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/ExtensionAttributes.aspx" + ViewModel.TabUrlParameters);
            }
            // The Azure AD pages, one per sub tab in the Azure row, run only when Azure AD data
            // exists.
            if (ViewModel.HasAzureAdData) {
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/General.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Address.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Phones.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Organization.aspx" + ViewModel.TabUrlParameters);
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Audit.aspx" + ViewModel.TabUrlParameters);
            }
            // The Office 365 and Exchange pages receive only upn, set to ViewModel.Upn, instead of
            // TabUrlParameters.
            if (ViewModel.HasOffice365Data) {
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/Office365/General.aspx?upn=" + ViewModel.Upn);
            }
            if (ViewModel.HasExchangeData) {
                Server.Execute(LS.General.PathPrefix() + "User/Tabs/Exchange/General.aspx?upn=" + ViewModel.Upn);
            }
            
            #line default
            #line hidden
            // The hidden inputs #delimg and #makehd start at 0. The script resets #delimg to 0
            // after an upload and sets #makehd to 1 when #makehduser is clicked. Their name
            // attributes let the save handler's form.serialize() include them when they sit inside
            // that form.
            @__w.Write("\r\n            </div>\r\n          </td>\r\n      </tr>\r\n      <tr><td><input type=" +
                    "\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/></td></tr>\r\n      <tr><td><input ty" +
                    "pe=\"hidden\" id=\"makehd\" name=\"makehd\" value=\"0\"/></td></tr>\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Configures the page and registers its content in this order: title, master page, UTF-8
        /// response encoding, view state and event validation off, culture setup, then one compiled
        /// template per placeholder name. The names HeadContent and MainContent must match content
        /// placeholders in main.master for the templates to be used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_aspx @__ctrl)
        {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, none is written to or read from this page. With event
            // validation off, postback arguments are not checked against the values the page
            // rendered.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up here, before the content templates are registered; the base class
            // may override InitializeCulture.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlHeadContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs base setup first, then builds the control tree, then attaches the shared dependency
        /// list. This relies on the constructor having filled __fileDependencies, which holds
        /// because construction comes before FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant, so every instance of this page type reports the same hash
        /// code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 1135673018;
        }
        
        /// <summary>
        /// Entry point for the IHttpHandler interface. It only forwards to Page.ProcessRequest,
        /// which runs the page lifecycle, including FrameworkInitialize and the render delegates
        /// set up above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
