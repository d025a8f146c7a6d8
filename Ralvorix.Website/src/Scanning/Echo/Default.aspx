<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Scanning_Echo_Default" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>

<asp:Content ID="HeadContent" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>DalteLor Scanning</title>
    <link rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/echo.css?<%: LS.General.GetWebversion() %>">
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/sorttable.js?<%: LS.General.GetWebversion() %>"></script>
    <style type="text/css">
        .sorting_asc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent !important;
        }
        .sorting_desc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent !important;
        }
    </style>
    <script>
        $(function () {
            $(".helpAnchor").css("display", "block");
            $("#helpLink").on("click", function () { window.open('<%= LS.General.PathPrefix() %>help/?helpid=<%=LS.Constants.HelpMenu.Scanning%>','_blank'); });

            <% if (!License.HasAccessToFeatures()) { %>
                $("#echoGroupsConfigurationPanel").addClass("disabledbutton");
            <% } %>

            var onLoadDefaultGroupSelectedIndex;
            $("body").on("click", "#groupsDropDownList", function () {
                onLoadDefaultGroupSelectedIndex = $(this).prop("selectedIndex");
            })

            $(".defaultEchoGroupRow").prependTo("#groupsDropDownList");

            $("body").on("change", "#groupsDropDownList", function () {
                var defaultGroupID = $(this).children("option:nth-child(1)").data("groupid");
                var isDefaultGroupSelected = $(this).prop("selectedIndex") === 0 ? true : false;

                $.ajax({
                    url: '<%=LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=SetDefault',
                    dataType: "json",
                    type: "POST",
                    data: {
                        'groupid': defaultGroupID,
                        'default': isDefaultGroupSelected
                    },
                    error: function (jqXHR, textStatus, errorThrown) {
                        Ralvorix.Dialog.Error("<p>" + textStatus + ": " + errorThrown + "</p>", "Server Error");
                    },
                    success: function (jsr) {
                        if (jsr.Error) Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                        else {
                            $(".startscan").data("groupid", defaultGroupID);
                            $(".defaultGroupIcon").not($(".groupRow[data-groupid='" + defaultGroupID + "']").find(".defaultGroupIcon")).hide();
                            $(".groupIcon").not($(".groupRow[data-groupid='" + defaultGroupID + "']").find(".groupIcon")).show();
                        }
                    }
                })
            })
            $("#echogroupsadd").lsDialog({
                modal: true,
                dwidth: 340,
                dheight: 140,
                title: "Add Group",
                buttons: {
                    OK: function () {
                        $("#spnGroupEchoAssetType").hide();

                        if ($('input[name=typeofconfig]:checked').val() === "OSQuery") {
                            $("input[name=groupname]").val($("input#txtosquerygroup").val());
                        }
                        else {
                            $("input[name=groupname]").val($("input#txtechogroup").val());
                        }
                        if ($('input[name=typeofconfig]:checked').val() === "WMIWinRM") {
                            $('input[name=typeofgroupasset]:checked').val(<%=(int)DalteLorGroupType.Windows%>);
                        }
                        else if ($('input[name=typeofconfig]:checked').val() == "OSQuery") {
                            $('input[name=typeofgroupasset]:checked').val(<%=(int)DalteLorGroupType.OSQuery%>);
                        }
                        else {
                            $('input[name=typeofgroupasset]:checked').val($('input[name=typeofconfig]:checked').val());
                        }
                        $("#hffAssetType").val($('input[name=typeofgroupasset]:checked').val());
                        var $panel = $(this);
                        $.ajax({
                            url: '<%=LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=AddGroupComplete',
                            cache: false,
                            dataType: "json",
                            data: $("#aspnetForm").serialize(),
                            error: function (req, status, err) { alert(err); },
                            success: function (jsr) {
                                if (jsr.Error) {
                                    $panel.parent().find(".ui-dialog-buttonpane button:contains('OK')").button("enable");
                                    $panel.parent().find(".ui-dialog-buttonpane button:contains('Cancel')").attr("disabled", false);

                                    $("#txtechogroup").attr("disabled", false);
                                    switch (jsr.Emsg) {
                                        case "1": Ralvorix.Dialog.Error("Can not save to the database.", "Error"); break;
                                        case "2": {
                                            $("#spnEchoGroups").css({ "display": "inline-block" });
                                            break;
                                        }
                                        case "3": {
                                            $("#spnOSQueryGroups").css({ "display": "inline-block" });
                                            break;
                                        }
                                        case "4": {
                                            $("#spnGroupEchoAssetType").css({ "display": "inline-block" });
                                            break;
                                        }
                                        case "5": {
                                            $("#spnEchoGroupIsEmpty").css({ "display": "inline-block" });
                                            break;
                                        }
                                        case "6": {
                                            $("#spnOSQueryGroupIsEmpty").css({ "display": "inline-block" });
                                            break;
                                        }
                                    }
                                } else if (jsr.Emsg == "8") Ralvorix.Dialog.Error("A group with that name already exists.", "Error");
                                else {
                                    $(".groupRow.dummy").before($('<tr data-groupid="' + jsr.GroupID + '" class="groupRow">' +
                                            '<td><img src="<%=General.PathPrefix()%>images/daltelor16.png" class="groupIcon"/></td>' +
                                            '<td axis="name" class="groupName"></td><td axis="groupid" class="dummy"></td>' +
                                            '<td class="lock echogrpassetscount">0</td>' +
                                            "<td style='text-align: center;' class='lock'><a href='#' class='DeleteGroup'><img src='<%=General.PathPrefix()%>images/delete16.png' title='Delete group' /></a></td>" +
                                            '</tr>')
                                        .find(".groupName").text(jsr.Groupname).end()
                                        .find(".dummy").text(jsr.GroupID).end());
                                    $("#groupsDropDownList").append($("<option/>").val(jsr.GroupID).text(jsr.Groupname));
                                    $("#groupsDropDownList").trigger("change");
                                    $("#hffAssetType").val(jsr.AssetType);
                                    $(".groupRow:last").find(".splitgroupheaders").text(jsr.Groupname);
                                    $panel.dialog("close");

                                    $(".linkedAssets tbody").html("");
                                    $("#groupEmptyMessageDiv").show();
                                    $("#groupLinkedContentMessageDiv").hide();

                                }
                            }
                        });
                    },
                    Cancel: function () {
                        $(this).dialog("close");
                    }
                }
            });

            $("body").on("click", ".DeleteGroup", function (e) {
                e.preventDefault();
                var $row = $(this).closest("tr");

                Ralvorix.Dialog.OkCancel(null, "Are you sure you want to delete this DalteLor group?", function (e) {
                    $.ajax({
                        url: '<%=LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=DeleteGroup',
                        data: { groupid: $row.data("groupid") },
                        dataType: "json",
                        success: function (jsr) {
                            if (jsr.Emsg != "") Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                            else {
                                var groupRow = $row.data("groupid") == null ? "0" : $row.data("groupid");
                                $(".groupRow:visible[data-groupid=" + groupRow + "]").find("a > img").click();
                                $(".groupsDropDownList option:selected").remove();
                                $("#groupsDropDownList").prop("selectedIndex", onLoadDefaultGroupSelectedIndex);
                            }
                        },
                        error: function (jqXHR, textStatus, errorThrown) {
                            Ralvorix.Dialog.Error("<p>" + textStatus + ": " + errorThrown + "</p>", "Server Error");
                        }
                    });

                }, {}, "Delete", "Cancel");
            });

            $("#ftxtechogroup").toRemote({
                href: '<%=LS.General.PathPrefix()%>Scanning/Echo/EchoActions.aspx?action=Convert',
                dataType: 'json',
                success: function (jsr) {
                    if (jsr.Emsg != "") Ralvorix.Dialog.Error(jsr.Emsg, "Error");
                    else {
                        for (var i in jsr.Groups) {
                            var group = jsr.Groups[i];
                            $(".groupRow:visible[data-groupid=" + group.GroupID + "] .echogrpassetscount").text(group.Count);
                        }
                        if (jsr.Emsg == "") {
                            refreshPage();
                            Ralvorix.Dialog.OkMessage("Converting", "Assets are converted to DalteLor succesfully." + jsr.InfoMessages, "Info", null, { dialogClass: "okDialog", modal: true })
                        }
                    }
                }
            });
        });

        function refreshPage() {
            var querystring_json = Ralvorix.Util.ParseQueryString(window.location.toString());
            if (querystring_json.hasOwnProperty("page")) querystring_json.page = 1;
            document.location.href = Ralvorix.Util.Replace(document.location.href, querystring_json);
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
    <div class="helpAnchor">
        <a style="display: none" href="<%= LS.General.PathPrefix() %>help/?helpid=<%=LS.Constants.HelpMenu.Scanning%>" id="helpLink">
            <img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help</a>
    </div>

    <% if (!License.HasAccessToFeatures()) { %>
        <div style="margin-bottom: 10px;">
            <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + LS.Constants.Features.Echo); %>
        </div>
    <% } %>

    <div id="echoGroupsConfigurationPanel" class="echoGroupsPanel">
        <div style="position: absolute;margin: 0 0 0 10px;">
            <a href="<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=AddGroup" title="Add DalteLor group" class="btn AddForm" rel="Tblechogroups" id="echogroupsadd" style="margin-left: 10px;">
                    <img src="<%= LS.General.PathPrefix() %>images/daltelors.png" width="16" height="16" style="vertical-align:bottom;padding-left: 5px;margin-right: 5px;" />Add DalteLor group</a>
        </div>
        <table width="100%" class="configtable tableWithGroups">
            <tr class="headerRow">
                <th></th>
                <th axis="name" class="groupNameHeader groupHeaders">Groupname</th>
                <th axis="groupid" class="dummy">GroupID</th>
                <th axis="nrofassets" class="lock" width="80">Assets</th>
                <th class="lock" width="30"></th>
            </tr>
            <% foreach (var group in ViewModel.EchoAssetGroups) { %>
                        <tr <%if (group.Default) { %>class="defaultEchoGroupRow" <% } %> data-groupid="<%: group.DalteLorGroupID %>" class="groupRow">
                            <td>
                                <img src="<%= LS.General.PathPrefix() %>images/star.png" title="Default group" <%if (!group.Default) {%>style="display: none;" <% } %> class="defaultGroupIcon"/>
                                <img src="<%= LS.General.PathPrefix() %>images/daltelor16.png" <%if (group.Default) {%>style="display: none;" <% } %> class="groupIcon"/>
                            </td>
                            <td class="groupName" axis="name"><%: group.Name %></td>
                            <td class="dummy" axis="groupid"><%: group.DalteLorGroupID %></td>
                            <td class="lock echogrpassetscount"><%: group.NumberOfAssets %></td>
                            <td style="text-align: center;" class="lock">
                                <a href="#" class="DeleteGroup" <%if (group.Default) {%>style="display: none;" <% } %>>
                                    <img src="<%= LS.General.PathPrefix() %>images/delete16.png" title="Delete group" /></a>
                            </td>
                        </tr>
            <% } %>
            <tr class="dummy">
                <td>
                    <img src="<%= LS.General.PathPrefix() %>images/star.png" title="Default group" style="display: none;" class="defaultGroupIcon"/>
                    <img src="<%= LS.General.PathPrefix() %>images/daltelors.png" class="groupIcon" width="16" height="16"/>
                </td>
                <td class="groupName"></td>
                <td class="dummy"></td>
                <td class="lock echogrpassetscount"></td>
                <td class="lock" style="text-align: center"><a href="#" class="DeleteGroup"><img border="0" src="<%= LS.General.PathPrefix() %>images/delete16.png" title="Delete group" /></a>

                </td>
            </tr>
        </table>
    </div>

    <input type="hidden" id="hffAssetType" />
    <div id="breadcrumbs"></div>      
</asp:Content>
