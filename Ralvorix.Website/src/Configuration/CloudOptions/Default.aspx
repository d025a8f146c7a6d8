<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_CloudOptions_Default" EnableViewState="false" %>
<%-- 122's page class sets main.master and writes its head content (the cloud
     activation frame with the basic cloud configuration) itself, so its markup holds no content of its own. --%>
