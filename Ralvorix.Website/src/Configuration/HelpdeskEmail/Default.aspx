<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="configuration_HelpdeskSetup_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The configuration menu's helpdesk "E-mail settings" page (#navigationLeft a#hdemail;
     004's code-behind on LS.WS.HelpdeskEmail.Load): the mail accounts, whose dialog, test and delete are
     HelpdeskEmailActions.aspx's actions, the mail settings with the footer, the scan servers that fetch mail, the mail filters, the templates
     (#tbltemplates, which the ticket content warnings link to), the special rules and the automatic closing rules. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>E-mail settings | Configuration</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#hdemail").addClass("active");
        $(document).on('click', '#tblemailaccounts a.dialog', function (e) {
            e.preventDefault();
            $('#emaildialog').load(this.href, function () { $('#emaildialog').dialog({ modal: true, width: 600 }); });
        });
        $(document).on('click', '#tblemailaccounts a.action', function (e) {
            e.preventDefault();
            $.post(this.href, { id: $(this).closest('tr').attr('id') }, function (data) { $('#emailaccountsresult').text(typeof data === 'string' ? data : JSON.stringify(data)); });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<% string actions = LS.General.PathPrefix() + "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx"; %>
<h1>E-mail settings</h1>
<% if (hasherror) { %><div class="infoBlock">[lost: mail account passwords stored with another encryption key]</div><% } %>
<h2>E-mail accounts</h2>
<a href="<%= actions %>?action=addemailaccount" class="dialog" id="addemailaccount">Add e-mail account</a>
<a href="<%= actions %>?action=testemailaccounts&amp;id=-1" class="action" id="testemailaccounts">Test all accounts</a>
<table class="configtable" id="tblemailaccounts">
    <thead><tr><th>Name</th><th>Default</th><th></th><th></th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow account in DsEmailAccounts.Rows) { %>
        <tr id="<%= account["accountid"] %>">
            <td><%: account["displayname"] %></td>
            <td><%= account["default"] is bool && (bool)account["default"] ? "Yes" : "" %></td>
            <td><a href="<%= actions %>?action=editemailaccount&amp;id=<%= account["accountid"] %>" class="dialog">Edit</a></td>
            <td><a href="<%= actions %>?action=testemailaccounts&amp;id=<%= account["accountid"] %>" class="action">Test</a></td>
            <td><a href="<%= actions %>?action=deleteemailaccount&amp;id=<%= account["accountid"] %>" class="action">Delete</a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<div id="emailaccountsresult"></div>
<h2>E-mail options</h2>
<table class="configtable" id="tblemailsetup">
    <tr><td>Subject prefix</td><td><%: DsSetup["emailprefix"] %></td></tr>
    <tr><td>Link host name</td><td><%: DsSetup["interfacelinkhostname"] %></td></tr>
    <tr><td>Create tickets from e-mail</td><td><input type="checkbox" disabled="disabled" <%= DsSetup["emailtickets"] is bool && (bool)DsSetup["emailtickets"] ? "checked=\"checked\"" : "" %> /></td></tr>
    <tr><td>No e-mails for notes</td><td><input type="checkbox" disabled="disabled" <%= DsSetup["disablenoteemails"] is bool && (bool)DsSetup["disablenoteemails"] ? "checked=\"checked\"" : "" %> /></td></tr>
    <tr><td>Footer</td><td><div id="emailfooter"><%= DsSetup["footer"] %></div></td></tr>
</table>
<h2>Mail scanning servers</h2>
<table class="configtable" id="tblmailservers">
    <tbody>
    <% foreach (System.Data.DataRow server in scanservers.Rows) { %>
        <tr><td><%: server["Servername"] %></td><td><input type="checkbox" disabled="disabled" <%= server["mailserver"] is bool && (bool)server["mailserver"] ? "checked=\"checked\"" : "" %> /></td></tr>
    <% } %>
    </tbody>
</table>
<h2>E-mail filters</h2>
<table class="configtable" id="tblfilters">
    <thead><tr><th>Type</th><th>Filter</th><th>Value</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow filter in DsFilters.Rows) { %>
        <tr id="<%= filter["FilterId"] %>"><td><%: filter["type"] %></td><td><%: filter["Filter"] %></td><td><%: filter["Value"] %></td></tr>
    <% } %>
    </tbody>
</table>
<h2>E-mail templates</h2>
<table class="configtable" id="tbltemplates">
    <thead><tr><th>Name</th><th>Reply type</th><th>Enabled</th></tr></thead>
    <tbody>
    <% foreach (var template in DsTemplates.Values) { %>
        <tr id="<%= template.TemplateID %>"><td><%: template.Name %></td><td><%: template.ReplyType %></td><td><%= template.Enabled ? "Yes" : "No" %></td></tr>
    <% } %>
    </tbody>
</table>
<h2>Special rules</h2>
<table class="configtable" id="tblrules">
    <tbody>
    <% foreach (System.Data.DataRow rule in DsRules.Rows) { %>
        <tr id="<%= rule["ruleid"] %>"><td><%: rule["name"] %></td></tr>
    <% } %>
    </tbody>
</table>
<h2>Automatic closing</h2>
<table class="configtable" id="tblautomaticclose">
    <tbody>
    <% foreach (var rule in DsAutomaticClose.Values) { %>
        <tr id="<%= rule.AutoCloseID %>"><td><%: rule.Name %></td></tr>
    <% } %>
    </tbody>
</table>
<div id="emaildialog" style="display: none;"></div>
</asp:Content>
