<%@ Page Title="" Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" CodeFile="Memory.aspx.cs" Inherits="Asset_Performance_Memory" EnableEventValidation="true" EnableViewState="false"  %>

<asp:Content ContentPlaceHolderID="assetHead" runat="server">
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/Chart.min.js"></script>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/moment.min.js"></script>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/performanceChart.js"></script>
    <link rel="stylesheet" href="<%=LS.General.PathPrefix()%>css/performanceChart.css"/>
    <script type="text/javascript">
        window.assetId = <%: AssetId %>
    </script>
</asp:Content>


<asp:Content ContentPlaceHolderID="assetDetail" runat="server">
    
<table width="100%" class="lijntje">
    <tr><td>
    <table width="100%" border="0" cellpadding="0" cellspacing="0" >
  <tr>
    <td><table border="0" cellpadding="1" cellspacing="0">
      <tr>
        <% foreach (var item in MenuItems) { %>     
                <td class="left" valign="middle">
					<img src="<%=LS.General.PathPrefix()%>images/<%=item.Image%>" width="16" height="16" hspace="2" align="absbottom"/> 
					<a href="<%=item.Link%>" class="<%=item.Classname%>"><%: item.Title %></a>&nbsp;
                </td>
            <% } %>
      </tr>
    </table></td>
  </tr>
</table>
</td></tr>
</table>
    
<% Server.Execute(LS.General.PathPrefix() + "Asset/Performance/LastScan.aspx"); %>

<table width="100%" border="0" cellpadding="0" cellspacing="0">
  <tr>
    <td><strong><span class="red2"><img src="<%=LS.General.PathPrefix()%>images/2.gif" width="20" height="20" align="absbottom" /></span><span class="red1"><img src="<%=LS.General.PathPrefix()%>images/1.gif" width="20" height="20" align="absbottom" /></span><span class="red"><img src="<%=LS.General.PathPrefix()%>images/memory.png" hspace="1" align="absbottom" /></span>Memory </strong></td>
  </tr>
</table>

    <% if (!License.HasAccessToFeatures()) { %>
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Features.PerformanceChartingLastScan); %>
                </td>
            </tr>
        </table>
    <% } else {
           var any = MetricData.Values.SelectMany(x => x.Scans).SelectMany(x => x.Scans).ToList().Any();
           if (any)
           {
                foreach (var metricType in MetricsToRender)
                {
                    Server.Execute("PerformanceChart.aspx?assetId=" + HttpUtility.UrlEncode(@Request["assetId"]) + "&performanceMetricType=" + (int)metricType);
                }
           }
           else
           {%>
            <div class="infoBlock" style="margin-left: 5px">
                <table><tr><td><img src="<%=LS.General.PathPrefix()%>images/lightbulb_new.png" alt="info"/></td><td>There is currently no performance data available. To scan this asset's performance you can add it to a performance target <a href="<%=LS.General.PathPrefix()%>Scanning/PerformanceScanning">here</a>.</td></tr></table>
            </div>
        <% }
    }
    %></asp:Content>
