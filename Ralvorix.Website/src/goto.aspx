<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Goto" CodeFile="goto.aspx.cs" %>
<%-- The top bar's search form (formc) gets here; the code-behind redirects to what the query names. --%>
