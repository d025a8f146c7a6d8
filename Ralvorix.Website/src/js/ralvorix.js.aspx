<%@ Page Language="C#" ContentType="text/javascript" ResponseEncoding="utf-8" EnableViewState="false" %><%-- The site's own script library: the main master, the first-run page and the report editor load it after jQuery; its dialogs are jQuery UI's. --%>
// A message box (#DialogLoader2) with an Ok button; callback runs when it closes.
function CustomAlert(message, title, type, width, callback) {
    $('<div id="DialogLoader2"/>').html(message).dialog({
        title: title, modal: true, width: width || 300,
        buttons: { Ok: function () { $(this).dialog('close'); } },
        close: function () { $(this).dialog('destroy').remove(); if (callback) callback(); }
    });
}

// A question with Yes and No: callback gets true for Yes, false for No.
function CustomConfirmdialog(message, callback) {
    $('<div/>').html(message).dialog({
        title: 'Confirm', modal: true,
        buttons: {
            Yes: function () { $(this).dialog('close'); callback(true); },
            No: function () { $(this).dialog('close'); callback(false); }
        },
        close: function () { $(this).dialog('destroy').remove(); }
    });
}

(function () {
    // Loads the form of url into dialog (in the page, so that the form's scripts run) and opens it; Save (or buttonText) runs the form's own submit handlers
    // (its validation and checksum), posts the form to url and gives the answer's text to callback, which keeps
    // the dialog open by returning false. rows fills the form's "addingassets"; confirmText is asked first; an
    // options.preSubmitCheck that returns false keeps the form from being posted; options.postUrl is posted to in url's place.
    function formDialog(dialog, url, title, callback, buttonText, rows, confirmText, width, options) {
        var buttons = {};
        options = options || {};
        buttons[buttonText || 'Save'] = function () { dialog.find('form').submit(); };
        buttons.Cancel = function () { dialog.dialog('close'); };
        dialog.load(url, function () {
            if (!dialog.find('form').length) dialog.wrapInner('<form/>');
            if (rows) dialog.find('[name=addingassets]').val($.isArray(rows) ? rows.join(',') : $.map(rows, function (name, id) { return id; }).join(','));
            dialog.find('form').submit(function (e) {
                var form = this, post = function () {
                    $.ajax({ url: options.postUrl || url, type: 'POST', data: new FormData(form), processData: false, contentType: false, dataType: 'text' })
                        .done(function (data) { if (callback(data) !== false) dialog.dialog('close'); })
                        .fail(function (xhr) { CustomAlert(htmlEncode(xhr.status + ' ' + xhr.statusText), 'Error', 'error'); });
                };
                if (!e.isDefaultPrevented() && (!options.preSubmitCheck || options.preSubmitCheck())) {
                    if (confirmText) CustomConfirmdialog(confirmText, function (yes) { if (yes) post(); });
                    else post();
                }
                return false;
            });
            dialog.dialog({ title: title, modal: true, width: width || 'auto', buttons: buttons, close: function () { dialog.dialog('destroy').remove(); } });
        });
    }

    // The site's form dialog (#DialogLoader); options as formDialog's.
    window.StandardDialog = function (url, title, callback, buttonText, rows, confirmText, options) {
        formDialog($('<div id="DialogLoader"/>').appendTo('body'), url, title, callback, buttonText, rows, confirmText, undefined, options);
    };

    // A form dialog over another dialog.
    window.StandardAppendDialog = function (url, title, callback, width) {
        formDialog($('<div class="appendDialog"/>').appendTo('body'), url, title, callback, undefined, undefined, undefined, width);
    };
})();

// A page shown in a dialog with an Ok button; callback runs when it closes.
function Standardpopup(url, title, callback, width) {
    $('<div id="DialogLoader"/>').appendTo('body').load(url, function () {
        $(this).dialog({
            title: title, modal: true, width: width || 'auto',
            buttons: { Ok: function () { $(this).dialog('close'); } },
            close: function () { if (callback) callback(); $(this).dialog('destroy').remove(); }
        });
    });
}

// An AddForm link (<a class="AddForm" href="form" title="dialog title" rel="table id">) opens its form in a dialog;
// the answer's AddedRows become rows of the table, an Error answer is shown and keeps the dialog open. On a config table
// (MakeConfigtablesArray) its preSubmitCheck runs before the post, the rows are added by AddtoTable and its callback
// gets the answer and "insert" (this: the link).
$(document).on('click', 'a.AddForm', function (e) {
    var link = $(this), href = link.attr('href'), config = $('#' + link.attr('rel')).data('configtable') || {};
    if (!href || href === '#') return;
    e.preventDefault();
    StandardDialog(href, link.attr('title'), function (data) {
        var answer = JSON.parse(data);
        if (answer.Error) {
            CustomAlert(answer.Emsg, 'Error', 'error');
            return false;
        }
        if (config.table) {
            AddtoTable(config.table, answer);
            if (config.callback) config.callback.call(link.get(0), answer, 'insert');
        } else $.each(answer.AddedRows, function (i, row) { $('#' + link.attr('rel')).append('<tr><td>' + row.join('</td><td>') + '</td></tr>'); });
    }, undefined, undefined, undefined, config.options);
});

function htmlEncode(value) {
    return String(value).replace(/[&\u003c>"']/g, function (c) { return '&#' + c.charCodeAt(0) + ';'; });
}

function htmlDecode(value) {
    return $('<textarea/>').html(value).text();
}

// encodeURIComponent that also encodes ! ' ( ) *.
function fixedEncodeURIComponent(value) {
    return encodeURIComponent(value).replace(/[!'()*]/g, function (c) { return '%' + c.charCodeAt(0).toString(16).toUpperCase(); });
}

// Flashes an element (jQuery UI's highlight effect).
function HighlightObject(element) {
    $(element).effect('highlight', {}, 1000);
}

// 1 when version a is newer than b, -1 when older, 0 when equal (dotted numbers).
function version_compare(a, b) {
    a = String(a).split('.');
    b = String(b).split('.');
    for (var i = 0; i < Math.max(a.length, b.length); i++) {
        var x = parseInt(a[i] || 0, 10), y = parseInt(b[i] || 0, 10);
        if (x !== y) return x > y ? 1 : -1;
    }
    return 0;
}

// A ticket history line: the action, its value in its label style, and the rule that made it.
function makeTicketHistoryItem(typeId, action, actionName, type, iconColor, name, reason, ruleName) {
    return htmlEncode(action || '') + ' <span class="historylabel" style="' + htmlEncode(iconColor || '') + '">' + htmlEncode(actionName || '') + '</span>'
        + (ruleName ? ' ' + htmlEncode(ruleName) : '');
}

// The top bar's search form posts only with a search text.
function allowpost() {
    return $.trim($('#q').val()) !== '';
}

var Selected = {
    // Checks the check-all box #checkAllId when every box of the .tableClass table is checked.
    Checkselected: function (checkAllId, tableClass) {
        var boxes = $('.' + tableClass + ' input:checkbox');
        $('#' + checkAllId).prop('checked', boxes.length > 0 && boxes.filter(':checked').length === boxes.length);
    }
};

var Ralvorix = {
    Dialog: {
        Error: function (message, title) {
            Ralvorix.Dialog.OkMessage(title, message, 'error');
        },
        OkMessage: function (title, message, type, callback, options) {
            CustomAlert(message, title, type, undefined, callback);
            $('#DialogLoader2').dialog('option', options || {});
        },
        // callback runs on okText (Ok); cancelText (Cancel) closes.
        OkCancel: function (title, message, callback, options, okText, cancelText) {
            var buttons = {};
            buttons[okText || 'Ok'] = function () { $(this).dialog('close'); callback(); };
            buttons[cancelText || 'Cancel'] = function () { $(this).dialog('close'); };
            $('<div/>').html(message).dialog($.extend({ title: title, modal: true, buttons: buttons, close: function () { $(this).dialog('destroy').remove(); } }, options));
        }
    },
    Util: {
        // The query string of url as an object.
        ParseQueryString: function (url) {
            var result = {}, query = url.split('#')[0].split('?')[1];
            $.each(query ? query.split('&') : [], function (i, pair) {
                pair = pair.split('=');
                result[decodeURIComponent(pair[0])] = decodeURIComponent((pair[1] || '').replace(/\+/g, ' '));
            });
            return result;
        },
        // url with its query string made of values.
        Replace: function (url, values) {
            return url.split(/[?#]/)[0] + '?' + $.param(values);
        }
    }
};

// The site's time picker: the timepicker add-on on the inputs.
$.fn.LSTimePicker = function () {
    return this.timepicker();
};

// A dialog of the element (dwidth, dheight: its size); on a link, clicking it opens the link's page in one.
$.fn.lsDialog = function (options) {
    var settings = $.extend({ width: options.dwidth || 300, height: options.dheight || 'auto' }, options);
    return this.each(function () {
        var element = $(this);
        if (!element.is('a')) {
            element.dialog(settings);
            return;
        }
        element.click(function () {
            $('<div/>').appendTo('body').load(element.attr('href'), function () { $(this).dialog($.extend({ title: element.attr('title') }, settings)); });
            return false;
        });
    });
};
