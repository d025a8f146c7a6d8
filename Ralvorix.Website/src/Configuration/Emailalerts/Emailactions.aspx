<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" CodeFile="Emailactions.aspx.cs" Inherits="Configuration_Emailalerts_Emailactions" %>
<%-- The controls the code-behind declares: the mail group dialog (the groups in Result), the event log alert dialog
     and its filter dialog. --%>
<form id="frmaddmailreport" runat="server">
    <table>
        <tr><td>Mail group</td><td><asp:TextBox ID="Mailgroup" runat="server" /></td></tr>
        <tr><td>Members</td><td><asp:TextBox ID="Members" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:ListView ID="lstreports" runat="server"><ItemTemplate><div><%# Eval("Reporttitle") %></div></ItemTemplate></asp:ListView>
</form>
<table id="mailgroups" class="normal">
<% if (Result != null) foreach (System.Data.DataRow row in Result.Rows) { %>
    <tr><td><%: row["MailGroup"] %></td><td><%: row["Members"] %></td></tr>
<% } %>
</table>
<form id="frmAddeventlogalert" runat="server">
    <asp:ListView ID="lstAlertDetails" runat="server"><ItemTemplate><div><%# Eval("CompareValue") %></div></ItemTemplate></asp:ListView>
</form>
<form id="frmAddfilter" runat="server">
    <asp:TextBox ID="Filter" runat="server" />
</form>
<form id="Form1" runat="server"></form>
