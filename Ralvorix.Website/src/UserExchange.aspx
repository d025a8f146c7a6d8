<%@ Page Language="C#" CodeFile="UserExchange.aspx.cs" Inherits="UserExchange" AutoEventWireup="true" %>
<%@ Import Namespace = "System.Web" %>
<%@ Import Namespace = "System.Collections" %>
<%@ Import Namespace = "System.Linq" %>
<%@ Import Namespace = "System.Reflection" %>
<%@ Import Namespace = "LS.Controllers" %>
<%@ Import Namespace = "LS.Enums" %>
<%@ Import Namespace = "LS.Models.Exchange" %>
<%@ Import Namespace = "System.Collections.Generic" %>

<% if (!((LS.License)(CacheController.GetFromCache(CacheItem.License))).HasAccessToFeatures())
   {
       Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)CompanyResourceType.Computers));
       return;
   }
   if (UserExchangeData != null)
   {
       int icount = UserExchangeData.Licenses.Count; %>
<div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%=LS.General.PathPrefix()%>images/user.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;User Information</div>
    <% 
        
        List<PropertyInfo> properties = UserExchangeData.GetType().GetProperties().OrderBy(x => x.Name).ToList();
    %>
<table class="wrapa" border="0" cellspacing="0" cellpadding="2">
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                <% foreach (ExchangeLicense license in UserExchangeData.Licenses)
                { %>
                    <td width="95" align="right" valign="top" style="white-space: nowrap;">
                        <strong>License:</strong>&nbsp;
                    </td>
                    <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">  
                        <a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=web50ExchangeLicense&title=Exchange%20License:%20<%: license.LicenseName %>&@id=<%: license.LicenseId %>"><%: license.LicenseName %></a>
                    </td>
                <% } 
                foreach (PropertyInfo info in properties)
                {
                    Object value = info.GetValue(UserExchangeData, null);
                    string strInfo = info.Name;

                    if (strInfo == "AccountDisabled")
                    {
                        strInfo = "AccountEnabled";
                        value = value != null && !string.IsNullOrEmpty(value.ToString()) && (bool) value == false;
                    }
                    if (value != null && !string.IsNullOrEmpty(value.ToString()) && strInfo != "UserId" && strInfo != "Groups" && strInfo != "Licenses" && strInfo != "Domain" && strInfo != "Mailboxes" && strInfo != "Server" && strInfo != "ServerId")
                    {
                        if ( icount++ % 16 == 0) 
                        {%></table>
            </td>
            <td valign="top" class="stipleft">
                <table width="100%" border="0" cellpadding="2" cellspacing="0" >   
                        <% } %>
                        <tr>
                            <td width="95" align="right" valign="top" style="white-space: nowrap;">
                                <strong><%: LS.Strings.CamelCaseSplit(strInfo) %>:</strong>&nbsp;
                            </td>
                            <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">  
                                <% if (strInfo == "AccountEnabled" && (bool) value == true)
                                    { %>
                                    <img alt="" src="<%=LS.General.PathPrefix()%>images/check-circle.png" width="16" height="16" align="absbottom"/>&nbsp;
                                <% } 

                                if (info.PropertyType == typeof(bool?) || info.PropertyType == typeof(bool))
                                { %>
                                <%: (bool) value ? "yes" : "no" %>
                                <% }  
                                else if (info.PropertyType == typeof(DateTime?) || info.PropertyType == typeof(DateTime))
                                { %>
                                <%: ((DateTime) value).ToString(LS.User.Current().DateTimeFormat) %>
                                <%}
                                 else if (strInfo == "WindowsEmailAddress")
                                {%>
                                    <a href="mailto:<%: value %>"><%: value %></a>
                                <% } 
                                else 
                                { %>
                                <%: value %>   
                                <% } %>
                            </td>
                        </tr>
                    <% }
                    } %>
                </table>
            </td>
            <td valign="top" class="stipleft">
                <div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%=LS.General.PathPrefix()%>images/exchange.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Exchange server</div>
                <table width="100%" border="0" cellpadding="2" cellspacing="0" >
            <tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Server:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                    <a href="<%=LS.General.PathPrefix()%>AssetExchange.aspx?assetid=<%: UserExchangeData.Server.AssetId %>&subdet=server" class="popup" rel="<%: UserExchangeData.Server.AssetId %>"><%:UserExchangeData.Server.Name%></a>
                </td>
            </tr>
            <tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Version:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.AdminDisplayVersion %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Exchange version:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.ExchangeVersion %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Edition:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.Edition %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Server roles:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.ServerRole %>
                </td>
            </tr>
                <tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>ProductId:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.ProductId %>
                </td>
            </tr>
            <tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>DataPath:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.DataPath %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>First contact:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Server.WhenCreatedUTC.ToString(LS.User.Current().DateTimeFormat) %>
                </td>
            </tr>
        </table>
    </td>
    <% if (UserExchangeData.Mailboxes.Count == 1) { %>
    <td valign="top">
        <div class="cbar" style="margin: -1px 0px 0px 0px;"><img src="<%=LS.General.PathPrefix()%>images/exchange.png" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Mailbox</div>
        <table width="100%" border="0" cellpadding="2" cellspacing="0" >
            <tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>IsMailboxEnabled:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                    <% if (UserExchangeData.Mailboxes[0].IsMailboxEnabled == true) 
                        { %>
                            <img alt="" src="<%=LS.General.PathPrefix()%>images/check-circle.png" width="16" height="16" align="absbottom"/>&nbsp;yes
                        <% }
                        else { %>
                            no 
                        <% } %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>DisplayName:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].DisplayName %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Alias:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].Alias %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Email addresses:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                    <% for (int i = 0; i < UserExchangeData.Mailboxes[0].Addresses.Count; i++)
                       {
                           %>
                    <a href="mailto:<%: UserExchangeData.Mailboxes[0].Addresses[i] %>"><%: UserExchangeData.Mailboxes[0].Addresses[i] %></a>
                    <% if (i + 1 < UserExchangeData.Mailboxes[0].Addresses.Count){%>,&nbsp;<% }
                       } %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Size:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].Size.Split('(')[0] %>
                </td>   
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Journaling:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: string.IsNullOrEmpty(UserExchangeData.Mailboxes[0].JournalRecipient) ? "no" : "yes" %>
                </td>
             </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>UM Enabled:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].UMEnabled == null || UserExchangeData.Mailboxes[0].UMEnabled == false ? "no" : "yes" %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>OWA Enabled:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].OWAEnabled == null || UserExchangeData.Mailboxes[0].OWAEnabled == false ? "no" : "yes" %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>ActiveSync Enabled:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].ActiveSyncEnabled == null || UserExchangeData.Mailboxes[0].ActiveSyncEnabled == false ? "no" : "yes" %>
                </td>
            </tr><tr>
                <td width="95" align="right" valign="top" style="white-space: nowrap;">
                    <strong>Created at:</strong>&nbsp;
                </td>
                <td align="left" class="stippel" style="white-space: normal; max-width: 300px; word-wrap: break-word;">
                   <%: UserExchangeData.Mailboxes[0].WhenMailboxCreated.Value.ToString(LS.User.Current().DateTimeFormat) %>
                </td>
            </tr>
        </table>
    </td>
    <% } %>
        </tr>
    </table>
    <br/>

    <% if (UserExchangeData.Mailboxes.Count > 1) { 
        icount = 0;
        int i = 0;    
    %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%=LS.General.PathPrefix()%>images/exchange.png" width="16" height="16" hspace="1" align="absbottom" />&nbsp;All mailboxes</div>
        <table class="wrapa" border="0" cellpadding="2" cellspacing="0">
            <tbody class="lst">
                <tr class="flt">
                    <th class="lef" scope="col"><a href="javascript:void(0)">&nbsp;&nbsp;&nbsp;</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Display name</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Alias</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Email addresses</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Recipient type</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Recipient type details</a></th>
                </tr>
                <tr>
                    <% foreach (ExchangeMailbox mailbox in UserExchangeData.Mailboxes)
                       {%>
                        <tr <% if ( ++i % 2 != 0) { %>class="ne"<% } %>>
                            <td class="lef" style="white-space: nowrap;"><img alt="" src="<%=LS.General.PathPrefix()%>images/globe-green.png" width="10" height="10"/></td>
                            <td class="lef" style="white-space: nowrap;"><%: mailbox.DisplayName %></td>
                            <td class="lef" style="white-space: nowrap;"><%: mailbox.Alias %></td>
                            <td class="lef" style="white-space: nowrap;"><%: mailbox.EmailAddresses %></td>
                            <td class="lef" style="white-space: nowrap;"><%: mailbox.RecipientType %></td>
                            <td class="lef" style="white-space: nowrap;"><%: mailbox.RecipientTypeDetails %></td>                                
                            <td width="100%" class="lef">&nbsp;</td>
                        </tr>
                    <% } %>
                </tbody>
            </table>
        </div>
        <br/>
    <% } %>


    <% if (UserExchangeData.Groups.Count > 0) { 
        int i = 0;    
    %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%=LS.General.PathPrefix()%>images/adgroup.png" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Groups</div>
        <table class="wrapa" border="0" cellpadding="2" cellspacing="0">
            <tbody class="lst">
                <tr class="flt">
                    <th class="lef" scope="col"><a href="javascript:void(0)">&nbsp;&nbsp;&nbsp;</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Display name</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Group type</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Recipient type details</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Organizational Units</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Distinguised Name</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">Is directory synced</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">When created</a></th>
                    <th class="lef" scope="col"><a href="javascript:void(0)">When changed</a></th>
                </tr>
                <tr>
                    <% foreach (ExchangeGroup group in UserExchangeData.Groups)
                       {%>
                        <tr <% if ( ++i % 2 != 0) { %>class="ne"<% } %>>
                            <td class="lef" style="white-space: nowrap;"><img alt="" src="<%=LS.General.PathPrefix()%>images/adgroup.png" width="10" height="10"/></td>
                            <td class="lef" style="white-space: nowrap;">
                                <% string groupDisplayName = string.IsNullOrEmpty(group.DisplayName) ? group.Name : group.DisplayName; %>

                                <a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=web50ExchangeGroup&title=Exchange%20Group:%20<%= HttpUtility.UrlEncode(groupDisplayName) %>&@groupid=<%= HttpUtility.UrlEncode(group.GroupId.ToString()) %>" title="<%: groupDisplayName%>"><%: groupDisplayName%></a>
                            </td>
                            <td class="lef" style="white-space: nowrap;"><%: group.GroupType %></td>
                            <td class="lef" style="white-space: nowrap;"><%: group.RecipientTypeDetails %></a></td>    
                            <td class="lef" style="white-space: nowrap;"><%: group.OrganizationalUnit %></td>   
                            <td class="lef" style="white-space: nowrap;"><%: group.DistinguishedName %></td>   
                            <td class="lef" style="white-space: nowrap;"><%: group.IsDirSynced %></td>     
                            <td class="lef" style="white-space: nowrap;"><%: group.WhenCreatedUTC == null ? "" : group.WhenCreatedUTC.Value.ToString(LS.User.Current().DateTimeFormat) %></td>                            
                            <td class="lef" style="white-space: nowrap;"><%: group.WhenChangedUTC == null ? "" : group.WhenChangedUTC.Value.ToString(LS.User.Current().DateTimeFormat) %></td>                            
                            <td width="100%" class="lef">&nbsp;</td>
                        </tr>
                    <% } %>
                </tbody>
            </table>
        </div>
        <br/>
    <% } %>
<%}
  else
   { %>
    Exchange user data missing.
<% } %>
