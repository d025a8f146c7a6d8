<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SccmSoftware.aspx.cs" Inherits="Asset_SCCM_SummarySections_sccmsoftware" %>


<table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
    <tr>
        <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;"><strong><span class="stippel"><img src="<%=General.PathPrefix() %>images/software.png" hspace="1" align="absbottom" /></span>Installed software </strong></td>
    </tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="1" cellspacing="0" >

            <tr>
                <td valign="middle" class="tblcell">&nbsp;</td>
                <td valign="middle" class="tblcell">Software</td>
                <td valign="middle" class="tblcell">Version</td>
                <td valign="middle" class="tblcell">Publisher</td>
                <td valign="middle" class="tblcell">Install Date</td>
                <td width="100%" valign="middle" class="tblcell">Is 64bit</td> 
            </tr>

<% 
    int i = 1;
    if (sccmAssetInfo.SccmSoftwares.Count > 0)
    {
        foreach (SccmSoftware software in sccmAssetInfo.SccmSoftwares)
        {%>
             <tr <%if (i % 2 == 0) Response.Write("class=\"ne\"");%>>
                <td class="lef" style="white-space: nowrap"><span class="stippel"><a href="http://www.google.com/search?q=<%=Server.UrlEncode(software.DisplayName)%>" target="_blank"><img src="<%=General.PathPrefix()%>images/google10.png" title="Google software" border="0" width="14px"/></a></span></td>   
                <td class="stippel" style="white-space: nowrap"><span><%=  Server.HtmlEncode(software.DisplayName)%></span></td>
                <td class="lef" style="white-space: nowrap"><span><%=  Server.HtmlEncode(software.Version)%></span></td>
                <td class="lef" style="white-space: nowrap"><span><%=  Server.HtmlEncode(software.Publisher)%></span></td>
                <td class="lef" style="white-space: nowrap"><%try{Response.Write(software.InstallDate.Value.ToString(LS.User.Current().DateFormat));}catch{}%></td>
                 <td class="lef" style="white-space: nowrap"><%=  HttpUtility.HtmlEncode(software.Is64Bit)%></td>
                <td class="lef" width="100%">&nbsp;</td>
              </tr>
              <%i++;
        }
    }
    else
    {
%>
         <tr><td><br /> &nbsp;No information found<br /></td></tr>
       <%} %>
        </table></td>
</table><br />
