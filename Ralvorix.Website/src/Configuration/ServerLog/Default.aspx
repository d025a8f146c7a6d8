<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" debug="true" Inherits="configuration_SystemErrors_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="ExtensionMethods" %>
<%@ Import Namespace="LS.Enums" %>




<asp:content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>System log (<%=Result.Rows.Count %>)</title>
    
    <script src="<%= LS.General.PathPrefix() %>js/sorttable.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
    
    <script type="text/javascript">

        $(document).ready(function() {
              <%  if (Servers.Rows.Count > 1){ %>
             $("#selectserverd").css("width", $(window). width() - $("#navigationLeft").width());
            
               $("#reptablewrapper").css("margin-top", $("#selectserverd").height()-37);
               $("#reptitle").css("margin-top", $("#selectserverd").height()-37);
              <%} %>

            //set menu act
            $("#navigationLeft a#serverlog").addClass("active");
            $("#serverlogstblleft a").filter(function () {
                return $(this).text().indexOf('<%: Scanserver %>') >= 0;
            }).first().addClass("active");

            try {
                sorttable.makeSortable($("#reptable")[0]); //sortable bug fix
            } catch(e) {

            }

         

            //IE contains fix
            jQuery.expr[':'].Contains = function(a, i, m) {
                return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
            };
            
            var test = $("#reptablehead tr:first th");

            var colspan = "<colgroup id='clgroup'>";
            for (var i = 1; i <= test.length; i++) {
                var element = $("#reptablehead th:nth-child(" + i + ")");
               //Dirty fix for dirty browser - IE7 box model 'feature'

                if($.browser.msie && parseInt($.browser.version, 10) == 7) colspan += "<col width='" + element.innerWidth() + "'/>";//for IE7 only 
                else  colspan += "<col width='" + element.outerWidth() + "'/>";//for good browsers
            }
             colspan += "<col width='100%'/>";
            colspan += "</colgroup>";


            

             if(!($.browser.msie == true && parseInt($.browser.version, 10) == 7)){
            $("#reptable").attr("width", $("#reptable").width());
            $("#reptable").css("table-layout", "fixed");

            $("#reptable").prepend(colspan);
            var newhead = colspan + $("#reptablehead").html();
            $("#reptablewrapper").append("<table  id='newhead' class='reporttable borderbot' width='" + $("#reptable").width() + "'  cellpadding='0' cellspacing='0' >" + newhead + "</table>");
            $("#newhead").css("position", "fixed");
            $("#newhead").css("margin-top", $("#reptablewrapper").css("margin-top"));
            
            }
          
            //Scroll + resize
            $(window).scroll(function () {
                $('#newhead').css({ 'left': 10 - $(this).scrollLeft() });
                $('.menuleft').css({ 'left': 10 - $(this).scrollLeft() });
                $('#reptitle').css({ 'left': 10 - $(this).scrollLeft() });
            });
            $(window).resize(function () {
                var width = $("#reptablewrapper").outerWidth();
                var marginleft = $(".menuleft").width() + 1;
                var marginright = parseInt($("#reptablewrapper table").css("margin-right")) +1;

                var lastw = 0;
                $("#reptable colgroup col").each(function (key, value) {
                    if ((key + 1) != $("#reptable colgroup col").length) lastw += $(this).width();
                });
                lastw = width - marginleft - lastw-marginright;

                $("#reptitle").width(width);
                $(".reporttable").attr("width", width - marginleft-marginright);

                //calculate last col width
                $("#reptable colgroup col:last-child").attr("width", lastw);
            });
            //SORTING
            $('#newhead tr:first-child th').on("click", function (event) {
                
                var newhead = $('#newhead');
                var colnr = $('th',newhead).index(this);
                if (colnr == 0) return true; //icon -> no sort!

                //clear all sorting icons and append right sign
                if ($(this).hasClass("sorting_desc")) {
                    $('th',newhead).removeClass("sorting_desc");
                    $('th',newhead).removeClass("sorting_asc");
                    $(this).addClass("sorting_asc");
                } else if ($(this).hasClass("sorting_asc")) {
                    $('th',newhead).removeClass("sorting_desc");
                    $('th',newhead).removeClass("sorting_asc");
                    $(this).addClass("sorting_desc");
                }else{
                    $('th',newhead).removeClass("sorting_desc");
                    $('th',newhead).removeClass("sorting_asc");
                    $(this).addClass("sorting_desc");
                }
              $("#reptable thead tr:first-child th:nth-child(" + (colnr + 1) + ")").trigger("click");
                AddEvenOddClass("#reptable");
            });
            /////////////////////////////////////////////////////////
            //Searchbar start
            //Filter fn
            $(".filtercol").on("keyup", function (e) {
                clearTimeout(window.timeout);
                window.timeout = setTimeout(function () {   filterRows(e); }, 500);
            });
            
            function filterRows(ell) {
                element = ell.target;
                ShowLoading();
                var value = element.value;
                var index = $(element).parent().index() + 1;
                if(value == "") {
                     $("#reptable tbody tr").show();
                } else {
                    $("#reptable tbody tr").hide();
                    $("#reptable tbody tr td:nth-child(" + index + "):Contains('" + value + "')").parent().show();
                }
               
                AddEvenOddClass("#reptable");
                HideLoading();
            }
            
            //Ready -> SHOW
            HideLoading();
            $("#reptitle").css("width", $("#reptable").width()); //Only possible after display table
            $(".reporttable colgroup col:last-child").attr("width", "100%");
            $(".disabled").on("click", function (event) {
                event.preventDefault();
                event.stopPropagation();
            });
            //FIX IE7
            $('#newhead').css({ 'left': 10 });
            $('.menuleft').css({ 'left': 10  });
            $('#reptitle').css({ 'left': 10 });
            
            <% if (Request["det"] == "all") { %>
                gettotals();
            <% } %>
            

            function ShowLoading() {
            $("#loading").show();
        }
        function HideLoading() {
            $("#loading").hide();
        }

        function AddEvenOddClass(selector) {
            //add odd even class
          
            $(selector + " .even").removeClass("even");
            $("#reptable").find('tr:visible:even').addClass('even');
          
        }




        function AdjustLastcolumn() {
            $("#reptable colgroup col:last-child").attr("width", $("#reptable colgroup col:last-child").attr("width") - 23);
        }
    });
        
    </script>




    <style type="text/css">
    .sorting_asc {
       background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent;
    }
    .sorting_desc {
        
         background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent;
    }



        #newhead,#reptablehead {
            table-layout: fixed;
            cursor: pointer;
            margin-left: <%: LS.General.GetNavigationLeftWidth() %>px;           
            background: url("<%= LS.General.PathPrefix() %>images/table_header_gradient_1.png");
            top: <%if (Servers.Rows.Count > 1) {%><%:(LS.General.GetMenuHeight() + 67) %>px<%}else{%><%:(LS.General.GetMenuHeight() + 27) %>px<%}%>;            
        }
        #reptablehead th {
            padding-right: 10px;
            
        }       
        .reporttable {
            border-left: 1px solid #B6B6B6;
          /*border-top: 1px solid #B6B6B6;*/
            white-space: nowrap;
            mso-word-wrap: normal;
        }
        .borderbot {
         border-bottom: 1px solid #B6B6B6; 
        }       
        .reporttable th  
        {   
            color: #000000;
            font-size: 11px;
            height: 18px;
            padding-right: 2px;
            text-align: left;      
        }
        .reporttable th 
        {
            padding-right: 3px;
            padding-left: 3px;
            padding-top: 2px;
            padding-bottom: 2px;
   
        }
        .reporttable td 
        {
            padding-right: 5px;
            padding-left: 5px;
            padding-top: 2px;
            padding-bottom: 2px;
        }  
        #reptable {
            float: left;          
            border-left: 1px solid #B6B6B6;
            margin-top: <%if (Servers.Rows.Count > 1) {%>69px<%} else{%>28px<%}%>;
        }
        
        #reptable td{
         
            border-bottom: 1px dotted #E1E1E1;         
        }
        .even {background: #F6F6F6}

        .filtercol {
            width: 100%;           
			font-size: 10px;
			 border:#CCC solid 1px;
			background: #FFF url("<%= LS.General.PathPrefix() %>images/search.png") no-repeat right;
        }
        #reptitle {
            
            width: 100%;
            position: fixed;
            background-image: url("../../images/topbar.png");
            background-repeat: repeat-x;
            border-bottom: 1px solid #B6B6B6;
            border-left: 1px solid #B6B6B6;
            border-top: 1px solid #B6B6B6;
            color: #333333;
            font-size: 12px;
            font-weight: bold;
            height: 14px;
            padding: 6px 5px; 
            text-align: left;
            margin: 0px;
            margin-left: <%: LS.General.GetNavigationLeftWidth() %>px;

            float: left;
            top: <%if (Servers.Rows.Count > 1) {%><%:(LS.General.GetMenuHeight() + 39) %>px<%}else{%><%:LS.General.GetMenuHeight()%>px<%}%>;
        }
        #reptablewrapper {
            float: left;
            width: 100%;
        }
        #loading {
            width: 400px;
            height: 100px;
            background-color: #FFFFFF;
            border: 1px solid #000000;
            position: fixed;
            top: 50%;
            left: 40%;
            text-align: center;           
        } 
         #loading span
         {
             top: 50%;
             left: 190px;  
             position: absolute;
         }
         a.disabled {
             color: grey;             
         }
         a.disabled:hover {
             color: grey;
             text-decoration: none;
             cursor: auto;
         }
        .rred a.replink {
             color: #FF0000;
             cursor: text;
         }
         .rred a.replink:hover {
              text-decoration: none;
              cursor: text;              
         }
         .lgr a.replink {
             color: rgb(214, 214, 214);
             cursor: text;
         }
         .lgr a.replink:hover {
              text-decoration: none;
              cursor: text;              
         }
         
         .config {
             height: 100px;
             background-color: white;
             width: 100%;
             position: fixed;
             float: left;
             margin-left: -9px;
         }
         
         #SelectServerTab {
             background-color: white;
             margin-left: -9px;
             padding-top: 5px;
             margin-top: 0px;
         }
         
         .scanningblock {
             margin-left: 9px;
         }
 
    </style>

</asp:content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    
    <div id="loading"><span>Loading ...</span></div>
    
    <% if (!IsPostBack)
       {%>
        <%if (Servers.Rows.Count > 1) { %>
           <div class="config">

            <div class="scanningblock">
                <div id="SelectServerTab">
                      <div id="MainContent_Div1">
                        <div id="menuheader">
                            <div>
                                <div id="selectserverd" style="float:left; ">
                                    <div style="width: 2px; float: left;"></div>

                                    <%  foreach (DataRow dr in Servers.Rows)
                                        {
                                            if (dr["Servername"].ToString() == Scanserver)
                                            {
                                        %>
                                        <div style='float: left; margin-bottom: 2px;'>
                                                            <div style='float: left; margin-left: 4px;'><img src="<%=LS.General.PathPrefix()%>images/tablw.png" style='border-bottom: 1px solid #FFFFFF;' height='21' width='3'/></div>
                                            <div style='float:left;height:18px;background-image:url(<%=LS.General.PathPrefix()%>images/tabbackw.png);border-bottom:1px solid #FFFFFF;padding:3px 5px 0px 5px;'>
                                                <a style='cursor: pointer; margin-left: 2px;margin-right:2px;' xml:lang="60" class="selected" href="<%=LS.General.PathPrefix()%>configuration/ServerLog/Default.aspx?server=<%: dr["ServerName"] %>" rel="<%: dr["ServerName"] %>">
                                                            <span lang="default.aspx?tabID=60"><%: dr["ServerName"] %></span> </a>
                        
                                            </div>
                                            <div style="float: left;"><img src="<%=LS.General.PathPrefix()%>images/tabrw.png" style="border-bottom: 1px solid #FFFFFF;" /></div>
              
                                        </div>
                                        <%
                                            }
                                            else
                                            { %>
                                        <div style='float: left;margin-bottom: 2px;'>
                
                                            <div style='float: left; margin-left: 4px;'><img src="<%=LS.General.PathPrefix()%>images/tabl.png" style='border-bottom: 1px solid #cccccc;' height='21' width='3'/></div>
                                            <div style='float:left;height:18px;background-image:url(<%=LS.General.PathPrefix()%>images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px;'>
                                                    <a style='cursor: pointer; margin-left: 2px;margin-right:2px;' xml:lang="63" class="mnu"  href="<%=LS.General.PathPrefix()%>configuration/ServerLog/Default.aspx?server=<%: dr["ServerName"] %>" rel="<%: dr["ServerName"] %>">
                                                <span lang="default.aspx?tabID=63"><%: dr["ServerName"] %></span> 
                                            </a>
                                            </div>
                                            <div style="float: left;"><img src="<%=LS.General.PathPrefix()%>images/tabr.png" style="border-bottom: 1px solid #cccccc;" /></div>
                                        </div>
                                        <%      }
                                        }%>
           
                                </div>
                            </div>
                        <div class="clearall"></div>
                        </div>        
                    </div> 
                </div>
            </div><br class="clear" /><br />
        </div>
        <%} %>
        
    
    
  
    <div id="ScanServerBlock" style="margin-left: -10px;"> 
               
       
            <h3 id="reptitle" data-cy="serverlog-title">Server log</h3>
            <div id="reptablewrapper" >
                <table id="reptable" class="reporttable"  cellpadding="0" cellspacing="0" >

                    <thead id="reptablehead">
                        <tr>
                            <%if(!Result.Columns.Contains("icon")){%><th width="10" style="padding:2px;"></th><%} %>
                            <% foreach(DataColumn dc in Result.Columns) { if(dc.ColumnName.ToLower() == "icon") { %>
                                    <th></th>
                                    <% } else { %><th><%: dc.ColumnName %></th><% }} %>

                            <th></th>
                            <th width="100%"></th>
                        </tr>
                        <tr>
                            <%if(!Result.Columns.Contains("icon")){%><th width="10" style="padding:2px;margin-top:2px"></th><%} %>
                            <% foreach (DataColumn dc in Result.Columns)
                                {
                                    if (dc.ColumnName.ToLower() == "icon")
                                    { %>
                                        <th></th>
                                    <% }
                                    else
                                    {  %>
                
                                        <th><input class='filtercol reportsearchfield stylish' type='text'/></th>
                                    <% } %>
                            <% } %>
                            <% if (Request["det"] == "all")
                                { %><th></th><%} %>
                            <th width="100%"></th>
                        </tr>
                    </thead>
   
                    <tbody>
                    <% if (Result.Rows.Count == 0)
                       { %>
                        <tr class="rred">
                            <td>No results found. </td>
                            <% foreach (var item in Result.Columns)
                               {
                                   DataColumn dc = (DataColumn)item; %>
                                <td></td>
                            <% } %>
                            <td></td>
                        </tr>
                    <% } %>

                    <% int i = 0;foreach (DataRow dr in Result.Rows)
                        { %>

                        <tr class="<% if (i++ % 2 == 0) { %>even <% } %>">
     
                            <%if(!Result.Columns.Contains("icon")){%>
                                <td width="10" style="padding:2px" valign="top"><img width='10' style='margin-top:2px' height='10' src='<%=LS.General.PathPrefix()%>images/repsm.gif' /></td>
                            <%} %>
                            <% foreach (DataColumn dc in Result.Columns)
                               {
                                   string val = "";
                                   try
                                   {
                                       if (dc.ColumnName.ToLower() == "icon")
                                       {
                                           val = "<img width='10' height='10' valign='top' style='margin-top:2px' src='" + LS.General.PathPrefix() + "images/" + Server.HtmlEncode(dr[dc.ColumnName].ToString()) + "' />";
                                       }
                                       else
                                       {
                                           val = Server.HtmlEncode(dr[dc.ColumnName].ToString());
                                       }
                                   }
                                   catch (Exception ex)
                                   {
                                       val = Server.HtmlEncode(dr[dc.ColumnName].ToString());
                                   }

                                   if (dc.DataType == Type.GetType("System.DateTime"))
                                   {
                                       try
                                       {
                                           val = Server.HtmlEncode(((DateTime)dr[dc.ColumnName]).ToString(LS.User.Current().DateTimeFormat));
                                       }
                                       catch { }
                                   }
                                   if (val == "") val = "&nbsp;";
                                   if (dc.ColumnName.ToLower() != "assetid" && dc.ColumnName.ToLower() != "reportquery" && dc.ColumnName.ToLower() != "thestate")
                                   {
                                       if (dc.ColumnName.ToLower() == "icon")
                                       { %>
                            
                                        <td width="10" style="padding:2px;" valign="top"><%=val%></td>
                                    <% }
                                       else
                                       {%>
                                        <td valign="top" <%if (dc.IsNumeric()) {%>align="right"<%} %>><%=val%></td>
                                    <% } %>
                                <% }
                               } %>

                                <td><% if (Request["det"] == "all" && LS.User.Current().IsInRole(Permission.ManageReportsTab))
                                        { %>
                                        <a href="#" title="delete report" class="delreport" id="<%: dr["reportquery"] %>"><img src="<%= LS.General.PathPrefix()%>images/delete.png"/></a><%}else if (Request["det"] == "all"){%><span class="delreport" id="<%:dr["reportquery"]%>"></span>
                                    <%} %></td>
                            <td width="100%"></td>
                        </tr>
        
                    <% }%>

                    </tbody>
                </table>
            </div>
    
      
    
    </div>

<% } %>
</asp:Content>
