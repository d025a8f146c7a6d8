<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="scanning_Credentials_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- Lost markup, written plainly: the scanning credentials page of the Scanning menu (#navigationLeft a#credentials).
     It loads the credentials list (CurrentCredentials.aspx) and the mappings (CredentialsMappings.aspx), both
     precompiled pages, and opens credentialsactions.aspx's dialogs (addcred, editcred, loadimportcredentials); the
     list's links carry no id, its rows do (the row id is the CredID). --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Scanning credentials | Scanning</title>
<script type="text/javascript">
    var credentialsActions = '<%= LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx';
    function loadCredentials() {
        $('#currentcredentials').load('<%= LS.General.PathPrefix() %>Scanning/Credentials/CurrentCredentials.aspx');
        $('#credentialmappings').load('<%= LS.General.PathPrefix() %>Scanning/Credentials/CredentialsMappings.aspx');
    }
    function openCredentialsDialog(url, title) {
        $('#credentialsdialog').load(url, function () {
            $('#credentialsdialog').dialog({ modal: true, width: 520, title: title });
        });
    }
    $(document).ready(function () {
        $("#navigationLeft a#credentials").addClass("active");
        loadCredentials();
        $('#addcredential').click(function (e) { e.preventDefault(); openCredentialsDialog(credentialsActions + '?action=addcred', $(this).text()); });
        $('#importcredentials').click(function (e) { e.preventDefault(); openCredentialsDialog(credentialsActions + '?action=loadimportcredentials', $(this).text()); });
        $(document).on('click', '#currentcredentials a[href*="credentialsactions.aspx"], #credentialmappings a[href*="credentialsactions.aspx"]', function (e) {
            e.preventDefault();
            var id = $(this).closest('tr').attr('id');
            var url = this.href + (id ? '&id=' + encodeURIComponent(id) : '');
            if (url.indexOf('action=editcred') > -1) openCredentialsDialog(url, $(this).attr('title') || 'Edit credential');
            else $.get(url, loadCredentials);
        });
        // The dialogs' forms post to their page (their action keeps the query) and answer JSON.
        $(document).on('submit', '#credentialsdialog form:not(#importForm)', function (e) {
            e.preventDefault();
            $.post($(this).attr('action'), $(this).serialize(), function (data) {
                var ret = typeof data === 'string' ? $.parseJSON(data) : data;
                if (ret.Error) $('#credentialsdialog .verror').text(ret.Emsg);
                else { $('#credentialsdialog').dialog('close'); loadCredentials(); }
            });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<div id="credentialspage">
    <h1>Scanning credentials</h1>
    <div class="buttons">
        <a href="#" id="addcredential" class="button">Add credential</a>
        <a href="#" id="importcredentials" class="button">Import credentials</a>
    </div>
    <h2>Credentials</h2>
    <div id="currentcredentials"></div>
    <h2>Credential mappings</h2>
    <div id="credentialmappings"></div>
    <div id="credentialsdialog" style="display: none;"></div>
</div>
</asp:Content>
