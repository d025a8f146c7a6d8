<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="_Default" CodeFile="Default.aspx.cs" %>
<%-- The dashboard, with the controls its code-behind (ViewPage) declares. The layout
     choices are the eight templates LS.WS.Default builds (column widths in %). --%>
<asp:Content ID="ContentHead" ContentPlaceHolderID="HeadContent" runat="Server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
<div id="body" runat="server">
    <div id="pageHeader" runat="server" class="configbartop">
        <asp:RadioButtonList ID="template" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">100</asp:ListItem>
            <asp:ListItem Value="2">50 | 50</asp:ListItem>
            <asp:ListItem Value="3">25 | 75</asp:ListItem>
            <asp:ListItem Value="4">75 | 25</asp:ListItem>
            <asp:ListItem Value="5">33 | 34 | 33</asp:ListItem>
            <asp:ListItem Value="6">25 | 50 | 25</asp:ListItem>
            <asp:ListItem Value="7">50 | 25 | 25</asp:ListItem>
            <asp:ListItem Value="8">25 | 25 | 25 | 25</asp:ListItem>
        </asp:RadioButtonList>
        <a href="<%= LS.General.PathPrefix() %>AddTabs.aspx" class="addtab"><img src="<%= LS.General.PathPrefix() %>images/addtab.png" width="16" height="16" alt="" /> Add tab</a>
        <a href="#" class="addwidgets"><img src="<%= LS.General.PathPrefix() %>images/widget.png" width="16" height="16" alt="" /> [lost: widgets]</a>
    </div>
    <div id="Div1" runat="server" class="widgetlist" style="display: none">
        <asp:DataList ID="listDiv" runat="server" RepeatLayout="Flow">
            <ItemTemplate><span class="addwidget" data-id="<%# Eval("ControlID") %>"><img src="<%# LS.General.PathPrefix() + Eval("icon") %>" width="16" height="16" alt="" /> <%# Eval("ControlName") %></span></ItemTemplate>
        </asp:DataList>
    </div>
    <div id="mainWidgets" runat="server" class="main"></div>
</div>
<script src="<%= LS.General.PathPrefix() %>js/widgets.js" type="text/javascript"></script>
<script type="text/javascript">
    // A widget box whose page is not preloaded is filled by the loader below; its own scripts may wait for this event.
    function WidgetLoaded(tabControlID) {
        $('#drbox' + tabControlID).trigger('widgetloaded');
    }
    $(document).ready(function () {
        <%= Loadertext %>
        InitWidgets('<%= LS.General.PathPrefix() %>', <%= tabID %>);
    });
</script>
</asp:Content>
