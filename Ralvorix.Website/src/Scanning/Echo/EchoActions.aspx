<%@ Page Language="C#" AutoEventWireup="true" CodeFile="EchoActions.aspx.cs" Inherits="Scanning_Echo_EchoActions" %>
<%@ Register Src="~/Scanning/Echo/EchoGroupConfig.ascx" TagPrefix="uc" TagName="EchoGroupConfig" %>
<%@ Import Namespace="System.Collections" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.WS.Exclude" %>
<form runat="server" id="frmselectgroupurls">
    <div id="Erroneoustitle" class="LSDialog" title="Erroneous credentials">
        <span id="ErroneousMessages">
            The following hosts are reachable by the scan server, but the credentials for this scan server were incorrect: <br />
            <%= ViewModel.ErroneoustMessage %>
        </span>
    </div>

    <!-- HIGHLIGHTED -->
    <div id="Licensetrans" class="LSDialog" title="23">
        <span class="HighlightedTitle">
            <%= General.Language("Attention") %> <br />
        </span>
        <span class="HighlightedText">
            <%= HttpContext.Current.Server.HtmlEncode(ViewModel.Wslicense == null ? General.Language(23) : General.Language(23) + "(" + ViewModel.Wslicense.LicenseID + ")<br />" + Formatting.ProcesString(ViewModel.Wslicense.Name)) %>
        </span>
        <span class="CustomConfigMaxMachines">
            Please also note the maximum machines per configuration setting below.
        </span>
    </div>
    <!-- END: HIGHLGHTED -->

    <div id="errormessage" class="LSDialog" title="Error">
        <span></span>
    </div>
    <div id="Tblechogroups" class="LSDialog" title="Add DalteLor group">
        <% if (ViewModel.Id == 0) { %>
            <uc:EchoGroupConfig MasterURL="Default.aspx" runat="server" />
        <% } %>
    </div>
    <div id="Tbladdgroup" class="LSDialog" title="Add Group">
        <table>
            <tr>
                <td colspan="2">
                    <input type="radio" name="typeofconfig" checked="checked" id="radWinz" value="<%=(int)DalteLorGroupType.Windows%>"/>
                    <label for="radWinz">Windows Credentials</label>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <input type="radio" name="typeofconfig" id="radSsh" value="<%=(int)DalteLorGroupType.SSH%>"/>
                    <label for="radSsh">SSH Credentials</label>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <input type="radio" name="typeofconfig" id="radWin" value="<%=(int)DalteLorGroupType.WMIWinRM%>"/>
                    <label for="radWin">Windows, WMI / WinRM</label>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <input type="radio" name="typeofconfig" id="radoworker" value="<%=(int)DalteLorGroupType.OSQuery%>" />
                    <label for="radoworker">OSQuery</label>
                </td>
            </tr>
            <tr>
                <td style="width: 40%" align="right"><%= General.Language(345) %></td>
                <td>
                    <span class="greensquare"><input name="groupname" id="txtechogroup" type="text" style="width: 150px" /></span>
                    <span id="spnEchoGroups" style="display: none">
                        <img src="<%= General.PathPrefix() %>images/error16.png" alt="Error" title="Error" />
                        <%= General.Language("This group already exists.") %>
                    </span>
                    <span id="spnOSQueryGroups" style="display: none">
                        <img src="<%= General.PathPrefix() %>images/error16.png" alt="Error" title="Error" />
                        <%= General.Language("This group already exists.") %>
                    </span>
                    <span id="spnGroupEchoAssetType" style="display: none">
                        <img src="<%= General.PathPrefix() %>images/error16.png" alt="Error" title="Error" />
                        <%= General.Language("You must choose the asset type.") %>
                    </span>
                    <span id="spnEchoGroupIsEmpty" style="display: none">
                        <img src="<%= General.PathPrefix() %>images/error16.png" alt="Error" title="Error" />
                        <%= General.Language("Please enter a DalteLor group name.") %>
                    </span>
                </td>
            </tr>
        </table>
    </div>
    <div id="Tblconvert" class="LSDialog" title="22">
        <table>
            <tr id="convertPoPTrans14a">
                <td>
                    <input name="echoconvert" type="radio" id="echoconverttoecho" checked="checked" /><label for="echoconverttoecho"><%= General.Language("Convert assets from the selected groups to DalteLor assets") %></label><br />
                    <input name="echoconvert" type="radio" id="echoconverttogroups" /><label for="echoconverttogroups"><%= General.Language("Convert DalteLor assets to asset groups") %></label><br /><br />
                    <%= General.Language("When you select this option, the selected groups will be converted to groups for DalteLor. This allows DalteLor to inherit the credentials to scan the assets. Windows credentials will be converted to an asset group for DalteLor. SSH credentials will be converted to another group. Both group types will have the given asset's inherited credentials by default.") %>
                    <br/><br/><br/>
                    <%= General.Language("When you select this option, all assets in the selected groups will be converted to individual assets for DalteLor manually (bypassing the DalteLor grouping). These assets will inherit their credentials from the group.") %>
                </td>
            </tr>
        </table>
    </div>
    <div id="Tbldeleteechgroup" class="LSDialog" title="23">
        <table>
            <tr id="trans15" style="display: none;">
                <td>
                    <p align="center">
                        <img alt="" src="<%= LS.General.PathPrefix() %>Images/alert.png" />
                    </p>
                </td>
                <td colspan="2">
                    <div style="text-align: center">
                        Are you sure that you want to delete the selected DalteLor groups?</div>
                </td>
            </tr>
            <tr id="trans69" style="display: none">
                <td colspan="3">
                    <span style="float: left; width: 40%; margin-left: 25%;">
                        <input id="rad25" type="radio" style="float: none;" checked="checked" name="assetdelete" /><label for="rad25">Delete all (Standard)</label></span>
                    <span style="float: left; width: 20%;">
                        <input id="rad26" type="radio" style="float: none;" name="assetdelete" /><label for="rad26">Delete Assets (Advanced)</label></span>
                </td>
            </tr>
            <tr id="trans69a" style="display: none">
                <td colspan="3">
                    <div style="margin-left: 25%;">
                        When you select 'Delete Assets', all assets in the DalteLor group will be removed from the Scanning database, becoming unmanaged DalteLor assets.
                    </div>
                </td>
            </tr>
        </table>
    </div>
</form>


<script type="text/javascript">
    $(function () {
        $("#checkAll").change(function () {
            $(".row-selector").prop('checked', $(this).prop("checked"));
        });

        $("body").on("mouseover", ".moveAssets", function (e) {
            if ($(".row-selector:checked").length > 0 && $(".linkedAssets > table > tbody > tr[data-status=1]:visible .row-selector:checked").length == 0) {
                $(this).removeClass("toplevel").addClass("disabled");
            } else if ($(".row-selector:checked").length > 0) {
                $(this).removeClass("disabled").addClass("toplevel");
            } else {
                $(this).removeClass("toplevel").addClass("disabled");
            }
        });
        $("body").on("click", ".moveAssets", function (e) {
            e.preventDefault();
            if ($(this).hasClass("disabled")) return false;

            $("<div/>").lsDialog({
                title: "Select DalteLor group to move to",
                open: function () {
                    var origData = $(this).data("groups", $("#groupsDropDownList").clone(true));
                    var groups = [];

                    $("#groupsDropDownList option").each(function (index, element) {
                        var ddlvalue = $(this).val();
                        if ($(this).val() == 0) ddlvalue = "null";
                        var groupNameRangeRow = $(".dummy .groupNameRange > input[data-groupid='" + ddlvalue + "']").closest("tr");
                        var assetsNumber = 0;

                        if (groupNameRangeRow.hasClass("icsGroupRangeRow")) {
                            assetsNumber = groupNameRangeRow.find("span.echogrpassetscount").html();
                            $(this).remove();
                            $("#groupsDropDownList option[value=0]").after($("<option/>").val(ddlvalue).text($(this).text() + "(Range)(" + assetsNumber + ")"));
                            return true;
                        } else {
                            var groupRow = $(".dummy .groupRow[data-groupid=" + ddlvalue + "]");
                            var groupRowType = ($(".dummy .groupRow[data-groupid=" + ddlvalue + "]").find(".groupIcon").attr("alt"));
                            if (currentGroupId == null || (groupRow.data("groupid") != currentGroupId)) {
                                assetsNumber = groupRow.find("span.echogrpassetscount").html();
                                $(this).remove();
                                var groupType = "";
                                switch (groupRowType) {
                                    case "OSQuery":
                                        groupType = "(OSQuery)";
                                        break;
                                    case "SSH":
                                        groupType = "(SSH)";
                                        break;
                                    case "WMIWinRM":
                                        groupType = "(WMI/WinRM)";
                                        break;
                                    case "Windows":
                                        groupType = "(WINZ)";
                                        break;
                                    default:
                                        break;
                                }
                                $("#groupsDropDownList option[value=0]").after($("<option/>").val(ddlvalue).text($(this).text() + groupType + "(" + assetsNumber + ")"));
                                return true;
                            } else {
                                $(this).remove();
                                return true;
                            }
                        }
                    });
                },
                close: function () {
                    var clone_ = $(this).data("groups");
                    $(".groupSwitch").replaceWith(clone_);
                    var selected = $(".groupSwitch option:selected").val();
                    var numberselected = 0;
                    if (selected == "null") numberselected = 0; else numberselected = selected;
                    var groupRow = $(".dummy .groupRow[data-groupid=" + numberselected + "]");
                    $("h:visible").find(".groupName").text($('.groupSwitch option:selected').text());
                }
            }).load($("body").data("pagepath") + "?action=moveAssetLocal&ids=" + $.map($(".linkedAssets > table > tbody > tr[data-status=1]:visible .row-selector:checked"), function (element) {
                return $(element).parents("tr").data('assetid');
            }).join(",") + "&groupid=" + currentGroupId).dialog("open");

        });

        $("body").on("click", ".removeFromGroup", function (e) {
            e.preventDefault();

            if ($(this).hasClass("disabled")) return false;

            $("#Tbldeleteechgroup").lsDialog({
                modal: true,                
                dheight:260,
                buttons: {
                    OK: function () {
                        var $assetElements = $(".linkedAssets tr[data-status=1]:visible .row-selector:checked").parents("tr");
                        var assetIds = [];
                        for (var i = 0; i < $assetElements.length; i++) {
                            assetIds.push($($assetElements[i]).data('assetid'));
                        }
                        var ddgrvalue = $(".groupsDropDownList option:selected").val();
                        var jsondata = { ids: assetIds.join(","), groupid: ddgrvalue, deleteMethod: $("#Tbldeleteechgroup input[name='assetdelete']:checked").val() }
                        var that = this;
                        $.ajax({
                            url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteAssetsFromGroup',
                            cache: false,
                            dataType: "json",
                            data: jsondata,
                            error: function () { alert("There was an error while deleting asset(s) from scanning database."); },
                            success: function (jsr) {
                                if (jsr.Error) Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                                else {
                                    var groupid = jsr.Groups.Object1;
                                    var groupType = jsr.Groups.Object2;
                                    var assetId = $(".linkedAssets tr[data-status=1]:visible .row-selector:checked").parents("tr").data("assetid");
                                    $(".group:visible[groupid=" + groupid + "]").parent().find(".echoassetcount").text(jsr.Groups.Object3);
                                    $(".deleteechoasset").each(function (index, value) {
                                        if ($(value).data("assetid") == assetId) $(value).click();
                                    });
                                    $(that).dialog("close");
                                    $(".executeaat > option[value=" + groupid + "]").trigger("change");
                                }
                            }
                        });
                    },
                    Cancel: function () { $(this).dialog("close"); }
                }
            });
        });

        $("#groupsDropDownList").change(function (e) {
            e.preventDefault();
            var groupid = $('#groupsDropDownList').val();

            if (!(groupid == 0)) {
                $(".groupNameRow > td.groupName").text($("#groupsDropDownList option:selected").text());
            } else {
                $(".groupNameRow > td.groupName").text($("#groupsDropDownList option:selected").first().text());
            }

            $.ajax({
                url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=GroupInfo',
                cache: false,
                context: document.body,
                data: { groupid: groupid },
                dataType: "json",
                error: function (req, status, err) { alert(err); },
                success: function (jsr) {
                    $(".groupText").each(function () {
                        if ($(this).is("p")) {
                            $(this).text(jsr.Content.GroupName);
                            return;
                        }
                        $(this).val(jsr.Content.GroupName);
                    });
                    $(".chosenGroupHeader").text(jsr.Content.GroupName);
                    $(".echogroupcount").text("(" + jsr.Content.TotalAssets + ")");
                    currentGroupId = groupid;
                    $(".echoserengine").val(jsr.Content.DefaultScanserverId);

                    var material = [<%= ViewModel.EchoAssetGroups.Any() ? "\"" + string.Join("\",\"", ViewModel.EchoAssetGroups.Select(x => HttpUtility.JavaScriptStringEncode(x.Name)).ToList()) + "\"" : "" %>];
                    var breadCrumbItems = [];
                    for (var i = 0; i < material.length; i++) {
                        if (material[i] == jsr.Content.GroupName) {
                            breadCrumbItems.push("Home>" + material[i]);
                        }
                    }

                    if (!(jsr.Content.GroupID == 0)) {
                        $(".group").each(function () {
                            if ($(this).attr("splitmenu") == "scanreports") {
                                $(this).find("a.grouplink").attr("href", "<%= LS.General.PathPrefix() %>scanning/estimated.aspx?groupid=" + groupid);
                            } else {
                                if (jsr.Content.AssetType == 'Windows') {
                                    $(this).find("a.grouplink").removeAttr("href");
                                    $(this).find("a.grouplink").attr("id", groupid).addClass("Createsplithosts");
                                } else {
                                    $(this).find("a.grouplink").attr("href", "<%= LS.General.PathPrefix() %>onlyee7/query_invscan.aspx?tab=1&scanfrom=1&applyFilter=1&field_0=AssetGroup&type_0=;&value_0=" + jsr.Content.GroupName + "&advscan=true&optradwin=true&optradoff=false");
                                }
                            }
                        });
                        $(".echoassetgroupelement").val(groupid);


                        var ddlvalue = $(".groupsDropDownList option:selected").val();
                        var delvisi = ($(".dummy [groupid='" + ddlvalue + "']").parent().parent().css('display')) == 'none' ? false : true;

                        if (jsr.Content.IsAutomaticConversion == true || ((jsr.Content.GroupType == 1) && (jsr.Content.WinRMConfiguration == 0))) {
                            $(".convert").show();
                        } else {
                            $(".convert").hide();
                        }

                        if (jsr.Content.TotalAssets > 0) {
                            $("#groupEmptyMessageDiv").hide();
                            $("#groupLinkedContentMessageDiv").show();
                            var menuloc = 0;
                            $(".splitgroupheaders").each(function () {
                                if ($(this).text() == jsr.Content.GroupName) menuloc = $(".splitgroupheaders").index(this);
                            });
                        } else {
                            if (jsr.Content.TotalAssetsRange > 0) {
                                $("#groupEmptyMessageDiv").hide();
                                $("#groupLinkedContentMessageDiv").show();
                            } else {
                                $("#groupEmptyMessageDiv").show();
                                $("#groupLinkedContentMessageDiv").hide();
                            }
                        }

                    } else {
                        $(".echoassetgroupelement").val("");
                        $(".linkedAssets").html("All assets are linked to a group.");
                        $(".moveAssets, .saveSort").hide();
                    }

                    loadAssets();

                    $(".nav ul:has(li.disabled)").hide();
                    var parenttabcontainer = $('.tabcontainer').index($(".nav ul.tabcontainer:has(li.disabled).highlight, .nav ul.tabcontainer:has(li.disabled).highlight:visible"));
                    $('.tabcontainer:lt(' + (parenttabcontainer) + '):visible,.tabcontainer:gt(' + (parenttabcontainer) + '):visible').hide();
                    $(".tabcontainer").not("ul .disabled").show();
                }
            });
        });

        $("body").on("click", ".DalteLor > a", function (e) {
            $("#echoconverttoecho").prop("checked", true);
        });

        $("body").on("click", ".DeleteGroup", function (e) {
            e.preventDefault();
            var row = $(this).parent().parent();

            Selected.Checkselected("checkallconfigs", "tblchoiceselect", "group");

            if (!$("#groupsDropDownList option[value=" + $(row).data("groupid") + "]").attr("selected")) {
                $("#aspnetForm").val('');
            }
        });

        $("body").on("click", ".combinedelete", function () {
            $("#Tbldeleteechgroup").lsDialog({
                title: "Delete group",
                open: function (event, ui) {
                    $(".ui-button > span.ui-button-text:contains('OK')").parent().hide();
                    $(".ui-button").first().find("span").first().text("Delete");
                },
                buttons: {
                    OK: function () {
                        $(this).dialog("close");
                        var selectedgroupfordelete = [];
                        $.each($(".tblchoiceselect input:checked"), function () {
                            selectedgroupfordelete.push($(this).val());
                        });

                        var jsondata = { ids: selectedgroupfordelete.join(","), deleteMethod: $("#Tbldeleteechgroup input[name='assetdelete']:checked").val() }
                        $.ajax({

                            url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteGroup',
                            cache: false,
                            dataType: "json",
                            data: $("#aspnetForm").serialize(),
                            error: function (req, status, err) {
                                alert(err);
                            },
                            success: function (jsr) {
                                if (jsr.Error) Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                                else {
                                    if (jsr.Emsg != "") { return; }
                                    var groupid; var selectedgroup = $(".groupsDropDownList option:selected").val(); var i = 0;
                                    $.each($(".tblchoiceselect input:checked"), function () {
                                        groupid = $(this).val();
                                        if (selectedgroup == groupid) i++;

                                        var $tr = $(".group:first[groupid=" + groupid + "]").parent().parent();
                                        var n = parseInt($tr.prevAll(".grouptitle").first().find(".groupascount").html());
                                        if ($tr.prevAll().first().css('display') == "none") $tr.prevAll(".grouptitle").first().remove();
                                        $tr.remove();
                                        $(".groupsDropDownList option[value=" + groupid + "]").remove();
                                        n -= 1;
                                        $tr.prevAll(".grouptitle").first().find(".groupascount").html(n);
                                    });

                                    if (i == "0") {
                                        $("#groupsDropDownList").val("0");
                                        $("#groupsDropDownList").click();
                                    }
                                    else
                                        $("#groupsDropDownList").change();

                                }
                            }
                        });
                        Selected.Checkselected("checkallconfigs", "tblchoiceselect");
                    },
                    Cancel: function () {
                        $(this).dialog("close");
                        $("#groupsDropDownList option[value=" + $("#combinename").data("group") + "]").attr("selected", "selected");
                    }
                }
            });
        });

        $("body").on("click", ".convert", function () {
            $("#Tblconvert").lsDialog({
                modal: true,
                dwidth: 512,
                dheight: 260,
                open: function (event, ui) {
                    $(".ui-button").first().find("span").first().text("Convert");

                    $("#echoconverttogroups").prop("checked", false);
                    $("#echoconverttoecho").prop("checked", true);
                },
                buttons: {
                    "Convert": function () {
                        $(this).dialog("close");
                        // get all values from selected checkboxes
                        var selectedgroupforconvert = [];
                        $.each($(".tblchoiceselect input:checked"), function () {
                            selectedgroupforconvert.push($(this).val());
                        });
                        $.ajax({
                            url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=Convert',
                            cache: false,
                            dataType: "json",
                            data: $("#aspnetForm").serialize(),
                            success: function (jsr) {
                                if (jsr.Emsg != "") Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                                else {
                                    if (jsr.Emsg == "" || ($("#echoconvert").is(':checked') && $("#echoconverttoecho").is(':checked'))) {
                                        Ralvorix.Dialog.OkMessage("Converting", "Assets are converted to DalteLor succesfully." + jsr.InfoMessages, "Info", null, { dialogClass: "okDialog", modal: true })
                                        refreshPage();
                                    } else {
                                        if (jsr.Groups == null) return;
                                        var i;
                                        for (i = 0; i < jsr.Groups.length; i++) {
                                            var groupid = jsr.Groups[i].GroupID;
                                            var $tr = $(".group:first[groupid=" + groupid + "]").parent().parent();
                                            $tr.find(".echogrpassetscount").html(jsr.Groups[i].Count);
                                            $tr.prev(".grouptitle").find(".echogrpassetscount").html(jsr.Groups[i].Count);
                                        }
                                        $.each($(".tblconvertselect input:not(:checked)"), function () {
                                            $(this).click();
                                        });
                                        if ($(".group:first:visible[splitmenu='echoassets']").length == 1) {
                                            $(".group:first[splitmenu='echoassets']").click();
                                            $('#soflt1 .scanservers:not(.enabled),#soflt2 .scanservers:not(.enabled)').remove();
                                            $(".errorscansserver").show();
                                            $(".errorscansserver").val("");
                                        }
                                        Selected.Checkselected("checkallconfigs", "tblchoiceselect");
                                    }
                                }
                            }
                        });
                    },
                    Cancel: function () {
                        $(this).dialog("close");
                    }
                }
            });
        });

        $("a.group").hover(function () { $(".combinehover").hide(); });

        $("#Erroneoustitle").lsDialog({
            title: "Erroneous credentials",
            modal: true,
            autoOpen: false
        });

        $(".startalive").click(function (e) {
            var o = $(this).attr("id");

            $.ajax({
                url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=Alive',
                cache: false,
                context: document.body,
                data: {
                    o: o,
                    host: ipadresstomatch
                },
                error: function (err) {
                    alert(err);
                },
                success: function (status) {
                    $(this).find('.arpmac').html(status);
                }
            });

            e.preventDefault();
        });

        $("#Erroneoustitle").lsDialog({
            title: "Erroneous credentials",
            modal: true,
            autoOpen: false
        });



        $("#Tblechogroups").lsDialog({
            setupOnAttr: true,
            sortable: true,
            modal: true,
            buttons: {
                OK: function () {
                    var $panel = $(this);
                    $("#hffDalteLorGroupId").val($panel.data("groupid"));
                    $("#spnGroupEchoAssetType").hide(); $("#spnEchoGroups").hide(); $("#spnOSQueryGroups").hide(); $("#spnEchoGroupIsEmpty").hide(); $("#spnOSQueryGroupIsEmpty").hide();

                    if ($("#hffDalteLorGroupId").val() == '') {
                        if ($('input[name=typeofconfig]:checked').val() === "OSQuery") {
                            if ($('input[name=typeofgroupasset]:checked').val() === "OSQuery" || $('input[name=typeofgroupasset]:checked').val() === "Mac" || $('input[name=typeofgroupasset]:checked').val() === "Linux") {
                                $("input[name=groupname]").val($("input#osquerygroup").val());
                            }
                        }
                        else if ($('input[name=typeofgroupasset]:checked').val() === "OSQuery" || $('input[name=typeofgroupasset]:checked').val() === "Mac" || $('input[name=typeofgroupasset]:checked').val() === "Linux" || $('input[name=typeofgroupasset]:checked').val() == undefined) {
                            $("span#spnGroupEchoAssetType").css({ "display": "inline-block" });
                            $("input[name=typeofconfig]").attr("disabled", false);
                            $("#butt3, #butt2").attr("disabled", false);
                            $("input[name=typeofconfig][value=" + '<%=(int)DalteLorGroupType.OSQuery%>' + "]").prop("checked", true);
                            $("#dvoperatingsys").css({ "display": "block" });
                            $("#tblauthenticate").css({ "display": "none" });
                            return false;
                        }
                        else {
                            $("input[name=groupname]").val($("input#echogroup").val());
                        }
                    }
                    else {
                        if ($('input[name=typeofconfig]:checked').val() === "OSQuery") {
                            $("input[name=groupname]").val($("input#echogroup").val());
                        }
                    }

                    if ($('input[name=typeofconfig]:checked').val() === "WMIWinRM") {
                        $('input[name=typeofgroupasset]:checked').val(<%=(int)DalteLorGroupType.Windows%>);
                    }
                    else if ($('input[name=typeofconfig]:checked').val() == "OSQuery") {
                        $('input[name=typeofgroupasset]:checked').val(<%=(int)DalteLorGroupType.OSQuery%>);
                    }
                    if ($('input[name=typeofconfig]:checked').val() === "SSH") {
                        $('input[name=typeofgroupasset]:checked').val('<%=(int)DalteLorGroupType.SSH%>');
                    }

                    var selectedType = $('input[name=typeofconfig]:checked').val();
                    if ((selectedType == '<%=(int)DalteLorGroupType.Windows%>') && $('input[name=typeofgroupasset]:checked').val() != undefined) {
                        $('input[name=typeofgroupasset]:checked').val('');
                    }

                    // set assetype from the selected asset type
                    $("#hffAssetType").val($('input[name=typeofgroupasset]:checked').val());
                    $("#butt3, #butt2").attr("disabled", "disabled");
                    $panel.parent().find(".ui-dialog-buttonpane button:contains('OK'), .ui-dialog-buttonpane button:contains('Cancel')").attr("disabled", true);
                    $('#echogroup').attr("disabled", "disabled");
                    $.ajax({
                        url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=AddGroupComplete',
                        cache: false,
                        dataType: "json",
                        data: $("#aspnetForm").serialize(),
                        error: function (req, status, err) { alert(err); },
                        success: function (jsr) {
                            if (jsr.Error) {
                                $("#butt3, #butt2").attr("disabled", false);
                                $panel.parent().find(".ui-dialog-buttonpane button:contains('OK')").button("enable");
                                $panel.parent().find(".ui-dialog-buttonpane button:contains('Cancel')").attr("disabled", false);
                                $("#txtechogroup").attr("disabled", false);
                                switch (jsr.Emsg) {
                                    case "1": Ralvorix.Dialog.Error("Can not save to the database.", "Error"); break;
                                    case "2": {
                                        $("#spnEchoGroups").css({ "display": "inline-block" });
                                        $("#butt3, #butt2").attr("disabled", "disabled");
                                        break;
                                    }
                                    case "3": {
                                        $("#spnOSQueryGroups").css({ "display": "inline-block" });
                                        $("#butt3, #butt2").attr("disabled", "disabled");
                                        break;
                                    }
                                    case "4": {
                                        $("#spnGroupEchoAssetType").css({ "display": "inline-block" });
                                        $("input[name=typeofconfig]").attr("disabled", false);
                                        $("#butt3, #butt2").attr("disabled", false);
                                        $("input[name=typeofconfig][value=" + '<%=(int)DalteLorGroupType.OSQuery%>' + "]").prop("checked", true);
                                        $("#dvoperatingsys").css({ "display": "block" });
                                        $("#tblauthenticate").css({ "display": "none" });
                                        break;
                                    }
                                    case "5": {
                                        $("#spnEchoGroupIsEmpty").css({ "display": "inline-block" });
                                        $("#butt3, #butt2").attr("disabled", false);
                                        break;
                                    }
                                    case "6": {
                                        $("#spnOSQueryGroupIsEmpty").css({ "display": "inline-block" });
                                        $("#butt3, #butt2").attr("disabled", false);
                                        break;
                                    }
                                }
                            } else if (jsr.Emsg == "8") Ralvorix.Dialog.Error("A group with that name already exists.", "Error");
                            else {
                                $("#groupsDropDownList").append($("<option/>").val(jsr.GroupID).text(jsr.Groupname));
                                $("#groupsDropDownList").trigger("change");
                                $("#hffAssetType").val(jsr.AssetType);
                                $(".groupRow:last").find(".splitgroupheaders").text(jsr.Groupname);
                                if (!$panel.hasClass("selfUpdate")) $panel.dialog("close");
                                else {
                                    $("#hffDalteLorGroupId").val(jsr.GroupID);
                                    $panel.parent().find(".ui-dialog-buttonpane button:contains('Cancel')").attr("disabled", false);
                                    $panel.parent().find(".ui-dialog-buttonpane button:contains('OK')").button("enable");
                                }
                                if ($("#hffDalteLorGroupId").val() == '')
                                    loadAssets();
                            }
                        }
                    });
                },
                "Cancel": function () {
                    $(this).dialog("close");
                }
            }
        });
    });
</script>
