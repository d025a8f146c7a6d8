<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScanningTargets.aspx.cs" Inherits="Scanning_ScanningMethods_ScanningTargets" %> 

<script type="text/javascript">
    $(document).ready(function () {
        $('#scanningtargetfilter<%=selected%>').focus();
        if ($('#scanningtargetfilter<%=selected%>').get(0) != undefined) {
            if ($('#scanningtargetfilter<%=selected%>').get(0).setSelectionRange) {
                var len = $('#scanningtargetfilter<%=selected%>').val().length * 2;
                $('#scanningtargetfilter<%=selected%>').get(0).setSelectionRange(len, len);
            } else {
                $('#scanningtargetfilter<%=selected%>').val($('#scanningtargetfilter<%=selected%>').val());
            }
        }

        <%if (page > 0){%>$('.prevtargetpage').removeClass('notshown'); <%}else{%>$ ('.prevtargetpage').addClass('notshown');<% }%>
        $('.targetsshown').html('<%=(page * 100) + 1%> - <%=page * 100 + Targets.Rows.Count%> of <%=amount%> shown');
        <%if (amount > page * 100 + Targets.Rows.Count){%>$('.nexttargettpage').removeClass('notshown');<%}else{%>$('.nexttargettpage').addClass('notshown');<% }%><%if(amount < 101){%>
            $('.targetsshown').parent().hide();
        <%}else{ %>
            $('.targetsshown').parent().show();      
        <%} %>
    });
</script>
<table class="accessGroupTable main-table table table-hover datatable" style="display:table" id="details">
    <thead>
        <tr>
            <th title="Enabled status" style="width: 100px;">
                <select id="enabled" name="enabled" style="width:90px;">
                    <option value="-1" <%if (enabled == -1){%>selected="selected"<%}%>>All</option>
                    <option value="1" <%if (enabled == 1){%>selected="selected"<%}%>>Enabled</option>
                    <option value="0" <%if (enabled == 0){%>selected="selected"<%}%>>Disabled</option>
                </select>
            </th>
            <th title="Scanserver" width="16"></th>
            <th title="Unique Info" width="16"></th>
            <th title="Is Enabled" width="16"></th>
            <th title="Icon" width="16"></th>
            <th title="Name" width="120"></th>
            <th title="Value type">
                <select name="scanningfiltertype" id="scanningfiltertype">
                    <option value="7" <%if(type == 7){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/ou.gif" width="16" height="16"/>Active Directory Computer Path</option>
                    <option value="0" <%if(type == 0){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/domain.gif" width="16" height="16"/>Active Directory Domain</option>       
                    <option value="10" <%if(type == 10){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/event.png" width="16" height="16"/>Active Directory Path(Eventlog only)</option>
                    <option value="8" <%if(type == 8){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/user.png" width="16" height="16"/>Active Directory User/Group Path</option>
                    <option value="3" <%if(type == 3){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/tag_green.png" width="16" height="16"/>Asset Groups</option>
                    <option value="4" <%if(type == 4){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/hub_16.png" width="16" height="16"/>Asset Types</option>
                    <option value="11" <%if(type == 11){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/aws16.png" width="16" height="16"/>AWS Regions</option>
                    <option value="2" <%if(type == 2){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/network.gif" width="16" height="16"/>IP Ranges</option>
                    <option value="12" <%if(type == 12){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/office365_16.png" width="16" height="16"/>Office 365</option>
                    <option value="13" <%if(type == 13){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/azure16.png" width="16" height="16"/>Azure</option>
                    <option value="14" <%if(type == 14){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/intune16.png" width="16" height="16"/>Intune</option>
                    <option value="5" <%if(type == 5){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/report.png" width="16" height="16"/>Reports</option>
                    <option value="6" <%if(type == 6){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/cok.png" width="16" height="16"/>Windows Computers</option>
                    <option value="9" <%if(type == 9){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/event.png" width="16" height="16"/>Windows Computers (Eventlog only)</option>
                    <option value="1" <%if(type == 1){%>selected="selected"<%}%>><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>images/workgroup.png" width="16" height="16"/>Workgroups</option>
                </select>
            </th>
            <th><input type="text"  id="scanningtargetfilter3" class="filtercol" value="<%=System.Web.HttpUtility.HtmlEncode(target) %>" rel="3"/></th>
            <th width="150"><input type="text"  id="scanningtargetfilter4" class="filtercol" value="<%=System.Web.HttpUtility.HtmlEncode(description) %>" rel="4"/></th>
            <th></th>
            <th></th>
            <th></th>
            <th width="16"></th>
            <th width="16"></th>
            <th></th>  
        </tr>
    </thead>
    <tbody>  
        <%
            foreach (DataRow dr in Targets.Rows)
            {
                string AssGr = "";
                if (dr["Targettype"].ToString() == "3")
                {
                    AssGr = (!(bool)dr["Dynamic"] ? this.ResolveUrl("~/") + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + dr["AssetGroupID"] + "&title=Assets+in+" + dr["AssetGroup"].ToString().Replace(' ', '+') : this.ResolveUrl("~/") + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + dr["AssetGroupID"] + "&title=" + dr["AssetGroup"].ToString().Replace(' ', '+'));
                }
                %>
            <tr rel="<%=dr["Targettype"].ToString()%>" <% if(dr["Targettype"].ToString() == "3" || dr["Targettype"].ToString() == "4" || dr["Targettype"].ToString() == "5")
                                                                                        { %>class="assetgroups"<%}else if(dr["Targettype"].ToString() == "6"){%>class="computerscanning"<%} else if(dr["Targettype"].ToString() == "8"){%>class="eventlogscanning"<%}
                                                                           if (!LsLicense.HasAccessToFeatures()){
                                                                               if (dr["Targettype"].ToString() == "11" || dr["Targettype"].ToString() == "12" || dr["Targettype"].ToString() == "13" || dr["Targettype"].ToString() == "14"){                                                                               
                                                                                   %>style="background-color: #B5CCD6;"<%} }
                                                                        %>>
                <%switch (dr["Targettype"].ToString())
                  {
                        case "0":
                        { %>
                            <td class="lock activescanningnow scannowtd" width="100">
                                <%if (ConvertBoolean(dr["ScanNow"].ToString()))
                                  {%>
                                    <span class="lastScan" >In scanning queue</span>
                                <%}
                                  else { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=1&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["Domainname"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Domainname"].ToString())) %>|||<%= System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Netbiosname"].ToString())) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled activescanningenabled" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %>  /></td>
                            <td class="lock" ><img src="<%=LS.General.PathPrefix()%>images/domain.gif" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets" ><%= System.Web.HttpUtility.HtmlEncode(dr["Domainname"].ToString())%> (<%= System.Web.HttpUtility.HtmlEncode(dr["Netbiosname"].ToString().ToUpperInvariant())%>)</td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString())%></td>
                            <td class="lock">Active scanning</td>
                            <td class="lock" style="height:100%; *width:250px;"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=ActiveScanning&amp;servername=<%= System.Web.HttpUtility.UrlEncode(Scanserver)%>&amp;Domain=<%=System.Web.HttpUtility.HtmlEncode(dr["Domainname"].ToString())%>|||<%=System.Web.HttpUtility.HtmlEncode(dr["Netbiosname"].ToString())%>" class="ShowIPOptions showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options</a></td>
                            <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%if (dr["lastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["lastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["lastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=1&UniqueInfo=<%=  System.Web.HttpUtility.UrlEncode(dr["Domainname"].ToString())  %>|||<%= System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Netbiosname"].ToString())) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "1":
                        { %>
                            <td class="lock workgroupnow scannowtd" >
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=2&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["Workgroup"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["Workgroup"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled workgroupscanningenabled" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %>  /></td>
                            <td><img src="<%=LS.General.PathPrefix()%>images/workgroup.png" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Workgroup"].ToString())%></td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString())%></td>
                            <td class="lock">Autoscan</td>
                            <td class="lock"></td>
                            <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%if (dr["lastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["lastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["lastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=2&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["Workgroup"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "2":
                        { %>
                            <td class="lock iprangenow scannowtd" >
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["IprangeID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["Ipstart"].ToString()) %>-<%= System.Web.HttpUtility.HtmlEncode(dr["Ipend"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled iprangescanningenabled" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %>/></td>
                            <td><img src="<%=LS.General.PathPrefix()%>images/network.gif" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets" ><%if (dr["color"].ToString() == "#FF0000"){%><span class="backgrcolor" style="color:#FF0000;float:left;"><%}%><%= System.Web.HttpUtility.HtmlEncode(dr["Ipstart"].ToString()) %> - <%= System.Web.HttpUtility.HtmlEncode(dr["Ipend"].ToString()) %><%if (dr["color"].ToString() == "#FF0000"){%></span><img align="absmiddle" class="infoImageBalloon" style="cursor: help;float:right;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="10" height="10" rel="EEstimate scanning time is <%=System.Web.HttpUtility.HtmlEncode(dr["scantime"])%>"/> <%}%></td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;" ><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange&amp;servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>&amp;IprangeID=<%= System.Web.HttpUtility.HtmlEncode(dr["IprangeID"].ToString()) %>" class="ShowIPSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></td>
                            <td class="lock" style="height:100%; *width:250px;"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=IPrange&amp;servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>&amp;IprangeID=<%= System.Web.HttpUtility.HtmlEncode(dr["IprangeID"].ToString()) %>" class="ShowIPOptions showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options</a></td>
                            <td class="lock lastscanned"><span class="lastScan"><%if (dr["LastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=3&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["Ipstart"].ToString()) %>-<%= System.Web.HttpUtility.HtmlEncode(dr["Ipend"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "3":
                        { %>
                            <td class="lock assetgroupnow scannowtd" >
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=4&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>  
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo" ><%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString())%></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled assetgroupscanningenabled" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %>/></td>
                            <td ><img src="<%=LS.General.PathPrefix()%>images/tag_green.png" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><a class="groupLink" id="groupLink<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" href="<%=System.Web.HttpUtility.HtmlEncode(AssGr)%>"><%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroup"].ToString())%></a></td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString())%></td>
                            <td class="lock" style="height:100%; "><span class="lock" ><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString())%>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                            <td class="lock" style="height:100%; *width:250px;"><span class="lock" ><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" class="ShowAssetGroupOptions showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options</a></span></td>
                            <td class="lock lastscanned"><span class="lastScan"><%if (dr["LastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=4&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "4":
                        { %>
                            <td class="lock assettypenow scannowtd" >
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=5&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo" ><%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %></td>  
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled assettypescanningenabled" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %>/></td>
                            <td ><img src="<%=LS.General.PathPrefix()%>images/<%= System.Web.HttpUtility.HtmlEncode(dr["Icon"].ToString())%>" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString())%></td>
                            <td class="lock Targets"><a class="typeLink" id="typeLink<%= System.Web.HttpUtility.HtmlEncode(dr["AssetType"].ToString()) %>" href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50getdevicebytype&title=All+<%= System.Web.HttpUtility.HtmlEncode(dr["AssetTypename"].ToString().Replace(' ', '+')) %>+assets&@devicetype=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetType"].ToString())%>"><%= System.Web.HttpUtility.HtmlEncode(dr["AssetTypename"].ToString())%></a></td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;"><span class="lock" ><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                            <td class="lock" style="height:100%; *width:250px;"><span class="lock" ><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" class="ShowAssetGroupOptions showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options</a></span></td>
                            <td class="lock lastscanned"><span class="lastScan"><%if (dr["LastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=5&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "5":
                        { %>
                                <td class="lock assetreportnow scannowtd" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                      { %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=6&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                                </td>
                                <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                                <td class="dummy uniInfo" axis="UniqueInfo" ><%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %></td>
                                <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled assetreportscanningenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %>/></td>
                                <td ><img src="<%=LS.General.PathPrefix()%>images/report.png" width="16" height="16" /></td>
                                <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                                <td class="lock Targets"><a class="reportLink" id="reportLink<%= System.Web.HttpUtility.HtmlEncode(dr["Report"].ToString()) %>" href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=<%=System.Web.HttpUtility.HtmlEncode(dr["Report"].ToString())%>&title=<%= System.Web.HttpUtility.HtmlEncode(dr["ReportTitle"].ToString().Replace(' ', '+')) %>"><%= System.Web.HttpUtility.HtmlEncode(dr["ReportTitle"].ToString()) %></a></td>
                                <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                                <td class="lock" style="height:100%;"><span class="lock"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                                <td class="lock" style="height:100%; *width:250px;"><span class="lock"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;AssetGroupID=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupID"].ToString()) %>" class="ShowAssetGroupOptions showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options</a></span></td>
                                <td class="lock lastscanned"><span class="lastScan"><%if (dr["LastScanned"] != System.DBNull.Value){%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}%></span></td>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=6&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["AssetGroupScanID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "6":
                        case "7":
                        {
                            if(dr["Scantype"].ToString() == "1")
                            { %>
                                <td class="lock windowscomputernow scannowtd" >
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=7&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>
                                    </td>
                            <%}
                            else
                            {%> 
                                <td class="lock adcomputerpathnow scannowtd" >  
                                <%if (ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%}
                                  else { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=8&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%} %>
                                </td>
                            <%} %>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo" ><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled <%= System.Web.HttpUtility.HtmlEncode(dr["Scantype"].ToString() == "1" ? "windowscomputerscanningenabled" : "adcomputerpathscanningenabled") %>" name="chkEnabled" <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                            <td ><img src="<%=LS.General.PathPrefix()%>images/<%= dr["Scantype"].ToString() == "1" ? "cok.png": "ou.gif" %>" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Scantarget"].ToString())%> (<%= System.Web.HttpUtility.HtmlEncode(dr["Netbiosname"].ToString().ToUpperInvariant()) %>)</td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;"><span class="lock"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=Adsischedule&amp;at=1&amp;ScheduleID=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"])%>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                            <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try{%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span></td>
                            <%if(dr["Scantype"].ToString() == "1"){%>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=7&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <%}
                                else
                                {%>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=8&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <%} %>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "8":
                        { %>
                            <td class="lock aduserpathnow scannowtd userscanning" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                      { %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=9&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo " axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled aduserpathscanningenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                            <td><img src="<%=LS.General.PathPrefix()%>images/user.png" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Scantarget"].ToString())%> (<%= System.Web.HttpUtility.HtmlEncode(dr["Netbiosname"].ToString().ToUpperInvariant()) %>)</td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;"><span class="lock"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=userschedule&amp;at=1&amp;ScheduleID=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"]) %>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                            <td class="lock">&nbsp;</td>
                            <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try{%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span></td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=9&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "10":
                        case "9":
                        {
                            if(dr["Scantype"].ToString() == "1"){ %>
                                <td class="lock eventlogcomputernow scannowtd" >  
                                <%if (!ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=11&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%}
                                  else { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%} %>
                                    </td>
                            <%}
                            else
                            {%> 
                                <td class="lock eventlogadpathnow scannowtd" >
                                <%if (ConvertBoolean(dr["ScanNow"].ToString()))
                                  { %>
                                    <span class="lastScan" >In scanning queue</span>
                                <%}
                                  else { %>
                                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=11&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                <%} %>
                                </td>
                            <%} %>
              
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo" ><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled <%= System.Web.HttpUtility.HtmlEncode(dr["Scantype"].ToString() == "1" ? "eventlogcomputerscanningenabled" : "eventlogadpathscanningenabled") %>" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                            <td><img src="<%=LS.General.PathPrefix()%>images/event.png" width="16" height="16" /></td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Scantarget"].ToString())%> (<%= System.Web.HttpUtility.HtmlEncode(dr["Netbiosname"].ToString().ToUpperInvariant()) %>)</td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;"><span class="lock"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=EventlogScan&amp;at=1&amp;ScheduleID=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"])%>" class="ShowAssetGroupSchedule showdetails"><img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule</a></span></td>
                            <td class="lock">&nbsp;</td>
                            <td class="lock lastscanned"><span class="lastScan"><%try{%><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span></td>
                            <%if(dr["Scantype"].ToString() == "1"){%>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=10&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <%}
                                else
                                {%>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=11&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <%} %>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "11":
                            {%>
                            <td class="lock scannowtd" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString())){ %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=12&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                            </td>
                            <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                            <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                            <td class="awsicon">
                                <img src="<%=LS.General.PathPrefix()%>images/<%= System.Web.HttpUtility.HtmlEncode(dr["Icon"]) %>" width="16" height="16" />
                            </td>
                            <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                            <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Scantarget"].ToString()) %></td>
                            <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                            <td class="lock" style="height:100%;"><span class="lock">
                                <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=awsregion&amp;at=1&amp;scanningregionid=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"]) %>" class="ShowAwsSchedule showdetails">
                                    <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule
                                </a>
                            </td>
                            <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try { %><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span>
                            </td>
                            <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=12&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                            <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                        <%} break;
                        case "12":
                            {%>
                                <td class="lock scannowtd" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString())){ %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=13&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                                </td>
                                <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                                <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                                <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                                <td>
                                    <img src="<%=LS.General.PathPrefix()%>images/office365_16.png" width="16" height="16" />
                                </td>
                                <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                                <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["Scantarget"].ToString()) %></td>
                                <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                                <td class="lock" style="height:100%;"><span class="lock">
                                    <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=office365&amp;at=1&amp;scanningtargetid=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"]) %>" class="ShowOffice365Schedule showdetails">
                                        <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule
                                    </a>
                                </td>
                                <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try { %><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span>
                                </td>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=13&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                            <%} break;
                        case "13":
                            {%>
                                <td class="lock scannowtd" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString())){ %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=14&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                                </td>
                                <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                                <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %></td>
                                <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                                <td>
                                    <img src="<%=LS.General.PathPrefix()%>images/azure16.png" width="16" height="16" />
                                </td>
                                <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                                <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["ScanTarget"].ToString()) %></td>
                                <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                                <td class="lock" style="height:100%;">
                                    <span class="lock">
                                        <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=azure&amp;at=1&amp;targetId=<%= System.Web.HttpUtility.HtmlEncode(dr["TargetId"]) %>" class="ShowAzureSchedule showdetails">
                                            <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule
                                        </a>
                                        <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=azure&amp;targetId=<%=System.Web.HttpUtility.HtmlEncode(dr["TargetId"])%>" class="ShowTargetOptions">
                                            <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options
                                        </a>
                                        
                                </td>
                                <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try { %><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span>
                                </td>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=14&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                            <%} break;
                        case "14":
                            {%>
                                <td class="lock scannowtd" >
                                    <%if (!ConvertBoolean(dr["ScanNow"].ToString())){ %>
                                        <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=15&amp;UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["ScheduleID"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" <%=ConvertDisabled(dr["Enabled"].ToString())%>><img src="<%=LS.General.PathPrefix()%>images/scannow.png" width="10" height="10" />Scan now</a>
                                    <%}
                                      else { %>
                                        <span class="lastScan" >In scanning queue</span>
                                    <%} %>
                                </td>
                                <td class="dummy" axis="ScanServer" ><%= System.Web.HttpUtility.HtmlEncode(Scanserver) %></td>
                                <td class="dummy uniInfo" axis="UniqueInfo"><%= System.Web.HttpUtility.HtmlEncode(dr["TargetId"].ToString()) %></td>
                                <td style="text-align: center"><input title="Enabled" type="checkbox" class="checkenabled" name="chkEnabled"  <%=ConvertChecked(dr["Enabled"].ToString()) %> /></td>
                                <td>
                                    <img src="<%=LS.General.PathPrefix()%>images/intune16.png" width="16" height="16" />
                                </td>
                                <td class="lock" axis="TargetName"><%= System.Web.HttpUtility.HtmlEncode(dr["stnm"].ToString()) %></td>
                                <td class="lock Targets"><%= System.Web.HttpUtility.HtmlEncode(dr["ScanTarget"].ToString()) %></td>
                                <td class="lock Description"><%= System.Web.HttpUtility.HtmlEncode(dr["Description"].ToString()) %></td>
                                <td class="lock" style="height:100%;">
                                    <span class="lock">
                                        <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowSchedule.aspx?type=intune&amp;at=1&amp;targetId=<%= System.Web.HttpUtility.HtmlEncode(dr["TargetId"]) %>" class="ShowIntuneSchedule showdetails">
                                            <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show schedule
                                        </a>
                                        <a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ShowOptions.aspx?type=intune&amp;targetId=<%=System.Web.HttpUtility.HtmlEncode(dr["TargetId"])%>" class="ShowTargetOptions">
                                            <img width="9" height="9" src="<%=LS.General.PathPrefix()%>images/expand.gif" style="padding-top:1px"/>&nbsp;Show options
                                        </a></td>
                                <td class="lock lastscanned"><span class="lastScan" <%if (dr["ErrorText"].ToString() != ""){%>style="color:red;"<%}%>><%try { %><%= System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm"))%><%}catch{}%></span>
                                </td>
                                <td style="text-align: center;" class="editlinkrenew"><a href="<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=15&UniqueInfo=<%= System.Web.HttpUtility.HtmlEncode(dr["TargetId"].ToString()) %>&amp;Servername=<%=System.Web.HttpUtility.UrlEncode(Scanserver)%>" class="actEditScanTarget" class="table-action-editlink AddForm"><img src="<%=LS.General.PathPrefix()%>images/edit.png" /></a></td>
                                <td style="text-align: center;"><a class="actDelScanTarget" href="#" rel="actDelScanTarget" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>
                            <%} break;
                }%>
                <td class="lock errortext" style="color:red;padding: 0;"><%if (dr["ErrorText"].ToString() != ""){%><%= System.Web.HttpUtility.HtmlEncode(dr["ErrorText"].ToString()) %> <%}%></td>
            </tr>
        <%}%>
    </tbody>
</table>
