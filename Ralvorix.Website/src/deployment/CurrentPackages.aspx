<%@ Page Language="C#" CodeFile="CurrentPackages.aspx.cs" AutoEventWireup="true" Inherits="deployment_CurrentPackages"%>

<script type="text/javascript">
    $(document).ready(function () {
        <% if (Page > 0) {%>
            $('.prevpackagespage').removeClass('notshown');
            $('#packageTbl').removeClass('packageTblNoPaging');
        <%} else {%>
            $('.prevpackagespage').addClass('notshown');
            $('#packageTbl').addClass('packageTblNoPaging');
        <%}%>
        $('.packagesshown').html('<%=(Page * MaxPackagesPerPage) + 1%> - <%=(Page * MaxPackagesPerPage) + PackagesCount%> of <%=TotalPackagesCount%> shown');
        <% if (TotalPackagesCount > (Page * MaxPackagesPerPage) + PackagesCount) {%>$('.nextpackagespage').removeClass('notshown');<%}else{%>$('.nextpackagespage').addClass('notshown');<%}%>
        <% if (TotalPackagesCount < MaxPackagesPerPage + 1)  {%>
        $('.packagesshown').parent().hide();
        <%}else{%>
        $('.packagesshown').parent().show();
        <%}%>

        $(document).on('change', '.packageEnable', function () {
            var row = $(this).closest('tr');
            var id = row.attr('data-packageId');
            var enabled;
            var img = row.children().eq(0).find("img");
            var checkbox = row.find("input[type='checkbox']");
            if ($(this).is(":checked")) {
                enabled = 1;
                checkbox.prop("checked", true);
                row.removeClass("disabledRow");
                $("#executeNow").removeClass("disabledBtn");
                $("#executeNow").attr("disabled", false);
                img.attr("src", "<%= LS.General.PathPrefix() %>images/package.png");
            } else {
                checkbox.prop("checked", false);
                row.addClass("disabledRow");
                $("#executeNow").addClass("disabledBtn");
                $("#executeNow").attr("disabled", true);
                enabled = 2;
                img.attr("src", "<%= LS.General.PathPrefix() %>images/package_disabled.png");
            }

            $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editEnabled&packageID=' + encodeURI(id), { enabled: enabled });
        });
    });
</script>

<div>
    <table id="packageTbl" cellspacing="0" cellpadding="0" class="configtable" style="*table-layout: fixed;">
    <thead>
        <tr class="tableHeader packagessortrow">
            <th style="max-width: 16px; width: 16px"></th>
            <th style="*width:50px; cursor: pointer;" rel="1">Enabled</th>
            <th style="max-width: 271px; width: 271px; cursor: pointer;" rel="2">Deployment package name</th>
            <th class="dummy"></th>
            <th style="max-width: 16px; width: 16px"></th>
            <th style="max-width: 16px; width: 16px"></th>
        </tr>
    </thead>
    <tbody>
        <%foreach (LS.Models.Deployment.DeploymentPackage package in Packages) {%>
        <tr data-packageId="<%= HttpUtility.HtmlEncode(package.PackageId)%>" <%if (!package.Enabled) { Response.Write("class ='disabledRow'"); }%>>
            <td><%if (package.Enabled) {%><img src="<%= LS.General.PathPrefix() %>images/package.png" /><%}else{%><img src="<%= LS.General.PathPrefix() %>images/package_disabled.png" /><%}%></td>
            <td class="dummy"><%= HttpUtility.HtmlEncode(package.Enabled.ToString())%></td>
            <td class="enabled"><input type="checkbox" class="packageEnable" rel="1" value="true" <%if(package.Enabled){Response.Write("checked");}%> title="Enabled" /></td>
            <td class="pName" axis="packageName" style="max-width: 271px; width: 271px;" rel="2"><%=HttpUtility.HtmlEncode(package.PackageName) %></td>
            <td class="dummy" axis="packageID"><%=HttpUtility.HtmlEncode(package.PackageId)%></td>
            <td style="max-width: 16px; width: 16px">
                <a href="#" rel="dupPackage" class="actDupPackage"><img src="<%= LS.General.PathPrefix() %>images/copy.png" title="Duplicate Package" class="left icon2"/></a>
            </td>
            <td style="max-width: 16px; width: 16px">
                <a href="#" rel="delPackage" class="table-action-deletelink actDelPackage"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" title="Delete Package" class="left icon2"/></a>
            </td>
        </tr>
        <%}%>
    </tbody>
    </table>
    <p style="display: none;" id="countpackages"><%=PackagesCount%></p>
</div>
