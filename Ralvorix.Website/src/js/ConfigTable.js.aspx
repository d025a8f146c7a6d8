<%@ Page Language="C#" ContentType="text/javascript" ResponseEncoding="utf-8" EnableViewState="false" %><%-- The config tables' script: the config, software, scanning and asset masters load it after jEditable; the tables' actions pages answer its posts. --%>
// The row of from (a cell, a cell's link or a row's checkbox or select) as an object: each other cell's axis with its
// content, the edited cell's value before the edit (originalvalue), the row's id (row_id), a checkbox's title with 1 or
// 0, a select's title with its value, and the action.
function GetSubmitJSONrow(from, action) {
    var row = {}, tr = $(from).closest("tr");
    tr.children("td").each(function () {
        var title = $.trim($(this).attr("axis") || "");
        if (title != "" && $(this).has("form").length == 0 && $(this).index() != $(from).index()) row[title] = $.trim($(this).html());
    });
    row.originalvalue = $.trim(from.revert);
    if (tr.attr("id") != undefined) row.row_id = tr.attr("id");
    if ($(from).is("input:checkbox")) row[$(from).prop("title")] = $(from).prop("checked") ? 1 : 0;
    else if ($(from).is("select")) row[$(from).prop("title")] = $(from).val();
    row.action = $.trim(action);
    return row;
}

// Makes the cells (but .lock and .dummy ones) editable in place (an empty cell stays empty): the new value is checked by
// the cell's classes (and nospecialsigns), posted to url with the cell's row and its table's id as action; the answer's
// first value is shown, an Error answer's message too.
function MakeEditable(cells, url) {
    cells.not(".lock, .dummy").editable(url, {
        height: "16px",
        select: true,
        tooltip: "Click to edit",
        placeholder: "",
        submitdata: function () { return GetSubmitJSONrow(this, $(this).closest("table").attr("id")); },
        onsubmit: function () {
            $(this).children().first().attr("class", $(this).parent().attr("class")).addClass("nospecialsigns");
            $(this).validate();
            return $(this).valid();
        },
        onerror: function (settings, original, xhr) { CustomAlert(xhr.responseText, "Error", "error"); },
        callback: function (data) {
            var answer = $.parseJSON(data);
            if (answer.Error) CustomAlert(answer.Emsg, "Error", "error");
            $(this).html(answer.AddedRows[0][0]);
            HighlightObject(this);
        }
    });
}

// Makes each table of selector a dataTable (options added to unpaged, unfiltered defaults) whose cells are editable
// through url; a row's delete link (a.table-action-deletelink, its rel the action) posts the row to url and, unless the
// answer is an Error, removes the row and gives the answer and "delete" to callback. The table keeps its dataTable,
// callback and addOptions (preSubmitCheck) for the AddForm links whose rel is its id. Returns the dataTables by table id
// (the fourth argument is not read).
function MakeConfigtablesArray(selector, url, options, unused, callback, addOptions) {
    var tables = {};
    // A column definition's fnRender writes its column's cells from { aData: the row's values }.
    $.each((options || {}).aoColumnDefs || [], function (i, def) {
        if (def.fnRender) def.mRender = function (data, type, row) { return def.fnRender({ aData: row }); };
    });
    $(selector).each(function () {
        var table = $(this);
        tables[table.attr("id")] = table.dataTable($.extend({ bPaginate: false, bFilter: false, bInfo: false, bAutoWidth: false }, options));
        table.data("configtable", { table: tables[table.attr("id")], callback: callback, options: addOptions });
        MakeEditable(table.find("tbody td"), url);
        table.on("click", "a.table-action-deletelink", function (e) {
            e.preventDefault();
            var link = this, row = $(link).closest("tr").get(0);
            $.post(url, GetSubmitJSONrow($(link).parent(), link.rel), function (data) {
                var answer = $.parseJSON(data);
                if (answer.Error) return CustomAlert(answer.Emsg, "Error", "error");
                table.dataTable().fnDeleteRow(row);
                if (callback) callback.call(link, answer, "delete");
            }, "text");
        });
    });
    return tables;
}

// Adds the answer's AddedRows to the dataTable table as copies of its template row (tr.dummy, whose cells carry the
// axes) and counts them in the table's newRowCount.
function AddtoTable(table, answer) {
    $.each(answer.AddedRows, function (i, values) {
        var row = table.find("tbody tr.dummy").first().clone().removeClass("dummy");
        row.children("td").each(function (j) { if (values.length > j) $(this).html(values[j]); });
        table.api().row.add(row.get(0)).draw();
        table.newRowCount++;
    });
}
