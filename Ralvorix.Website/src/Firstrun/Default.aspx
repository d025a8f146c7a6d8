<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="Firstrun_Default" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
    <head>
        <meta http-equiv="X-UA-Compatible" content="IE=edge,chrome=1">
        <title>Ralvorix First Run Wizard</title>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
        <link rel="shortcut icon" href="<%= LS.General.PathPrefix() %>favicon.ico" type="image/x-icon" />    
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/style.aspx?<%: LS.General.GetWebversion()%>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/ralvorix/jquery-ui-1.10.1.custom.css" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/bootstrap-select.css?<%: LS.General.GetWebversion()%>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/firstrun.css?<%: LS.General.GetWebversion()%>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/Tickbox.css?<%: LS.General.GetWebversion()%>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/firstrun-admincredentials.css.aspx?<%: LS.General.GetWebversion()%>" />
        <script src="<%= LS.General.PathPrefix() %>js/jquery-1.9.1.min.js" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery-ui-1.10.1.custom.min.js" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js" type="text/javascript"></script>
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/ralvorix.js.aspx?<%: LS.General.GetWebversion()%>"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.validate_1-11-1.js.aspx?<%: LS.General.GetWebversion()%>" type="text/javascript" language="javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Validate-additional-methods-v6.js?<%: LS.General.GetWebversion()%>" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Firstrun.js.aspx" type="text/javascript"></script>
        <script type="text/javascript">
            var adminCredentialsFilledIn = <% if(ViewModel.AreAdminCredentialsFilledIn) { %>true<% } else { %>false<% } %>;
        </script>
    </head>
    <body>
        <div id="loadingDialog" class="ui-widget-overlay" style="position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1000001; display: none;"></div>
        <div id="loadingDialog2" style="padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:45%; z-index: 1000009; display: none;">
            <img style="float:left;margin-right:5px;" src="<%= LS.General.PathPrefix() %>images/loading.gif" />
            <div style="float:left;">Processing ...</div>
        </div>
        
        <div id="firstrunOverlay">
            <div id="firstrunModel">
                <form id="firstrunform" runat="server">
                    <% foreach (var page in ViewModel.MenuItems) {
                        Server.Execute(LS.General.PathPrefix() + page.Page);
                    } %>
                    <div id="firstrunValidation"></div>
                    <div id="infoBalloon" style="display: none;">
                        <div style="width: 16px; height: 16px; position: fixed"></div>
                        <p style="padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;"></p>
                    </div>
                </form>
                <div class="firstrunButtons" id="firstrunButtonsPrevious" style="float: left;">
                    <table>
                        <tr>
                            <td>
                                <div>
                                    <a href="#" class="btn" id="previousBtn" style="display: none;" onmousedown="return false">Previous</a>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id="firstrunNavigation">
                    <div id="firstrunPages">
                        <ol>
                            <% int i = 1;
                             int menuItemwidth = ViewModel.MenuItemWidth;%>
                            <% foreach(var item in ViewModel.MenuItems) {%>
                                <li <% if(i==1) { %>class="is-active"<%} else if(i == ViewModel.MenuItems.Count) { %>class="progress__last"<% }%> 
                                    data-step="<%: i %>" data-menuItem="<%: item.ItemNumber %>" style="width: <%: menuItemwidth %>px">
                                    <span>
                                        <%: item.Name %>
                                    </span>
                                </li>
                                <% i++;
                            } %>
                        </ol>
                    </div>
                    <div class="firstrunButtons" id="firstrunButtonsNext" style="float: right;">
                        <table>
                            <tr>
                                <td>
                                    <div>
                                        <a href="#" class="btn" id="nextBtn" onmousedown="return false">Next</a>
                                    </div>
                                </td>
                            </tr>
                        </table>
                    </div>
                </div>
            </div>
        </div>
        <div id="load">
            <div id="arrow"></div>
            <div id="ac"></div>
        </div>
    </body>
</html>
