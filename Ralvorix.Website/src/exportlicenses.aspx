<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="LS.ExportLicenses" CodeFile="exportlicenses.aspx.cs" %>
<%-- The page answers with the licence export (LS.General.ExportLicense). --%>
