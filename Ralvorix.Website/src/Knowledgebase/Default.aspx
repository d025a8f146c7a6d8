<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Knowledgebase_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<%-- The knowledge base that HelpdeskKnowledgebase.Load fills: the categories the user may
     read (with their article counts), then a category's articles (?catid=, at most maxkbarticles of them), the session's
     search results (?srch=1, which main.master.js's menu search opens after KnowledgebasePageActions' setkbsearch), or one
     article (?kbid=) with its attachments through KnowledgebasePageActions' getattachment. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Knowledge base</title>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<% string kb = LS.General.PathPrefix() + "Knowledgebase/"; %>
<h1>Knowledge base</h1>
<a class="btn AddForm" href="<%= kb %>Knowledgebase/KnowledgebaseActions.aspx?action=addkbcategory" title="Add category" rel="kbcategories"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" />&nbsp;Add category</a>
<a class="btn AddForm" href="<%= kb %>Knowledgebase/KnowledgebaseActions.aspx?action=addkbarticle" title="Add article" rel="kbarticles"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" />&nbsp;Add article</a>
<table class="configtable" id="kbcategories">
    <% foreach (LS.Models.KBCategory category in kbcategories.Values.OrderBy(c => c.SortOrder)) { %>
    <tr id="<%= category.KBCatergoryID %>"><td><span class="kbcolor" style="background-color: <%: category.Color %>;">&nbsp;</span>
        <a href="<%= kb %>Default.aspx?catid=<%= category.KBCatergoryID %>"><%: category.GetNameTranslation() %></a> (<%= category.ArticleCount %>)</td></tr>
    <% } %>
</table>
<% if (kbcategories.Count == 0) { %><p class="nokb">[lost: no knowledge base categories]</p><% } %>
<% if (Request["kbid"] != null) { foreach (LS.Models.KBArticle article in kbData.Values) { %>
<div class="kbarticle" id="kbarticle<%= article.KBArticleID %>">
    <h2><%: article.GetNameTranslation() %></h2>
    <div class="kbcategory"><a href="<%= kb %>Default.aspx?catid=<%= article.Category.KBCatergoryID %>"><%: article.Category.GetNameTranslation() %></a></div>
    <div class="kbmessage"><%= article.GetMessageTranslation() %></div>
    <ul class="kbfiles">
    <% foreach (System.Data.DataRow file in files.Rows) { if (file["dontshow"].ToString() == "1") continue; %>
        <li><a href="<%= kb %>KnowledgebasePageActions.aspx?action=getattachment&kbid=<%= article.KBArticleID %>&fileuid=<%= HttpUtility.UrlEncode(file["uid"].ToString()) %>"><%: file["filename"] %></a></li>
    <% } %>
    </ul>
</div>
<% } } else { %>
<table class="configtable" id="kbarticles">
    <% foreach (LS.Models.KBArticle article in kbData.Values.OrderBy(a => a.SortOrder).Take(maxkbarticles)) { %>
    <tr id="<%= article.KBArticleID %>"><td><a href="<%= kb %>Default.aspx?kbid=<%= article.KBArticleID %>"><%: article.GetNameTranslation() %></a></td><td><%: article.Category.GetNameTranslation() %></td></tr>
    <% } %>
</table>
<% } %>
</asp:Content>
