<%@ Page ResponseEncoding="utf-8" Language="C#" CodeFile="ServerMailOptions.aspx.cs" Inherits="Configuration_Emailalerts_ServerMailOptions" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.IO"%>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] != "savealertsetting" && Request["action"] != "savereportsetting" && Response.Headers.Get("SaveServerInfoExecuted") != "true")
    {
%>
<script type="text/javascript">
    var testing = false;
    $(document).ready(function() {
        $("#testConnection").on("click", function(event) {
            event.preventDefault();
            $("#responseMessage").removeClass("hide");
            $.post("Emailactions.aspx?servername=<%: Request["servername"] %>&action=testconnection","", function(data) {
                $("#responseMessage").text(data);
            }).fail(function() {
                $("#responseMessage").text(data);
            });
        });

        $("#ServerEmailoptions input, #ServerEmailoptions select").off("change keyup");
        $("#ServerEmailoptions input, #ServerEmailoptions select").on("change keyup", function (event) {
            if(!$("#SMTPAuthenticate").prop("checked") ) {
                $("#SMTPUsername").prop("disabled", true);
                $("#SMTPPassword").prop("disabled", true);
                $('#SMTPUsername').removeClass('verror');
                $('#SMTPPassword').removeClass('verror');
            }else {
                $("#SMTPUsername").prop("disabled", false);
                $("#SMTPPassword").prop("disabled", false);
            }
            
            if((event.type === 'change' || event.type === 'keyup') && $(this).attr('id') != 'togglepassword2') {
                testing = false;
                $('#testemailsettings').html('<img alt="" src="<%= LS.General.PathPrefix() %>images/scannow.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Save');
                $('#emailinfo').html('<span style="color: #ff0000;">Click the save button to test these settings.</span>');
            }
        });

        $(document).off('click', '#standardconfig ul li');
        $(document).on('click', '#standardconfig ul li', function () {
            $('#SMTPport').show();
            $('#SMTPSSL').parent().parent().show();
            $('#exchange').hide();


            switch ($(this).attr('data-id')) {
            case '1':
                $('#protocol').val('1').trigger("change");
                $('#SMTPserver').val('smtp.gmail.com');
                $('#SMTPport').val('587');
                $('#SMTPSSL').val('1');
                // show popup (less secure apps for gmail) only when test/save button is clicked, instead of on #SMTPserver input field change/keyup event
                    CustomAlert("When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.mailhelp.example/knowledgebase/gmail-configuration'  target='_blank'>this link</a> to learn more.<br/><img width='600' alt='' src='<%=LS.General.PathPrefix()%>images/google-app-password.png'/>", "Info", "");
                break;
            case '3':
                $('#protocol').val('1').trigger("change");
                $('#SMTPserver').val('smtp.mail.yahoo.com');
                $('#SMTPport').val('587');
                $('#SMTPSSL').val('1');
                break;
            case '4':
                $('#protocol').val('1').trigger("change");
                $('#SMTPserver').val('plus.smtp.mail.yahoo.com');
                $('#SMTPport').val('587');
                $('#SMTPSSL').val('1');
                break;
            case '5':
                $('#protocol').val('2').trigger("change");
                $('#SMTPserver').val('');
                $('#SMTPport').val('');
                $('#SMTPport').hide();
                $('#SMTPSSL').parent().parent().hide();
                $('#exchange').show();
                break;
            case '6':
                $('#protocol').val('3').trigger("change");
                break;
            }

            $('#standardconfig').hide();
            $('#testemailsettings').html('<img alt="" src="<%= LS.General.PathPrefix() %>images/scannow.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Save');
            $('#emailinfo').html('<span style="color: #ff0000;">Click the save button to test these settings.</span>');

            $('#SMTPserver').removeClass('required').removeClass('verror');     //
            $('#SMTPFROM').removeClass('required').removeClass('verror');       //---> temporarily disable the validation on these fields to remove
            $('#SMTPUsername').removeClass('required').removeClass('verror');   //---> inproper validation errors. Validation will happen on save/test button click
            $('#SMTPPassword').removeClass('required').removeClass('verror');   //
            $('#SMTPport').removeClass('required').removeClass('verror');       //
            $('#clientId').removeClass('required').removeClass('verror');       //
            $('#tenantId').removeClass('required').removeClass('verror');       //
            $('#clientSecret').removeClass('required').removeClass('verror');   //

            $("#serverform").valid(); // triggers the form validation/validation messages (which are shown in the interface)

            $('#SMTPserver').addClass('required');      //
            $('#SMTPFROM').addClass('required');        //---> re-enable the validation on these fields so
            $('#SMTPUsername').addClass('required');    //---> the validation can happen on save/test button click
            $('#SMTPPassword').addClass('required');    //
            $('#SMTPport').addClass('required');        //
            $('#clientId').addClass('required');        //
            $('#tenantId').addClass('required');        //
            $('#clientSecret').addClass('required');        //
        });

        if ($('#SMTPserver').val().indexOf("gmail") != -1)
            $('#gmaillesssecure').show();

        if (CheckForIEBrowser()) {
            $('#SMTPPassword').css('width', '163px');
            $('#SMTPPassword').css('height', '21px');
        }

        $(".graphTooltip").tooltip({
                content: function () {
                    return $(this).prop('title');
                },
                position: { my: "left+15 center", at: "right center" },
                open: function (event, ui) {
                    if (typeof (event.originalEvent) === 'undefined') {
                        return false;
                    }
                    var $id = $(ui.tooltip).attr('id');
                    $('div.ui-tooltip').not('#' + $id).remove();
                },
                close: function (event, ui) {
                    ui.tooltip.hover(function () {
                            $(this).stop(true).fadeTo(400, 1);
                        },
                        function () {
                            $(this).fadeOut('400', function () {
                                $(this).remove();
                            });
                        });
                }
            }
        );
    });

    function changeMailConfig() {
        setChksm();
        $('#emailinfo').html('<img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>img/spinner.gif"/>');
        var formData = $("#mailSettings input, #mailSettings select").serialize();
        $('#mailSettings input, #mailSettings select').prop('disabled', true);
        $('#standardconfigparent').attr('disabled', 'disabled');
        $.post('<%= LS.General.PathPrefix() %>configuration/Emailalerts/ServerMailOptions.aspx?action=savemailconfig&servername=<%= HttpUtility.UrlEncode(Request["servername"]) %>',
            formData,
            function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    $('#emailinfo').html('<span style="color: #ff0000;">' + data.Emsg +'</span>');
                    $('#mailSettings input, #mailSettings select').removeAttr('disabled');
                } else {
                    testing = true;
                    testReportEmailSettings();
                }
            });
        ready=true;
    }
    
    function setChksm() {
        $('#chkr').val('<%= Path.GetRandomFileName() %>');
        var chksm = $('#chkr').val();
        var chksm2 = '';
        for (var j = 0; j < chksm.length; j++) {
            chksm2 += chksm.charCodeAt(j);
        }
        $('#chksm').val(((chksm2 / 15) + "").replace('.', '').replace(',', '').substring(0, 10));
    }
    
    $(document).off('click', '#standardconfigparent');
    $(document).on('click', '#standardconfigparent', function (e) {
        e.preventDefault();
        $('#standardconfig').toggle('fast');
    });

    $(document).on('click', function (e) {
        if (e.target.id != 'standardconfigparent') $('#standardconfig').hide();
    });

    $(document).off('change', '#protocol');
    $(document).on('change', '#protocol', function () {
        switch (parseInt($(this).val())) {
        case 1:
            $('#basicAuthenticationRow').show();
            $('#smtpServerRow').show();
            $('#securityRow').show();
            $('#SMTPport').show();
            $('#graphTooltipContainer').hide();
            $('#msGraphAuthenticationRow').hide();
            $('#SMTPAuthenticateRow').show();
            $('#SMTPport').val('25');
            $('#SMTPAuthenticate').prop('checked', true).trigger('change');
            break;
        case 2:
            $('#basicAuthenticationRow').show();
            $('#smtpServerRow').show();
            $('#graphTooltipContainer').hide();
            $('#msGraphAuthenticationRow').hide();
            $('#securityRow').hide();
            $('#SMTPport').hide();
            $('#SMTPAuthenticateRow').show();
            $('#SMTPport').val('0');
            $('#SMTPAuthenticate').prop('checked', true).trigger('change');
            break;
        case 3:
            $('#msGraphAuthenticationRow').show();
            $('#graphTooltipContainer').show();
            $('#securityRow').hide();
            $('#SMTPport').hide();
            $('#basicAuthenticationRow').hide();
            $('#smtpServerRow').hide();
            $('#SMTPAuthenticateRow').hide();
            $('#SMTPAuthenticate').prop('checked', false).trigger('change');
            break;
        }
    });

    $(document).on('change', '#SMTPAuthenticate', function (ev) {
        if ($(this).prop('checked')) {
            $('#tblauth input').prop('disabled', false);
            $('#SMTPUsername').addClass('required');
            $('#SMTPPassword').addClass('required');
            $('#mailSettings .togglePasswordMode2').parent().show();
        }
        else {
            $('#tblauth input').prop('disabled', true);
            $('#SMTPUsername').removeClass('required');
            $('#SMTPPassword').removeClass('required');
            $('#mailSettings .togglePasswordMode2').parent().hide();
            $('#SMTPUsername').valid();
            $('#SMTPPassword').valid();
        }
    });

    $(document).on('change', '#mailSettings .togglePasswordMode2', function (event) {
        var id = "SMTPPassword";
        var text = $("#" + id).val().replace(/\'/g, '&#39;');

        if ($("#" + id).prop("type") == "password") {
            if (text == "*****") text = "";
            $("#" + id).after('<input type="text" id="' + id + '" name="' + id + '" value="' + text + '" class="stylish" spellcheck="false" autocomplete="off" MaxLength="255"/>');
            $("#" + id).remove();
        } else if ($("#" + id).prop("type") == "text") {
            $("#" + id).after('<input type="password" id="' + id + '" name="' + id + '" value="' + text + '" class="stylish" spellcheck="false" autocomplete="off" MaxLength="255"/>');
            $("#" + id).remove();
        } else {
            CustomAlert("error showing/hiding password", "Error", "error");
        }

        if (CheckForIEBrowser()) {
            $('#SMTPPassword').css('width', '163px');
            $('#SMTPPassword').css('height', '21px');
        }
    });

    function CheckForIEBrowser() {
        if (navigator.appName == 'Microsoft Internet Explorer' || !!(navigator.userAgent.match(/Trident/) || navigator.userAgent.match(/rv:11/)) || (typeof $.browser !== "undefined" && $.browser.msie == 1)) {
            return true;
        }
        else {
            return false;
        }
    }

    $(document).off('click', '#testemailsettings');
    $(document).on('click', '#testemailsettings', function (e) {
        e.preventDefault();

        $('#SMTPserver').val($('#SMTPserver').val().trim());
        $('#SMTPFROM').val($('#SMTPFROM').val().trim());
        $('#SMTPFROMDISPLAY').val($('#SMTPFROMDISPLAY').val().trim());

        // manually add validation attributes to the elements that need validation, so the validation only happens when the test/save button is clicked
        $('#SMTPserver').addClass('required');
        $('#SMTPport').addClass('required').addClass('digits');
        $('#SMTPFROM').addClass('required').addClass('email');
        $('#SMTPFROMDISPLAY').addClass('required');
        $('#SMTPUsername').addClass('required');
        $('#SMTPPassword').addClass('required');
        $('#clientId').addClass('required');
        $('#tenantId').addClass('required');
        $('#clientSecret').addClass('required');

        var valid = true;
        if (!$('#SMTPserver:visible').length == 0) { // only validate the SMTPserver field when it is visible on screen
            if (!$('#SMTPserver').valid()) valid = false;
        }
        
        if (!$('#SMTPport:visible').length == 0) { // only validate the SMTPport field when it is visible on screen
            if (!$('#SMTPport').valid()) valid = false;
        }
        if(!$('#SMTPFROM').valid()) valid = false;
        if (!$('#SMTPFROMDISPLAY').valid()) valid = false;
        if (!$('#SMTPAuthenticate').prop('checked')) {
            $('#SMTPUsername').removeClass('verror');
            $('#SMTPPassword').removeClass('verror');
        } else {
            if (!$('#SMTPUsername').valid()) {
                $('#SMTPUsername').addClass('verror');
                valid = false; 
            }
            if (!$('#SMTPPassword').valid()) {
                $('#SMTPPassword').addClass('verror');
                valid = false; 
            }
        }

        if (!$('#clientId:visible').length == 0) { // only validate the clientId field when it is visible on screen
            if (!$('#clientId').valid()) valid = false;
        }
        if (!$('#tenantId:visible').length == 0) { // only validate the tenantId field when it is visible on screen
            if (!$('#tenantId').valid()) valid = false;
        }
        if (!$('#clientSecret:visible').length == 0) { // only validate the clientSecret field when it is visible on screen
            if (!$('#clientSecret').valid()) valid = false;
        }
        
        

        //length validation fields
        var smtpserver = $('#SMTPserver').val();
        var smtpfrom = $('#SMTPFROM').val();
        var smtpfromdisplay = $('#SMTPFROMDISPLAY').val();

        if (smtpserver.length > 250) {
            valid = false;
            $('#smtpServerErrorLabel').show();
            $('#SMTPserver').addClass('verror');

        } else {
            $('#smtpServerErrorLabel').hide();
        }

        if (smtpfrom.length > 250) {
            valid = false;
            $('#smtpFromErrorLabel').show();
            $('#SMTPFROM').addClass('verror');
        } else {
            $('#smtpFromErrorLabel').hide();
        }

        if (smtpfromdisplay.length > 250) {
            valid = false;
            $('#smtpFromDisplayErrorLabel').show();
            $('#SMTPFROMDISPLAY').addClass('verror');
        } else {
            $('#smtpFromDisplayErrorLabel').hide();
        }

        if(valid)
        {
            changeMailConfig();
            $('#testemailsettings').html('<img alt="" src="<%= LS.General.PathPrefix() %>images/scannow.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Test');
        }
        $("#edittsysreports tr").each(function () {
            var row = $(this);
            checkSendRequirements(row);
        });

        // manually remove validation attributes from the elements that need validation, so the validation only happens when the test/save button is clicked
        $('#SMTPserver').removeClass('required');
        $('#SMTPport').removeClass('required').removeClass('digits');
        $('#SMTPFROM').removeClass('required').removeClass('email');
        $('#SMTPFROMDISPLAY').removeClass('required');
        $('#SMTPUsername').removeClass('required');
        $('#SMTPPassword').removeClass('required');
        $('#clientId').removeClass('required');
        $('#tenantId').removeClass('required');
        $('#clientSecret').removeClass('required');

    });

    $(document).off('blur');
    $(document).on('blur', '#SMTPport', function () {
        if ($('#SMTPserver').val() == 'smtp.gmail.com' && $('#SMTPport').val() != '587') {
            CustomConfirmdialog('Gmail \'s SMTP server is supposed to be configured with port 587, do you want to revert back to this default port number?', function (data) {
                if (data) {
                    $('#SMTPport').val('587');
                    $('#SMTPport').trigger('change');
                }
            });
        }
    });
    
    function testReportEmailSettings() {
        if(testing) $.post('<%= LS.General.PathPrefix() %>configuration/Emailalerts/Emailactions.aspx?action=testmailconfig&servername=<%: Request["servername"] %>', function (data) {
            data = JSON.parse(data);
            if(data.Error) {
                CustomAlert(data.Emsg, 'Error', 'error');
                $('#mailSettings input, #mailSettings select').removeAttr('disabled');
                $('#standardconfigparent').removeAttr('disabled');
            }
            else {
                if(data.AddedRows[0][0] === '0') {
                    $('#emailinfo').html('<span style="color: #5BA753;"><img align="absbottom" alt="" src="<%= LS.General.PathPrefix() %>images/tick.png"/>&nbsp;Success!&nbsp;(Last tried: ' + data.AddedRows[0][1] + ')</span>');
                    $('#mailSettings input, #mailSettings select').removeAttr('disabled');
                    requiresAuthenticationCheck();
                    $('#standardconfigparent').removeAttr('disabled');
                }
                else if(data.AddedRows[0][0] === '-1') {
                    $('#emailinfo').html('<img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>img/spinner.gif"/>');
                    $('#standardconfigparent').removeAttr('disabled');
                    requiresAuthenticationCheck();
                }
                else {
                    var gmailError = '<span class="error">When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password. Please follow <a href="https://www.mailhelp.example/knowledgebase/gmail-configuration" target="_blank">this link</a> to learn more.</span><br/>';
                    var isGmailError = data.AddedRows[0][3] == "true";
                    $('#emailinfo').html((isGmailError ? gmailError : "") + '<span style="color: #ff0000;">' + data.AddedRows[0][2] + '&nbsp;(Last tried: ' + data.AddedRows[0][1] + ')</span>');
                    $('#mailSettings input, #mailSettings select').removeAttr('disabled');
                    requiresAuthenticationCheck();
                    $('#standardconfigparent').removeAttr('disabled');
                }
                if(testing) setTimeout(testReportEmailSettings, 5000);
            }
        });
    }

    function requiresAuthenticationCheck() {
        if (!$('#SMTPAuthenticate').prop('checked')) {
            $('#SMTPUsername').prop('disabled', true);
            $('#SMTPPassword').prop('disabled', true);
        }
    }

    $(document).off('change', '#SMTPserver');
    $(document).on('change', '#SMTPserver', function() {
        if ($('#SMTPserver').val().indexOf("gmail") != -1) {
            $('#gmaillesssecure').show();
        }
        else $('#gmaillesssecure').hide();
    });

    $(document).on('focus', '#SMTPPassword', function() {
        if ($(this).val() == '*****')
            $(this).val('');
    });
</script>
<style type="text/css">
    #ServerEmailoptions table tr td input {
        margin-right: 10px;
        
    }
    #ServerEmailoptions table tr td{
        padding-top: 2px;
    }
    #standardconfig ul li
    {
        padding: 5px;
        cursor: pointer;
    }
    #standardconfig ul li:hover
    {
        background-color: whitesmoke;
    }

    .msGraphInput {
        width: 240px;
    }

    #graphTooltip {
        margin: 3px 5px;
    }

    #ServerEmailoptions table tr td.authenticationCell {
        padding-top: 8px;
        vertical-align: top;
    }
</style>

<form runat="server" id="frmEmailServeroptions">
    <div id="mailSettings">
        <input type="hidden" id="servername" name="servername" value="<%: Request["servername"] %>"/>
        <a href="#" id="standardconfigparent" class="btn"><img alt="" src="<%= LS.General.PathPrefix() %>images/spanner_email.png" align="absbottom" width="16" height="16"/>&nbsp;Select standard configuration</a>
        &nbsp;
        <img id="gmaillesssecure" align="absmiddle" class="infoImageBalloon2" style="cursor: help; margin-top: 2px; margin-left: 5px; display: none;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Access for less secure apps needs to be turned on when using Gmail.<br/>Please follow this link to make sure access is enabled:<br/> <a href='https://www.google.com/settings/security/lesssecureapps'>https://www.google.com/settings/security/lesssecureapps</a><br/><img width='90%' height='90%' alt='' src='<%= LS.General.PathPrefix() %>images/gmailLessSecure.jpg'/>"/>
        <br/>
        <br class="clear"/>
        <div style="position: relative;">
            <div id="standardconfig" style="display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px solid rgb(223, 223, 223);">
                <ul style="list-style: none; padding: 0px; margin: 0px;">
                    <li data-id="1"><img alt="" src="<%= LS.General.PathPrefix() %>images/gmail.png" align="absbottom" width="16" height="16"/>&nbsp;Gmail</li>
                    <li data-id="5"><img alt="" src="<%= LS.General.PathPrefix() %>images/Exchange.jpg" align="absbottom" width="16" height="16"/>&nbsp;Local Exchange (EWS)</li>
                    <li data-id="6"><img alt="" src="<%= LS.General.PathPrefix() %>images/office365.png" align="absbottom" width="16" height="16"/>&nbsp;<%: "Microsoft 365" %> / Outlook</li>
                    <li data-id="3"><img alt="" src="<%= LS.General.PathPrefix() %>images/yahoo.png" align="absbottom" width="16" height="16"/>&nbsp;Yahoo! Mail</li>
                    <li data-id="4"><img alt="" src="<%= LS.General.PathPrefix() %>images/yahoo.png" align="absbottom" width="16" height="16"/>&nbsp;Yahoo! Mail Plus</li>
                </ul>
            </div>
        </div>
        <table cellspacing="0" cellpadding="1">
            <tr>
                <td for="Protocol"><label>Protocol:</label></td>
                <td>
                    <select id="protocol" name="Protocol" class="stylish" runat="server">
                        <option value="1" selected="selected">SMTP</option>
                        <option value="2">Exchange (EWS)</option>
                        <option value="3">Microsoft Graph (REST)</option>
                    </select>
                    <div class="inline-block" id="graphTooltipContainer" runat="server">
                        <img width="16" height="16" align="absmiddle" class="graphTooltip" title="<%= GraphTooltipContent %>" src="<%= LS.General.PathPrefix() %>images/unknown16.png" style="cursor: help;" />
                    </div>
                </td>
            </tr>
            <tr runat="server" id="smtpServerRow">
                <td><label>SMTP server:</label></td>
                <td>
                    <asp:TextBox ID="SMTPserver" CssClass="stylish nospecialsigns" runat="server" style="width:240px" MaxLength="250"/>
                    <asp:TextBox ID="SMTPport" CssClass="stylish nospecialsigns" runat="server" Width="60px"/>
                    <img align="absmiddle" class="infoImageBalloon" id="exchange" style="cursor: help; display: none" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>"/>
                    <span id="smtpServerErrorLabel" style="display: none; color: tomato;">Maximum 250 characters allowed!</span>
                </td>
            </tr>
            <tr>
                <td><label>From address:</label></td>
                <td>
                    <asp:TextBox ID="SMTPFROM" CssClass="stylish" runat="server" style="width:240px" MaxLength="250"/>
                    <span id="smtpFromErrorLabel" style="display: none; color: tomato;">Maximum 250 characters allowed!</span>
                </td>
                
            </tr>
            <tr>
                <td><label>From display name:&nbsp;</label></td>
                <td>
                    <asp:TextBox ID="SMTPFROMDISPLAY" CssClass="stylish nospecialsigns" runat="server" style="width:240px" MaxLength="250"/>
                    <span id="smtpFromDisplayErrorLabel" style="display: none; color: tomato;">Maximum 250 characters allowed!</span>
                </td>
            </tr>
            <tr runat="server" id="securityRow">
                <td><label for="SMTPSSL">Security:</label></td>
                <td>
                    <select class="stylish" ID="SMTPSSL" name="SMTPSSL" runat="server">
                        <option value="0">No security</option>
                        <option value="1">Explicit TLS/SSl</option>
                        <option value="2">Implicit TLS/SSL</option>
                    </select>
                </td>
            </tr>
            <tr runat="server" id="SMTPAuthenticateRow">
                <td></td>
                <td><asp:CheckBox ID="SMTPAuthenticate" Text="Server requires authentication" runat="server"/></td>
            </tr>
            <tr runat="server" id="basicAuthenticationRow">
                <td class="authenticationCell">Authentication:&nbsp;</td>
                <td><table border="0" cellspacing="2" cellpadding="0" id="tblauth">
                  <tr>
                    <td>User:</td>
                    <td><asp:TextBox ID="SMTPUsername" CssClass="stylish nospecialsigns" runat="server" autocomplete="off" MaxLength="255"/></td>
                  </tr>
                  <tr>
                    <td>Password:&nbsp;</td>
                    <td><asp:TextBox ID="SMTPPassword" CssClass="stylish" TextMode="password" runat="server" autocomplete="off" MaxLength="255"/></td>
                    <td ID="passwordCheckboxRow" runat="server">
                        <input type="checkbox" class="togglePasswordMode2" id="togglepassword2"/>
                        <label for="togglepassword2">Show password</label>
                    </td>
                  </tr>

              </table></td>
            </tr>
            <tr runat="server" id="msGraphAuthenticationRow">
                <td class="authenticationCell">Authentication:&nbsp;</td>
                <td>
                    <table>
                        <tr>
                            <td>Application (client) ID:&nbsp;</td>
                            <td>
                                <asp:TextBox ID="clientId" CssClass="stylish msGraphInput" runat="server"/>
                            </td>
                        </tr>
                        <tr>
                            <td>Directory (tenant) ID:&nbsp;</td>
                            <td><asp:TextBox ID="tenantId" CssClass="stylish msGraphInput" runat="server"/>
                            </td>
                            <td></td>
                        </tr>
                        <tr>
                            <td>Client secret:&nbsp;</td>
                            <td><asp:TextBox ID="clientSecret" CssClass="stylish msGraphInput" TextMode="Password" runat="server"/>
                            </td>
                            <td></td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>

        <asp:PlaceHolder ID="useforall" runat="server">
            <table cellspacing="0" cellpadding="1">
                <tr>
                    <td><input type="checkbox" id="forall" name="forall" runat="server"/></td>
                    <td><label for="forall">Use this configuration for all scanservers.</label></td>
                </tr>
            </table>
            <br/>
        </asp:PlaceHolder>
        <table cellspacing="0" cellpadding="1">
            <tr>
                <td>
                    <a href="#" id="testemailsettings" class="btn"><img alt="" src="<%= LS.General.PathPrefix() %>images/scannow.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Test</a>
                </td>
                <td><p id="emailinfo" style="margin: 10px; width: 500px;">&nbsp;</p></td>
            </tr>
        </table>
        <input type="hidden" id="chkr" name="chkr" value="101010"/>
        <input type="hidden" id="chksm" name="chksm" value="101010"/>
        <input type="hidden" id="ualertReports" name="ualertReports" value="<%= ViewModel.AlertReports ? 1 : 0 %>"/>
        <input type="hidden" id="ueventAlerts" name="ueventAlerts" value="<%= ViewModel.EventAlerts ? 1 : 0 %>"/>
        <input type="hidden" id="uscanserver" name="uscanserver" value="<%= ViewModel.ScanServer %>"/>
    </div>
</form>
<% } %>
