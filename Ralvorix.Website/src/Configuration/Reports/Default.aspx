<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="configuration_Dashboard_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The configuration menu's "Report options" page (#navigationLeft a#dashboardrep, at
     configuration/Reports/, where Dashboardactions' new page rows link): the report refresh settings (tsysConfig), the
     dashboard report pages (tsyspages) with their reports (tsysreportpages); every change is one of
     Dashboardactions.aspx's actions. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Report options | Configuration</title>
<script type="text/javascript">
    var dashboardActions = '<%= LS.General.PathPrefix() %>configuration/Reports/Dashboardactions.aspx';
    $(document).ready(function () {
        $("#navigationLeft a#dashboardrep").addClass("active");
        $('#refreshreports').change(function () { $.post(dashboardActions + '?action=advancedreportoptions', { refreshreports: $(this).val() }); });
        $('#alertreportrefresh').change(function () { $.post(dashboardActions + '?action=advancedreportoptions3', { alertreportrefresh: $(this).val() }); });
        $('#assetdash').change(function () { $.post(dashboardActions + '?action=advancedreportoptions2', { assetdash: this.checked ? 1 : 0, description: $(this).parent().text() }); });
        $(document).on('click', '#tblpages a.deletepage', function (e) {
            e.preventDefault();
            var row = $(this).closest('tr');
            $.post(dashboardActions + '?action=deltsyspages', { PageID: row.attr('id'), pagename: row.find('.pagename').text() }, function () { row.remove(); });
        });
        $(document).on('click', '#tblpages a.showdetails, #tblreportpages a.addreport, #addpage', function (e) {
            e.preventDefault();
            $('#dashboarddialog').load(this.href);
        });
        $(document).on('change', '#tblreportpages input.showcolor', function () {
            $.post(dashboardActions + '?action=showcolor', { id: $(this).closest('tr').attr('id'), value: this.checked });
        });
        $(document).on('click', '#tblreportpages a.removereport', function (e) {
            e.preventDefault();
            var row = $(this).closest('tr');
            $.post(dashboardActions + '?action=removereport', { id: row.attr('id') }, function () { row.remove(); });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<% string actions = LS.General.PathPrefix() + "configuration/Reports/Dashboardactions.aspx"; %>
<h1>Report options</h1>
<% if (Advancedsettings.Rows.Count > 0) { System.Data.DataRow settings = Advancedsettings.Rows[0]; %>
<table class="configtable" id="tbladvancedsettings">
    <tr><td>Refresh report totals every X minutes</td><td><input type="number" id="refreshreports" min="0" value="<%: settings["Reportrefresh"] %>" /></td></tr>
    <tr><td>Refresh alert reports every X minutes</td><td><input type="number" id="alertreportrefresh" min="0" value="<%: settings["AlertReportRefresh"] %>" /></td></tr>
    <tr><td colspan="2"><label><input type="checkbox" id="assetdash" <%= settings["assetdashboard"] is bool && (bool)settings["assetdashboard"] ? "checked=\"checked\"" : "" %> />[lost: asset dashboard option]</label></td></tr>
</table>
<% } %>
<h2>Dashboard pages</h2>
<a href="<%= actions %>?action=addpage" id="addpage">Add page</a>
<table class="configtable" id="tblpages">
    <thead><tr><th></th><th>ID</th><th>Page name</th><th>Image</th><th></th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow page in Pages.Rows) { %>
        <tr id="<%= page["PageID"] %>">
            <td><img src="<%= LS.General.PathPrefix() %>images/<%: page["image"] %>" alt="" /></td>
            <td><%= page["PageID"] %></td>
            <td class="pagename"><%: page["Pagename"] %></td>
            <td><%: page["image"] %></td>
            <td><a href="<%= actions %>?action=showdashboarddetails&amp;id=<%= page["PageID"] %>" class="showdetailsP showdetails">Show details</a></td>
            <td><a href="#" class="deletepage">Delete</a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<h2>Dashboard reports</h2>
<table class="configtable" id="tblreportpages">
    <thead><tr><th>Page</th><th>Priority</th><th>Report</th><th>Color</th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow report in Reportpages.Rows) { %>
        <tr id="<%= report["homepageID"] %>">
            <td><%= report["PageID"] %></td>
            <td><%= report["Priority"] %></td>
            <td><%: report["Reporttitle"] %></td>
            <td><input type="checkbox" class="showcolor" <%= report["Showcolor"] is bool && (bool)report["Showcolor"] ? "checked=\"checked\"" : "" %> /></td>
            <td><a href="#" class="removereport">Remove</a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<div id="dashboarddialog"></div>
</asp:Content>
