// The widget columns of a tab (the dashboard, the helpdesk start page): a widget dragged from the widget list into a
// column is put there, boxes move between columns and rows, and a box's close image deletes it. prefix: the site's
// path prefix; tabID: the tab shown.
function InitWidgets(prefix, tabID) {
    var handler = prefix + 'WidgetHandler.aspx';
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
            $.get(handler, { action: 'GetWidgets', ID: ui.item.attr('data-id'), tabID: tabID, column: $(column).attr('xml:lang') }, function (data) {
                var w = data.split('|');
                if (!(parseInt(w[0], 10) > 0)) {
                    ui.item.remove();
                    CustomAlert(htmlEncode(data), 'Error', 'error');
                    return;
                }
                var top = $('<div class="box_top" style="padding-left:4px;"><div><img style="margin-bottom:-4px;" height="16" width="16"/></div><span></span>'
                    + '<img class="DeleteWidget" src="' + prefix + 'images/close.png" height="16" width="16" title="Delete"/><img class="arrow-4" src="' + prefix + 'images/move.png" title="Move" height="16" width="16"/></div>');
                top.find('div img').attr({ id: 'WIcon' + w[0], src: w[2] });
                top.find('span').attr('id', 'WTitle' + w[0]).text(' ' + w[1] + ' ');
                if (w[3] == 'true') top.append('<img class="editb" src="' + prefix + 'images/edit.png" title="Edit" height="16" width="16"/>');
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
}
