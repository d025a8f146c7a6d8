<%@ Page Language="C#" EnableViewState="false" AutoEventWireup="false" EnableSessionState="ReadOnly" ResponseEncoding="utf-8" ContentType="text/html" %>
<%-- The licence notice freeware.aspx includes; its text is a placeholder. --%>
[lost: freeware notice]
