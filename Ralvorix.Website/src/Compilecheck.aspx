<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Compilecheck.aspx.cs" Inherits="Compilecheck" %>
OK
