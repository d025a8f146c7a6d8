<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="configuration_WebUsers_WebUserActions" CodeFile="WebUserActions.aspx.cs" %>
<%-- The website settings' actions answer in JSON from the code-behind (LS.CF.WebUserActions). --%>
