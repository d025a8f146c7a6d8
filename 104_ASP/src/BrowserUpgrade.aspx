<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="BrowserUpgrade" CodeFile="BrowserUpgrade.aspx.cs" %>
<%-- Lost markup, written plainly: main.master.js's "browser not supported" popup, whose close sets the browsercheck
     cookie when #chkbrowserupgrade is ticked. --%>
<div class="browserupgradepopup">
    <p>[lost: browser upgrade notice]</p>
    <label><input type="checkbox" id="chkbrowserupgrade" /> [lost: do not show again]</label>
</div>
