<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="BrowserUpgrade" CodeFile="BrowserUpgrade.aspx.cs" %>
<%-- The "browser not supported" popup of main.master.js, whose close sets the browsercheck
     cookie when #chkbrowserupgrade is ticked. --%>
<div class="browserupgradepopup">
    <p>[lost: browser upgrade notice]</p>
    <label><input type="checkbox" id="chkbrowserupgrade" /> [lost: do not show again]</label>
</div>
