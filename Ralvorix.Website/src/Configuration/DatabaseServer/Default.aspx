<%@ Page Title="" Language="C#" MasterPageFile="~/Configuration/Config.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Configuration_DatabaseServer_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Database tables | Configuration</title>
    <link type="text/css" rel="stylesheet" href="../../css/codemirror.css" />
    <script type="text/javascript" src="../../js/codemirror.js"></script>
    <script type="text/javascript" src="../../js/mysql.js"></script>

    <script type="text/javascript">
        var editor;

        $(document).ready(function () {

            //set menu act
            $("#navigationLeft a#scripts").addClass("active");

            $("#tblsize").load("options.aspx?action=getsizes");

            var valid = false;

            // checks if the selected file is a csv, then sends to form to upload it
            $('.FileImportAssets').change(function (e) {

                $('.TextbrowseOverlap').val($('.FileImportAssets').val());
                var value = $(".FileImportAssets").val();
                if (value != '') {

                    e.preventDefault();
                    $('.TextbrowseOverlap').val('');
                    $('#msgImportAssets').html('<img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" alt="please wait..."/>');

                    var str = $('.FileImportAssets').val().toUpperCase();
                    suffix = ".CSV";
                    if (!(str.indexOf(suffix, str.length - suffix.length) !== -1)) {

                        $('.FileImportAssets').val('');
                        $('#msgImportAssets').html('<span style="color:red;">Only .csv files!</span>');
                    }
                    else {
                        $("#serverform").submit();
                    }
                    $('.assetImportResults').html('');
                }
            });

            // gives the button placed over the browse button the same hover effects as the other buttons, when hovering the browse button
            $('.FileImportAssets').mouseenter(function () {
                $('#ButtonBrowseOverlap').css({ '-moz-transition': 'background-position 0.1s linear 0s', 'transition': 'background-position 0.1s linear 0s', '-webkit-transition': 'background-position 0.1s linear 0s', 'background-position': '0 -15px' });
            });

            $('.FileImportAssets').mouseleave(function () {
                $('#ButtonBrowseOverlap').css({ '-moz-transition': 'none', 'transition': 'background-position 0.1s linear 0s', '-webkit-transition': 'none', 'background-position': 'inherit' });
            });

            // calls ValidateImportAssets.aspx in order to validate the rows of the csv (previously put in a session object), and tell the user whether it is correctly filled in
            $('#btnValidateImportAssets').click(function validate(e) {
                e.preventDefault();

                $('.assetImportResults').html('<img src="<%= LS.General.PathPrefix() %>img/spinnerLarge.gif" alt="please wait..."/>');

                         $.get('<%= LS.General.PathPrefix() %>Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate', '', function (data) {
                             if (data.indexOf('Everything checked out.') >= 0) {
                                 $('.assetImportResults').html('<span style="color:green;">Everything checked out.</span>');
                                 valid = true;
                             } else {
                                 $('.assetImportResults').html('<span style="color: red;">' + data + '</span>');
                                 valid = false;
                                 $('.TextbrowseOverlap').val('');
                             }
                         });
                     });

            // if the rows of the csv file already got validated, then call ImportAssets.aspx to try and add them
            // otherwise first call ValidateImportAssets.aspx to validate the rows
            $('#btnImportAssets').click(function importAssets(e) {
                e.preventDefault();
                $('.assetImportResults').html('<img src="<%= LS.General.PathPrefix() %>img/spinnerLarge.gif" alt="please wait..."/>');

                         if (valid) {
                             $.post('<%= LS.General.PathPrefix() %>Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import', '', function (data) {

                                 if (data.indexOf('Everything imported.') >= 0) {
                                     $('.TextbrowseOverlap').val('');
                                     $('.assetImportResults').html('<span style="color:blue;">Everything imported.</span>');
                                     valid = false;
                                 } else {
                                     $('.assetImportResults').html('<span style="color:red;">An error occurred.</span>');
                                     valid = false;
                                 }
                             });
                         }

                         else {
                             $.get('<%= LS.General.PathPrefix() %>Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate', '', function (data) {

                                 if (data.indexOf('Everything checked out.') >= 0) {

                                     $.post('<%= LS.General.PathPrefix() %>Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import', '', function (data) {

                                         if (data.indexOf('Everything imported.') >= 0) {
                                             $('.TextbrowseOverlap').val('');
                                             $('.assetImportResults').html('<span style="color:blue;">Everything imported.</span>');
                                             valid = false;
                                         } else {
                                             $('.assetImportResults').html('<span style="color:red;">An error occurred.</span>');
                                             valid = false;
                                         }
                                     });
                                 } else {
                                     $('.assetImportResults').html('<span style="color: red;">' + data + '</span>');
                                     valid = false;
                                 }
                             });
                         }

                         $('.TextbrowseOverlap').val('');
                     });

            $(document).on('click', '.TextbrowseOverlap', function () {
                $('.FileImportAssets').trigger('click');
            });
        });
    </script>

    <style type="text/css">
        .assetImportResults {
            float: left;
            width: 95%;
            height: 100px;
            overflow-y: scroll;
            border: 1px solid #B6B6B6;
        }

        .CodeMirror {
            width: 95%;
        }

        .assetImportResults {
            height: 225px;
        }

            .assetImportResults span {
                float: left;
                width: 100%;
            }

        #frmImportAssets {
            height: 300px;
        }

        #uploadImportAssets {
            width: 410px;
            float: left;
            position: relative;
        }

            #uploadImportAssets + input, #uploadImportAssets + textarea {
                float: left;
                margin-right: 12px;
                position: relative;
            }

        .FileImportAssets {
            opacity: 0;
            filter: alpha(opacity=0);
            z-index: 2;
        }

        #ButtonBrowseOverlap {
            position: absolute;
            left: 169px;
            top: -2px;
            width: 70px;
            background-color: #E6E6E6;
            color: #333333;
        }

        .TextbrowseOverlap {
            position: absolute;
            left: -1px;
            cursor: pointer;
        }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">

    <div class="configbartop" data-cy="databasetables-title">Database Information</div>
    <div class="content">
        <% if ((bool)Application["IsSqlServer"]) { %>
        <table cellspacing="1" cellpadding="2" border="0">
            <tr>
                <td valign="top">
                    <img src="../../images/database.png" alt="Database" width="16" height="16" align="absbottom" /></td>
                <td valign="top"><strong><%: Dsname.Rows[0]["name"] %></strong></td>
                <td><%: Dssql.Rows[0]["theversion"] %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Database:</b></td>
                <td><%: Dsspace.Rows[0]["database_name"] %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Server:</b></td>
                <td><%= LS.DB.GetDataSource() %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Schema Version:</b></td>
                <td><%: Schemaversion %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Assets:</b></td>
                <td><%: TotalAssets %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Size:</b></td>
                <td><%: Dsspace.Rows[0]["database_size"] %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Unallocated: </b></td>
                <td><%: Dsspace.Rows[0]["unallocated space"] %></td>
            </tr>
            <% if (DefaultPassword) { %>
            <tr>
                <td valign="top"></td>
                <td valign="top"><strong><span style="color: red;">Security:</span></strong></td>
                <td><span style="color: red;">Warning! You are using the Ralvorix default database password!</span><br />
                    It is recommended to change this, <a href="http://www.kb.example/kb/72/How-to-change-the-default-database-password.html">please see this guideline</a>. </td>
            </tr>
            <% } %>
        </table>
        <% } else {
               string dbPath = Application["connectionstring"].ToString();
               dbPath = dbPath.Substring(dbPath.IndexOf('=') + 1);
               dbPath = dbPath.Substring(0, dbPath.IndexOf(".sdf") + 4);
               string dataDirectory = Server.MapPath("/") + "..\\SQLDATA";
               dbPath = dbPath.Replace("|DataDirectory|", dataDirectory);
               System.IO.FileInfo dbFile = new System.IO.FileInfo(dbPath);
        %>

        <table cellspacing="1" cellpadding="2" border="0">
            <tr>
                <td valign="top">
                    <img src="../../images/database.png" alt="Database" width="16" height="16" align="absbottom" /></td>
                <td valign="top"><b>Database:</b>&nbsp;</td>
                <td>SQL Compact: <%: dbPath %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Schema Version:</b></td>
                <td><%: Schemaversion %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Assets:</b></td>
                <td><%: TotalAssets %></td>
            </tr>
            <tr>
                <td valign="top"></td>
                <td valign="top"><b>Size:</b>&nbsp;</td>
                <td><%: dbFile.Length / 1048576 %> 
            / 4090 MB</td>
            </tr>
        </table>
        <% } %>
        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Name_DatabaseInformation_Read)) { %>
        <div class="configbar">Database Scripts</div>
        <img src="<%= LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" /> 
        <span style="color:#3300FF">If you want to execute SQL code, run &quot;DatabaseMaintenance.exe&quot; located in &quot;Ralvorix\Tools&quot; folder.</span> <br />
        <% } %>

        <br class="clear" />

        <% if ((bool)Application["IsSqlServer"]) { %>
        <script type="text/javascript">
            $(document).on("change", "#ShrinkLog", function (e) {
                $.post("<%= LS.General.PathPrefix() %>configuration/DatabaseOptions/Options.aspx?description=" + $(this).attr('data-description') + "&action=shrinkLog", { 'shrink': $(this).prop("checked") });
            });
        </script>
        <div class="configbar">Options</div>
        <div>
            <input type="checkbox" data-description="Shrink database log" id="ShrinkLog" <% if (ShrinkLog) { Response.Write("checked"); } %> /><label for="ShrinkLog">Shrink database log</label>
        </div>
        <br class="clear" />
        <% } %>

        <div class="configbar">Database Table Size</div>

        <div id="tblsize">
            <img src="<%= LS.General.PathPrefix() %>images/loading.gif" />
        </div>
    </div>
</asp:Content>
