<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GeneralSccmInfo.aspx.cs" Inherits="Asset_SCCM_SummarySections_GeneralSccmInfo" %>

<style type="text/css">
    #generalsccminfocontent > tbody > tr td:first-of-type {
        width: 220px;
    }
</style>

<%
    DataTable dt;

    if(!String.IsNullOrEmpty(Request["assetid"]))
    {
        string query = @"SELECT tblAssets.AssetID, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssets.Assettype FROM tblAssets 
                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid";

        dt =  DB.ExecuteDataset(query, DB.NewDBParameter("@assetid", Request["assetid"]));
    }
    else
    {
        dt = new DataTable();
    }

    string typename = dt.Rows.Count > 0 ? dt.Rows[0]["AssetTypename"].ToString() : Request["AssetTypename"];
    string icon = dt.Rows.Count > 0 ? dt.Rows[0]["Icon"].ToString() : Request["icon"];
    string assettype = dt.Rows.Count > 0 ? dt.Rows[0]["Assettype"].ToString() : Request["Assettype"];
 %>

<table id="generalsccminfocontent" width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
    <tbody>
        <tr>
            <td align="right" valign="top"><strong>Asset type:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span>
                    <img alt="" src="<%=General.PathPrefix() %>images/<%=Server.HtmlEncode(icon) %>" width="16" height="16" align="absbottom"/>&nbsp;
                    <a href="<%=General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebytype&title=All%20<%=Server.HtmlEncode(typename)%>%20assets&@devicetype=<%=Server.HtmlEncode(assettype)%>"><%=Server.HtmlEncode(typename)%></a>
                </span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Bios Serial Number:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.BiosSerialNumber) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>CPU Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.CpuManufacturer) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>CSD Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.CsdVersion) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Full Domain Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.FullDomainName) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>IP Address:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.IpAddress) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Last Scan Date:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.LastScanDate.ToString(LS.User.Current().DateTimeFormat)) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.Name) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Norm Speed:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.NormSpeed) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of Cores:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.NumberOfCores) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of Processors:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.NumberOfProcessors) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Name and Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OperatingSystemNameandVersion) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Caption:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OsCaption) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OsManufacturer) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OsName) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Serial Number:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OsSerialNumber) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.OsVersion) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>PC Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.PcManufacturer) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>PC Model:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.PcModel) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Resource Domain or Workgroup:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(sccmAssetInfo.ResourceDomainORWorkgroup) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Resource Id:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.ResourceId) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of SCCM Network Adapters:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.SccmNetworkAdapters.Count) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>SCCM Site Id:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.SccmSiteId) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Software count:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= HttpUtility.HtmlEncode(sccmAssetInfo.SccmSoftwares.Count) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Total Physical Memory:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%= Server.HtmlEncode(General.ConvertSizeToHumanReadableFormat(sccmAssetInfo.TotalPhysicalMemory.ToString(), false)) %></span>
            </td>
        </tr>
    </tbody>
</table>
