<%@ Page Language="C#" EnableViewState="false" AutoEventWireup="false" EnableSessionState="ReadOnly" ResponseEncoding="utf-8" ContentType="text/html" %>
<%@ Import Namespace = "System.Collections" %>
<%@ Import Namespace = "LS" %>

<table width="100%" border="0" cellpadding="2" cellspacing="0" class="boxg">
  <tr>
    <td class="mhead" ><img src="<%=LS.General.PathPrefix()%>images/premium.png" width="16" height="16" align="absbottom" /> License required</td>
  </tr>
  <tr>
    <td><div class="mcontent0">
        <table width="100%" border="0" cellspacing="8" cellpadding="2">
          <tr>
            <td><%
           Server.Execute("incfreeware.aspx"); %></td>
          </tr>
        </table>
    </div></td>
  </tr>
</table>
