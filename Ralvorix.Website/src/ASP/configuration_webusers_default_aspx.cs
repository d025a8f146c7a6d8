/*
 * Renders the web console's website-access configuration page and wires its controls to AJAX calls
 * against WebUserActions.aspx. The constructor records the page's file dependencies once in static
 * fields, and FrameworkInitialize builds the control tree: it binds the HeadContent and
 * MainContent placeholders of the master page to two render methods. The head render method writes
 * styles and an inline script that posts every change the user makes and redraws the preview from
 * each reply. The main render method writes server and authentication details, access settings,
 * the login-page layout editor, the popup selector and the list of current sessions. It reads
 * state that the base class supplies: config, customlayout, sessions, WebsiteAccess, Protocol and
 * HasCloudConfiguration.
 */
namespace ASP {


using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using Ralvorix.FeatureToggles;
using System.Text;
using System.IO;
using LS.Models;
using LS.Models.InfoBlocks;

/// <summary>
/// Page handler for ~/configuration/WebUsers/Default.aspx. The members read during rendering are
/// not declared here, so they come from the base class. IRequiresSessionState gives each request
/// read-write session state. The element ids written by __RenderContent2 are the ones the script
/// from __RenderContent1 binds to, so an id renamed in one place must be renamed in the other.
/// </summary>
public class configuration_webusers_default_aspx : global::configuration_WebUsers_Default, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

    /// <summary>
    /// The CompiledTemplateBuilder registered for HeadContent calls this. Instead of adding child
    /// controls, it hands rendering of the placeholder's container to __RenderContent1, so the head
    /// markup is written straight to the output when that container renders.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
    }

    /// <summary>
    /// Writes the head section: the colour picker stylesheet and script, page styles, and the
    /// inline script that binds the main content's controls. Each site-relative URL, including
    /// those inside script strings, is formed by writing LS.General.PathPrefix() directly in front
    /// of a relative path. The script calls jQuery, the editable and cleditor plugins and helpers
    /// such as CustomAlert, CustomConfirmdialog, StandardDialog and HighlightObject without
    /// defining them, so they must be present elsewhere on the page.
    /// </summary>
    private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
        __w.Write(LS.General.PathPrefix());
        // Cells of #tsysWebroles other than .lock and .dummy become inline editors that post to
        // WebUserActions.aspx, and the table id serves as the action name. Before a submit, a
        // .netbios value that contains a dot needs the user's confirmation; the first character is
        // dropped first when the field also has class windowslogin. The reply is parsed as JSON,
        // and the cell shows AddedRows[0][0] whether or not Error is set; Emsg is alerted on
        // error. Colour swatches post their id and their colour as hex to the loginlayout action
        // and redraw the preview, and the message editor saves on change.
        __w.Write("js/colorpickerv2.js\"></script>\r\n    <title>Website Access | Configuration</title>\r\n    <style type=\"text/css\">\r\n        #customlayouttbl td {\r\n            border: 1px solid #B6B6B6;\r\n            font-size: 12px;\r\n            padding: 4px 7px;\r\n            text-align: left;\r\n        }\r\n\r\n            #customlayouttbl td td {\r\n                border: none !important;\r\n                padding: 0px;\r\n            }\r\n\r\n        #customlayouttbl td {\r\n            font-weight: bold;\r\n        }\r\n\r\n        .colorSelect {\r\n            cursor: pointer;\r\n            width: 23px\r\n        }\r\n\r\n        #headerbgexample, #footerbgexampl, #loginmessagediv {\r\n            min-width: 100px;\r\n        }\r\n\r\n        .bootstrap-select.btn-group .btn .filter-option {\r\n            line-height: 16px;\r\n        }\r\n        table#serverinfotbl {\r\n            width: 1365px;\r\n        }\r\n        table#serverinfotbl > tbody > tr > td:first-child {\r\n            width: 10%;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        window.tables = new Array();\r\n        $(document).ready(function () {\r\n\r\n            //set menu act\r\n            $(\"#navigationLeft a#webaccess\").addClass(\"active\");\r\n            //Config tables\r\n\r\n            //   window.tables = MakeConfigtablesArray(\"#tsysWebroles\", \"WebUserActions.aspx\");\r\n            $(\"#tsysWebroles tr td:not(.lock, .dummy)\").editable(\"WebUserActions.aspx\",\r\n                {\r\n\r\n                    height: \"16px\",\r\n                    \"submitdata\": function (value, settings) {\r\n\r\n\r\n\r\n\r\n                        //get action\r\n                        var act = $(this).closest(\"table\").attr(\"id\");\r\n\r\n\r\n\r\n                        return GetSubmitJSONrowUn(this, act); //get and return jsonRow data\r\n                    },\r\n                    onerror: function (settings, original, xhr) { CustomAlert(xhr.responseText, \"Error\", \"error\"); },\r\n                    \"select\": true,\r\n                    \"tooltip\": \"Click to edit\",\r\n                    \"onsubmit\": function (settings, original) {\r\n\r\n                        //var input = $(this).children().first();\r\n                        $(this).children().first().attr(\"class\", $(this).parent().attr(\"class\"));\r\n                        $(this).children().first().addClass(\"nospecialsigns\"); //auto add specialsign checking\r\n\r\n                        //Validate !!!\r\n                        $(this).validate();\r\n                        var isValid = $(this).valid();\r\n                        if (!isValid) return false;\r\n\r\n                        var val = $(\".netbios\", this).attr(\"value\") || \"\";\r\n                        var t = val[0] != \".\";\r\n                        if ($(\".netbios\", this).hasClass(\"windowslogin\")) val = val.substr(1, val.length);\r\n                        if (val.indexOf(\".\") != -1) {\r\n\r\n                            settings.onblur = \"ignore\"; //LOST FOCUS FIX\r\n                            var v = confirm(\"A netbiosname normally doesn't contains a '.',\\n\\r are you sure this is correct?\");\r\n                            // var v = Confirmdialog(\"A netbiosname normally doesn't contains a '.',\\n\\r are you sure this is correct?\"); \r\n                            if (!v) isValid = false;\r\n                        }\r\n                        return (isValid);\r\n                    },\r\n                    \"callback\": function (data) {\r\n                        HighlightObject(this); //animate\r\n                    },\r\n                    data: function (data) {\r\n                        return data;\r\n                    },\r\n                    intercept: function (jsondata) {\r\n                        var obj = jQuery.parseJSON(jsondata);\r\n\r\n\r\n                        // do something with obj.status and obj.other\r\n\r\n                        if (!obj.Error) {\r\n                            var v = obj.AddedRows[0][0];\r\n                            return (v);\r\n\r\n                        } else {\r\n\r\n\r\n                            CustomAlert(obj.Emsg, \"Error\", \"error\");\r\n                            return (obj.AddedRows[0][0]);\r\n                        }\r\n                    }\r\n\r\n                });\r\n\r\n            $('.colorSelect').each(function () {\r\n                var dit = $(this);\r\n                initiateColorpicker(dit, function (colpkr) {\r\n                    $.post('");
        __w.Write(LS.General.PathPrefix());
        // GetSubmitJSONrowUn builds a JSON object as text from the edited row. Each td with a
        // non-empty axis attribute, no form inside it and not being the edited cell adds
        // axis:innerHTML, with backslashes doubled and quotes escaped. For example, a cell with
        // axis name that holds a"b adds "name":"a\"b", which $.parseJSON turns back into a"b. Then
        // originalvalue (the edited cell's revert value), row_id when the tr has an id, the value
        // of a checkbox (1 or 0) or select under its title, and action are added. The closing
        // handler disables the port field when HTTPS is unchecked and posts the new state.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: dit.attr('id'), value: rgb2hex(dit.css('backgroundColor')) }, function (data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                        else showCustomLayout(data.AddedRows[0]);\r\n                    });\r\n                });\r\n            });\r\n\r\n            $('#loginmessage').cleditor({\r\n                width: '420px',\r\n                height: '200px',\r\n                controls:\r\n                    \"bold italic underline strikethrough subscript superscript font removeformat | undo redo | \" +\r\n                    \"link unlink | cut copy paste pastetext | source\"\r\n            });\r\n            $(\"#loginmessage\").cleditor().change(function () { changeLoginLayout($(\"#loginmessage\")); });\r\n        });\r\n\r\n\r\n\r\n\r\n        /* This function find closest table row and returns JSON data (td.title:value) */\r\n        function GetSubmitJSONrowUn(from, action) {\r\n\r\n\r\n            //from = this\r\n            //get table Json\r\n            var row = \"\";\r\n            $(from).closest(\"tr\").map(function () {\r\n                return $(this).find('td').map(function () {\r\n                    var title = $(this).attr(\"axis\");\r\n\r\n\r\n                    var v = $(this).html().replace(/\\\\/g, \"\\\\\\\\\"); // replace escape char !!!\r\n                    v = v.replace(/\"/g, '\\\\\"'); // replace \" char !!!\r\n                    //alert(title +\"--\"+$(this).has('form').length);\r\n                    //alert($(from).html());\r\n\r\n                    if ((title != undefined && title != \"\") && $(this).has('form').length == 0 && $(this).index() != $(from).index()) { //IE7 title BUG \"\"\r\n\r\n                        row += '\"' + $.trim(title) + '\":\"' + $.trim(v) + '\",'; //FIX \",,\"\r\n                        return '\"' + $.trim(title) + '\":\"' + $.trim(v) + '\",';\r\n                    }\r\n                }).get();\r\n            }).get();\r\n            //Add original value=>PK issues\r\n            var orv = $.trim(from.revert).replace(/\\\\/g, \"\\\\\\\\\");\r\n            orv = orv.replace(/\"/g, '\\\\\"'); // replace \" char !!!\r\n            row += '\"originalvalue\":\"' + orv + '\",';\r\n\r\n            //addrowid\r\n            var rowid = $(from).closest(\"tr\").attr(\"id\");\r\n            if (rowid != undefined) row += '\"row_id\":\"' + rowid + '\",';\r\n\r\n\r\n            //if is checkbox or select ADD value\r\n            if ($(from).is(\"input:checkbox\")) {\r\n                var value = $(from).prop(\"checked\") ? 1 : 0;\r\n                row += '\"' + $(from).prop(\"title\") + '\":\"' + value + '\",';\r\n            } else if ($(from).is(\"select\")) {\r\n                var value = $(from).val();\r\n                row += '\"' + $(from).prop(\"title\") + '\":\"' + value + '\",';\r\n            }\r\n\r\n            row += '\"action\":\"' + $.trim(action) + '\"}'; //Add action\r\n            var ret = \"{\" + row;\r\n\r\n\r\n\r\n            ret = $.parseJSON(ret);\r\n\r\n            return ret;\r\n        }\r\n\r\n        $(document).on('change', '#enableHttps', function (e) {\r\n            var value = $(this).is(\":checked\");\r\n\r\n            $(\"#httpsPort\").prop(\"disabled\", !value);\r\n            $.post(\"");
        __w.Write(LS.General.PathPrefix());
        // Posts the built-in admin switch to the customlogin action. The handler is bound to
        // #adminlogin, so the test for the id customlogin is false, and adm reduces to '1' or '0'
        // from whether #adminlogin is checked. On error, ex1 and ex3 become fixed messages, any
        // other Emsg is shown as it is, and the box is checked again. An ex2 code raises an
        // informational notice, and when it arrives without Error the change stands.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=\" + value);\r\n        });\r\n\r\n        $(document).on('change', '#adminlogin', function () {\r\n            var element = $(this);\r\n            $.post('");
        __w.Write(LS.General.PathPrefix());
        // Both banner controls call bannerChange, which always posts the pair together. A change
        // to either one therefore saves the current checkbox state as '1' or '0' and the selected
        // file name.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=customlogin', { adm: (element.attr('id') == 'customlogin' && element.prop('checked') ? '1' : ($('#adminlogin').prop('checked') ? '1' : '0')) }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg === 'ex1' ? 'You can\\'t turn this off while being logged in as Built-in admin.' : (data.Emsg === 'ex3' ? 'No other users seem to have website configuration permissions.' : data.Emsg), 'Error', 'error');\r\n                    element.prop('checked', true);\r\n                }\r\n                if (data.Emsg === 'ex2') CustomAlert('No other users seem to have website configuration permissions. Make sure you either add this role to a user <br/> or have got Windows groups or users configured for a role with this permission.', 'Info', 'info');\r\n            });\r\n        });\r\n\r\n        $(document).on('change', '#showbanner', function () { bannerChange($(this)); });\r\n        $(document).on('change', '#banner', function () { bannerChange($(this)); });\r\n        function bannerChange(element) {\r\n            $.post('");
        __w.Write(LS.General.PathPrefix());
        // The preview fetches customdata/<selected file> with GET and shows the returned content
        // in CustomConfirmdialog, passing '2' through unchanged. An empty selection alerts before
        // any request is made, and a failed request alerts 'File not found.'.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=setbanner', { showbanner: ($('#showbanner').prop('checked') ? '1' : '0'), banner: $('#banner').val() }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            });\r\n        }\r\n        $(document).on('click', '#showbannerexample', function (e) {\r\n            e.preventDefault();\r\n            if ($('#banner').val() != '') $.get('");
        __w.Write(LS.General.PathPrefix());
        // Layout fields save when they lose focus. The two height fields are first replaced by
        // parseInt of their text: '40px' becomes 40, and 'abc' gives NaN, which is replaced by 35.
        // changeLoginLayout ignores colorSelect inputs, whose saves go through the colour picker
        // callback. For other fields it shows a warning when a height is above 75 or below 16, so
        // 16 and 75 pass. The warning does not block the post, which sends the field id with the
        // trimmed value or, for checkboxes, the val passed in (1 or 0).
        __w.Write("customdata/' + $('#banner').val(), function (data) {\r\n                CustomConfirmdialog(data, function (conf) {\r\n                }, '2');\r\n            }).fail(function () {\r\n                CustomAlert('File not found.', 'Error', 'error');\r\n            });\r\n            else CustomAlert('No filename filled in.', 'Error', 'error');\r\n        });\r\n        $(document).on('focusout', '#customlayouttbl input[type=\"text\"], #customlayouttbl textarea', function (e) {\r\n            if ($(this).attr('id') === 'loginheaderheight' || $(this).attr('id') === 'loginfooterheight') {\r\n                $(this).val(parseInt($(this).val()));\r\n                if ($(this).val() === 'NaN') $(this).val('35');\r\n            }\r\n            changeLoginLayout($(this));\r\n\r\n        });\r\n        $(document).on('change', '#customlayouttbl select', function (e) {\r\n            changeLoginLayout($(this));\r\n        });\r\n        $(document).on('change', '#customlayouttbl input[type=\"checkbox\"]', function (e) {\r\n            changeLoginLayout($(this), $(this).prop('checked') ? 1 : 0);\r\n        });\r\n        function changeLoginLayout(element, val) {\r\n            if (!element.hasClass('colorSelect')) {\r\n                if (parseInt($('#loginheaderheight').val()) > 75 || parseInt($('#loginheaderheight').val()) < 16) $('#loginheaderheightwarning').show();\r\n                else $('#loginheaderheightwarning').hide();\r\n                if (parseInt($('#loginfooterheight').val()) > 75 || parseInt($('#loginfooterheight').val()) < 16) $('#loginfooterheightwarning').show();\r\n                else $('#loginfooterheightwarning').hide();\r\n                $.post('");
        __w.Write(LS.General.PathPrefix());
        // On success the field is trimmed again and the preview is redrawn from AddedRows[0].
        // Enter (key 13) in a layout input blurs it, which fires the focusout save.
        // showCustomLayout reads a positional row: 0 logo, 1 header height, 2 header image, 3
        // header colour, 4 footer text, 5 footer text colour, 6 footer height, 7 footer image, 8
        // footer colour, 9 message, 10 message colour, and 11, 12 and 13 as '0'-or-other flags for
        // message, header and footer. The server reply must keep that column order.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: element.attr('id'), value: (val === undefined ? element.val().trim() : String(val).trim()) }, function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    else {\r\n                        element.val(element.val().trim());\r\n                        showCustomLayout(data.AddedRows[0]);\r\n                    }\r\n                });\r\n            }\r\n        }\r\n        $(document).on('keyup', '#customlayouttbl input', function (e) {\r\n            if (e.which === 13) $(this).blur();\r\n        });\r\n        function showCustomLayout(row) {\r\n            $('#headerbgexample').parent().html('<div id=\"headerbgexample\" style=\"width: 350px; height: ' + row[1] + 'px; margin-top: 5px; background: ' + (row[2] != '' ? ('url(");
        __w.Write(LS.General.PathPrefix());
        __w.Write("customdata/' + row[2] + ') repeat') : row[3]) + ';\"><img id=\"loginlogoexample\" height=\"' + row[1] + '\" alt=\"\" src=\"");
        __w.Write(LS.General.PathPrefix());
        // Header and footer previews are rebuilt by replacing the parent's HTML. A non-empty image
        // entry gives a repeated background image from customdata, and an empty one falls back to
        // the colour, the same rule the server-side rendering applies.
        __w.Write("customdata/' + row[0] + '\"/></div>');\r\n            $('#footerbgexample').parent().html('<div id=\"footerbgexample\" style=\"padding: 0px 5px; font-weight: normal; line-height: ' + row[6] + 'px; height: ' + row[6] + 'px; margin-top: 5px; background: ' + (row[7] != '' ? ('url(");
        __w.Write(LS.General.PathPrefix());
        // The message position is read from the select, not from the returned row: '2' pins the
        // preview to the bottom and any other value to the top. The #enableHttps handler that
        // follows disables the port field when HTTPS is unchecked, posts true or false in the
        // query string and reveals the notice that a restart is needed.
        __w.Write("customdata/' + row[7] + ') repeat') : row[8]) + '; color: ' + row[5] + ';\">' + row[4] + '</div>');\r\n            $('#loginmessagediv').css({ 'color': row[10], 'max-height': '135px', 'max-width': '250px', 'overflow': 'auto' }).html(row[9]);\r\n            if (row[12] === '0') $('#headerbgexample').hide();\r\n            else $('#headerbgexample').show();\r\n            if (row[13] === '0') $('#footerbgexample').hide();\r\n            else $('#footerbgexample').show();\r\n            if (row[11] === '0') $('#loginmessagediv').hide();\r\n            else $('#loginmessagediv').show();\r\n            if ($('#loginmessageposition').val() === '2') $('#loginmessagediv').css({ 'bottom': '15px', 'top': 'auto' });\r\n            else $('#loginmessagediv').css({ 'bottom': 'auto', 'top': '15px' });\r\n        }\r\n\r\n        $(document).on('change', '#enableHttps', function (e) {\r\n            var value = $(this).is(\":checked\");\r\n\r\n            $(\"#httpsPort\").prop(\"disabled\", !value);\r\n            $.post(\"");
        __w.Write(LS.General.PathPrefix());
        // The port is posted in the query string exactly as typed. Clearing website access first
        // asks for confirmation through CustomConfirmdialog, and a negative answer returns without
        // any request.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=\" + value);\r\n            $('#enableHttpsChange').show();\r\n        });\r\n\r\n        $(document).on('change', '#httpsPort', function (e) {\r\n            var value = $(this).val();\r\n            $.post(\"");
        __w.Write(LS.General.PathPrefix());
        // After confirmation the list is emptied, Clear all is hidden and the 'everyone' label is
        // shown at once, without waiting for the reply. An error reply only raises an alert and
        // does not restore the list.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=changeHttpsPort&value=\" + value);\r\n        });\r\n\r\n        $(document).on('click', '#clearwebsiteaccess', function (e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog('Are you sure you want to give everyone access to the Ralvorix website?', function (data) {\r\n                if (data) {\r\n                    $.post('");
        __w.Write(LS.General.PathPrefix());
        // The edit dialog's reply holds one access entry per AddedRows element, read from its
        // first column. A non-empty list rebuilds the ul, shows Clear all and hides the 'everyone'
        // label. An empty list restores the 'Access to everyone' state, which matches the
        // server-side rendering of the same controls.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess', function (data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    });\r\n                    $('#clearwebsiteaccess').hide();\r\n                    $('#accessuserslist li').remove();\r\n                    $('#webaccesseveryone').show();\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#editwebsiteaccess', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
        __w.Write(LS.General.PathPrefix());
        // Toggling the new menu layout posts '1' or '0' to the toggleui action and reloads the
        // whole page on success, so the page is rendered again under the new setting.
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=changewebsiteaccess', 'Change Website Access', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                else {\r\n                    $('#accessuserslist li').remove();\r\n                    if (data.AddedRows.length > 0) {\r\n                        for (var i = 0; i < data.AddedRows.length; i++) {\r\n                            $('#accessuserslist').append('<li title=\"' + data.AddedRows[i][0] + '\">' + data.AddedRows[i][0] + '</li>');\r\n                        }\r\n                        $('#clearwebsiteaccess').show();\r\n                        $('#webaccesseveryone').hide();\r\n                    }\r\n                    else {\r\n                        $('#clearwebsiteaccess').hide();\r\n                        $('#accessuserslist li').remove();\r\n                        $('#webaccesseveryone').show();\r\n                    }\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('change', '#UiModernization', function () {\r\n            $.post('");
        __w.Write(LS.General.PathPrefix());
        __w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleui', { enabled: $('#UiModernization').prop('checked') ? '1' : '0' }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                else {\r\n                    window.location.reload();\r\n                }\r\n            });\r\n        });\r\n    </script>\r\n");
    }

    /// <summary>
    /// Same hookup as for HeadContent: the MainContent container is rendered by __RenderContent2
    /// instead of by child controls.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
    }

    /// <summary>
    /// Writes the main content in a fixed order: server and authentication information, the
    /// built-in admin switch, protocol and HTTPS rows, the access list, the optional menu-layout
    /// switch, the login layout editor, the popup selector and the session table. It reads
    /// config.Rows[0] and customlayout directly, so both must be loaded before rendering, and
    /// config must contain at least one row.
    /// </summary>
    private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    <div class=\"configbartop\">WebServer Security</div>\r\n    ");

        // The process counts as IIS Express when Strings.InStr of the lower-cased process command
        // line for iisexpress.config does not return -1. This flag picks the server name, both
        // help links and whether the force-HTTPS row appears.
        bool isIISExpress = Strings.InStr(Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1;

        __w.Write("\r\n    <table border=\"0\" cellspacing=\"4\" cellpadding=\"4\" id=\"serverinfotbl\">\r\n    <tbody>\r\n        <tr>\r\n            <td valign=\"top\"><strong>Web server:</strong></td>\r\n            <td class=\"stippel\" valign=\"top\">");
        if (isIISExpress) {
            __w.Write("IIS Express");
        } else {
            // Outside IIS Express the SERVER_SOFTWARE server variable names the server, and it is
            // HTML-encoded before being written.
            __w.Write(HttpUtility.HtmlEncode(Request.ServerVariables["SERVER_SOFTWARE"]));
        }
        __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\"><strong>Authentication:</strong></td>\r\n            <td class=\"stippel\" valign=\"top\">\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                    ");
        // An authenticated request is read as integrated Windows authentication being active;
        // otherwise the console is described as prompting for credentials. The same kind of test
        // decides further down whether the built-in admin and custom login layout sections appear.
        if (Request.IsAuthenticated) {
            __w.Write("\r\n                        <tr>\r\n                            <td valign=\"top\">Integrated  windows authentication</td>\r\n                        </tr>\r\n                    ");
        } else {
            __w.Write("\r\n                        <tr>\r\n                            <td valign=\"top\">Ask  for Windows username and password</td>\r\n                        </tr>\r\n                    ");
        }
        __w.Write("\r\n                    <tr>\r\n                        <td style=\"color: blue;\">\r\n                            <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                            ");

            // Picks the help article: IIS Express first, then full IIS when the lower-cased
            // SERVER_SOFTWARE contains microsoft-iis, then a third article for any other server.
            // The non-Express branch lower-cases SERVER_SOFTWARE directly, so it relies on that
            // variable being present.
            string authenticationLink = string.Empty;
            if (isIISExpress) {
                authenticationLink = "http://www.vendor-docs.example/kb/30/How-to-enable-authentication-for-IIS-Express..html";
            } else {
                authenticationLink = Strings.InStr(Request.ServerVariables["SERVER_SOFTWARE"].ToLowerInvariant(), "microsoft-iis") != -1 ? "http://www.vendor-docs.example/kb/31/How-to-enable-authentication-for-IIS..html" : "http://www.vendor-docs.example/kb/32/How-to-enable-authentication-for-Ultidev..html";
            }
            __w.Write("\r\n                            The web console can be configured to ask for a Windows username and password or to log you in with integrated Windows authentication. <a href=\"");
            __w.Write(authenticationLink);
            __w.Write("\" target=\"_blank\">Learn more</a>\r\n                        </td>\r\n                    </tr>\r\n                    ");
        // Without a cloud configuration, InfoBlock.aspx is run with Server.Execute inside the
        // current request. It gets display=1, the integer value of the Icon display type and the
        // multi-factor authentication block id, and its output is written into the response.
        if (!HasCloudConfiguration) {
            __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
            Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)InfoBlocks.DisplayType.Icon) + "&static=" + StaticInfoBlock.MultiFactorAuthentication.InfoBlockId);
            __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                    ");
        }
        __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
        // Rendered only for unauthenticated requests. The stored adminlogin value goes through
        // ToString and bool.Parse, which accepts True or False in any letter case and throws
        // FormatException on anything else, including the empty string that DBNull gives.
        if (!Request.IsAuthenticated) {
            __w.Write("<tr>\r\n                <td valign=\"top\"><strong>Built-in admin:</strong></td>\r\n                <td class=\"stippel\"  valign=\"top\">\r\n                    <table cellpadding=\"2\" cellspacing=\"0\">\r\n                        <tr>\r\n                            <td valign=\"top\">\r\n                                <input type=\"checkbox\" data-description=\"Allow built-in admin\" id=\"adminlogin\" name=\"adminlogin\" ");
            if (bool.Parse(config.Rows[0]["adminlogin"].ToString())) {
                __w.Write("checked=\"checked\"\r\n                                    ");
            }
            __w.Write(" />\r\n                                <label for=\"adminlogin\">Allow built-in admin</label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td style=\"color: blue;\">\r\n                                <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                                The built-in admin is an account used to set up your initial Ralvorix configuration. For security reasons, it is recommended to disable this admin\r\n                                as soon as possible and to log in with Windows accounts instead. <a href=\"https://www.vendor-docs.example/knowledgebase/built-in-admin-security\" target=\"_blank\">Learn more</a>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        ");
        }

        // A single SSL help link, chosen by the server type, serves both the protocol row and the
        // HTTPS row below.
        string link = isIISExpress
                   ? "https://www.vendor-docs.example/knowledgebase/how-to-configure-ssl-in-iis-express/"
                   : "https://www.vendor-docs.example/knowledgebase/how-to-configure-ssl-in-iis/";

        __w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><strong>Website protocol:\r\n            </strong></td>\r\n            <td class=\"stippel\"  valign=\"top\">\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                    <tr>\r\n                        <td valign=\"top\">");
        __w.Write(Protocol);
        __w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td style=\"color: blue;\">\r\n                            <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                            The web console can be accessed over HTTP or HTTPS. For security reasons, it is recommended to use HTTPS. <a href=\"");
        __w.Write(link);
        __w.Write("\" target=\"_blank\">Learn more</a>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
        // The force-HTTPS switch is rendered only under IIS Express. Its restart notice starts
        // hidden and is revealed by the script after a change. ForceHttps is parsed with
        // bool.Parse, with the same rules as adminlogin.
        if (isIISExpress) {
            __w.Write("\r\n            <tr>\r\n                <td valign=\"top\"><strong>HTTPS:</strong></td>\r\n                <td class=\"stippel\"  valign=\"top\">\r\n                    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        <tr>\r\n                            <td valign=\"top\">\r\n                                <input type=\"checkbox\" id=\"enableHttps\" name=\"enableHttps\" ");
            if (bool.Parse(config.Rows[0]["ForceHttps"].ToString())) {
                __w.Write("checked");
            }
            __w.Write(" />\r\n                                <label for=\"enableHttps\">Force https when configured</label>\r\n                                <label id=\"enableHttpsChange\" style=\"display: none; color: red;\">Changes to this setting require a restart of the IIS Express Service to take effect.</label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td style=\"color: blue;\">\r\n                                <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                                If HTTPS is correctly set up, the web console can be configured to redirect all HTTP traffic to the more secure HTTPS. <a href=\"");
            __w.Write(link);
            __w.Write("\" target=\"_blank\">Learn more</a>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        ");
        }
        __w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><strong>Website access:</strong></td>\r\n            <td class=\"stippel\"  valign=\"top\">\r\n                <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n                            ");
        // WebsiteAccess is a comma-separated list. Only the outer whitespace is trimmed and empty
        // entries are dropped, so " A,,B " gives ["A","B"] while "A, B" gives ["A"," B"]. An empty
        // or all-comma value gives no entries, which means access for everyone.
        string[] accessUsers = WebsiteAccess.Trim().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        __w.Write("\r\n                            <span id=\"webaccesseveryone\" style=\"float: left; ");
        // The label and the Clear all button use opposite tests on the entry count, so exactly one
        // of them starts visible. The script keeps the same pairing after edits.
        if (accessUsers.Length > 0) {
            __w.Write("display: none; ");
        }
        __w.Write("\">Access to everyone</span>\r\n                            <ul style=\"list-style: none; padding: 0px; margin: 0px; float: left; width: 500px; max-height: 350px; overflow-x: hidden; overflow-y: auto;\" id=\"accessuserslist\">\r\n                                ");
        // Each entry is HTML-encoded for both the tooltip and the visible text, so a long entry
        // cut off by the list width can still be read in full.
        foreach (string user in accessUsers) {
            __w.Write("\r\n                                <li title=\"");
            __w.Write(HttpUtility.HtmlEncode(user));
            __w.Write("\">");
            __w.Write(HttpUtility.HtmlEncode(user));
            __w.Write("</li>\r\n                                ");
        }
        __w.Write("\r\n                            </ul>\r\n                            <a href=\"\" class=\"btn\" style=\"float: left; margin-left: 10px;\" id=\"editwebsiteaccess\">\r\n                                <img width=\"14\" height=\"14\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/page_white_world.png\">&nbsp;Edit</a>\r\n                            <a href=\"\" class=\"btn\" style=\"float: left; margin-left: 10px; ");
        if(accessUsers.Length == 0) {
            __w.Write("display: none; ");
        }
        __w.Write("\" id=\"clearwebsiteaccess\">\r\n                                <img width=\"14\" height=\"14\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/red_cross.png\">&nbsp;Clear all</a>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td style=\"color: blue;\">\r\n                            <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                            By default, all Windows accounts can access the web console with minimal permissions, i.e. as a helpdesk user.\r\n                            Submit Windows user groups here to limit web console access. <a href=\"https://www.vendor-docs.example/knowledgebase/restricting-access-to-the-web-console/\" target=\"_blank\">Learn more</a>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\"><strong>Reset settings:</strong></td>\r\n            <td style=\"color: blue;\" valign=\"top\">\r\n                <img src=\"../../images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                Should you lock yourself out of the web console, run the ResetWebUserRoles tool in the Ralvorix\\Tools folder on your Ralvorix server to reset console access. \r\n                <a href=\"https://www.vendor-docs.example/knowledgebase/locked-out-of-the-web-console/\" target=\"_blank\">Learn more</a>\r\n            </td>\r\n        </tr>\r\n    </tbody>\r\n    </table>\r\n\r\n    ");
        // The general layout section is rendered only when the UiModernization feature toggle is
        // on. Its checkbox drives the toggleui call in the head script.
        if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsUiModernizationEnabled) {
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <div class=\"configbar\">General layout</div>\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <input type=\"checkbox\" id=\"UiModernization\" name=\"UiModernization\" style=\"margin-top: 0px;\" ");
            // The box is checked when Utils.FixDbNull<bool> applied to the stored UiModernization
            // value yields true.
            if (Utils.FixDbNull<bool>(customlayout["UiModernization"])) {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />\r\n                </td>\r\n                <td valign=\"top\">\r\n                    <label for=\"UiModernization\">Enable the new menu layout</label>\r\n                    <div style=\"color: blue;\">\r\n                        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-top: 5px;\" />\r\n                        The new menu layout is set for all users except users without access to Asset Management (like helpdesk users).\r\n                        <a href=\"https://www.vendor-docs.example/knowledgebase/old-new-ui/\" target=\"_blank\">Learn more</a>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }

        // The custom login layout editor is rendered only when the current user identity is not
        // authenticated, the same case in which the built-in admin row appears. The head script's
        // layout handlers find nothing to bind otherwise.
        if (!HttpContext.Current.User.Identity.IsAuthenticated) {
            __w.Write("\r\n    <div class=\"configbar\">Custom login page layout</div>\r\n    <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n    <span style=\"color: #3300FF\">Images are located, and can be put in <b>Program Files (x86)\\Ralvorix\\Website\\customdata</b>.</span><br />\r\n    <br />\r\n    <table id=\"customlayouttbl\" style=\"border: 1px solid #B6B6B6; box-shadow: #888888 0 1px 2px; border-collapse: collapse;\">\r\n        <tr>\r\n            <td valign=\"top\" style=\"border-bottom: none;\">\r\n                <label>Header</label></td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255);\">\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"checkbox\" data-description=\"Show header\" id=\"showloginheader\" name=\"showloginheader\" ");
            // The (bool) cast unboxes the stored value, so a DBNull or non-boolean value throws
            // InvalidCastException. The same field decides both the checkbox state and whether the
            // header preview starts hidden.
            if ((bool)customlayout["showloginheader"]) {
                __w.Write("checked=\"checked\"\r\n                                ");
            }
            __w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                            <label for=\"showloginheader\">Show header</label></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n            <td valign=\"top\" rowspan=\"6\" style=\"min-width: 350px;\">\r\n                <div id=\"headerbgexample\" style=\"");
            if (!(bool)customlayout["showloginheader"]) {
                __w.Write("display: none; ");
            }
            __w.Write("width: 350px; height: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            __w.Write("px; margin-top: 5px; background: ");
            // A non-empty header image gives a repeated background image from customdata, and an
            // empty one falls back to the header colour. showCustomLayout in the head script
            // applies the same rule, so the two must change together.
            if (customlayout["loginheaderimg"].ToString() != "") {
                __w.Write(" url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("customdata/");
                // The image name is URL-encoded inside url(...), while the colour branch and the
                // text fields use HTML encoding.
                __w.Write(HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString()));
                __w.Write(") repeat");
            } else {
                __w.Write(HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
            }
            __w.Write(";\">\r\n                    <img id=\"loginlogoexample\" height=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            __w.Write("\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("customdata/");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginlogo"]));
            __w.Write("\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td valign=\"top\" style=\"border-bottom: none; border-right: none;\">\r\n                <label>Logo</label></td>\r\n            <td valign=\"top\" style=\"border-bottom: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"stylish\" type=\"text\" id=\"loginlogo\" name=\"loginlogo\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginlogo"]));
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginheaderheight\">Height (px)</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"width: 120px; float: left;\" class=\"stylish\" type=\"text\" id=\"loginheaderheight\" name=\"loginheaderheight\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            __w.Write("\" />\r\n                <span style=\"margin-left: 5px; display: none; float: left; margin-top: 5px;\" id=\"loginheaderheightwarning\" class=\"error\">Value has to be between 16 and 75.</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginheaderimg\">Image</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"stylish\" type=\"text\" id=\"loginheaderimg\" name=\"loginheaderimg\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderimg"]));
            // Colour inputs get no value attribute. The stored colour is carried only as their
            // background-color, which the colour picker script reads back through
            // css('backgroundColor') and rgb2hex when it saves.
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label style=\"font-style: italic\">or</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\"></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginheadercolor\">Color</label></td>\r\n            <td style=\"border-top: none; border-left: none;\">\r\n                <input style=\"background-color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
            __w.Write("\" class=\" stylish colorSelect\" type=\"text\" id=\"loginheadercolor\" name=\"loginheadercolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\" style=\"border-bottom: none;\">\r\n                <label>Footer</label></td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255);\">\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"checkbox\" data-description=\"Show footer\" id=\"showloginfooter\" name=\"showloginfooter\" ");
            // The footer checkbox and the footer preview's visibility both come from
            // showloginfooter, with the same unboxing rule as the header.
            if ((bool)customlayout["showloginfooter"]) {
                __w.Write("checked=\"checked\"\r\n                                ");
            }
            __w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                            <label for=\"showloginfooter\">Show footer</label></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n            <td valign=\"top\" rowspan=\"7\">\r\n                <div id=\"footerbgexample\" style=\"");
            if (!(bool)customlayout["showloginfooter"]) {
                __w.Write("display: none; ");
            }
            __w.Write("padding: 0px 5px; font-weight: normal; line-height: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            __w.Write("px; height: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            __w.Write("px; margin-top: 5px; background: ");
            // Same choice between image and colour as for the header: a non-empty footer image
            // wins, otherwise the footer colour is used.
            if (customlayout["loginfooterimg"].ToString() != "") {
                __w.Write("url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("customdata/");
                __w.Write(HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()));
                __w.Write(") repeat");
            } else {
                __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
            }
            __w.Write("; color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]));
            __w.Write(";\">");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertext"]));
            __w.Write("</div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-right: none;\">\r\n                <label for=\"loginfootertext\">Text</label></td>\r\n            <td style=\"border-bottom: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"stylish\" type=\"text\" id=\"loginfootertext\" name=\"loginfootertext\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertext"]));
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginfootertextcolor\">Text color</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"background-color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]));
            __w.Write(";\" class=\"stylish colorSelect\" type=\"text\" id=\"loginfootertextcolor\" name=\"loginfootertextcolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginfooterheight\">Height (px)</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"width: 120px; float: left;\" class=\"stylish\" type=\"text\" id=\"loginfooterheight\" name=\"loginfooterheight\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            __w.Write("\" />\r\n                <span style=\"margin-left: 5px; display: none; float: left; margin-top: 5px;\" id=\"loginfooterheightwarning\" class=\"error\">Value has to be between 16 and 75.</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginfooterimg\">Image</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"stylish\" type=\"text\" id=\"loginfooterimg\" name=\"loginfooterimg\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterimg"]));
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label style=\"font-style: italic\">or</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\"></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-top: none;\"></td>\r\n            <td style=\"border-top: none; border-right: none;\">\r\n                <label for=\"loginfootercolor\">Color</label></td>\r\n            <td style=\"border-top: none; border-left: none;\">\r\n                <input style=\"background-color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
            __w.Write("\" class=\"colorSelect stylish\" type=\"text\" id=\"loginfootercolor\" name=\"loginfootercolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none;\" valign=\"top\">\r\n                <label>Message</label></td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255);\">\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"checkbox\" data-description=\"Show message\" id=\"showloginmessage\" name=\"showloginmessage\" ");
            // The showloginmessage flag sets the checkbox and decides whether the message preview
            // starts hidden; the script later redraws it from flag 11 of the reply.
            if ((bool)customlayout["showloginmessage"]) {
                __w.Write("checked=\"checked\"\r\n                                ");
            }
            __w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                            <label for=\"showloginmessage\">Show message</label></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n            <td rowspan=\"4\" valign=\"top\" style=\"background-color: #6D6D6D; position: relative;\">\r\n                <div id=\"loginmessagediv\" style=\"");
            if (!(bool)customlayout["showloginmessage"]) {
                __w.Write("display: none; ");
            }
            __w.Write("font-weight: normal; padding: 15px; max-width: 500px; color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
            __w.Write("; background-color: #fff; border: 1px solid #555; box-shadow: #333333 0px 2px 7px; border-radius: 3px; text-align: center; position: absolute; right: 45px; ");
            // A stored position of "2" anchors the preview at the bottom and any other value at
            // the top, the same rule the script applies when the select changes.
            __w.Write(customlayout["loginmessageposition"].ToString() == "2" ? "bottom: 15px;" : "top: 15px;");
            __w.Write("\">\r\n                    ");
            __w.Write(customlayout["loginmessage"]);
            __w.Write("\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-right: none;\" valign=\"top\">\r\n                <label for=\"loginmessage\">Text</label></td>\r\n            <td style=\"border-bottom: none; border-left: none;\">\r\n                <textarea style=\"width: 279px;\" class=\"stylish\" id=\"loginmessage\" name=\"loginmessage\" rows=\"5\" cols=\"46\">");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginmessage"]));
            __w.Write("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"loginmessagecolor\">Text color</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-left: none;\">\r\n                <input style=\"background-color: ");
            __w.Write(HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
            __w.Write("\" class=\"stylish colorSelect\" type=\"text\" id=\"loginmessagecolor\" name=\"loginmessagecolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-top: none;\"></td>\r\n            <td style=\"border-top: none; border-right: none;\">\r\n                <label for=\"loginmessageposition\">Position</label></td>\r\n            <td style=\"border-top: none; border-left: none;\">\r\n                <select id=\"loginmessageposition\" name=\"loginmessageposition\" style=\"width: 424px;\" class=\"stylish\">\r\n                    <option value=\"1\" ");
            // Option values 1 and 2 are what the layout save posts. A stored value that is neither
            // marks no option as selected, so the browser shows the first one, Top.
            if (customlayout["loginmessageposition"].ToString() == "1") {
                __w.Write("selected=\"selected\"\r\n                        ");
            }
            __w.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/document-hf-select.png'>&nbsp;Top\">Top</option>\r\n                    <option value=\"2\" ");
            if (customlayout["loginmessageposition"].ToString() == "2") {
                __w.Write("selected=\"selected\"\r\n                        ");
            }
            __w.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/document-hf-select-footer.png'>&nbsp;Bottom\">Bottom</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");
        }
        // The popup message section is rendered in both authentication modes, outside the login
        // layout condition.
        __w.Write("\r\n\r\n    <br class=\"clear\" />\r\n    <div class=\"configbar\">Login popup message</div>\r\n    <img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n    <span style=\"color: #3300FF\">The login popup message should be put in <b>Program Files (x86)\\Ralvorix\\Website\\customdata</b>.</span><br />\r\n    <br />\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <input type=\"checkbox\" data-description=\"Show this page when a user enters the website\" id=\"showbanner\" name=\"showbanner\" ");
        // The showbanner value is parsed with bool.Parse and throws FormatException unless it
        // reads True or False.
        if (bool.Parse(config.Rows[0]["showbanner"].ToString())) {
            __w.Write("checked=\"checked\"\r\n                    ");
        }
        __w.Write(" /></td>\r\n            <td>\r\n                <label for=\"showbanner\">Show this page when a user enters the website:</label></td>\r\n            <td>\r\n                ");

            // Lists the files under customdata in the application root whose names end in .aspx or
            // .html. EndsWith is case-sensitive here, so a file such as PAGE.HTML is not offered.
            // Directory.GetFiles throws if the customdata folder is missing.
            IEnumerable<string> banners = Directory.GetFiles(HttpContext.Current.Server.MapPath("~/") + "customdata", "*.*").Where(s => s.EndsWith(".aspx") || s.EndsWith(".html"));
            __w.Write("\r\n                <select id=\"banner\" name=\"banner\">\r\n                    <option value=\"\">None selected...</option>\r\n                    ");
            foreach (string banner in banners) {
                // Only the file name after the last backslash becomes the option. For example,
                // C:\site\customdata\welcome.html splits into four parts, and index 3 gives
                // welcome.html.
                if (banner != "") {
                    string[] b = banner.Split('\\');
                    string banner1 = b[banner.Split('\\').Length - 1];

                    __w.Write("\r\n                    <option value=\"");
                    __w.Write(banner1);
                    __w.Write("\" ");
                    // The stored banner is preselected by exact, case-sensitive comparison with
                    // the file name. A stored name with no matching file leaves 'None selected...'
                    // showing.
                    if (banner1 == config.Rows[0]["banner"].ToString()) {
                        __w.Write("selected=\"selected\"\r\n                        ");
                    }
                    __w.Write(">");
                    __w.Write(banner1);
                    __w.Write("</option>\r\n                    ");
                }
            }
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <br class=\"clear\" />\r\n    <a href=\"#\" id=\"showbannerexample\" class=\"btn\">Preview message</a>\r\n    <br class=\"clear\" />\r\n    <br />\r\n    <div class=\"configbar\">Current Logged on Users</div>\r\n\r\n    <table id=\"loggedonusers\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th class=\"dummy\"></th>\r\n                <th>&nbsp;</th>\r\n                <th>Displayname</th>\r\n                <th>IP Address</th>\r\n                <th>User role permissions</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

            // One row per entry in sessions; the key is not used. The tooltip lists the Windows
            // groups one per line, indented with a tab: groups A and B give "Windows groups:
            // \n\tA\n\tB\n", which is HTML-encoded where it is written.
            foreach (KeyValuePair<string, WebUser> session in sessions) {
                string groups = "Windows groups: \n";
                foreach (string group in session.Value.WindowsGroups) {
                    groups = groups + "\t" + group + "\n";
                }

                __w.Write("\r\n            <tr>\r\n                <td class=\"dummy\"></td>\r\n                <td class=\"lock\">\r\n                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user-white.png\" width=\"16\" height=\"16\" title=\"");
                __w.Write(HttpUtility.HtmlEncode(groups));
                __w.Write("\" /></td>\r\n                <td class=\"lock\">\r\n                    ");
                // A session whose domain is ".." and whose user name is "Unauthenticated" is shown
                // as the built-in admin without a link. Every other session links to User.aspx
                // with the URL-encoded name and domain.
                if (!((session.Value.UserDomain == "..") && (session.Value.UserName == "Unauthenticated"))) {
                    __w.Write("\r\n                    <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("User.aspx?username=");
                    __w.Write(HttpUtility.UrlEncode(session.Value.UserName));
                    __w.Write("&userdomain=");
                    __w.Write(HttpUtility.UrlEncode(session.Value.UserDomain));
                    // The rel value has the form u||domain||name and is read by whatever script
                    // handles the popup class.
                    __w.Write("\" class=\"popup\" rel=\"u||");
                    __w.Write(HttpUtility.UrlEncode(session.Value.UserDomain));
                    __w.Write("||");
                    __w.Write(HttpUtility.UrlEncode(session.Value.UserName));
                    __w.Write("\" style=\"color: #0084B4;\" title=\"");
                    __w.Write(HttpUtility.HtmlEncode(groups));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(session.Value.Displayname));
                    __w.Write("</a>\r\n                    ");
                } else {
                    __w.Write("\r\n                    <span>Built-in Admin</span>\r\n                    ");
                }
                __w.Write("\r\n                </td>\r\n                <td class=\"lock\">");
                __w.Write(HttpUtility.HtmlEncode(session.Value.IP));
                __w.Write("</td>\r\n                ");

                // Role descriptions are joined with ", ", and trailing spaces and commas are then
                // trimmed: roles A and B give "A, B, " and then "A, B", and no roles give an empty
                // cell. TrimEnd also removes any commas or spaces at the end of the last
                // description itself.
                StringBuilder rolesList = new StringBuilder();
                foreach (Permission role in session.Value.WebRoles) {
                    rolesList.Append(WebUser.GetPermissionDescription(role) + ", ");
                }

                __w.Write("\r\n\r\n                <td class=\"lock\" style=\"max-width: 1000px; overflow: hidden; text-overflow: ellipsis\" title=\"");
                __w.Write(rolesList.ToString().TrimEnd(new[] { ' ', ',' }));
                __w.Write("\">\r\n                    ");
                __w.Write(HttpUtility.HtmlEncode(rolesList.ToString().TrimEnd(new[] { ' ', ',' })));
                __w.Write("\r\n                </td>\r\n\r\n            </tr>\r\n            ");
            }
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
        }
    #line hidden
#pragma warning disable 1591

	/// <summary>
	/// Sets the page properties before the content is built: the Config.master master page, UTF-8
	/// responses, view state and event validation off, and the culture applied. It then registers
	/// the two content templates.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	private void __BuildControlTree(configuration_webusers_default_aspx __ctrl) {

		this.Title = @"";
		this.MasterPageFile = @"~/configuration/Config.master";
		this.ResponseEncoding = "utf-8";
		this.EnableViewState = false;
		this.EnableEventValidation = false;
		this.InitializeCulture();

		BuildTemplateMethod __BuildContentMethod;

		__BuildContentMethod = __BuildControlContent1;
		// The content names must match ContentPlaceHolder ids in the master page chain, or the
		// templates are not used.
		AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(__BuildContentMethod));

		__BuildContentMethod = __BuildControlContent2;
		AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(__BuildContentMethod));

        // Adds two newline literals as direct children of the page.
        IParserAccessor __parser = ((IParserAccessor)(__ctrl));
		__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

		__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

	}

    #line default
#pragma warning restore 1591

    /// <summary>
    /// Builds the control tree and then registers the file dependencies gathered by the
    /// constructor. The call to Request.ValidateInput comes last, so later reads of form, query
    /// string and cookie values are checked by request validation.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        __BuildControlTree(this);
        AddWrappedFileDependencies(__fileDependencies);
        this.Request.ValidateInput();
    }

    /// <summary>
    /// Returns a fixed number for this page type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        return -1802559874;
    }

    /// <summary>
    /// Passes the request straight to the base page pipeline.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }

    /// <summary>
    /// Set once the first instance has filled __fileDependencies. It is shared by every instance,
    /// so the dependency list is built only on first construction.
    /// </summary>
    private static bool @__initialized;

    /// <summary>
    /// The wrapped dependency list that the constructor stores and FrameworkInitialize registers
    /// for each instance.
    /// </summary>
    private static object @__fileDependencies;

    /// <summary>
    /// Sets the page's virtual path on every instance. On first construction it builds the list of
    /// five dependencies: the page, the two master pages, the main master's code file and this
    /// page's code file.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public configuration_webusers_default_aspx() {
        string[] dependencies;
        this.AppRelativeVirtualPath = "~/configuration/WebUsers/Default.aspx";
        if ((global::ASP.configuration_webusers_default_aspx.@__initialized == false)) {
            dependencies = new string[5];
            dependencies[0] = "~/configuration/WebUsers/Default.aspx";
            dependencies[1] = "~/configuration/Config.master";
            dependencies[2] = "~/main.master";
            dependencies[3] = "~/main.master.cs";
            dependencies[4] = "~/configuration/WebUsers/Default.aspx.cs";
            global::ASP.configuration_webusers_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            global::ASP.configuration_webusers_default_aspx.@__initialized = true;
        }
    }
}


}
