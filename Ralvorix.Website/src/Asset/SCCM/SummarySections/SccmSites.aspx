<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SccmSites.aspx.cs" Inherits="Asset_SCCM_SummarySections_SccmSites" %>
<%-- Laid out as its sibling sections (GeneralSccmInfo, sccmsoftware): the SCCM server that the
     asset (?assetid=) is, with its sites, each linking to SccmSiteDetails.aspx?sccmsiteid=. --%>

<table width="100%" border="0" cellpadding="1" cellspacing="0" id="sccmsitestbl">
    <tr>
        <td valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;"><strong>SCCM sites</strong></td>
    </tr>
    <tr><td valign="top">
<% if (sccmServerInfo == null || sccmServerInfo.SccmServerId == 0) { %>
        <br /> &nbsp;No information found<br />
<% } else { %>
        <table width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
            <tr><td align="right" valign="top"><strong>Server Name:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmServerInfo.ServerName) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Domain:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= Server.HtmlEncode(sccmServerInfo.Domain) %></span></td></tr>
            <tr><td align="right" valign="top"><strong>Last Scan Date:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= sccmServerInfo.LastScanDate.HasValue ? Server.HtmlEncode(sccmServerInfo.LastScanDate.Value.ToString(LS.User.Current().DateTimeFormat)) : "" %></span></td></tr>
        </table>
        <table width="100%" border="0" cellpadding="1" cellspacing="0">
            <tr>
                <td valign="middle" class="tblcell">Code</td>
                <td valign="middle" class="tblcell">Name</td>
                <td valign="middle" class="tblcell">Version</td>
                <td valign="middle" class="tblcell">Build Number</td>
                <td width="100%" valign="middle" class="tblcell">Status</td>
            </tr>
<%  int i = 1;
    foreach (LS.Models.Sccm.SccmSite site in sccmServerInfo.SccmSites) { %>
            <tr <% if (i % 2 == 0) Response.Write("class=\"ne\""); %>>
                <td class="stippel" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Asset/SCCM/SummarySections/SccmSiteDetails.aspx?sccmsiteid=<%= site.SccmSiteId %>"><%= Server.HtmlEncode(site.Code) %></a></td>
                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(site.Name) %></td>
                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(site.Version) %></td>
                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(site.BuildNumber) %></td>
                <td class="lef"><%= Server.HtmlEncode(site.Status) %></td>
            </tr>
<%      i++;
    } %>
        </table>
<% } %>
    </td></tr>
</table><br />
