<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="AddTabs" CodeFile="AddTabs.aspx.cs" %>
<%-- The add-tab page, with the controls its code-behind declares. The post carries the
     name's checksum as the pages' setChksm() makes it; the answer is the new tab's id, which the dashboard opens. --%>
<% if (!IsPostBack) { %>
<!DOCTYPE html>
<html>
<head>
    <title>Add tab</title>
    <script src="<%= LS.General.PathPrefix() %>js/jquery-1.9.1.min.js" type="text/javascript"></script>
</head>
<body>
<form id="addtabform" runat="server">
    <input type="text" id="txtTabs" runat="server" />
    <asp:CheckBox ID="isGlobal" runat="server" Text="Global tab" />
    <input type="hidden" id="chksm" name="chksm" value="" />
    <input type="submit" value="Save" />
</form>
<script type="text/javascript">
    $('#addtabform').submit(function (e) {
        e.preventDefault();
        var name = $('#txtTabs').val(), codes = '';
        for (var j = 0; j < name.length; j++) {
            codes += name.charCodeAt(j);
        }
        $('#chksm').val(((codes / 15) + "").replace('.', '').replace(',', '').substring(0, 10));
        $.post($(this).attr('action'), $(this).serialize(), function (tabid) {
            if ($.trim(tabid) != '0') window.location = '<%= LS.General.PathPrefix() %>Default.aspx?tabid=' + $.trim(tabid);
        });
    });
</script>
</body>
</html>
<% } %>
