<%@ Page Language="C#" CodeFile="FirstRunActions.aspx.cs" Inherits="FirstRun_FirstRunActions" %>
