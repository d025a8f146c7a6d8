<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Phones.aspx.cs" Inherits="User_Tabs_AzureAd_Phones" %>
<%@ Import Namespace="LS.Enums" %>
<%-- Laid out as the Organization and Audit tabs beside it: the Azure AD user's Phone fields that
     its code-behind's AzureAdUser holds (it holds none of
     them, so the table stays empty). --%>
<div data-parent-id="<%: (int)UserDataType.AzureAd %>" data-id="<%: (int)AzureAdUserDataType.Phones %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: AzureAdUserDataTypeMethods.GetIcon(AzureAdUserDataType.Phones) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Azure Active Directory Phone Information
        <span id="lastuserscan" class="lastuserscan">
            <% if (AzureAdUser != null && AzureAdUser.LastChanged.HasValue) { %>
                &nbsp;-&nbsp;
                Last scan attempt:&nbsp;<%: AzureAdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat) %>
            <% } %>
        </span>
    </div>
    <% if (AzureAdUser != null) { %>
        <div class="inline-block">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" class="tabTable">

            </table>
        </div>
    <% } %>
</div>
