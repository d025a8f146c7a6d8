<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TopBar.aspx.cs" Inherits="MainMaster_TopBar" EnableViewState="false" %>

<link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/design-tokens.css?<%: LS.General.GetWebversion(false) %>" />
<link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/TopBar.css?<%: LS.General.GetWebversion(false) %>" />

<div id="TopBar" style="height: <%: LS.General.GetMenuHeight() %>px;">
    <div id="Frame463">
        <div id="Header">
            <div id="Frame1">
                <div id="Logo">
                    <a href="<%= LS.General.PathPrefix() %>Default.aspx"><img src="<%= LS.General.PathPrefix() %>images/logo.png" alt="" width="165" height="38" border="0"></a>
                </div>
                <div id="MenuVersion">v. <%: Application["webversion"].ToString() %></div>
                <div id="TrialMessage">
                    <% if (!string.IsNullOrEmpty(ViewModel.LicenseText)) { %>
                        <table>
                            <tbody>
                                <tr>
                                    <td>&nbsp;&nbsp;<%: ViewModel.LicenseText %></td>
                                    <td><img src="<%= LS.General.PathPrefix() %>images/<%: ViewModel.Icon %>" alt="" width="12" height="12" align="absbottom"/></td>
                                    <td><a href="<%: ViewModel.LicenseActionLink %>" target="_blank"><%: ViewModel.LicenseActionText %></a></td>
                                </tr>
                            </tbody>
                        </table>
                        <div id="LicensePopup">
                            <div><%: ViewModel.LicenseMessage %></div>
                            <br class="clear"/>
                            <a href="<%: string.IsNullOrEmpty(ViewModel.LicenseButtonLink) ? ViewModel.LicenseActionLink : ViewModel.LicenseButtonLink %>" target="_blank">
                                <%: string.IsNullOrEmpty(ViewModel.LicenseButtonText) ? ViewModel.LicenseActionText + " your license" : ViewModel.LicenseButtonText %>
                            </a>
                        </div>
                    <% } %>
                </div>
            </div>
            <div id="Frame9">
                <div id="SearchAndButton">
                    <form name="formc" id="formc" method="get" action="<%= LS.General.PathPrefix() %>goto.aspx" onsubmit="return allowpost();" style="margin: 0px;">
                        <div class="hidem">
                            <div>     
                                <input type="text" id="q" name="q" autocomplete="off" placeholder="Search..." style="background: #ffffff url('<%= LS.General.PathPrefix() %>images/search12.png') no-repeat scroll left 10px center;"/>
                                <script type="text/javascript">
                                    var param = {
                                        script: function (input) {
                    
                                            return "<%= LS.General.PathPrefix() %>autosuggest.aspx?q=" + document.getElementById('q').value;
                                        },
                                        callback: function (sel) {
                                            if (sel != null) {
                                                $("input[name=t]").val(sel.t);
                                                $("input[name=i]").val(sel.i);
                                                $("input[name=s]").val(sel.s);
                                                $("input[name=l]").val(sel.l);
                                                $("input[name=e]").val(sel.e);
                                            }
                                            else {
                                                $("input[name=t]").val('');
                                                $("input[name=i]").val('');
                                                $("input[name=s]").val('');
                                                $("input[name=l]").val('');
                                                $("input[name=e]").val('');
                                            }
                                        },
                                        imageBase: ""
                                    };
                                    var as_xml = new hainraja.ajlist('q', param);
                                </script>
                                <input name="item" type="hidden" value="quicksearch" />
                                <input type="hidden" name="t" />
                                <input type="hidden" name="i" />
                                <input type="hidden" name="s" />
                                <input type="hidden" name="l" />
                                <input type="hidden" name="e" />
                            </div>
                        </div>
                    </form>
                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration) && Ralvorix.FeatureToggles.FeatureToggle.ImproveLinkToCloud.IsEnabled) { %>
                        <div id="CloudLinkButton">
                            <% if (ViewModel.HasCloudConfig) { %>
                                <a class="menu__linktocloud menu__linktocloud--linked" href="<%= LS.General.PathPrefix() %>Configuration/<%: "LinkWithCloudSite" %>">
                                    <img alt="" src="<%= LS.General.PathPrefix() %>images/sync-cloud.png" width="16" height="16"/>
                                    <span><%: LS.Utility.Constants.CloudPlatformMenuOverviewItem %></span>
                                </a>
                                <div class="menu__infoicon popup" rel="cup||<%= LS.General.PathPrefix() %>configuration/LinkWithCloudSite/CloudOverview.aspx">
                                    <img style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unkown16-white.png" width="16" height="16">
                                </div>
                            <% } else { %>
                                <a class="menu__linktocloud" href="<%= LS.General.PathPrefix() %>Configuration/<%: "LinkWithCloudSite" %>">
                                    <img alt="" src="<%= LS.General.PathPrefix() %>images/sync-cloud.png" width="16" height="16"/>
                                    <span><%: LS.Utility.Constants.CloudPlatformMenuItem %></span>
                                </a>
                                <div class="menu__infoicon popup" rel="hpt||<%: 9 %>">
                                    <img style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unkown16-white.png" width="16" height="16">
                                </div>
                            <% } %>
                        </div>
                    <% } %>
                </div>
                <div id="Frame8">
                    <div id="BarTool">
                        <% Server.Execute(LS.General.PathPrefix() + "MainMaster/MenuNotifications.aspx"); %>
                    </div>
                    <a id="userdetails" href="#" data-cy="userdetails">
                        <img src="<%= LS.General.PathPrefix() %>Thumbnail.aspx?user=<%= System.Web.HttpUtility.UrlEncode(LS.User.Current().UserName) %>&amp;domain=<%= System.Web.HttpUtility.UrlEncode(LS.User.Current().UserDomain) %>&amp;size=22&amp;<%= LS.WS.HelpdeskActions.GetUserImageVersion(LS.User.Current().UserId.ToString(), LS.User.Current().UserDomain, LS.User.Current().UserName) %>" width="22" height="22" class="avatar" style="float: left;"/>
                    </a>
                    <div id="userdetailsdiv" style="display: none; top: 55px;"></div>
                </div>
            </div>
        </div>
        <div id="NavBar">
            <% Server.Execute(LS.General.PathPrefix() + "MainMaster/NavBar.aspx"); %>
        </div>
    </div>
    <div id="Horizontal-devider"></div>
</div>
