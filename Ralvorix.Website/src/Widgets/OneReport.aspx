<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_OneReport" CodeFile="OneReport.aspx.cs" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form posts
     the fields LS.Widgets.OneReport saves (report, txtheight, txttop). The report's rows come from Reportjson.aspx. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Report]</td><td><asp:DropDownList ID="report" runat="server" /></td></tr>
        <tr><td>[lost: Height]</td><td><asp:TextBox ID="txtheight" runat="server" /></td></tr>
        <tr><td>[lost: Show top]</td><td><asp:TextBox ID="txttop" runat="server" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<% if (State == null) { %>
<div class="widgetinfo">[lost: Please select a report to show.]</div>
<% } else { %>
<div class="widgettitle"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=<%: HttpUtility.UrlEncode(report.SelectedValue) %>&amp;title=<%: HttpUtility.UrlEncode(title) %>"><%: title %></a></div>
<div id="onereport<%= TabControlID %>" class="widgetreport" style="height: <%: height %>px; overflow: auto"></div>
<script type="text/javascript">
    $.getJSON('<%= LS.General.PathPrefix() %>Reportjson.aspx', { det: '<%= HttpUtility.JavaScriptStringEncode(report.SelectedValue) %>', top: <%= top %> }, function (r) {
        var box = $('#onereport<%= TabControlID %>');
        if (r.Error) { box.text(r.Emsg); return; }
        var t = $('<table class="widgettable" width="100%"></table>'), h = $('<tr></tr>');
        $.each(r.Columns, function (i, c) { h.append($('<th></th>').text(c)); });
        t.append(h);
        $.each(r.AddedRows, function (i, row) {
            var tr = $('<tr></tr>');
            $.each(row, function (j, cell) { tr.append($('<td></td>').text(cell)); });
            t.append(tr);
        });
        box.append(t);
    });
</script>
<% } %>
