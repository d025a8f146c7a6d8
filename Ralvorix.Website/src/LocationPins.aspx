<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Asset_Location_LocationPins" CodeFile="LocationPins.aspx.cs" %>
