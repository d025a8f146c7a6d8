<%@ Page Language="C#" AutoEventWireup="true" CodeFile="WarningsFeaturesInfo.aspx.cs" Inherits="MainMaster_WarningsFeaturesInfo" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.Extensions" %>
<% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin) && !ViewModel.License.HasAccessToFeatures() || (LS.User.Current().IsBrowserDeprecated || ViewModel.ShowNewFeatures || ViewModel.LocalInstallationNotifications.Any()))
   { %>
<div style="display: inline-block; margin-top: 4px; margin-right: 10px; <% if (ViewModel.TotalCount == 0) { %>width: 20px; <% } else if (ViewModel.TotalCount < 10) { %>width: 38px; <% } else { %>width: 43px; <% } %>" id="licensewarnings">
    <a href="#" class="warningsFeaturesInfo">
        <img src="<%= LS.General.PathPrefix() %>images/warning.png" align="absbottom" alt="" width="16" height="16" alt="warningsFeaturesInfo" />
        <span class="licenseWarningCount" <% if (ViewModel.TotalCount == 0) { %>style="display: none;"
            <% } %>><%= ViewModel.TotalCount > 0 ? ViewModel.TotalCount.ToString() : "" %></span>
    </a>

    <div style="display: none; min-width: 380px; border-radius: 5px; background-color: #f2f2f2;" id="licensewarningsdiv">
        <p class="rightmenuitemarrow" style="background-image: url(<%= LS.General.PathPrefix() %>images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: 28px; *top: 55px; right: 257px; padding: 0px; margin: 0px; border: none;"></p>
        <%
            int rowCount = 0;
            int iconSize = 30;
        %>
        <div style="max-height: 600px; overflow-y: auto; overflow-x: hidden;">
            <% if (ViewModel.ShowNewFeatures || ViewModel.LocalInstallationNotifications.Count > 0)
               { %>
                <article id="menuFeatureInfos">
                    <% for (int i = 0; i < ViewModel.NewFeatures.Count; i++)
                       {
                           var feature = ViewModel.NewFeatures[i];
                           if (ViewModel.License.HasAccessToFeatures() || !feature.IsGated)
                           {
                               if (i == 0 || !string.Equals(feature.Version, ViewModel.NewFeatures[i - 1].Version))
                               { %>
                            <table id="newFeatureTitle<%: feature.Version %>" style="display: block; width: 100%; background-color: #ffffff;">
                                <tr>
                                    <td style="display: block;">
                                        <p style="float: left; border: none;">New features in <%: feature.Version %> </p>
                                    </td>
                                </tr>
                            </table>
                        <%     }
                           } %>
                        <table id="newfeaturetable<%: feature.FeatureId %>" style="width: 100%; border-spacing: 5px; border-collapse: separate">
                            <tr>
                                <td class="NotificationBorderInfo">
                                    <table style="width: 100%">
                                        <tr id="newfeaturedetails">
                                            <td style="padding-top: 10px; padding-bottom: 10px">
                                                <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: feature.Icon %>" width="<%: iconSize %>" height="<%: iconSize %>" />
                                            </td>
                                            <td style="vertical-align: middle;">
                                                <dl>
                                                    <dd class="notificationTitle">
                                                        <strong><%: feature.Name %></strong>
                                                    </dd>
                                                </dl>
                                            </td>
                                            <td style="vertical-align: middle;" class="stoppropagation">
                                                <div class="closeFeatureInfo" data-featureid="<%: feature.FeatureId %>" data-version="<%: feature.Version %>">
                                                    <img alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png" width="10" height="10" align="absmiddle" title="Dismiss">
                                                </div>
                                            </td>
                                        </tr>
                                        <% if (!string.IsNullOrWhiteSpace(feature.Link) || !string.IsNullOrWhiteSpace(feature.MenuLink))
                                           { %>
                                            <tr id="newfeaturelinks">
                                                <td colspan="3">
                                                    <table>
                                                        <tr>
                                                            <% if (!string.IsNullOrWhiteSpace(feature.MenuLink))
                                                               { %>
                                                                <td><a href="<%= LS.General.PathPrefix() %><%: feature.MenuLink %>" target="_blank" class="btn"><b>View config</b></a></td>
                                                            <% }
                                                               if (!string.IsNullOrWhiteSpace(feature.Link))
                                                               { %>
                                                                <td><a href="<%: feature.Link %>?data=<%: ViewModel.FeatureWarningQuerystring %>" target="_blank" class="btn"><b>More info</b></a></td>
                                                            <% } %>
                                                            <td style="width: 100%">&nbsp;</td>
                                                        </tr>
                                                    </table>
                                                </td>
                                            </tr>
                                        <% } %>
                                    </table>
                                </td>
                            </tr>
                        </table>
                    <% }
               }

               if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Installation))
               { %>
                <table id="installationStatusTitle" style="display: block; width: 100%; background-color: #ffffff;">
                    <tr>
                        <td style="display: block;">
                            <p style="float: left; border: none;"><%= EnumExtension.GetDescription(LS.Enums.Notification.Category.Installation) %> </p>
                        </td>
                    </tr>
                </table>


                <% if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Error)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Warning)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Installation && x.Criticality == LS.Enums.Notification.Criticality.Information)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
               }

               if (!ViewModel.License.HasAccessToFeatures())
               { %>
                <table id="disabledFeaturesTitle" style="border-collapse: collapse; width: 100%; background-color: #ffffff;">
                    <tbody>
                        <tr>
                            <td id="gatingWarningHeader" colspan="3" <% if (ViewModel.ShowNewFeatures) { %>style="border-top: solid 3px lightgrey;"
                                <% } %>>
                                <p style="float: left; border: none;">Features disabled</p>
                            </td>
                        </tr>
                        <% foreach (string[] gatedFeature in ViewModel.GatedFeatures.OrderBy(x => x[1]))
                           { %>
                        <table id="featureDisabledTable" style="width: 100%; border-spacing: 5px; border-collapse: separate">
                            <tr>
                                <td class="NotificationBorderWarning">
                                    <table style="width: 100%">
                                        <tr id="gatedfeaturedetails">
                                            <td style="vertical-align: middle; padding-top: 10px; padding-bottom: 10px">
                                                <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: gatedFeature[0] %>" width="<%: iconSize %>" height="<%: iconSize %>" />
                                            </td>
                                            <td style="vertical-align: middle;">
                                                <dl>
                                                    <dd class="notificationTitle">
                                                        <strong><%: gatedFeature[1] %></strong>
                                                    </dd>
                                                </dl>
                                            </td>
                                            <td></td>
                                        </tr>
                                        <tr id="gatedfeaturelinks">
                                            <td colspan="3">
                                                <table>
                                                    <tr>
                                                        <td>
                                                            <table>
                                                                <tr>
                                                                    <td><a href="https://www.vendor.example/<%: gatedFeature[2] %>/?data=<%: ViewModel.FeatureWarningQuerystring %>" target="_blank" class="btn"><b>Enable</b></a></td>
                                                                </tr>
                                                            </table>
                                                        </td>
                                                    </tr>
                                                </table>
                                            </td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>

                        <%     rowCount++;
                           } %>
                    </tbody>
                </table>
                <% }

               if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.License))
               {
                   if (ViewModel.License.HasAccessToFeatures())
                   { %>
                <table id="installationStatusTitle" style="display: block; width: 100%; background-color: #ffffff;">
                    <tr>
                        <td style="display: block;">
                            <p style="float: left; border: none;"><%= EnumExtension.GetDescription(LS.Enums.Notification.Category.License) %> </p>
                        </td>
                    </tr>
                </table>
                <% }
                   if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.License && x.Criticality == LS.Enums.Notification.Criticality.Error)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.License && x.Criticality == LS.Enums.Notification.Criticality.Warning)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.License && x.Criticality == LS.Enums.Notification.Criticality.Information)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
               }

               if (LS.User.Current().IsBrowserDeprecated)
               { %>
                <table style="border-collapse: collapse; width: 100%;">
                    <tbody>
                        <tr>
                            <td id="above95percentWarningHeader" colspan="3" <% if (ViewModel.ShowNewFeatures) { %>style="border-top: solid 3px lightgrey;"
                                <% } %>>
                                <p style="float: left; border: none;">Licensing</p>
                            </td>
                        </tr>
                        <tr <% if (rowCount % 2 == 0) { %>style="background-color: #f2f2f2;"
                            <% } %>>
                            <td>
                                <img alt="" src="<%= LS.General.PathPrefix() %>images/Unsupported.png" width="<%: iconSize %>" height="<%: iconSize %>" />
                            </td>
                            <td>
                                <div style="margin: 5px 0px 5px 5px;">
                                    Your web browser is unsupported.<br />
                                    Use one of these browsers instead to enjoy Ralvorix at its full potential:
                                               
                                    <br />
                                    <b>Internet Explorer 11</b>, <b>Firefox</b> or <b>Chrome</b>.
                                   
                                </div>
                            </td>
                        </tr>
                    </tbody>
                </table>
                <% }

               if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Scanning))
               { %>
                <table id="installationStatusTitle" style="display: block; width: 100%; background-color: #ffffff;">
                    <tr>
                        <td style="display: block;">
                            <p style="float: left; border: none;"><%= EnumExtension.GetDescription(LS.Enums.Notification.Category.Scanning) %> </p>
                        </td>
                    </tr>
                </table>

                <% if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Scanning && x.Criticality == LS.Enums.Notification.Criticality.Error)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Scanning && x.Criticality == LS.Enums.Notification.Criticality.Warning)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Scanning && x.Criticality == LS.Enums.Notification.Criticality.Information)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
               }

               if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Database))
               { %>
                <table id="installationStatusTitle" style="display: block; width: 100%; background-color: #ffffff;">
                    <tr>
                        <td style="display: block;">
                            <p style="float: left; border: none;"><%= EnumExtension.GetDescription(LS.Enums.Notification.Category.Database) %> </p>
                        </td>
                    </tr>
                </table>

                <% if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Database && x.Criticality == LS.Enums.Notification.Criticality.Error)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Database && x.Criticality == LS.Enums.Notification.Criticality.Warning)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Database && x.Criticality == LS.Enums.Notification.Criticality.Information)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
               }

               if (ViewModel.LocalInstallationNotifications.Any(x => x.Category == LS.Enums.Notification.Category.Information))
               { %>
                <table id="installationStatusTitle" style="display: block; width: 100%; background-color: #ffffff;">
                    <tr>
                        <td style="display: block;">
                            <p style="float: left; border: none;"><%= EnumExtension.GetDescription(LS.Enums.Notification.Category.Information) %> </p>
                        </td>
                    </tr>
                </table>

                <% if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Information && (x.Criticality == LS.Enums.Notification.Criticality.Error || x.Criticality == LS.Enums.Notification.Criticality.Warning))
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
                   if (ViewModel.LocalInstallationNotifications.Any())
                   {
                       foreach (LocalInstallationNotification notification in ViewModel.LocalInstallationNotifications
                           .Where(x => x.Category == LS.Enums.Notification.Category.Information && x.Criticality == LS.Enums.Notification.Criticality.Information)
                           .OrderBy(x => x.Title))
                       {
                           Session["localInstallationNotification"] = notification;
                           Server.Execute(LS.General.PathPrefix() + "MainMaster/LocalInstallationNotificationsInfo.aspx");
                       }
                   }
               } %>
            </article>
        </div>
    </div>
</div>
<% } %>
