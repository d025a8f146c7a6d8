<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Rescan" CodeFile="rescan.aspx.cs" %>
<%-- Lost markup, written plainly: the asset and software menus' rescan; LS.WS.Rescan.Load writes the JSON answer. --%>
