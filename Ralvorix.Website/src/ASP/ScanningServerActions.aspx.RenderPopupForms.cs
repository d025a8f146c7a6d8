/*
 * Renders the markup for one popup form of the scanning-server actions page. The form is chosen by
 * the request's action value, and only on a first load, never on a postback. A single render
 * method first disables caching, then works through a chain of action checks. The first check that
 * matches writes that form's inline script and style, renders one child of the supplied container
 * by index, and returns. The container's children must stay in the order the branches expect, from
 * index 0 for addscanningtext to index 8 for delExclude. Server values such as the path prefix,
 * control client ids, license state and request parameters are HTML-encoded and spliced into the
 * emitted JavaScript.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    /// <summary>
    /// Page class for the scanning-server actions popups. It adds the rendering below to its base
    /// page, and implements IHttpHandler so ASP.NET can serve it directly. The scripts read members
    /// such as Action, CurrentScanServer, AwsCredentials, DatabaseDateTime, txtIpStart and
    /// txtIpend, whose values come from that page.
    /// </summary>
    public class scanning_scanningmethods_scanningserveractions_aspx : Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the response for one popup form. At most one branch below produces output, and
        /// parameterContainer must hold the form controls at the indexes each branch uses. Every
        /// branch requires !IsPostBack, so a postback or an action that matches no branch writes
        /// nothing beyond the cache headers. The order of the writer calls matters because literal
        /// script text and encoded server values are interleaved to complete single JavaScript
        /// statements. For example, "case ", an encoded 3 and ":" together form one case label.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            // Popup forms are fetched again each time they open, so the response is marked
            // uncacheable. Without this, a browser could show an earlier copy of a form whose
            // server lists or credential options have since changed.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            // An Expires value of -1 minutes dates the response in the past, so it counts as
            // already expired when it arrives.
            this.Response.Expires = -1;
            
            #line 30 "scanningserveractions.aspx"
            // Add-scanning-text form. Unlike the other branches, this test reads the Action
            // property rather than Request["action"]. It also has no return, so control falls
            // through to the later checks, which then decide on Request["action"] alone.
            if (!IsPostBack && Action == "addscanningtext") {

            
            #line default
            #line hidden
            
            #line 30 "scanningserveractions.aspx"
            // Container index 0 holds the add-scanning-text form. Only the control is rendered; no
            // script or style is emitted with it.
            parameterContainer.Controls[0].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n  ");
            
            #line 31 "scanningserveractions.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 32 "scanningserveractions.aspx"
            // Add-exclusion form. It renders container index 1 and then stops, so nothing further
            // is written for this action.
            if (!IsPostBack && Request["action"] == "frmaddexclusion") { 
            
            #line default
            #line hidden
            
            #line 33 "scanningserveractions.aspx"
            // Index 1 is the add-exclusion form. No script or style is emitted alongside it in
            // this branch.
            parameterContainer.Controls[1].RenderControl(__w);

            
            #line default
            #line hidden
            // The literal line breaks and spaces only lay out the emitted markup and have no
            // effect on behaviour.
            __w.Write("\r\n\r\n  ");
            
            #line 35 "scanningserveractions.aspx"
            
    // Ends rendering for the add-exclusion action. The brace that follows closes this branch, so
    // the import check below runs only if no earlier branch returned.
    return;

}
// Range import form. The upload posts into a hidden iframe so the popup page does not navigate
// away. When that frame finishes loading, the text of its body is read as the JSON result of the
// import.
if(Request["action"] == "loadimportranges" && !IsPostBack) {
            
            #line default
            #line hidden
            // On submit, importForm is retargeted to the frame named upload_target, and a load
            // handler is attached so uploadDone runs once the server has answered. uploadDone
            // reads the frame body and skips parsing when it is empty. Otherwise it parses the
            // body as an object with Error and Emsg fields. If Error is false, it reloads the
            // scanning targets and shows an info alert with Emsg appended. If Error is true, it
            // shows an error alert that includes Emsg.
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                document.getElementById('importForm').onsubmit = function () {\r\n                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe\r\n                    $(\"#upload_target\").load( function () { uploadDone(); });\r\n                };\r\n            });\r\n\r\n            function uploadDone() {\r\n                var ret = frames['upload_target'].document.getElementsByTagName(\"body\")[0].innerHTML;\r\n                if (ret != \"\") {\r\n                    var r = $.parseJSON(ret); //Parse JSON\r\n                    var succes = true;\r\n\r\n                    if (!r.Error) {\r\n                        ReloadScanningTargets();\r\n                        CustomAlert(\"The csv file was successfully imported.\" + r.Emsg, \"Import\", \"info\");\r\n                    } else {\r\n                        success = false;\r\n                        CustomAlert(\"The csv could not be imported. </br> \" + r.Emsg, \"Import\", \"error\");\r\n                    }\r\n\r\n                }\r\n                if (succes) {\r\n                    $(\"#DialogLoader\").dialog('destroy');\r\n                    $(\"#DialogLoader\").remove();\r\n                }\r\n            }\r\n\r\n        </script>\r\n \r\n");
            
            #line default
            #line hidden
            
            #line 68 "scanningserveractions.aspx"
            // Index 2 is the import form. When the document is ready, the script above looks up an
            // element with id importForm and a frame with id and name upload_target.
            parameterContainer.Controls[2].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("   \r\n  ");
            
            #line 69 "scanningserveractions.aspx"
            // Stops after the import form. The closing brace ends this branch.
            return;
}

// Exclusion editing form. Its script wires up the exclusion-type selector, the Windows event table
// and the scanning-server checkboxes, and then container index 3 is rendered.
if(!IsPostBack && Request["action"] == "acteditexclusion") {
            
            #line default
            #line hidden
            // The shared prev variable holds the highlighted event row, so only one row is marked
            // selected at a time. Clicking an unselected data row copies its title (source name)
            // and id (event id) into both the edit and hidden fields, and copies the text of its
            // last cell into SourcenameID. It then fetches the event details with $.get and shows
            // them as plain text in dialogpart. The fetch URL begins with the path prefix written
            // next.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n\r\n    var prev;\r\n    $(document).ready(function () {        \r\n        $('#ExclusionTypesTable .selectp').selectpicker();\r\n        sorttable.makeSortable($(\"#tbleventlogalert\")[0]);\r\n\r\n        $(\"#tbleventlogalert tr:not(:has(th))\").click(function (sender) {\r\n\r\n            //add class\r\n            if (!$(this).hasClass(\"selected\")) {\r\n                $(this).addClass(\"selected\");\r\n                if (prev != undefined) prev.removeClass(\"selected\");\r\n                prev = $(this);\r\n                $(\"#eventsourceEdit\").val(this.title);\r\n                $(\"#eventidEdit\").val(this.id);\r\n\r\n                $(\"#EventID\").val(this.id);\r\n                $(\"#Sourcename\").val(this.title);\r\n                $(\"#SourcenameID\").val($(\"td:last-child\", this).text());\r\n\r\n                var src = \"");
            
            #line 93 "scanningserveractions.aspx"
                // The path prefix is HTML-encoded and placed inside a JavaScript string. The
                // literal after it starts without a slash, so the prefix itself must supply any
                // separator before Configuration/.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // The sort links forward their clicks to header cells 2 to 4 of the hidden table
            // header, so sorting still goes through sorttable. Delegated handlers are removed with
            // off before on, so repeated loads of this form do not stack handlers on document.
            // Changing ExclusionType hides every section and clears its inputs, then shows only
            // the chosen one. Value 5 instead hides the server chooser and reason list, shows the
            // event picker and preselects its first row. Ticking type boxes with values 3 and 7
            // sets excludedTypes to ",3,7", with a leading comma.
            __w.Write("Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails\";\r\n                src += \"&EventID=\" + this.id;\r\n                src += \"&SourcenameID=\" + $(\"td:last-child\", this).text();\r\n\r\n                $.get(src, function (data) {\r\n                    $(\"#dialogpart\").text(data);\r\n                });\r\n            }\r\n        });\r\n\r\n        //catch and redirect th clicks\r\n        $(\"#sortevent\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            $(\"#tbleventlogalert thead tr th:nth-child(2)\").trigger(\"click\");\r\n        });\r\n        $(\"#sorteventid\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            $(\"#tbleventlogalert thead tr th:nth-child(3)\").trigger(\"click\");\r\n        });\r\n        $(\"#sorteventtotal\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            $(\"#tbleventlogalert thead tr th:nth-child(4)\").trigger(\"click\");\r\n        });\r\n        $(\"#tbleventlogalert thead\").hide();\r\n    });\r\n\r\n    $(document).off('change', '#AssetExclusionReason');\r\n    $(document).on('change', '#AssetExclusionReason', function() {\r\n        document.getElementById('comment').value = \"\";\r\n\r\n        $(\"#AssetExclusionReasonCommentLabel\").css(\"display\", \"none\");\r\n\r\n        if ($(this).val() == '-1') {\r\n            $(\"#AssetExclusionReasonComment\").css(\"display\", \"table-row\");\r\n        } else {\r\n            $(\"#AssetExclusionReasonComment\").css(\"display\", \"none\");\r\n        }\r\n    });  \r\n\r\n    $(document).off('change', '#ExclusionType');\r\n    $(document).on('change', '#ExclusionType', function () { \r\n        $(\"#WindowsExclusions\").css(\"display\", \"none\");\r\n        $(\"#excludewindows\").val(\"\");\r\n        $(\"#DomainExclusions\").css(\"display\", \"none\");\r\n        $(\"#TypeExclusions\").hide();\r\n        $(\"#IpAddressExclusions\").css(\"display\", \"none\");\r\n        $(\"#eventignoreExclusions\").css(\"display\", \"none\");\r\n        $(\"#dialogpart\").css(\"display\", \"none\");\r\n        $(\"#AllScanningServers\").css(\"display\", \"table-row\");\r\n        $(\"#editevents\").css(\"display\", \"none\");\r\n        $(\".verror\").html(\"\");\r\n        $('#Sourcename').val('');\r\n        $('#EventID').val('');\r\n        $('#dialogpart').html('');\r\n        $('#chooseScanningServers').show();\r\n        $('#selectExclusionDetails').css('border-right', 'solid 1px #dddddd');\r\n        $('#addScanningExclusionFrm #domainNameTxt').val('');\r\n        $('#addScanningExclusionFrm #IPaddress').val('');\r\n        $('#addScanningExclusionFrm #excludewindows').val(''); \r\n\r\n        $(\"#AssetExclusionReasons\").css(\"display\", \"table-row\");\r\n        document.getElementById('AssetExclusionReason').selectedIndex = 0;\r\n        $(\"#AssetExclusionReasonComment\").css(\"display\", \"none\");\r\n        document.getElementById('comment').value = \"\";\r\n\r\n        switch ($(\"#ExclusionType\").val()) {\r\n            case \"1\": // Windows Computer\r\n                $(\"#WindowsExclusions\").css(\"display\", \"table-row\");\r\n                break;\r\n            case \"2\": // Workgroup or Domain\r\n                $(\"#DomainExclusions\").css(\"display\", \"table-row\");\r\n                break;\r\n            case \"3\": // Asset Type\r\n                $(\"#TypeExclusions\").show();\r\n                break;\r\n            case \"4\": // IP Address or Range\r\n                $(\"#IpAddressExclusions\").css(\"display\", \"table-row\");\r\n                break;\r\n            case \"5\": // Windows Event\r\n                $('#chooseScanningServers').hide();\r\n                $('#selectExclusionDetails').css('border-right', 'none');\r\n                $(\"#eventignoreExclusions\").css(\"display\", \"table-row\");\r\n                $(\"#dialogpart\").css(\"display\", \"inline-block\");\r\n                $(\"#AllScanningServers\").css(\"display\", \"none\");\r\n                $(\"#editevents\").css(\"display\", \"inherit\");\r\n                setEventSelected($('#tbleventlogalert tbody tr:first-child'));\r\n                $(\"#AssetExclusionReasons\").css(\"display\", \"none\");\r\n                document.getElementById('AssetExclusionReason').selectedIndex = 0;\r\n                $(\"#AssetExclusionReasonComment\").css(\"display\", \"table-row\");\r\n                break;        \r\n        }\r\n     }); \r\n\r\n    $(\"#tblTypeExclusion :checkbox\").click(function () {\r\n        var allVals = \"\";\r\n        $(this).parent().parent().css(\"background\", \"\");\r\n        $('#tblTypeExclusion :checked').each(function () {\r\n            allVals = allVals + \",\" + $(this).val();\r\n            $(this).parent().parent().css(\"background\", \"lightblue\");\r\n        });\r\n\r\n        $(\"#excludedTypes\").attr(\"value\", allVals);\r\n\r\n    });\r\n\r\n    function setEventSelected(element) {\r\n        if (prev != undefined) prev.removeClass(\"selected\");\r\n        prev = element;\r\n        element.addClass(\"selected\");\r\n\r\n        $(\"#EventID\").val(element.attr('id'));\r\n        $(\"#Sourcename\").val(element.attr('title'));\r\n\r\n        var src = \"");
            
            #line 228 "scanningserveractions.aspx"
            // The same encoded prefix, here starting the details URL built inside
            // setEventSelected.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // setEventSelected matches the row-click handler, with two differences: it reads the
            // source name id from the fifth cell instead of the last cell, and it clears
            // validation errors before fetching. The isGlobal box and the per-server boxes stay in
            // step. Ticking isGlobal ticks and highlights every server, and isGlobal is ticked
            // only while no server box is unticked. For example, with three servers, unticking one
            // clears isGlobal and ticking it again sets isGlobal. The styles keep the event picker
            // hidden until type 5 shows it.
            __w.Write("Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails\";\r\n        src += \"&EventID=\" + element.attr('id');\r\n        src += \"&SourcenameID=\" + element.find('td:nth-child(5)').text();\r\n\r\n        $(\".verror\").html(\"\");\r\n        $('#Sourcename').removeClass('verror');\r\n        $('#EventID').removeClass('verror');\r\n\r\n        //add SourcenameID\r\n        $.get(src, function (data) {\r\n            $(\"#dialogpart\").text(data);\r\n        });\r\n    }\r\n\r\n    $(document).off('change', '#isGlobal');\r\n    $(document).on('change', '#isGlobal', function () {\r\n        if ($(this).prop('checked')) $('#chooseScanningServers input:not(\"#isGlobal\")').prop('checked', true).parent().parent().css(\"background\", \"lightblue\");\r\n        else $('#chooseScanningServers input:not(\"#isGlobal\")').prop('checked', false).parent().parent().css(\"background\", \"none\");\r\n    });\r\n    $(document).off('change', '#chooseScanningServers input:not(\"#isGlobal\")');\r\n    $(document).on('change', '#chooseScanningServers input:not(\"#isGlobal\")', function () {\r\n        if ($(this).prop('checked')) $(this).parent().parent().css(\"background\", \"lightblue\");\r\n        else $(this).parent().parent().css(\"background\", \"none\");\r\n\r\n        if ($('#chooseScanningServers input:not(\"#isGlobal\"):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);\r\n        else $('#isGlobal').prop('checked', false);\r\n    });\r\n</script>\r\n\r\n <style type=\"text/css\">\r\n     #dialogpart {\r\n         background-color: white;\r\n         padding: 5px;\r\n         height: 70px;\r\n         overflow-y: auto;\r\n         width: 500px;\r\n     }\r\n\r\n     #lsteventlogalertslist {\r\n         width: 500px;\r\n         float: left;\r\n         max-height: 150px;\r\n     }\r\n\r\n     #eventalertdetail {\r\n         width: 100%;\r\n         float: left;\r\n         height: 60px;\r\n     }\r\n\r\n     #tbleventlogalert {\r\n         padding: 0px;\r\n         margin: 0px;\r\n         table-layout: fixed;\r\n         width: 492px;\r\n     }\r\n\r\n         #tbleventlogalert td {\r\n             overflow: hidden;\r\n             text-overflow: ellipsis;\r\n             white-space: nowrap;\r\n         }\r\n\r\n         #tbleventlogalert th {\r\n             text-align: right;\r\n         }\r\n\r\n         #tbleventlogalert td:nth-child(3), #tbleventlogalert td:nth-child(4) {\r\n             text-align: right;\r\n         }\r\n\r\n     #DialogLoader {\r\n         padding: 0;\r\n         overflow-x: hidden;\r\n         overflow-y: hidden;\r\n         border-bottom: 1px solid grey;\r\n         display: none;\r\n     }\r\n\r\n     #tblheader span {\r\n         cursor: pointer;\r\n         -webkit-touch-callout: none;\r\n         -webkit-user-select: none;\r\n         -khtml-user-select: none;\r\n         -moz-user-select: none;\r\n         -ms-user-select: none;\r\n         user-select: none;\r\n     }\r\n\r\n     #eventignoreExclusions {\r\n         display: none;\r\n     }\r\n\r\n     #dialogpart {\r\n         display: none;\r\n     }\r\n\r\n     #editevents {\r\n         padding-top: 10px;\r\n         background-color: white;\r\n         display: none;\r\n         border-top: 1px solid grey;\r\n     }\r\n\r\n     #addscanningexclusionfrm label {\r\n         margin-right: 5px;\r\n     }\r\n </style>\r\n\r\n\r\n  ");
            
            #line default
            #line hidden
            
            #line 340 "scanningserveractions.aspx"
            // Index 3 is the exclusion edit form, whose element ids and classes the script above
            // targets.
            parameterContainer.Controls[3].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n\r\n  ");
            
            #line 342 "scanningserveractions.aspx"
            
    // Ends rendering for the exclusion edit action.
    return;

}
// Add-scanning-target form, the largest branch. Its script shows only the rows that belong to the
// chosen target type, enforces field length limits, and keeps paired checkboxes mutually
// exclusive. Container index 4 follows.
if(!IsPostBack && Request["action"] == "actaddscanningtarget") {
            
            #line default
            #line hidden
            // Two JavaScript booleans are declared first. The type switch further down reads both
            // of them.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    var has64BitScanningService = ");
            
            #line 345 "scanningserveractions.aspx"
                                      // Serializing a bool gives the literal true or false, and
                                      // HTML encoding leaves that unchanged. The value is true
                                      // only when a current scan server exists and its Is64bit is
                                      // false; a null server gives false. Target type 13 reads it
                                      // to choose between the error layout and the normal layout.
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(Newtonsoft.Json.JsonConvert.SerializeObject((object)CurrentScanServer != null && !CurrentScanServer.Is64bit)));
            
            #line default
            #line hidden
            __w.Write(";\r\n    var restrictFeatureAccess = ");
            
            #line 346 "scanningserveractions.aspx"
                               // True when the license grants no access to features. Target types
                               // 12 to 21 then unhide the unlimited-assets warning; for type 13,
                               // this happens only in its normal layout.
                               __w.Write(System.Web.HttpUtility.HtmlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(!LsLicense.HasAccessToFeatures())));
            
            #line default
            #line hidden
            // Recurring and day-based schedules exclude each other. Ticking chRecurring unticks
            // and disables the day boxes in the row before its table, and unticking it enables
            // them again. Scantype 2 adds class adsi to the target input and swaps the example
            // text. Each length check first removes any earlier error from the dialog button pane,
            // so at most one message shows. Because the tests use >=, a resource group name of
            // exactly 255 characters, a description of 1000 or a credential name of 100 already
            // triggers the message.
            __w.Write(";\r\n\r\n    $('.time').LSTimePicker();\r\n    $('#scanningTargetsTable .selectp').selectpicker();\r\n\r\n    $(document).on('click', '#chRecurring', function () {\r\n        if ($(this).prop('checked')) {\r\n            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {\r\n                $(this).children().first().prop('checked', false);\r\n                $(this).children().first().prop('disabled', true);\r\n            });\r\n        }\r\n        else {\r\n            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {\r\n                $(this).children().first().prop('disabled', false);\r\n            });\r\n        }\r\n    });\r\n\r\n    $(\"#Scantype\").off(\"change\");\r\n    $(\"#Scantype\").on(\"change\", function (event) {\r\n        if (this.value == \"2\") {\r\n            $(\"#Scantarget\").addClass(\"adsi\");\r\n            $(\"#example1\").text(\"OU=my organisational unit,dc=domain,dc=local\");\r\n\r\n        } else {\r\n            $(\"#Scantarget\").removeClass(\"adsi\");\r\n            $(\"#example1\").text(\"mycomputer\");\r\n        }\r\n    });\r\n\r\n    $(document).off(\"keyup change\", '.ResourceGroupValidation');\r\n    $(document).on(\"keyup change\", '.ResourceGroupValidation', function () {\r\n        var currentTarget = $(this);\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if (inputLength >= 255) {\r\n            $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>\");\r\n        }\r\n    });\r\n\r\n    $(document).off(\"keyup change\", '#description, #credname, #awscredname');\r\n    $(document).on('keyup change', '#description, #credname, #awscredname', function () {\r\n        var currentTarget = $(this);\r\n        var targetName = currentTarget.attr('id');\r\n        var inputLength = currentTarget.val().length;\r\n        $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n        if ((targetName === \"description\" && inputLength >= 1000) || (targetName === \"credname\" && inputLength >= 100)) {\r\n            var error = \"\";\r\n            if (targetName === \"description\") error = \"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>\";\r\n            else if (targetName === \"credname\") error = \"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>\";\r\n            $(\".ui-dialog-buttonpane\").prepend(error);\r\n        }\r\n    });\r\n\r\n    $(document).off('change', '#ScanningTarget');\r\n    $(document).on('change', '#ScanningTarget', function () {\r\n        resetAll();\r\n\r\n        switch (parseInt($(\"#ScanningTarget\").val())) {\r\n            case ");
            
            #line 390 "scanningserveractions.aspx"
          // Each case label is written from an integer, so the script gets the plain numbers 1 to
          // 21 that parseInt of the ScanningTarget value is compared with. Before the switch,
          // resetAll hides every optional row and restores the text inputs to their value
          // attributes, so each case only needs to show its own rows.
          __w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            // Case 1 shows the domain rows and the OU and site filter buttons, and labels the
            // Netbios field as a domain-only name.
            __w.Write(":\r\n                $(\".assetCollection\").css('display', 'none');\r\n                $(\".DomainAS, .DomainNetbios, .addbuttons, .ActiveScanning\").show();\r\n                $(\".AddOUFilter, .AddSiteFilter, .balloonoufilter\").show();\r\n                $(\".AdsiPath, .SiteAS\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 395 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            // Case 2 only adds the workgroup row to the reset layout.
            __w.Write(":\r\n                $(\".Workgroup\").css('display', 'table-row');\r\n                $(\".assetCollection\").css('display', 'none');\r\n                break;\r\n            case ");
            
            #line 399 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(3));
            
            #line default
            #line hidden
            // Case 3 shows the IP range rows. #scanTime is first hidden and then set to
            // table-cell, so it ends up visible as a cell.
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".IPAddress, .Schedule, .Recurring,  #chRecurring\").css('display', 'table-row');\r\n                $(\".assetCollection, #scanTime\").css('display', 'none');\r\n                $(\"#scanTime\").css('display', 'table-cell');\r\n                break;\r\n            case ");
            
            #line 404 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(4));
            
            #line default
            #line hidden
            // Cases 4 to 6 differ only in the selector row they show (asset group, asset type or
            // asset report) next to the schedule rows. recheckSchedule runs first. After resetAll
            // every day box is ticked, so recheckSchedule unticks chRecurring.
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".assetGroup, .Schedule, .Recurring,  .assetCollection, #chRecurring\").css('display', 'table-row');\r\n                break;\r\n            case ");
            
            #line 407 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(5));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".assetType, .Schedule, .Recurring,  .assetCollection, #chRecurring\").css('display', 'table-row');\r\n                break;\r\n            case ");
            
            #line 410 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(6));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".assetReport, .Schedule, .Recurring,  .assetCollection, #chRecurring\").css('display', 'table-row');\r\n                break;\r\n            case ");
            
            #line 413 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(7));
            
            #line default
            #line hidden
            // Case 7 shows the schedule days but calls enableScheduleDay. That call enables every
            // day box and hides chRecurring, so this type can only be scheduled by day.
            __w.Write(":\r\n                $(\".Target, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                enableScheduleDay();\r\n                $(\".assetCollection\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 416 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(8));
            
            #line default
            #line hidden
            __w.Write(":\r\n                $(\".AdsiPath, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                enableScheduleDay();\r\n                $(\".assetCollection\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 419 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(9));
            
            #line default
            #line hidden
            __w.Write(":\r\n                $(\".AdsiPath, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                enableScheduleDay();\r\n                $(\".assetCollection\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 422 "scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(10));
            
            #line default
            #line hidden
            // Cases 10 and 11 show the recurring row but hide its checkbox, which is the reverse
            // of cases 7 to 9.
            __w.Write(":\r\n                $(\".Target, .DomainNetbios, .Recurring\").css('display', 'table-row');\r\n                $(\".assetCollection, #chRecurring\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 425 "scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(11));
            
            #line default
            #line hidden
            __w.Write(":\r\n                $(\".AdsiPath, .DomainNetbios, .Recurring\").css('display', 'table-row');\r\n                $(\".assetCollection, #chRecurring\").css('display', 'none');\r\n                $('.DomainNetbios label').html('Domain (Netbios): ');\r\n                break;\r\n            case ");
            
            #line 428 "scanningserveractions.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(12));
            
            #line default
            #line hidden
            // Case 12 shows the region list and the AWS info. What happens to the credential
            // inputs depends on the stored credential count written next.
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".awsregions, .Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.awsinfo').show();\r\n\r\n                if (");
            
            #line 433 "scanningserveractions.aspx"
                // The server-side count of stored AWS credentials becomes a number literal. A
                // count of 0 yields "if (0 == 0)", which selects the new-credential option, hides
                // the existing-credential list and enables the name and key inputs. Any other
                // count leaves those inputs as they are.
                __w.Write(System.Web.HttpUtility.HtmlEncode(AwsCredentials.Count));
            
            #line default
            #line hidden
            // updateDefaultScheduleDaysToCreationDay replaces the all-days default from resetAll
            // with the single weekday taken from the database time.
            __w.Write(" == 0) {\r\n                    $('#newAwsCredential').prop('checked','true');\r\n                    $('.awscredentials').hide();\r\n                    $('#awscredname').prop('disabled', false);\r\n                    $('#accesskey').prop('disabled', false);\r\n                    $('#secretkey').prop('disabled', false);\r\r\n                }\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 449 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(13));
            
            #line default
            #line hidden
            // Case 13 branches on has64BitScanningService. When it is true, the error row shows
            // and the description, enabled flag and OK button are hidden. When it is false, the
            // case behaves like the other cloud types and clears the username and password. In
            // both paths the schedule days are reset afterwards.
            __w.Write(":\r\n                if (has64BitScanningService) {\r\n                    $('.office365error').show();\r\n                    $('.Description').hide();\r\n                    $('.enabled').hide();\r\n                    $('#dialogOK').hide();\r\n                }\r\n                else {\r\n                    recheckSchedule();\r\n                    $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                    $('.office365info').show();\r\n                    $('#username').val('');\r\n                    $('#password').val('');\r\n\r\n                    if (restrictFeatureAccess) {\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    }\r\n                }\r\n\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 469 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(14));
            
            #line default
            #line hidden
            // Case 14 adds the Azure subscription and resource-group rows and the button that
            // inserts resource-group filter rows, each of which is length-checked through its
            // ResourceGroupValidation class.
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".AddResourceGroupFilter, .balloonsubscriptionfilter\").show();\r\n                $(\".azureSubscription, .azureResourceGroup, .Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 481 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(15));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $('#username').val('');\r\n                $('#password').val('');\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.intuneinfo').show();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 493 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(16));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $('#username').val('');\r\n                $('#password').val('');\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.chromeosinfo').show();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                break;\r\n            case ");
            
            #line 503 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(17));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $('#username').val('');\r\n                $('#password').val('');\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.airwatchinfo').show();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                break;\r\n            case ");
            
            #line 513 "scanningserveractions.aspx"
           __w.Write(System.Web.HttpUtility.HtmlEncode(18));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $('#username').val('');\r\n                $('#password').val('');\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.sccminfo, .sccm').show();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                break;\r\n            case ");
            
            #line 524 "scanningserveractions.aspx"
          __w.Write(System.Web.HttpUtility.HtmlEncode(19));
            
            #line default
            #line hidden
            // Cases 19 to 21 also hide every element with class display-none, on top of showing
            // their own info block.
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.office365v2info').show();\r\n                $('.display-none').hide();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 535 "scanningserveractions.aspx"
              __w.Write(System.Web.HttpUtility.HtmlEncode(20));
            
            #line default
            #line hidden
            __w.Write(":\r\n                recheckSchedule();\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.intunev2info').show();\r\n                $('.display-none').hide();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n            case ");
            
            #line 546 "scanningserveractions.aspx"
              __w.Write(System.Web.HttpUtility.HtmlEncode(21));
            
            #line default
            #line hidden
            // After the switch, disableCheckbox makes chPing and savePingedId mutually exclusive,
            // and chWindows and chNewWindowsOnly likewise: a ticked box disables its partner, and
            // with neither ticked both stay enabled. The filter buttons insert a new row directly
            // after their own row, so the newest filter appears first. Delete links remove their
            // row through a delegated handler. resetAll ticks and enables every day box, removes
            // added filter rows, and shows OK, description and enabled again, which undoes the
            // case 13 error layout.
            __w.Write(": /*Azure AD*/\r\n                recheckSchedule();\r\n                $(\".Schedule, .Recurring, #chRecurring\").css('display', 'table-row');\r\n                $('.azureadinfo').show();\r\n                $('.display-none').hide();\r\n\r\n                if (restrictFeatureAccess) {\r\n                    $('.unlimitedassetswarning').removeClass('hide');\r\n                }\r\n                updateDefaultScheduleDaysToCreationDay();\r\n                break;\r\n        }\r\n\r\n        disableCheckbox();\r\n    });\r\n\r\n    function enableScheduleDay() {\r\n        $('.scheduleDay')\r\n            .each(function () {\r\n                $(this).children().first().prop('disabled', false);\r\n            });\r\n        $(\"#chRecurring\").hide();\r\n    };\r\n\r\n    function resetAll() {\r\n        $(\".rred\").empty();\r\n        var textInputs = $(\"#scanningTargetsTable\").find(\"input[type=text]\");\r\n        $.each(textInputs, function () {\r\n            $(this).removeClass(\"verror\");\r\n            $(this).val($(this).attr(\"value\")); //set back to default\r\n        });\r\n        textInputs = $(\"#scanningTargetsTable \").find(\"textarea\");\r\n        textInputs.val(\"\");\r\n        textInputs.removeClass(\"verror\");\r\n        $('.scheduleDay input:checkbox').each(function () {\r\n            $(this).prop('disabled', false);\r\n            $(this).prop('checked', true);\r\n        });\r\n        $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');\r\n        $('.balloonoufilter, .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .assetGroup, .AddOUFilter, .AddSiteFilter, #scanTime, .awsregions, .azureSubscription, .azureResourceGroup, .AddResourceGroupFilter, .balloonsubscriptionfilter, .office365info, .intuneinfo, .chromeosinfo, .office365error, .ResourceGroupFilter, .airwatchinfo, .sccminfo, .office365v2info, .intunev2info, .azureadinfo, .awsinfo').hide();\r\n        $('#dialogOK, .Description, .enabled').show();\r\n        $('.OUFilter,.SiteFilter').remove();\r\n        $('#password').val('');\r\n    }\r\n\r\n    function recheckSchedule() {\r\n        if ($(\".scheduleDay input:checkbox:checked\").length > 0) {\r\n            $('#chRecurring').prop('checked', false);\r\n        }\r\n        else if ($('#chRecurring').prop('checked') == true) {\r\n            $(\".scheduleDay input:checkbox\").prop('disabled', true);\r\n        }\r\n    };\r\n\r\n    $(\".AddOUFilter\").on('click', function (event) {\r\n        event.preventDefault();\r\n        $(this).closest('tr').after('<tr class=\"OUFilter\"><td>OU Filter</td><td><input type=\"text\" name=\"OUFilter\" style=\"width: 230px;\" class=\"OUFilter nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n    });\r\n\r\n    $(\".AddResourceGroupFilter\").on('click', function (event) {\r\n        event.preventDefault();\r\n        $(this).closest('tr').after('<tr class=\"ResourceGroupFilter\"><td>Resource Group Filter</td><td><input type=\"text\" name=\"ResourceGroupFilter\" style=\"width: 230px;\" class=\"ResourceGroupFilter ResourceGroupValidation nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n    });\r\n\r\n    $(\".AddSiteFilter\").on('click', function (event) {\r\n        event.preventDefault();\r\n        $(this).closest('tr').after('<tr class=\"OUFilter\"><td>Site Filter</td><td><input type=\"text\" name=\"SiteFilter\" style=\"width: 230px;\" class=\"SiteFilter nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n    });\r\n    $(document).on('click', '.deleteinputfieldrow', function (event) {\r\n        event.preventDefault();\r\n        $(this).closest('tr').remove();\r\n    });\r\n\r\n    function disableCheckbox() {\r\n        if ($('#chPing').prop('checked') == true) {\r\n            document.getElementById('savePingedId').disabled = true;\r\n        }\r\n        else\r\n            document.getElementById('savePingedId').disabled = false;\r\n\r\n        if ($('#savePingedId').prop('checked') == true) {\r\n            document.getElementById('chPing').disabled = true;\r\n        }\r\n        else\r\n            document.getElementById('chPing').disabled = false;\r\n\r\n        if ($('#chWindows').prop('checked') == true) {\r\n            document.getElementById('chNewWindowsOnly').disabled = true;\r\n        }\r\n        else\r\n            document.getElementById('chNewWindowsOnly').disabled = false;\r\n\r\n        if ($('#chNewWindowsOnly').prop('checked') == true) {\r\n            document.getElementById('chWindows').disabled = true;\r\n        }\r\n        else\r\n            document.getElementById('chWindows').disabled = false;\r\n    }\r\n\r\n    $(document).on('click', '#chPing', function (e) {\r\n        disableCheckbox();\r\n    });\r\n    $(document).on('click', '#savePingedId', function (e) {\r\n        disableCheckbox();\r\n    });\r\n    $(document).on('click', '#chWindows', function (e) {\r\n        disableCheckbox();\r\n    });\r\n    $(document).on('click', '#chNewWindowsOnly', function (e) {\r\n        disableCheckbox();\r\n    });\r\n\r\n    $(document).ready(function () {\r\n        $(\"#");
            
            #line 702 "scanningserveractions.aspx"
              // The client id of the start IP box is written into the selector, so the handler
              // binds to the id ASP.NET assigns. Key code 32, the space bar, is blocked in both IP
              // boxes.
              __w.Write(System.Web.HttpUtility.HtmlEncode(txtIpStart.ClientID));
            
            #line default
            #line hidden
            __w.Write(", #");
            
            #line 702 "scanningserveractions.aspx"
                                      // The client id of the end IP box completes the same
                                      // comma-separated selector.
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(txtIpend.ClientID));
            
            #line default
            #line hidden
            // When either IP box loses focus, leading and trailing whitespace is trimmed from the
            // start and end fields.
            __w.Write("\").keydown(function (event) {\r\n            if (event.keyCode == 32) {\r\n                event.preventDefault();\r\n            }\r\n        });\r\n\r\n        $(\"#");
            
            #line 707 "scanningserveractions.aspx"
          __w.Write(System.Web.HttpUtility.HtmlEncode(txtIpStart.ClientID));
            
            #line default
            #line hidden
            __w.Write(", #");
            
            #line 707 "scanningserveractions.aspx"
                                      __w.Write(System.Web.HttpUtility.HtmlEncode(txtIpend.ClientID));
            
            #line default
            #line hidden
            // Triggering change on ScanningTarget at ready applies the layout and checkbox locks
            // for the preselected target type once, before the user chooses anything.
            __w.Write("\").focusout(function (event) {\r\n            var trimmedStartIp = $.trim($(\"#txtIpStart\").val());\r\n            var trimmedEndIp = $.trim($(\"#txtIpend\").val());\r\n            $(\"#txtIpStart\").val(trimmedStartIp);\r\n            $(\"#txtIpend\").val(trimmedEndIp);\r\n        });\r\n\r\n        $('#ScanningTarget').trigger('change');\r\n\r\n        $(\".jsonKeyInfoIcon\").tooltip({\r\n            content: \"<img src='");
            
            #line 714 "scanningserveractions.aspx"
             // The encoded prefix starts the path of the example key image shown in the tooltip.
             __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/exampleJSONKey.png'/>\"\r\n        });\r\n\r\n        ");
            
            #line 716 "scanningserveractions.aspx"
         // The spinner setup is written only while the AD domain scanning options toggle is on;
         // otherwise no spinner script is emitted. Inside, keydown is cancelled on spinner inputs
         // so their value cannot be typed, and numeric() is applied before spinner().
         if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsAdDomainScanningOptionsEnabled)
        {

            
            #line default
            #line hidden
            __w.Write("\r\n            $(document).off('keydown', '#addscanningtargetfrm .spinner');\r\n            $(document).on('keydown', '#addscanningtargetfrm .spinner', function (event) {\r\n                event.preventDefault();\r\n            });\r\n            $('#addscanningtargetfrm .spinner').numeric();\r\n            $('#addscanningtargetfrm .spinner').spinner();\r\n        ");
            
            #line 724 "scanningserveractions.aspx"
        }

            
            #line default
            #line hidden
            // A second change handler on ScanningTarget clears the Microsoft cloud secret and
            // thumbprint and resets the authentication select to 1 whenever the type changes. Any
            // awsregionchk change rebuilds awsregions from the ticked boxes in page order, joined
            // by single commas with no leading comma. The togglepassword, showsecret and
            // showcertificatethumbprint boxes switch their inputs between type text and type
            // password.
            __w.Write("\r\n    });\r\n\r\n    $(document).on('change', '#ScanningTarget', function() {\r\n        $('#microsoftcloudserviceclientsecret').val('');\r\n        $('#microsoftcloudservicecertificatethumbprint').val('');\r\n        $('#microsoftcloudserviceauthenticationselect').val('1');\r\n    });\r\n\r\n    $(document).off('change', '.awsregionchk');\r\n    $(document).on('change', '.awsregionchk', function () {\r\n        var regions = '';\r\n        $('.awsregionchk').each(function () {\r\n            if ($(this).prop('checked')) {\r\n                if (regions != '') regions += ',';\r\n                regions += $(this).attr('value');\r\n            }\r\n        });\r\n\r\n        $('#awsregions').val(regions);\r\n    });\r\n\r\n    $(document).off('change', '#togglepassword');\r\n    $(document).on('change', '#togglepassword', function () {\r\n        if ($(this).prop('checked')) {\r\n            $('#password').attr('type', 'text');\r\n        } else {\r\n            $('#password').attr('type', 'password');\r\n        }\r\n    });\r\n\r\n    \r\n    $(document).off('change', '#showsecret');\r\n    $(document).on('change', '#showsecret', function () {\r\n        if ($(this).prop('checked')) {\r\n            $('#microsoftcloudserviceclientsecret').attr('type', 'text');\r\n        } else {\r\n            $('#microsoftcloudserviceclientsecret').attr('type', 'password');\r\n        }\r\n    });\r\n\r\n    $(document).off('change', '#showcertificatethumbprint');\r\n    $(document).on('change', '#showcertificatethumbprint', function () {\r\n        if ($(this).prop('checked')) {\r\n            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'text');\r\n        } else {\r\n            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'password');\r\n        }\r\n    });\r\n\r\n    $('#microsoftcloudserviceauthenticationselect').val('1');\r\n\r\n    $(\"#microsoftcloudserviceauthenticationselect\").change(function (event) {\r\n        if (event.currentTarget.value == ");
            
            #line 845 "scanningserveractions.aspx"
                                                                                    // Authentication value 1 shows the client secret row
                                                                                    // and hides the certificate thumbprint row.
                                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            __w.Write(") {\r\n            $('#microsoftcloudserviceclientsecretrow').show();\r\n            $('#microsoftcloudservicecertificatethumbprintrow').hide();\r\n        } else if (event.currentTarget.value == ");
            
            #line 847 "scanningserveractions.aspx"
                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            // Value 2 does the reverse, and either change clears both inputs. The thumbprint row
            // starts hidden to match the default value 1. The credential fields carry the required
            // class only while the credential select is empty, that is, while no stored credential
            // is chosen.
            __w.Write(") {\r\n            $('#microsoftcloudserviceclientsecretrow').hide();\r\n            $('#microsoftcloudservicecertificatethumbprintrow').show();\r\n        }\r\n        $('#microsoftcloudserviceclientsecret').val('');\r\n        $('#microsoftcloudservicecertificatethumbprint').val('');\r\n    });\r\n\r\n    $('#microsoftcloudservicecertificatethumbprintrow').hide();\r\n    \r\n    $('.microsoftCloudServiceCredRequiredField').addClass(\"required\");\r\n\r\n    $(\"#microsoftcloudservicecredentialselect\").change(function (event) {\r\n        if (event.currentTarget.value == '') {\r\n            $('.microsoftCloudServiceCredRequiredField').addClass(\"required\");\r\n        }\r\n        else {\r\n            $('.microsoftCloudServiceCredRequiredField').removeClass(\"required\");\r\n        }\r\n        \r\n    });\r\n\r\n    $(document).off('keyup', '#addscanningtargetfrm #credname #awscredname');\r\n    $(document).on('keyup', '#addscanningtargetfrm #credname #awscredname', function () {\r\n        if ($(this).val() != '') $(this).removeClass('verror');\r\n    });\r\n\r\n    function updateDefaultScheduleDaysToCreationDay() {\r\n        var databaseDateTime = '");
            
            #line 876 "scanningserveractions.aspx"
                    // DatabaseDateTime is HTML-encoded inside a single-quoted script string and
                    // parsed with new Date. getDay then selects which single day box to tick; for
                    // example, 1 ticks chMon only. A string that cannot be parsed gives NaN, which
                    // leaves every day box unticked.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(DatabaseDateTime));
            
            #line default
            #line hidden
            // The AWS credential radios enable the name and key inputs for a new credential and
            // disable them for an existing one. Under HTML form rules, disabled inputs are not
            // submitted.
            __w.Write("';\r\n        var dayNumber = (new Date(databaseDateTime)).getDay();\r\n\r\n        document.getElementById(\"chMon\").checked = (dayNumber === 1);\r\n        document.getElementById(\"chTue\").checked = (dayNumber === 2);\r\n        document.getElementById(\"chWed\").checked = (dayNumber === 3);\r\n        document.getElementById(\"chThu\").checked = (dayNumber === 4);\r\n        document.getElementById(\"chFri\").checked = (dayNumber === 5);\r\n        document.getElementById(\"chSat\").checked = (dayNumber === 6);\r\n        document.getElementById(\"chSun\").checked = (dayNumber === 7);\r\n    }\r\n\r\n    $(document).on('click', '#newAwsCredential', function () {\r\n        $('#awscredname').prop('disabled', false);\r\n        $('#accesskey').prop('disabled', false);\r\n        $('#secretkey').prop('disabled', false);\r\n    });\r\n\r\n    $(document).on('click', '#existingAwsCredential', function () {\r\n        $('#awscredname').prop('disabled', true);\r\n        $('#accesskey').prop('disabled', true);\r\n        $('#secretkey').prop('disabled', true);\r\n    });\r\n</script>\r\n<style>\r\n    .ui-tooltip {\r\n        min-width: 440px;\r\n    }\r\n\r\n    .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target, .assetGroup, .awsregions, .sccm {\r\n        display: none;\r\n    }\r\n\r\n    #chRecurring, #DNSCheck, #enabledcheck {\r\n        margin-left: 1px;\r\n    }\r\n\r\n    #DNSCheck, #enabledcheck {\r\n        margin-left: 7px;\r\n    }\r\n\r\n    .deleteinputfieldrow {\r\n        text-decoration: none !important;\r\n    }\r\n\r\n    #addscanningtargetfrm input[type='checkbox'] {\r\n        margin-top: 2px;\r\n    }\r\n\r\n    #scanningTargetsTable .selectp + div {\r\n        width: 250px;\r\n    }\r\n\r\n    #ExclusionTypesTable .selectp + div {\r\n        width: 250px;\r\n    }\r\n\r\n    #addscanningtargetfrm label {\r\n        white-space: nowrap;\r\n    }\r\n\r\n    #addscanningtargetfrm label {\r\n        white-space: nowrap;\r\n    }\r\n\r\n    #addscanningtargetfrm .ui-spinner {\r\n        float: left;\r\n    }\r\n</style>\r\n\r\n    ");
            
            #line default
            #line hidden
            
            #line 940 "scanningserveractions.aspx"
            // Index 4 is the add-target form, whose rows the script above shows and hides by
            // class.
            parameterContainer.Controls[4].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n");
            
            #line 941 "scanningserveractions.aspx"
            // Ends rendering for the add-target action.
            return;
} 

// Edit-scan-target form. It needs a numeric type parameter. The value is written unquoted into the
// script and also passed to int.Parse on the server, which throws for a missing or non-numeric
// value before this form renders.
if(!IsPostBack && Request["action"] == "actEditScanTarget") { 
            
            #line default
            #line hidden
            // The time pickers are disabled at ready and enabled again after a one-millisecond
            // timeout. Focus then goes to the description textarea for types 4, 5, 6 and 15, and
            // to the first input for every other type.
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n\r\n            $(document).ready(function () {\r\n                $('.time').LSTimePicker();\r\n                $('.time').timepicker('disable');\r\n                $('#acteditscantargetFrm .selectp').selectpicker();\r\n\r\n                setTimeout(function () {\r\n                    $('.time').timepicker('enable');\r\n\r\n                    var scanningTargetType = ");
            
            #line 955 "scanningserveractions.aspx"
                                        // The type is written without quotes, so it must be a
                                        // number for the comparisons with 4, 5, 6 and 15 to work.
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["type"]));
            
            #line default
            #line hidden
            // As in the add form, delegated handlers are removed before being added again so
            // repeated openings do not stack them. Here only the resource group name and the
            // description have length checks, at 255 and 1000 characters.
            __w.Write(";\r\n                    if (scanningTargetType == 4 || scanningTargetType == 5 || scanningTargetType == 6 || scanningTargetType == 15) $('textarea[name=\"Description\"]').focus();\r\n                    else $('#acteditscantargetFrm input').first().focus();\r\n                }, 1);\r\n\r\n\r\n                $(document).off('click', '#chRecurring');\r\n                $(document).on('click', '#chRecurring', function () {\r\n                    if ($(this).prop('checked')) {\r\n                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {\r\n                            $(this).children().first().prop('checked', false);\r\n                            $(this).children().first().prop('disabled', true);\r\n                        });\r\n                    }\r\n                    else {\r\n                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {\r\n                            $(this).children().first().prop('disabled', false);\r\n                        });\r\n                    }\r\n\r\n                });\r\n\r\n                $(document).off(\"keyup change\", '.ResourceGroupValidation');\r\n                $(document).on(\"keyup change\", '.ResourceGroupValidation', function () {\r\n                    var currentTarget = $(this);\r\n                    var inputLength = currentTarget.val().length;\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n                    if (inputLength >= 255) {\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>\");\r\n                    }\r\n                });\r\n\r\n                $(document).off(\"keyup change\", '#description');\r\n                $(document).on('keyup change', '#description', function () {\r\n                    var currentTarget = $(this);\r\n                    var inputLength = currentTarget.val().length;\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n                    if (inputLength >= 1000) {\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>\");\r\n                    }\r\n                });\r\n\r\n                $(\"#hiddenTarget\").val(");
            
            #line 1007 "scanningserveractions.aspx"
                                  // The encoded type is stored in the hiddenTarget input.
                                  __w.Write(System.Web.HttpUtility.HtmlEncode(Request["type"]));
            
            #line default
            #line hidden
            __w.Write(");\r\n                switch (");
            
            #line 1008 "scanningserveractions.aspx"
                    // int.Parse of the type becomes the switch expression, and each case label is
                    // written as a plain integer. For example, type 3 selects the IP range case.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(Request["type"])));
            
            #line default
            #line hidden
            __w.Write(") {\r\n                    case ");
            
            #line 1009 "scanningserveractions.aspx"
                   // Every case first calls HideAll, which hides the optional rows and sets the
                   // warning back to hidden, then shows the rows for that type.
                   __w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".ActiveScanning, .DomainNetbios, .DomainAS\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1013 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Workgroup\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1016 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(3));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".IPAddress, .Schedule, .Recurring\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        $.post(\"");
            
            #line 1019 "scanningserveractions.aspx"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // Case 3 posts getscantime with the current range, ping timeout and server name to
            // this same page. It expects a reply of two comma-separated parts: a time text and a
            // colour.
            __w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx\", { action: \"getscantime\", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: \"");
            
            #line 1019 "scanningserveractions.aspx"
                                                                                                                                                                       // The Servername request value is HTML-encoded
                                                                                                                                                                       // inside a double-quoted JavaScript string.
                                                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(Request["Servername"]));
            
            #line default
            #line hidden
            // The colour #FF0000 marks a long scan: the estimate is put into the confirm text on
            // confirmmessage, while any other colour clears that text. For example, a reply of "2
            // hours,#FF0000" shows "Estimated scan time: 2 hours" in red and sets a confirmation
            // message.
            __w.Write("\" }, function (data) {\r\n                            var dataarr = data.split(',');\r\n                            if (dataarr[1] == \"#FF0000\") {\r\n                                confirmmessage.confirm = \"The estimated time frame to scan this ip range is: \" + dataarr[0] + \" Are you sure you want to add this range?\";\r\n                            } else {\r\n                                confirmmessage.confirm = undefined;\r\n                            }\r\n                            $(\"#scanTimeEdit\").html(\"Estimated scan time: \" + dataarr[0]);\r\n                            $(\"#scanTimeEdit\").css('color', dataarr[1]);\r\n                        });\r\n                        break;\r\n                    case ");
            
            #line 1025 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(4));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".assetGroup, .Schedule, .Recurring, .assetCollection\").css('display', 'table-row');\r\n                        break;\r\n                    case ");
            
            #line 1028 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(5));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".assetType, .Schedule, .Recurring\").css('display', 'table-row');\r\n                        break;\r\n                    case ");
            
            #line 1031 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(6));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".assetReport, .Schedule, .Recurring\").css('display', 'table-row');\r\n                        break;\r\n                    case ");
            
            #line 1034 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(7));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Target, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1037 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(8));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".AdsiPath, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1040 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(9));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".AdsiPath, .DomainNetbios, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1043 "scanningserveractions.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(10));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Target, .DomainNetbios, .Recurring\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1046 "scanningserveractions.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(11));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".AdsiPath, .DomainNetbios, .Recurring\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        break;\r\n                    case ");
            
            #line 1049 "scanningserveractions.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(12));
            
            #line default
            #line hidden
            // From case 12 on, the warning is decided on the server. The statement that unhides it
            // is written into the case only when the license lacks feature access, whereas the add
            // form makes this decision in the browser.
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                    ");
            
            #line 1051 "scanningserveractions.aspx"
                    // HasAccessToFeatures is evaluated separately for each case while the script
                    // is written, so every case carries either the unhide statement or nothing.
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    ");
            
            #line 1053 "scanningserveractions.aspx"
                    }
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1055 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(13));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                    ");
            
            #line 1057 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    ");
            
            #line 1059 "scanningserveractions.aspx"
                    }
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1061 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(14));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule, .azureSubscription\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                    ");
            
            #line 1063 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    ");
            
            #line 1065 "scanningserveractions.aspx"
                    }
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1067 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(15));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                    ");
            
            #line 1069 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    ");
            
            #line 1071 "scanningserveractions.aspx"
                    }
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1073 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(16));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                    ");
            
            #line 1075 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                    ");
            
            #line 1077 "scanningserveractions.aspx"
                    }
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1079 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(17));
            
            #line default
            #line hidden
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        ");
            
            #line 1081 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                        ");
            
            #line 1083 "scanningserveractions.aspx"
                    }
                    
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1086 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(18));
            
            #line default
            #line hidden
            // Case 18 also writes 18 into hiddenTarget explicitly, as cases 19 to 21 do with their
            // own numbers.
            __w.Write(":\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        $(\"#hiddenTarget\").val(\"18\");\r\n                        ");
            
            #line 1089 "scanningserveractions.aspx"
                    if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                        ");
            
            #line 1091 "scanningserveractions.aspx"
                    }
                    
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1094 "scanningserveractions.aspx"
                   __w.Write(System.Web.HttpUtility.HtmlEncode(19));
            
            #line default
            #line hidden
            // Case 19 also shows the Office 365 v2 info block; cases 20 and 21 show their own
            // blocks in the same way.
            __w.Write(": /* Office 365 v2*/\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                            $('.office365v2info').show();\r\n                        $(\"#hiddenTarget\").val(\"19\");\r\n                        ");
            
            #line 1098 "scanningserveractions.aspx"
                        if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                            $('.unlimitedassetswarning').removeClass('hide');\r\n                        ");
            
            #line 1100 "scanningserveractions.aspx"
                        }
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        break;\r\n                    case ");
            
            #line 1103 "scanningserveractions.aspx"
                  __w.Write(System.Web.HttpUtility.HtmlEncode(20));
            
            #line default
            #line hidden
            __w.Write(": /* Intune v2*/\r\n                       HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        $('.intunev2info').show();\r\n                        $(\"#hiddenTarget\").val(\"20\");\r\n                        ");
            
            #line 1106 "scanningserveractions.aspx"
                        if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                        ");
            
            #line 1108 "scanningserveractions.aspx"
                        }
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        break; \r\n                    case ");
            
            #line 1111 "scanningserveractions.aspx"
                  __w.Write(System.Web.HttpUtility.HtmlEncode(21));
            
            #line default
            #line hidden
            __w.Write(": /* Azure AD */\r\n                        HideAll();\r\n                        $(\".Recurring, .Schedule\").css('display', 'table-row');\r\n                        $(\".assetCollection\").css('display', 'none');\r\n                        $('.azureadinfo').show();\r\n                        $(\"#hiddenTarget\").val(\"21\");\r\n                        ");
            
            #line 1114 "scanningserveractions.aspx"
                        if (!LsLicense.HasAccessToFeatures()) {
                        
            
            #line default
            #line hidden
            __w.Write("\r\n                        $('.unlimitedassetswarning').removeClass('hide');\r\n                        ");
            
            #line 1116 "scanningserveractions.aspx"
                        }
                        
            
            #line default
            #line hidden
            // After the switch, disableEditCheckbox applies the same pairwise locks as the add
            // form, using the Id-suffixed checkbox ids of the edit form.
            __w.Write("\r\n                        break;\r\n                }\r\n\r\n\r\n                disableEditCheckbox();\r\n\r\n                ");
            
            #line 1123 "scanningserveractions.aspx"
                 // The same feature toggle as in the add form gates the spinner script, scoped
                 // here to acteditscantargetFrm.
                 if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsAdDomainScanningOptionsEnabled)
                {
                    
            
            #line default
            #line hidden
            __w.Write(" \r\n                        $(document).off('keydown', '#acteditscantargetFrm .spinner');\r\n                        $(document).on('keydown', '#acteditscantargetFrm .spinner', function (event) {\r\n                            event.preventDefault();\r\n                        });\r\n                        $('#acteditscantargetFrm .spinner').numeric();\r\n                        $('#acteditscantargetFrm .spinner').spinner();\r\n                ");
            
            #line 1132 "scanningserveractions.aspx"
                }
            
            #line default
            #line hidden
            // HideAll hides fewer classes than the add form's resetAll and does not clear inputs,
            // tick day boxes or remove filter rows. The filter buttons add rows without a class.
            // The IP focusout handler trims only when both fields contain text.
            __w.Write(" \r\n            });\r\n\r\n            function HideAll() {\r\n                $('.assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .azureSubscription, .office365v2info, .intunev2info').css('display', 'none');\r\n                $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');\r\n            }\r\n\r\n            $(\".AddOUFilter\").on('click', function (event) {\r\n                event.preventDefault();\r\n                $(this).closest('tr').after('<tr><td>OU Filter:</td><td><input type=\"text\" name=\"OUFilter\" style=\"width: 230px;\" class=\"OUFilter nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n            });\r\n\r\n            $(\".AddResourceGroupFilter\").on('click', function (event) {\r\n                event.preventDefault();\r\n                $(this).closest('tr').after('<tr><td>Resource Group Filter:</td><td><input type=\"text\" name=\"ResourceGroupFilter\" style=\"width: 230px;\" class=\"ResourceGroupFilter ResourceGroupValidation nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n            });\r\n\r\n            $(\".AddSiteFilter\").on('click', function (event) {\r\n                event.preventDefault();\r\n                $(this).closest('tr').after('<tr><td>Site Filter:</td><td><input type=\"text\" name=\"SiteFilter\" style=\"width: 230px;\" class=\"SiteFilter nospecialsigns\"/><a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>');\r\n            });\r\n\r\n            $(document).on('click', '.deleteinputfieldrow', function (event) {\r\n                event.preventDefault();\r\n                $(this).closest('tr').remove();\r\n            });\r\n\r\n            function disableEditCheckbox() {\r\n                if ($('#chPingId').prop('checked') == true) {\r\n                    document.getElementById('chSavePingedId').disabled = true;\r\n                }\r\n                else\r\n                    document.getElementById('chSavePingedId').disabled = false;\r\n\r\n                if ($('#chSavePingedId').prop('checked') == true) {\r\n                    document.getElementById('chPingId').disabled = true;\r\n                }\r\n                else\r\n                    document.getElementById('chPingId').disabled = false;\r\n\r\n                if ($('#chWindowsId').prop('checked') == true) {\r\n                    document.getElementById('chNewWindowsOnlyId').disabled = true;\r\n                }\r\n                else\r\n                    document.getElementById('chNewWindowsOnlyId').disabled = false;\r\n\r\n                if ($('#chNewWindowsOnlyId').prop('checked') == true) {\r\n                    document.getElementById('chWindowsId').disabled = true;\r\n                }\r\n                else\r\n                    document.getElementById('chWindowsId').disabled = false;\r\n            }\r\n\r\n            $(document).on('click', '#chPingId', function (e) {\r\n                disableEditCheckbox();\r\n            });\r\n            $(document).on('click', '#chSavePingedId', function (e) {\r\n                disableEditCheckbox();\r\n            });\r\n            $(document).on('click', '#chWindowsId', function (e) {\r\n                disableEditCheckbox();\r\n            });\r\n            $(document).on('click', '#chNewWindowsOnlyId', function (e) {\r\n                disableEditCheckbox();\r\n            });\r\n\r\n            $(document).ready(function () {\r\n                $(\"#IpstartEdit, #IpendEdit\").keydown(function (event) {\r\n                    if (event.keyCode == 32) {\r\n                        event.preventDefault();\r\n                    }\r\n                });\r\n\r\n                $(\"#IpstartEdit, #IpendEdit\").focusout(function (event) {\r\n                    if ($(\"#IpstartEdit\").val() != '' && $(\"#IpendEdit\").val() != '') {\r\n                        var trimmedStartIp = $.trim($(\"#IpstartEdit\").val());\r\n                        var trimmedEndIp = $.trim($(\"#IpendEdit\").val());\r\n                        $(\"#IpstartEdit\").val(trimmedStartIp);\r\n                        $(\"#IpendEdit\").val(trimmedEndIp);\r\n                    }\r\n                });\r\n            });\r\n\r\n        </script>\r\n\r\n        <style>\r\n            .DomainNetbios, .DomainAS, .ActiveScanning, .assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target {\r\n                display: none;\r\n            }\r\n\r\n            .deleteinputfieldrow {\r\n                text-decoration: none !important;\r\n            }\r\n\r\n            #scanTimeEdit {\r\n                position: absolute;\r\n                left: 23px;\r\n                margin-bottom: 10px;\r\n                margin-top: -15px;\r\n            }\r\n\r\n            @-moz-document url-prefix() {\r\n                #scanTimeEdit {\r\n                    position: absolute;\r\n                    left: 0px;\r\n                    margin-bottom: 10px;\r\n                    margin-top: -15px;\r\n                }\r\n            }\r\n\r\n            #acteditscantargetFrm input[type='checkbox'] {\r\n                margin-top: 2px;\r\n            }\r\n\r\n            #acteditscantargetFrm .selectp + div {\r\n                width: 250px;\r\n            }\r\n\r\n            #acteditscantargetFrm .ui-spinner { \r\n                float: left; \r\n            } \r\n        </style>\r\n\r\n    ");
            
            #line default
            #line hidden
            
            #line 1290 "scanningserveractions.aspx"
          // Index 5 is the edit-target form that the script above lays out by type.
          parameterContainer.Controls[5].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n\r\n    \r\n");
            
            #line 1294 "scanningserveractions.aspx"
            
    // Ends rendering for the edit-target action.
    return;

}
// The outer postback test wraps the inner action test, so a postback skips this branch just like
// all the others.
if(!IsPostBack) {
    // Adding and editing a preferred domain controller both use the same form.
    if (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController") { 
            
            #line default
            #line hidden
            
            #line 1296 "scanningserveractions.aspx"
        // Both actions render the control at index 6; no script is emitted for either of them.
        parameterContainer.Controls[6].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n");
            
            #line 1297 "scanningserveractions.aspx"
            // The return sits only inside the inner branch; the double brace closes both ifs.
            return;
}}

// Form for changing the servers of an exclusion, with a reason and an optional comment per server.
if(!IsPostBack && Request["action"] == "changeExclusionServers") { 
            
            #line default
            #line hidden
            // The script repeats the isGlobal synchronisation from the exclusion edit form. For
            // each select with class assetexclusionreason_multipleservers, the server name is the
            // part of its id after the first 20 characters. The matching comment input has id
            // "comment" followed by that name. Choosing -1 shows the comment, and any other value
            // hides it and clears its text.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #editExclusionfrm tr {\r\n            border-bottom: solid 1px #cccccc;\r\n        }\r\n\r\n        #editExclusionfrm label {\r\n            float: left;\r\n            width: 200px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).off('change', '#isGlobal');\r\n        $(document).on('change', '#isGlobal', function () {\r\n            if ($(this).prop('checked')) $('#chooseScanningServers input:not(\"#isGlobal\")').prop('checked', true).parent().parent().css(\"background\", \"lightblue\");\r\n            else $('#chooseScanningServers input:not(\"#isGlobal\")').prop('checked', false).parent().parent().css(\"background\", \"none\");\r\n        });\r\n        $(document).off('change', '#chooseScanningServers input:not(\"#isGlobal\")');\r\n        $(document).on('change', '#chooseScanningServers input:not(\"#isGlobal\")', function () {\r\n            if ($(this).prop('checked')) {\r\n                $(this).parent().parent().css(\"background\", \"lightblue\");\r\n            } else {\r\n                $(this).parent().parent().css(\"background\", \"none\");\r\n            }\r\n\r\n            if ($('#chooseScanningServers input:not(\"#isGlobal\"):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);\r\n            else $('#isGlobal').prop('checked', false);\r\n        });\r\n\r\n        $(document).off('change', '.assetexclusionreason_multipleservers');\r\n        $(document).on('change', '.assetexclusionreason_multipleservers', function () {\r\n            var id = $(this).attr('id');\r\n            var e = $(this).get(0);\r\n            var value = e.options[e.selectedIndex].value;\r\n            var servername = id.substring(20);\r\n            var comment = document.getElementById(\"comment\" + servername);\r\n\r\n            if (value != '-1') {\r\n                comment.style.display = 'none';\r\n                comment.value = \"\";\r\n            } else {\r\n                comment.style.display = 'table-row';\r\n            }\r\n        });\r\n\r\n    </script>\r\n    ");
            
            #line default
            #line hidden
            
            #line 1336 "scanningserveractions.aspx"
    // Index 7 is the exclusion server form.
    parameterContainer.Controls[7].RenderControl(__w);

            
            #line default
            #line hidden
            __w.Write("\r\n");
            
            #line 1337 "scanningserveractions.aspx"
    // Ends rendering for the server change action.
    return;
} 
// Delete-exclusion form. It is the last branch, so the method simply ends after it without a
// return.
if (!IsPostBack && (Request["action"] == "delExclude")) { 
            
            #line default
            #line hidden
            
            #line 1339 "scanningserveractions.aspx"
    // Index 8 is rendered with no script of its own.
    parameterContainer.Controls[8].RenderControl(__w);

            
            #line default
            #line hidden
            // A closing line break after the delete form.
            __w.Write("\r\n");
            
            #line 1340 "scanningserveractions.aspx"
}
        }
    }
}
