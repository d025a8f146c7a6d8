<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Rescan" CodeFile="rescan.aspx.cs" %>
<%-- The asset and software menus' rescan; LS.WS.Rescan.Load writes the JSON answer. --%>
