<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Totalreport" CodeFile="totalreport.aspx.cs" %>
<%-- The reports' totals (?report=, ?progress=, ?remove=); LS.WS.TotalReport.Load writes the answer. --%>
