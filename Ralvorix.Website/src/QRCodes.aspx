<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="LS.QRCodes" CodeFile="QRCodes.aspx.cs" %>
<%-- The page answers with the QR codes' image, zip or PDF (LS.General.QRCodes/QRCodesSingle). --%>
