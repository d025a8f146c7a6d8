/*
 * Writes the body of the scanning-server actions page from the request's action value. Outside a
 * postback, it emits inline jQuery script and CSS and then renders one child of
 * parameterContainer, picked by a fixed index. The branches cover adding text, adding and editing
 * exclusions, CSV range import, adding and editing scanning targets, preferred domain controllers,
 * exclusion servers and deleting exclusions. Server-side values are HTML-encoded and spliced into
 * the script at render time: enum numbers, credential counts, license access, the path prefix and
 * the database time. Every branch except the first and the last returns right after its control.
 */
using System;
using System.Web;
using System.Web.UI;
using PrineMex;
using LS;
using Ralvorix.FeatureToggles;
using Ralvorix.Utilities;
using Newtonsoft.Json;
using Ralvorix.AssetIdentification.Utils;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Runs on every request, postback or not. parameterContainer must hold at least nine
        /// children in a fixed order, because indexes 0 to 8 are read directly and an index past
        /// the collection's count makes ControlCollection throw ArgumentOutOfRangeException. On a
        /// postback, or for an action no check matches, only the cache headers below are set and
        /// nothing is written.
        /// </summary>
        private void __Render__control1(HtmlTextWriter writer, Control parameterContainer)
        {
            // Set before any branch, so every response tells browsers and proxies not to reuse it,
            // including postbacks and unmatched actions. The fragments embed per-request values
            // such as credential counts, license state and the database time, and a cached copy
            // would show stale ones.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            // Expires is counted in minutes, so -1 puts expiry in the past and the response is
            // stale as soon as it arrives.
            Response.Expires = -1;

            // This check reads the Action property instead of Request["action"] and has no return.
            // After control 0 is rendered the following checks still run, so any later condition
            // that also holds appends its own output to the same response.
            if (!IsPostBack && Action == "addscanningtext")
            {
                // Each branch reads its own fixed index into parameterContainer.Controls, so
                // reordering the page's child controls changes which markup each action returns.
                parameterContainer.Controls[0].RenderControl(writer);
                writer.Write("\r\n  ");
            }

            // This action needs no script. It renders control 1 and returns, so nothing further is
            // appended.
            if (!IsPostBack && Request["action"] == "frmaddexclusion")
            {
                // Control 1 is written as is, followed only by whitespace.
                parameterContainer.Controls[1].RenderControl(writer);
                writer.Write("\r\n\r\n  ");
                return;
            }

            // The operands here are in the reverse order of the neighbouring checks. That makes no
            // difference, since both are plain reads without side effects.
            if (Request["action"] == "loadimportranges" && !IsPostBack)
            {
                // The script sends the import form into the iframe named upload_target and, once
                // that frame loads, reads its body as JSON carrying Error and Emsg. On success it
                // reloads the target list, appends Emsg to the success text and destroys and
                // removes DialogLoader. When Error is set it shows Emsg in an error alert and
                // leaves the dialog open. If the frame body is empty, succes is never assigned and
                // stays undefined under var hoisting, so the dialog also stays.
                writer.Write(@"
        <script type=""text/javascript"">
            $(document).ready(function () {
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    $(""#upload_target"").load( function () { uploadDone(); });
                };
            });

            function uploadDone() {
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = $.parseJSON(ret); //Parse JSON
                    var succes = true;

                    if (!r.Error) {
                        ReloadScanningTargets();
                        CustomAlert(""The csv file was successfully imported."" + r.Emsg, ""Import"", ""info"");
                    } else {
                        succes = false;
                        CustomAlert(""The csv could not be imported. </br> "" + r.Emsg, ""Import"", ""error"");
                    }

                }
                if (succes) {
                    $(""#DialogLoader"").dialog('destroy');
                    $(""#DialogLoader"").remove();
                }
            }

        </script>
 
");
                // Control 2 is written after the script and the branch returns. The script finds
                // importForm and upload_target only by id, so those ids in the rendered markup
                // must match.
                parameterContainer.Controls[2].RenderControl(writer);
                writer.Write("   \r\n  ");
                return;
            }

            // Builds the exclusion editor: a sortable event-log table whose row clicks fill the
            // hidden EventID, Sourcename and SourcenameID fields, plus change handlers for
            // exclusion type, reason and chosen scanning servers.
            if (!IsPostBack && Request["action"] == "acteditexclusion")
            {
                // Handlers bound to document are first removed with off and then added with on, so
                // loading this fragment again into the same page replaces them instead of stacking
                // them. The row-click and type-checkbox handlers bind straight to elements
                // instead. Because thead is hidden, the sortevent, sorteventid and sorteventtotal
                // links forward their clicks to header cells 2, 3 and 4 to sort the table.
                writer.Write(@"
<script type=""text/javascript"">


    var prev;
    $(document).ready(function () {        
        $('#ExclusionTypesTable .selectp').selectpicker();
        sorttable.makeSortable($(""#tbleventlogalert"")[0]);

        $(""#tbleventlogalert tr:not(:has(th))"").click(function (sender) {

            //add class
            if (!$(this).hasClass(""selected"")) {
                $(this).addClass(""selected"");
                if (prev != undefined) prev.removeClass(""selected"");
                prev = $(this);
                $(""#eventsourceEdit"").val(this.title);
                $(""#eventidEdit"").val(this.id);

                $(""#EventID"").val(this.id);
                $(""#Sourcename"").val(this.title);
                $(""#SourcenameID"").val($(""td:last-child"", this).text());

                var src = """);
                // The path prefix is HTML-encoded and written inside a JavaScript string literal
                // ahead of the relative Emailactions.aspx path, forming the event-details URL;
                // EventID and SourcenameID are appended in the browser. The reply goes into
                // dialogpart through text(), so any markup in it is shown literally. A row click
                // takes SourcenameID from the row's last cell.
                writer.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // The ExclusionType handler first hides every detail row, clears the domain, IP
                // and Windows inputs, resets the reason to its first option and empties the
                // comment, then shows rows for values 1 to 5. Value 5 hides the server chooser and
                // reason list, shows the event list and comment row, and selects the first table
                // row through setEventSelected. A reason of -1 shows the comment row. Ticking type
                // boxes joins every checked value with a leading comma, so values 3 and 7 give
                // ",3,7" in excludedTypes.
                writer.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails"";
                src += ""&EventID="" + this.id;
                src += ""&SourcenameID="" + $(""td:last-child"", this).text();

                $.get(src, function (data) {
                    $(""#dialogpart"").text(data);
                });
            }
        });

        //catch and redirect th clicks
        $(""#sortevent"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(2)"").trigger(""click"");
        });
        $(""#sorteventid"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(3)"").trigger(""click"");
        });
        $(""#sorteventtotal"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(4)"").trigger(""click"");
        });
        $(""#tbleventlogalert thead"").hide();
    });

    $(document).off('change', '#AssetExclusionReason');
    $(document).on('change', '#AssetExclusionReason', function() {
        document.getElementById('comment').value = """";

        $(""#AssetExclusionReasonCommentLabel"").css(""display"", ""none"");

        if ($(this).val() == '-1') {
            $(""#AssetExclusionReasonComment"").css(""display"", ""table-row"");
        } else {
            $(""#AssetExclusionReasonComment"").css(""display"", ""none"");
        }
    });  

    $(document).off('change', '#ExclusionType');
    $(document).on('change', '#ExclusionType', function () { 
        $(""#WindowsExclusions"").css(""display"", ""none"");
        $(""#excludewindows"").val("""");
        $(""#DomainExclusions"").css(""display"", ""none"");
        $(""#TypeExclusions"").hide();
        $(""#IpAddressExclusions"").css(""display"", ""none"");
        $(""#eventignoreExclusions"").css(""display"", ""none"");
        $(""#dialogpart"").css(""display"", ""none"");
        $(""#AllScanningServers"").css(""display"", ""table-row"");
        $(""#editevents"").css(""display"", ""none"");
        $("".verror"").html("""");
        $('#Sourcename').val('');
        $('#EventID').val('');
        $('#dialogpart').html('');
        $('#chooseScanningServers').show();
        $('#selectExclusionDetails').css('border-right', 'solid 1px #dddddd');
        $('#addScanningExclusionFrm #domainNameTxt').val('');
        $('#addScanningExclusionFrm #IPaddress').val('');
        $('#addScanningExclusionFrm #excludewindows').val(''); 

        $(""#AssetExclusionReasons"").css(""display"", ""table-row"");
        document.getElementById('AssetExclusionReason').selectedIndex = 0;
        $(""#AssetExclusionReasonComment"").css(""display"", ""none"");
        document.getElementById('comment').value = """";

        switch ($(""#ExclusionType"").val()) {
            case ""1"": // Windows Computer
                $(""#WindowsExclusions"").css(""display"", ""table-row"");
                break;
            case ""2"": // Workgroup or Domain
                $(""#DomainExclusions"").css(""display"", ""table-row"");
                break;
            case ""3"": // Asset Type
                $(""#TypeExclusions"").show();
                break;
            case ""4"": // IP Address or Range
                $(""#IpAddressExclusions"").css(""display"", ""table-row"");
                break;
            case ""5"": // Windows Event
                $('#chooseScanningServers').hide();
                $('#selectExclusionDetails').css('border-right', 'none');
                $(""#eventignoreExclusions"").css(""display"", ""table-row"");
                $(""#dialogpart"").css(""display"", ""inline-block"");
                $(""#AllScanningServers"").css(""display"", ""none"");
                $(""#editevents"").css(""display"", ""inherit"");
                setEventSelected($('#tbleventlogalert tbody tr:first-child'));
                $(""#AssetExclusionReasons"").css(""display"", ""none"");
                document.getElementById('AssetExclusionReason').selectedIndex = 0;
                $(""#AssetExclusionReasonComment"").css(""display"", ""table-row"");
                break;        
        }
     }); 

    $(""#tblTypeExclusion :checkbox"").click(function () {
        var allVals = """";
        $(this).parent().parent().css(""background"", """");
        $('#tblTypeExclusion :checked').each(function () {
            allVals = allVals + "","" + $(this).val();
            $(this).parent().parent().css(""background"", ""lightblue"");
        });

        $(""#excludedTypes"").attr(""value"", allVals);

    });

    function setEventSelected(element) {
        if (prev != undefined) prev.removeClass(""selected"");
        prev = element;
        element.addClass(""selected"");

        $(""#EventID"").val(element.attr('id'));
        $(""#Sourcename"").val(element.attr('title'));

        var src = """);
                // The same encoded prefix, here inside setEventSelected. That function moves the
                // selected class from prev to the given row, clears validation marks on Sourcename
                // and EventID, and reads SourcenameID from the fifth cell. It matches the
                // row-click handler's last-cell read only while rows have five cells.
                writer.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // The isGlobal handlers keep the master box in step with the others. Ticking it
                // ticks and shades every other box in chooseScanningServers, and unticking clears
                // them all. Any other change sets isGlobal to checked only when none of the
                // remaining boxes is unchecked, so unticking a single server also unticks
                // isGlobal.
                writer.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails"";
        src += ""&EventID="" + element.attr('id');
        src += ""&SourcenameID="" + element.find('td:nth-child(5)').text();

        $("".verror"").html("""");
        $('#Sourcename').removeClass('verror');
        $('#EventID').removeClass('verror');

        //add SourcenameID
        $.get(src, function (data) {
            $(""#dialogpart"").text(data);
        });
    }

    $(document).off('change', '#isGlobal');
    $(document).on('change', '#isGlobal', function () {
        if ($(this).prop('checked')) $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', true).parent().parent().css(""background"", ""lightblue"");
        else $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', false).parent().parent().css(""background"", ""none"");
    });
    $(document).off('change', '#chooseScanningServers input:not(""#isGlobal"")');
    $(document).on('change', '#chooseScanningServers input:not(""#isGlobal"")', function () {
        if ($(this).prop('checked')) $(this).parent().parent().css(""background"", ""lightblue"");
        else $(this).parent().parent().css(""background"", ""none"");

        if ($('#chooseScanningServers input:not(""#isGlobal""):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
        else $('#isGlobal').prop('checked', false);
    });
</script>

 <style type=""text/css"">
     #dialogpart {
         background-color: white;
         padding: 5px;
         height: 70px;
         overflow-y: auto;
         width: 500px;
     }

     #lsteventlogalertslist {
         width: 500px;
         float: left;
         max-height: 150px;
     }

     #eventalertdetail {
         width: 100%;
         float: left;
         height: 60px;
     }

     #tbleventlogalert {
         padding: 0px;
         margin: 0px;
         table-layout: fixed;
         width: 492px;
     }

         #tbleventlogalert td {
             overflow: hidden;
             text-overflow: ellipsis;
             white-space: nowrap;
         }

         #tbleventlogalert th {
             text-align: right;
         }

         #tbleventlogalert td:nth-child(3), #tbleventlogalert td:nth-child(4) {
             text-align: right;
         }

     #DialogLoader {
         padding: 0;
         overflow-x: hidden;
         overflow-y: hidden;
         border-bottom: 1px solid grey;
         display: none;
     }

     #tblheader span {
         cursor: pointer;
         -webkit-touch-callout: none;
         -webkit-user-select: none;
         -khtml-user-select: none;
         -moz-user-select: none;
         -ms-user-select: none;
         user-select: none;
     }

     #eventignoreExclusions {
         display: none;
     }

     #dialogpart {
         display: none;
     }

     #editevents {
         padding-top: 10px;
         background-color: white;
         display: none;
         border-top: 1px solid grey;
     }

     #addscanningexclusionfrm label {
         margin-right: 5px;
     }
 </style>


  ");
                // Control 3 holds the table, selects and inputs the script and styles refer to. It
                // is written after them and the branch returns.
                parameterContainer.Controls[3].RenderControl(writer);
                writer.Write("\r\n\r\n  ");
                return;
            }

            // Builds the add-target dialog. One change handler on ScanningTarget resets the form
            // and then shows the rows for the chosen target type. The type numbers come from the
            // enum at render time, so the JavaScript switch follows the server's numbering.
            if (!IsPostBack && Request["action"] == "actaddscanningtarget")
            {
                // The two variables below are filled from the server before the rest of the script
                // is written.
                writer.Write(@"
<script type=""text/javascript"">

    var has64BitScanningService = ");
                // True only when CurrentScanServer is set and its Is64bit is false; a null server
                // gives false because the && stops early. JsonConvert writes true or false, which
                // HtmlEncode leaves unchanged, so the script receives a boolean literal. The
                // Office365 case reads it to show office365error and hide the OK, Description and
                // enabled rows.
                writer.Write(HttpUtility.HtmlEncode(JsonConvert.SerializeObject(CurrentScanServer != null && !CurrentScanServer.Is64bit)));
                writer.Write(@";
    var restrictFeatureAccess = ");
                // True when HasAccessToFeatures returns false. Most cloud target cases use it to
                // unhide unlimitedassetswarning, while the edit branch makes the same test on the
                // server instead.
                writer.Write(HttpUtility.HtmlEncode(JsonConvert.SerializeObject(!LsLicense.HasAccessToFeatures())));
                // The chRecurring handler climbs four parents and steps to the previous sibling to
                // reach the scheduleDay cells, so it depends on the dialog's table nesting.
                // Ticking it unchecks and disables every day box; unticking re-enables them but
                // leaves them unchecked. Scantype value 2 adds the adsi class and swaps the
                // example text. The length handlers prepend one message at 255 characters for
                // resource groups, 1000 for description and 100 for credname. For awscredname
                // neither branch applies, so the handler only removes an earlier message.
                writer.Write(@";

    $('.time').LSTimePicker();
    $('#scanningTargetsTable .selectp').selectpicker();

    $(document).on('click', '#chRecurring', function () {
        if ($(this).prop('checked')) {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('checked', false);
                $(this).children().first().prop('disabled', true);
            });
        }
        else {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('disabled', false);
            });
        }
    });

    $(""#Scantype"").off(""change"");
    $(""#Scantype"").on(""change"", function (event) {
        if (this.value == ""2"") {
            $(""#Scantarget"").addClass(""adsi"");
            $(""#example1"").text(""OU=my organisational unit,dc=domain,dc=local"");

        } else {
            $(""#Scantarget"").removeClass(""adsi"");
            $(""#example1"").text(""mycomputer"");
        }
    });

    $(document).off(""keyup change"", '.ResourceGroupValidation');
    $(document).on(""keyup change"", '.ResourceGroupValidation', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 255) {
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>"");
        }
    });

    $(document).off(""keyup change"", '#description, #credname, #awscredname');
    $(document).on('keyup change', '#description, #credname, #awscredname', function () {
        var currentTarget = $(this);
        var targetName = currentTarget.attr('id');
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if ((targetName === ""description"" && inputLength >= 1000) || (targetName === ""credname"" && inputLength >= 100)) {
            var error = """";
            if (targetName === ""description"") error = ""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>"";
            else if (targetName === ""credname"") error = ""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"";
            $("".ui-dialog-buttonpane"").prepend(error);
        }
    });

    $(document).off('change', '#ScanningTarget');
    $(document).on('change', '#ScanningTarget', function () {
        resetAll();
        switch (parseInt($(""#ScanningTarget"").val())) {
            case ");
                // Each case label is an enum member cast to int and written as a bare number,
                // which matches parseInt of the selected option. resetAll runs before the switch,
                // so a case only has to show its own rows. The Domain case also shows the OU and
                // site filter buttons and relabels the Netbios row.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Domain));
                writer.Write(@":
                $("".assetCollection"").css('display', 'none');
                $("".DomainAS, .DomainNetbios, .addbuttons, .ActiveScanning"").show();
                $("".AddOUFilter, .AddSiteFilter, .balloonoufilter"").show();
                $("".AdsiPath, .SiteAS"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                // Workgroup shows only its own row and keeps asset collection hidden.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Workgroup));
                writer.Write(@":
                $("".Workgroup"").css('display', 'table-row');
                $("".assetCollection"").css('display', 'none');
                break;
            case ");
                // recheckSchedule runs before the rows appear. Since resetAll has just ticked
                // every day box, it unticks Recurring. scanTime is hidden in one statement and set
                // to table-cell in the next, so it ends up visible.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.IpRange));
                writer.Write(@":
                recheckSchedule();
                $("".IPAddress, .Schedule, .Recurring,  #chRecurring"").css('display', 'table-row');
                $("".assetCollection, #scanTime"").css('display', 'none');
                $(""#scanTime"").css('display', 'table-cell');
                break;
            case ");
                // The asset group, asset type and report cases differ only in which selector row
                // they show next to schedule, recurring, chRecurring and asset collection.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AssetGroup));
                writer.Write(@":
                recheckSchedule();
                $("".assetGroup, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AssetType));
                writer.Write(@":
                recheckSchedule();
                $("".assetType, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Report));
                writer.Write(@":
                recheckSchedule();
                $("".assetReport, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                // ActiveDirectory and the two ADSI cases call enableScheduleDay. It re-enables
                // every day box and hides chRecurring, so these types offer day boxes but no
                // Recurring checkbox.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ActiveDirectory));
                writer.Write(@":
                $("".Target, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case ");
                // ADSIPATH and AD_ExchangeScan emit identical bodies: ADSI path, Netbios domain
                // and schedule rows.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ADSIPATH));
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AD_ExchangeScan));
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                // ActiveDirectoryPath and ADSIPathRecurring show the Recurring row but hide
                // chRecurring and never show the Schedule row, so the day boxes stay hidden.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ActiveDirectoryPath));
                writer.Write(@":
                $("".Target, .DomainNetbios, .Recurring"").css('display', 'table-row');
                $("".assetCollection, #chRecurring"").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ADSIPathRecurring));
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Recurring"").css('display', 'table-row');
                $("".assetCollection, #chRecurring"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                // AmazonAWS shows region checkboxes, schedule and recurrence, then the AWS info
                // block.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AmazonAWS));
                writer.Write(@":
                recheckSchedule();
                $("".awsregions, .Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.awsinfo').show();

                if (");
                // AwsCredentials.Count is written as a number, so the comparison with 0 is settled
                // when the page renders. With no stored credential, the new-credential option is
                // checked, the existing list hidden and the name, access key and secret key fields
                // enabled.
                writer.Write(HttpUtility.HtmlEncode(AwsCredentials.Count));
                // updateDefaultScheduleDaysToCreationDay replaces the all-ticked days left by
                // resetAll with the single weekday of the database time.
                writer.Write(@" == 0) {
                    $('#newAwsCredential').prop('checked','true');
                    $('.awscredentials').hide();
                    $('#awscredname').prop('disabled', false);
                    $('#accesskey').prop('disabled', false);
                    $('#secretkey').prop('disabled', false);
                }

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                // When has64BitScanningService is true, only the error is shown and the schedule
                // rows stay hidden. Otherwise the schedule rows appear and the username and
                // password fields are cleared.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Office365));
                writer.Write(@":
                if (has64BitScanningService) {
                    $('.office365error').show();
                    $('.Description').hide();
                    $('.enabled').hide();
                    $('#dialogOK').hide();
                }
                else {
                    recheckSchedule();
                    $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                    $('.office365info').show();
                    $('#username').val('');
                    $('#password').val('');

                    if (restrictFeatureAccess) {
                        $('.unlimitedassetswarning').removeClass('hide');
                    }
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                // AzureScan shows subscription and resource group rows along with the resource
                // group filter button.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AzureScan));
                writer.Write(@":
                recheckSchedule();
                $("".AddResourceGroupFilter, .balloonsubscriptionfilter"").show();
                $("".azureSubscription, .azureResourceGroup, .Schedule, .Recurring, #chRecurring"").css('display', 'table-row');

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                // Intune, ChromeOS, AirWatch and MicrosoftConfigurationManager clear the username
                // and password and show their own info block.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Intune));
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.intuneinfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                // ChromeOS, AirWatch and MicrosoftConfigurationManager skip
                // updateDefaultScheduleDaysToCreationDay, so their day boxes stay all ticked from
                // resetAll.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ChromeOS));
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.chromeosinfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AirWatch));
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.airwatchinfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                // This case also shows the sccm rows, which the style block hides by default.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.MicrosoftConfigurationManager));
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.sccminfo, .sccm').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                // Office365v2, IntuneV2 and AzureADV2 hide .display-none elements and call
                // setInitialVisibilityMicrosoftCloudServiceCredential, which chooses between new
                // and existing credential fields from the stored count.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Office365v2));
                writer.Write(@":
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.office365v2info').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential(); 

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.IntuneV2));
                writer.Write(@":
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.intunev2info').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential();             

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();


                break;
            case ");
                // AzureADV2 follows the same steps as the two cases above with its own info block.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AzureADV2));
                // After the switch, disableCheckbox locks pairs: a ticked chPing disables
                // savePingedId and the reverse, and likewise chWindows with chNewWindowsOnly.
                // resetAll restores each text input to its value attribute, empties textareas,
                // re-enables and ticks every day box, re-hides warnings and type rows, and clears
                // the password. It also removes added filter rows; site filter rows carry the
                // OUFilter class on their tr, so they go too. Filter buttons insert a row after
                // their own row, and deleteinputfieldrow removes its row.
                writer.Write(@": /*Azure AD*/
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.azureadinfo').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();
                break;
        }

        disableCheckbox();
    });

    function enableScheduleDay() {
        $('.scheduleDay')
            .each(function () {
                $(this).children().first().prop('disabled', false);
            });
        $(""#chRecurring"").hide();
    };

    function resetAll() {
        $("".rred"").empty();
        var textInputs = $(""#scanningTargetsTable"").find(""input[type=text]"");
        $.each(textInputs, function () {
            $(this).removeClass(""verror"");
            $(this).val($(this).attr(""value"")); //set back to default
        });
        textInputs = $(""#scanningTargetsTable "").find(""textarea"");
        textInputs.val("""");
        textInputs.removeClass(""verror"");
        $('.scheduleDay input:checkbox').each(function () {
            $(this).prop('disabled', false);
            $(this).prop('checked', true);
        });
        $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
        $('.balloonoufilter, .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .assetGroup, .AddOUFilter, .AddSiteFilter, #scanTime, .awsregions, .azureSubscription, .azureResourceGroup, .AddResourceGroupFilter, .balloonsubscriptionfilter, .office365info, .intuneinfo, .chromeosinfo, .office365error, .ResourceGroupFilter, .airwatchinfo, .sccminfo, .office365v2info, .intunev2info, .azureadinfo, .awsinfo').hide();
        $('#dialogOK, .Description, .enabled').show();
        $('.OUFilter,.SiteFilter').remove();
        $('#password').val('');
    }

    function recheckSchedule() {
        if ($("".scheduleDay input:checkbox:checked"").length > 0) {
            $('#chRecurring').prop('checked', false);
        }
        else if ($('#chRecurring').prop('checked') == true) {
            $("".scheduleDay input:checkbox"").prop('disabled', true);
        }
    };

    $("".AddOUFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""OUFilter""><td>OU Filter</td><td><input type=""text"" name=""OUFilter"" style=""width: 230px;"" class=""OUFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });

    $("".AddResourceGroupFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""ResourceGroupFilter""><td>Resource Group Filter</td><td><input type=""text"" name=""ResourceGroupFilter"" style=""width: 230px;"" class=""ResourceGroupFilter ResourceGroupValidation nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });

    $("".AddSiteFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""OUFilter""><td>Site Filter</td><td><input type=""text"" name=""SiteFilter"" style=""width: 230px;"" class=""SiteFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });
    $(document).on('click', '.deleteinputfieldrow', function (event) {
        event.preventDefault();
        $(this).closest('tr').remove();
    });

    function disableCheckbox() {
        if ($('#chPing').prop('checked') == true) {
            document.getElementById('savePingedId').disabled = true;
        }
        else
            document.getElementById('savePingedId').disabled = false;

        if ($('#savePingedId').prop('checked') == true) {
            document.getElementById('chPing').disabled = true;
        }
        else
            document.getElementById('chPing').disabled = false;

        if ($('#chWindows').prop('checked') == true) {
            document.getElementById('chNewWindowsOnly').disabled = true;
        }
        else
            document.getElementById('chNewWindowsOnly').disabled = false;

        if ($('#chNewWindowsOnly').prop('checked') == true) {
            document.getElementById('chWindows').disabled = true;
        }
        else
            document.getElementById('chWindows').disabled = false;
    }

    $(document).on('click', '#chPing', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#savePingedId', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#chWindows', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#chNewWindowsOnly', function (e) {
        disableCheckbox();
    });

    $(document).ready(function () {
        $(""#");
                // ClientID supplies the rendered ids of the server-side IP text boxes, and key
                // code 32 (space) is cancelled in both.
                writer.Write(HttpUtility.HtmlEncode(txtIpStart.ClientID));
                writer.Write(", #");
                writer.Write(HttpUtility.HtmlEncode(txtIpend.ClientID));
                writer.Write(@""").keydown(function (event) {
            if (event.keyCode == 32) {
                event.preventDefault();
            }
        });

        $(""#");
                // This handler is bound through ClientID but trims the elements whose ids are
                // txtIpStart and txtIpend. It reaches the same boxes only while ClientID yields
                // exactly those ids.
                writer.Write(HttpUtility.HtmlEncode(txtIpStart.ClientID));
                writer.Write(", #");
                writer.Write(HttpUtility.HtmlEncode(txtIpend.ClientID));
                // Triggering change on ScanningTarget at ready runs resetAll and the type switch
                // once, so the initial form matches the preselected type. Spinner inputs get
                // numeric and spinner, and their keydown is cancelled so values change only
                // through the spinner buttons.
                writer.Write(@""").focusout(function (event) {
            var trimmedStartIp = $.trim($(""#txtIpStart"").val());
            var trimmedEndIp = $.trim($(""#txtIpend"").val());
            $(""#txtIpStart"").val(trimmedStartIp);
            $(""#txtIpend"").val(trimmedEndIp);
        });

        $('#ScanningTarget').trigger('change');

        $("".jsonKeyInfoIcon"").tooltip({
            content: ""<img src='");
                // The encoded prefix forms the tooltip image URL, written inside a single-quoted
                // attribute within a JavaScript string.
                writer.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // A second ScanningTarget change handler is bound without off. It also runs on
                // each type change, clearing the secret and thumbprint and setting the
                // authentication select to 1. awsregionchk changes rebuild awsregions as the
                // checked values joined by commas with no leading comma, so ticking a and b gives
                // "a,b". togglepassword, showsecret and showcertificatethumbprint switch their
                // field between text and password types.
                writer.Write(@"images/exampleJSONKey.png'/>""
        });

        $(document).off('keydown', '#addscanningtargetfrm .spinner');
        $(document).on('keydown', '#addscanningtargetfrm .spinner', function (event) {
            event.preventDefault();
        });
        $('#addscanningtargetfrm .spinner').numeric();
        $('#addscanningtargetfrm .spinner').spinner();
    });

    $(document).on('change', '#ScanningTarget', function() {
        $('#microsoftcloudserviceclientsecret').val('');
        $('#microsoftcloudservicecertificatethumbprint').val('');
        $('#microsoftcloudserviceauthenticationselect').val('1');
    });

    $(document).off('change', '.awsregionchk');
    $(document).on('change', '.awsregionchk', function () {
        var regions = '';
        $('.awsregionchk').each(function () {
            if ($(this).prop('checked')) {
                if (regions != '') regions += ',';
                regions += $(this).attr('value');
            }
        });

        $('#awsregions').val(regions);
    });

    $(document).off('change', '#togglepassword');
    $(document).on('change', '#togglepassword', function () {
        if ($(this).prop('checked')) {
            $('#password').attr('type', 'text');
        } else {
            $('#password').attr('type', 'password');
        }
    });

    
    $(document).off('change', '#showsecret');
    $(document).on('change', '#showsecret', function () {
        if ($(this).prop('checked')) {
            $('#microsoftcloudserviceclientsecret').attr('type', 'text');
        } else {
            $('#microsoftcloudserviceclientsecret').attr('type', 'password');
        }
    });

    $(document).off('change', '#showcertificatethumbprint');
    $(document).on('change', '#showcertificatethumbprint', function () {
        if ($(this).prop('checked')) {
            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'text');
        } else {
            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'password');
        }
    });

    $('#microsoftcloudserviceauthenticationselect').val('1');

    $(""#microsoftcloudserviceauthenticationselect"").change(function (event) {
        if (event.currentTarget.value == ");
                // ClientSecret and CertificateThumbprint are written as their int values. Choosing
                // one shows its row and hides the other; any other value leaves both rows as they
                // were. Both fields are cleared on every change.
                writer.Write(HttpUtility.HtmlEncode((int)enumMicrosoftCloudServiceAuthenticationType.ClientSecret));
                writer.Write(@") {
            $('#microsoftcloudserviceclientsecretrow').show();
            $('#microsoftcloudservicecertificatethumbprintrow').hide();
        } else if (event.currentTarget.value == ");
                writer.Write(HttpUtility.HtmlEncode((int)enumMicrosoftCloudServiceAuthenticationType.CertificateThumbprint));
                writer.Write(@") {
            $('#microsoftcloudserviceclientsecretrow').hide();
            $('#microsoftcloudservicecertificatethumbprintrow').show();
        }
        $('#microsoftcloudserviceclientsecret').val('');
        $('#microsoftcloudservicecertificatethumbprint').val('');
    });

    $('#microsoftcloudservicecertificatethumbprintrow').hide();

    ");
                // Decided on the server. With no stored cloud credentials, the emitted script
                // marks the credential fields required from the start. Otherwise nothing is
                // written, and the select's change handler adds required only while its value is
                // empty.
                if (MicrosoftCloudServiceCredentials.Count == 0)
                {
                    writer.Write(@"
        $('.microsoftCloudServiceCredRequiredField').addClass(""required"");
    ");
                }
                // An empty value in microsoftcloudservicecredentialselect adds the required class
                // to the credential fields, and any other value removes it.
                writer.Write(@"

    $(""#microsoftcloudservicecredentialselect"").change(function (event) {
        if (event.currentTarget.value == '') {
            $('.microsoftCloudServiceCredRequiredField').addClass(""required"");
        }
        else {
            $('.microsoftCloudServiceCredRequiredField').removeClass(""required"");
        }
        
    });

    $(document).off('keyup', '#addscanningtargetfrm #credname #awscredname');
    $(document).on('keyup', '#addscanningtargetfrm #credname #awscredname', function () {
        if ($(this).val() != '') $(this).removeClass('verror');
    });

    function updateDefaultScheduleDaysToCreationDay() {
        var databaseDateTime = '");
                // DatabaseDateTime is HTML-encoded into a single-quoted string and parsed by the
                // browser's Date. getDay counts Sunday as 0, so a Wednesday gives 3 and only chWed
                // stays ticked. A string the browser can't parse gives NaN, which matches no
                // comparison and leaves every day unticked.
                writer.Write(HttpUtility.HtmlEncode(DatabaseDateTime));
                // newAwsCredential and existingAwsCredential enable or disable the three AWS entry
                // fields. setVisibilityMicrosoftCloudServiceCredential(isNew) disables the
                // existing-credential select, and its selectpicker button found by data-id, when
                // isNew is true. When isNew is false it disables the name, application id,
                // directory id, authentication select, client secret and showsecret instead.
                writer.Write(@"';
        var dayNumber = (new Date(databaseDateTime)).getDay();

        document.getElementById(""chMon"").checked = (dayNumber === 1);
        document.getElementById(""chTue"").checked = (dayNumber === 2);
        document.getElementById(""chWed"").checked = (dayNumber === 3);
        document.getElementById(""chThu"").checked = (dayNumber === 4);
        document.getElementById(""chFri"").checked = (dayNumber === 5);
        document.getElementById(""chSat"").checked = (dayNumber === 6);
        document.getElementById(""chSun"").checked = (dayNumber === 0);
    }

    $(document).on('click', '#newAwsCredential', function () {
        $('#awscredname').prop('disabled', false);
        $('#accesskey').prop('disabled', false);
        $('#secretkey').prop('disabled', false);
    });

    $(document).on('click', '#existingAwsCredential', function () {
        $('#awscredname').prop('disabled', true);
        $('#accesskey').prop('disabled', true);
        $('#secretkey').prop('disabled', true);
    });

    $(document).on('click', '#newMicrosoftCloudServiceCredential', function () {
        setVisibilityMicrosoftCloudServiceCredential(true);   
    });

    $(document).on('click', '#existingMicrosoftCloudServiceCredential', function () {
        setVisibilityMicrosoftCloudServiceCredential(false);
    });

    function setVisibilityMicrosoftCloudServiceCredential(isNew)
    {
        $('#microsoftcloudservicecredentialselect').prop('disabled', isNew);
        document.querySelector('[data-id=""microsoftcloudservicecredentialselect""]').disabled = isNew
        $('#microsoftcloudservicecredentialname').prop('disabled', !isNew);
        $('#microsoftcloudserviceapplicationid').prop('disabled', !isNew);
        $('#microsoftcloudservicedirectoryid').prop('disabled', !isNew);
        $('#microsoftcloudserviceauthenticationselect').prop('disabled', !isNew);
        document.querySelector('[data-id=""microsoftcloudserviceauthenticationselect""]').disabled = !isNew
        $('#microsoftcloudserviceclientsecret').prop('disabled', !isNew);
        $('#showsecret').prop('disabled', !isNew);
    }

    function setInitialVisibilityMicrosoftCloudServiceCredential()
    {
        if (");
                // The stored cloud credential count is written at render time. With none, the new
                // option is checked and the new-credential fields are enabled; otherwise the
                // existing-credential select is used.
                writer.Write(HttpUtility.HtmlEncode(MicrosoftCloudServiceCredentials.Count));
                // The style block hides type-specific rows by default, so nothing shows before the
                // initial change trigger runs the switch.
                writer.Write(@" == 0) {
            $('#newMicrosoftCloudServiceCredential').prop('checked','true');
            setVisibilityMicrosoftCloudServiceCredential(true);
        }
        else
        {
            setVisibilityMicrosoftCloudServiceCredential(false);
        }  
    }
</script>
<style>
    .ui-tooltip {
        min-width: 440px;
    }

    .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target, .assetGroup, .awsregions, .sccm {
        display: none;
    }

    #chRecurring, #DNSCheck, #enabledcheck {
        margin-left: 1px;
    }

    #DNSCheck, #enabledcheck {
        margin-left: 7px;
    }

    .deleteinputfieldrow {
        text-decoration: none !important;
    }

    #addscanningtargetfrm input[type='checkbox'] {
        margin-top: 2px;
    }

    #scanningTargetsTable .selectp + div {
        width: 250px;
    }

    #ExclusionTypesTable .selectp + div {
        width: 250px;
    }

    #addscanningtargetfrm label {
        white-space: nowrap;
    }

    #addscanningtargetfrm label {
        white-space: nowrap;
    }

    #addscanningtargetfrm .ui-spinner {
        float: left;
    }
</style>

    ");
                // Control 4 carries the add-target form the script drives. It is written last and
                // the branch returns.
                parameterContainer.Controls[4].RenderControl(writer);
                writer.Write("\r\n");
                return;
            }

            // Unlike the add form, the target type is fixed by the type request value. The switch
            // therefore runs once at ready instead of on change, and license checks happen on the
            // server by emitting or omitting the warning line per case.
            if (!IsPostBack && Request["action"] == "actEditScanTarget")
            {
                // Time pickers are created disabled and re-enabled in a 1 ms timeout, which also
                // sets focus: type values 4, 5, 6 and 15 focus the Description textarea, and any
                // other type focuses the form's first input. chRecurring and the length handlers
                // mirror the add form but are rebound with off first.
                writer.Write(@"
        <script type=""text/javascript"">

            $(document).ready(function () {
                $('.time').LSTimePicker();
                $('.time').timepicker('disable');
                $('#acteditscantargetFrm .selectp').selectpicker();

                setTimeout(function () {
                    $('.time').timepicker('enable');

                    var scanningTargetType = ");
                // int.Parse throws when type is missing, non-numeric or outside int range, and the
                // exception propagates out of this method. Parsing to int and back means only
                // digits reach the script.
                writer.Write(HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@";
                    if (scanningTargetType == 4 || scanningTargetType == 5 || scanningTargetType == 6 || scanningTargetType == 15) $('textarea[name=""Description""]').focus();
                    else $('#acteditscantargetFrm input').first().focus();
                }, 1);


                $(document).off('click', '#chRecurring');
                $(document).on('click', '#chRecurring', function () {
                    if ($(this).prop('checked')) {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('checked', false);
                            $(this).children().first().prop('disabled', true);
                        });
                    }
                    else {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('disabled', false);
                        });
                    }

                });

                $(document).off(""keyup change"", '.ResourceGroupValidation');
                $(document).on(""keyup change"", '.ResourceGroupValidation', function () {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $("".ui-dialog-buttonpane .verror"").remove();

                    if (inputLength >= 255) {
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>"");
                    }
                });

                $(document).off(""keyup change"", '#description');
                $(document).on('keyup change', '#description', function () {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $("".ui-dialog-buttonpane .verror"").remove();

                    if (inputLength >= 1000) {
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>"");
                    }
                });

                $(""#hiddenTarget"").val(");
                // hiddenTarget starts as the request type. Some cases below overwrite it with a
                // fixed number.
                writer.Write(HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@");
                switch (");
                // The switch value is the parsed type written as a number, so in the browser at
                // most one case runs, and none when the type matches no listed member.
                writer.Write(HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@") {
                    case ");
                // Every case calls HideAll before showing its rows, so only that type's rows end
                // up visible.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Domain));
                writer.Write(@":
                        HideAll();
                        $("".ActiveScanning, .DomainNetbios, .DomainAS"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Workgroup));
                writer.Write(@":
                        HideAll();
                        $("".Workgroup"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                // IpRange also asks the server for an estimated scan time from the current start,
                // end and ping timeout values.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.IpRange));
                writer.Write(@":
                        HideAll();
                        $("".IPAddress, .Schedule, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $.post(""");
                // The encoded prefix builds the URL of this same page, posted with action
                // getscantime.
                writer.Write(HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                writer.Write(@"Scanning/ScanningMethods/ScanningServerActions.aspx"", { action: ""getscantime"", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: """);
                // Servername is HTML-encoded into a double-quoted JavaScript string. The reply is
                // split on commas as time and colour: for "3 hours,#FF0000" the label reads
                // "Estimated scan time: 3 hours" in that colour, and confirmmessage.confirm
                // receives a prompt. Any other colour clears the prompt.
                writer.Write(HttpUtility.HtmlEncode(Request["Servername"]));
                writer.Write(@""" }, function (data) {
                            var dataarr = data.split(',');
                            if (dataarr[1] == ""#FF0000"") {
                                confirmmessage.confirm = ""The estimated time frame to scan this ip range is: "" + dataarr[0] + "" Are you sure you want to add this range?"";
                            } else {
                                confirmmessage.confirm = undefined;
                            }
                            $(""#scanTimeEdit"").html(""Estimated scan time: "" + dataarr[0]);
                            $(""#scanTimeEdit"").css('color', dataarr[1]);
                        });
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AssetGroup));
                writer.Write(@":
                        HideAll();
                        $("".assetGroup, .Schedule, .Recurring, .assetCollection"").css('display', 'table-row');
                        break;
                    case ");
                // AssetType and Report show no assetCollection row here, unlike AssetGroup.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AssetType));
                writer.Write(@":
                        HideAll();
                        $("".assetType, .Schedule, .Recurring"").css('display', 'table-row');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Report));
                writer.Write(@":
                        HideAll();
                        $("".assetReport, .Schedule, .Recurring"").css('display', 'table-row');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ActiveDirectory));
                writer.Write(@":
                        HideAll();
                        $("".Target, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ADSIPATH));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AD_ExchangeScan));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ActiveDirectoryPath));
                writer.Write(@":
                        HideAll();
                        $("".Target, .DomainNetbios, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ADSIPathRecurring));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                // The cloud cases from here on show only the recurrence and schedule rows and keep
                // asset collection hidden.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AmazonAWS));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                // Evaluated on the server: the line removing hide from the warning is emitted into
                // this case only when the license lacks feature access, so the browser makes no
                // check of its own.
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Office365));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                // Same server-side license test for Office365. Each following case repeats it
                // within its own case body.
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AzureScan));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule, .azureSubscription"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Intune));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.ChromeOS));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AirWatch));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.MicrosoftConfigurationManager));
                // This case and the three after it overwrite hiddenTarget with fixed values 18 to
                // 21, replacing the value taken from the request type.
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $(""#hiddenTarget"").val(""18"");
                        ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                // Office365v2 and IntuneV2 also show their own info block, which HideAll hides.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.Office365v2));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                            $('.office365v2info').show();
                        $(""#hiddenTarget"").val(""19"");
                        ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                            $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.IntuneV2));
                writer.Write(@": 
                       HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $('.intunev2info').show();
                        $(""#hiddenTarget"").val(""20"");
                        ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break; 
                    case ");
                // AzureADV2 shows azureadinfo, which HideAll doesn't hide.
                writer.Write(HttpUtility.HtmlEncode((int)LS.Configuration.AssetService.enumScanningTargetType.AzureADV2));
                writer.Write(@": /* Azure AD */
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $('.azureadinfo').show();
                        $(""#hiddenTarget"").val(""21"");
                        ");
                if (!LsLicense.HasAccessToFeatures())
                {
                    writer.Write(@"
                            $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                // After the switch, disableEditCheckbox applies the same pairwise locks as the add
                // form to the Id-suffixed boxes. HideAll hides a shorter list of rows than
                // resetAll and leaves inputs alone. IP trimming here runs only when both edit
                // boxes are non-empty.
                writer.Write(@"
                        break;
                }

                disableEditCheckbox();

                $(document).off('keydown', '#acteditscantargetFrm .spinner');
                $(document).on('keydown', '#acteditscantargetFrm .spinner', function (event) {
                    event.preventDefault();
                });
                $('#acteditscantargetFrm .spinner').numeric();
                $('#acteditscantargetFrm .spinner').spinner();
            });

            function HideAll() {
                $('.assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .azureSubscription, .office365v2info, .intunev2info').css('display', 'none');
                $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
            }

            $("".AddOUFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>OU Filter:</td><td><input type=""text"" name=""OUFilter"" style=""width: 230px;"" class=""OUFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $("".AddResourceGroupFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Resource Group Filter:</td><td><input type=""text"" name=""ResourceGroupFilter"" style=""width: 230px;"" class=""ResourceGroupFilter ResourceGroupValidation nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $("".AddSiteFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Site Filter:</td><td><input type=""text"" name=""SiteFilter"" style=""width: 230px;"" class=""SiteFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $(document).on('click', '.deleteinputfieldrow', function (event) {
                event.preventDefault();
                $(this).closest('tr').remove();
            });

            function disableEditCheckbox() {
                if ($('#chPingId').prop('checked') == true) {
                    document.getElementById('chSavePingedId').disabled = true;
                }
                else
                    document.getElementById('chSavePingedId').disabled = false;

                if ($('#chSavePingedId').prop('checked') == true) {
                    document.getElementById('chPingId').disabled = true;
                }
                else
                    document.getElementById('chPingId').disabled = false;

                if ($('#chWindowsId').prop('checked') == true) {
                    document.getElementById('chNewWindowsOnlyId').disabled = true;
                }
                else
                    document.getElementById('chNewWindowsOnlyId').disabled = false;

                if ($('#chNewWindowsOnlyId').prop('checked') == true) {
                    document.getElementById('chWindowsId').disabled = true;
                }
                else
                    document.getElementById('chWindowsId').disabled = false;
            }

            $(document).on('click', '#chPingId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chSavePingedId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chWindowsId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chNewWindowsOnlyId', function (e) {
                disableEditCheckbox();
            });

            $(document).ready(function () {
                $(""#IpstartEdit, #IpendEdit"").keydown(function (event) {
                    if (event.keyCode == 32) {
                        event.preventDefault();
                    }
                });

                $(""#IpstartEdit, #IpendEdit"").focusout(function (event) {
                    if ($(""#IpstartEdit"").val() != '' && $(""#IpendEdit"").val() != '') {
                        var trimmedStartIp = $.trim($(""#IpstartEdit"").val());
                        var trimmedEndIp = $.trim($(""#IpendEdit"").val());
                        $(""#IpstartEdit"").val(trimmedStartIp);
                        $(""#IpendEdit"").val(trimmedEndIp);
                    }
                });
            });

        </script>

        <style>
            .DomainNetbios, .DomainAS, .ActiveScanning, .assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target {
                display: none;
            }

            .deleteinputfieldrow {
                text-decoration: none !important;
            }

            #scanTimeEdit {
                position: absolute;
                left: 23px;
                margin-bottom: 10px;
                margin-top: -15px;
            }

            @-moz-document url-prefix() {
                #scanTimeEdit {
                    position: absolute;
                    left: 0px;
                    margin-bottom: 10px;
                    margin-top: -15px;
                }
            }

            #acteditscantargetFrm input[type='checkbox'] {
                margin-top: 2px;
            }

            #acteditscantargetFrm .selectp + div {
                width: 250px;
            }

            #acteditscantargetFrm .ui-spinner { 
                float: left; 
            } 
        </style>

    ");
                // Control 5 holds the edit form and the branch returns.
                parameterContainer.Controls[5].RenderControl(writer);
                writer.Write("\r\n\r\n    \r\n");
                return;
            }

            // The preferred domain controller branch has no script. Add and edit share control 6.
            if (!IsPostBack)
            {
                if (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController")
                {
                    // The same control serves both actions, so anything that tells them apart lies
                    // inside it.
                    parameterContainer.Controls[6].RenderControl(writer);
                    writer.Write("\r\n");
                    return;
                }
            }

            // Changing exclusion servers reuses the isGlobal synchronisation from the exclusion
            // editor and adds a reason handler for each server row.
            if (!IsPostBack && Request["action"] == "changeExclusionServers")
            {
                // The reason handler keeps the select id after its first 20 characters and appends
                // it to "comment" to find that server's comment field, so an id ending in SRV01
                // looks up commentSRV01. A value of -1 shows that field; any other value hides and
                // clears it.
                writer.Write(@"
    <style type=""text/css"">
        #editExclusionfrm tr {
            border-bottom: solid 1px #cccccc;
        }

        #editExclusionfrm label {
            float: left;
            width: 200px;
        }
    </style>
    <script type=""text/javascript"">
        $(document).off('change', '#isGlobal');
        $(document).on('change', '#isGlobal', function () {
            if ($(this).prop('checked')) $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', true).parent().parent().css(""background"", ""lightblue"");
            else $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', false).parent().parent().css(""background"", ""none"");
        });
        $(document).off('change', '#chooseScanningServers input:not(""#isGlobal"")');
        $(document).on('change', '#chooseScanningServers input:not(""#isGlobal"")', function () {
            if ($(this).prop('checked')) {
                $(this).parent().parent().css(""background"", ""lightblue"");
            } else {
                $(this).parent().parent().css(""background"", ""none"");
            }

            if ($('#chooseScanningServers input:not(""#isGlobal""):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
            else $('#isGlobal').prop('checked', false);
        });

        $(document).off('change', '.assetexclusionreason_multipleservers');
        $(document).on('change', '.assetexclusionreason_multipleservers', function () {
            var id = $(this).attr('id');
            var e = $(this).get(0);
            var value = e.options[e.selectedIndex].value;
            var servername = id.substring(20);
            var comment = document.getElementById(""comment"" + servername);

            if (value != '-1') {
                comment.style.display = 'none';
                comment.value = """";
            } else {
                comment.style.display = 'table-row';
            }
        });

    </script>
    ");
                // Control 7 is written after the script and the branch returns.
                parameterContainer.Controls[7].RenderControl(writer);
                writer.Write("\r\n");
                return;
            }

            // The last check needs no return, since nothing follows. Like the first branch, it
            // renders its control with no script.
            if (!IsPostBack && Request["action"] == "delExclude")
            {
                // Control 8 is the final index read, so parameterContainer needs at least nine
                // children whenever this action is requested.
                parameterContainer.Controls[8].RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }
}
