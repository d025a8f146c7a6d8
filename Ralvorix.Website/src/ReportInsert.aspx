<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" CodeFile="ReportInsert.aspx.cs" Inherits="ReportInsert" %>
<%-- A report shown inside another page's frame (the Office 365 organization tabs'
     ReportInsert.aspx?det=<report>&@<parameter>=...&title=): its title and its rows, which the page's script fetches
     from ReportJson.aspx as report.aspx does (det, the parameters, top and page; the answer's Columns and AddedRows). --%>
<!DOCTYPE html>
<html>
<head>
    <title><%: title %></title>
    <script type="text/javascript">
        function loadReportInsert(xhr) {
            xhr.open('POST', '<%= LS.General.PathPrefix() %>ReportJson.aspx?det=<%= HttpUtility.JavaScriptStringEncode(Server.UrlEncode(reportname)) %><%= HttpUtility.JavaScriptStringEncode(dbparams) %>&top=100&page=1&cache=1');
            xhr.onload = function () {
                var data = JSON.parse(xhr.responseText), table = document.getElementById('reptable'), row, i, j;
                if (data.Error) { document.getElementById('reporterror').textContent = data.Emsg; return; }
                row = table.tHead.insertRow(-1);
                for (i = 0; i < data.Columns.length; i++) row.insertCell(-1).textContent = data.Columns[i];
                for (j = 0; j < data.AddedRows.length; j++) {
                    row = table.tBodies[0].insertRow(-1);
                    for (i = 0; i < data.AddedRows[j].length; i++) row.insertCell(-1).textContent = data.AddedRows[j][i];
                }
            };
            xhr.send();
        }
    </script>
</head>
<body onload="loadReportInsert(new XMLHttpRequest());">
    <h2 id="reporttitle"><%: title %></h2>
    <div id="reporterror" class="rred"></div>
    <table id="reptable" class="reptable" data-report="<%: reportname %>" data-licensedassets="<%= licensedAssets %>">
        <thead></thead>
        <tbody></tbody>
    </table>
</body>
</html>
