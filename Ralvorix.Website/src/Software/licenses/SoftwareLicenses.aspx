<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" CodeFile="SoftwareLicenses.aspx.cs" Inherits="Software_licenses_SoftwareLicenses" ResponseEncoding="utf-8" EnableViewState="false" %>
<%-- The purchased software licenses that LicenseTracking.LoadSoftwareLicences loads
     (tblLicenses with their license type), under the Software master's Windows frame. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Edit purchased licenses | Software</title>
<script type="text/javascript">
    $(document).ready(function () { $("#navigationLeft a.licensetrackSoftware").addClass("active"); });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Edit purchased licenses</h1>
<table class="configtable" id="tbllicenses">
    <thead><tr><th>Software</th><th>License type</th><th>Owner</th><th>Contact</th><th>Contract</th><th>Expiration</th><th>Price per license</th><th>Comments</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow row in tblLicenses.Rows) { %>
    <tr id="<%: row["LicenseidID"] %>"><td><%: row["softwareName"] %></td><td><%: row["LicenseType"] %></td><td><%: row["LicenseOwner"] %></td><td><%: row["LicenseContact"] %></td><td><%: row["LicenseContract"] %></td><td><%: row["LicenseExpiration"] %></td><td><%: row["Priceperlicense"] %></td><td><%: row["Comments"] %></td></tr>
    <% } %>
    </tbody>
</table>
<% if (tblLicenses.Rows.Count == 0) { %><p class="nolicenses">[lost: no purchased licenses]</p><% } %>
</asp:Content>
