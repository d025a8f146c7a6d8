<%@ Page Language="C#" MasterPageFile="~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.Master" AutoEventWireup="true" CodeFile="KnowledgebaseActions.aspx.cs" Inherits="Knowledgebase_Knowledgebase_KnowledgebaseActions" %>
<%@ Register Assembly="Workstation, Version=4.0.0.0, Culture=neutral, PublicKeyToken=null" Namespace="LS" TagPrefix="LS" %>

<%@ MasterType VirtualPath="~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.Master" %>

<asp:Content ContentPlaceHolderID="helpdeskhead" runat="server">

</asp:Content>

<asp:Content ContentPlaceHolderID="helpdeskcontent" runat="Server">
    <form id="Form1" runat="Server">
        <% LS.CF.KnowledgebaseActions.PageControls(this, null); %>
    </form>
</asp:Content>
