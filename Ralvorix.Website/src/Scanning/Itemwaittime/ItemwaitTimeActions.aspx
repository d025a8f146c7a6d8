<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ItemwaitTimeActions.aspx.cs" Inherits="Scanning_Itemwaittime_ItemwaitTimeActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
