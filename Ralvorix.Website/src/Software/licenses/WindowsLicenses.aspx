<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" CodeFile="WindowsLicenses.aspx.cs" Inherits="Software_licenses_WindowsLicenses" ResponseEncoding="utf-8" EnableViewState="false" %>
<%-- The purchased Windows licenses that LicenseTracking.LoadWindowsLicences loads
     (tblOsLicenses), under the Software master's operating systems frame. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Edit purchased licenses | Software</title>
<script type="text/javascript">
    $(document).ready(function () { $("#navigationLeft a.licensetrackOS").addClass("active"); });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Edit purchased licenses</h1>
<table class="configtable" id="tbloslicenses">
    <thead><tr><th>OS</th><th>Owner</th><th>Contact</th><th>Price per license</th><th>Comments</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow row in tbloslicenses.Rows) { %>
    <tr id="<%: row["OSLicenseidID"] %>"><td><%: row["OS"] %></td><td><%: row["LicenseOwner"] %></td><td><%: row["LicenseContact"] %></td><td><%: row["Priceperlicense"] %></td><td><%: row["Comments"] %></td></tr>
    <% } %>
    </tbody>
</table>
<% if (tbloslicenses.Rows.Count == 0) { %><p class="nolicenses">[lost: no purchased licenses]</p><% } %>
</asp:Content>
