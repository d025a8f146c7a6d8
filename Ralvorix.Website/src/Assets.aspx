<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" CodeFile="Assets.aspx.cs" Inherits="Assets" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title> Ralvorix | All Assets</title>
<% if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { %>
    <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/Navigation.css.aspx?<%: LS.General.GetWebversion(false) %>" />
<% } %>
<script src="<%= LS.General.PathPrefix() %>js/JSON2.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
<script src="js/jquery.maskedinput-1.3.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
<script type="text/javascript">
    var fakeScroll = 0;
    ipregex = /^\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?).(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?).(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?).(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b$/ ;
    var macregex = /^([0-9a-fA-F]{2}[:-]){5}([0-9a-fA-F]{2})$/;
    var filterid = '';
    var colwidths = new Array();
    var shiftpressed = false;
    window.proceed = 1;
    var cdrScanningInProgress = '<%: ViewModel.CdrScanningInProgress ? "1" : "0" %>';
    var showAddCredentialsBanner = '<%: ViewModel.ShowAddCredentialsBanner ? "1" : "0" %>';
    window.ScanningIssues = '<%: ViewModel.ScanningIssues ? "1" : "0" %>';
    var checkCdrScanningInProgressTimeout;
    var checkCdrHasInternetAccessTimeout;

    $(document).ready(function() {
        
        for(var i = 0; i < 57; i++) {
            colwidths[i] = 0;   
        }

        $('.filtercol').val('');

        <% if (ViewModel.License.AboveAssetLimit(ViewModel.LicensedAssets)) { %>
            window.proceed = 0;
        <% } %>
        
        $("body").keydown(function(e) {
            if(e.shiftKey) {
                shiftpressed = true;
                $("body").css('user-select', 'none');
            }
            if((e.which == 107 || e.which == 109) && e.ctrlKey) {
                e.preventDefault();
                return false;
            }
            else return true;
        });
        $("body").keyup(function(e) {
            if (e.which == 16) {
                shiftpressed = false;
                $("body").css('user-select', '');
            }
        });

        window.currentpage = 1;
        window.sort = 2;
        window.sortdir = "asc";
        window.realtotal = undefined;
        getReport();

        $(document).on("change", "#checkall", function(event) {
            if (this.checked) {
                $('#reptable tbody tr').addClass('selectedrow');
                $('#reptable2 tbody tr').addClass('selectedrow');
                $("#reptable tbody tr:visible input.chkrem").prop("checked", true);
            }
            else {
                $('#reptable tbody tr').removeClass('selectedrow');
                $('#reptable2 tbody tr').removeClass('selectedrow');
                $("#reptable tbody tr:visible input.chkrem").prop("checked", false);
            }
        });

        $(document).on('change, click', '.chkrem', function() {
            if($(this).prop('checked')) {
                $('#reptable2 tbody tr:nth-child(' + (parseInt($(this).parent().parent().index())  + 1) + ')').addClass('selectedrow');
                $(this).parent().parent().addClass('selectedrow');
            }
            else {
                $('#reptable2 tbody tr:nth-child(' + (parseInt($(this).parent().parent().index())  + 1) + ')').removeClass('selectedrow');
                $(this).parent().parent().removeClass('selectedrow');
            }
        });

        $(document).on('click', '.selectrow', function() {
            var check = !$(this).parent().find('input').prop('checked');
            $(this).parent().find('input').trigger('click');
            if(shiftpressed) {
                var index = $(this).parent().index();
                for(var i = index; i > -1; i--) {
                    if(check) {
                        if ($('#appendbody tr:nth-child(' + i + ')').find('input').prop('checked')) return false;
                        else $('#appendbody tr:nth-child(' + i + ')').find('input').trigger('click');
                    }
                    else {
                        if (!$('#appendbody tr:nth-child(' + i + ')').find('input').prop('checked')) return false;
                        else $('#appendbody tr:nth-child(' + i + ')').find('input').trigger('click');
                    }
                }
            }
        });
            
        $(document).on('click', '#qrcodes', function(e) {
            e.preventDefault();
            
            var counter = 0;
            var tmprow = new Array();
            $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                tmprow.push(this.value);
                counter++;
            });
            if (counter == 0) {
                CustomAlert("No Assets selected.", "", "warning");
                return false;
            }
            else {
                StandardDialog(this.href, "Generate QR codes (PDF) - " + counter + " asset" + (counter > 1 ? "s" : ""), function (data) {
                    var dat = JSON.parse(data);
                    if(dat.Error) {
                        CustomAlert(dat.Emsg, 'Error', 'error');
                    }
                    else {
                    window.location.href = '<%= LS.General.PathPrefix() %>QRCodes.aspx?type=' + dat[0] + '&orientation=' + dat[1] + '&document=' + dat[2] +
                                            '&color=' + dat[3] + '&papertype=' + dat[4] + '&url=' + dat[5] + '&textalign=' + dat[6] + '&titleposition=' + dat[7];
                    }
                }, "Ok", tmprow);
            }
        });

        $(document).on('click', '#qrcode', function (e) {
                e.preventDefault();

                var counter = 0;
                var tmprow = new Array();
                $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                    tmprow.push(this.value);
                    counter++;
                });
                if (counter == 0) {
                    CustomAlert("No Assets selected.", "", "warning");
                    return false;
                }
                else {
                    StandardDialog(this.href, "Generate QR codes (JPG) - " + counter + " asset" + (counter > 1 ? "s" : ""), function (data) {
                        var dat = JSON.parse(data);
                        if(dat.Error) {
                            CustomAlert(dat.Emsg, 'Error', 'error');
                        }
                        else {
                            window.location.href = '<%= LS.General.PathPrefix() %>QRCodes.aspx?single=1&type=' + dat[0] + '&color=' + dat[1] + '&size=' + dat[2] + '&showname=' + dat[3];
                        }
                    }, "Ok", tmprow);
                }
            });
        
        $(document).on("keyup","#reptable .reportsearchfield", function(event) {
             window.currentpage = 1;
           //Abort timeout FN
            clearTimeout(window.timeout);
            //do Timeout FN 
            var from = this;
            window.timeout = setTimeout(function () {   getReport(); }, 1500);
        });
        $(document).on("keyup", "#reptable2 .reportsearchfield", function(event) {
             window.currentpage = 1;
           //Abort timeout FN
            clearTimeout(window.timeout);
            //do Timeout FN 
            var from = this;
            window.timeout = setTimeout(function () {   getReport(); }, 1500);
        });
        
        $("#pagesize").on("change", function(event) {
            window.currentpage = 1;
            getReport();
        });

        $("#nextp").on("click", function(event) {
            event.preventDefault();
            
            if($("#nextp").hasClass("disabled")) return;
            window.currentpage++;
            getReport();
        });
        $("#prevp").on("click", function(event) {
            event.preventDefault();
            if(window.currentpage == 1) return;
            window.currentpage--;
            getReport();
        });
        $(document).on("click","#reptablehead tr:nth-child(1) th:not(.noSort)", function(event) {
            event.preventDefault();
            var th = $(this);
            window.currentpage = 1;
            window.sort = th.attr("data-sort");
            var desc = false;
            if(th.hasClass("sorting_desc")) {
                desc = true;
            }
            $("#reptablehead th").removeClass("sorting_desc");
            $("#reptablehead th").removeClass("sorting_asc");
            $("#reptablehead2 th").removeClass("sorting_desc");
            $("#reptablehead2 th").removeClass("sorting_asc");
            
            if(desc) {
                th.addClass("sorting_asc");
                window.sortdir = "asc";
            }
            else{ 
                th.addClass("sorting_desc");
                 window.sortdir = "desc";
            }
            if (window.sort != '0') { getReport(); }
            else { sortping(desc && !$('#pinglink').hasClass("disabled")) };
        });
        $(document).on("click", "#reptablehead2 tr:first-child th", function(event) {
            event.preventDefault();
            var th = $(this);
            window.currentpage = 1;
            window.sort = th.attr("data-sort");
            var desc = false;
            if(th.hasClass("sorting_desc")) {
                desc = true;
            }
            $("#reptablehead th").removeClass("sorting_desc");
            $("#reptablehead th").removeClass("sorting_asc");
            $("#reptablehead2 th").removeClass("sorting_desc");
            $("#reptablehead2 th").removeClass("sorting_asc");
            
            if(desc) {
                th.addClass("sorting_asc");
                window.sortdir = "asc";
            }
            else{ 
                th.addClass("sorting_desc");
                 window.sortdir = "desc";
            }
            getReport();
        });
        
        //NEWHEAD
        $(document).on("click",'#newhead tr:first-child th', function (event) {
            var newhead = $('#newhead');
            var colnr = $('th', newhead).index(this);
            var th = $(this);
            if (!th.hasClass("noSort")) {
                var desc = false;
                if (th.hasClass("sorting_desc")) {
                    desc = true;
                }
                $("#newhead th").removeClass("sorting_desc");
                $("#newhead th").removeClass("sorting_asc");
                if (desc) {
                    th.addClass("sorting_asc");
                }
                else {
                    th.addClass("sorting_desc");
                }
                $("#reptable thead tr:first-child th:nth-child(" + (colnr + 1) + ")").trigger("click");
            }
        });
        $(document).on("keyup", "#newhead .reportsearchfield",function(event) {
            window.focuss = this.id;
            $("#reptable #" + this.id).val(this.value);
            filterid = $(this).attr('id');
            $("#reptable .reportsearchfield").trigger("keyup");//trigger keyup
        });
        //NEWHEAD 2
        $(document).on('click','#newhead2 tr th', function (event) {
            var newhead = $('#newhead2');
            var colnr = $('th', newhead).index(this);
            $("#reptable2 thead tr:first-child th:nth-child(" + (colnr + 1) + ")").trigger("click");
        });
        $(document).on("keyup","#newhead2 .reportsearchfield", function(event) {
            if(event.keyCode != 37 && event.keyCode != 39) {
                window.focuss = this.id;
                $("#reptable2 #" + this.id).val(this.value); 
                filterid = $(this).attr('id');
                $("#reptable2 .reportsearchfield").trigger("keyup");//trigger keyup
            }
        });
        $(document).on('change','#newhead2 select', function (event) {
            $("#reptable2 #" + this.id + ' option').removeAttr('selected');
            $("#reptable2 #" + this.id).val(this.value); 
            getReport();
        });
    

        $(".assetaction").on("click", function (event) {
                
            event.preventDefault();

            var action = $(this).data('action');
            var tmprow = new Object();
            var counter = 0;
            var href = this.href;
            var hasAzureRgSelected = false;
            var hasAwsContainerSelected = false;
            
            $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                tmprow[parseInt(this.value)] = this.name;         
                counter++;

                if ($(this).data('type') === "Azure Resource Group") {
                    hasAzureRgSelected = true;
                }
                else if ($(this).data('type') === "AWS EC2 VPC"
                    || $(this).data('type') === "AWS EC2 Classic") {
                    hasAwsContainerSelected = true;
                }
            });
                
            if (counter == 0) {
                CustomAlert("No Assets selected.", "", "warning");
                return false;
            }
            
            if (action == 'delete' || action == 'rescan' || action == 'Wake On Lan') {
                if(action == 'rescan' && window.proceed != 1){
                    event.preventDefault();
                    CustomAlert("<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Ralvorix license is limited to <%= ViewModel.License.Assets %> assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\'http://www.vendor.example/purchase.aspx'>this page</a> or contact our sales team directly via <a href='https://www.vendor.example/contact-sales/' target = '_blank' >sales</a><br>We advise you to select ''I want to add assets or helpdesk agents to my license'' in the ''How can we help you today'' section.</div>", 'Licensed asset limit reached', '');
                }

                if (action != 'rescan' || window.proceed === 1) {
                    var message = 'Are you sure you want to ' + action + ' ' + counter + ' Asset(s) ?';

                    if (action != 'rescan') {
                        if (hasAzureRgSelected) {
                            message += '</br><img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/warning.gif"/> Deleting an Azure Resource Group results in the removal of all associated VM\'s.';
                        }
                        if (hasAwsContainerSelected) {
                            message += '</br><img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/warning.gif"/> Deleting an AWS EC2 VPC results in the removal of all associated instances.';
                        }
                    }

                    CustomConfirmdialog(message, function(dat)
                    {
                        if(dat) {
                            ShowLoading();
                            $.post(href, { "AssetIDS": JSON.stringify(tmprow) }, function(data) {
                                //completed
                                var text = counter + " Asset(s) are added to the queue.";
                                if (action === "delete") {
                                    var deleted = 0;
                                    $("#reptable tbody tr:visible input.chkrem:checked").each(function(e) {
                                        var index = $(this).parent().parent().index() + 1;
                                        $("#appendbody2 tr:nth-child(" + (index - deleted) + ")").remove();
                                        deleted++;
                                    });
                                    $("#reptable tbody tr:visible input.chkrem:checked").closest("tr").remove();
                                    //adjust totals - All Assets (30)
                                    window.realtotal -= deleted;
                                    window.total-= deleted;

                                    var lastpage = $("#pagesize").val() * window.currentpage;
                                    if (lastpage > window.total) lastpage = window.total;
                                    if (window.total <= $("#pagesize").val()) $("#totalassets").text("(" + window.total + ")");
                                    else $("#totalassets").text("(" + (((window.currentpage - 1) * $("#pagesize").val()) + 1) + "-" + lastpage + "/" + window.total + ")");

                                    //disable next page 
                                    if (window.currentpage * $("#pagesize").val() >= total) $("#nextp").addClass("disabled");
                                    else $("#nextp").removeClass("disabled");

                                    //Show deletion message
                                    if (hasAzureRgSelected || hasAwsContainerSelected) {
                                        var vmsDeleted = JSON.parse(data).ReturnValues["vmsDeleted"];
                                        counter += vmsDeleted;
                                    }
                                    text = counter + " Asset(s) are removed from the database.";

                                    $.get('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=aboveassetlimit', function(data) {
                                        data = JSON.parse(data);
                                        if(data.Error) window.proceed = 0;
                                        else window.proceed = 1;
                                    });
                                }
                                CreateHead();

                                if (window.currentpage != 1 && ((window.currentpage - 1) * $("#pagesize").val()) >= window.total) {
                                    window.currentpage--;
                                    getReport();
                                }
                                else if(action === "delete") {
                                    getReport();
                                } else {
                                    CreateHead();
                                    HideLoading();
                                }
                                CustomAlert(text, "", "info");
                    }).fail(function(data) {
                         HideLoading();
                         CustomAlert(data.responseText, "Error", "error");
                            });
                        }
                        else return false;
                    });
                }
            }
            else {
                if(counter > 999) {
                    CustomAlert('Too many assets selected.', 'Alert', 'alert');
                }
                else {
                    if (action == "addtogroup") {
                        StandardDialog(href, "Add " + counter + " asset(s) to group", function (data) {
                            CustomAlert(counter + " Asset(s) have been added to the group(s).", "", "info");
                        }, "AddToGroup", tmprow);
                    }
                    else if(action == "assetfieldschange") {
                        StandardDialog(href, "Change asset field(s) - " + counter + " asset(s)", function (data) {
                            var dat = JSON.parse(data);
                            if(dat.Error) {
                                CustomAlert(dat.Emsg, "Error", "error");
                            }
                            else {
                                <% if (Request["edit"] != null && Request["edit"] == "1") { %>
                                    getReport("Edit fields completed.");
                                <% } else { %>
                                    var statechange = false;
                                    if(counter > 30 || dat.AddedRows.length > 5) {
                                        statechange = true;
                                    }
                                    else {
                                        for(var i = 0; i < dat.AddedRows.length; i++) {
                                            if(dat.AddedRows[i][0] == 'State' || dat.AddedRows[i][0] == 'AssetName') {
                                                statechange = true;
                                                break;
                                            }
                                        }
                                    }
                                    if(!statechange) {
                                        for(var i = 0; i < dat.AddedRows.length; i++) {
                                            var index = $('#reptable2 thead th#col' + dat.AddedRows[i][0]).index() + 1;
                                            var assettypechange = -1;
                                            $('.chkrem:checked').each(function() {
                                                var td = $('#reptable2 tbody tr:nth-child(' + (parseInt($(this).parent().parent().index()) + 1) + ') td:nth-child(' + index + ')');
                                                switch(dat.AddedRows[i][0]) {
                                                    case 'Domain':
                                                        td.find('a').html(dat.AddedRows[i][1]);
                                                        td.find('a').attr('href', '<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdomain&title=Computers%20in%20' + dat.AddedRows[i][1].replace(/ /g, '%20') +'&@domain=' + dat.AddedRows[i][1].replace(/ /g, '%20'));
                                                        break;
                                                    case 'Model':
                                                        td.find('a').html(dat.AddedRows[i][1]);
                                                        td.find('a').attr('href', '<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findbymodel&@model=' + dat.AddedRows[i][1].replace(/ /g, '%20') + '&title=Model%20' + dat.AddedRows[i][1].replace(/ /g, '%20'));
                                                        break;
                                                    case 'Manufacturer':
                                                        td.find('a').html(dat.AddedRows[i][1]);
                                                        td.find('a').attr('href', '<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50findallbyvendor&@vendor=' + dat.AddedRows[i][1].replace(/ /g, '%20') + '&title=Computer%20vendor%20' + dat.AddedRows[i][1].replace(/ /g, '%20'));
                                                        break;
                                                    case 'AssetType':
                                                        $('#reptable2 tbody tr:nth-child(' + (parseInt($(this).parent().parent().index())  + 1) + ') td:nth-child(1)').html('<a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebytype&title=All%20' + dat.AddedRows[i][2] + '%20assets%20&@devicetype=' + dat.AddedRows[i][1] + '">' + dat.AddedRows[i][2] + '</a>');
                                                        assettypechange = i;
                                                        break;
                                                    default:
                                                        var divv = td.find('div');
                                                        if(divv.length > 0) divv.html(dat.AddedRows[i][1]); 
                                                        else td.html(dat.AddedRows[i][1]); 
                                                }  
                                                td.find('span').html(dat.AddedRows[i][1]);
                                            });
                                            
                                            if(assettypechange != -1) {
                                                $('.chkrem:checked').parent().next().find('img').attr('src', '<%= LS.General.PathPrefix() %>images/' + dat.AddedRows[assettypechange][3]);
                                            }   
                                        }
                                        $('#reptable2 tbody tr:first-child td').each(function() {
                                            if($(this).width() > colwidths[$(this).index()]) colwidths[$(this).index()] = $(this).width();
                                            else $(this).css('min-width', colwidths[$(this).index()] + 'px');
                                        });
                    
                                        CreateHead();
                                        CustomAlert("Edit fields completed.", "Info", "info");
                                    }
                                    else getReport("Edit fields completed.");
                                <% } %>

                                return true;
                            }
                        }, "ChangeField(s)", tmprow);
                    }
                    else if(action == "addrelation") {
                        var founderror = false;
                        try {
                            $('#reptable tbody tr:visible input.chkrem:checked').each(function() {
                                if ($(this).data('type') == 'Location') {
                                    founderror = true;
                                    throw "err";
                                }
                            });
                        }
                        catch(mm) {
                            CustomAlert("Locations can't have relations.", "", "error");
                        }
                        if(!founderror) {
                            StandardDialog(this.href, "Add relation - " + counter + " asset(s)", function (data) {
                            if(data != 'ok') {
                                CustomAlert(data, "", "error"); 
                            }
                            else {
                                CustomAlert("Relations have been added.", "", "info");
                            }
                        }, "AddRelation(s)", tmprow);
                        }
                    } 
                } 
            }    
        });

        $('#fieldEditor').click(function(e) {
            e.stopPropagation();
        });
        $(document).on('click', '.editCustom', function(e) {
            e.stopPropagation();
        });
        $(document).click(function(e) {
            if (e.target.className !== "ui-icon ui-icon-circle-triangle-w" && e.target.className !== "ui-icon ui-icon-circle-triangle-e") {
                resetFieldEditor();
            }
        });
        
        // events for add relations
        $(document).on('click', '#selectAssetForRelation', function (e) {
            e.preventDefault(); 
            StandardAppendDialog('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=selectasset&append=1&type=relation', "Select asset", function (data) {
                var dat = JSON.parse(data);
                $('#selectedForRelation').html('<img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/' + dat[2] + '" alt=""/>' + '&nbsp;<a style="color: #003399;" class="popup" rel="' + dat[0] + '" href="<%= LS.General.PathPrefix() %>asset.aspx?assetID=' + dat[0] + '">' + dat[1] + '</a>');
                $('#selectedForRelation').parent().next().next().remove();
                $('#selectedForRelation').parent().next().remove();
                $('#assetOrUser').val(1);
                $('#assetOrUserData').val(dat[0]);
                $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('enable');
            },'900px');
        });
        $(document).on('click', '#selectUserForRelation', function (e) {
            e.preventDefault();
            StandardAppendDialog('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=selectuser&append=1&relations=1', "Select user", function (data) {
                var dat = JSON.parse(data);
                $('#assetUserRelationType').val(dat[0]);
                switch (dat[0]) {
                    case '1':
                        $('#assetOrUserData').val(dat[1] + '|||' + dat[3]);
                        $('#selectedForRelation').html('<div class="relationSelectionLink"><img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/users.png" alt=""/>' +
                            '&nbsp;<a style="color: #0084B4;" href="<%= LS.General.PathPrefix() %>user.aspx?username=' + encodeURIComponent(dat[1]) + '&amp;userdomain=' + encodeURIComponent(dat[3]) + '">' + htmlEncode(dat[2]) + '<\/a><\/div>');
                        break;
                    case '2':
                        $('#assetOrUserData').val(dat[1]);
                        $('#selectedForRelation').html('<div class="relationSelectionLink"><img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/ou.gif" alt=""/>' +
                            '&nbsp;<a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findusersbyOU&title=' + encodeURIComponent(dat[1]) + '&@OU=' + encodeURIComponent(dat[1]) + '" title="' + htmlEncode(dat[1]) + '">' + htmlEncode(dat[1]) + '<\/a><\/div>');
                        break;
                    case '3':
                        $('#assetOrUserData').val(dat[1]);
                        $('#selectedForRelation').html('<div class="relationSelectionLink"><img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/adgroup.png" alt=""/>' +
                            '&nbsp;<a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50usersbyadgroup&title=' + encodeURIComponent(dat[2]) + '&@id=' + encodeURIComponent(dat[1]) + '" title="' + htmlEncode(dat[2]) + '">' + htmlEncode(dat[2]) + '<\/a><\/div>');
                        break;
                    case '4':
                        $('#assetOrUserData').val(dat[2] + '|||' + dat[1]);
                        var fullName = dat[1] + '\\' + dat[2];
                        $('#selectedForRelation').html('<div class="relationSelectionLink"><img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/user.png" alt=""/>' +
                            '&nbsp;<a style="white-space: normal; color: #0084B4;" href="<%= LS.General.PathPrefix() %>user.aspx?username=' + encodeURIComponent(dat[2]) + '&amp;userdomain=' + encodeURIComponent(dat[1]) + '">' + htmlEncode(fullName.length > 22 ? fullName.substr(0, 20) + '...' : fullName) + '<\/a><\/div>');
                        break;
                }
                $('#selectedForRelation').parent().next().next().remove();
                $('#selectedForRelation').parent().next().remove();
                $('#assetOrUser').val(2);
                $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('enable');
            });
        });
        $(document).on('click', '#selectMostLoggedOn', function(e) {
            e.preventDefault();
            $('#selectedForRelation').html('<img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/usersm.png" alt=""/>' +
                '&nbsp;<span>Top Console User</span>');
            $('#selectedForRelation').parent().next().next().remove();
            $('#selectedForRelation').parent().next().remove();
            $('#assetOrUser').val('-1');
            $('#assetOrUserData').val('-1|||-1');
            $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('enable');
        });

        $(document).on('click', '.popup', function(ee) { ee.stopPropagation(); });
        
        <% if (Request["edit"] != null && Request["edit"] == "1" && ViewModel.ShowMassEditInfo) { %>
            StandardDialog('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=masseditinfo', "Mass edit info", function (data) {});
        <% } %>

        checkCdrScanningInProgressTimeout = setTimeout(function () {
            checkCdrScanningInProgress();
        }, 30000);
        <% if (ViewModel.ShowAddCredentialsBanner) { %>
            checkCdrHasInternetAccessTimeout = setTimeout(function () {
                checkCdrHasInternetAccess();
            }, 1);
        <% } %>
        topBannersFix();

        <% if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { %>
            $(window).trigger('resize');
        <% } %>
    });

    function sortping(rev) {
        var tr = $("#reptable tbody tr");
        var tr2 = $("#reptable2 tbody tr");
        $("#reptable tbody tr").remove();
        $("#reptable2 tbody tr").remove();
        if (rev) {
            //if reverse
            $.fn.reverse = [].reverse;
            $("#reptable2").append(tr2.reverse());
            $("#reptable").append(tr.reverse());

        } else {
            var toSort = tr.get();
            var toSort2 = tr2.get();
            for (var i = 0; i < toSort.length; i++) {
                toSort[i] = [toSort[i], i];
            }
            var sortedTr = toSort.sort(function (a, b) {
                switch ($(a[0]).children().first().children().first().attr("src")) {
                    case "<%= LS.General.PathPrefix() %>images/nok.png":
                        a = 2;
                        break;
                    case "<%= LS.General.PathPrefix() %>images/ok.png":
                        a = 1;
                        break;
                    default:
                        a = 3;
                        break;
                    }
                    switch ($(b[0]).children().first().children().first().attr("src")) {
                    case "<%= LS.General.PathPrefix() %>images/nok.png":
                        b = 2;  
                        break;
                    case "<%= LS.General.PathPrefix() %>images/ok.png":
                        b = 1;
                        break;
                    default:
                        b = 3;
                        break;
                }
                return parseInt(a) - parseInt(b);
            });
            var sortedTr2 = [];
            for (var j = 0; j < sortedTr.length; j++) {
                sortedTr2.push(toSort2[sortedTr[j][1]]);
                sortedTr[j] = sortedTr[j][0];
            }
            $("#reptable").append(sortedTr);
            $("#reptable2").append(sortedTr2);
        }
    }


    function getReport(info) {
        ShowLoading();
        $(window).scrollTop(0);
        if (window.currentpage == 1) $("#prevp").addClass("disabled");
        else $("#prevp").removeClass("disabled");

        fakeScroll = $('#fakeScrollBar').scrollLeft();

        //Get url
        var url = "AssetActions.aspx?action=getallassets";
        url += getAssetSearchParameters();

        //clear tables
        $("#appendbody tr").remove();
        $("#appendbody2 tr").remove();
        $('.colpingth').remove();
        $('.colping').remove();
        
        //clear all ajax requests and reset ping
        if(window.xhr != undefined) {
            $(window.xhr).each(function() {
                this.abort();
            });
            window.xhr = undefined;
            $('#pinglink').attr("href", "javascript:pingassets()");
            $('#pinglink').removeClass("disabled");
        }

        var span1 = $.browser.msie && parseInt($.browser.version, 10) == 7 ? '<span>' : '';
        var span2 = $.browser.msie && parseInt($.browser.version, 10) == 7 ? '</span>&nbsp;' : '';
        var div1 = $.browser.msie && parseInt($.browser.version, 10) == 7 ? '<div>' : '';
        var div2 = $.browser.msie && parseInt($.browser.version, 10) == 7 ? '</div>' : '';

         $.ajaxSetup(({ cache: false }));
        $.getJSON(url, function (data) {
            if (!data.Error) {

                var row = "";
                var appendbody = $("#appendbody");
                var appendbody2 = $("#appendbody2");
                var buffer = "";
                var buffer2 = "";
                var counter = 0;
                var editing = '<%: Request["edit"] != null && Request["edit"].ToString() == "1" && LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets) %>';

                window.ScanningIssues = data.ReturnValues.ScanningIssues;
                if (window.ScanningIssues === '1') {
                    $('.colscanningissues').show();
                    AdjustLastcolumn();
                }

                $.each(data.AddedRows, function (key, val) {
                    counter++;
                    // first table
                    //<TR>
                    row = "<tr id=\"" + val[0] + "\" class=\"";
                    if (val[12] != "Active") row += " lgr";
                    if ($.browser.msie && parseInt($.browser.version, 10) == 7 && counter % 2 != 0) row += " uneven";
                    if (val[64] !== "0") row += " scanIssueRow";
                    row += "\" >";
                    //<TD>
                    row += "<td><input data-type=\"" + val[3] + "\" class=\"chkrem\" type=\"checkbox\" value=\"" + val[0] + "\" name=\"" + val[31] + "\"/></td>";
                    if (val[64] !== "0") {
                        row += "<td class='popup' rel='sci||" + val[0] + "' " + (window.ScanningIssues !== '1' ? "style='display: none;'" : "") + "><img src='<%= LS.General.PathPrefix() %>images/warning-orange16.png' width='12' height='12' alt=''/></td>";
                    }
                    else {
                        row += "<td " + (window.ScanningIssues !== '1' ? "style='display: none;'" : "") + ">&nbsp;</td>";
                    }
                    row += "<td class=\"selectrow\"><img src=\"<%= LS.General.PathPrefix() %>images/" + val[1] + "\" width=\"12\" height=\"12\" alt=\"\"/></td>";
                    row += "<td class=\"selectrow\"><a rel=\"" + val[0] + "\" class=\"popup\" href=\"asset.aspx?AssetID=" + val[0] + "\">" + val[2] + "</a></td>";

                    //<TR>
                    row += "</tr>";
                    buffer += row;

                    // 2nd table
                    var j = 0;
                    if (val.length > 15) {
                        //<TR>
                        row = "<tr id=\"" + val[0] + "\" class=\"";
                        if (val[12] != "Active") row += " lgr";
                        row += "\" >";
                        //<TD>
                        
                        if (editing == 'False') {
                            
                            row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebytype&title=All%20" + val[3] + "%20assets%20&@devicetype=" + val[57] + "\">" + val[3] + "</a></td>";
                            row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20" + fixedEncodeURIComponent(htmlDecode(val[4])) + "&amp;@domain=" + fixedEncodeURIComponent(htmlDecode(val[4])) + "\"> " + val[4] + "</a></td>";
                            
                            if(val[68] != '' && val[69] != '') {
                                row += "<td><a href=\"user.aspx?username=" + fixedEncodeURIComponent(htmlDecode(val[68])) + "&amp;userdomain=" + fixedEncodeURIComponent(htmlDecode(val[69])) + "\" class=\"popup\" rel=\"u||" + fixedEncodeURIComponent(htmlDecode(val[69])) + "||" + fixedEncodeURIComponent(htmlDecode(val[68])) + "\" style=\"color: #0084B4;\">";
                                row += val[70] + '</a></td>';
                            }
                            else row += '<td>&nbsp;</td>';

                            if (val[1] == "notscanned.png" || val[62] == "notscanned.png") {
                                row += "<td><span>Not scanned</span>&nbsp;</td>";
                            }
                            else if (val[57] === '200') {
                                row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindAndroidOsName&amp;title=Os%20name%20report%20for%20" + fixedEncodeURIComponent(htmlDecode(val[5])) + "&amp;@osname=" + fixedEncodeURIComponent(htmlDecode(val[5])) + "\"> " + val[5] + "</a></td>";
                            }
                            else if (val[57] === '68' || val[57] === '204' || val[57] === '206') {
                                row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindIosName&amp;title=Os%20name%20report%20for%20" + fixedEncodeURIComponent(htmlDecode(val[5])) + "&amp;@osname=" + fixedEncodeURIComponent(htmlDecode(val[5])) + "\"> " + val[5] + "</a></td>";
                            }
                            else {
                                row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebyos&amp;title=" + fixedEncodeURIComponent(htmlDecode(val[5])) + "%20assets&amp;@os=" + fixedEncodeURIComponent(htmlDecode(val[5])) + "\"> " + val[5] + "</a></td>";
                            }
                            
                            if (val[12] == "Active") row += " <td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findbymodel&amp;@model=" + fixedEncodeURIComponent(htmlDecode(val[6])) + "&amp;title=Model%20" + val[6] + "\">" + val[6] + "</a>&nbsp;</td>";
                            else row += "<td>" + span1 + val[6] + span2 + "</td>";
                            
                            if (val[12] == "Active") row += " <td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50findallbyvendor&amp;@vendor=" + fixedEncodeURIComponent(htmlDecode(val[7])) + "&amp;title=Computer%20vendor%20" + val[7] + "\">" + val[7] + "</a>&nbsp;</td>";
                            else row += "<td>" + span1 + val[7] + span2 + "&nbsp;</td>";

                        }
                        else {
                            if(val[3] == 'Windows') row += "<td>" + span1 + val[3] + span2 + "</td>";
                            else row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[3] + div2 + "</td>";

                            row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[4] + div2 + "</td>";
                            row += "<td>" + span1 + val[70] + span2 + "</td>";

                            if (val[1] == "notscanned.png" || val[60] == "notscanned.png") row += "<td><span>Not scanned</span>&nbsp;</td>";
                            else row += "<td>" + span1 + val[5] + span2 + "</td>";
                            
                            row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[6] + div2 + "</td>";
                            row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[7] + div2 + "</td>";
                        }

                        row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[8] + div2 + "</td>";  
                        
                        if(editing == 'False') row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=" +fixedEncodeURIComponent(htmlDecode(val[9])) + "&amp;title=Assets in IP Location " + fixedEncodeURIComponent(htmlDecode(val[9])) + "\" > " + val[9] + "</a>&nbsp;</td>";
                        else row += "<td>" + span1 + val[9] + span2 + "</td>";
                        
                        if(val[57] == "-1") row += "<td>" + span1 + val[10] + span2 + "</td>";
                        else row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[10] + div2 + "</td>";
                        
                        row += "<td>" + span1 + val[11] + span2 + "</td>";
                        if(editing == 'False') row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebystate&amp;title=All%20" +fixedEncodeURIComponent(htmlDecode(val[12])) + "%20assets&amp;@state=" + val[60] + "\" > " + val[12] + "</a>&nbsp;</td>";
                        else row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'><div>" + val[12] + "</div></td>";
                        row += "<td>" + span1 + val[13] + span2 + "</td>";
                        row += "<td>" + span1 + val[14] + span2 + "</td>";
                        row += "<td>" + span1 + val[15] + span2 + "</td>";
                        row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning' title='" +  val[16] + "'>" + ($.browser.msie && parseInt($.browser.version, 10) == 7 ? div1 : '<div style="max-width: 450px; overflow: ellipsis; text-overflow: ellipsis; overflow: hidden;">') + val[16] + ($.browser.msie && parseInt($.browser.version, 10) == 7 ? div2 : '</div>') + "</td>";
                        
                        for(var x = 17; x < 31; x++) {
                            row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[x] + div2 + "</td>";
                        }
                        
                        row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning'>" + div1 + val[67] + div2 + "</td>";
                        
                        // custom fields
                        <% for (int i = 0; i < 20; i++) { %>
                            row += "<td id=\"editField" + counter + "ee" + <%: i %> + "\" class='editCustom fieldpositioning' maxlength='255'>" + div1 + val[32 + <%: i %> ] + div2 + "</td>";  
                        <% }
                           if (ViewModel.ContainsSccmScans) { %>
                            row += "<td >" + div1 + val[71] + div2 + "</td>";

                            row += "<td ><a rel=\"" + val[73] + "\"  class=\"popup\" href=\"asset.aspx?AssetID=" + val[73] + "\">" + div1 + val[72] + div2 + "</a></td>";
                        <% } %>
                        row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning <%= ViewModel.Scanservers.Rows.Count > 0 ? "" : "lastCustom" %>'>" + val[65] + "</td>";
                        <% if (ViewModel.Scanservers.Rows.Count > 0) { %>
                            if (editing == 'False') {
                                row += "<td><a href=\"<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50serverassets&title=Assets linked to Scanserver " + val[66] + "&@scanserver=" + val[66] + "\">" + val[66] + "</a></td>";
                            }
                            else {
                                row += "<td id=\"editField" + counter + "ea" + j++ + "\" class='editCustom fieldpositioning lastCustom'>" + div1 + val[66] + div2 + "</td>";
                            }
                        <% } %>

                        row += "<td></td>";
                        
                        //<TR>
                        row += "</tr>";
                        buffer2 += row;
                    }
                });
                
                appendbody.html(buffer); //buffer -> perfomance++
                if(buffer2 != "") appendbody2.html(buffer2); //buffer -> perfomance++
                else appendbody.html('<tr style="color: red;"><td></td><td></td><td></td><td>Nothing to display, click <a href="<%= LS.General.PathPrefix() %>Assets.aspx<%: Request["edit"] == "1" ? "?edit=1" : "" %>">here</a> to remove filters.</td></tr>');

                <% if (Request["edit"] != null && Request["edit"] == "1" && LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { %>
                    $('.editCustom').click(editCustom);
                    $('.editCustom').attr('title', 'Click to edit');
                <% } %>
                
                //fix header width
                
                $("#reptable thead tr:first th:not(:last-child)").each(function (key, obj) {
                var w = $(this).width();				
                var minw = $(this).css("min-width");
				
                if(w <  minw) w = minw;
                //set min width if not last
                
                if(key != 0) $("#reptable thead tr:first th:nth-child(" + (key + 1) + ")").css("min-width", w+"px");
                 
               });
                
                //HideLoading
                HideLoading();

                //Set total
                if(window.realtotal == undefined) window.realtotal = parseInt(data.Emsg);
                window.total = parseInt(data.Emsg);
                
                      var lastpage = $("#pagesize").val() * window.currentpage;
                        if(lastpage >window.total) lastpage = window.total;
                if(window.total <= $("#pagesize").val())$("#totalassets").text("("+window.total +")");
                else $("#totalassets").text("("+(((window.currentpage-1)*$("#pagesize").val())+1) + "-"+  lastpage+"/"+window.total+")");
                
                //set currentpage
                $("#curpage").text(window.currentpage  + '/' + Math.ceil(total/parseInt($("#pagesize").val())).toString());
                  
                
                //disable next page 
                if(window.currentpage*$("#pagesize").val() >= total) $("#nextp").addClass("disabled");
                else  $("#nextp").removeClass("disabled");


            } else {
                CustomAlert("An error occurred while getting the data from the database: " + data.Emsg, "", "error");
            }
                    
            if(buffer == "") $('#fakeScrollBar').scrollLeft(0);

            $('#reptable2 tbody tr:first-child td').each(function() {
                if($(this).width() > colwidths[$(this).index()]) colwidths[$(this).index()] = $(this).width();
                else $(this).css('min-width', colwidths[$(this).index()] + 'px');
            });
                    
            CreateHead();
                    
            HideLoading();
            if(window.focuss != undefined) {
            var f = $("#newhead #" + window.focuss);

                        $(document).off("focus","#" + window.focuss);
              $(document).on("focus", "#" + window.focuss,function() {
                $(this).caret(this.value.length);
              
            }); 
            f.focus();
                    }

                    $(window).scroll();


            if(typeof info != 'undefined' && info != '') {
                CustomAlert(info, '', 'info');
            }
        });
    }
  

    function CreateHead(arg) {

        if(arg == "scroll") fakeScroll = $('#fakeScrollBar').scrollLeft() - 1;

        var test = $("#reptablehead tr:first-child th");
        var colspan = "<colgroup id='clgroup'>";
        for (var i = 1; i <= test.length; i++) {
            var element = $("#reptablehead th:nth-child(" + i + ")");
            colspan += "<col width='" + element.outerWidth() + "' " + (element.css('display') === 'none' ? "style='display: none;'" : "") + "/>";
        }
        colspan += "<col width='100%'/>";
        colspan += "</colgroup>";
        if (!($.browser.msie == true && parseInt($.browser.version, 10) == 7)) {//for !IE7
           
            var newhead = colspan + $("#reptablehead").formhtml();

            $("#newhead").remove();

            $("#reptablewrapper").append("<table  id='newhead' class='reporttable borderbot' width='" + parseInt($("#reptable").width() + 2) + "'  cellpadding='0' cellspacing='0' >" + newhead + "</table>");
            $("#newhead").css("position", "fixed");
        }

        var browser = navigator.userAgent.toLowerCase();
        if(!/chrome/.test(browser) && !(browser.indexOf('firefox') > -1)) {
            $('#newhead #clgroup col:nth-child(' + ($(".colping").length === 0 ? 3 : 4) + ')').attr('width', typeof InstallTrigger !== 'undefined' ? '218px' : '217px');
        }

        //Internet explorer 7 ... 
            $('#newhead').css({ 'left': 0  });
            $('.menuleft').css({ 'left': 0  });
            $('#reptitle').css({ 'left': 0  });
            $('#navigationReport').css({ 'left': 0  });
           
        
        //Scroll + resize
        $(window).scroll(function () {
            $('#newhead').css({ 'left': 0 - $(this).scrollLeft() });
            $('.menuleft').css({ 'left': 0 - $(this).scrollLeft() });
            $('#reptitle').css({ 'left': 0 - $(this).scrollLeft() });
            resetFieldEditor();
            if ($.browser.msie) {
                $('#fakeScrollBar').scrollLeft($('#fakeScrollBar').scrollLeft() + Math.floor(Math.random()*4) - 2);
            }
        });

        $('#reptablewrapper2').scrollLeft(0);
        test = $("#reptablehead2 tr:first-child th");
        colspan = "<colgroup id='clgroup'>";
        for (var i = 1; i <= test.length; i++) {
            var element = $("#reptablehead2 th:nth-child(" + i + ")");
            colspan += "<col width='" + element.outerWidth() + "'/>";
        }
        colspan += "<col width='100%'/>";
        colspan += "</colgroup>";
        if (!($.browser.msie == true && parseInt($.browser.version, 10) == 7)) {//for !IE7
            var newhead2 = colspan + $("#reptablehead2").formhtml();
            $("#newhead2").remove();
            $("#reptablewrapper2").append("<table  id='newhead2' class='reporttable borderbot' width='" + $("#reptable2").width() + "'  cellpadding='0' cellspacing='0'>" + newhead2 + "</table>");
            $("#newhead2").css({"position":"fixed"});
        }
        
        $('#newhead2').css({ 'left' : 0 + $('#newhead').css('width'), 'padding-left' : '2px' });

        $('#reptablewrapper2').scroll(function() {
            var left = $(this).scrollLeft();
            $('#newhead2').css('left', parseInt($('#reptable').css('width')) - left + "px");
            resetFieldEditor();
        });

        placeFakeScroll();
    
        $("body").keydown(function(e) {
            if(!$("#newhead2 .reportsearchfield").is(':focus') && !$("#newhead .reportsearchfield").is(':focus') && $('#fieldEditor').data('field') == '') {
                if(e.keyCode == 37) { // left
                    $('#fakeScrollBar').scrollLeft($('#fakeScrollBar').scrollLeft() -12);
                }
                else if(e.keyCode == 39) { // right
                    $('#fakeScrollBar').scrollLeft($('#fakeScrollBar').scrollLeft() + 12);
                }
            }
        });
    
        $(window).resize(function() {
            setTimeout(function() {
                placeFakeScroll();
                topBannersFix();
                <% if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { %>
                    $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('<%: LS.General.GetMenuHeight() %>') - 16 + 'px');
                <% } %>
            }, 100);
        });
    
        if ($.browser.msie && parseInt($.browser.version, 10) == 8) {
            setTimeout(function() {
                giveFocus();
            }, 10);
        }
        else giveFocus();

        topBannersFix();
    }

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        (function($) {
      var oldHtml = $.fn.html;

      $.fn.formhtml = function() {
        if (arguments.length) return oldHtml.apply(this,arguments);
        $("input,button", this).each(function() {
          this.setAttribute('value',this.value);
        });
        $("textarea", this).each(function() {
          this.innerHTML = this.value;
        });
        $("input:radio,input:checkbox", this).each(function() {
          // im not really even sure you need to do this for "checked"
          // but what the heck, better safe than sorry
          if (this.checked) this.setAttribute('checked', 'checked');
          else $(this).prop('checked', false);
        });
        $("option", this).each(function() {
          // also not sure, but, better safe...
          if (this.selected) this.setAttribute('selected', 'selected');
          else $(this).prop('selected', false);
        });
        return oldHtml.apply(this);
      };
    })(jQuery);
    
    function editCustom() {
        var element = $(this);
        var colElement = $('#reptable2 thead tr:first-child th:nth-child(' + (element.index() + 1) + ')');
        var childElement = ($(this).find('div').length > 0) ? $(this).find('div') : $(this);
        if ($('#fieldEditor').data('field') != element.attr('id')) {
            var values = (colElement.data('values') === undefined || colElement.data('values') === null) ? '' : colElement.data('values').split(',');
            resetFieldEditor();
            $('#fieldEditor').data('field', element.attr('id'));
            switch (colElement.data('type')) {
            case 2:
                $('#fieldEditor').html('<input id="fieldEditInput" class="fieldEditInput datepicker" name="value" autocomplete="off"; color: black; width: 80px;" value="' + childElement.html() + '"/>');
                $(".datepicker").datepicker({ dateFormat: '<%= LS.User.Current().JDateFormat %>', firstDay: '<%= LS.User.Current().Firstdayofweek %>' });
                break;
            case 1:
                $('#fieldEditor').html('<textarea id="fieldEditInput" class="fieldEditInput" name="value" maxlength="255" autocomplete="off" style="color: black; width: 150px; height: 100px;">' + childElement.html() + '</textarea>');
                break;
            case 3:
                $('#fieldEditor').html('<span style="background-color: white; float: left; width: 150px; height: 25px;"><input class="fieldEditInput" id="fieldEditInput" name="value" type="checkbox" style="color: black;" ' + (childElement.html() == 'yes' ? 'checked="checked"' : '') + '/></span>');
                break;
            case 4:
                var items = '<select class="fieldEditInput" id="fieldEditInput" name="fieldEditInput" style="width:150px; margin-bottom: 2px;"><option value="">None selected...</option>';
                for (var i = 0; i < values.length; i++) {
                    items += '<option value="' + values[i] + '" ' + (($.trim(childElement.html()) == '' ? '' : $.trim(childElement.html()) == $.trim(values[i])) ? 'selected="selected"' : '') + '>' + values[i] + '</option>';
                }
                items += '</select>';
                $('#fieldEditor').html(items);
                break;
            case 5:
                var items = '<div style="width: 150px;">';
                for (var i = 0; i < values.length; i++) {
                    items += '<div style="width:150px; float: left; margin-bottom: 5px; min-height: 15px;"><input type="radio" style="margin-left: 1px; float: left;" class="fieldEditInput" name="fieldEditInput" value="' + values[i] + '" id="fieldEditInput' + i + '" ' + ($.trim(childElement.html()) == $.trim(values[i]) ? 'checked="checked"' : '') + '/><label style="margin-right: 10px; margin-left:2px; clear:none; display:block;" for="fieldEditInput' + i + '">' + values[i] + '</label></div>';
                }
                items += '</div>';
                $('#fieldEditor').html(items);
                break;
            case 9:
                $('#fieldEditor').html('<input id="fieldEditInput" type="time" class="fieldEditInput" name="value" autocomplete="off"; style="width: 145px;" value="' + childElement.html() + '"/>');
                break;
            case 'state':
                var items = '<select class="fieldEditInput" id="fieldEditInput" name="fieldEditInput" style="width:150px; margin-bottom: 2px;"><option value="">None selected...</option>';
                <% foreach (LS.Models.Assets.AssetState state in ViewModel.States) { %>
                    items += '<option value="<%: state.State %>" ' + (childElement.html() == '<%: state.StateName.Replace("\r\n", "").Replace("\n", "").Replace("\r", "") %>' ? 'selected="selected"' : '') + '><%: state.StateName.ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "") %></option>';
                <% } %>
                items += '</select>';
                $('#fieldEditor').html(items);
                break;
            case 'assettype':
                var items = '<select class="fieldEditInput" id="fieldEditInput" name="fieldEditInput" style="width:150px; margin-bottom: 2px;"><option value="">None selected...</option>';
                <% foreach (System.Data.DataRow assetType in ViewModel.Assettypes.Rows) {
                       if (assetType["AssetTypename"].ToString() != "") { %>
                items += '<option value="<%: assetType["AssetType"] %>" ' + (childElement.html() == '<%: assetType["AssetTypename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "") %>' ? 'selected="selected"' : '') + '><%: assetType["Assettypename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "") %></option>';
                <%     }
                   } %>
                items += '</select>';
                $('#fieldEditor').html(items);
                break;
            case 'scanserver':
                var items = '<select class="fieldEditInput" id="fieldEditInput" name="fieldEditInput" style="width:150px; margin-bottom: 2px;"><option value="">None selected...</option>';
                <% foreach (System.Data.DataRow scanServer in ViewModel.Scanservers.Rows) { %>
                items += '<option value="<%: scanServer["Servername"] %>" ' + (childElement.html() == '<%: scanServer["Servername"] %>' ? 'selected="selected"' : '') + '><%: scanServer["Servername"] %></option>';
                <% } %>
                items += '</select>';
                $('#fieldEditor').html(items);
                break;
            default:
                $('#fieldEditor').html('<input id="fieldEditInput" class="fieldEditInput" name="value" autocomplete="off"; color: black; width: 150px;" value="' + childElement.html() + '"/>');
                break;
            }
            $('#fieldEditor').append('<a style="float: left;" class="btn" href="#" id="fieldEditorBtn">Ok</a>');
            $('#fieldEditor').append('<a style="float: left; margin-left: 2px;" class="btn" href="#" id="fieldEditorBtnC">Cancel</a>');
        
            var leftAdjust = 0;
            if (element.parent().children('.lastCustom').attr('id') == element.attr('id') && parseInt(element.css('width')) < 150) leftAdjust = 150 - parseInt(element.css('width'));
            if (element.parent().children('.lastCustom').attr('id') == element.next().attr('id') && (parseInt(element.css('width')) + parseInt(element.parent().children().last().css('width'))) < 140) leftAdjust = 140 - parseInt(element.css('width')) - parseInt(element.next().css('width'));

            if (parseInt(element.position().top) - parseInt($(window).scrollTop()) + parseInt($('#fieldEditor').css('width')) > parseInt($(window).height())) {

                $('#fieldEditor').css({ 'bottom': parseInt($(window).height()) - (parseInt(element.offset().top) - parseInt($(window).scrollTop())) + 'px', 'left': parseInt(element.offset().left) - leftAdjust + 'px', 'top': '' });
            }
            else $('#fieldEditor').css({ 'top': parseInt(element.offset().top) - parseInt($(window).scrollTop()) + 'px', 'left': parseInt(element.offset().left) - leftAdjust + 'px', 'bottom': '' });

            $('.fieldEditInput').trigger('focus');
            $('.fieldEditInput').select();
            $('#fieldEditor').bind('keydown', function(e) {
                if (colElement.data('type') != 1 && e.which == 13) {
                    sendAssetData(element);
                }
                if (e.which == 27) {
                    resetFieldEditor();
                }
            });

            $('#fieldEditorBtn').bind('click', function(e) {
                e.preventDefault();
                sendAssetData(element);
            });

            $('#fieldEditorBtnC').bind('click', function(e) {
                e.preventDefault();
                resetFieldEditor();
            });
        }
        else {
            resetFieldEditor();
        }
    }

    function resetFieldEditor() {
        $('.fieldEditInput').unbind('focusout');
        $('#fieldEditor').unbind('keydown');
        $('#fieldEditorBtn').unbind('click');
        $('#fieldEditorBtnC').unbind('click');
        $('#fieldEditor').html();
        $('#fieldEditor').css('left', '-9999px');
        $('#fieldEditor').data('field', '');
        $('#fieldEditor').attr('data-field', '');
     }

    function sendAssetData(element) {
        var childElement = (element.find('div').length > 0) ? element.find('div') : element;
        var colElement = $('#reptable2 thead tr:first-child th:nth-child(' + (element.index() + 1) + ')');
        data = ($('#fieldEditor').find('#fieldEditInput').val());
        if(colElement.data('type') == 5) {
            for(var i = 0; i < $('#fieldEditor div').children().length; i++) {
                if($('#fieldEditor div div:nth-child('+ i + ') input').is(':checked')) data = $('#fieldEditor div div:nth-child(' + i + ') input').val();
            }
        }

        if ((data.indexOf('>') != -1 || (data.indexOf('<') != -1))) {
            $('#fieldEditor #fielderror').remove();
            $('#fieldEditor').append('<label id="fielderror">HTML tags not allowed</label>');
        }
        
        else if((element.data('type') == 7 || element.data('type') == 8) && parseFloat(data.replace(',', '.')) != data.replace(',', '.')) {
                if($('#fielderror').length == 0) {
                $('#fieldEditor').append('<label id="fielderror">Invalid numeric value</label>');   
            }
            else $('#fielderror').html('Invalid numeric value');
        }
        else if(colElement.data('type') == 'ip' && data != '' && !data.match(ipregex)) {
            if($('#fielderror').length == 0) {
                $('#fieldEditor').append('<label id="fielderror">Invalid IP4 address</label>');   
            }
            else $('#fielderror').html('Invalid IP4 address');
        }
        else if(colElement.data('type') == 'mac' && data != "" && !data.match(macregex)) {
            if($('#fielderror').length == 0) {
                $('#fieldEditor').append('<label id="fielderror">Invalid MAC address</label>');   
            }
            else $('#fielderror').html('Invalid MAC address');
        }
        else {
            var tmprow = new Object();
            tmprow['data'] = colElement.data('type') == 3 ? ($('#fieldEditor').find('#fieldEditInput').is(':checked') ? 'on' : 'n') : data;
            tmprow['field'] = colElement.data('field');
            tmprow['type'] = colElement.data('type');
            tmprow['assetid'] = element.parent().attr('id');
            var childelementwidth = childElement.width();
            $.post('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=editcustomfield',
                { "data": JSON.stringify(tmprow) })
                .success(function(ret) {
                    ret = JSON.parse(ret);
                    if (!ret.Error) {
                        switch (colElement.data('type')) {
                            case 3:
                                childElement.html($('#fieldEditor').find('#fieldEditInput').is(':checked') ? 'yes' : 'no');
                                break;
                            case 'state':
                                childElement.html($('#fieldEditor').find('#fieldEditInput option[value="' + data + '"]').text());
                                if ($('#fieldEditor').find('#fieldEditInput option[value="' + data + '"]').text() != "Active") {
                                    element.parent().addClass('lgr');
                                } else {
                                    element.parent().removeClass('lgr');
                                }
                                break;
                            case 'mac':
                                childElement.html(data.toUpperCase());
                                break;
                            case 'assettype':
                                childElement.html($('#fieldEditor').find('#fieldEditInput option[value="' + data + '"]').text());
                                $('#reptable tbody tr:nth-child(' + (element.parent().index() + 1) + ') td:nth-child(2) img').attr('src', '<%= LS.General.PathPrefix() %>images/' + ret.ReturnValue);
                                if (data == '-1') element.removeClass();
                                break;
                            case 10:
                            case 4:
                            case 12:
                            case 5:
                                childElement.html(data);
                                break;
                            default:
                                childElement.html(data.trim());
                                break;
                        }

                        resetFieldEditor();

                    	if (childelementwidth < childElement.width()) CreateHead('scroll');
                    } else {
                        if ($('#fielderror').length == 0) {
                            $('#fieldEditor').append('<label id="fielderror">' + ret.Emsg + '</label>');
                        } 
                        else $('#fielderror').html(ret.Emsg);
                    }
                });
        }
    }

    function giveFocus() {
        if(filterid != '') {
            if(filterid == 's1') el = $('#newhead #' + filterid);
            else el = $('#newhead2 #' + filterid);
            var elemLen = el.val().length;
            el[0].selectionStart = elemLen;
            el[0].selectionEnd = elemLen;
            el.focus();
            if(filterid != 's1') $('#fakeScrollBar').scrollLeft(el.position().left - 10);
            filterid = '';
        }
    }

    function placeFakeScroll()
    {
        // place scrollbar at end of page
        var scrolladjust = parseInt('<%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 12 : 141 %>');
        $('#fakeScrollBar').css({ 'margin-left': parseInt($("#reptable").css('width')) + scrolladjust + "px" });
        $('#fakeScrollBar').css({ 'width': parseInt($(window).width()) - scrolladjust - parseInt($("#reptable").css('width')) + 'px' });
        $('#fakeScrollBar').html();
        $('#fakeScrollBar').html('<span><table style="white-space:nowrap"><tr>' + $("#reptable2 tbody tr:first-child").html() + '</tr></table></span>');
        $('#fakeScrollBar span table').css('width', $("#reptable2").css('width'));
        $('#fakeScrollBar').scroll(function() {
            $('#reptablewrapper2').scrollLeft($(this).scrollLeft());
        });
        $('#fakeScrollBar').scrollLeft(fakeScroll + 1);
    }

    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };

    function pingassets() {

        var isok = false;
        $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
            isok = true;
            return false;
        });

        if(isok) {
            $('#pinglink').attr("href", "#");
            $('#pinglink').addClass("disabled");
            $(".filtercol").attr("disabled", "disabled");

            if ($(".colping").length == 0) {
                //head
                $("#reptable thead tr:nth-child(2)").prepend("<th class='colpingth'><img style='margin-left: 3px;' width='16' height='16' src='<%= LS.General.PathPrefix() %>actions/tester.png' /></th>");
                $("#reptable thead tr:nth-child(1)").prepend("<th class='colpingth' data-sort='0'>Ping</th>");

                AdjustLastcolumn();
            }
        
            //pingers
            window.pingers = [];
            window.repingers = [];
            var counter = 0;
            $("#reptable tbody tr").each(function(key, value) {
                if ($(this).find('.chkrem').prop('checked')) {
                    if ($(this).find('.colping').length == 0) {
                        $(value).prepend("<td class='colping' width='10'valign='top'><img width='10' height='10' align='absbottom' class='pinger' rel='" + $(this).attr("id") + "' src='<%= LS.General.PathPrefix() %>images/indicator.gif' name='indi'></td>");
                    }
                    else $(this).find('.colping').html("<img width='10' height='10' align='absbottom' class='pinger' rel='" + $(this).attr("id") + "' src='<%= LS.General.PathPrefix() %>images/indicator.gif' name='indi'>");
                    if ($.inArray($(this).attr("id"), window.pingers) == -1) window.pingers.push($(this).attr("id"));
                    counter++;
                }
                else {
                    if ($(this).find('.colping').length == 0) {
                        $(value).prepend("<td class='colping' width='10'valign='top'></td>");
                    }
                }
            });
            $('.colping').css("display", "");

            CreateHead();

            $.ajaxSetup({ cache: false });
            window.pingassets.count = 0;
            window.pingassets.total = counter;
            $(window.pingers).each(function(key, value) {
                PingAsset($("#reptable tbody tr#" + value + " .pinger"));
            });
        }
    
        else CustomAlert("No Assets selected.", "", "warning");
    }

    function PingAsset(asset) {
        var $asset = $(asset);
            

            $.ajaxSetup(({ cache: false }));
            
        var t= $.getJSON('<%= LS.General.PathPrefix() %>ping.aspx', { assetid: $asset.attr("rel") }, function (data) {
            window.pingassets.count += $asset.length;
            
             switch (data.Status) {
                        case 1: //online
                            $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/ok.png");
                            break;
                        case 2: //offline
                            $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/nok.png");
                            break;
                        case 3: //vproAMT
                            $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/orange.png");
                            break;
                        default: //neutral response
                        $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/neutral.png");    
                        }    

            $asset.className = $asset.className;//force faster redraw trick
            if (window.pingassets.count == window.pingassets.total) {
                if(window.repingers.length == 0) {
                    //check if really complete
                    $('#indi').css("display", "none");
                    $('#pinglink').attr("href", "javascript:pingassets()");
                    $('#pinglink').removeClass("disabled");
                    $(".filtercol").removeAttr("disabled");
                    window.pingers = null;
                }
                else {
                    window.pingassets.count = window.pingassets.count - window.repingers.length;
                    for(var i = 0; i < window.repingers.length; i++) {
                        PingAsset(window.repingers[i]);
                    }   
                    window.repingers = [];
                }          
            }
        }).error(function() {
            window.pingassets.count += $asset.length;
            repingers.push(asset);
            if (window.pingassets.count == window.pingassets.total) {
                window.pingassets.count = window.pingassets.count - window.repingers.length;
                    for(var i = 0; i < window.repingers.length; i++) {
                        PingAsset(window.repingers[i]);
                    }
                window.repingers = [];
            }
        });
        
        if(window.xhr == undefined)window.xhr = new Array();
        window.xhr.push(t);
    }

    function AdjustLastcolumn() {
        $("#reptable colgroup col:last-child").attr("width", $("#reptable colgroup col:last-child").attr("width") - 23);
    }

    function redirectToExport(hyperlink) {
        var tmprow = new Object();
        $("#reptable tbody tr:visible input.chkrem:checked").each(function(key) {
            tmprow[parseInt(this.value)] = this.name;
        });

        $.post('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=setassetsexport', { "AssetIDS": JSON.stringify(tmprow) }, function(data) {
            data = JSON.parse(data);
            if (data.Error) {
                CustomAlert(data.Emsg, 'Error', 'error');
            }
            else {
                var url = hyperlink;
                url += getAssetSearchParameters();
                window.location = url;
            }
        });
    }

    $(document).on('click', '.exportlink', function(e) {
        e.preventDefault();
        var element = $(this);

        $.post('<%= LS.General.PathPrefix() %>Export.aspx?action=checkIsAllowed', function(data) {
            data = JSON.parse(data);
            if (data.Error) {
                CustomAlert(data.Emsg, 'Error', 'error');
            }
            else {
                if (!data.ReturnValues.IsAllowed) {
                    CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');
                }
                else {
                    redirectToExport(element.attr('href'));
                }
            }
        });
    });
    
    function getSelectedAssets() {
            var tmprow = new Object();
            $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                tmprow[parseInt(this.value)] = this.name;
            });
            
            return tmprow;
        }

    $(document).on('click', '.executeNow', function(event) {
            event.preventDefault();
            if(!$(this).is(".disabledBtn")) {
                if ("<%= LS.CF.DeploymentActions.IsShareFilledIn() %>".toLowerCase() == "true") {
                    var assets = getSelectedAssets();
                    var ids = new Array();
                    for(var id in assets)
                    {
                        ids.push(id);
                    }
                    var idString = ids.toString();
                    if(ids.length > 0) {
                        StandardDialog("<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?action=addConfig&source=assets&Assets="+idString, "Deploy", function (data) {
                            var r = $.parseJSON(data);
                            if (r.Error) {
                                $(".ui-dialog-buttonpane .verror").remove();
                                $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");
                                return false;
                            } else {
                                return true;
                            }
                        },undefined, undefined, "Are you sure you want to deploy this package?");
                    }else if(ids.length == 0){
                        CustomAlert("You have no assets selected. Please select the assets you want to deploy on.", "No Assets Selected", "info");  
                    }
                } else {
                    CustomAlert("Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='<%= LS.General.PathPrefix() %>deployment/packageshares.aspx'>here</a> to enter the details.", "Warning", "warning");
                }
            }
        });

    function getAssetSearchParameters() {
        var url = '';

        url += "&page=" + window.currentpage;
        url += "&top=" + $("#pagesize").val();
        url += "&order=" + window.sortdir;
        url += "&orderby=" + (window.sort === 0 ? 1 : window.sort);
        url += "&scanningissues=" + window.ScanningIssues;

        if ($("#newhead").length == 0) url += "&s1=" + encodeURIComponent($("#reptablehead input#s1").val());
        else url += "&s1=" + encodeURIComponent($("#newhead input#s1").val());
        for (var i = 2; i < 54; i++) {
            if ($("#newhead2").length == 0) url += "&s" + i + "=" + encodeURIComponent($("#reptablehead2 input#s" + i).length ? $("#reptablehead2 input#s" + i).val() : '');
            else url += "&s" + i + "=" + encodeURIComponent($("#newhead2 input#s" + i).length ? $("#newhead2 input#s" + i).val() : '');
        }
        url += "&s54=" + ($("#newhead2 select#s" + 54).val() == undefined ? '-1' : $("#newhead2 select#s" + 54).val());
        <% if (ViewModel.Scanservers.Rows.Count > 0) { %>
        if ($("#newhead2").length == 0) url += "&s55=" + encodeURIComponent($("#reptablehead2 input#s55").val());
        else url += "&s55=" + encodeURIComponent($("#newhead2 input#s55").val());
        <% } else { %>url += "&s55=";<% } %>

        return url;
    }

    function checkCdrScanningInProgress() {
        clearTimeout(checkCdrScanningInProgressTimeout);
        $.get('<%= LS.General.PathPrefix() %>Assetactions.aspx?action=checkcdrscanninginprogress', function (data) {
            data = JSON.parse(data);
            if (data.ReturnValue === '0') {
                cdrScanningInProgress = '0';
                $('#cdrScanningInProgress').remove();                
                topBannersFix();
            }
            else {
                checkCdrScanningInProgressTimeout = setTimeout(function () {
                    checkCdrScanningInProgress();
                }, 30000);
            }
        });
    }

    function checkCdrHasInternetAccess() {
        clearTimeout(checkCdrHasInternetAccessTimeout);
        if ($('#addScanningCredentials').length > 0) {
            if ($('#addScanningCredentials').css('display') !== 'none') {
                $.get('<%= LS.General.PathPrefix() %>Assetactions.aspx?action=checkCdrHasInternetAccess', function (data) {
                    data = JSON.parse(data);
                    if (data.ReturnValue === '0') {
                        if ($('#addScanningCredentials #cdrNoInternet').length == 0) {
                            $('#addScanningCredentials td:nth-child(2)').append('<div id="cdrNoInternet">No Internet connection. Credential-free Device Recognition will not work as designed. Click <a href="https://www.vendor.example/knowledgebase/credential-free-device-recognition#troubleshooting%22" target="_blank">here</a> to resolve the issue.</div>');
                            topBannersFix();
                        }
                    }
                    else {
                        $('#addScanningCredentials #cdrNoInternet').remove();
                        topBannersFix();
                    }
                    checkCdrHasInternetAccessTimeout = setTimeout(function () {
                        checkCdrHasInternetAccess();
                    }, 30000);
                });
            }
            else {
                checkCdrHasInternetAccessTimeout = setTimeout(function () {
                    checkCdrHasInternetAccess();
                }, 30000);
            }
        }
    }

    $(document).on('click', '.infoBlockRefresh', function(e) {
        e.preventDefault();
        window.location.reload();
    });

    $(document).on('click', '#addScanningCredentials .closeinfoblock', function () {
        showAddCredentialsBanner = '0';
        clearTimeout(checkCdrHasInternetAccessTimeout);
        $('#addScanningCredentials').remove();
        topBannersFix();
    });

    function topBannersFix() {
        if ($('#addScanningCredentials').length <= 0 && $('#cdrScanningInProgress').length <= 0) {
            $('#topBanners').remove();
        }
        let topBanners = $('#topBanners');
        var topBannersHeight = topBanners !== undefined && topBanners.length > 0 ? (parseInt(topBanners.height()) + 11) : 0;
        $('#reptablewrapper').css('margin-top', (topBannersHeight + 28) + 'px');
        $('#reptable2').css('margin-top', topBannersHeight + 'px');
        $("#newhead2").css('margin-top', topBannersHeight + 'px');
    }
</script>
    
<style type="text/css">

                
   .rred .popup {
       color: red;
   } 
   .rred a {
       color: red;
   }    
     .sorting_asc {
       background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent;
    }
    .sorting_desc {
        
         background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent;
    }
        #newhead,#reptablehead, #newhead2 {
            table-layout: fixed;
            cursor: pointer;
            margin-left: <%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 140 %>px;           
            background: url(<%= LS.General.PathPrefix() %>images/table_header_gradient_1.png);          
            background: url(<%= LS.General.PathPrefix() %>images/table_header_gradient_1.png);          
          
          
         
        }
        #newhead 
        {
            z-index: 5;
            border-left: 1px solid #B6B6B6;
            border-right: 1px solid #B6B6B6;
            padding-right: 3px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0) { 
         #newhead 
        {
            padding-right: 0px;
        }
        } 
        #newhead2 
        {
            z-index: 4;
        }
        #reptablehead2 {
            table-layout: fixed;
            cursor: pointer;         
            background: url(<%= LS.General.PathPrefix() %>images/table_header_gradient_1.png);          
        }
        #reptablehead th, #reptablehead2 th {
            padding-right: 10px;
            
        }
        .menuleft {
            width: 140px;
            position: fixed;          
            height:100%;
			border-right: 1px solid #B6B6B6;  
			z-index: 5; 
			background-color: white;         
        }
        .menuleft td.stippel {
            padding-left: 2px;
        }        
.reporttable {
  border-top: 1px solid #B6B6B6;
    white-space: nowrap;
    mso-word-wrap: normal;
    empty-cells: show;
    
    
}
.borderbot {
 border-bottom: 1px solid #B6B6B6; 
}       
.reporttable th  
{   
    color: #000000;
    font-size: 11px;
    height: 18px;
    *height: 20px;
    padding-right: 2px;
    text-align: left;      
}
.reporttable th 
{
    padding-right: 3px;
    padding-left: 3px;
    padding-top: 2px;
    padding-bottom: 2px;
   
}
.reporttable td 
{
    padding-right: 5px;
    padding-left: 5px;
    padding-top: 1px;
    padding-bottom: 1px;
}  
        #reptable {
            float: left;          
            margin-left: <%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 140 %>px;
            margin-right: 1px;
            padding-right: 3px;
            border-collapse: collapse;
        }
         #reptable2 {
            float: left;
            border-collapse: collapse;
        }
        #reptable tr:nth-child(odd), #reptable2 tr:nth-child(odd)  
        {
            background-color: #F6F6F6; 
        }
        #reptable tbody tr, #reptable2 tbody tr  
        {
            height: 16px;
        }
        #reptable td, #reptable2 td{         
            border-bottom: 1px dotted #E1E1E1;
            text-overflow: ellipsis;
            overflow: hidden;    
        }
        #reptable2 td span, #reptable2 td div 
        {
            white-space: nowrap;   
        }
        .even {background: #F6F6F6}

        .filtercol {
            width: 100%;           
			font-size: 10px;
			 border:#CCC solid 1px;
			background: #FFF url("<%= LS.General.PathPrefix() %>images/search.png") no-repeat right;
        }
        #reptitle {
            
            width: 900%;
            position: fixed;
            background-image: url("<%= LS.General.PathPrefix() %>images/topbar.png");
            background-repeat: repeat-x;
            border-bottom: 1px solid #B6B6B6;
            <% if (!LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { %>
                  border-left: 1px solid #B6B6B6;
            <% } %>
            border-right: 1px solid #B6B6B6;
            color: #333333;
            font-size: 12px;
            font-weight: bold;
            height: 16px;
            padding: 6px 5px;
            text-align: left;
            margin: 0px;
            margin-left: <%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 10 : 140 %>px;
            float: left;
            z-index: 15;
        }
        #reptablewrapper {
            float: left;
            margin-top: 28px;
        }
        #reptablewrapper2 {
            margin-top: 28px;
            padding-top: 28px;
        }
        #datatables 
        {
            float: left;
            margin-top: 28px;
            width: 100%;
            clear: both;
        }
        
        #loading {
            width: 400px;
            height: 100px;
            background-color: #FFFFFF;
            border: 1px solid #000000;
            position: fixed;
            top: 50%;
            left: 40%;
            text-align: center;           
        } 
         #loading span
         {
             top: 50%;
             left: 190px;  
             position: absolute;
         }
         a.disabled {
             color: grey;             
         }
         a.disabled:hover {
             color: grey;
             text-decoration: none;
             cursor: auto;
         }
         #assetsnotingrouptitle a.disabled:hover 
         {
             cursor: default;
             color: #555;
         }
        .rred a.replink {
             color: #FF0000;
             cursor: text;
         }
         .rred a.replink:hover {
              text-decoration: none;
              cursor: text;              
         }
         .lgr a.replink {
             color: rgb(214, 214, 214);
             cursor: text;
         }
         .lgr a.replink:hover {
              text-decoration: none;
              cursor: text;              
         }
             
                .menuleft td.configheader {
            padding: 0px;
            font-size: 13px;
            height: 28px;
            padding-left: 5px;
        } 
        
        
        #navigationReport {
            position: fixed;
            bottom: 0px;
          
            width: 100%;
          
            
            height: 16px;
          
            background-image: url("<%= LS.General.PathPrefix() %>images/topbar.png");
    background-repeat: repeat-x;
    cursor: pointer; 
    border-top: 1px solid #B6B6B6;
    border-bottom: 1px solid #B6B6B6;
            padding: 5px;   
              
        }
        #navigationReport *
        {
            float: right;
        }
    #reptable tbody tr td, #reptable2 tbody tr td 
    {
        height: 19px;
        height: 24px;
    }
    #reptable tbody tr, #reptable2 tbody tr  
    {
        height: 19px;
        *height: 24px;
    }    
    #fakeScrollBar span table 
    {
        visibility: hidden;   
    } 
    #fakeScrollBar 
    {
        position: fixed;
        bottom: 0px;   
    }
    #fakeScrollBar span
    {
        visibility: hidden;   
    }
    #minwidth 
    {
        min-width: 985px;   
    }
    <% if (Request["edit"] != null && Request["edit"].ToString() == "1" && LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { %>
        .editCustom 
        {
            cursor: pointer;   
            background: url(<%= LS.General.PathPrefix() %>images/editArrow.png) no-repeat bottom right;
        }
    <% } %>
    #reptable tbody tr.selectedrow, #reptable2 tbody tr.selectedrow 
    {
        background-color: #ddeeff;
    }
    #reptable2 tbody tr.selectedrow td.editCustom 
    {
        background-color: #ddeeff;
    }
    #reptable2 td div 
    {
        *width: 100%;
        *overflow: hidden;
        *height: 100%;   
    }
    #fielderror 
    {
        float: left; 
        white-space: nowrap; 
        color: red; 
        padding: 3px; 
        border: dashed 1px red; 
        padding: 3px;  
        background-color: white;
    }
    
    .fieldpositioning 
    {
        position: relative; 
        *position: inherit;
    }
    
    
    .pinger {
        margin-left: 3px;
        margin-top: 7px;
    }
    
    .ui-spinner {
            display: inline-block;
            overflow: hidden;
            padding: 0;
            position: relative;
            vertical-align: middle;
        }
        .ui-spinner-input {
            background: none repeat scroll 0 0 transparent;
            border: medium none;
            margin: 0.2em 22px 0.2em 0.4em;
            padding: 0;
            vertical-align: middle;
        }
        .ui-spinner-button {
            cursor: default;
            display: block;
            font-size: 0.5em;
            height: 50%;
            margin: 0;
            overflow: hidden;
            padding: 0;
            position: absolute;
            right: 0;
            text-align: center;
            width: 16px;
            z-index: 100;
        }
        .ui-spinner a.ui-spinner-button {
            border-bottom: medium none;
            border-right: medium none;
            border-top: medium none;
        }
        .ui-spinner .ui-icon {
            left: 0;
            margin-top: -8px;
            position: absolute;
            top: 50%;
        }
        .ui-spinner-up {
            top: 0;
        }
        .ui-spinner-down {
            bottom: 0;
        }
        span.ui-spinner {
            background: none repeat scroll 0 0 transparent;
            background: white;   
        }
        .ui-spinner .ui-icon-triangle-1-s {
            background-position: -65px -16px;
        }   
        
        .selectedrow
        {
            color: #000000;   
        }
        .selectedrow.rred
        {
            color: red;   
        }
        .editCustom:hover 
        {
            background-color: #E3F0F7;   
        }

        #cdrScanningInProgress, #addScanningCredentials {
            float: left;
            margin-left: 0px;
            margin-top: -10px;
            width: 100%;
            z-index: 10;
            background-color: #ffffff;
        }
        #cdrScanningInProgress .infoBlock, #addScanningCredentials .infoBlock {
            width: calc(100% - 10px) !important;
            max-width: 100% !important;
        }
        #topBanners {
            position: fixed;
            margin-left: <%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 11 : 141 %>px;
            margin-top: 39px;
            width: calc(100% - <%: LS.Utility.ApplicationProperties.IsUiModernizationEnabled() ? LS.General.GetNavigationLeftWidth() + 11 : 141 %>px);
            z-index: 10;
            background-color: #ffffff;
        }
</style>

</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>
<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img style='float:left;margin-right:5px;' src='images/loading.gif' /><div style='float:left;'>Processing ...</div></div>

<% if (LS.Utility.ApplicationProperties.IsUiModernizationEnabled()) { %>
    <div id="navigationLeft">
        <%= new LS.CustomControls.NavigationFrameControl
            {
                Text = "Asset actions",
                Links = new LS.CustomControls.NavigationLinkControl[]
                {
                    new LS.CustomControls.NavigationLinkControl { CssClass = "assetaction", Image = "scanning-sm-w.png", Text = "Rescan asset(s)", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=rescans", IsButton = true, ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "target", "frmrescan" }, { "data-action", "rescan" } }, Permission = LS.Enums.Permission.RescanAssets },
                    new LS.CustomControls.NavigationLinkControl { Image = "addtab.png", Text = "New asset", Link = LS.General.PathPrefix() + "editasset.aspx?new=1", Permission = LS.Enums.Permission.EditAssets },
                    new LS.CustomControls.NavigationLinkControl { Image = "addloc.png", Text = "New location", Link = LS.General.PathPrefix() + "Map.aspx?new=1", Permission = LS.Enums.Permission.EditAssets },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "assetaction clicklink", Image = "action.png", Text = "Wake on LAN", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=wol", ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "target", "frmrescan" }, { "data-action", "Wake On Lan" } }, Permission = LS.Enums.Permission.WakeOnLan },
                    new LS.CustomControls.NavigationLinkControl { ID = "pinglink", CssClass = "clicklink", Image = "tester.png", Text = "Ping assets", Link = "javascript:pingassets()" },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink assetaction", Image = "delete16.png", Text = "Delete", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=remove", ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "data-action", "delete" } }, Permission = LS.Enums.Permission.EditAssets },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink assetaction", Image = "tag_green.png", Text = "Add to group", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=addtogroup", ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "data-action", "addtogroup" } }, Permission = LS.Enums.Permission.EditAssets },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink assetaction", Image = "relationalmapping.png", Text = "Add relations", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=addrelation", ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "data-action", "addrelation" } }, Permission = LS.Enums.Permission.EditAssets },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink assetaction", Image = "table_multiple_block.png", Text = "Mass edit assets", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=assetfieldschange", ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "data-action", "assetfieldschange" } }, Permission = LS.Enums.Permission.EditAssets }
                }
            } %>

        <%= new LS.CustomControls.NavigationFrameControl
            {
                Text = "Options",
                Links = new LS.CustomControls.NavigationLinkControl[]
                {
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink", Image = "return.png", Text = "Viewing mode", Link = LS.General.PathPrefix() + "Assets.aspx", Permission = LS.Enums.Permission.EditAssets, SpecialRequirements = Request["edit"] != null && Request["edit"] == "1" },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink", Image = "edit.png", Text = "Editing mode", Link = LS.General.PathPrefix() + "Assets.aspx?edit=1", Permission = LS.Enums.Permission.EditAssets, SpecialRequirements = Request["edit"] == null || Request["edit"] != "1" },
                    new LS.CustomControls.NavigationLinkControl { ID = "qrcode", CssClass = "clicklink qrprevent", Image = "qrcode.png", Text = "QR codes (JPG)", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=qrcodesingle" },
                    new LS.CustomControls.NavigationLinkControl { ID = "qrcodes", CssClass = "clicklink qrprevent", Image = "qrcode.png", Text = "QR codes (PDF)", Link = LS.General.PathPrefix() + "AssetActions.aspx?action=qrcodes" },
                    new LS.CustomControls.NavigationLinkControl { ID = "exportxls", CssClass = "clicklink exportlink", Image = "excel.png", Text = "Export to Excel", Link = LS.General.PathPrefix() + "export.aspx?export=xls&det=allassets" },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink exportlink", Image = "csv.png", Text = "Export to CSV", Link = LS.General.PathPrefix() + "export.aspx?export=csv&type=2&det=allassets", CypressAttribute = "assets-exporttocsv" },
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink exportlink", Image = "xml.png", Text = "Export to XML", Link = LS.General.PathPrefix() + "export.aspx?export=xml&type=2&det=allassets" }
                }
            } %>

        <%= new LS.CustomControls.NavigationFrameControl
            {
                Text = "Deployment",
                Permission = LS.Enums.Permission.Deployment,
                Links = new LS.CustomControls.NavigationLinkControl[]
                {
                    new LS.CustomControls.NavigationLinkControl { CssClass = "clicklink executeNow", Image = "package.png", Text = "Deploy package", Link = "#" }
                }
            } %>
    </div>
<% } else { %>
    <div class="menuleft">
        <table border="0" cellpadding="2" cellspacing="0" width="100%">
            <tr>
                <td colspan="2" class="tabheader">Asset Actions</td>
            </tr>
            <% if (LS.User.Current().IsInRole(LS.Enums.Permission.RescanAssets)) { %>
                <tr>
                    <td valign="middle" colspan="2" style="border-bottom: 1px solid #B6B6B6;">
                        <a class="assetaction btn" style="float: left; margin: 5px 3px;" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=rescans" target="frmrescan" data-action="rescan">
                            <img src="<%= LS.General.PathPrefix() %>actions/fullscan.png" alt="" width="12" height="12"/>
                            Rescan asset(s)
                        </a>
                        &nbsp;
                    </td>
                </tr>
            <% }
               if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { %>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/addtab.png" width="16" height="16" /></td>
                <td width="100%" class="stippel"><a class="clicklink" href="<%= LS.General.PathPrefix() %>editasset.aspx?new=1">New Asset</a></td>
                    </tr>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/addloc.png" alt="" width="16" height="16"/></td>
            <td align="left" class="stippel"><a href="<%= LS.General.PathPrefix() %>Map.aspx?new=1" class="clicklink">New Location</a></td>
                </tr>
            <% }
               if (LS.User.Current().IsInRole(LS.Enums.Permission.WakeOnLan)) { %>
            <tr > 
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/action.png" width="16" height="16" /></td>
                <td class="stippel"><a class="assetaction clicklink" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=wol" target="frmrescan" data-action="Wake On Lan">Wake On Lan</a></td>
            </tr><% } %>
            <tr id="pingassetrow">
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>actions/tester.png" width="16" height="16" /></td>
                <td class="stippel"><a class="clicklink" id="pinglink" href="javascript:pingassets()">Ping Assets </a></td>
            </tr>
            <% if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { %>
            <tr>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt="" /></td>
                <td align="left" class="stippel"><a class="clicklink assetaction" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=remove" data-action="delete">Delete</a></td>
            </tr>

            <tr>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/tag_green.png" width="16" height="16" alt="" /></td>
                <td align="left" class="stippel"><a class="clicklink assetaction" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=addtogroup" data-action="addtogroup">Add To Group</a></td>
            </tr>

            <tr>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/relationalmapping.png" width="16" height="16" alt="" /></td>
                <td align="left" class="stippel"><a style="width: 140px; white-space: normal;" class="clicklink assetaction" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=addrelation" data-action="addrelation">Add Relations</a></td>
            </tr>

            <tr>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/table_multiple_block.png" width="16" height="16" alt="" /></td>
                <td align="left" class="stippel"><a style="width: 140px; white-space: normal;" class="clicklink assetaction" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=assetfieldschange" data-action="assetfieldschange">Mass Edit Assets</a></td>
            </tr>

            <% } %>
        <tr>
            <td colspan="2" class="tabheader" style="border-top: 1px solid #B6B6B6;">Options</td>
        </tr>
        

        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) {
               if (Request["edit"] != null && Request["edit"] == "1") { %>
                <tr>
                    <td width="16"><img src="<%= LS.General.PathPrefix() %>images/return.png" width="16" height="16" alt="" /></td>
                    <td align="left" class="stippel"><a style="width: 100px; white-space: normal;" class="clicklink" href="<%= LS.General.PathPrefix() %>Assets.aspx">Viewing Mode</a></td>
                </tr> 
            <% } else { %>
                <tr>
                    <td width="16"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16" alt="" /></td>
                    <td align="left" class="stippel"><a style="width: 100px; white-space: normal;" class="clicklink" href="<%= LS.General.PathPrefix() %>Assets.aspx?edit=1">Editing Mode</a></td>
                </tr> 
            <% }
           } %>
        

            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/qrcode.png" width="16" height="16" /></td>
                <td width="100%" class="stippel"><a id="qrcode" class="clicklink qrprevent" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=qrcodesingle">QR Codes (JPG)</a></td>
            </tr>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/qrcode.png" width="16" height="16" /></td>
                <td width="100%" class="stippel"><a id="qrcodes" class="clicklink qrprevent" href="<%= LS.General.PathPrefix() %>AssetActions.aspx?action=qrcodes">QR Codes (PDF)</a></td>
            </tr>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/excel.png" border="0" align="absbottom" title="Export to Excel" /></td>
                <td class="stippel"><a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xls&amp;det=allassets" id="exportxls">Export To Excel</a></td>
            </tr>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/csv.png" border="0" align="absbottom" title="Export to CSV" /></td>
                <td class="stippel"><a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=csv&amp;type=2&amp;det=allassets" data-cy="assets-exporttocsv">Export To CSV</a></td>
            </tr>
            <tr>
                <td width="16" align="left"><img src="<%= LS.General.PathPrefix() %>images/xml.png" border="0" align="absbottom" title="Export to XML" /></td>
                <td class="stippel"><a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xml&amp;type=2&amp;det=allassets">Export To XML</a></td>
            </tr>
            <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Deployment)) { %>
            <tr>
                <td class="tabheader" colspan="2" style="border-top: 1px solid #B6B6B6;">
                    Deployment
                </td>
            </tr>
            <tr>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/package.png" width="16" height="16"/></td>
                <td class="stippel"><a class="executeNow clicklink" href="#">Deploy package</a></td>
            </tr>
           <% } %>      
    </table>
                  
    </div>
 <% } %>
 
    
    

        <div id="reptitle">All Assets <span id="totalassets"></span>
        <a style="margin-left: 15px;"href="<%= LS.General.PathPrefix() %>Assets.aspx<%: Request["edit"] == "1" ? "?edit=1" : "" %>">Remove filters</a>
        
                          <div style=" float: right; position: fixed; right: 0; top: <%: LS.General.GetMenuHeight() + 5 %>px;">
               <span>Display: </span>
         <select style="margin-top:-2px; margin-right: 20px;" id="pagesize"><option value="250">250</option><option value="500">500</option><option value="1000">1000</option></select>
       </div>

              <div style="position: fixed; left: 50%; top: <%: LS.General.GetMenuHeight() + 7 %>px;">
               <div style="float: left;margin-right: 60px;">
                <a href="#" id="prevp" rel="1" class="disabled prevbtn"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="css\images\back_enabled.png">&nbsp;Previous</a>
                <span> - </span>
                <span style="margin-left: 5px; margin-right: 5px;" id="curpage">1</span>
                <span> - </span>
                <a href="#" id="nextp" rel="2" class="nextbtn">Next&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="css\images\forward_enabled.png"></a>
               
            </div>
          </div>
        
        </div>

    <% if (ViewModel.CdrScanningInProgress || ViewModel.ShowAddCredentialsBanner) { %>
        <div id="topBanners">
            <% if (ViewModel.CdrScanningInProgress) {
                   Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?id=cdrScanningInProgress&display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CdrScanningInProgress.InfoBlockId);
               }
               if (ViewModel.ShowAddCredentialsBanner) {
                   Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?id=addScanningCredentials&display=1&type=3");
               } %>
        </div>
    <% } %>

<div id="dataTables">
    <div id="reptablewrapper" style="margin-bottom: 15px;">
        <table id="reptable" class="reporttable" cellpadding="0" cellspacing="0">
            <thead id="reptablehead">
                <tr>
                    <th style="width: 16px;" class="noSort"></th>
                    <th class="colscanningissues" data-sort="1" title="Scan issues" <% if (!ViewModel.ScanningIssues) { %>style="display: none;"<% } %>><img alt="" src="<%= LS.General.PathPrefix() %>images/warning-grey16.png" width="12" height="12"/></th>
                    <th style="width: 10px;" class="noSort"></th>
                    <th class="sorting_asc" data-sort="2">Name</th>
                </tr>
                <tr>
                    <th style="text-align: center;"><input type="checkbox" id="checkall" style="margin: 0 auto; padding: 0px; margin-left: -6px\9;" /></th>
                    <th class="colscanningissues" <% if (!ViewModel.ScanningIssues) { %>style="display: none;"<% } %>></th>
                    <th></th>
                    <th><input class='filtercol reportsearchfield' type='text' id="s1" /></th>
                </tr>
            </thead>
            <tbody id="appendbody" data-cy="assets-table">
       
            </tbody>
        </table>
    </div>

    <div id="reptablewrapper2" style="overflow-x: hidden; border-left: 1px solid #B6B6B6; margin-bottom: 40px;">
    
        <table id="reptable2" class="reporttable" cellpadding="0" cellspacing="0">
            <thead id="reptablehead2">
                <tr style="padding-left: 1px;">
                    <th id="colType" data-field="Assettype" data-type="assettype" data-values="" data-sort="3">Type</th>
                    <th id="colDomain" data-field="Domain" data-type="domain" data-sort="4">Domain</th>
                    <th id="colLastUser" data-field="LastUser" data-type="0" data-sort="5">Last User</th>
                    <th id="colOS" data-sort="6"><span style="white-space: nowrap;">OS &nbsp;</span></th>
                    <th id="colModel" data-field="Model" data-type="0" data-sort="7">Model</th>
                    <th id="colManufacturer" data-field="Manufacturer" data-type="0" data-sort="8">Manufacturer</th>
                    <th id="colIPAddress" data-field="IPAddress" data-type="ip" data-sort="9"><span style="white-space: nowrap;">IP Address</span></th>
                    <th id="colIPLocation" data-sort="10"><span style="white-space: nowrap;">IP Location</span></th>
                    <th colspan="MACAddress" data-field="Mac" data-type="mac" data-sort="11"><span style="white-space: nowrap;">Mac Address</span></th>
                    <th id="colOU" data-sort="12">OU</th>
                    <th id="colState" data-field="State" data-type="state" data-sort="13">State</th>
                    <th id="colFirstseen" data-sort="14">Created at</th>
                    <th data-sort="15">Last successful scan</th>
                    <th id="colLastTried" data-sort="16"><span style="white-space: nowrap;">Last scan attempt</span></th>
                    <th id="colDescription" data-field="Description" data-type="1" data-lockable="1" data-sort="17"><span style="white-space: nowrap;">Description</span></th>
                    <th id="colPurchaseDate" data-field="PurchaseDate" data-type="2" data-lockable="1" data-sort="18"><span style="white-space: nowrap;">Purchase Date</span></th>
                    <th id="colWarrantyDate" data-field="WarrantyDate" data-type="2" data-lockable="1" data-sort="19"><span style="white-space: nowrap;">Warranty Date</span></th>
                    <th id="colFQDN" data-field="FQDN" data-type="0" data-sort="20">FQDN</th>
                    <th id="colDNSName" data-field="DNSName" data-type="0" data-sort="21"><span style="white-space: nowrap;">DNS Name</span></th>
                    <th id="colLastPatched" data-field="LastPatched" data-type="2" data-sort="22"><span style="white-space: nowrap;">Last Patched</span></th>
                    <th id="colLastFullBackup" data-field="LastFullBackup" data-type="2" data-sort="23"><span style="white-space: nowrap;">Last Full Backup</span></th>
                    <th id="colLastFullimage" data-field="LastFullimage" data-type="2" data-sort="24"><span style="white-space: nowrap;">Last Full Image</span></th>
                    <th id="colLocation" data-field="Location" data-type="0" data-lockable="1" data-sort="25">Location</th>
                    <th id="colBuilding" data-field="Building" data-type="0" data-sort="26">Building</th>
                    <th id="colDepartment" data-field="Department" data-type="0" data-sort="27">Department</th>
                    <th id="colBranchoffice" data-field="Branchoffice" data-type="0" data-sort="28">Branchoffice</th>
                    <th id="colBarcode" data-field="BarCode" data-type="0" data-sort="29">Barcode</th>
                    <th id="colContact" data-field="Contact" data-type="0" data-lockable="1" data-sort="30">Contact </th>
                    <th id="colSerialnumber" data-field="Serialnumber" data-type="0" data-lockable="1" data-sort="31">Serialnumber</th>
                    <th id="colOrderNumber" data-field="OrderNumber" data-type="0" data-sort="32">Order Number </th>

                    <% for (int i = 0; i < ViewModel.CustomFields.Count; i++) { %>
                        <th id="col<%: ViewModel.CustomFields[i].CustomName %>" data-type="<%: ViewModel.CustomFields[i].Type %>" data-field="Custom<%: i + 1 %>" data-customname="<%: ViewModel.CustomFields[i].DisplayName %>" data-values="<%: ViewModel.CustomFields[i].Values %>" data-sort="<%: i + 33 %>"><span style="white-space: nowrap;"><%: ViewModel.CustomFields[i].DisplayName == "" ? ViewModel.CustomFields[i].CustomName : ViewModel.CustomFields[i].DisplayName %></span></th>
                    <% }
                       if (ViewModel.ContainsSccmScans) { %>
                        <th id="colScannedBy" data-field="ScannedBy" data-type="0" data-sort="53">Scanned by </th>
                        <th id="colServerName" data-field="ServerName" data-type="0" data-sort="54">SCCM Server </th>
                    <% } %>
                    <th id="colPreventCleanup" data-field="PreventCleanup" data-type="3" data-sort="55"><span style="white-space: nowrap;">Not affected by cleanup options</span></th>
                    <% if (ViewModel.Scanservers.Rows.Count > 0) { %><th id="ColScanserver" data-field="Scanserver" data-type="scanserver" data-sort="56"><span style="white-space: nowrap;">Scanserver</span></th><% } %>

                    <th style="width: 100%;"></th>
                </tr>
                <tr>
                    <% for (int j = 2; j < 52; j++) { %>
                           <th><input class='filtercol reportsearchfield' type='text' id="s<%: j %>" /></th>
                    <% }
                       if (ViewModel.ContainsSccmScans) { %>
                        <th><input class='filtercol reportsearchfield' type='text' id="s52" /></th>
                        <th><input class='filtercol reportsearchfield' type='text' id="s53" /></th>
                    <% } %>
                    <th>
                        <select class='filtercol reportsearchfield' id="s54">
                            <option value="-1" selected="selected">&nbsp;</option>
                            <option value="1">Yes</option>
                            <option value="0">No</option>
                        </select>
                    </th>
                    <% if (ViewModel.Scanservers.Rows.Count > 0) { %><th><input class='filtercol reportsearchfield' type='text' id="s55" /></th><% } %>
                    <th style="width: 100%;"></th>
                </tr>
            </thead>
            <tbody id="appendbody2" data-cy="assets-table2">
       
            </tbody>
        </table>
    </div>

</div>

<div id="fakeScrollBar" style="overflow-x: scroll;">
</div>

<div id="fieldEditor" data-field="" style="border: 1px dotted lightgrey; background: white; position: fixed; left: -9999px; z-index: 1000; max-width: 150px;"></div>

</asp:Content>
