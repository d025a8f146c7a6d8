<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Organization.aspx.cs" Inherits="User_Tabs_AzureAd_Organization" %>
<%@ Import Namespace="LS.Enums" %>

<div data-parent-id="<%: 2 %>" data-id="<%: 4 %>" class="userdataTab">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
        <img src="<%= LS.General.PathPrefix() %>images/<%: OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.AzureAdOrganization) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
        Azure Active Directory Organization Information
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
                <% if (!string.IsNullOrEmpty(AzureAdUser.CompanyName)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Company:</strong>&nbsp;</td>
                        <td align="left" class="stippel" style="max-width:300px">
                            <a href="<%: LS.General.PathPrefix() %>Report/report.aspx?det=web50GetAzureAdUsersByTenantIdAndCompanyName&amp;title=Users in company <%: string.IsNullOrEmpty(AzureAdUser.CompanyName) ? "(Blank company)" : HttpUtility.UrlEncode(AzureAdUser.CompanyName) %> from tenant <%: HttpUtility.UrlEncode(AzureAdUserTenantId.ToString()) %> &amp;@CompanyName=<%: HttpUtility.UrlEncode(AzureAdUser.CompanyName) %>&amp;@TenantId=<%: HttpUtility.UrlEncode(AzureAdUserTenantId.ToString()) %>">
                                <%: string.IsNullOrEmpty(AzureAdUser.CompanyName) ? "(Blank company)" : AzureAdUser.CompanyName %> 
                            </a>
                        </td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.Department)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Department:</strong>&nbsp;</td>
                        <td align="left" class="stippel" style="max-width:300px">
                            <a href="<%: LS.General.PathPrefix() %>Report/report.aspx?det=web50GetAzureAdUsersByTenantIdAndCompanyNameAndDepartment&amp;title=Users in department <%: string.IsNullOrEmpty(AzureAdUser.Department) ? "(Blank department)" : AzureAdUser.Department %> from company <%: string.IsNullOrEmpty(AzureAdUser.CompanyName) ? "(Blank company)" : HttpUtility.UrlEncode(AzureAdUser.CompanyName) %> from tenant <%: HttpUtility.UrlEncode(AzureAdUserTenantId.ToString()) %> &amp;@CompanyName=<%: HttpUtility.UrlEncode(AzureAdUser.CompanyName) %>&amp;@TenantId=<%: HttpUtility.UrlEncode(AzureAdUserTenantId.ToString()) %>&amp;@Department=<%: HttpUtility.UrlEncode(AzureAdUser.Department) %>">
                                <%: string.IsNullOrEmpty(AzureAdUser.Department) ? "(Blank department)" : AzureAdUser.Department %><br/>
                            </a>
                        </td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.JobTitle)) { %>
                    <tr>
                        <td width="90" align="right" valign="top"><strong>Title:</strong>&nbsp;</td>
                        <td align="left" class="stippel">
                            <%: AzureAdUser.JobTitle %>
                        </td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.EmployeeId)) { %>
                    <tr>
                        <td width="90" align="right" valign="top" style="white-space: nowrap;"><strong>Employee ID:</strong>&nbsp;</td>
                        <td align="left" class="stippel">
                            <%: AzureAdUser.EmployeeId %>
                        </td>
                    </tr>
                <% } %>
                <% if (!string.IsNullOrEmpty(AzureAdUser.EmployeeType)) { %>
                    <tr>
                        <td width="90" align="right" valign="top" style="white-space: nowrap;"><strong>Employee Type:</strong>&nbsp;</td>
                        <td align="left" class="stippel">
                            <%: AzureAdUser.EmployeeType %>
                        </td>
                    </tr>
                <% } %>
                <% if (AzureAdUser.Manager != null) { %>
                    <tr>
                        <td align="right" valign="top" style="white-space: nowrap;"><strong>Direct manager:</strong>&nbsp;</td>
                        <td align="left" class="stippel">
                            <a class="popup userpopup" rel="upn||<%: HttpUtility.UrlEncode(AzureAdUser.Manager.UserPrincipalName) %>" href="<%= LS.General.PathPrefix() %>user.aspx?upn=<%: HttpUtility.UrlEncode(AzureAdUser.Manager.UserPrincipalName) %>">
                                <%: string.IsNullOrEmpty(AzureAdUser.Manager.DisplayName) ? AzureAdUser.Manager.UserPrincipalName : AzureAdUser.Manager.DisplayName %>
                            </a>
                        </td>
                    </tr>
                <% } %>
                   </table>
           </div>
           <% Server.Execute(LS.General.PathPrefix() + "User/Tabs/SubPages/Subordinates.aspx?upn=" + AzureAdUser.UserPrincipalName); %>
    <% } %>
    <br />
</div>
