<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="api" CodeFile="api.aspx.cs" %>
<%-- The ticket API (the address the Ticket API page gives); LS.WS.Api.Load answers. --%>
