<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="helpdesk_Default" CodeFile="Default.aspx.cs" %>
<%@ Import Namespace="System.Linq" %>
<%-- The helpdesk start page, with what LS.CF.HelpdeskDefault.Load fills. Agents: the
     user's helpdesk tabs, the tab's template choice (the eight templates of BuildTemplate), the widgets they may add and
     the tab's widgets (mainWidgets, lazily loaded by Loadertext). End users: their tickets (open, closed), the recent
     changes of their tickets, the ticket types to open a ticket of (with their counts) and the latest knowledge base
     articles. --%>
<asp:Content ID="ContentHead" ContentPlaceHolderID="HeadContent" runat="Server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
<% string hd = LS.General.PathPrefix() + "helpdesk/"; %>
<% if (LS.User.Current().IsAgent()) { %>
<ul class="hdtabs" id="hdtabs">
    <% foreach (System.Data.DataRow tab in dsTabs.Rows) { %>
    <li class="<%= (int)tab["TabID"] == tabID ? "selected" : "" %>" data-id="<%= tab["TabID"] %>"><a href="<%= hd %>Default.aspx?tabID=<%= tab["TabID"] %>"><%: tab["TabName"] %></a></li>
    <% } %>
</ul>
<% } %>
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
    </div>
    <div id="Div1" runat="server" class="widgetlist">
        <asp:DataList ID="listDiv" runat="server" RepeatLayout="Flow">
            <ItemTemplate><span class="addwidget" data-id="<%# Eval("ControlID") %>"><img src="<%# LS.General.PathPrefix() + Eval("icon") %>" width="16" height="16" alt="" /> <%# Eval("ControlName") %></span></ItemTemplate>
        </asp:DataList>
    </div>
    <div id="mainWidgets" runat="server" class="widgets"></div>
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
</div>
<% if (!LS.User.Current().IsAgent()) { %>
<div class="hdclientstart">
    <h1>[lost: helpdesk start page title]</h1>
    <div class="hdbox" id="mytickets">
        <h2>[lost: my tickets]</h2>
        <% if (mytickets.Error) { %><div class="error"><%: mytickets.Emsg %></div><% } else if (mytickets.AddedRows.Count > 0) { %>
        <table class="configtable">
            <tr><td><a href="<%= hd %>Tickets.aspx">[lost: open tickets]</a></td><td class="amount" id="openticketcount"><%: mytickets.AddedRows[0][1] %></td></tr>
            <tr><td><a href="<%= hd %>Tickets.aspx">[lost: closed tickets]</a></td><td class="amount" id="closedticketcount"><%: mytickets.AddedRows[0][0] %></td></tr>
        </table>
        <% } %>
    </div>
    <div class="hdbox" id="newticket">
        <h2>[lost: new ticket]</h2>
        <div class="tickettypeicons" style="display: none;">
            <% foreach (System.Data.DataRow icon in tickettypeicons.Rows) { %><img src="<%= LS.General.PathPrefix() %><%: LS.Strings.StripLeftSlash(icon["icon"].ToString()) %>" alt="" /><% } %>
        </div>
        <table class="configtable" id="tickettypes">
            <% foreach (System.Data.DataRow type in clienttickettypes.Rows) { string tid = type["tid"].ToString(); %>
            <tr data-id="<%: tid %>">
                <td width="16"><img src="<%= LS.General.PathPrefix() %><%: LS.Strings.StripLeftSlash(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Icon, tid)) %>" width="16" height="16" alt="" /></td>
                <td><a href="<%= hd %>NewTicket.aspx?tid=<%: tid %>"><%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, tid) %></a></td>
                <td class="amount"><%: type["total"] %></td>
            </tr>
            <% } %>
        </table>
    </div>
    <div class="hdbox" id="recentchanges">
        <h2>[lost: recent changes]</h2>
        <% if (recentchanges.Error) { %><div class="error"><%: recentchanges.Emsg %></div><% } %>
        <table class="configtable">
            <% foreach (string[] change in recentchanges.AddedRows) { %>
            <tr class="<%= change[12] == "1" ? "isnew" : "" %>" data-typeid="<%= change[0] %>">
                <td><a href="<%= hd %>Ticket.aspx?tid=<%= change[9] %>">#<%= change[9] %> <%= change[10] %></a></td>
                <td><%= change[1] %></td>
                <td><%= change[3] %></td>
                <td><%= change[2] %></td>
            </tr>
            <% } %>
        </table>
    </div>
    <% if (kbenabled) { %>
    <div class="hdbox" id="lastkb">
        <h2>[lost: latest knowledge base articles]</h2>
        <ul>
            <% foreach (LS.Models.KBArticle article in lastkb.Values) { %>
            <li><a href="<%= LS.General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= article.KBArticleID %>"><%: article.GetNameTranslation() %></a></li>
            <% } %>
        </ul>
    </div>
    <% } %>
</div>
<% } %>
</asp:Content>
