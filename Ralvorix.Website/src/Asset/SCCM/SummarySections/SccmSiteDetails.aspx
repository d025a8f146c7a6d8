<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SccmSiteDetails.aspx.cs" Inherits="Asset_SCCM_SummarySections_SccmSiteDetails" %>
<%-- Laid out as its sibling sections: an SCCM site (?sccmsiteid=, from SccmSites.aspx) and the
     assets it reported (Inv.SccmAsset), each linking to its asset page where the asset is known. --%>

<table width="100%" border="0" cellpadding="1" cellspacing="0" id="sccmsitedetailstbl">
    <tr>
        <td valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;"><strong>SCCM site</strong></td>
    </tr>
    <tr><td valign="top">
<% if (sccmSiteInfo == null || sccmSiteAssets == null) { %>
        <br /> &nbsp;No information found<br />
<% } else { %>
        <table width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
            <tr><td align="right" valign="top"><strong>Code:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmSiteInfo.Code) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Name:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmSiteInfo.Name) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Version:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmSiteInfo.Version) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Build Number:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= HttpUtility.HtmlEncode(sccmSiteInfo.BuildNumber) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Status:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmSiteInfo.Status) %></span></td></tr>
        </table>
        <table width="100%" border="0" cellpadding="1" cellspacing="0">
            <tr>
                <td valign="middle" class="tblcell">Name</td>
                <td valign="middle" class="tblcell">Domain</td>
                <td valign="middle" class="tblcell">IP Address</td>
                <td valign="middle" class="tblcell">OS</td>
                <td width="100%" valign="middle" class="tblcell">Last Scan Date</td>
            </tr>
<%  int i = 1;
    foreach (System.Data.DataRow asset in sccmSiteAssets.Rows) { %>
            <tr <% if (i % 2 == 0) Response.Write("class=\"ne\""); %>>
                <td class="stippel" style="white-space: nowrap"><% if (asset["AssetId"] != DBNull.Value) { %><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= asset["AssetId"] %>"><%= Server.HtmlEncode(asset["Name"].ToString()) %></a><% } else { %><%= Server.HtmlEncode(asset["Name"].ToString()) %><% } %></td>
                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(asset["FullDomainName"].ToString()) %></td>
                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(asset["IpAddress"].ToString()) %></td>
                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(asset["OperatingSystemNameandVersion"].ToString()) %></td>
                <td class="lef"><%= Server.HtmlEncode(((DateTime)asset["LastScanDate"]).ToString(LS.User.Current().DateTimeFormat)) %></td>
            </tr>
<%      i++;
    } %>
        </table>
<% } %>
    </td></tr>
</table><br />
