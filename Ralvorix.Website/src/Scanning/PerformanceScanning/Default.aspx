<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Scanning_PerformanceScanning" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The Scanning menu's "Performance scanning" page (#navigationLeft a#PerformanceScanning):
     the performance targets, each with the cells PerformanceActions.aspx's add answer gives a new row (enabled box,
     name, target kind, target, interval, last scans, edit, delete); the add/edit dialog and the posts are
     PerformanceActions.aspx's actions (AddPerformanceTarget, EditPerformanceTarget&TargetId=, DeletePerformanceTarget,
     ChkTblPerformanceTargets), the last scans PerformanceLastScans.aspx?id=. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Performance scanning | Scanning</title>
<script type="text/javascript">
    var performanceActions = '<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceActions.aspx';
    function openPerformanceDialog(query, title) {
        $('#performancedialog').load(performanceActions + query, function () {
            $('#performancedialog').dialog({ modal: true, width: 600, title: title });
        });
    }
    $(document).ready(function () {
        $("#navigationLeft a#PerformanceScanning").addClass("active");
        $('#addPerformanceTarget').click(function (e) { e.preventDefault(); openPerformanceDialog('?action=AddPerformanceTarget', $(this).text()); });
        $(document).on('click', '#tblPerformanceTargets .editTarget', function (e) {
            e.preventDefault();
            openPerformanceDialog('?action=EditPerformanceTarget&TargetId=' + $(this).closest('tr').attr('id'), $(this).attr('title'));
        });
        $(document).on('click', '#tblPerformanceTargets .table-action-deletelink', function (e) {
            e.preventDefault();
            $.post(performanceActions + '?action=DeletePerformanceTarget', { TargetId: $(this).closest('tr').attr('id') }, function () { location.reload(); });
        });
        $(document).on('change', '#tblPerformanceTargets input[type=checkbox]', function () {
            $.post(performanceActions + '?action=ChkTblPerformanceTargets', { TargetId: $(this).closest('tr').attr('id'), Enabled: this.checked ? '1' : '0' });
        });
        $(document).on('click', '#tblPerformanceTargets .lastscans', function (e) {
            e.preventDefault();
            $(this).next('.lastScansList').load('<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=' + $(this).attr('data-id')).toggle();
        });
        $(document).on('submit', '#performancedialog form', function (e) {
            e.preventDefault();
            $.post($(this).attr('action'), $(this).serialize(), function (data) {
                var ret = typeof data === 'string' ? $.parseJSON(data) : data;
                if (ret.Error) $('#performancedialog .verror').text(ret.Emsg); else location.reload();
            });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Performance scanning</h1>
<a href="#" id="addPerformanceTarget" class="button">Add performance target</a>
<table class="configtable" id="tblPerformanceTargets">
    <thead><tr><th>Enabled</th><th>Name</th><th>Type</th><th>Target</th><th>Interval</th><th>Last scans</th><th></th><th></th></tr></thead>
    <tbody>
    <% foreach (var target in PerformanceTargets) { %>
        <tr id="<%= target.Id %>">
            <td><input type="checkbox" <%= target.Enabled ? "checked" : "" %> /></td>
            <td><%: target.Name %></td>
            <td><%: target.TargetGroupTypeText %></td>
            <td><%: target.TargetGroupText %></td>
            <td><%: target.IntervalText %></td>
            <td><a href="#" data-id="<%= target.Id %>" class="lastscans btn" data-shown="0"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" style="padding-top:2px;" width="9" height="9" alt="" />&nbsp; Show last scans</a><div class="lastScansList" style="display: none;"></div></td>
            <td><a title="Edit Performance Target" class="editTarget" style="cursor: pointer"><img alt="edit" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16" /></a></td>
            <td><a class="table-action-deletelink" rel="DeletePerformanceTarget" href="#"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt="" /></a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<div id="performancedialog" style="display: none;"></div>
</asp:Content>
