<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Goto" CodeFile="goto.aspx.cs" %>
<%-- Lost markup, written plainly: the top bar's search form (formc) gets here; the code-behind redirects to what the query names. --%>
