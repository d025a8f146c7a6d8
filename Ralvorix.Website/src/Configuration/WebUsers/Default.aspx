<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="configuration_WebUsers_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <link rel="stylesheet" media="screen" type="text/css" href="<%: LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
    <script type="text/javascript" src="<%: LS.General.PathPrefix() %>js/colorpickerv2.js"></script>
    <title>Website Access | Configuration</title>
    <style type="text/css">
        #customlayouttbl td
        {
            border: 1px solid #B6B6B6;
            font-size: 12px;
            padding: 4px 7px;
            text-align: left;
        }

            #customlayouttbl td td
            {
                border: none !important;
                padding: 0px;
            }

        #customlayouttbl td
        {
            font-weight: bold;
        }

        .colorSelect
        {
            cursor: pointer;
            width: 23px
        }

        #headerbgexample, #footerbgexampl, #loginmessagediv
        {
            min-width: 100px;
        }

        .bootstrap-select.btn-group .btn .filter-option
        {
            line-height: 16px;
        }
        table#serverinfotbl
        {
            width:1365px;
        }
        table#serverinfotbl tr td:first-child
        {
            width: 10%;
        }
    </style>
    <script type="text/javascript">
		window.tables = new Array();
        $(document).ready(function () {

            //set menu act
            $("#navigationLeft a#webaccess").addClass("active");
            //Config tables

            $("#tsysWebroles tr td:not(.lock, .dummy)").editable("WebUserActions.aspx",
                {

                    height: "16px",
                    "submitdata": function (value, settings) {




                        //get action
                        var act = $(this).closest("table").attr("id");




                        return GetSubmitJSONrowUn(this, act); //get and return jsonRow data
                    },
                    onerror: function (settings, original, xhr) { CustomAlert(xhr.responseText, "Error", "error"); },
                    "select": true,
                    "tooltip": "Click to edit",
                    "onsubmit": function (settings, original) {

                        $(this).children().first().attr("class", $(this).parent().attr("class"));
                        $(this).children().first().addClass("nospecialsigns"); //auto add specialsign checking

                        //Validate !!!
                        $(this).validate();
                        var isValid = $(this).valid();
                        if (!isValid) return false;

                        var val = $(".netbios", this).attr("value") || "";
                        if ($(".netbios", this).hasClass("windowslogin")) val = val.substr(1, val.length);
                        if (val.indexOf(".") != -1) {

                            settings.onblur = "ignore"; //LOST FOCUS FIX
                            var v = confirm("A netbiosname normally doesn't contains a '.',\n\r are you sure this is correct?");
                            if (!v) isValid = false;
                        }
                        return (isValid);
                    },
                    "callback": function (data) {
                        HighlightObject(this); //animate
                    },
                    data: function (data) {
                        return data;
                    },
                    intercept: function (jsondata) {
                        var obj = jQuery.parseJSON(jsondata);


                        if (!obj.Error) {
                            var v = obj.AddedRows[0][0];
                            return (v);

                        } else {


                            CustomAlert(obj.Emsg, "Error", "error");
                            return (obj.AddedRows[0][0]);
                        }
                    }

                });

            $('.colorSelect').each(function () {
                var dit = $(this);
                initiateColorpicker(dit, function (colpkr) {
                    $.post('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: dit.attr('id'), value: rgb2hex(dit.css('backgroundColor')) }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                        else showCustomLayout(data.AddedRows[0]);
                    });
                });
            })

            $('#banner').selectpicker(
                {
                    showIcon: true
                });

            $('#loginmessage').cleditor({
                width: '420px',
                height: '200px',
                controls:
                    "bold italic underline strikethrough subscript superscript font removeformat | undo redo | " +
                    "link unlink | cut copy paste pastetext | source"
            });
            $("#loginmessage").cleditor().change(function () { changeLoginLayout($("#loginmessage")); });

            $('#loginmessageposition').selectpicker({ width: '120px', showIcon: true });
        })




        /* This function find closest table row and returns JSON data (td.title:value) */
        function GetSubmitJSONrowUn(from, action) {


            //from = this
            //get table Json
            var row = "";
            $(from).closest("tr").map(function () {
                return $(this).find('td').map(function () {
                    var title = $(this).attr("axis");


                    var v = $(this).html().replace(/\\/g, "\\\\"); // replace escape char !!!
                    v = v.replace(/"/g, '\\"'); // replace " char !!!

                    if ((title != undefined && title != "") && $(this).has('form').length == 0 && $(this).index() != $(from).index()) { //IE7 title BUG ""

                        row += '"' + $.trim(title) + '":"' + $.trim(v) + '",';
                        return '"' + $.trim(title) + '":"' + $.trim(v) + '",';
                    }
                }).get();
            }).get();
            //Add original value=>PK issues
            var orv = $.trim(from.revert).replace(/\\/g, "\\\\");
            orv = orv.replace(/"/g, '\\"'); // replace " char !!!
            row += '"originalvalue":"' + orv + '",';

            //addrowid
            var rowid = $(from).closest("tr").attr("id");
            if (rowid != undefined) row += '"row_id":"' + rowid + '",';


            //if is checkbox or select ADD value
            if ($(from).is("input:checkbox")) {
                var value = $(from).prop("checked") ? 1 : 0;
                row += '"' + $(from).prop("title") + '":"' + value + '",';
            } else if ($(from).is("select")) {
                var value = $(from).val();
                row += '"' + $(from).prop("title") + '":"' + value + '",';
            }

            row += '"action":"' + $.trim(action) + '"}'; //Add action
            var ret = "{" + row;



            ret = $.parseJSON(ret);

            return ret;
        }

        $(document).on('change', '#enableHttps', function (e) {
            var value = $(this).is(":checked");

            $("#httpsPort").prop("disabled", !value);
            $.post("<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=" + value);
        });

        $(document).on('change', '#adminlogin', function () {
            var element = $(this);
            $.post('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=customlogin', { adm: (element.attr('id') == 'customlogin' && element.prop('checked') ? '1' : ($('#adminlogin').prop('checked') ? '1' : '0')) }, function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg === 'ex1' ? 'You can\'t turn this off while being logged in as Built-in admin.' : (data.Emsg === 'ex3' ? 'No other users seem to have website configuration permissions.' : data.Emsg), 'Error', 'error');
                    element.prop('checked', true);
                }
                if (data.Emsg === 'ex2') CustomAlert('No other users seem to have website configuration permissions. Make sure you either add this role to a user <br/> or have got Windows groups or users configured for a role with this permission.', 'Info', 'info');
            });
        })

        $(document).on('change', '#showbanner', function () { bannerChange($(this)); });
        $(document).on('change', '#banner', function () { bannerChange($(this)); });
        function bannerChange(element) {
            $.post('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=setbanner', { showbanner: ($('#showbanner').prop('checked') ? '1' : '0'), banner: $('#banner').val() }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            });
        }
        $(document).on('click', '#showbannerexample', function (e) {
            e.preventDefault();
            if ($('#banner').val() != '') $.get('<%: LS.General.PathPrefix() %>customdata/' + $('#banner').val(), function (data) {
                CustomConfirmdialog(data, function (conf) {
                }, '2');
            }).fail(function () {
                CustomAlert('File not found.', 'Error', 'error');
            });
            else CustomAlert('No filename filled in.', 'Error', 'error');
        });
        $(document).on('focusout', '#customlayouttbl input[type="text"], #customlayouttbl textarea', function (e) {
            if ($(this).attr('id') === 'loginheaderheight' || $(this).attr('id') === 'loginfooterheight') {
                $(this).val(parseInt($(this).val()));
                if ($(this).val() === 'NaN') $(this).val('35');
            }
            changeLoginLayout($(this));
            
        });
        $(document).on('change', '#customlayouttbl select', function (e) {
            changeLoginLayout($(this));
        });
        $(document).on('change', '#customlayouttbl input[type="checkbox"]', function (e) {
            changeLoginLayout($(this), $(this).prop('checked') ? 1 : 0);
        });
        function changeLoginLayout(element,val) {
            if (!element.hasClass('colorSelect')) {
                if (parseInt($('#loginheaderheight').val()) > 75 || parseInt($('#loginheaderheight').val()) < 16) $('#loginheaderheightwarning').show();
                else $('#loginheaderheightwarning').hide();
                if (parseInt($('#loginfooterheight').val()) > 75 || parseInt($('#loginfooterheight').val()) < 16) $('#loginfooterheightwarning').show();
                else $('#loginfooterheightwarning').hide();
                $.post('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: element.attr('id'), value: (val === undefined ? element.val().trim() : String(val).trim()) }, function (data) {
                    data = JSON.parse(data);
                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    else {
                        element.val(element.val().trim());
                        showCustomLayout(data.AddedRows[0]);
                    }
                });
            }
        }
        $(document).on('keyup', '#customlayouttbl input', function (e) {
            if (e.which === 13) $(this).blur();
        });
        function showCustomLayout(row) {
            $('#headerbgexample').parent().html('<div id="headerbgexample" style="width: 350px; height: ' + row[1] + 'px; margin-top: 5px; background: ' + (row[2] != '' ? ('url(<%: LS.General.PathPrefix() %>customdata/' + row[2] + ') repeat') : row[3]) + ';"><img id="loginlogoexample" height="' + row[1] + '" alt="" src="<%: LS.General.PathPrefix() %>customdata/' + row[0] + '"/></div>');
            $('#footerbgexample').parent().html('<div id="footerbgexample" style="padding: 0px 5px; font-weight: normal; line-height: ' + row[6] + 'px; height: ' + row[6] + 'px; margin-top: 5px; background: ' + (row[7] != '' ? ('url(<%: LS.General.PathPrefix() %>customdata/' + row[7] + ') repeat') : row[8]) + '; color: ' + row[5] + ';">' + row[4] + '</div>');
            $('#loginmessagediv').css({ 'color': row[10], 'max-height': '135px', 'max-width': '250px', 'overflow': 'auto' }).html(row[9]);
            if (row[12] === '0') $('#headerbgexample').hide();
            else $('#headerbgexample').show();
            if (row[13] === '0') $('#footerbgexample').hide();
            else $('#footerbgexample').show();
            if (row[11] === '0') $('#loginmessagediv').hide();
            else $('#loginmessagediv').show();
            if ($('#loginmessageposition').val() === '2') $('#loginmessagediv').css({ 'bottom': '15px', 'top': 'auto' });
            else $('#loginmessagediv').css({ 'bottom': 'auto', 'top': '15px' });
        }

        $(document).on('change', '#enableHttps', function (e) {
            var value = $(this).is(":checked");

            $("#httpsPort").prop("disabled", !value);
            $.post("<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=" + value);
            $('#enableHttpsChange').show();
        });

        $(document).on('change', '#httpsPort', function (e) {
            var value = $(this).val();
            $.post("<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=changeHttpsPort&value=" + value);
        });
       
        $(document).on('click', '#clearwebsiteaccess', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to give everyone access to the Ralvorix website?', function (data) {
                if (data) {
                    $.post('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess', function (data) {
                        data = JSON.parse(data);
                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    });
                    $('#clearwebsiteaccess').hide();
                    $('#accessuserslist li').remove();
                    $('#webaccesseveryone').show();
                }
                else return false;
            })
        })

        $(document).on('click', '#editwebsiteaccess', function (e) {
            e.preventDefault();
            StandardDialog('<%: LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=changewebsiteaccess', 'Change Website Access', function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                else {
                    $('#accessuserslist li').remove();
                    if (data.AddedRows.length > 0) {
                        for (var i = 0; i < data.AddedRows.length; i++) {
                            $('#accessuserslist').append('<li title="' + data.AddedRows[i][0] + '">' + data.AddedRows[i][0] + '</li>');
                        }
                        $('#clearwebsiteaccess').show();
                        $('#webaccesseveryone').hide();
                    }
                    else {
                        $('#clearwebsiteaccess').hide();
                        $('#accessuserslist li').remove();
                        $('#webaccesseveryone').show();
                    }
                }
            });
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    <div class="configbartop">WebServer Security</div>
    <% bool IsIISExpress = LS.Strings.InStr(Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1; %>
    <table border="0" cellspacing="4" cellpadding="4" id="serverinfotbl" >
        <tr>
            <td valign="top"><strong>Web server:</strong></td>
            <td class="stippel" valign="top">
				<% if (IsIISExpress) { %>IIS Express<% } else { %><%: Request.ServerVariables["SERVER_SOFTWARE"] %><% } %>
            </td>
        </tr>
        <tr>
            <td valign="top"><strong>Authentication:</strong></td>
            <td class="stippel" valign="top">
                <table border="0" cellspacing="0" cellpadding="2">
                    <% 
                    if (Request.IsAuthenticated)
                    { %>
                        <tr>
                            <td valign="top">Integrated  windows authentication</td>
                        </tr>
                    <% }
                    else
                    { %>
                        <tr>
                            <td valign="top">Ask  for Windows username and password</td>
                        </tr>
                    <% } %>
                    <tr>
                        <td style="color: blue;">
                            <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                            The web console can be configured to ask for a Windows username and password or to log you in with integrated Windows authentication. <%
                                string auth_url = string.Empty;
                                if (IsIISExpress)
                                { auth_url = "http://docs.example/kb/30/How-to-enable-authentication-for-IIS-Express..html"; }
                                else
                                { auth_url = LS.Strings.InStr(Request.ServerVariables["SERVER_SOFTWARE"].ToLowerInvariant(),"microsoft-iis") != -1 ? "http://docs.example/kb/31/How-to-enable-authentication-for-IIS..html" : "http://docs.example/kb/32/How-to-enable-authentication-for-Ultidev..html"; }  %><a href="<%=auth_url%>" target="_blank">Learn more</a></td>
                    </tr>
                </table>
            </td>
        </tr>
        <% 
        if (!Request.IsAuthenticated)
        { %><tr>
                <td valign="top"><strong>Built-in admin:</strong></td>
                <td class="stippel"  valign="top">
                    <table cellpadding="2" cellspacing="0">
                        <tr>
                            <td valign="top">
                                <input type="checkbox" data-description="Allow built-in admin" id="adminlogin" name="adminlogin" <% if (bool.Parse(config.Rows[0]["adminlogin"].ToString())) { %>checked="checked"
                                    <% } %> />
                                <label for="adminlogin">Allow built-in admin</label>
                            </td>
                        </tr>
                        <tr>
                            <td style="color: blue;">
                                <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                                The built-in admin is an account used to set up your initial Ralvorix configuration. For security reasons, it is recommended to disable this admin
                                as soon as possible and to log in with Windows accounts instead. <a href="https://docs.example/knowledgebase/built-in-admin-security" target="_blank">Learn more</a>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        <% } %>
		<% string protoco_url = IsIISExpress ? "https://docs.example/knowledgebase/how-to-configure-ssl-in-iis-express/" : "https://docs.example/knowledgebase/how-to-configure-ssl-in-iis/"; %>
        <tr>
            <td valign="top"><strong>Website protocol:
            </strong></td>
            <td class="stippel"  valign="top">
                <table border="0" cellspacing="0" cellpadding="2">
                    <tr>
                        <td valign="top"><%= Protocol %></td>
                    </tr>
                    <tr>
                        <td style="color: blue;">
                            <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                            The web console can be accessed over HTTP or HTTPS. For security reasons, it is recommended to use HTTPS. <a href="<%=protoco_url%>" target="_blank">Learn more</a>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <% if (IsIISExpress) { %>
            <tr>
                <td valign="top"><strong>HTTPS:</strong></td>
                <td class="stippel"  valign="top">
                    <table border="0" cellspacing="0" cellpadding="2">
                        <tr>
                            <td valign="top">
                                <input type="checkbox" id="enableHttps" name="enableHttps" <% if (bool.Parse(config.Rows[0]["ForceHttps"].ToString())) { %>checked<% } %> />
                                <label for="enableHttps">Force https when configured</label>
                                <label id="enableHttpsChange" style="display: none; color: red;">Changes to this setting require a restart of the IIS Express Service to take effect.</label>
                            </td>
                        </tr>
                        <tr>
                            <td style="color: blue;">
                                <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                                If HTTPS is correctly set up, the web console can be configured to redirect all HTTP traffic to the more secure HTTPS. <a href="<%=protoco_url%>" target="_blank">Learn more</a>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        <% } %>
        <tr>
            <td valign="top"><strong>Website access:</strong></td>
            <td class="stippel"  valign="top">
                <table border="0" cellspacing="2" cellpadding="2">
                    <tr>
                        <td valign="top">
                            <% string[] websiteaccess = WebsiteAccess.Trim().Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries); %>
                            <span id="webaccesseveryone" style="float: left; <% if (websiteaccess.Length > 0) { %>display: none; <% } %>">Access to everyone</span>
                            <ul style="list-style: none; padding: 0px; margin: 0px; float: left; width: 500px; max-height: 350px; overflow-x: hidden; overflow-y: auto;" id="accessuserslist">
                                <% foreach (string s in websiteaccess) { %>
                                <li title="<%:s %>"><%:s %></li>
                                <% } %>
                            </ul>
                            <a href="" class="btn" style="float: left; margin-left: 10px;" id="editwebsiteaccess">
                                <img width="14" height="14" src="<%: LS.General.PathPrefix() %>images/page_white_world.png">&nbsp;Edit</a>
                            <a href="" class="btn" style="float: left; margin-left: 10px; <% if (websiteaccess.Length == 0) { %>display: none; <% } %>" id="clearwebsiteaccess">
                                <img width="14" height="14" src="<%: LS.General.PathPrefix() %>images/red_cross.png">&nbsp;Clear all</a>
                        </td>
                    </tr>
                    <tr>
                        <td style="color: blue;">
                            <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                            By default, all Windows accounts can access the web console with minimal permissions, i.e. as a helpdesk user.
                            Submit Windows user groups here to limit web console access. <a href="https://docs.example/knowledgebase/restricting-access-to-the-web-console/" target="_blank">Learn more</a>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td valign="top"><strong>Reset settings:</strong></td>
            <td style="color: blue;" valign="top">
                <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;" />
                Should you lock yourself out of the web console, run the ResetWebUserRoles tool in the Ralvorix\Tools folder on your Ralvorix server to reset console access. 
                <a href="https://docs.example/knowledgebase/locked-out-of-the-web-console/" target="_blank">Learn more</a>
            </td>
        </tr>
    </table>
    <% if (!HttpContext.Current.User.Identity.IsAuthenticated)
       { %>
    <div class="configbar">Custom login page layout</div>
    <img alt="" src="<%: LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" />
    <span style="color: #3300FF">Images are located, and can be put in <b>Program Files (x86)\Lansweeper\Website\customdata</b>.</span><br />
    <br />
    <table id="customlayouttbl" style="border: 1px solid #B6B6B6; box-shadow: #888888 0 1px 2px; border-collapse: collapse;">
        <tr>
            <td valign="top" style="border-bottom: none;">
                <label>Header</label></td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                <table>
                    <tr>
                        <td>
                            <input type="checkbox" data-description="Show header" id="showloginheader" name="showloginheader" <% if ((bool)customlayout["showloginheader"]) { %>checked="checked"
                                <% } %> style="margin-left: 0px;" /></td>
                        <td>
                            <label for="showloginheader">Show header</label></td>
                    </tr>
                </table>
            </td>
            <td valign="top" rowspan="6" style="min-width: 350px;">
                <div id="headerbgexample" style="<% if (!(bool)customlayout["showloginheader"]) { %>display: none; <% } %>width: 350px; height: <%: customlayout["loginheaderheight"] %>px; margin-top: 5px; background: <% if (customlayout["loginheaderimg"].ToString() != "")
                                                                                                                                                                                                              { %>
                                                                                                                                                                                                             url(<%: LS.General.PathPrefix() %>customdata/<%= HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString()) %>) repeat
                                                                                                                                                                                                             <% }
                                                                                                                                                                                                              else
                                                                                                                                                                                                              {
                                                                                                                                                                                                             %><%: customlayout["loginheadercolor"] %>
                                                                                                                                                                                                             <% } %>;">
                    <img id="loginlogoexample" height="<%: customlayout["loginheaderheight"] %>" alt="" src="<%: LS.General.PathPrefix() %>customdata/<%: customlayout["loginlogo"] %>" />
                </div>
            </td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td valign="top" style="border-bottom: none; border-right: none;">
                <label>Logo</label></td>
            <td valign="top" style="border-bottom: none; border-left: none;">
                <input style="width: 424px;" class="stylish" type="text" id="loginlogo" name="loginlogo" value="<%: customlayout["loginlogo"] %>" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginheaderheight">Height (px)</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="width: 120px; float: left;" class="stylish" type="text" id="loginheaderheight" name="loginheaderheight" value="<%: customlayout["loginheaderheight"] %>" />
                <span style="margin-left: 5px; display: none; float: left; margin-top: 5px;" id="loginheaderheightwarning" class="error">Value has to be between 16 and 75.</span>
            </td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginheaderimg">Image</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="width: 424px;" class="stylish" type="text" id="loginheaderimg" name="loginheaderimg" value="<%: customlayout["loginheaderimg"] %>" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label style="font-style: italic">or</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;"></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginheadercolor">Color</label></td>
            <td style="border-top: none; border-left: none;">
                <input style="background-color: <%: customlayout["loginheadercolor"] %>" class=" stylish colorSelect" type="text" id="loginheadercolor" name="loginheadercolor" /></td>
        </tr>
        <tr>
            <td valign="top" style="border-bottom: none;">
                <label>Footer</label></td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                <table>
                    <tr>
                        <td>
                            <input type="checkbox" data-description="Show footer" id="showloginfooter" name="showloginfooter" <% if ((bool)customlayout["showloginfooter"]) { %>checked="checked"
                                <% } %> style="margin-left: 0px;" /></td>
                        <td>
                            <label for="showloginfooter">Show footer</label></td>
                    </tr>
                </table>
            </td>
            <td valign="top" rowspan="7">
                <div id="footerbgexample" style="<% if (!(bool)customlayout["showloginfooter"]) { %>display: none; <% } %>padding: 0px 5px; font-weight: normal; line-height: <%: customlayout["loginfooterheight"] %>px; height: <%: customlayout["loginfooterheight"] %>px; margin-top: 5px; background: <% if (customlayout["loginfooterimg"].ToString() != "")
                                                                                                                                                                                                                                                   { %>url(<%: LS.General.PathPrefix() %>customdata/<%= HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()) %>) repeat
                                                                                                                                                                                                                                                   <% }
                                                                                                                                                                                                                                                   else
                                                                                                                                                                                                                                                   {
                                                                                                                                                                                                                                                   %><%: customlayout["loginfootercolor"]%>
                                                                                                                                                                                                                                                   <% } %>; color: <%: customlayout["loginfootertextcolor"] %>;"><%= customlayout["loginfootertext"]%></div>
            </td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-right: none;">
                <label for="loginfootertext">Text</label></td>
            <td style="border-bottom: none; border-left: none;">
                <input style="width: 424px;" class="stylish" type="text" id="loginfootertext" name="loginfootertext" value="<%: customlayout["loginfootertext"] %>" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginfootertextcolor">Text color</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="background-color: <%: customlayout["loginfootertextcolor"] %>;" class="stylish colorSelect" type="text" id="loginfootertextcolor" name="loginfootertextcolor" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginfooterheight">Height (px)</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="width: 120px; float: left;" class="stylish" type="text" id="loginfooterheight" name="loginfooterheight" value="<%: customlayout["loginfooterheight"] %>" />
                <span style="margin-left: 5px; display: none; float: left; margin-top: 5px;" id="loginfooterheightwarning" class="error">Value has to be between 16 and 75.</span>
            </td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginfooterimg">Image</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="width: 424px;" class="stylish" type="text" id="loginfooterimg" name="loginfooterimg" value="<%: customlayout["loginfooterimg"] %>" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label style="font-style: italic">or</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;"></td>
        </tr>
        <tr>
            <td style="border-top: none;"></td>
            <td style="border-top: none; border-right: none;">
                <label for="loginfootercolor">Color</label></td>
            <td style="border-top: none; border-left: none;">
                <input style="background-color: <%: customlayout["loginfootercolor"] %>" class="colorSelect stylish" type="text" id="loginfootercolor" name="loginfootercolor" /></td>
        </tr>
        <tr>
            <td style="border-bottom: none;" valign="top">
                <label>Message</label></td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
            <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                <table>
                    <tr>
                        <td>
                            <input type="checkbox" data-description="Show message" id="showloginmessage" name="showloginmessage" <% if ((bool)customlayout["showloginmessage"]) { %>checked="checked"
                                <% } %> style="margin-left: 0px;" /></td>
                        <td>
                            <label for="showloginmessage">Show message</label></td>
                    </tr>
                </table>
            </td>
            <td rowspan="4" valign="top" style="background-color: #6D6D6D; position: relative;">
                <div id="loginmessagediv" style="<% if (!(bool)customlayout["showloginmessage"]) { %>display: none; <% } %>font-weight: normal; padding: 15px; max-width: 500px; color: <%: customlayout["loginmessagecolor"] %>; background-color: #fff; border: 1px solid #555; box-shadow: #333333 0px 2px 7px; border-radius: 3px; text-align: center; position: absolute; right: 45px; <%= customlayout["loginmessageposition"].ToString() == "2" ? "bottom: 15px;" : "top: 15px;" %>">
                    <%= customlayout["loginmessage"] %>
                </div>
            </td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-right: none;" valign="top">
                <label for="loginmessage">Text</label></td>
            <td style="border-bottom: none; border-left: none;">
                <textarea style="width: 279px;" class="stylish" id="loginmessage" name="loginmessage" rows="5" cols="46"><%: customlayout["loginmessage"] %></textarea></td>
        </tr>
        <tr>
            <td style="border-bottom: none; border-top: none;"></td>
            <td style="border-bottom: none; border-top: none; border-right: none;">
                <label for="loginmessagecolor">Text color</label></td>
            <td style="border-bottom: none; border-top: none; border-left: none;">
                <input style="background-color: <%: customlayout["loginmessagecolor"] %>" class="stylish colorSelect" type="text" id="loginmessagecolor" name="loginmessagecolor" /></td>
        </tr>
        <tr>
            <td style="border-top: none;"></td>
            <td style="border-top: none; border-right: none;">
                <label for="loginmessageposition">Position</label></td>
            <td style="border-top: none; border-left: none;">
                <select id="loginmessageposition" name="loginmessageposition" style="width: 424px;" class="stylish">
                    <option value="1" <% if (customlayout["loginmessageposition"].ToString() == "1") { %>selected="selected"
                        <% } %> data-content="<img width='16' height='16' align='absbottom' src='<%: LS.General.PathPrefix() %>images/document-hf-select.png'>&nbsp;Top">Top</option>
                    <option value="2" <% if (customlayout["loginmessageposition"].ToString() == "2") { %>selected="selected"
                        <% } %> data-content="<img width='16' height='16' align='absbottom' src='<%: LS.General.PathPrefix() %>images/document-hf-select-footer.png'>&nbsp;Bottom">Bottom</option>
                </select>
            </td>
        </tr>
    </table>
    <% } %>

    <br class="clear" />
    <div class="configbar">Login popup message</div>
    <img src="<%: LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" />
    <span style="color: #3300FF">The login popup message should be put in <b>Program Files (x86)\Lansweeper\Website\customdata</b>.</span><br />
    <br />
    <table>
        <tr>
            <td>
                <input type="checkbox" data-description="Show this page when a user enters the website" id="showbanner" name="showbanner" <% if (bool.Parse(config.Rows[0]["showbanner"].ToString())) { %>checked="checked"
                    <% } %> /></td>
            <td>
                <label for="showbanner">Show this page when a user enters the website:</label></td>
            <td>
                <% IEnumerable<string> files = from s in Directory.GetFiles(Context.Server.MapPath("~/") + "customdata", "*.*")
                                               where s.EndsWith(".aspx") || s.EndsWith(".html")
                                               select s; %>
                <select id="banner" name="banner">
                    <option value="">None selected...</option>
                    <% foreach (string s in files)
                       {
                           if (s != "")
                           {
                               string[] splits = s.Split('\\');
                               string file = splits[s.Split('\\').Length - 1];%>
                    <option value="<%: file %>" <% if (file == config.Rows[0]["banner"].ToString())
                                                  { %>selected="selected"
                        <% } %>><%: file %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
    <br class="clear" />
    <a href="#" id="showbannerexample" class="btn">Preview message</a>
    <br class="clear" />
    <br />
    <div class="configbar">Current Logged on Users</div>

    <table id="loggedonusers" cellspacing="0" cellpadding="0" class="configtable">
        <thead>
            <tr>
                <th class="dummy"></th>
                <th>&nbsp;</th>
                <th>Displayname</th>
                <th>IP Address</th>
                <th>User role permissions</th>
            </tr>
        </thead>
        <tbody>
            <% foreach (KeyValuePair<string, LS.Models.WebUser> user in sessions)
               { %>
            <% var windowsgroups = "Windows groups: \n";
               foreach (string group in user.Value.WindowsGroups)
               {
                   windowsgroups += "\t"+group + "\n";
               } %>
            <tr>
                <td class="dummy"></td>
                <td class="lock">
                    <img src="<%: LS.General.PathPrefix() %>images/user-white.png" width="16" height="16" title="<%: windowsgroups %>" /></td>
                <td class="lock">
                    <% if (user.Value.UserDomain != ".." || user.Value.UserName != "Unauthenticated")
                       { %>
                    <a href="<%: LS.General.PathPrefix() %>User.aspx?username=<%= HttpUtility.UrlEncode(user.Value.UserName) %>&userdomain=<%= HttpUtility.UrlEncode(user.Value.UserDomain) %>" class="popup" rel="u||<%= HttpUtility.UrlEncode(user.Value.UserDomain) %>||<%= HttpUtility.UrlEncode(user.Value.UserName) %>" style="color: #0084B4;" title="<%: windowsgroups %>"><%: user.Value.Displayname %></a>
                    <% }
                       else
                       { %>
                    <span>Built-in Admin</span>
                    <% } %>
                </td>
                <td class="lock"><%: user.Value.IP %></td>
                <% var roles = new StringBuilder();
                   foreach (LS.Enums.Permission role in user.Value.WebRoles)
                   { roles.Append(LS.Models.WebUser.GetPermissionDescription(role) + ", "); } %>

                <td class="lock" style="max-width: 1000px; overflow: hidden; text-overflow: ellipsis" title="<%= roles.ToString().TrimEnd(' ',',') %>">
                    <%: roles.ToString().TrimEnd(' ',',') %>
                </td>

            </tr>
            <% } %>
        </tbody>
    </table>
</asp:Content>
