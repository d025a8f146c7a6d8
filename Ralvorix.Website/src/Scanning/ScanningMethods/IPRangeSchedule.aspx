<%@ Page Language="C#" AutoEventWireup="true" CodeFile="IPRangeSchedule.aspx.cs" Inherits="Scanning_ScanningMethods_IpRangeSchedule" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Ralvorix.FeatureToggles" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $('.time').LSTimePicker();
</script>
<style type="text/css">
     .scanschedule td{ border: none;}
</style>

<form id="frmEditIpRangeSchedule" runat="server">
    <table class="scanschedule" style="height:100%; max-width: 250px;">
<% if (Request["type"] != null)
   {
       if (OptionInformations.Rows.Count > 0 || SiteInformation.Rows.Count > 0 || FeatureTogglesProvider.IsAdDomainScanningOptionsEnabled && ExtraInformation.Rows.Count > 0)
       {
           DataRow option = OptionInformations.Rows.Count > 0 ? OptionInformations.Rows[0] : null;
           if (Request["type"] == "IPrange")
           { %>
            <tr style="float:left; width:100%;">
                <td class="scheduleDay"></td>
                <td>Ping Timeout: <%: option["PingTimeout"] %> seconds</td>
            </tr>


                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="noping" type="checkbox" <% if ((bool)option["DontPing"]) { %>checked="checked" <% } %>disabled="disabled"/></td>
                    <td><label for="noping">Don't Ping</label></td>
                </tr>
        
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="savepingdid" type="checkbox" <% if ((bool)option["SavePingedIP"]) { %>checked="checked" <% } %>disabled="disabled"/></td>
                    <td><label for="savepingdid">Save pinged IP</label></td>
                </tr>
            
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> <input id="nowindows" type="checkbox" <% if ((bool)option["IPIgnoreWindows"]) { %>checked="checked" <% } %>disabled="disabled"/></td> 
                    <td><label for="nowindows">Ignore Windows</label></td>
                </tr>
        
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="scannewwindowsonly" type="checkbox" <% if ((bool)option["IPIgnoreKnownWindows"]) { %>checked="checked" <% } %>disabled="disabled"/></td>
                    <td><label for="scannewwindowsonly">Scan New Windows Only</label></td>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="nossh" type="checkbox" <% if ((bool)option["NoSSH"]) { %>checked="checked" <% } %>disabled="disabled"/> </td>
                    <td><label for="nossh">No SSH</label></td>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SSH Port: <%: option["SSHPort"] %></td>
                </tr>
            
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SIP Port: <%: option["SIPPort"] %></td>
                </tr>
            <% }
           if (Request["type"] == "AssetGroup")
           { %>
                <tr>
                    <td class="scheduleDay"></td>
                    <% if ((bool)option["DNS"])
                       { %>
                        <td> <input type="checkbox" checked="checked" disabled="disabled"/> </td>
                        <td>Use DNS Name</td>
                    <% }
                       else
                       { %>
                        <td> <input type="checkbox" disabled="disabled"/></td>
                        <td>Use DNS Name</td>
                    <% } %>
                </tr>
            <% }
           if (Request["type"] == "ActiveScanning")
           {
               if (FeatureTogglesProvider.IsAdDomainScanningOptionsEnabled && ExtraInformation.Rows.Count > 0)
               { %>
                    <tr>
                        <td></td>
                        <td>Check Interval:</td>
                        <td><%: LS.Utils.FixDbNull<int>(ExtraInformation.Rows[0]["IntervalInSeconds"]) / 60 %> Min(s)</td>
                    </tr>

                    <tr>
                        <% TimeSpan minRescanTime = new TimeSpan(0, 0, LS.Utils.FixDbNull<int>(ExtraInformation.Rows[0]["MinRescanTimeInSeconds"])); %> 
                        <td></td>
                        <td>Min. Time:</td>
                        <td><%: minRescanTime.Hours %> Hour(s), <%: minRescanTime.Days %> Day(s)</td>
                    </tr>
                    <tr>
                        <% TimeSpan maxRescanTime = new TimeSpan(0, 0, LS.Utils.FixDbNull<int>(ExtraInformation.Rows[0]["MaxRescanTimeInSeconds"])); %> 
                        <td></td>
                        <td>Max. Time:</td>
                        <td><%: maxRescanTime.Hours %> Hour(s), <%: maxRescanTime.Days %> Day(s)</td>
                    </tr>
                <% }
               if (OptionInformations.Rows.Count > 0)
               {
                   foreach (DataRow ouRow in OptionInformations.Rows)
                   { %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <td> OU Filter:  </td>
                            <td><%: ouRow["OU"] %></td>
                        </tr>
                    <% }
               }
               if (SiteInformation.Rows.Count > 0)
               {
                   foreach (DataRow siteRow in SiteInformation.Rows)
                   { %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <td> Site Filter:  </td>
                            <td><%: siteRow["Sitename"] %></td>
                        </tr>
                    <% }
               }
           }
           if (Request["type"] == "azure" && OptionInformations.Rows.Count > 0)
           {
               foreach (DataRow filterRow in OptionInformations.Rows)
               {
                   if ((LS.Enums.AzureFilterType)filterRow["FilterType"] == LS.Enums.AzureFilterType.None)
                   {
                       if (OptionInformations.Rows.Count == 1)
                       { %>
                                        <tr style="height:28px;"><td>No Options Configured</td></tr>
                                        <% }
                   }
                   else
                   { %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <% string filterName = (LS.Enums.AzureFilterType)filterRow["FilterType"] == LS.Enums.AzureFilterType.ResourceGroup ? "Resource Group" : ((LS.Enums.AzureFilterType)filterRow["FilterType"]).ToString(); %>
                            <td><%: filterName %>: <%: filterRow["Filter"] %></td>
                        </tr>
                    <% }
               }
           }
       }
       else
       { %>
    <tr style="height:28px;"><td>No Options Configured</td></tr>
    <% }
   } %>
    </table>
  
</form>
