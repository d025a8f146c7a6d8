<%@ Page Language="C#" CodeFile="FirstRunScan.aspx.cs" Inherits="Firstrun_FirstRunScan" EnableViewState="false" %>
<%-- The wizard's "Scan" step (#firstrunScan, which FirstRun.js shows after saving the
     wizard) with the elements its poll (this page's action=getdata, which answers the scan server's JSON) fills,
     and the count-down to the asset list. --%>
<% if (Request["action"] != "getdata") { %>
<div id="firstrunScan" class="firstrunTopic" style="display: none;">
    <h3>Scanning your network</h3>
    <div id="scanserverinfo">
        <div id="scanserver" style="display: none;"><img alt="" width="16" height="16" align="absbottom" /> <span></span></div>
    </div>
    <table>
        <tr><td>Scanned:</td><td id="scancompl">0</td></tr>
        <tr><td>Processing:</td><td id="scanproc">0</td></tr>
        <tr><td>Queued:</td><td id="scanque">0</td></tr>
        <tr><td>Discovered assets:</td><td id="discoveredAssets">0</td></tr>
    </table>
    <div id="scanservers" style="display: none;"></div>
    <table id="lastscans"><tbody></tbody></table>
    <p>Going to your assets in <span id="closingFirstrun">5</span> seconds.</p>
</div>
<% } %>
