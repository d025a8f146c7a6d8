<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Translations.aspx.cs" Inherits="configuration_Translations_TranslationActions" EnableViewState="false" EnableEventValidation="false" %>
<%-- The translations page's actions, which LS.CF.TranslationActions.Load writes as JSON. --%>
