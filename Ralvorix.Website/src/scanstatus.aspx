<%@ Page Language="C#" CodeFile="scanstatus.aspx.cs" Inherits="scanstatus" AutoEventWireup="true" EnableViewState="false" EnableSessionState="ReadOnly" ResponseEncoding="utf-8" %>
<%@ Import Namespace = "LS" %>
<% LS.General.CheckWebsiteAccess();
   Response.CacheControl = "no-cache";
   Response.AddHeader("Pragma", "no-cache");
   Response.Expires = -1;
   
   if (Serverdown == false)
   {
       if (Inprogress)
       { %> 
<img src="<%=LS.General.PathPrefix()%>images/scanning.gif" width="16" height="11" id="scanimage" rel="1"/> Scan in progress
  
   <% }
   else if (Placeinqueue.ToString() != "0")
   { %> 
  <img src="<%=LS.General.PathPrefix()%>images/scanning.gif" width="16" height="11" id="scanimage" rel="1"/> Queued: <%: Placeinqueue %>
      <% }
   else
   { %>
      <img src="<%=LS.General.PathPrefix()%>images/idle.png" width="16" height="11" id="scanimage" rel="0"/>
      <% }
   }
   else
    { %>
<span class="rred" rel="0">Scanserver unavailable</span>
   <% } %>
