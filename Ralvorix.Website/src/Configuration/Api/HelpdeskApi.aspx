<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="HelpdeskApi.aspx.cs" Inherits="configuration_Api_HelpdeskApi" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The configuration menu's "Ticket API" page (#navigationLeft a#hdapi): the API keys
     (tsysApiKeys) that api.aspx accepts as its "key" value, and the address of that API. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Ticket API | Configuration</title>
<script type="text/javascript">
    $(document).ready(function () { $("#navigationLeft a#hdapi").addClass("active"); });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Ticket API</h1>
<p>API address: <span id="apiurl"><%: Request.Url.GetLeftPart(UriPartial.Authority) + LS.General.PathPrefix() %>api.aspx</span></p>
<table class="configtable" id="apikeys">
    <thead><tr><th>Description</th><th>Key</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow key in apikeys.Rows) { %>
        <tr id="<%= key["keyid"] %>"><td><%: key["description"] %></td><td><%: key["key"] %></td></tr>
    <% } %>
    </tbody>
</table>
</asp:Content>
