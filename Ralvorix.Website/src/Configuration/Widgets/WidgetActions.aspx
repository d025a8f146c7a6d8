<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Widgets_WidgetActions" EnableViewState="false" EnableEventValidation="false" CodeFile="WidgetActions.aspx.cs" ResponseEncoding="utf-8" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] == "addWidget")
    {%>
<form runat="server" class="frmConfigPopup">
      <select title="icon" class="fsinput selsearchc">
      <% foreach(string i in Icons) {%>
          <option value="<%:i%>"><%:i%></option>
          <%}%>
      </select><br />

  <p class="s12"><img src="<%=LS.General.PathPrefix() %>images/lightbulb.png">&nbsp;Widgets must be placed in the /WidgetsCustom folder.</p>
  </form>
<%}%>
