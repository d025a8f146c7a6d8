<%@ Page Language="C#" CodeFile="GlobalActions.aspx.cs" Inherits="GlobalActions" AutoEventWireup="true"  EnableViewState="false" EnableSessionState="ReadOnly" ResponseEncoding="utf-8" ContentType="text/html"%>
<%@ Import Namespace = "System.Collections" %>
<%@ Import Namespace = "LsVersionNew" %>
<%@ Import Namespace = "LS" %>
<%@ Import Namespace = "LS.Controls" %>
<%@ Import Namespace = "LS.WS" %>
