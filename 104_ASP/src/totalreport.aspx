<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Totalreport" CodeFile="totalreport.aspx.cs" %>
<%-- Lost markup, written plainly: the reports' totals (?report=, ?progress=, ?remove=); LS.WS.TotalReport.Load writes the answer. --%>
