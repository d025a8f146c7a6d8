<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SccmNetworkAdapterInfo.aspx.cs" Inherits="Asset_SCCM_SummarySections_sccmnetworkadapterinfo" %>
<table width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
    <tr>
        <td valign="middle" class="tblcell" style="white-space: nowrap;">Index</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap;">IP Address</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap;">IP Subnet</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap;">MAC Address</td>
        <td valign="middle" class="tblcell" style="white-space: nowrap;">Service Name</td>
        <td class="tblcell" width="100%">&nbsp;</td>
    </tr>

    <%
int i = 1;
        if (sccmAssetInfo.SccmNetworkAdapters.Count > 0)
        {
            foreach (SccmNetworkAdapter networkAdapter in sccmAssetInfo.SccmNetworkAdapters)
            {%>
            <tr <%if (i % 2 == 0) Response.Write("class=\"ne\"");%>>
                <td align="left" class="stippel">
                    <span><%= HttpUtility.HtmlEncode(networkAdapter.Index) %></span>
                </td>

                <td align="left" class="stippel">
                    <span><%= Server.HtmlEncode(networkAdapter.IpAddress) %></span>
                </td>

                <td align="left" class="stippel">
                    <span><%= Server.HtmlEncode(networkAdapter.IpSubnet) %></span>
                </td>

                <td align="left" class="stippel">
                    <span><%= Server.HtmlEncode(networkAdapter.MacAddress) %></span>
                </td>

                <td align="left" class="stippel">
                    <span><%= Server.HtmlEncode(networkAdapter.ServiceName) %></span>
                </td>
            </tr>
    
            <%i++;
            }
        }
        else
        {
%>
        <tr><td><br /> &nbsp;No information found<br /></td></tr>
    <%} %>
    
</table>
