<%@ Page Language="C#" CodeFile="RemoveTab.aspx.cs" Inherits="RemoveTab" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace = "LS.WS" %>
<%@ Import Namespace = "System.Web" %>
<%@ Import Namespace = "System.Collections" %>
