<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Configuration_Emailalerts_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%-- From the fields LS.CF.EmailAlerts.Load fills: the chosen scanning server's mail settings
     (whose form is ServerMailOptions.aspx), the mailed reports with their schedules, the mail groups and the event log
     alerts (whose dialogs are Emailactions.aspx's). --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>E-mail alerts (<%: scanserver %>) | Configuration</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#emailalerts").addClass("active");
        $("#Emailalertstblleft a").filter(function () { return $(this).text() === '<%: scanserver %>'; }).first().addClass("active");
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>E-mail alerts: <span id="scanserver"><%: scanserver %></span></h1>
<h2>Mail server</h2>
<% if (MailConfig.Rows.Count > 0) { DataRow mail = MailConfig.Rows[0]; %>
<table class="configtable" id="mailconfig">
    <tr><td>Mail server</td><td><%: mail["MailServer"] %></td></tr>
    <tr><td>Port</td><td><%: mail["Port"] %></td></tr>
    <tr><td>From</td><td><%: mail["MailFrom"] %></td></tr>
    <tr><td>Send event alerts</td><td><%= mail["SendEventAlerts"] is bool && (bool)mail["SendEventAlerts"] ? "Yes" : "No" %></td></tr>
    <tr><td>Send report alerts</td><td><%= mail["SendAlertReports"] is bool && (bool)mail["SendAlertReports"] ? "Yes" : "No" %></td></tr>
</table>
<% } %>
<a href="<%= LS.General.PathPrefix() %>configuration/Emailalerts/ServerMailOptions.aspx?server=<%: Server.UrlEncode(scanserver) %>" id="servermailoptions">[lost: edit mail server text]</a>
<h2>Mailed reports</h2>
<table class="configtable" id="reports">
    <% foreach (DataRow row in reports.Rows) { %><tr><td><%: row["Reporttitle"] %></td><td><%: row["Reportquery"] %></td></tr><% } %>
</table>
<h2>Alert schedules</h2>
<table class="configtable" id="reportschedules">
    <% foreach (DataRow row in reportSchedules.Rows) { %><tr id="<%= row["AlertId"] %>"><td><%: row["ScheduleName"] %></td></tr><% } %>
</table>
<h2>Mail groups</h2>
<table class="configtable" id="mailgroups">
    <% foreach (DataRow row in mailgroups.Rows) { %><tr><td><%: row["Mailgroup"] %></td><td><%: row["Members"] %></td></tr><% } %>
</table>
<h2>Event log alerts</h2>
<table class="configtable" id="eventalerts">
    <% foreach (DataRow row in tsysEventAlerts.Rows) { %><tr><td><%: row["Alertname"] %></td></tr><% } %>
</table>
</asp:Content>
