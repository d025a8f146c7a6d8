<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_TimeChart" CodeFile="TimeChart.aspx.cs" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Web.Script.Serialization" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form posts
     the fields LS.Widgets.TimeChart saves (report, charttype, txtheight, standardTimeRange with startdate/enddate in the
     user's date format for Custom (0), the three check boxes, drplegendposition). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table>
        <tr><td>[lost: Report]</td><td><asp:DropDownList ID="report" runat="server" /></td></tr>
        <tr><td>[lost: Chart type]</td><td><asp:RadioButtonList ID="charttype" runat="server" RepeatDirection="Horizontal" /></td></tr>
        <tr><td>[lost: Time range]</td><td><select name="standardTimeRange">
<% foreach (LS.Widgets.TimeChart.TimeRange r in Enum.GetValues(typeof(LS.Widgets.TimeChart.TimeRange))) { %>
            <option value="<%= (int)r %>"<%= r == timeRange ? " selected=\"selected\"" : "" %>>[lost: <%= r %>]</option>
<% } %>
        </select>
        <input type="text" name="startdate" value="<%: startdate == DateTime.MinValue ? "" : startdate.ToString(LS.User.Current().DateFormat) %>" />
        <input type="text" name="enddate" value="<%: enddate == DateTime.MinValue ? "" : enddate.ToString(LS.User.Current().DateFormat) %>" /></td></tr>
        <tr><td>[lost: Height]</td><td><asp:TextBox ID="txtheight" runat="server" /></td></tr>
        <tr><td>[lost: Show legend]</td><td><asp:CheckBox ID="chkShowlegend" runat="server" /></td></tr>
        <tr><td>[lost: Averages]</td><td><asp:CheckBox ID="chkAverages" runat="server" /></td></tr>
        <tr><td>[lost: Totals]</td><td><asp:CheckBox ID="chkTotals" runat="server" /></td></tr>
        <tr><td>[lost: Legend position]</td><td><asp:DropDownList ID="drplegendposition" runat="server" /></td></tr>
    </table>
    <input type="submit" value="Save" />
</form>
</div>
<% if (error != "") { %>
<div class="widgeterror"><%: error %></div>
<% } else {
    var js = new JavaScriptSerializer();
    var labels = data.Values.SelectMany(s => s.Keys).Distinct().ToList(); %>
<div class="widgettitle"><%: title %></div>
<div id="timechart<%= TabControlID %>" class="widgetchart" style="height: <%= height %>px"></div>
<script type="text/javascript">
    if (window.jQuery && jQuery.jqplot) {
        jQuery.jqplot('timechart<%= TabControlID %>', <%= js.Serialize(data.Values.Select(s => labels.Select(l => s.ContainsKey(l) ? s[l] : 0)).ToList()) %>, {
            seriesDefaults: { rendererOptions: {}<%= chartoptions %> },
            legend: { show: <%= showlegend ? "true" : "false" %>, location: '<%= legendposition %>', labels: <%= js.Serialize(data.Keys.Select(HttpUtility.HtmlEncode).ToList()) %> },
            axes: { xaxis: { ticks: <%= js.Serialize(labels.Select(HttpUtility.HtmlEncode).ToList()) %>, tickOptions: { angle: <%= labelAngle %> } } }
        });
    }
</script>
<% } %>
