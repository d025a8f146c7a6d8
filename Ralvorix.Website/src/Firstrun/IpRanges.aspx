<%@ Page Language="C#" CodeFile="IpRanges.aspx.cs" Inherits="Firstrun_IpRanges" %>

<div id="firstrunInterfaces" class="firstrunTopic" style="display: none;">
    <h3>Which IP ranges would you like to scan?</h3>
    <div>
        <table style="margin-left: 30px;">
            <tr>
                <td>
                    <input type="checkbox" id="cbAssetRadarEnabled" name="cbAssetRadarEnabled" class="cbAssetRadarEnabled" <%= NetworkInterfaces.Count > 0 ? "checked=\"checked\"" : ""%>/> 
                </td>
                <td>
                    <label for="cbAssetRadarEnabled" style="cursor: pointer;">Enable Asset Radar (recommended)</label>
                    <img class="infoType popup" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||The Asset Radar captures network traffic on all of your scanning server's network interfaces. Assets found within this traffic are added to Ralvorix." />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="cbScanIP" name="cbScanIP" class="cbScanIP" <%= NetworkInterfaces.Count > 0 ? "checked=\"checked\"" : ""%>/> 
                </td>
                <td>
                    <label for="cbScanIP" style="cursor: pointer;">Enable IP range scanning (recommended)</label>
                    <img class="infoType popup" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||IP range scanning scans the IP ranges you've selected below. Assets found within these ranges are added to Ralvorix." />
                </td>
            </tr>
        </table>

        <ul id="interfacesTiles" class="firstrunTiles">
            <% foreach (var nic in NetworkInterfaces)
               { %>
                <li class="selected">
                    <div class="interfaceImage">
                        <img alt="" src="<%=LS.General.PathPrefix()%>images/server32.png" width="32" height="32"/>
                    </div>
                    <div title="<%: nic.Name %>" class="interfaceName">
                        <center><%: nic.Name %></center>
                    </div>
                    <table>
                            <tr>
                                <td colspan="2">
                                    <table>
                                        <tr>
                                            <td><label>Start:</label></td>
                                            <td>
                                                <input type="text" id="txtIPStart<%: nic.InterfaceId %>" name="txtIPStart<%: nic.InterfaceId %>" value="<%: nic.IpStart %>" class="stylish startipwizard"/>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td><label>End:</label></td>
                                            <td>
                                                <input type="text" id="txtIPEnd<%: nic.InterfaceId %>" name="txtIPEnd<%: nic.InterfaceId %>" value="<%: nic.IpEnd %>" class="stylish endipwizard"/>
                                            </td>
                                        </tr>
                                    </table>
                                </td> 
                            </tr>
                    </table>
                    <input type="checkbox" id="firstrunInterface<%: nic.InterfaceId %>" name="firstrunInterface<%: nic.InterfaceId %>" class="firstrunInterfaceBox check-box-input"/>
                    <label for="firstrunInterface<%: nic.InterfaceId %>" class="check-box"></label> 
                </li>
            <% } %>
        </ul>
    </div>
</div>
