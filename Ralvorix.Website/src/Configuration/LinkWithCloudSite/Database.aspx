<%@ Page Language="C#" AutoEventWireup="true" Inherits="LS.NoViewStatePage" %>

<div id="datatable" name="datatable" align="center" class="configtable">
    <table cellpadding="1" cellspacing="1">
        <thead>
            <tr>
                <th rowspan="2">MS SQL Instance name</th>
                <th rowspan="2">MS SQL Version</th>
                <th rowspan="2">Database name</th>
                <th rowspan="2">Data size (MB)</th>
                <th rowspan="2">Log size (MB)</th>
                <th rowspan="2">Index size (MB)</th>		
                <th rowspan="2">Number of changes</th>
                <th rowspan="2">Last known inventory update</th>
                <th colspan="3" align="center">Synced</th>
                <th colspan="3" align="center">Not synced</th>
                <th rowspan="2">Last sync action</th>
		        <th rowspan="2"></th>
            </tr>
            <tr>
                <th>Timestamp</th><th># rows</th><th>Size (MB)</th>
                <th>Timestamp</th><th># changes</th><th># rows</th>
            </tr>
        </thead>
        <tbody>       
        </tbody>
    </table>
    <br />
    <a href="https://www.ralvorix.com/mold.aspx?action=managedatabase" class="button" target="_blank">Manage databases</a>
