<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Upgrade" CodeFile="Upgrade.aspx.cs" %>
<%-- The "update detected" popup of main.master.js (?action=upgrade with the installed
     website version w, the services s and the versions found, nw and ns); ?action=lastupdatecheck only stamps the
     check in the code-behind. --%>
<% if (Request["action"] == "upgrade") { %>
<div class="upgradepopup">
    <p>[lost: update notice]</p>
    <table>
        <tr><td>Website</td><td><%: Request["w"] %></td><td><%: Request["nw"] %></td></tr>
        <tr><td>Service</td><td></td><td><%: Request["ns"] %></td></tr>
    </table>
</div>
<% } %>
