<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="helpdesk_HelpdeskActions" CodeFile="HelpdeskActions.aspx.cs" %>
<%-- The helpdesk's actions answer from the code-behind (LS.WS.HelpdeskActions); an action that
     gives the page a note to show leaves it in strdata. Go to ticket's dialog form (jumptoticket) asks for the ticket number. --%><%= strdata %>
<% if (!IsPostBack && Request["action"] == "jumptoticket") { %><form id="jumptoticketfrm" runat="server"><input type="text" name="ticknr" /></form><% } %>
