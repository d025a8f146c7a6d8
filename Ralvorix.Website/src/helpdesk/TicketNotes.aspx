<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="helpdesk_TicketNotes" CodeFile="TicketNotes.aspx.cs" %>
<%-- One page (?p=, maxnotesperpage a page) of the ticket's notes (?tid=) as
     LS.WS.TicketNotes.Load leaves them: the writer, the date, the note (already filtered), its calendar invites,
     its attachments (through HelpdeskActions.aspx's getattachement, as the note's inline images are) and the
     last edit line. --%>
<div class="ticketnotes" data-ticketid="<%= ticketdata.Rows[0]["ticketid"] %>" data-subtype="<%= subtype %>">
<% foreach (System.Data.DataRow note in notes.Rows) { %>
    <div class="ticketnote notetype<%= note["notetype"] %>" id="note<%= note["noteid"] %>" data-noteid="<%= note["noteid"] %>" data-dtype="<%= note["dtype"] %>" data-status="<%= note["status"] %>">
        <div class="ticketnoteheader">
            <span class="ticketnotename"><%: note["Displayname"] %></span>
            <span class="ticketnotedate"><%: ((DateTime)note["date"]).ToString(LS.User.Current().DateTimeFormat) %></span>
            <% if (note["timeworked"] != DBNull.Value && note["timeworkedname"] != DBNull.Value) { %>
            <span class="ticketnotetimeworked"><%: note["timeworked"] %> (<%: note["timeworkedname"] %>)</span>
            <% } %>
        </div>
        <div class="ticketnotecontent"><%= note["note"] %></div>
        <%= note["calendar"] %>
        <% var files = note["files"] as System.Data.DataTable;
           if (files != null && files.Rows.Count > 0) { %>
        <div class="ticketnotefiles">
            <% foreach (System.Data.DataRow file in files.Rows) { %>
            <a href="HelpdeskActions.aspx?action=getattachement&amp;fileuid=<%: file["uid"] %>&amp;nid=<%= note["noteid"] %>"><%: file["filename"] %></a>
            <% } %>
        </div>
        <% } %>
        <%= note["appendage"] %>
    </div>
<% } %>
</div>
