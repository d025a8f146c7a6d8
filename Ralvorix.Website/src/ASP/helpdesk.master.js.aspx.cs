/*
 * Serves a JavaScript file for the helpdesk pages instead of HTML. The script's literal text is
 * interleaved with server values: the path prefix, phrases from LS.Tr.Do, the current user's
 * language, date formats and agent status, and the request parameters aa, agent and customheader.
 * The first constructor run stores the page's own file as a shared dependency. FrameworkInitialize
 * then sets the response up as UTF-8 JavaScript and hands rendering to __Render__control1, which
 * writes the script top to bottom. In the browser, globals such as alteredCustomfields, closing,
 * shuvtabs and the menu hover flags link the script's handlers for ticket tabs, custom fields,
 * validation, hover menus and notifications.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    
    
    /// <summary>
    /// Works both as a Page and as an IHttpHandler. Implementing IReadOnlySessionState gives each
    /// request read access to session state without asking for write access. The page adds no child
    /// controls, so everything the client receives comes from the render delegate.
    /// </summary>
    public class js_helpdesk_master_js_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, IHttpHandler {
        
        /// <summary>
        /// Static, so every instance in the application domain shares it. It starts false, becomes
        /// true once the first constructor run has stored the dependency list, and is never reset.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies for the page's own path. It is built once
        /// and then passed to AddWrappedFileDependencies on every request in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path, and computes the dependency list only the first time any
        /// instance is built; later instances find the flag set and skip the block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_helpdesk_master_js_aspx() {
            // This path is both the page's identity and the single entry in its dependency list.
            this.AppRelativeVirtualPath = "~/js/helpdesk.master.js.aspx";
            if ((global::ASP.js_helpdesk_master_js_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/js/helpdesk.master.js.aspx"};
                // The list is stored first and the flag set afterwards; the reverse order would
                // let a later constructor skip the block while the stored list was still null.
                global::ASP.js_helpdesk_master_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.js_helpdesk_master_js_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile on every access, so a profile object of another
        /// type makes the getter throw InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false means methods such as Page_Load are not wired to page events by their
        /// names; the output depends only on the render delegate registered in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Returns the current HttpApplication cast to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Configures the response rather than adding child controls. It runs from
        /// FrameworkInitialize, so these settings are in place before the page lifecycle reaches
        /// rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.js_helpdesk_master_js_aspx @__ctrl) {
            // Marks the body as JavaScript, so clients treat the rendered text as a script rather
            // than as an HTML page.
            @__ctrl.ContentType = "text/javascript";
            // This encoding covers the phrases and user values written into the script as well as
            // its literal text.
            @__ctrl.ResponseEncoding = "utf-8";
            // The output contains only script text and no server form or postback controls, so
            // neither view state nor event validation has anything to act on.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs here, before the render delegate, so any culture it sets is
            // already active when the render method formats server values such as the menu-height
            // sums.
            this.InitializeCulture();
            // Replaces normal child rendering with __Render__control1; all of the script text is
            // written by that method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole script in one pass, alternating literal chunks with server expressions.
        /// Three blocks depend on Request["agent"] being exactly "1": it changes where the
        /// open-ticket tab is moved, and it adds the sortable filter tabs and the dashboard hover
        /// code. Request values are passed through HtmlEncode or JavaScriptStringEncode before they
        /// are written, and fixed phrases go through LS.Tr.Do with an explicit encoding argument.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Response.Expires is in minutes: 10080 = 7 × 24 × 60, so clients may reuse the script
            // for a week. A reused copy still holds the user- and request-specific values that
            // were spliced in when it was rendered.
            Response.Expires = 10080;
// webaccess becomes a boolean from the aa parameter. With aa=1 the emitted line reads '1' == '1' ?
// true : false, which gives true, and any other value gives false. Later, the close-tab handler
// reads it to decide whether to remove the tab's neighbours as well.
@__w.Write("\r\n\r\nvar webaccess = \'");
 __w.Write(System.Web.HttpUtility.HtmlEncode(Request["aa"]));
// shuvtabs holds the tab-scroll direction (-1, 0 or 1) that movetab reads. On ready, when
// window.askforemail is set, a dialog posts to submitemail, and the JSON reply has three outcomes.
// If AddedRows[0][0] is '-1', the user is offered to ask an administrator for the address. If it
// is '-2', the address is reported as taken. Any other value reloads the page.
@__w.Write("\' == \'1\' ? true : false;\r\nvar nrjump = \'\';\r\nvar shorcutignore = false;\r\nvar shuvtabs = 0;\r\n\r\n$(do" +
"cument).ready(function() {\r\n\r\n    if(window.askforemail) \r\n    {\r\n        StandardDialog(\'");
 // The PathPrefix output is written verbatim ahead of each relative URL and image path in the
 // script, so all requests and images in the emitted code resolve against the same prefix.
 __w.Write(LS.General.PathPrefix());
@__w.Write("helpdesk/HelpdeskActions.aspx?action=submitemail\',\'");
 // The dialog title comes from LS.Tr.Do with AttributeEncode and is placed inside a single-quoted
 // script string. The callback gets the reply as JSON text and parses it before reading AddedRows.
 __w.Write(LS.Tr.Do("Getting Started", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("\',function(data){\r\n            data = JSON.parse(data);\r\n            if (data.AddedRows[" +
"0][0] == \'-1\') {\r\n                var test;\r\n                CustomConfirmdialog(\'");
 // The confirmation text is built from two phrases, the first written with HtmlEncode and the
 // second with AttributeEncode, joined by the literal '. ' and closed with '?'.
 __w.Write(LS.Tr.Do("This email-address is already found in the database", LS.Tr.TranslationEncoding.HtmlEncode));
@__w.Write(". ");
 __w.Write(LS.Tr.Do("Do you want to ask an administrator to assign it to you", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("?\', function(conf2) {\r\n                    test = conf2;\r\n                    if (conf2" +
") {\r\n                        $.post(\'");
 // Confirming posts the email from AddedRows[0][1] to asksubmitemail. Only after that reply does
 // the script show the alert, destroy #DialogLoader and reload. Cancelling returns false and
 // leaves the page as it is.
 __w.Write(LS.General.PathPrefix());
@__w.Write("helpdesk/HelpdeskActions2.aspx?action=asksubmitemail\', { email: data.AddedRows[0][1] }," +
" function() {\r\n                            CustomAlert(\'");
 // The alert text gets a literal '.' after the phrase, and the alert uses the 'Info' phrase as its
 // title and the 'info' style.
 __w.Write(LS.Tr.Do("A request has been sent", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write(".\', \'");
 __w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("\', \'info\');\r\n                            $( \"#DialogLoader\" ).dialog( \"destroy\" );\r\n                 " +
"           window.location.reload();\r\n                        });\r\n                    } els" +
"e return false;\r\n                });\r\n                return false;\r\n            } else if (" +
"data.AddedRows[0][0] == \'-2\') {\r\n                CustomAlert(\'");
 // A reply of '-2' means the address is assigned to another user. An alert asks for another
 // address, and the handler returns false, skipping the reload that follows any reply other than
 // '-1' or '-2'.
 __w.Write(LS.Tr.Do("This email-address is already assigned to another user! Please enter another email-address",LS.Tr.TranslationEncoding.HtmlEncode));
@__w.Write("!\', \'");
 __w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("\', \'info\');\r\n                return false;\r\n            }\r\n            else window.loca" +
"tion.reload();\r\n        });\r\n    }\r\n\r\n    $(\'#hdMenuLeft\').css(\'height\', $(window).height() - " +
"parseInt(\'");
 // The left menu's height is the window height minus (menu height + 65), with the sum computed on
 // the server. With GetMenuHeight() = 61 and an 800px window: 61 + 65 = 126, so the menu gets
 // 674px. The resize handler further down repeats the same sum.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()+65));
@__w.Write("\') + \'px\');\r\n                \r\n    ");
 // With agent=1, the open-ticket tab (the grandparent of .opentickettab) is placed before the last
 // tab; otherwise it goes after the last tab. This is an exact string comparison, so agent=01 or
 // agent=true take the else branch.
 if (Request["agent"] == "1"){ 
@__w.Write("\r\n        $(\'#tickettabs > li:last\').before($(\'.opentickettab\').parent().parent());\r\n  " +
"  ");
} else { 
@__w.Write("\r\n        $(\'#tickettabs > li:last\').after($(\'.opentickettab\').parent().parent());\r\n   " +
" ");
} 
// Triggering resize runs the window resize handler bound further down once at load, so heights are
// set before any real resize. When $.browser.chrome is true, #tickstonewtab is removed.
@__w.Write("\r\n    $(\'.opentickettab\').parent().parent().find(\'div\').show();\r\n\r\n                \r\n   " +
" $(window).trigger(\'resize\');\r\n                \r\n    if($.browser.chrome) $(\'#tickstonewta" +
"b\').remove();\r\n            \r\n    ");
 // Agent-only: filter tabs (li.filtertab) become drag-sortable, and .nodrag items cannot start a
 // drag. window.isActive is false from drag start until the end of stop, where it is set true
 // right after the post is sent, not when the reply arrives. A placeholder at index 0 is hidden,
 // so no drop slot is shown before the first tab.
 if (Request["agent"] == "1"){ 
@__w.Write("\r\n        $(\"#tickettabs\").sortable({\r\n\r\n            placeholder: \'ui-state-highl" +
"ight\', \r\n    \t    tolerance: \'pointer\',\r\n            items: \"li.filtertab\",\r\n            " +
"cancel: \".nodrag\",\r\n            forcePlaceholderSize:true,\r\n            start: function" +
"(e, ui){\r\n                ui.helper.height(\'15\');\r\n                ui.helper.width(pa" +
"rseInt($(ui.item).width()) + 10);\r\n                ui.placeholder.height(\'15\');\r\n        " +
"        window.isActive = false;\r\n            },\r\n            change: function(event, ui" +
"){\r\n                if(ui.placeholder.index() == 0){\r\n                        $(ui.pl" +
"aceholder).hide();\r\n                }\r\n            },\r\n    \t    stop: function(event" +
", ui) {\r\n                if($(ui.item).prev().attr(\'id\') != undefined) {\r\n              " +
"      $(ui.item).prev().attr(\'id\').replace(\'tabid\', \'\');\r\n                }\r\n\t            v" +
"ar order = \'\';\r\n\t            $(\'#tickettabs li.filtertab\').each(function() {\r\n\t            " +
"    if (order != \'\') order += \',\';\r\n\t                order += $(this).attr(\'data-fid\');\r\n" +
"\t            });\r\n\t            $.post(\'");
 // The stop handler sends the new order as the tabs' data-fid values, joined by commas in page
 // order. For tabs holding fids 2, 0 and 1 from left to right, it posts order=2,0,1.
 __w.Write(LS.General.PathPrefix());
// If the JSON reply has no Error, every filter tab is renumbered by position: the tab at position
// n gets selecttab id filtertabn, data-fid n and a link to Tickets.aspx?fid=n. After the example
// above, the tabs therefore carry 0, 1 and 2. If the reply has an Error, Emsg is shown and the old
// numbers stay.
@__w.Write("helpdesk/HelpdeskActions2.aspx?action=changefiltersorder\', { order: order }, function(da" +
"ta) {\r\n\t                data = JSON.parse(data);\r\n\t                if (data.Error) CustomAl" +
"ert(data.Emsg, \'Error\', \'error\');\r\n\t                else {\r\n\t                    var teller " +
"= 0;\r\n\t                    $(\'#tickettabs li.filtertab\').each(function() {\r\n\t                " +
"        $(this).find(\'.selecttab\').attr(\'id\', \'filtertab\' + teller);\r\n\t                        $" +
"(this).attr(\'data-fid\', teller);\r\n\t                        $(this).find(\'div a:first-child\')." +
"attr(\'href\', \'");
 __w.Write(LS.General.PathPrefix());
@__w.Write("helpdesk/Tickets.aspx?fid=\' + (teller++));\r\n\t                    });\r\n\t                }\r\n" +
"\t            });\r\n                window.isActive = true;\r\n\t        }\r\n        });\r\n    ");
} 
// Each ticket action and option item gets its span text as its title tooltip. When
// window.filtercount parses above 29, the add-filter links are removed, so a count of 30 removes
// them and 29 keeps them.
@__w.Write("\r\n\r\n    $(\'#ticketactionslist li\').each(function() {\r\n        $(this).attr(\'title\', $(t" +
"his).find(\'> span\').text());\r\n    });\r\n    $(\'#ticketoptions ul li\').each(function() {\r\n    " +
"    $(this).attr(\'title\', $(this).find(\'> span\').text());\r\n    });\r\n    \r\n    if(parseInt(win" +
"dow.filtercount) > 29) $(\'#selectcustomfilter ul a\').remove();\r\n});\r\n            \r\n$(docume" +
"nt).on(\'click\', \'#newtickettabclose\', function (e) {\r\n    e.preventDefault();\r\n    var link " +
"= $(this).attr(\'href\');\r\n    var element = $(this);\r\n    CustomConfirmdialog(\'Are you sure " +
"you want to close this tab without saving?\', function (data) {\r\n        if (data) {\r\n     " +
"       if (link == \'#\') {\r\n                $.post(\'");
 // Closing the new-ticket tab asks for confirmation first. An href of '#' makes the script post
 // closetab with id 0 and, on reply, remove the tab together with its previous and next siblings.
 // Any other href is followed instead.
 __w.Write(LS.General.PathPrefix());
@__w.Write("helpdesk/HelpdeskActions2.aspx?action=closetab\', { \"id\": \'0\' }, function (dat) {\r\n   " +
"                 element.parent().next().remove();\r\n                    element.parent().p" +
"rev().remove();\r\n                    element.parent().remove();\r\n                });\r\n      " +
"      }\r\n            else window.location = link;\r\n        }\r\n        else return false;\r\n  " +
"  });\r\n});\r\n\r\n$(document).on(\'click\', \'.closetab, .closefiltertab\', function (e) {\r\n    e.pre" +
"ventDefault();\r\n    var element = $(this);\r\n    if(webaccess || \'");
 // For saved and filter tabs, the neighbouring siblings are removed when webaccess is true or
 // customheader is not '1'. With customheader=1 and webaccess false, only the tab itself and its
 // matching .hdfiltermenuitem are removed. customheader is JavaScript-string-encoded because it
 // sits inside single quotes.
 __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["customheader"]));
@__w.Write("\' != \'1\')\r\n    {\r\n        element.parent().next().remove();\r\n        element.parent()" +
".prev().remove();     \r\n    }\r\n    $(\'.hdfiltermenuitem[data-id=\"\' + element.data(\'id\') + \'" +
"\"]\').remove();\r\n    element.parent().remove();\r\n    $(window).trigger(\'resize\');\r\n    $.post" +
"(\'");
 // The post sends type=1 for .closetab and type=2 for .closefiltertab, together with the tab's
 // data-id, and the reply text is parsed as an integer into window.tabscount. The DOM is changed
 // before the post is sent, so a failed request still leaves the tab removed.
 __w.Write(LS.General.PathPrefix());
@__w.Write("helpdesk/HelpdeskActions2.aspx?action=closetab&type=\' + (element.hasClass(\'closetab\') ?" +
" \'1\' : \'2\'), { \"id\": $(this).data(\'id\') }, function (dat) {\r\n        window.tabscount = pars" +
"eInt(dat);\r\n    });\r\n});\r\n            \r\n$(window).resize(function() {\r\n    $(\'#hdMenuLeft" +
"\').css(\'height\', $(window).height() - parseInt(\'");
 // The resize handler repeats the load-time sums. The left menu uses menu height + 65, and
 // #filtersdiv uses menu height + 64 minus the height of #configtable. With a menu height of 61, a
 // 900px window and a 200px config table, #filtersdiv gets 900 − 125 − 200 = 575px.
 __w.Write(LS.General.GetMenuHeight() + 65);
@__w.Write("\') + \'px\');\r\n    $(\'#filtersdiv\').css(\'height\', $(window).height() - parseInt(\'");
 __w.Write(LS.General.GetMenuHeight() + 64);
// #hdcontent is stretched to window height − 101 only while a new-ticket form exists and is
// shorter than window height − 115; otherwise its height goes back to auto. #ticketcont gets
// window height − 140 when it is shorter than window height − 115, and its inline height is
// cleared otherwise.
@__w.Write("\') - parseInt($(\'#configtable\').height()) + \'px\');\r\n                \r\n    if($(\'#newt" +
"icketfrm\').length != 0 && $(\'#newticketfrm\').height() < ($(window).height() - 115)) $(\'#hdconte" +
"nt\').css(\'height\', $(window).height() - 101 + \'px\');\r\n    else $(\'#hdcontent\').css(\'height\', \'" +
"auto\');\r\n                \r\n    if($(\'#ticketcont\').height() < ($(window).height() - 115)) $(" +
"\'#ticketcont\').css(\'height\', $(window).height() - 140 + \'px\');\r\n    else $(\'#ticketcont\')." +
"css(\'height\', \'\');\r\n});\r\n       \r\nfunction makeCustomField(field, editaction) {\r\n    var" +
" required = field.Required ? \'req\' : \'\';\r\n    var requiredOnClosing = field.RequiredOnClosing" +
" ? \'requiredOnClosing\' : \'\';\r\n    var fieldName;\r\n\r\n    if (field.NameTranslations[\"");
 // makeCustomField builds one table row as an HTML string from a field object. The display name is
 // looked up in NameTranslations under the current user's Lang, which is written into the script
 // as a literal key; with Lang 'de' the key is NameTranslations["de"]. An absent or empty
 // translation falls back to Name, and LabelText is chosen the same way.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
@__w.Write("\"]) {\r\n        fieldName = field.NameTranslations[\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
@__w.Write("\"];\r\n    } else {\r\n        fieldName = field.Name;\r\n    }\r\n\r\n    var labelText;\r\n\r" +
"\n    if (field.LabelTextTranslations[\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
@__w.Write("\"]) {\r\n        labelText = field.LabelTextTranslations[\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Lang));
// Each row has a label cell and a value cell. The label's for attribute matches the input id: 'c_'
// plus TypeCustomFieldID, or 'cc_' plus it for checkboxes, whose visible box uses the cc_ prefix
// while a hidden c_ input carries 1 or 0. Input names use HDCustomFieldID, and editAction later
// splits these names on '_'. filledInLinked is the CustomFieldValueID of the value named 'filled
// in' in any case, written into every input; when no such value exists, the attribute text becomes
// 'undefined'.
@__w.Write("\"];\r\n    } else {\r\n        labelText = field.LabelText;\r\n    }\r\n\r\n    var row = \'<tr d" +
"ata-fid=\"\' + field.TypeCustomFieldID + \'\" data-cfid=\"\'+field.HDCustomFieldID+\'\"><td valign=\"t" +
"op\"><label for=\"\' + (field.Type == customFieldTypes.Checkbox ? \'c\' : \'\')  + \'c_\' + field." +
"TypeCustomFieldID + \'\" \' + (field.Type == customFieldTypes.Checkbox ? \" class=\'checkboxLbl\' " +
"\" : \"\")+\' style=\"white-space:nowrap; float: none;display:inline-block\"> \' + encodeFieldText(fieldName) + " +
"\' : <\\/label><\\/td><td style=\"  white-space: nowrap;\">\';\t\r\n    row += \'<div class=\"displa" +
"yspan\" style=\"display: none;\"><\\/div>\';\r\n                \r\n    var filledInLinked;\r\n    $.e" +
"ach(field.Values, function () {\r\n        if(this.Name.toLowerCase() == \"filled in\") filled" +
"InLinked = this.CustomFieldValueID;\r\n    });\r\n    switch (field.Type)\r\n    {\r\n        case" +
" customFieldTypes.Textbox:\r\n        case customFieldTypes.Hyperlink:\r\n            row += " +
"\'<input class=\"editfield stylish \' + required + \' \' + requiredOnClosing + \'\" data-type=\"\' +" +
" field.Type + \'\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID" +
" + \'\" value=\"\' + encodeFieldText(field.Data) + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row +=" +
" \'style=\"width: 252px;\" type=\"text\" \\/>\';\r\n            break;\r\n        case customFieldT" +
"ypes.Textarea:\r\n            row += \'<textarea class=\"editfield stylish \' + required + \' \' +" +
" requiredOnClosing + \'\" data-type=\"1\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + fie" +
"ld.HDCustomFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\" \';\r\n            row += \'style=" +
"\"width: 230px; height:100px;\" >\' + encodeFieldText(field.Data) + \'<\\/textarea>\';\r\n            break;\r\n     " +
"   case customFieldTypes.Date:   \r\n            row += \'<input data-type=\"2\" class=\"datepicke" +
"r2 editfield stylish \' + required + \' \' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + fie" +
"ld.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + encodeFieldText(field.Data) + \'" +
"\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += \'style=\"width: 80px;\" \\/>\'; \r" +
"\n            break;\r\n        case customFieldTypes.Checkbox:\r\n            var onLinked = \"" +
"\";\r\n            var offLinked = \"\";\r\n            $.each(field.Values, function () {\r\n   " +
"             if(this.Name == \"1\") onLinked = this.CustomFieldValueID;\r\n                if(" +
"this.Name == \"0\") offLinked = this.CustomFieldValueID;\r\n            });\r\n            row" +
" += \'<input class=\"editfield \' + required + \' \' + requiredOnClosing + \'\" data-type=\"3\" typ" +
"e=\"checkbox\" name=\"cc_\' + field.HDCustomFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\" on" +
"Linked=\"\'+onLinked+\'\" offLinked=\"\'+offLinked+\'\" id=\"cc_\' + field.TypeCustomFieldID + \'\" \' +" +
" (field.Data== \'1\' ? \'checked=\"checked\" \' : \' \');\r\n            row += \' \\/><input type=\"h" +
"idden\" name=\"c_\' + field.HDCustomFieldID + \'\" id=\"c_\' + field.TypeCustomFieldID + \'\" value" +
"=\"\' + encodeFieldText(field.Data) + \'\"\\/>\';\r\n            break;\r\n        case customFieldTypes.Combobox:" +
"\r\n            row += \'<select class=\"editfield selectp \' + required + \' \' + requiredOnClosin" +
"g + \'\" data-type=\"4\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomField" +
"ID + \'\" filledInLinked=\"\'+filledInLinked+\'\">\';\r\n            row += \'<option value=\"\">\' + ht" +
"mlEncode(\'");
 // The combobox starts with an empty-valued 'None selected...' option. The values are then copied
 // into an array, sorted with SortValueByName when there are two or more, and listed without the
 // 'filled in' value. An option is selected when its Name equals field.Data ignoring case, so Data
 // 'HIGH' selects 'High'. Each option carries its colours, data-fid and data-fvid, which
 // editAction reads back.
 __w.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("\') + \'...<\\/option>\';\r\n                        \r\n            var values = new Array(); " +
"\r\n            $.each(field.Values, function () {          //omzetten naar array om sortord" +
"er om te sorteren\r\n                values.push(this);\r\n            });\r\n            if(va" +
"lues.length > 1) values.sort(SortValueByName);\r\n                        \r\n            $.ea" +
"ch(values,function () {\r\n                if(this.Name.toLowerCase() != \'filled in\'){\r\n      " +
"              row += \'<option data-color=\"\' + this.Color1 + \'\" data-color2=\"\' + this.Color" +
"2 + \'\" data-fid=\"\' + field.HDCustomFieldID + \'\" value=\"\' + encodeFieldText(this.Name) + \'\" data-fvid=\"\' + this" +
".CustomFieldValueID + \'\" \' + (this.Name.toLowerCase() == field.Data.toLowerCase() ? \'selected" +
"=\"selected\"\' : \'\') + \'>\' + encodeFieldText(this.Name) + \'<\\/option>\';\r\n                }\r\n            }); " +
"\r\n            row += \'<\\/select>\';\r\n            break;\r\n        case customFieldTypes.Col" +
"orCombobox:\r\n            row += \'<select class=\"editfield selectp \' + required + \' \' + requi" +
"redOnClosing + \'\" data-type=\"10\" id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.H" +
"DCustomFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += \'>\';\r\n       " +
"     row += \'<option value=\"\">\' + htmlEncode(\'");
 // The color combobox follows the same sorting, filtering and selection rules as the plain
 // combobox but writes data-type 10 instead of 4.
 __w.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write("\') + \'...<\\/option>\';\r\n                        \r\n            var values = new Array(); " +
"\r\n            $.each(field.Values, function () {          //omzetten naar array om sortord" +
"er om te sorteren\r\n                values.push(this);\r\n            });\r\n            if(va" +
"lues.length > 1) values.sort(SortValueByName);\r\n\r\n            $.each(values,function () {\r\n  " +
"              if(this.Name.toLowerCase() != \'filled in\'){\r\n                    row += \'<opti" +
"on data-content=\"<img style=\\\'margin-top:1px\\\' height=\\\'16\\\' width=\\\'16\\\' align=\\\'absbot" +
"tom\\\' src=\\\'");
 // Each color option's data-content holds an icon from images/dynamic/ named after Color2 with its
 // first '#' dropped, so '#FF0000' gives FF0000.png. The name is encoded twice there because
 // data-content holds HTML inside an attribute: 'a&b' becomes 'a&amp;amp;b', the attribute decodes
 // to 'a&amp;b', and that HTML displays 'a&b'.
 __w.Write(LS.General.PathPrefix());
// Radio buttons share the name c_ plus HDCustomFieldID, and the one whose Name matches Data
// ignoring case is checked. Currency inputs add a span showing window.currency, and both currency
// and numeric inputs get the numeric class and the pattern [0-9]*. A multiselect renders a table
// of value cells plus a hidden c_ input; Data 'Red,blue' is split and lower-cased to
// ['red','blue'], so the cells 'Red' and 'Blue' get the class checked. A type that matches no case
// adds no input.
@__w.Write("images/dynamic/\' + this.Color2.replace(\"#\",\"\") + \'.png\\\'> \'+encodeFieldText(encodeFieldText(this.Name))+\'\" data-co" +
"lor2=\"\'+ this.Color1 + \'\" data-color2=\"\' + this.Color2 + \'\" data-fid=\"\' + field.HDCustomField" +
"ID + \'\" value=\"\' + encodeFieldText(this.Name) + \'\" data-fvid=\"\' + this.CustomFieldValueID + \'\" \' + (this.Name" +
".toLowerCase() == field.Data.toLowerCase() ? \'selected=\"selected\"\' : \'\') + \'>\' + encodeFieldText(this.Name) +" +
" \'<\\/option>\';\r\n                }\r\n            }); \r\n            row += \'<\\/select>\';\r\n " +
"           break;\r\n        case customFieldTypes.Radiobuttons:\r\n            row += \"<div st" +
"yle=\'display: inline-block;vertical-align: top;margin-right: 1px;\'>\";\r\n            $.each" +
"(field.Values,function () {\r\n                if(this.Name.toLowerCase() != \'filled in\'){\r\n " +
"                   row += \'<div style=\"margin-bottom: 3px;\"><label style=\"float:none; margin" +
"-top: 3px; display:inline-block; width:100%; max-width:252px;overflow:hidden; text-overflow:el" +
"lipsis;\">\';\r\n                    row += \'<input data-fid=\"\' + field.HDCustomFieldID + \'\" styl" +
"e=\"vertical-align: sub;\" class=\"radio editfield \' + required + \' \' + requiredOnClosing + \'\" " +
"data-type=\"5\" type=\"radio\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + encodeFieldText(this.Name) + \'\"" +
" filledInLinked=\"\'+filledInLinked+\'\" data-fvid=\"\' + this.CustomFieldValueID + \'\" \' + (field.Da" +
"ta.toLowerCase() == this.Name.toLowerCase() ? \'checked=\"checked\"\' : \'\') + \'\\/>\' + encodeFieldText(this.Name) +" +
" \'<\\/label>\';\r\n                    row += \"<\\/div>\";\r\n                } \r\n            }); " +
"\r\n            row += \"</div>\";  \r\n            break;\r\n        case customFieldTypes.Curren" +
"cy:          \r\n            row += \'<input data-type=\"7\" pattern=\"[0-9]*\" class=\"numeric editf" +
"ield stylish \' + required + \' \' + requiredOnClosing + \'\" type=\"text\" id=\"c_\' + field.TypeCus" +
"tomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" filledInLinked=\"\'+filledInLinked+\'\" val" +
"ue=\"\' + encodeFieldText(field.Data) + \'\" \';\r\n            row += \' style=\"width: 237px;\" /><span style=\"line-h" +
"eight:21px; display: inline-block; margin: 0 4px\">\' + window.currency + \'</span>\';\r\n         " +
"   break;\r\n        case customFieldTypes.Numeric:\r\n            row += \'<input class=\"edit" +
"field stylish numeric \' + required + \' \' + requiredOnClosing + \'\" data-type=\"8\" pattern=\"[0-" +
"9]*\" type=\"text\"  id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + field.HDCustomFieldID + " +
"\'\" value=\"\' + encodeFieldText(field.Data) + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n            row += " +
"\'style=\"width: 252px;\" \\/>\';\r\n            break;\r\n        case customFieldTypes.Time:\r\n  " +
"          row += \'<input data-type=\"9\" class=\"timepicker editfield stylish \' + required + \'" +
" \' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + field.TypeCustomFieldID + \'\" name=\"c_\' + " +
"field.HDCustomFieldID + \'\" value=\"\' + encodeFieldText(field.Data) + \'\" filledInLinked=\"\'+filledInLinked+\'\"\';\r\n" +
"            row += \'style=\"width: 80px;\"\\/>\';\r\n            break;\r\n        case customFie" +
"ldTypes.DateTime:\r\n            row += \'<input data-type=\"11\" class=\"datetimepicker editfield s" +
"tylish \' + required + \' \' + requiredOnClosing + \'\" type=\"text\"  id=\"c_\' + field.TypeCustomFi" +
"eldID + \'\" name=\"c_\' + field.HDCustomFieldID + \'\" value=\"\' + encodeFieldText(field.Data) + \'\" filledInLinked" +
"=\"\'+filledInLinked+\'\"\';\r\n            row += \'style=\"width: 252px;\"\\/>\';\r\n            bre" +
"ak;\r\n        case customFieldTypes.MultiSelect:\r\n            row += \'<table class=\"multisele" +
"ct\" data-type=\"12\" data-id=\"c_\' + field.TypeCustomFieldID + \'\" filledInLinked=\"\'+filledInLinked" +
"+\'\">\';\r\n            var values = new Array(); \r\n            $.each(field.Values, function ()" +
" {          //omzetten naar array om sortorder om te sorteren\r\n                values.push(this)" +
";\r\n            });\r\n            if(values.length > 1) values.sort(SortValueByName);\r\n        " +
"    var enteredValues = field.Data.split(\",\");\r\n            enteredValues = enteredValue" +
"s.map(function(elem) { return elem.toLowerCase(); }); \r\n            $.each(values,function () {\r\n " +
"               if(this.Name.toLowerCase() != \'filled in\'){\r\n                    row += \'<tr>" +
"<td style=\"max-width:245px;overflow:hidden; text-overflow:ellipsis;\" class=\'+($.inArray(this.Name" +
".toLowerCase(), enteredValues) != -1 ? \'checked\' : \'\')+\' value=\"\' + encodeFieldText(this.Name) + \'\" data-fvid=\"" +
"\' + this.CustomFieldValueID + \'\" >\' + encodeFieldText(this.Name) + \'<\\/td><\\/tr>\';\r\n                }\r\n    " +
"        }); \r\n            row += \'<\\/table>\';\r\n            row += \"<input data-type=\'12\' cl" +
"ass=\'editfield stylish \" + required + \" \" + requiredOnClosing + \"\' type=\'hidden\'  id=\'c_\" + fie" +
"ld.TypeCustomFieldID + \"\' name=\'c_\" + field.HDCustomFieldID + \"\' value=\'\" + encodeFieldText(field.Data) + \"\'  f" +
"illedInLinked=\'\" + filledInLinked + \"\'>\";;\r\n            break;\r\n    }\r\n    if(labelText != \'" +
"\') {\r\n        row += \"<img align=\'absbottom\' class=\'infoImageBalloon\' style=\'cursor: help;ma" +
"rgin-left: 5px;width: 14px;height: 14px;margin-top:2px;vertical-align:top;\' src=\'");
 __w.Write(LS.General.PathPrefix());
// The info icon appears only when labelText is not empty, and it carries the label text in its rel
// attribute. encodeFieldText replaces & first; done later, it would turn the entities made by the
// other replacements into &amp;lt; and so on. For example, a<"b' becomes a&lt;&quot;b&#39;.
// String(value) turns null into "null" and undefined into "undefined". SortValueByName compares
// the value property when it is present and Name otherwise, both lower-cased, so "beta" sorts
// after "Alpha".
@__w.Write("images/unknown16.png\' width=\'12\' height=\'12\' rel=\\\"1\" + encodeFieldText(labelText)  + \"\\\"/>\";\r\n    }\r" +
"\n    row += \'<\\/td>\';\r\n    return row;\r\n}\r\n            \r\nfunction encodeFieldText(value) {\r\n    return String(value).replace(/&/g, \'&amp;\').replace(/</g, \'&lt;\').replace(/>/g, \'&gt;\').replace(/\"/g, \'&quot;\').replace(/\'/g, \'&#39;\');\r\n}\r\n            \r\nfunction SortValueByName(a, b) {\r\n " +
"   var aName = (a.value === undefined ? a.Name : a.value).toLowerCase();\r\n    var bName = (" +
"b.value === undefined ? b.Name : b.value).toLowerCase(); \r\n    return ((aName < bName) ? -1 :" +
" ((aName > bName) ? 1 : 0));\r\n}\r\n            \r\nfunction setDatePickers() {\r\n    $(\".datepi" +
"cker2\").datepicker({\r\n        dateFormat: \'");
 // setDatePickers attaches the datepicker to every .datepicker2 input, using the current user's
 // JDateFormat and window.firstDayOfWeek as the first weekday; setTimePickers does the same for
 // .timepicker. Within this script, editAction calls them when it adds a linked Date or Time
 // field.
 __w.Write(LS.User.Current().JDateFormat);
@__w.Write("\',\r\n        firstDay: window.firstDayOfWeek\r\n    });\r\n}\r\n\r\nfunction setTimePickers() {" +
"\r\n    $(\".timepicker\").LSTimePicker();\r\n}\r\n            \r\nfunction setDateTimePickers() {\r\n  " +
"  var hour = new moment().hour();\r\n    var minutes = new moment().minutes();\r\n    $(\".datetim" +
"epicker\").datetimepicker({\r\n        dateFormat: \'");
 // The date-time picker opens preset to the current hour and minute, read from moment when
 // setDateTimePickers runs, and shows times as HH:mm. Its date part uses the same user format,
 // here HTML-encoded.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().JDateFormat));
// setMultiSelect removes its delegated click handler before adding it again, so calling it once
// per added field still leaves one handler. A click toggles the cell's checked class. It then
// rebuilds the hidden input named by the table's data-id from the checked cells' texts in table
// order and fires change, which reaches editAction. With cells A, B and C, clicking B and then A
// gives 'A,B'. parents().eq(2) skips the tr and tbody to reach the table.
@__w.Write("\', \r\n\t\ttimeFormat: \'HH:mm\',\r\n        firstDay: window.firstDayOfWeek,\r\n        hour:" +
" hour,\r\n        minute: minutes\r\n    });\r\n}\r\n            \r\nfunction setMultiSelect() {\r\n    $(" +
"document).off(\"click\", \".multiselect td\");\r\n    $(document).on(\"click\", \".multiselect td\", f" +
"unction (event) {\r\n        var parent = $(this).parents().eq(2);\r\n        var selected =" +
" new Array();\r\n        if (!$(this).hasClass(\"checked\")) {\r\n            $(this).addClass(" +
"\"checked\");\r\n        }\r\n        else {\r\n            $(this).removeClass(\"checked\");\r\n   " +
"     }\r\n        $.each(parent.find(\"td.checked\"),function () {\r\n            selected.push" +
"($(this).text());\r\n        });\r\n        var hidden = $(\"#\" + parent.data(\"id\"));\r\n        " +
"hidden.val(selected.join(\",\"));\r\n        hidden.trigger(\'change\');\r\n    });\r\n}\r\n\r\n    /* cus" +
"tomfield methods for newticket & ticket */\r\n            \r\nfunction setCustomFields(ticketid, c" +
"allback, type)   {\r\n    tickettype = type;                      //tickettype is globaal gedefin" +
"eerd om bij te houden van welk type de velden getoond moeten worden\r\n\r\n    $.post(\'");
 // setCustomFields stores the type in the global tickettype and asks getcustfields for the row
 // HTML for that ticket and type. On reply it drops the current customfield rows, separators,
 // independent fields and #editTicketScript, copies the first cell's width to #subjecttd and
 // inserts the new HTML. The #ttype change handler calls it with ticket id 0 for a new ticket.
 __w.Write(LS.General.PathPrefix());
// SetFieldValues reapplies each value in alteredCustomfields, keyed by HDCustomFieldID, to the
// matching c_ or cc_ field. Checkboxes take true or false and otherwise go indeterminate, combos
// use selectpicker except under $.browser.msie version 7, radios check the button with that value,
// and multiselects take an array. Each field then runs through editAction, so its linked children
// come back. mergeIndependantFields copies an independent row's first value into any other row
// with the same data-cfid, then removes the independent row. Deleting an independent row appends
// its data-cfid to #deletedCustomFields, separated by '|', e.g. '5' then '5|9'.
@__w.Write("helpdesk/HelpdeskActions.aspx?action=getcustfields&typeSwap=true&ticketid=\'+ticketid+\'" +
"&typeid=\'+type, function(html){\r\n        $(\".customfield\").remove();\r\n        $(\".fieldSepa" +
"rator\").remove();\r\n        $(\".independantCustomField\").remove();\r\n        $(\"#editTicketSc" +
"ript\").remove();\r\n        $(\"#subjecttd\").css(\"width\", $(\'#newtickettable tbody tr:first-chil" +
"d td:first-child\').css(\"width\"));\r\n        if($(\".fieldSeparator\").length != 0){\r\n           " +
" $(\".fieldSeparator\").before(html);\r\n        }else{\r\n            $(\"#newtickettable\").append(" +
"html);\r\n        }\r\n\r\n        SetFieldValues();\r\n        mergeIndependantFields();\r\n    },\'ht" +
"ml\');\r\n                \r\n}\r\n            \r\nfunction SetFieldValues() {\r\n    $.each(alteredC" +
"ustomfields, function (key, value) {\r\n        var field = $(\".editfield:not(div)[name=\'c_\"+ke" +
"y+\"\'],.editfield:not(div)[name=\'cc_\"+key+\"\']\");\r\n        if(field.length != 0){\r\n            " +
"var type = field.data(\"type\");\r\n            if(type == customFieldTypes.Checkbox) {        " +
"          //checkbox (element wordt niet gevonden omdat name begint met cc_ ipv c_)\r\n         " +
"       if(value === true || value === false){        \r\n                    field.prop(\"indeter" +
"minate\",false);\r\n                    field.prop(\"checked\",value);\r\n                    fie" +
"ld.parent().find(\"[name=\'c_\"+key+\"\']\").val(value ? 1 : 0);\r\n                }else {\r\n        " +
"            field.prop(\"indeterminate\",true);\r\n                }\r\n            }else if(type" +
" == customFieldTypes.Combobox || type == customFieldTypes.ColorCombobox) {\r\n                i" +
"f (!($.browser.msie  && parseInt($.browser.version, 10) === 7)) {   \r\n                    $(" +
"field).selectpicker(\'val\', value);\r\n                }else {\r\n                    $(field)." +
"val(value);\r\n                }\r\n            }else if(type == customFieldTypes.Radiobuttons) {\r" +
"\n                field = field.filter(\"input[value=\'\"+value+\"\']\");\r\n                field" +
".prop(\"checked\",true);\r\n            }else if(type == customFieldTypes.MultiSelect) {\r\n      " +
"          field.parent().find(\".multiselect td\").removeClass(\"checked\");\r\n                $" +
".each(value, function() {\r\n                    var dit = this;\r\n                    field.p" +
"arent().find(\".multiselect td\").filter(function() { return $(this).text() == dit; }).addClass(" +
"\"checked\");\r\n                });\r\n                var selected = new Array();\r\n            " +
"    $.each(field.parent().find(\".multiselect td.checked\"),function () {\r\n                    s" +
"elected.push($(this).text());\r\n                });\r\n                field.val(selected.join(" +
"\",\"));\r\n                field.trigger(\'change\');\r\n            }else {\r\n                fiel" +
"d.val(value);\r\n            }\r\n                                            \r\n            if(fie" +
"ld.length != 0){          //nog eens checken voor radiobuttons\r\n                editAction(fie" +
"ld);\r\n            }\r\n        }\r\n    });\r\n}\r\n            \r\nfunction mergeIndependantFields() {\r" +
"\n    $.each($(\".independantCustomField\"), function () {\r\n        var dit = $(this);\r\n       " +
" var visible = true;\r\n                        \r\n        $(\".editfield:not(div)\").each(functio" +
"n () {\r\n            var parent = $(this).parents().eq(1);\r\n            if(dit.data(\'cfid\') =" +
"= parent.data(\"cfid\") && dit[0] !== parent[0]) {\r\n                var type = $(this).data(\"typ" +
"e\");\r\n                if(type == customFieldTypes.Combobox || type == customFieldTypes.ColorCom" +
"bobox) {\r\n                    if (!($.browser.msie  && parseInt($.browser.version, 10) === 7)) " +
"{  \r\n                        $(this).selectpicker(\'val\', dit.find(\".editfield:not(div)\").eq(0" +
").val());\r\n                    }else {\r\n                        $(this).val(dit.find(\".editfie" +
"ld:not(div)\").eq(0).val());\r\n                    }\r\n                }else {\r\n                   " +
" $(this).val(dit.find(\".editfield:not(div)\").eq(0).val());\r\n                }\r\n                " +
"visible = false;\r\n            }\r\n        });\r\n                        \r\n        if(!visible) {\r" +
"\n            dit.remove();\r\n        }\r\n\r\n    });\r\n}\r\n            \r\n$(document).on(\'click\', \"." +
"deleteCustomField\", function () {\r\n    var row = $(this).parents(\".independantCustomField\");\r" +
"\n    var id = row.data(\"cfid\");\r\n    var deleted = $(\"#deletedCustomFields\").val();\r\n    if" +
" ($(\"#deletedCustomFields\").val() != \'\') deleted += \'|\'; \r\n    deleted += id;\r\n    $(\"#delet" +
"edCustomFields\").val(deleted);\r\n    row.remove();\r\n});\r\n           \r\nvar alteredCustomfields =" +
" new Object();\r\nvar closing = false;\r\n$(document).on(\'change\', \'#newtickettable .editfield:no" +
"t(div)\', function () {\r\n    editAction($(this));\r\n});\r\n            \r\nfunction editAction(elem" +
"ent) {\r\n    if(element.length != 0){\r\n        var fieldid = element.attr(\"name\").split(\"_\")[1" +
"];\r\n        var ticketid = $(\'#newtickettable\').attr(\'data-tick\') == undefined ? 0 : $(\'#newtickett" +
"able\').attr(\'data-tick\');\r\n        var tickettype = $(\"#ttype\").val();\r\n        var linkedVa" +
"lues = new Array();\r\n        var value = \"\";\r\n                \r\n        //get linked values\r\n       " +
" switch(element.data(\'type\')) {\r\n            case customFieldTypes.Combobox:\r\n            case" +
" customFieldTypes.ColorCombobox:\r\n                alteredCustomfields[fieldid] = element.val();" +
"\r\n                value = element.val();\r\n                if (element.find(\'option:selecte" +
"d\').attr(\'data-fvid\') != undefined) {\r\n                    if(element.attr(\'filledInLinked\')" +
" != undefined) linkedValues.push(element.attr(\'filledInLinked\'));\r\n                    link" +
"edValues.push(element.find(\'option:selected\').attr(\'data-fvid\'));\r\n                } \r\n       " +
"         break;\r\n            case customFieldTypes.MultiSelect:\r\n                alteredCustom" +
"fields[fieldid] = element.val().split(\',\');\r\n                value = element.val();\r\n         " +
"       $.each(element.parent().find(\".multiselect td.checked\"), function () {\r\n               " +
"     if ($(this).attr(\'data-fvid\') != undefined) {\r\n                        if(element.attr(\'filled" +
"InLinked\') != undefined) linkedValues.push(element.attr(\'filledInLinked\'));\r\n               " +
"         linkedValues.push($(this).attr(\'data-fvid\'));\r\n                    } \r\n              " +
"  });\r\n                break;\r\n            case customFieldTypes.Checkbox:\r\n                " +
"alteredCustomfields[fieldid] = element.prop(\"indeterminate\") ? \"\" : element.is(\":checked\");\r" +
"\n                value = element.prop(\"indeterminate\") ? \"\" : (element.is(\":checked\") ? \"1\"" +
" : \"0\");\r\n                if(!element.prop(\"indeterminate\") && element.attr(\'filledInLinked" +
"\') != undefined && element.attr(\'filledInLinked\') != \"\") {\r\n                    linkedValue" +
"s.push(element.attr(\'filledInLinked\'));\r\n                } \r\n                if(element.is(" +
"\":checked\")) {\r\n                    if(element.attr(\'onLinked\') != undefined && element.attr(" +
"\'onLinked\') != \"\") {\r\n                        linkedValues.push(element.attr(\'onLinked\'));\r\n " +
"                   }\r\n                }else {\r\n                    if(element.attr(\'offLinked" +
"\') != undefined && element.attr(\'offLinked\') != \"\") {\r\n                        linkedValue" +
"s.push(element.attr(\'offLinked\'));\r\n                    }\r\n                }\r\n               " +
" break;\r\n            case customFieldTypes.Radiobuttons:\r\n                var selected = elemen" +
"t.filter(\":checked\");\r\n                if(selected.length != 0){\r\n                    alteredCu" +
"stomfields[fieldid] = selected.val();\r\n                    value = selected.val();\r\n         " +
"           if(selected.attr(\'filledInLinked\') != undefined && selected.attr(\'filledInLinked\') " +
"!= \"\") {\r\n                        linkedValues.push(selected.attr(\'filledInLinked\'));\r\n     " +
"               }\r\n                    if (selected.attr(\'data-fvid\') != undefined && selected.a" +
"ttr(\'data-fvid\') != \"\" ) {\r\n                        linkedValues.push(element.attr(\'data-fvid" +
"\'));\r\n                    }\r\n                }\r\n                break;\r\n            default:\r" +
"\n                alteredCustomfields[fieldid] = element.val();\r\n                value = element" +
".val();\r\n                if(element.val() != \"\"){\r\n                    if(element.attr(\'fille" +
"dInLinked\') != undefined && element.attr(\'filledInLinked\') != \"\") {\r\n                       " +
" linkedValues.push(element.attr(\'filledInLinked\'));\r\n                    }\r\n                }\r" +
"\n                break;\r\n        }\r\n        var field = searchCustomField(customFieldCollect" +
"ion[tickettype].CustomFields, fieldid);\r\n        if(field != undefined){\r\n            RemoveCu" +
"stomFieldsChained(fieldid, field, value);\r\n            $(\"#subjecttd\").css(\"width\", $(\'#newticke" +
"ttable tbody tr:first-child td:first-child\').css(\"width\"));\r\n                    \r\n           " +
" $.each(linkedValues, function (){\r\n                var linkedFields = field.Values[this] === u" +
"ndefined ? new Array() : field.Values[this].LinkedFields;         //customFieldCollection is gedef" +
"inieerd in helpdeskactions savefrm\r\n \r\n                var sortedFields = new Array();\r\n     " +
"           $.each(linkedFields, function () {       \r\n                    sortedFields.push(" +
"this);\r\n                });\r\n                sortedFields.sort(function(a, b) {return a.Orde" +
"rIndex - b.OrderIndex});\r\n\r\n                $.each(sortedFields, function () {\r\n               " +
"     var linkedField = this;\r\n                    var exists = $(\"tr.customfield .editfield:no" +
"t(div)\").filter(function() {                       //Is het veld al aanwezig in de form: ja -" +
"> laten staan , nee -> toevoegen\r\n                        if ($(this).attr(\"name\") != undefi" +
"ned && $(this).attr(\'name\') != \'\') {\r\n                            if($(this).attr(\"name\").spl" +
"it(\'_\')[1] == linkedField.HDCustomFieldID) {\r\n                                return true;\r\n    " +
"                        } \r\n                        }\r\n                        return false;\r" +
"\n                    }).length != 0;\r\n                            \r\n                    if(!e" +
"xists && (this.AgentsOnly == false || this.AgentsOnly == (\"");
 // editAction takes the id after the first '_' in the field's name and stores the new value in
 // alteredCustomfields. It also collects the value ids that can bring in linked fields:
 // filledInLinked, the chosen option's data-fvid, each checked multiselect cell, or the checkbox's
 // onLinked or offLinked. It looks up the definition in customFieldCollection under the #ttype
 // value and removes child rows that are no longer linked. Each linked field is then added in
 // OrderIndex order, unless a field with its id is already in a customfield row. IsAgent() prints
 // as True or False, so AgentsOnly fields are added only when it printed True.
 __w.Write(LS.User.Current().IsAgent());
// Each new linked row gets an arrow image whose left margin nests it under its parent. The margin
// is 0px when the parent's label has no arrow, and otherwise the parent's arrow margin plus 20, so
// successive levels of children get 0, 20 and 40px.
@__w.Write("\" === \"True\"))){\r\n                            var newrow = $(makeCustomField(linkedFiel" +
"d, element.hasClass(\'selectpdropup\')));\r\n                            newrow.addClass(\'custom" +
"field\');\r\n                            var marginforparent = element.closest(\'td\').prev().find" +
"(\'> label:first-child img\').length <= 0 ? 0 : parseInt(element.closest(\'td\').prev().find(\'img" +
":first-child\').css(\'margin-left\')) + 20;\r\n                            newrow.find(\'td:first-ch" +
"ild > label:first-child\').prepend(\'<img style=\"margin-left: \' + marginforparent + \'px; margin" +
"-right: 5px;vertical-align: top;\" alt=\"\" src=\"");
 // The new row gets the class c_ plus the parent's id. The first child goes straight after the
 // parent row, found by data-cfid, and later children go after the last row already carrying that
 // class, so siblings stay in OrderIndex order. RemoveCustomFieldsChained later uses the same
 // class to find these children.
 __w.Write(LS.General.PathPrefix());
// Once inserted, the new field takes any value already kept for it in alteredCustomfields, using
// the same per-type rules as SetFieldValues, and runs editAction so its own children follow. Its
// widget is then set up by type, and for a saved ticket (data-tick not 0) editAction runs on it
// again. Independent rows are then merged, layout is recalculated and the field id lists are
// rewritten. While closing is true, every change also reruns the required, required-on-closing and
// validity checks.
@__w.Write("images/ar3.gif\"  width=\"16\" height=\"16\"/>\');\r\n\r\n                            newrow.add" +
"Class(\"c_\"+fieldid);\r\n                        \r\n                            if($(\"#newtickettable" +
" tr.customfield.c_\"+fieldid).length == 0){\r\n                                $(\"#newtickettable " +
"tr.customfield[data-cfid=\'\" + fieldid + \"\']\").after(newrow);\r\n                            }el" +
"se{\r\n                                $(\"#newtickettable tr.customfield.c_\"+fieldid).last().afte" +
"r(newrow);\r\n                            }\r\n\r\n                            $(\"#subjecttd\").css(\"wi" +
"dth\", $(\'#newtickettable tbody tr:first-child td:first-child\').css(\"width\"));\r\n               " +
"                 \r\n                            var field = $(\".editfield:not(div)[name=\'c_\"+lin" +
"kedField.HDCustomFieldID+\"\'],.editfield:not(div)[name=\'cc_\"+linkedField.HDCustomFieldID +\"\']\");" +
"\r\n                            if(field.length != 0){\r\n                                var type =" +
" field.data(\"type\");\r\n                                if(type == customFieldTypes.Checkbox) {  " +
"                //checkbox (element wordt niet gevonden omdat name begint met cc_ ipv c_)\r\n     " +
"                               if(alteredCustomfields[linkedField.HDCustomFieldID ] === true |" +
"| alteredCustomfields[linkedField.HDCustomFieldID] === false){        \r\n                       " +
"             field.prop(\"indeterminate\",false);\r\n                                        fiel" +
"d.prop(\"checked\",alteredCustomfields[linkedField.HDCustomFieldID]);\r\n                                        fiel" +
"d.parent().find(\"[name=\'c_\"+linkedField.HDCustomFieldID+\"\']\").val(alteredCustomfields[linkedFie" +
"ld.HDCustomFieldID] ? 1 : 0);\r\n                                    }else {\r\n                    " +
"                    field.prop(\"indeterminate\",true);\r\n                                    }" +
"\r\n                                }else if(type == customFieldTypes.Combobox || type == customFie" +
"ldTypes.ColorCombobox) {\r\n                                    if (!($.browser.msie  && parseInt" +
"($.browser.version, 10) === 7)) {   " +
"\r\n                                        $(\'.selectp\').se" +
"lectpicker({width:\'252px\', showIcon: true});\r\n                                        $(\'.se" +
"lectpdropup\').selectpicker({ width: \'252px\', showIcon: true, dropupAuto: false });\r\n           " +
"                             $(field).selectpicker(\'val\', alteredCustomfields[linkedField.HDCus" +
"tomFieldID]);\r\n                                    }else{\r\n                                        $" +
"(field).val(alteredCustomfields[linkedField.HDCustomFieldID]);\r\n                                " +
"    }\r\n                                }else if(type == customFieldTypes.Radiobuttons) {\r\n       " +
"                             field = field.filter(\"input[value=\'\"+alteredCustomfields[linkedFie" +
"ld.HDCustomFieldID]+\"\']\");\r\n                                    field.prop(\"checked\",true);\r\n " +
"                               }else if(type == customFieldTypes.MultiSelect) {\r\n                 " +
"                   if(alteredCustomfields[linkedField.HDCustomFieldID] != undefined && altered" +
"Customfields[linkedField.HDCustomFieldID] != \"\") {\r\n                                        v" +
"ar selectedValues = alteredCustomfields[linkedField.HDCustomFieldID];\r\n                       " +
"                 $.each(selectedValues, function () {\r\n                                          " +
"  var dit = this;\r\n                                            field.parent().find(\".multiselec" +
"t td\").filter(function() { return $(this).text() == dit; }).addClass(\"checked\");\r\n            " +
"                            });\r\n                                        field.val(alteredCustom" +
"fields[linkedField.HDCustomFieldID].join(\',\'));\r\n                                        field" +
".trigger(\'change\');\r\n                                    }\r\n                                }else {" +
"\r\n                                    field.val(alteredCustomfields[linkedField.HDCustomFieldID])" +
";\r\n                                }\r\n                                        \r\n                  " +
"              if(field.length != 0){          //nog eens checken voor radiobuttons\r\n          " +
"                          editAction(field);\r\n                                }\r\n              " +
"              }\r\n                                \r\n                            if (linkedFie" +
"ld.Type == customFieldTypes.Date) setDatePickers();\r\n                            else if (linkedF" +
"ield.Type == customFieldTypes.Time) setTimePickers();\r\n                            else if (linke" +
"dField.Type == customFieldTypes.DateTime) setDateTimePickers();\r\n                            els" +
"e if (linkedField.Type == customFieldTypes.MultiSelect) setMultiSelect();\r\n                   " +
"         else if (linkedField.Type == customFieldTypes.Numeric || linkedField.Type == customFiel" +
"dTypes.Currency) $(\".numeric\").numeric();\r\n\r\n                            if(ticketid != 0){\r\n  " +
"                              if(linkedField.Type != customFieldTypes.Radiobuttons) {\r\n         " +
"                           editAction(newrow.find(\'.editfield\'));\r\n                             " +
"   }else{\r\n                                    editAction(newrow.find(\'.editfield:checked\'));\r\n" +
"                                }\r\n                            }\r\n                            new" +
"row.find(\'input:checkbox.editfield\').each(function() {\r\n                                if($(th" +
"is).parent().find(\"[name=\'c_\"+fieldid+\"\']\").val() == \'\' || $(this).parent().find(\"[name=\'c_\"+f" +
"ieldid+\"\']\").val() == undefined) $(this).prop(\"indeterminate\", true);\r\n                     " +
"       });\r\n                    }\r\n                });\r\n\r\n                mergeIndependantField" +
"s();\r\n                            \r\n                $(window).trigger(\'resize\');\r\n        " +
"        declareCustomFields();\r\n            });               \r\n        }\r\n\r\n        if(closing" +
") {\r\n            checkRequiredFields();\r\n            checkRequiredOnClosingFields();\r\n        " +
"    checkValidity();\r\n        }\r\n    }\r\n}\r\n\r\nfunction RemoveCustomFieldsChained(fieldid, field" +
", value) {\r\n    $.each($(\".c_\"+fieldid), function() {\r\n        var child = $(this).find(\".ed" +
"itfield\");\r\n        var childid = child.attr(\"name\").split(\'_\')[1];\r\n        var exists = fal" +
"se;\r\n\r\n        if(field != undefined) {\r\n            if(value != \"\" && value != null && value" +
" != undefined) {\r\n                $.each(field.Values,function () {\r\n                    if(thi" +
"s.Name == value || this.Name.toLowerCase() == \"filled in\") {\r\n                        $.each(t" +
"his.LinkedFields, function () {\r\n                            if(childid == this.HDCustomFieldID" +
") {\r\n                                exists = true;\r\n                            }\r\n               " +
"         });\r\n                    }\r\n                                \r\n                });\r\n      " +
"      }\r\n        }\r\n                    \r\n        if(!exists){\r\n            $(this).each(fun" +
"ction () {\r\n                RemoveCustomFieldsChained(childid);\r\n            });\r\n            $" +
"(this).remove();\r\n        }\r\n    });\r\n}\r\n            \r\nfunction searchCustomField(customFields" +
", fieldid) {\r\n    var field;\r\n    $.each(customFields, function () {\r\n        if(this.HDCusto" +
"mFieldID == fieldid) {\r\n            field = this;\r\n            return;\r\n        }\r\n        $" +
".each(this.Values, function() {\r\n            var result = searchCustomField(this.LinkedFields, f" +
"ieldid);\r\n            if(result != undefined) {\r\n                field = result;\r\n               " +
" return;\r\n            }\r\n        });\r\n    });\r\n    return field;\r\n}\r\n\r\nfunction checkRequiredF" +
"ields() {\r\n    var valid = true;\r\n    $.each($(\".req\"), function () {\r\n        if(!isFilledI" +
"n($(this))) valid = false;\r\n    });\r\n    return valid;\r\n}\r\n        \r\nfunction checkRequiredOnC" +
"losingFields() {\r\n    var valid = true;\r\n    $.each($(\".requiredOnClosing\"), function () { \r" +
"\n        if(!isFilledIn($(this))) valid = false;\r\n    });\r\n    return valid;\r\n}\r\n            " +
"            \r\nfunction isFilledIn(field){\r\n    var valid = true;\r\n    var errorImg = $(\"<img" +
" src=\'");
 // RemoveCustomFieldsChained goes through the rows tagged c_ plus the changed field's id. A child
 // is kept only when the new value, or the 'filled in' value, still lists it in LinkedFields, so
 // an empty value removes every child, and each removed child has its own chain removed first by a
 // recursive call. searchCustomField checks each top-level field and then searches depth-first
 // through every value's LinkedFields, returning undefined when nothing matches. The required
 // checks run isFilledIn on every matching field instead of stopping at the first failure, so all
 // empty fields get marked.
 __w.Write(LS.General.PathPrefix());
// isFilledIn treats a field as empty when it is an unchecked checkbox or its trimmed value is
// blank, and it skips divs. An empty field turns its row tomato, gets a red inner shadow (on the
// picker's button for a select, and none for a checkbox) and a 'Required' icon with a tooltip. A
// filled field gets the grey shadow and black text back. A radio group is judged by whether any
// button with its name is checked. The old icon is removed before a new one is added, so repeated
// checks leave one icon per row.
@__w.Write("images/everror.png\' title=\'Required\' class=\'errorTooltip\' style=\'vertical-align: top;" +
"width: 16px;height: 16px;margin-left:5px;\'/>\");\r\n\r\n    if (!field.is(\"input[type=\'radio\']\"))" +
" {\r\n        if (((field.is(\":checkbox\") && !field.is(\":checked\")) || ($.trim(field.val()) == " +
"\"\" || field.val() == undefined)) && !field.is(\"div\")) {                                //Een " +
"paar extra checks voor selectbox plugin\r\n                \r\n            field.parents(\"tr\").fir" +
"st().css(\"color\", \"tomato\");\r\n            field.parents(\"tr\").first().find(\".errorTooltip\"" +
").remove();\r\n            if (field.is(\"select\")) {\r\n                field.next().find(\"button" +
"\").css(\"box-shadow\",\"inset 0px 0px 5px rgb(255, 99, 99)\");\r\n            } else if(!field.is(" +
"\":checkbox\")) {\r\n                field.css(\"box-shadow\",\"inset 0px 0px 5px rgb(255, 99, 99)\")" +
";     \r\n            }\r\n                        \r\n            field.parents(\"td\").first().app" +
"end(errorImg);\r\n                  \r\n            $(\".errorTooltip\").tooltip({\r\n               " +
" tooltipClass: \"errTooltip\",\r\n                position: {\r\n                    at: \"center to" +
"p+50\",\r\n                    my: \"center bottom\"\r\n                }\r\n            });\r\n      " +
"      valid = false;\r\n        }  else if(!field.is(\"div\")){\r\n            if (field.is(\"select" +
"\")) {\r\n                field.next().find(\"button\").css(\"box-shadow\",\"1px 1px 2px rgb(175, 175" +
", 175)\");\r\n            } else {\r\n                field.css(\"box-shadow\",\"1px 1px 2px rgb(175," +
" 175, 175)\");\r\n            }\r\n            field.parents(\"tr\").first().find(\".errorTooltip\")." +
"remove();\r\n            field.parents(\"tr\").first().css(\"color\", \"black\");\r\n        }\r\n    }\r" +
"\n    else {\r\n        if ($(\"input[name=\'\"+$(field).attr(\"name\")+\"\']:checked\").val() == \"" +
"\" || $(\"input[name=\'\"+$(field).attr(\"name\")+\"\']:checked\").val() == undefined) {\r\n          " +
"  field.parents(\"tr\").first().find(\".errorTooltip\").remove();\r\n            field.parents(\"tr" +
"\").first().css(\"color\", \"tomato\");\r\n            field.parents(\"td\").first().find(\"label\").c" +
"ss(\"color\", \"tomato\");\r\n            field.parents(\"td\").first().append(errorImg);\r\n          " +
"  $(\".errorTooltip\").tooltip({\r\n                tooltipClass: \"errTooltip\",\r\n                pos" +
"ition: {\r\n                    at: \"center top+50\",\r\n                    my: \"center bottom\"\r" +
"\n                }\r\n            });\r\n            valid = false;\r\n        }else {\r\n           " +
"     field.parents(\"tr\").first().find(\".errorTooltip\").remove();\r\n                field.pare" +
"nts(\"tr\").first().css(\"color\", \"black\");\r\n                field.parents(\"td\").first().find(" +
"\"label\").css(\"color\", \"black\");\r\n        }\r\n    }\r\n    return valid;\r\n}\r\n                 " +
"       \r\nfunction checkValidity(){\r\n    var valid = true;\r\n    $.each($(\".editfield\"), functi" +
"on () { \r\n        if(!isValid($(this))) valid = false;\r\n    });\r\n    return valid;\r\n}\r\n     " +
"                   \r\nfunction isValid(field){  \r\n    var valid = true;\r\n    var value = field." +
"val();\r\n    if(value != \"\"){\r\n        switch(field.data(\"type\")){\r\n            case custom" +
"FieldTypes.Date:\r\n                var date = new moment(value, \"");
 // isValid checks only non-empty values. A date is parsed by moment in strict mode with the user's
 // date format written in here, and an unparseable value makes the field invalid; date-time and
 // time values are checked the same way with their own formats.
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateFormat, false, false, false)));
@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                br" +
"eak;\r\n            case customFieldTypes.DateTime:\r\n                var date = new moment(valu" +
"e, \"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeFormat, false, false, false)));
@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                br" +
"eak;\r\n            case customFieldTypes.Time:\r\n                var date = new moment(value, " +
"\"");
 __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.TimeFormat, false, true, false)));
// Numeric and currency values must pass $.isNumeric, so '12.5' passes and '12,5' does not. Only
// text inputs are marked, through setInvalid or resetInvalid; other elements return the result
// without any change to their look.
@__w.Write("\", true);\r\n                if(!date.isValid()) valid = false;\r\n                br" +
"eak;\r\n            case customFieldTypes.Numeric:\r\n            case customFieldTypes.Currenc" +
"y:\r\n                if(!$.isNumeric(value)) valid = false;\r\n                break;\r\n        " +
"}  \r\n                        \r\n        if(field.is(\"input[type=\'text\']\")){\r\n            i" +
"f(!valid) {\r\n                setInvalid(field)\r\n            }else{\r\n                resetInva" +
"lid(field)\r\n            }\r\n        }  \r\n    }\r\n                        \r\n    \r\n    return val" +
"id;\r\n}\r\n                        \r\nfunction setInvalid(field){\r\n    var errorImg = $(\"<img sr" +
"c=\'");
 // setInvalid removes any old error icon from the row before adding an 'Invalid value' icon, a red
 // inner shadow and tomato row text. resetInvalid restores the grey shadow and black text. In this
 // script, isValid is what calls both.
 __w.Write(LS.General.PathPrefix());
// declareCustomFields writes the data-cfid of every tr.customfield into #customfields, and that of
// every tr.independantCustomField into #customfieldsIndependant, each joined with '|'; rows 3 and
// 7 give '3|7'. The arrow menus below share one pattern. Hovering an item sets its flag, clears
// most other flags, hides their submenus and shows its own at the item's outer width plus its left
// margin. Leaving clears the flag and hides the submenu 500 ms later, unless the pointer has come
// back to the item or its submenu.
@__w.Write("images/everror.png\' title=\'Invalid value\' class=\'errorTooltip\' style=\'vertical-align:" +
" top;width: 16px;height: 16px;margin-left:5px;\'/>\");\r\n    field.parents(\"tr\").first().css(\"colo" +
"r\", \"tomato\");\r\n    field.parents(\"tr\").first().find(\".errorTooltip\").remove();\r\n    field.c" +
"ss(\"box-shadow\",\"inset 0px 0px 5px rgb(255, 99, 99)\");    \r\n    field.parents(\"td\").first().a" +
"ppend(errorImg);\r\n                  \r\n    $(\".errorTooltip\").tooltip({\r\n        tooltipClass:" +
" \"errTooltip\",\r\n        position: {\r\n            at: \"center top+50\",\r\n            my: \"cen" +
"ter bottom\"\r\n        }\r\n    });\r\n}\r\n                        \r\nfunction resetInvalid(field){\r\n  " +
"  field.css(\"box-shadow\",\"1px 1px 2px rgb(175, 175, 175)\");\r\n    field.parents(\"tr\").first().fi" +
"nd(\".errorTooltip\").remove();\r\n    field.parents(\"tr\").first().css(\"color\", \"black\");\r\n}\r\n\r\nfunc" +
"tion declareCustomFields() {\r\n    var custs = \'\';\r\n    var custsIndependant = \'\';\r\n    $(\'tr" +
".customfield\').each(function () {\r\n            if (custs != \'\') custs += \'|\';\r\n            " +
"custs += $(this).data(\'cfid\');\r\n    });\r\n    $(\'tr.independantCustomField \').each(function () " +
"{\r\n        if (custsIndependant != \'\') custsIndependant += \'|\';\r\n        custsIndependant " +
"+= $(this).data(\'cfid\');\r\n    });\r\n\r\n    $(\'#customfields\').val(custs);\r\n    $(\'#customfiel" +
"dsIndependant\').val(custsIndependant);\r\n}\r\n            \r\nfunction titlealign() {}\r\n            \r" +
"\n/* start arrow menu */\r\n            \r\n$(document).on(\'mouseover\', \'#addsubscriber\', function(" +
"ev) {\r\n    ev.stopPropagation();\r\n    addfollowupmouseover = false;\r\n    closeticketsmouseover" +
" = false;\r\n    changeteamsmouseover = false;\r\n    addsubscribermouseover = true;\r\n    adjustsla" +
"smouseover = false;\r\n    clientactionsmenumouseover = false;\r\n    ticketchangesmouseover = fals" +
"e;\r\n    setpersonalmouseover = false;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#clo" +
"setickets\').find(\'div\').hide();\r\n    $(\'#changeteams\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\'" +
").find(\'div\').hide();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#ticketchanges" +
"\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > div\'" +
").css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(t" +
"his).find(\'div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave" +
"\', \'#addsubscriber\', function() {\r\n    addsubscribermouseover = false;\r\n    window.slatimeout" +
" = setTimeout(function() {\r\n        if(!addsubscribermouseover) $(\'#addsubscriber\').find(\'div\')" +
".hide();\r\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#addsubscriber > div\', function() {" +
"\r\n    addsubscribermouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#addsubscriber > div" +
"\', function() {\r\n    addsubscribermouseover = false;\r\n    window.slatimeout = setTimeout(funct" +
"ion() {\r\n        if(!addsubscribermouseover) $(\'#addsubscriber\').find(\'div\').hide();\r\n    },"  +
" 500);\r\n});\r\n    \r\n$(document).on(\'mouseover\', \'#addfollowup\', function(ev) {\r\n    ev.stopP" +
"ropagation();\r\n    addsubscribermouseover = false;\r\n    closeticketsmouseover = false;\r\n    ch" +
"angeteamsmouseover = false;\r\n    addfollowupmouseover = true;\r\n    adjustslasmouseover = false" +
";\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = false;\r\n    ticketchan" +
"gesmouseover = false;\r\n    setpersonalmouseover = false;\r\n    $(\'#addsubscriber\').find(\'div\')" +
".hide();\r\n    $(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#changeteams\').find(\'div\').hide();" +
"\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    " +
"$(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $" +
"(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWid" +
"th() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(th" +
"is).find(\'div ul\').show();\r\n});\r\n\r\n$(document).on(\'mouseleave\', \'#addfollowup\', function() {\r" +
"\n    addfollowupmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        i" +
"f(!addfollowupmouseover) $(\'#addfollowup\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(document" +
").on(\'mouseover\', \'#addfollowup > div\', function() {\r\n    addfollowupmouseover = true;\r\n});\r\n$(do" +
"cument).on(\'mouseleave\', \'#addfollowup > div\', function() {\r\n    addfollowupmouseover = false;" +
"\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!addfollowupmouseover) $(\'#addf" +
"ollowup\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n    \r\n$(document).on(\'mouseover\', \'#closet" +
"ickets\', function(ev) {\r\n    ev.stopPropagation();\r\n    addsubscribermouseover = false;\r\n    add" +
"followupmouseover = false;\r\n    closeticketsmouseover = true;\r\n    adjustslasmouseover = false;" +
"\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = false;\r\n    setpersonal" +
"mouseover = false;\r\n    $(\'#addsubscriber\').find(\'div\').hide();\r\n    $(\'#addfollowup\').find(\'d" +
"iv\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hid" +
"e();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();" +
"\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-le" +
"ft\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(d" +
"ocument).on(\'mouseleave\', \'#closetickets\', function() {\r\n    closeticketsmouseover = false;\r\n    w" +
"indow.slatimeout = setTimeout(function() {\r\n        if(!closeticketsmouseover) $(\'#closetickets\'" +
").find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#closetickets > div\', func" +
"tion() {\r\n    closeticketsmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#closetickets > " +
"div\', function() {\r\n    closeticketsmouseover = false;\r\n    window.slatimeout = setTimeout(func" +
"tion() {\r\n        if(!closeticketsmouseover) $(\'#closetickets\').find(\'div\').hide();\r\n    }, 5" +
"00);\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'#adjustSLAs\', function(ev) {\r\n    ev.s" +
"topPropagation();\r\n    addsubscribermouseover = false;\r\n    addfollowupmouseover = false;\r\n    c" +
"loseticketsmouseover = false;\r\n    adjustslasmouseover = true;\r\n    agentsmenuitemmouseover = f" +
"alse;\r\n    clientactionsmenumouseover = false;\r\n    setpersonalmouseover = false;\r\n    $(\'#addsu" +
"bscriber\').find(\'div\').hide();\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#closetickets" +
"\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    $(\'#clientactionsme" +
"nu\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > di" +
"v\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(" +
"this).find(\'div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleav" +
"e\', \'#adjustSLAs\', function() {\r\n    adjustslasmouseover = false;\r\n    window.slatimeout = se" +
"tTimeout(function() {\r\n        if(!adjustslasmouseover) $(\'#adjustSLAs\').find(\'div\').hide();\r\n" +
"    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#adjustSLAs > div\', function() {\r\n    adjustsla" +
"smouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#adjustSLAs > div\', function() {\r\n    " +
"adjustslasmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!ad" +
"justslasmouseover) $(\'#adjustSLAs\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n            \r\n$(d" +
"ocument).on(\'mouseover\', \'#agentsmenuitem\', function(ev) {\r\n    ev.stopPropagation();\r\n    addfo" +
"llowupmouseover = false;\r\n    closeticketsmouseover = false;\r\n    adjustslasmouseover = false;\r\n" +
"    agentsmenuitemmouseover = true;\r\n    clientactionsmenumouseover = false;\r\n    ticketchangesmo" +
"useover = false;\r\n    setpersonalmouseover = false;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r" +
"\n    $(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#" +
"clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $(\'#se" +
"tpersonal\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() +" +
" parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\' > div\').show();\r\n    $(this)" +
".find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#agentsmenuitem\', function() {\r\n   " +
" agentsmenuitemmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!" +
"agentsmenuitemmouseover) $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(docume" +
"nt).on(\'mouseover\', \'#agentsmenuitem > div\', function() {\r\n    agentsmenuitemmouseover = true;\r\n" +
"});\r\n$(document).on(\'mouseleave\', \'#agentsmenuitem > div\', function() {\r\n    agentsmenuitemmouse" +
"over = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!agentsmenuitemmouseo" +
"ver) $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n            \r\n$(document).on" +
"(\'mouseover\', \'#clientactionsmenu\', function(ev) {\r\n    ev.stopPropagation();\r\n    addfollowupm" +
"ouseover = false;\r\n    closeticketsmouseover = false;\r\n    adjustslasmouseover = false;\r\n    age" +
"ntsmenuitemmouseover = false;\r\n    clientactionsmenumouseover = true;\r\n    ticketchangesmouseove" +
"r = false;\r\n    setpersonalmouseover = false;\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n    $(" +
"\'#closetickets\').find(\'div\').hide();\r\n    $(\'#adjustSLAs\').find(\'div\').hide();\r\n    $(\'#agentsm" +
"enuitem\').find(\'div\').hide();\r\n    $(\'#ticketchanges\').find(\'div\').hide();\r\n    $(\'#setpersonal" +
"\').find(\'div\').hide();\r\n    $(this).find(\' > div\').css(\'left\', ($(this).outerWidth() + parseInt" +
"($(this).css(\"margin-left\")) + \'px\'));\r\n    $(this).find(\'div\').show();\r\n    $(this).find(\'div" +
" ul\').show();\r\n});\r\n$(document).on(\'mouseleave\', \'#clientactionsmenu\', function() {\r\n    clie" +
"ntactionsmenumouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if" +
"(!clientactionsmenumouseover) $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    }, 500);\r\n});\r" +
"\n$(document).on(\'mouseover\', \'#clientactionsmenu > div\', function() {\r\n    clientactionsmenumo" +
"useover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#clientactionsmenu > div\', function() {\r\n " +
"   clientactionsmenumouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        " +
"if(!clientactionsmenumouseover) $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    }, 500);\r\n});" +
"\r\n            \r\n$(document).on(\'mouseover\', \'#ticketchanges\', function(ev) {\r\n    ev.stopProp" +
"agation();\r\n    addfollowupmouseover = false;\r\n    agentsmenuitemmouseover = false;\r\n    clientac" +
"tionsmenumouseover = false;\r\n    ticketchangesmouseover = true;\r\n    setpersonalmouseover = false" +
";\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(\'#addfollowup\').find(\'div\').hide();\r\n " +
"   $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    $(\'#setpersonal\').find(\'div\').hide();\r\n    $(th" +
"is).find(\' > div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + " +
"\'px\'));\r\n    $(this).find(\' > div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(documen" +
"t).on(\'mouseleave\', \'#ticketchanges\', function() {\r\n    ticketchangesmouseover = false;\r\n   " +
" window.slatimeout = setTimeout(function() {\r\n        if(!ticketchangesmouseover) $(\'#ticketchan" +
"ges\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#ticketchanges > div" +
"\', function() {\r\n    ticketchangesmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#ticket" +
"changes > div\', function() {\r\n    ticketchangesmouseover = false;\r\n    window.slatimeout = setTi" +
"meout(function() {\r\n        if(!ticketchangesmouseover) $(\'#ticketchanges\').find(\'div\').hid" +
"e();\r\n    }, 500);\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'#setpersonal\', function(ev) " +
"{\r\n    ev.stopPropagation();\r\n    addfollowupmouseover = false;\r\n    closeticketsmouseover = fal" +
"se;\r\n    adjustslasmouseover = false;\r\n    agentsmenuitemmouseover = false;\r\n    clientactionsme" +
"numouseover = false;\r\n    ticketchangesmouseover = false;\r\n    setpersonalmouseover = true;\r\n    " +
"$(\'#addfollowup\').find(\'div\').hide();\r\n    $(\'#closetickets\').find(\'div\').hide();\r\n    $(\'#adjustSL" +
"As\').find(\'div\').hide();\r\n    $(\'#agentsmenuitem\').find(\'div\').hide();\r\n    $(\'#ticketchanges\'" +
").find(\'div\').hide();\r\n    $(\'#clientactionsmenu\').find(\'div\').hide();\r\n    $(this).find(\' > " +
"div\').css(\'left\', ($(this).outerWidth() + parseInt($(this).css(\"margin-left\")) + \'px\'));\r\n    $" +
"(this).find(\'div\').show();\r\n    $(this).find(\'div ul\').show();\r\n});\r\n$(document).on(\'mouseleav" +
"e\', \'#setpersonal\', function() {\r\n    setpersonalmouseover = false;\r\n    window.slatimeout = se" +
"tTimeout(function() {\r\n        if(!setpersonalmouseover) $(\'#setpersonal\').find(\'div\').hide();\r" +
"\n    }, 500);\r\n});\r\n$(document).on(\'mouseover\', \'#setpersonal > div\', function() {\r\n    setpers" +
"onalmouseover = true;\r\n});\r\n$(document).on(\'mouseleave\', \'#setpersonal > div\', function() {\r\n  " +
"  setpersonalmouseover = false;\r\n    window.slatimeout = setTimeout(function() {\r\n        if(!s" +
"etpersonalmouseover) $(\'#setpersonal\').find(\'div\').hide();\r\n    }, 500);\r\n});\r\n            \r\n/* " +
"end arrow menu */\r\n\r\nvar down = false;\r\n$(document).mousedown(function() {\r\n    down = true;\r" +
"\n}).mouseup(function() {\r\n    down = false;  \r\n});\r\n$(document).mousemove(function(e){\r\n    if" +
"(down) shuvtabs = 0;\r\n    else if(e.clientX < 30 && e.clientY > 70 && e.clientY < 100) shuvtabs" +
" = -1;\r\n    else if(($(window).width() - e.clientX) < 30 && e.clientY > 70 && e.clientY < 100) shu" +
"vtabs = 1;\r\n    else shuvtabs = 0;\r\n    if(shuvtabs == 1 || shuvtabs == -1) movetab();\r\n});\r\n$(d" +
"ocument).mouseout(function() {\r\n    shuvtabs = 0;\r\n});\r\n            \r\nfunction movetab() {\r\n   " +
" if($(\'#tickettabs li\').length > 0){\r\n        if(shuvtabs == 1 && $(\'#tickettabs li:last\').off" +
"set().left + $(\'#tickettabs li:last\').width() > $(window).width()) {\r\n            $(\'#tickettab" +
"s\').css(\'margin-left\', parseInt($(\'#tickettabs\').css(\'margin-left\')) - 2 + \'px\');\r\n        }\r" +
"\n        else if(shuvtabs == -1 && $(\'#tickettabs li:first-child\').offset().left < 0) {\r\n      " +
"      $(\'#tickettabs\').css(\'margin-left\', parseInt($(\'#tickettabs\').css(\'margin-left\')) + 2 + \'px" +
"\');\r\n        }\r\n    }\r\n    if(shuvtabs == 1 || shuvtabs == -1) setTimeout(movetab, 45);\r\n}\r\n\r" +
"\n$(document).on(\'click\', \'.editfield:checkbox\', function() {\r\n    var id = $(this).attr(\"name" +
"\").split(\'_\')[1];\r\n    $(this).parent().find(\"[name=\'c_\"+id+\"\']\").val($(this).prop(\'checked\'" +
") ? 1 : 0);\r\n});\r\n$(document).on(\'click\', \'.customfield label.checkboxLbl\', function() {\r\n    v" +
"ar element = $(this).parent().next().find(\'input:checkbox\');\r\n    var id = element.attr(\"name" +
"\").split(\'_\')[1];\r\n    element.parent().find(\"[name=\'c_\"+id+\"\']\").val(element.prop(\'checked\')" +
" ? 1 : 0);\r\n});\r\n\r\n$(document).on(\'click\', \'#tickettabs a:first-child img\', function(e) {\r\n    " +
"e.stopPropagation();\r\n    e.preventDefault();\r\n});\r\n            \r\n$(document).on(\'mouseover\', \'" +
".closefiltertab, .closetab, .closingtab\', function() {\r\n    $(this).find(\'img\').attr(\'src\', \'");
 // While no mouse button is down, a pointer within 30px of the left or right window edge, and
 // between 70 and 100px from the top, sets shuvtabs to -1 or 1 and calls movetab. Each call shifts
 // #tickettabs by 2px: to the right while the first tab is cut off on the left, to the left while
 // the last tab ends past the right edge. It then calls itself again after 45 ms until moving
 // away, pressing a button or leaving the document resets shuvtabs to 0.
 __w.Write(LS.General.PathPrefix());
// Clicking a checkbox editfield or its checkboxLbl label copies the checked state as 1 or 0 into
// the hidden c_ input in the same cell, found through the id after '_' in the box's cc_ name.
// Close icons switch to closesmall.png on hover and back to close.png when the pointer leaves.
@__w.Write("images/closesmall.png\'); \r\n});\r\n$(document).on(\'mouseout\', \'.closefiltertab, .clos" +
"etab, .closingtab\', function() {\r\n    $(this).find(\'img\').attr(\'src\', \'");
 __w.Write(LS.General.PathPrefix());
@__w.Write("images/close.png\'); \r\n});\r\n            \r\n");
 // Agent-only: hovering #hddashboardtab shows #hddashboardtabdiv 20px below the tab. The panel is
 // hidden again at once if its table has no rows; otherwise its first child is sized to the next
 // element plus 16px each way, with the action bar's background colour. Leaving the tab or the
 // panel hides the panel after 500 ms, unless dashboardhover was set again by entering either of
 // them.
 if (Request["agent"] == "1"){ 
@__w.Write("\r\n    var dashboardhover = false;\r\n    $(document).on(\'mouseover\', \'#hddashboardtab\',"
+ " function() {\r\n        dashboardhover = true;\r\n        $(\'#hddashboardtabdiv\').css({\'t" +
"op\': $(\'#hddashboardtab\').offset().top + 20 + \'px\'}).show();\r\n        if($(\'#hddashboardt" +
"abdivtbl tbody tr\').length == 0) $(\'#hddashboardtabdiv\').hide();\r\n        else $(\'#hddashbo" +
"ardtabdiv > div:first-child\').css({\'width\': $(\'#hddashboardtabdiv > div:first-child\').next()." +
"width() + 16 + \'px\', \'height\': $(\'#hddashboardtabdiv > div:first-child\').next().height() + 16 " +
"+ \'px\', \'background-color\': $(\'#underactionsbar\').css(\'background-color\')});\r\n    });\r\n    $" +
"(document).on(\'mouseover\', \'#hddashboardtabdiv\', function () {\r\n        dashboardhover = tru" +
"e;\r\n    });\r\n    $(document).on(\'mouseout\', \'#hddashboardtabdiv\', function () {\r\n        da" +
"shboardhover = false;\r\n        setTimeout(function () {\r\n            if(!dashboardhover) $(\'#h" +
"ddashboardtabdiv\').hide();\r\n        }, 500);\r\n    });\r\n    $(document).on(\'mouseout\', \'#hddash" +
"boardtab\', function() {\r\n        dashboardhover = false;\r\n        setTimeout(function () {\r\n " +
"           if(!dashboardhover) $(\'#hddashboardtabdiv\').hide();\r\n        }, 500);\r\n    });\r\n");
} 
// removeTicketNotification and removeUnassigned remove the row for a ticket id and lower the badge
// count read from its span by one. When the count reaches 0, the empty-state function runs; for
// example, a badge of 1 becomes 0 and an empty-state row is added. If no row matches, the count is
// left alone.
@__w.Write(" \r\n\r\nfunction removeTicketNotification(ticketid) {\r\n    var notification = $(\"#notifi" +
"cationsdiv table tr[data-tid=\'\"+ticketid+\"\']\");\r\n    if(notification.length > 0) {\r\n        notifi" +
"cation.remove();\r\n        var count = parseInt($(\".notifications span\").html());\r\n        $(" +
"\".notifications span\").html(count - 1);\r\n        if(count - 1 <= 0) {\r\n            disableNot" +
"ifications(); \r\n        }\r\n    }\r\n}\r\n                        \r\nfunction removeUnassigned(ticket" +
"id) {\r\n    var unassigned = $(\"#unassignedtickets table tr[data-tid=\'\"+ticketid+\"\']\");\r\n    if(u" +
"nassigned.length > 0) {\r\n        unassigned.remove();\r\n        var count = parseInt($(\".unassign" +
"edtickets span\").html());\r\n        $(\".unassignedtickets span\").html(count - 1);\r\n        if(" +
"count - 1 <= 0) {\r\n            disableUnassinged(); \r\n        }\r\n    }\r\n}\r\n\r\nfunction disableN" +
"otifications() {\r\n    $(\'#notifications span\').hide();\r\n    $(\'#notificationsdiv table tbody\'" +
").append(\'<tr><td style=\"padding-left:5px\"><div>");
 // disableNotifications hides the badge and appends a 'No notifications' row; every call appends
 // another such row.
 __w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.AttributeEncode));
@__w.Write(".</div><\\/td><\\/tr>\');\r\n}\r\n        \r\nfunction disableUnassinged() {\r\n    $(\'#unassig" +
"nedtickets\').width(11);\r\n    $(\'#unassignedtickets span\').hide();\r\n    $(\'#unassignedtickets" +
"div table tbody\').append(\'<tr><td style=\"padding-left:5px\">");
 // The phrase is HTML-encoded by LS.Tr.Do and then JavaScript-string-encoded, because it lands in
 // HTML that is itself inside a single-quoted script string. disableUnassinged also shrinks
 // #unassignedtickets to 11px.
 __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("No Unassigned Tickets", LS.Tr.TranslationEncoding.HtmlEncode)));
// removeEventNotification does the same for tr.eventInfo rows, matched by event id.
// disableEventReminders keeps the reminders entry visible while #eventremindersdiv still has rows.
// Otherwise it hides the badge and panel and repositions the menu arrows. In
// setPositionRightMenuItemArrow, the events arrow is placed at the width of the element before
// #userdetails plus a fixed 109px.
@__w.Write(".<\\/td><\\/tr>\'); \r\n}\r\n\r\nfunction removeEventNotification(eventid) {\r\n    var notific" +
"ation = $(\"#eventreminders table tr.eventInfo[data-id=\'\"+eventid+\"\']\");\r\n    if(notification" +
".length > 0) {\r\n        notification.remove();\r\n        var count = parseInt($(\".eventreminde" +
"rs span\").html());\r\n        $(\".eventreminders span\").html(count - 1);\r\n        if(count - 1" +
" <= 0) {\r\n            disableEventReminders(); \r\n        }\r\n    }\r\n}\r\n        \r\nfunction dis" +
"ableEventReminders() {\r\n   if($(\'#eventremindersdiv table tr\').length > 0) $(\'#eventreminders\'" +
").css(\'visibility\', \'\');\r\n    else {\r\n        $(\'#eventreminders span\').css(\'display\', \'none" +
"\');\r\n        setPositionRightMenuItemArrow();\r\n        $(\'#eventremindersdiv\').hide();\r\n    }" +
"\r\n}\r\n\r\nfunction setPositionRightMenuItemArrow() {\r\n    var userwidth = $(\'#userdetails\').pre" +
"v().width();\r\n    $(\'#eventremindersdiv .rightmenuitemarrow\').css({\'right\': userwidth + 109 + " +
"\'px\'});\r\n    $(\'#notificationsdiv .rightmenuitemarrow\').css({\'right\': userwidth + parseInt(\'");
 // The notifications arrow is offset by 153 − (menu height − 61). A menu height of 61 gives 153px,
 // and 71 gives 143px.
 __w.Write(153-(LS.General.GetMenuHeight()-61));
@__w.Write("\') + \'px\'});\r\n    $(\'#unassignedticketsdiv .rightmenuitemarrow\').css({\'right\' : userw" +
"idth +  parseInt(\'");
 // The unassigned-tickets arrow is offset by 214 − (menu height − 51). A menu height of 61 gives
 // 204, so with a 100px user cell the arrow sits 304px from the right.
 __w.Write(214-(LS.General.GetMenuHeight()-51));
// Unless window.websiteaccess is set, unselected tabs take window.selectedtabcolor and
// selectedtabtext on hover and return to tabcolor and tabtext when the pointer leaves. Changing
// #ttype in the new-ticket form reloads the custom fields for the new type, using
// window.hdticketid, or 0 when that is 0. Links in #singlefollowup do not navigate.
@__w.Write("\') + \'px\'});\r\n}\r\n\r\nif(!window.websiteaccess)\r\n{\r\n    $(document).on(\'mouseover\', \'." +
"notselectedtab a\', function() {\r\n        $(this).parent().css(\'background-color\', window.sele" +
"ctedtabcolor);\r\n        $(this).css(\'color\', window.selectedtabtext);\r\n    });\r\n    $(document" +
").on(\'mouseout\', \'.notselectedtab a\', function() {\r\n        $(this).parent().css(\'background-co" +
"lor\', window.tabcolor);\r\n        $(this).css(\'color\', window.tabtext);\r\n    });\r\n}\r\n\r\n$(documen" +
"t).on(\'change\', \'#newticketfrm #ttype\', function () {\r\n    if(window.hdticketid != 0) {\r\n     " +
"   setCustomFields(window.hdticketid,undefined,$(this).val());\r\n    }else {\r\n        setCusto" +
"mFields(0,undefined,$(this).val());\r\n    }   \r\n});\r\n\r\n$(document).on(\'click\', \'#singlefollowup" +
" a\', function(e) {\r\n    e.preventDefault();\r\n});\r\n");
        }

        /// <summary>
        /// Runs the base initialization first, then applies the response settings and render
        /// delegate from __BuildControlTree, then adds the shared dependency list. The dependency
        /// list exists by this point because the constructor has already run.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Adds the static list built by the first constructor run, so every request's response
            // gets the same dependencies.
            this.AddWrappedFileDependencies(global::ASP.js_helpdesk_master_js_aspx.@__fileDependencies);
            // ValidateInput turns on request validation, so a later read of form, query-string or
            // cookie values that look like markup throws HttpRequestValidationException. The
            // render method reads aa, agent and customheader after this point.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant that does not depend on the instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1889826767;
        }
        
        /// <summary>
        /// Hands the request to the base Page pipeline, which calls FrameworkInitialize and later
        /// renders through the delegate registered there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
