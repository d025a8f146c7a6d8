<%@ Page Language="C#" Inherits="hoverasset" %>
<%-- Lost markup, written plainly: the page is its class (099's hoverasset builds and renders the asset's hover card). --%>
