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
<script type="text/javascript">
    // A widget box whose page is not preloaded is filled by the loader below; its own scripts may wait for this event.
    function WidgetLoaded(tabControlID) {
        $('#drbox' + tabControlID).trigger('widgetloaded');
    }
    $(document).ready(function () {
        <%= Loadertext %>
        var handler = '<%= LS.General.PathPrefix() %>WidgetHandler.aspx';
        // Stores the row (its place from the top) and the column of each widget box in a column.
        function storeColumn(column) {
            $(column).children('.dragbox').each(function (i) {
                $.get(handler, { action: 'Sort', ID: $(this).attr('xml:lang'), row: i + 1, column: $(column).attr('xml:lang') });
            });
        }
        // The bar's link opens the widget list; a widget dragged from it into a column is put there.
        $('a.addwidgets').click(function () { $('div.widgetlist').toggle(); return false; });
        $('div.widgetlist .addwidget').draggable({ connectToSortable: 'div.column', helper: 'clone' });
        $('div.column').sortable({
            connectWith: 'div.column', handle: '.arrow-4', placeholder: 'placeholder', forcePlaceholderSize: true, tolerance: 'pointer',
            update: function (e, ui) {
                var column = this;
                if (!ui.item.hasClass('addwidget')) {
                    storeColumn(column);
                    return;
                }
                // The answer is the new box's id|name|icon|editable|page, else why the widget was not put.
                $.get(handler, { action: 'GetWidgets', ID: ui.item.attr('data-id'), tabID: <%= tabID %>, column: $(column).attr('xml:lang') }, function (data) {
                    var w = data.split('|');
                    if (!(parseInt(w[0], 10) > 0)) {
                        ui.item.remove();
                        CustomAlert(htmlEncode(data), 'Error', 'error');
                        return;
                    }
                    var top = $('<div class="box_top" style="padding-left:4px;"><div><img style="margin-bottom:-4px;" height="16" width="16"/></div><span></span>'
                        + '<img class="DeleteWidget" src="images/close.png" height="16" width="16" title="Delete"/><img class="arrow-4" src="images/move.png" title="Move" height="16" width="16"/></div>');
                    top.find('div img').attr({ id: 'WIcon' + w[0], src: w[2] });
                    top.find('span').attr('id', 'WTitle' + w[0]).text(' ' + w[1] + ' ');
                    if (w[3] == 'true') top.append('<img class="editb" src="images/edit.png" title="Edit" height="16" width="16"/>');
                    ui.item.replaceWith($('<div class="dragbox drbox"/>').attr('xml:lang', w[0]).append(top, $('<div class="box_main"/>').attr('id', 'drbox' + w[0])));
                    storeColumn(column);
                    $.get(w[4], { TabControlID: w[0] }, function (page) {
                        $('#drbox' + w[0]).append(page);
                        WidgetLoaded(w[0]);
                    });
                });
            }
        });
        $('div.column').on('click', '.DeleteWidget', function () {
            var box = $(this).closest('.dragbox'), column = box.parent();
            $.get(handler, { action: 'DeleteWidgets', ID: box.attr('xml:lang') }, function () {
                box.remove();
                storeColumn(column);
            });
        });
    });
</script>
</asp:Content>
