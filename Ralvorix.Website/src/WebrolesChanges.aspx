<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="WebrolesChanges" CodeFile="WebrolesChanges.aspx.cs" %>
<%-- The "Web Role Changes" popup of main.master.js (opening it clears the notice). --%>
<div class="webroleschangespopup">
    <p>[lost: web role changes notice]</p>
    <a href="<%= LS.General.PathPrefix() %>configuration/WebUsers/">Website users</a>
</div>
