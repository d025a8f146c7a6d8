<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Dashboardactions.aspx.cs" Inherits="configuration_Dashboard_Dashboardactions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The report options' dialogs. ?action=addpage: the new page's name and image
     (pagename, pageimage) with the checksum of both, posted back; ?action=addreport: the reports (Results) to put on a
     page at a priority ("to" is prio<priority>_<PageID>, "selected" the report queries), posted back;
     ?action=showdashboarddetails&id=: the page's reports (Results) in their order, which saveprior stores. The other
     actions answer with the code's own JSON. --%>
<% string action = (Request["action"] ?? "").ToLower(); %>
<% if (!IsPostBack && (action == "addpage" || action == "addreport")) { %>
<form id="dashboardform" runat="server">
<% if (string.Equals(Request["action"], "addpage", StringComparison.OrdinalIgnoreCase)) { %>
    <table>
        <tr><td>Page name</td><td><asp:TextBox ID="pagename" runat="server" /></td></tr>
        <tr><td>Image</td><td><asp:TextBox ID="pageimage" runat="server" /></td></tr>
    </table>
    <input type="hidden" id="chksm" name="chksm" value="" />
<% } else { %>
    <table>
        <tr><td>Page</td><td><input type="number" id="page" value="<%: Request["id"] %>" /></td></tr>
        <tr><td>Priority</td><td><input type="number" id="priority" value="1" /></td></tr>
    </table>
    <input type="hidden" id="to" name="to" value="" />
    <input type="hidden" id="selected" name="selected" value="" />
    <table id="tblreports">
    <% foreach (System.Data.DataRow report in Results.Rows) { %>
        <tr><td><label><input type="checkbox" class="report" value="<%: report["Reportquery"] %>" /> <%: report["Reporttitle"] %></label></td></tr>
    <% } %>
    </table>
<% } %>
    <input type="submit" value="Save" />
</form>
<script type="text/javascript">
    $('#dashboardform').submit(function (e) {
        e.preventDefault();
        if ($('#chksm').length) {
            var text = $('#pagename').val() + $('#pageimage').val(), codes = '';
            for (var j = 0; j < text.length; j++) {
                codes += text.charCodeAt(j);
            }
            $('#chksm').val(((codes / 15) + "").replace('.', '').replace(',', '').substring(0, 10));
        } else {
            $('#to').val('prio' + $('#priority').val() + '_' + $('#page').val());
            $('#selected').val(JSON.stringify($('#tblreports input.report:checked').map(function () { return this.value; }).get()));
        }
        $.post($(this).attr('action'), $(this).serialize(), function (data) { $('#dashboarddialog').text(typeof data === 'string' ? data : JSON.stringify(data)); });
    });
</script>
<% } else if (action == "showdashboarddetails") { %>
<form id="priorityform" method="post" action="Dashboardactions.aspx?action=saveprior">
<table class="configtable" id="tbldashboarddetails">
    <thead><tr><th>Priority</th><th>Report</th><th>Color</th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow report in Results.Rows) { %>
        <tr id="<%= report["homepageID"] %>">
            <td><%= report["Priority"] %><input type="hidden" name="r<%= report["homepageID"] %>" value="<%= report["homepageID"] %>" /></td>
            <td><%: report["Reporttitle"] %></td>
            <td><%: report["Showcolor"] %></td>
            <td><a href="#" class="removereport">Remove</a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<a href="Dashboardactions.aspx?action=addreport&amp;id=<%: Request["id"] %>" class="addreport">Add report</a>
<input type="submit" value="Save order" />
</form>
<% } %>
