<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AssetPageFeatureError.aspx.cs" Inherits="Asset_AssetPageFeatureError" %><% if (ErrorType.HasValue) {
       Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)ErrorType.Value);
   } %>
