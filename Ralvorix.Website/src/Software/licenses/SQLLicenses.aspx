<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" CodeFile="SQLLicenses.aspx.cs" Inherits="Software_licenses_SQLLicenses" ResponseEncoding="utf-8" EnableViewState="false" %>
<%-- The purchased SQL Server licenses that LicenseTracking.LoadSQLLicences loads
     (tblSqlLicenses), under the Software master's SQL servers frame. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Edit purchased licenses | Software</title>
<script type="text/javascript">
    $(document).ready(function () { $("#navigationLeft a.licensetrackSQL").addClass("active"); });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Edit purchased licenses</h1>
<table class="configtable" id="tblsqllicenses">
    <thead><tr><th>Name</th><th>License type</th><th>Owner</th><th>Contact</th><th>Expiration</th><th>Price per server</th><th>Price per term</th><th>Terms</th><th>Shared CAL</th><th>Comments</th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow row in tblsqllicenses.Rows) { %>
    <tr id="<%: row["LicenseID"] %>"><td><%: row["Name"] %></td><td><%: row["LicenseType"] %></td><td><%: row["LicenseOwner"] %></td><td><%: row["LicenseContact"] %></td><td><%: row["LicenseExpiration"] %></td><td><%: row["PricePerServer"] %></td><td><%: row["PricePerTerm"] %></td><td><%: row["NrOfTerms"] %></td><td><%: row["SharedCAL"] %></td><td><%: row["Comments"] %></td></tr>
    <% } %>
    </tbody>
</table>
<% if (tblsqllicenses.Rows.Count == 0) { %><p class="nolicenses">[lost: no purchased licenses]</p><% } %>
</asp:Content>
