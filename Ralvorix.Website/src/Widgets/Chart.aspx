<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Chart" CodeFile="Chart.aspx.cs" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form
     posts the fields LS.Widgets.Chart saves (report, charttype, txtheight, txtshowtop, the two check boxes,
     drplegendposition). The chart is drawn with jqPlot when the page has it. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Report]</td><td><asp:DropDownList ID="report" runat="server" /></td></tr>
        <tr><td>[lost: Chart type]</td><td><asp:RadioButtonList ID="charttype" runat="server" RepeatDirection="Horizontal" /></td></tr>
        <tr><td>[lost: Height]</td><td><asp:TextBox ID="txtheight" runat="server" /></td></tr>
        <tr><td>[lost: Show top]</td><td><asp:TextBox ID="txtshowtop" runat="server" /></td></tr>
        <tr><td>[lost: Show data]</td><td><asp:CheckBox ID="chkdatatable" runat="server" /></td></tr>
        <tr><td>[lost: Show legend]</td><td><asp:CheckBox ID="chkShowlegend" runat="server" /></td></tr>
        <tr><td>[lost: Legend position]</td><td><asp:DropDownList ID="drplegendposition" runat="server" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<% if (error != "") { %>
<div class="widgeterror"><%= error %></div>
<% } else { %>
<div class="widgettitle"><%: title %></div>
<div id="chart<%= TabControlID %>" class="widgetchart" style="height: <%= height %>px"></div>
<script type="text/javascript">
    if (window.jQuery && jQuery.jqplot) {
        jQuery.jqplot('chart<%= TabControlID %>', [<%= chartdata.Count > 0 ? chartdata[0] : "" %>], {
            title: '',
            seriesDefaults: { rendererOptions: { showDataLabels: true }<%= chartoptions %> },
            legend: { show: <%= showlegend ? "true" : "false" %>, location: '<%= legendposition %>', labels: <%= legend %> },
            axes: { xaxis: { ticks: <%= ticks %> } }
        });
    }
</script>
<asp:DataGrid ID="tabledata" runat="server" CssClass="widgettable" />
<% } %>
