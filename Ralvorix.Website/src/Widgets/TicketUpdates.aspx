<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_TicketUpdates" CodeFile="TicketUpdates.aspx.cs" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     saves the changes to list and how many. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <asp:DropDownList ID="ticketschangerep" runat="server">
        <asp:ListItem Value="1" Text="[lost: my teams ticket changes]" />
        <asp:ListItem Value="2" Text="[lost: my assigned tickets &amp; my tickets changes]" />
    </asp:DropDownList>
    <asp:TextBox ID="topchanges" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<h3 class="widgettitle"><%: title %></h3>
<div class="ticketchanges" data-report="<%: ticketschangerep.SelectedValue %>" data-top="<%: topchanges.Text %>">[lost: the ticket changes]</div>
