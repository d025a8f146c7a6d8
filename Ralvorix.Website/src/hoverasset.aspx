<%@ Page Language="C#" Inherits="hoverasset" %>
<%-- The page is its class (099's hoverasset builds and renders the asset's hover card). --%>
