<%@ Page Language="C#" Inherits="hardwareconfigmenu" %>
<%-- The page is its class (111's hardwareconfigmenu renders the asset's configuration menu); hardwarelinux.aspx executes it. --%>
