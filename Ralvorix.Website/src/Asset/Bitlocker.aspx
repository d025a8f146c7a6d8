<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BitLocker.aspx.cs" Inherits="Asset_Bitlocker" %><% if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewBitLockerKeys)) { %>
    <tr>
        <td class="mhead">
            <table width="100%" border="0" cellspacing="0" cellpadding="0">
                <tr>
                    <td>
                        <% if (LastScan.HasValue) { %>
                            Last AD scan at <%: LastScan.Value.ToString(LS.User.Current().DateTimeFormat) %>
                        <% } else { %>
                            Not scanned yet.
                        <% } %>
                    </td>
                </tr>
            </table>
        </td>
    </tr>
    <tr>
        <td>
            <% int row;
               if (Keys.Count > 0) { %>
                <table width="100%" cellspacing="0" cellpadding="1" border="0">
                    <tbody>
                        <% row = 1;
                           foreach (var key in Keys) { %>
                            <tr <% if (row % 2 == 0) { %>class="ne"<% } %>>
                                <td width="16">
                                    <img src="<%= LS.General.PathPrefix() %>images/key.png" alt="" width="16" height="16" align="absbottom"/>
                                </td>
                                <td>
                                    <%: key.RecoveryKey %>
                                </td>
                            </tr>   
                            <% row++;
                           } %>
                    </tbody>
                </table>
            <% } else { %>
                <div style="margin: 15px 5px;">
                    No information found.
                </div>
            <% } %>
        </td>
    </tr>
<% } %>
