<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Inherits="Widgets_Bookmarks" CodeFile="Bookmarks.aspx.cs" %>
<%@ Import Namespace="System.Xml.Linq" %>
<%-- The widget, with the controls its code-behind declares; the edit panel's form posts
     one title<i>/link<i> row per bookmark and nrBookmarks (a new row's number is nrBookmarks + 1). --%>
<div class="editpanel" style="display: none">
<form id="WidgetForm" runat="server">
    <table class="bookmarkrows">
<% int i = 0; foreach (XElement b in bookmarks.Elements("b")) { i++; %>
        <tr>
            <td><input type="text" name="title<%= i %>" value="<%: b.Element("title").Value %>" /></td>
            <td><input type="text" name="link<%= i %>" value="<%: b.Element("link").Value %>" /></td>
        </tr>
<% } %>
    </table>
    <asp:HiddenField ID="nrBookmarks" runat="server" />
    <input type="submit" value="Save" />
</form>
</div>
<ul class="bookmarks">
<% foreach (XElement b in bookmarks.Elements("b")) { %>
    <li><a href="<%: b.Element("link").Value %>" target="_blank"><%: b.Element("title").Value %></a></li>
<% } %>
</ul>
