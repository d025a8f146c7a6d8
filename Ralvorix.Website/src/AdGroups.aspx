<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AdGroups.aspx.cs" Inherits="Asset_AdGroups" %>
<%-- Laid out as the Bitlocker tab beside it: the Active Directory groups of the asset's computer. --%>
    <tr>
        <td>
            <% if (AdGroups.Count > 0) { %>
                <table width="100%" cellspacing="0" cellpadding="1" border="0">
                    <tbody>
                        <% int row = 1;
                           foreach (var group in AdGroups) { %>
                            <tr <% if (row % 2 == 0) { %>class="ne"<% } %>>
                                <td><%: group.Name %></td>
                                <td><%: group.Description %></td>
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
