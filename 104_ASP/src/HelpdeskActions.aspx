<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="helpdesk_HelpdeskActions" CodeFile="HelpdeskActions.aspx.cs" %>
<%-- The helpdesk's actions answer from the code-behind (LS.WS.HelpdeskActions); an action that
     gives the page a note to show leaves it in strdata. --%><%= strdata %>
