<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Scanning_ScanningMethods_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%-- From the fields LS.CF.ScanningMethods.Load and LoadExclusions fill: the chosen scanning
     server's settings, its Active Directory filters and domain controllers and its exclusions. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Scanning targets (<%: scanserver %>) | Scanning</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#scanningtargets").addClass("active");
        $("#scanningtargetstblleft a").filter(function () { return $(this).text() === '<%: scanserver %>'; }).first().addClass("active");
        loadTargets();
        $('#scanningtargetsdiv').on('change', '#enabled, #scanningfiltertype', function () {
            targetsquery[this.id === 'enabled' ? 'f1' : 'f2'] = $(this).val();
            targetsquery.page = 0;
            loadTargets();
        });
        $('#scanningtargetsdiv').on('keyup', '.filtercol', function () {
            targetsquery['f' + $(this).attr('rel')] = $(this).val();
            targetsquery.sel = $(this).attr('rel');
            targetsquery.page = 0;
            clearTimeout(window.targetsfilter);
            window.targetsfilter = setTimeout(loadTargets, 500);
        });
        $('.prevtargetpage, .nexttargettpage').click(function (e) {
            e.preventDefault();
            targetsquery.page += $(this).hasClass('prevtargetpage') ? -1 : 1;
            loadTargets();
        });
        // An edit link opens its target's form in a dialog; Save posts the form as that target's edit (action
        // editscantarget, the link's type as ScanningTarget, its UniqueInfo and Servername) and reloads the list; an
        // error answer is shown.
        $('#scanningtargetsdiv').on('click', 'a.actEditScanTarget', function (e) {
            e.preventDefault();
            var url = $(this).attr('href'), query = Ralvorix.Util.ParseQueryString(url);
            StandardDialog(url, 'Edit scanning target', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                }
                loadTargets();
            }, undefined, undefined, undefined, { postUrl: Ralvorix.Util.Replace(url, $.extend(query, { action: 'editscantarget', ScanningTarget: query.type })) });
        });
    });
    // The chosen server's targets (ScanningTargets.aspx): its filters f1 (enabled), f2 (type), f3 (target),
    // f4 (description), sel (the filter box typed in) and its page of 100.
    var targetsquery = { server: '<%= HttpUtility.JavaScriptStringEncode(scanserver) %>', page: 0 };
    function loadTargets() {
        $('#scanningtargetsdiv').load('<%= LS.General.PathPrefix() %>Scanning/ScanningMethods/ScanningTargets.aspx?' + $.param(targetsquery));
    }
</script>
<style type="text/css">
    .notshown { visibility: hidden; }
</style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Scanning targets: <span id="scanserver"><%: scanserver %></span></h1>
<div id="licensedassets">[lost: licensed assets text] <%= licensedAssets %></div>
<div>
    <a class="prevtargetpage prevbtn notshown" href="#">Previous</a>
    <span class="targetsshown"></span>
    <a class="nexttargettpage nextbtn notshown" href="#">Next</a>
</div>
<div id="scanningtargetsdiv"></div>
<% if (serverDetails.Rows.Count > 0) { DataRow server = serverDetails.Rows[0]; %>
<table class="configtable" id="serverdetails">
    <% foreach (DataColumn column in serverDetails.Columns) { %>
        <tr><td><%: column.ColumnName %></td><td><%: server[column] %></td></tr>
    <% } %>
</table>
<% } %>
<h2>OU filter</h2>
<table class="configtable" id="oufilter">
    <% foreach (DataRow row in oUfilter.Rows) { %><tr id="<%= row["AsOuId"] %>"><td><%: row["OU"] %></td><td><%: row["AsOUPath"] %></td></tr><% } %>
</table>
<h2>Site filter</h2>
<table class="configtable" id="sitefilter">
    <% foreach (DataRow row in sitefilter.Rows) { %><tr id="<%= row["AsSiteId"] %>"><td><%: row["Sitename"] %></td><td><%: row["Domain"] %></td></tr><% } %>
</table>
<h2>Domain controllers</h2>
<table class="configtable" id="domaincontrollers">
    <% foreach (DataRow row in DomainControllers.Rows) { %><tr id="<%= row["DomainControllerID"] %>"><td><%: row["DomainNetbios"] %></td><td><%: row["DomainControllerDns"] %></td></tr><% } %>
</table>
<h2>IP address exclusions</h2>
<table class="configtable" id="ipexclude">
    <% foreach (DataRow row in ipExclude.Rows) { %><tr id="<%= row["IPExcludeId"] %>"><td><%: row["IPaddress"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Asset type exclusions</h2>
<table class="configtable" id="excludetype">
    <% foreach (DataRow row in ExcludeType.Rows) { %><tr id="<%= row["AssetType"] %>"><td><img src="<%= LS.General.PathPrefix() %>images/<%: row["AssetTypeIcon16"] %>" width="16" height="16" /> <%: row["AssetTypename"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Domain exclusions</h2>
<table class="configtable" id="excludedomain">
    <% foreach (DataRow row in ExcludeDomain.Rows) { %><tr id="<%= row["DomainExcludeID"] %>"><td><%: row["DomainName"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Do not scan</h2>
<table class="configtable" id="donotscan">
    <% foreach (DataRow row in Donotscan.Rows) { %><tr><td><%: row["AssetName"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
<h2>Discarded event log entries</h2>
<table class="configtable" id="eventignore">
    <% foreach (DataRow row in EventIgnore.Rows) { %><tr><td><%: row["Eventcode"] %></td><td><%: row["Sourcename"] %></td><td><%: row["Comment"] %></td></tr><% } %>
</table>
</asp:Content>
