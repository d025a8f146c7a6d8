<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" CodeFile="Translations.aspx.cs" Inherits="configuration_Translations_Translations" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- From the fields its code-behind fills: the default language and the languages, each
     enabled or not; choosing one loads its translations (getTranslation) from TranslationActions.aspx, which also saves a
     changed text (tblTranslations), enables a language (enableLanguage) and sets the default (updateDefaultLanguage). --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Translations | Configuration</title>
<script type="text/javascript">
    $(document).ready(function () {
        var actions = "<%= LS.General.PathPrefix() %>configuration/Translations/TranslationActions.aspx";
        $("#navigationLeft a#translations").addClass("active");
        $("#defaultlanguage").on("change", function () {
            $.post(actions, { action: "updateDefaultLanguage", selectedLanguageCode: $(this).val() });
        });
        $("#languages input[type=checkbox]").on("change", function () {
            $.post(actions, { action: "enableLanguage", selectedLanguageCode: $(this).closest("tr").attr("data-code"), languageEnabled: this.checked ? "1" : "0" });
        });
        $("#languages a.translate").on("click", function (e) {
            e.preventDefault();
            $.post(actions, { action: "getTranslation", selectedLanguageCode: $(this).closest("tr").attr("data-code") }, function (rows) {
                var body = $("#tblTranslations tbody").empty();
                $.each(typeof rows === "string" ? $.parseJSON(rows) : rows, function (i, row) {
                    body.append($("<tr/>").append($("<td/>").text(row.Key), $("<td/>").text(row.Value), $("<td/>").text(row.Translation)));
                });
            });
        });
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<h1>Translations</h1>
<table class="configtable">
    <tr><td>Default language</td><td><select id="defaultlanguage">
    <% foreach (var language in Languages.Values) { %>
        <option value="<%: language.Code %>" <%= language.Id == DefaultLanguage.Id ? "selected=\"selected\"" : "" %>><%: language.Name %></option>
    <% } %>
    </select></td></tr>
</table>
<table class="configtable" id="languages">
    <thead><tr><th>Language</th><th>English name</th><th>Code</th><th>Enabled</th><th></th></tr></thead>
    <tbody>
    <% foreach (var language in Languages.Values) { %>
        <tr id="<%= language.Id %>" data-code="<%: language.Code %>">
            <td><%: language.Name %></td><td><%: language.EnglishName %></td><td><%: language.Code %></td>
            <td><input type="checkbox" <%= language.Enabled ? "checked=\"checked\"" : "" %> <%= language.Supported ? "" : "disabled=\"disabled\"" %> /></td>
            <td><a href="#" class="translate">[lost: translate text]</a></td>
        </tr>
    <% } %>
    </tbody>
</table>
<table class="configtable" id="tblTranslations">
    <thead><tr><th>Key</th><th>Text</th><th>Translation</th></tr></thead>
    <tbody></tbody>
</table>
</asp:Content>
