<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="WebrolesChanges" CodeFile="WebrolesChanges.aspx.cs" %>
<%-- Lost markup, written plainly: main.master.js's "Web Role Changes" popup (opening it clears the notice). --%>
<div class="webroleschangespopup">
    <p>[lost: web role changes notice]</p>
    <a href="<%= LS.General.PathPrefix() %>configuration/WebUsers/">Website users</a>
</div>
