<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Report_EditReportActions" CodeFile="EditReportActions.aspx.cs" %>
<%-- The report editor's actions answer in JSON from the code-behind (LS.WS.EditReportActions). --%>
