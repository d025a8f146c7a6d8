/*
 * Serves a JavaScript file built on the server that runs a first-run setup wizard in the browser.
 * The page turns off automatic events and view state, declares a UTF-8 JavaScript response, and in
 * Render sends no-cache headers and writes the script as literal text, splicing in server values:
 * the item number of each wizard step and a path prefix for URLs. In the browser, Next and
 * Previous move an is-active marker through the #firstrunPages list, and setFirstrunPage shows the
 * panel for that step. The scanning step checks IP ranges before moving on. The last step posts
 * the form, then polls scan progress until a countdown redirects to the assets page.
 */
using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// Has no markup of its own: the whole response is the script text written in Render.
/// </summary>
public class js_firstrun_js_aspx : System.Web.UI.Page
{
    /// <summary>
    /// Returning false means handlers such as Page_Load are not wired up by naming convention, so
    /// only the overrides below run.
    /// </summary>
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The content type and encoding make the browser treat the response as a UTF-8 script
        // rather than an HTML page.
        ContentType = "text/javascript";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // The script carries server values, so these three headers stop the browser from reusing
        // an old copy. An Expires of -1 marks the response as already expired.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // On load, IP scanning, the asset radar and every interface tile start checked. Clicks on
        // a tile's checkbox, text box or label stop propagation. Without that, the tile handler
        // would also run and flip the checkbox a second time. Clicking anywhere else on a tile
        // flips its checkbox and its selected class. Interface tiles flip only while #cbScanIP is
        // checked. For credential tiles, #selectAllCredentials is kept checked only while every
        // tile is selected.
        writer.Write(@"

var isFirstRun = true;

$(document).ready(function () {

    setInterval(function () {
        heartbeat();
    }, 50000);

    $('#cbScanIP').prop('checked', true);
    $('#cbAssetRadarEnabled').prop('checked', true);
    $('#interfacesTiles li input').prop('checked', true);
});

$(document).on('click', '.firstrunTiles li input[type=""checkbox""]', function (e) {
    e.stopPropagation();
    colorFirstrunTile($(this).closest('li'), $(this).prop('checked'));
});

$(document).on('click', '.firstrunTiles li input[type=""text""]', function (e) {
    e.stopPropagation();
});

$(document).on('click', '.firstrunTiles li label', function (e) {
    e.stopPropagation();
});

$(document).on('click', '.firstrunTiles li', function () {
    if($(this).parent().attr('id') != 'interfacesTiles' ||  $('#cbScanIP').prop('checked')) {
        var input = $(this).find('input[type=""checkbox""]');
        if (input.prop('checked')) input.prop('checked', false);
        else input.prop('checked', true);
        colorFirstrunTile($(this), input.prop('checked'));
        
        if($(this).closest('ul').attr('id') === 'credentialTiles') {
            if($('#credentialTiles li.selected').length !== $('#credentialTiles li').length) {
                $('#selectAllCredentials').prop('checked', false);
            }
            else {
                $('#selectAllCredentials').prop('checked', true);
            }
        }
    }
});

function colorFirstrunTile(tile, selected) {
    if (selected) tile.addClass('selected');
    else tile.removeClass('selected');
}

$(document).on('click', '#nextBtn', function (e) {
    e.preventDefault();
    $('#firstrunValidation').html('');
    $('.startipwizard').removeClass('verror');
    $('.endipwizard').removeClass('verror');
    $('.firstrunInputError').html('');
    $('.firstrunCredential input').removeClass('verror');

    if($(this).attr('isok') != '0') {
        $('#previousBtn').show();

        switch($('#firstrunPages .is-active').attr('data-menuitem')) {
            case '");
        // The Next handler first clears old validation messages and error marks. A button whose
        // isok attribute is '0' does nothing. Each step number is HTML-encoded inside a quoted
        // JavaScript string, so it becomes a string case label that matches the data-menuitem
        // value.
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.Unlock.ItemNumber));
        // On the unlock step, Next clicks the overlay's submit button instead of advancing, so
        // that button's own handler decides whether the wizard goes on.
        writer.Write(@"':
                $('#emailCaptureOverlay #btnSubmitKey').trigger('click');
                break;
            case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.ConfigureLogin.ItemNumber));
        // The login step submits through its overlay button in the same way.
        writer.Write(@"':
                $('#builtInCredentialsModal #btnAdminCredentialSubmitKey').trigger('click');
                break;
            case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.ConfigureScanning.ItemNumber));
        // The scanning step advances only when validateIpRanges returns true. To advance,
        // removeClass() with no argument strips every class, then the next item becomes is-active
        // and the current one is-complete. Going back strips all classes from the current item, so
        // it counts as neither active nor complete. Previous is hidden again when the step it
        // moves to is numbered '1'.
        writer.Write(@"':
                if(validateIpRanges()) firstRunNextContinue();
                break;
            default:
                firstRunNextContinue();
                break;
        }
    }
});

function firstRunNextContinue() {
    var activeItem = $('#firstrunPages .is-active');
    activeItem.next().removeClass().addClass('is-active');
    activeItem.removeClass().addClass('is-complete');

    setFirstrunPage();
}

$(document).on('click', '#previousBtn', function (e) {
    e.preventDefault();
    $('#firstrunValidation').html('');
    $('.startipwizard').removeClass('verror');
    $('.endipwizard').removeClass('verror');

    var activeItem = $('#firstrunPages .is-active');
    if (activeItem.prev().attr('data-menuItem') === '1') $('#previousBtn').hide();
    activeItem.prev().removeClass().addClass('is-active');
    activeItem.removeClass();

    setFirstrunPage();
});

function setFirstrunPage() {
    var activeItem = $('#firstrunPages .is-active');
    var currentItem = activeItem.attr('data-menuItem');

    $('#firstrunWelcome').hide();
    $('#emailCaptureOverlay').hide();
    $('#builtInCredentialsOverlay').hide();
    $('#firstrunInterfaces').hide();
    $('#firstrunToScan').hide();
    $('#nextBtn').removeAttr('isok', '1');
    popupFix(false);

    switch (currentItem) {
        case '");
        // setFirstrunPage hides every panel and removes the injected popup style, then shows only
        // the panel for the active step.
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.Welcome.ItemNumber));
        writer.Write(@"':
            $('#firstrunWelcome').show();
            break;
        case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.Unlock.ItemNumber));
        writer.Write(@"':
            $('#emailCaptureOverlay').css('display', 'block');
            break;
        case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.ConfigureLogin.ItemNumber));
        // The login overlay also focuses the username field.
        writer.Write(@"':
            $('#builtInCredentialsOverlay').css('display', 'block');
            $('#adminAccountUsername').trigger('focus');
            break;
        case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.ConfigureScanning.ItemNumber));
        writer.Write(@"':
            $('#firstrunInterfaces').show();
            break;
        case '");
        writer.Write(HttpUtility.HtmlEncode(LS.Models.FirstRunPages.Scan.ItemNumber));
        writer.Write(@"':
            setFirstrunScan();
            break;
    }
}

$(document).on('change', '#cbScanIP', function() {
    if($(this).prop('checked')) {
        $('.firstrunInterfaceBox').prop('checked', true);
        $('#firstrunInterfaces input').removeAttr('disabled');
        $('#interfacesTiles li').addClass('selected');
    } else {
        $('.firstrunInterfaceBox').prop('checked', false);
        $('#firstrunInterfaces input:not(""#cbScanIP,#cbAssetRadarEnabled"")').attr('disabled', 'disabled');
        $('#interfacesTiles li').removeClass('selected');
    }
});

function validateIpRanges() {
    var allOk = true;

    if($('#cbScanIP').prop('checked')) {
        var errorArray = [];
        var msg1 = ""Please enter a valid IPv4 address."";
        var msg2 = ""Start IP has to be smaller than or equal to the end IP."";
        var msg3 = ""You need to enable at least one IP range or disable IP range scanning.""

        var anyRangeSelected = false;

        $.each($('#interfacesTiles li'), function (){

            if($(this).find('.firstrunInterfaceBox').prop('checked')){

                anyRangeSelected = true;
                
                var startip = $.trim($(this).find('.startipwizard').val());
                if (startip === """") {
                    $(this).find('.startipwizard').addClass('verror');
                    if (jQuery.inArray(msg1, errorArray ) < 0)
                        errorArray.push(msg1);
                }

                var endip = $.trim($(this).find('.endipwizard').val());
                if (endip === """" && jQuery.inArray( msg1, errorArray ) < 0) {
                    $(this).find('.endipwizard').addClass('verror');
                    if (jQuery.inArray(msg1, errorArray ) < 0)
                        errorArray.push(msg1);
                }

                if (!isValidIpv4(startip)) {
                    $(this).find('.startipwizard').addClass('verror');
                    if (jQuery.inArray(msg1, errorArray ) < 0)
                        errorArray.push(msg1);
                }
                if (!isValidIpv4(endip)) {
                    $(this).find('.endipwizard').addClass('verror');
                    if (jQuery.inArray(msg1, errorArray ) < 0)
                        errorArray.push(msg1);
                }

                var startipValidated = dot2num(startip);
                var endipValidated = dot2num(endip);

                if (startipValidated > endipValidated) {
                    $(this).find('.startipwizard').addClass('verror');
                    $(this).find('.endipwizard').addClass('verror');
                    if(jQuery.inArray(msg2, errorArray ) < 0 )
                        errorArray.push(msg2);
                };
            }
        });

        if(!anyRangeSelected) errorArray.push(msg3);

        $('#firstrunValidation').html(errorArray.toString().replace(',','<br />'));

        if(errorArray.length > 0) allOk = false;
    }

    return allOk;
}

function setFirstrunScan() {
    $('#previousBtn').remove();
    $('#nextBtn').after($('<a href=""");
        // The scan step removes Previous, puts a hidden Finish link to the assets page in place of
        // Next, shows the scan panel and saves the wizard.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"Assets.aspx"" class=""btn"" id=""continueBtn"" style=""display: none;"" onmousedown=""return false"">Finish</a>')).remove();
    $('#firstrunScan').show();
    saveFirstrun();
}

function firstrunScanRefresh() {
    $.get(""");
        // Each poll fetches scan status as text and parses it as JSON.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"Firstrun/FirstrunScan.aspx?action=getdata"", function (data) {
        var json = $.parseJSON(data);
        data = null;

        //Append server
        if (json.IsRunning) {
            $('#scanserverinfo #scanserver').hide();
        } else {
            $('#scanserverinfo #scanserver img').attr('src', '");
        // When the scan server is not running, a warning names it. The name goes through
        // htmlEscape before it is inserted as HTML.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/Warning16.png');
            $('#scanserverinfo #scanserver span').html('Scanserver <em>' + htmlEscape(json.Scanserver.ServerName) + '</em> is offline. <a href=""https://support.example/knowledgebase/scanserver-unavailable-or-scanning-server-not-listed-in-web-console/"" target=""_blank"">Get help</a>');
            $('#scanserverinfo #scanserver').show();
        }

        //Add Last scans
        var tel = -1;
        var lastscans = '';
        if (json.LastScans != undefined) tel = json.LastScans.length;
            
        for (var ip = 0; ip < tel; ip++) {
            lastscans += '<tr><td><img src=""");
        // tel starts at -1, so the loop does not run when LastScans is absent. Each target is
        // escaped before it goes into a row.
        writer.Write(LS.General.PathPrefix());
        // When nothing is processing, the whole #lastscans table is replaced with a waiting
        // message. Each completed poll lowers the number in #closingFirstrun by one. When a poll
        // reads 1, the page goes to the assets page instead. For example, a start value of 5
        // redirects on the fifth poll.
        writer.Write(@"images/indicator.gif"" width=""16"" height=""16"" align=""absbottom""></td><td>&nbsp;' + htmlEscape(json.LastScans[ip].Target) + '</td></tr>';
        }

        //Append new data to html
        $(""#scancompl"").text(json.Scanserver.Computerscanned);
        $(""#scanproc"").text(json.TotalScansProcessing);
        $(""#scanque"").text(json.TotalScanqueue);
        $(""#scanservers"").html(json.Scanserver);
        $(""#lastscans tbody"").html(lastscans);
        $(""#discoveredAssets"").text(json.DiscoveredAssets);

        //Scanserver idle
        if (json.TotalScansProcessing == 0) {
            $(""#lastscans"").html(""<tr><td>Scanserver is waiting for scan requests...</td></tr>"");
        }

        var currentClosingTime = parseInt($('#closingFirstrun').html());
        if(currentClosingTime === 1) window.location = """);
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"Assets.aspx"";
        else $('#closingFirstrun').html(currentClosingTime - 1);
    });
}

function saveFirstrun() {
    //Open tab when activationUrl is available
    openActivationTab(activationUrl);

    $.post(""");
        // saveFirstrun opens the activation tab and posts the serialized #firstrunform.
        writer.Write(LS.General.PathPrefix());
        // If the post fails or its status is not "success", an alert is shown. In every case,
        // polling then starts at a one-second interval and the Finish link is shown, so the user
        // is never left stuck on this step.
        writer.Write(@"Firstrun/Default.aspx"", $(""#firstrunform"").serialize(), function (data, textdata) {
        //wizard completed
        if (textdata != ""success"") {
            CustomAlert(""Error while saving first run configuration"", ""Error"", ""error"");
        }
        setInterval(firstrunScanRefresh, 1000);
        $('#continueBtn').show();
    }).fail(function(err) { 
        CustomAlert(err.responseText, 'Error', 'error');
        setInterval(firstrunScanRefresh, 1000);
        $('#continueBtn').show(); 
    });
}

function heartbeat() {
    $.get('");
        // The ready handler calls this every 50 seconds with a plain GET whose response is
        // ignored.
        writer.Write(LS.General.PathPrefix());
        // dot2num packs four octets base 256 and does no checking of its own, so validateIpRanges
        // also runs isValidIpv4, which accepts only four dotted values from 0 to 255. htmlEscape
        // turns the value into a string and replaces the five HTML-special characters. popupFix
        // adds or removes a style element with the id popupstyle.
        writer.Write(@"helpdesk/SessionHeartbeat.ashx');
}

/* helper functions */

function dot2num(dot) {
    var d = dot.split('.');
    return ((((((+d[0]) * 256) + (+d[1])) * 256) + (+d[2])) * 256) + (+d[3]);
}

function isValidIpv4(ipaddr) {
    return /^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$/i.test(ipaddr);;
}

function htmlEscape(str) {
    return String(str)
    .replace(/&/g, '&amp;')
    .replace(/""/g, '&quot;')
    .replace(/'/g, '&#39;')
    .replace(/</g, '&lt;')
    .replace(/>/g, '&gt;');
}

function popupFix(add) {
    if(add) {
        $('head').prepend('<style type=""text/css"" id=""popupstyle"">#load.leftTopArrow {margin-left: -90px;}</style>');
    }
    else {
        $('#popupstyle').remove();
    }
}

function ShowLoading() {
    $(""#loadingDialog"").show();
    $(""#loadingDialog2"").show();
}
function HideLoading() {
    $(""#loadingDialog"").hide();
    $(""#loadingDialog2"").hide();
}");
    }
}
