<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="LS.ExportLicenses" CodeFile="exportlicenses.aspx.cs" %>
<%-- Lost markup, written plainly: the page answers with the licence export (LS.General.ExportLicense). --%>
