<%@ Page Language="C#" Inherits="hardwareconfigmenu" %>
<%-- Lost markup, written plainly: the page is its class (111's hardwareconfigmenu renders the asset's configuration menu); hardwarelinux.aspx executes it. --%>
