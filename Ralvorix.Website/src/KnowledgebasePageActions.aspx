<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Knowledgebase_KnowledgebasePageActions" CodeFile="KnowledgebasePageActions.aspx.cs" %>
<%-- The main menu's knowledge base item (action=kbmenuli), with the search field, its
     message and preview that main.master.js names; its label is a placeholder. The other actions answer from LS. --%>
<% if (Request["action"] == "kbmenuli") { %>
<a href="<%= LS.General.PathPrefix() %>Knowledgebase/Default.aspx"><span class="wspan"><img src="<%= LS.General.PathPrefix() %>images/wh-knowledgebase.png" width="12" height="12" border="0" style="margin-right:4px;vertical-align: middle;"/>[lost: knowledge base menu]</span></a>
<div class="menubox">
    <input type="text" id="kbsearchinmenu" class="stylish" />
    <a href="#" id="kbsearchinmenubtn" class="btn">[lost: search button]</a>
    <span id="kbsearchinmenuerr" style="display: none;"></span>
    <div id="kbsearchpreviewinmenu" style="display: none;"></div>
</div>
<% } %>
