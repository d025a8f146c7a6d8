<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Gauges" CodeFile="Gauges.aspx.cs" %>
<%-- The widget; the edit panel's form posts the shown gauges (comma-separated) in
     hfShowGauges and this widget's id in widgetId. A gauge's needle turns from 0 to 180 degrees. --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server" onsubmit="var g = []; $(this).find('input.gauge:checked').each(function () { g.push(this.value); }); $(this).find('input[name=hfShowGauges]').val(g.join(','));">
<% foreach (string g in allGauges) { %>
    <label><input type="checkbox" class="gauge" value="<%= g %>"<%= Shown(g) ? " checked=\"checked\"" : "" %> /> [lost: <%= g %>]</label>
<% } %>
    <asp:HiddenField ID="hfShowGauges" runat="server" />
    <asp:HiddenField ID="widgetId" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<% if (Shown("unassigned-tickets")) { %>
<div class="gauge unassigned-tickets">
    <div class="needle" style="transform: rotate(<%= double.IsNaN(angle) ? 0 : angle %>deg)"></div>
    <div>[lost: Unassigned tickets] <%= unassigned %> / <%= assigned + unassigned %></div>
</div>
<% } %>
<% if (Shown("sla-violated")) { %>
<div class="gauge sla-violated">
    <div class="needle" style="transform: rotate(<%= double.IsNaN(angleChartTwo) ? 0 : angleChartTwo %>deg)"></div>
    <div>[lost: SLA violated] <%= overtime %> / <%= intime + overtime %></div>
</div>
<% } %>
