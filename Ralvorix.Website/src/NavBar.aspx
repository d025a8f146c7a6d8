<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NavBar.ascx.cs" Inherits="MainMaster_NavBar" EnableViewState="false" %>
<%-- The navigation bar that the top bar runs (MainMaster/TopBar.aspx); its code-behind
     (102's MainMaster_NavBar) writes the whole menu in its Render. --%>
