/*
 * Serves the requests behind a page that manages file-scan entries, registry-scan entries and
 * ignored event entries, choosing a handler from the "action" request parameter. Load is wired as
 * an event handler: requests that are not postbacks go to the edit, delete, enable, rootkey,
 * event-ignore and TSV export handlers, while postbacks go to the two add forms and to ignoring an
 * event. Each handler that changes data runs a parameterized SQL statement and then calls
 * UpdateController.Update with the matching UpdateItem; the file and registry handlers also write
 * a log entry. In-place editor handlers answer with JSON from JsReturnObject, and the others
 * answer a failure with status 500 and plain text. All state comes from HttpContext.Current, so
 * these methods only work while a request is being served.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// Static and stateless: every value a handler needs is read again from the current request, so
    /// calls from different requests share nothing beyond the database.
    /// </summary>
    public static class CustomScanningActions
    {
        /// <summary>
        /// The current handler is cast to Page, so this throws if the request is served by anything
        /// other than a Page. An action name that matches no case in the branch taken does nothing,
        /// and the page then carries on with its normal processing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // Edits, deletes, toggles and exports arrive as non-postback requests, while the add
            // forms and the ignore-event call are posted back, so the same action name is looked
            // up in only one of the two switches.
            if (!page.IsPostBack)
            {
                string _action = context.Request["action"];

                switch (_action)
                {
                    case "editTsysfiles":
                        EditTsysfiles();
                        break;
                    case "editTsysregistry":
                        EditTsysregistry();
                        break;
                    case "delTsysregistry":
                        DelTsysregistry();
                        break;
                    case "delTsysfiles":
                        DelTsysfiles();
                        break;
                    case "CHKeditTsysfiles":
                        EnableTsysfiles();
                        break;
                    case "CHKeditTsysregistry":
                        EnableTsysregistry();
                        break;
                    case "SELECTeditTsysregistry":
                        SelectTsysregistry();
                        break;
                    case "deleventignoretable":
                        Deleventignoretable();
                        break;
                    case "eventignoretable":
                        Eventignoretable();
                        break;
                    case "exportfilesTSV":
                        ExportfilesTSV();
                        break;
                    case "exportregistryTSV":
                        ExportregistryTSV();
                        break;
                }

                // Returning here keeps a non-postback request from also reaching the postback
                // switch below.
                return;
            }

            // Only these three actions are handled on postback; an edit or export action sent as a
            // postback is ignored.
            switch (context.Request["action"])
            {
                case "frmaddTsysregistry":
                    AddTsysregistry();
                    return;
                case "frmaddTsysfiles":
                    AddTsysfiles();
                    return;
                case "ignoreevent":
                    Ignoreevent();
                    return;
            }
        }

        private static void ExportfilesTSV()
        {
            HttpContext context = HttpContext.Current;
            // The content type and the attachment header make the browser save the response as a
            // download named Files.tsv instead of showing it.
            context.Response.ContentType = "application/TSV;charset=utf8";
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=Files.tsv");

            // Only enabled entries are exported, and only their searchfile column, so each output
            // line holds a single field.
            DataTable results = DB.ExecuteDataset("SELECT searchfile FROM tsysfiles where enabled = 1");

            StringBuilder tsv = new StringBuilder();
            // Each row becomes its fields, each followed by a tab, and then CRLF, so every line
            // ends with a trailing tab; for example a row "C:\a.exe" becomes "C:\a.exe\t\r\n". An
            // empty table gives an empty file.
            foreach (DataRow row in results.Rows)
            {
                foreach (DataColumn column in results.Columns)
                {
                    // Boolean columns are written as 1 or 0 instead of the True or False that
                    // ToString would give.
                    if (Type.GetTypeCode(column.DataType) == TypeCode.Boolean)
                    {
                        if (Convert.ToBoolean(row[column.ColumnName]))
                            tsv.Append('1');
                        else
                            tsv.Append('0');
                    }
                    else
                    {
                        // Tabs and CRLF pairs are stripped from the text so a value cannot add a
                        // column or split a line of the export.
                        tsv.Append(RemoveTabAndCrLf(row[column.ColumnName].ToString()));
                    }
                    tsv.Append('\t');
                }
                tsv.Append("\r\n");
            }

            context.Response.Write(tsv.ToString());
            // Response.End stops the rest of the page from running, so no page markup is appended
            // after the TSV text.
            context.Response.End();

            tsv = null;
        }

        /// <summary>
        /// Removes every tab and every CR+LF pair. A lone "\r" or "\n" is kept: "a\tb\r\nc\n"
        /// becomes "abc\n".
        /// </summary>
        private static string RemoveTabAndCrLf(string str)
        {
            str = str.Replace("\t", "");
            str = str.Replace("\r\n", "");
            return str;
        }

        /// <summary>
        /// Same layout as the files export but with three columns in rootkey, regpath, regvalue
        /// order; a row HKEY_LOCAL_MACHINE, SOFTWARE\X, Version becomes
        /// "HKEY_LOCAL_MACHINE\tSOFTWARE\X\tVersion\t\r\n" in Registry.tsv.
        /// </summary>
        private static void ExportregistryTSV()
        {
            HttpContext context = HttpContext.Current;
            context.Response.ContentType = "application/TSV;charset=utf8";
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=Registry.tsv");

            DataTable results = DB.ExecuteDataset("SELECT rootkey,regpath,regvalue FROM TsysRegistry where enabled = 1");

            StringBuilder tsv = new StringBuilder();
            foreach (DataRow row in results.Rows)
            {
                foreach (DataColumn column in results.Columns)
                {
                    if (Type.GetTypeCode(column.DataType) == TypeCode.Boolean)
                    {
                        if (Convert.ToBoolean(row[column.ColumnName]))
                            tsv.Append('1');
                        else
                            tsv.Append('0');
                    }
                    else
                    {
                        tsv.Append(RemoveTabAndCrLf(row[column.ColumnName].ToString()));
                    }
                    tsv.Append('\t');
                }
                tsv.Append("\r\n");
            }

            context.Response.Write(tsv.ToString());
            context.Response.End();

            tsv = null;
        }

        /// <summary>
        /// Saves an in-place edit of one ignored-event row. When EventCode or Sourcename is not
        /// posted, the generic "value" field is used in its place, so an editor that posts only
        /// "value" writes that same text into both columns.
        /// </summary>
        private static void Eventignoretable()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            try
            {
                // A missing or non-numeric IgnoreID makes int.Parse throw, which the catch below
                // turns into a JSON error instead of a failed request.
                int ignoreid = int.Parse(context.Request["IgnoreID"]);
                string eventcode = context.Request["EventCode"] ?? context.Request["value"];
                string sourcename = context.Request["Sourcename"] ?? context.Request["value"];

                DB.ExecuteNonQuery("UPDATE tsyseventignore SET Sourcename=@Sourcename, Eventcode=@Eventcode WHERE IgnoreID=@IgnoreID", new IDbDataParameter[]
                                                                                                                                            {
                                                                                                                                                DB.NewDBParameter("@IgnoreID", ignoreid), 
                                                                                                                                                DB.NewDBParameter("@Eventcode", eventcode), 
                                                                                                                                                DB.NewDBParameter("@Sourcename", sourcename)
                                                                                                                                            });

                // Runs only after the UPDATE has succeeded, because an exception from the
                // statement jumps straight to the catch.
                Controllers.UpdateController.Update(UpdateItem.EventsIgnore);

                // The posted value is echoed back unencoded as the single cell the editor shows
                // after saving.
                result.AddedRows.Add(new[] { context.Request["value"] });
            }
            catch (Exception ex)
            {
                // The exact type is compared, so only CustomException itself skips the error log;
                // its messages are meant for the user. Every other exception, including any
                // subclass of CustomException, is logged to file as well.
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                // On failure the editor receives its original value back, so the cell returns to
                // what it showed before the edit.
                result.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            // Written on both the success and the failure path; the caller tells them apart by the
            // Error flag inside the JSON.
            page.Response.Write(result.GetJson());

        }

        /// <summary>
        /// Has no try/catch, so a bad IgnoreID or a failing DELETE propagates out of Load. On
        /// success nothing is written to the response.
        /// </summary>
        private static void Deleventignoretable()
        {
            int ignoreid = int.Parse(HttpContext.Current.Request["IgnoreID"]);

            DB.ExecuteNonQuery("DELETE FROM tsyseventignore WHERE IgnoreID=@IgnoreID", new IDbDataParameter[]
                                                                                           {
                                                                                               DB.NewDBParameter("@IgnoreID", ignoreid)
                                                                                           });

            Controllers.UpdateController.Update(UpdateItem.EventsIgnore);
        }

        /// <summary>
        /// Adds an event to the ignore list from a posted EventID and Sourcename and returns the
        /// new row as id, source name and code; for example EventID=7036, Sourcename=MySource and a
        /// new id of 12 give the row ["12","MySource","7036"].
        /// </summary>
        private static void Ignoreevent()
        {
            JsReturnObject result = new JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string sourcename;

            try
            {
                // EventID must parse as an integer, or the catch reports the parse error as JSON
                // and nothing is inserted.
                int eventcode = int.Parse(context.Request["EventID"]);
                sourcename = context.Request["Sourcename"];

                int lastinsertid = 0;

                DB.ExecuteInsert("INSERT INTO tsyseventignore(Sourcename, Eventcode) VALUES(@source,@code)", out lastinsertid, new IDbDataParameter[]
                                                                                                                                   {
                                                                                                                                       DB.NewDBParameter("@source", sourcename),
                                                                                                                                       DB.NewDBParameter("@code", eventcode)
                                                                                                                                   });

                Controllers.UpdateController.Update(UpdateItem.EventsIgnore);

                result.AddedRows.Add(new[] { lastinsertid.ToString(), sourcename, eventcode.ToString() });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                // A single-space cell is returned on failure, because this handler has no original
                // value to restore.
                result.AddedRows.Add(new[] { " " });
            }
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Handles the add-file form: inserts a file-scan entry and returns the HTML cells for the
        /// new table row together with its id.
        /// </summary>
        private static void AddTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string searchfile;

            JsReturnObject result = new JsReturnObject();

            try
            {
                // An HTML checkbox posts "on" only when it is ticked; any other value, including a
                // missing field, stores 0.
                int enabled = context.Request["fEnabled"] == "on" ? 1 : 0;
                searchfile = context.Request["txtfilename"];

                // The insert runs only if ValidChecksum accepts the posted chksm for this
                // filename. If it does not, nothing is inserted or logged and the JSON result
                // comes back with no rows and no error set.
                if (General.ValidChecksum(context.Request["chksm"], searchfile))
                {
                    // Thrown as CustomException so the message goes to the user without being
                    // written to the error log.
                    if (searchfile == "")
                        throw new Exceptions.CustomException("Filename cannot be an empty string.");

                    int lastinsertid = 0;

                    DB.ExecuteInsert("INSERT INTO TsysFiles(Searchfile,Enabled) values(@p1,@p2)", out lastinsertid, new IDbDataParameter[]
                                                                                                                         {
                                                                                                                             DB.NewDBParameter("@p2", enabled),
                                                                                                                             DB.NewDBParameter("@p1", searchfile)
                                                                                                                         });

                    // Called only after the insert has returned; a failed insert jumps to the
                    // catch and skips this call, the row build and the log entry.
                    Controllers.UpdateController.Update(UpdateItem.Files);

                    // Cells are, in order: checkbox, HTML-encoded filename, report link, new id.
                    // The link's @name has each %windir%, %programfiles% and %programfiles(x86)%
                    // replaced by a % wildcard before URL encoding, so "%windir%\x.dll" becomes
                    // "%\x.dll"; the replace is case-sensitive and the title keeps the unreplaced
                    // name. "&amp;" is used because the URL sits inside an HTML attribute.
                    result.AddedRows.Add(new[]
                                         {
                                             "<input type='checkbox' " + ConvertChecked(enabled.ToString()) +
                                             " title='Enabled'/>",
                                             HttpUtility.HtmlEncode(searchfile),
                                             "<a class=\"filereport\" href=\"" + General.PathPrefix() +
                                             "Report/report.aspx?det=web50singlefilereport&amp;@name=" +
                                             HttpUtility.UrlEncode(searchfile.Replace("%windir%", "%")
                                                 .Replace("%programfiles%", "%")
                                                 .Replace("%programfiles(x86)%", "%")) + "&amp;title=Scan%20for%20file:%20" +
                                             HttpUtility.UrlEncode(searchfile) + "\">Report</a>", lastinsertid.ToString()
                                         });

                    // Logged only after the insert and the row build have succeeded, so a failed
                    // add leaves no "Added" entry.
                    Controllers.LoggingController.InsertLogItem(LogAction.Added,
                        "Added file scan: '" + searchfile + "'. (File scanning)", User.Current());
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                // On failure the posted originalvalue is returned as the single cell, as the
                // in-place edit handlers do.
                result.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Handles the add-registry form: inserts an entry with rootkey, path, value name and
        /// enabled flag, and returns the HTML cells for the new row including a rootkey dropdown.
        /// </summary>
        private static void AddTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string regpath, regvalue;

            JsReturnObject result = new JsReturnObject();
            try
            {
                int enabled = context.Request["REnabled"] == "on" ? 1 : 0;
                string rootkey = context.Request["Rrootkey"];
                regpath = context.Request["txtRegpath"];
                regvalue = context.Request["txtRegvalue"];

                // The checksum is checked against regpath and regvalue joined with no separator;
                // rootkey and the enabled flag are not part of it. A failed check returns an empty
                // result, as in the file add.
                if (General.ValidChecksum(context.Request["chksm"], regpath + regvalue))
                {
                    // Rootkey and path must be non-empty; an empty value name is accepted.
                    if (rootkey == "" || regpath == "")
                        throw new Exceptions.CustomException("Invalid path selected.");

                    int lastinsertid = 0;

                    DB.ExecuteInsert("INSERT INTO TsysRegistry(RegPath,Enabled,Regvalue,Rootkey) values(@p1,@p2,@p3,@p4)", out lastinsertid, new IDbDataParameter[]
                                                                                                                                             {
                                                                                                                                                 DB.NewDBParameter("@p4", rootkey),
                                                                                                                                                 DB.NewDBParameter("@p3", regvalue),
                                                                                                                                                 DB.NewDBParameter("@p2", enabled),
                                                                                                                                                 DB.NewDBParameter("@p1", regpath)
                                                                                                                                             });

                    Controllers.UpdateController.Update(UpdateItem.Registry);

                    // At most one of these five strings is non-empty. A rootkey outside the five
                    // names leaves every option unselected, so the browser shows the first one,
                    // HKEY_LOCAL_MACHINE.
                    string selectEntireComputer = rootkey == "HKEY_LOCAL_MACHINE" ? "selected='selected'" : "";
                    string selectCurrentUser = rootkey == "HKEY_CURRENT_USER" ? "selected='selected'" : "";
                    string selectUsers = rootkey == "HKEY_USERS" ? "selected='selected'" : "";
                    string selectCurrentConfig = rootkey == "HKEY_CURRENT_CONFIG" ? "selected='selected'" : "";
                    string selectClassesRoot = rootkey == "HKEY_CLASSES_ROOT" ? "selected='selected'" : "";

                    // Rebuilds the same rootkey dropdown the table uses for existing rows, so a
                    // newly added row can be edited in place straight away.
                    string select = "<select title='Rootkey' name='Rootkey' style='width:150px;font-size:11px;' >"
                        + "<option " + selectEntireComputer + " value='HKEY_LOCAL_MACHINE'> HKEY_LOCAL_MACHINE</option>"
                        + "<option " + selectCurrentUser + " value='HKEY_CURRENT_USER' >HKEY_CURRENT_USER</option>"
                        + "<option " + selectUsers + " value='HKEY_USERS'>HKEY_USERS</option>"
                        + "<option " + selectCurrentConfig + " value='HKEY_CURRENT_CONFIG'>HKEY_CURRENT_CONFIG</option>"
                        + "<option " + selectClassesRoot + " value='HKEY_CLASSES_ROOT' >HKEY_CLASSES_ROOT</option>"
                        + "</select>";

                    // Cells are checkbox, dropdown, encoded path, encoded value name, report link
                    // and id. The link's @regkey is the URL-encoded rootkey, a literal backslash
                    // and the URL-encoded path, so HKEY_LOCAL_MACHINE with SOFTWARE\Foo gives
                    // "HKEY_LOCAL_MACHINE\SOFTWARE%5cFoo".
                    result.AddedRows.Add(new[]
                                         {
                                             "<input type='checkbox' " + ConvertChecked(enabled.ToString()) +
                                             " title='Enabled'/>", select, HttpUtility.HtmlEncode(regpath),
                                             HttpUtility.HtmlEncode(regvalue), "<a class=\"registryreport\" href=\"" +
                                                                               General.PathPrefix() +
                                                                               "Report/report.aspx?det=web50registrysinglekey&amp;@regkey=" +
                                                                               HttpUtility.UrlEncode(rootkey) + "\\" +
                                                                               HttpUtility.UrlEncode(regpath) +
                                                                               "&amp;@vm=" + HttpUtility.UrlEncode(regvalue) + "&amp;title=Registry%20key%20scan:%20" +
                                                                               HttpUtility.UrlEncode(regpath) +
                                                                               ",%20valuename=" + HttpUtility.UrlEncode(regvalue) + "\">Report</a>",
                                             lastinsertid.ToString()
                                         });

                    Controllers.LoggingController.InsertLogItem(LogAction.Added,
                        "Added registry scan with regpath '" + regpath + "' . (Registry scanning)", User.Current());
                }


            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                // On failure the caller gets the posted originalvalue back with the error message.
                result.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            page.Response.Write(result.GetJson());
        }


        /// <summary>
        /// Returns the checked attribute for "true" in any letter case or for "1", and an empty
        /// string for anything else. The add handlers pass enabled.ToString(), which is "1" or "0".
        /// </summary>
        private static String ConvertChecked(String check)
        {
            if (check.ToLower() == "true")
            {
                return "checked='checked'";
            }
            if (check.ToLower() == "1")
            {
                return "checked='checked'";
            }

            return "";
        }

        /// <summary>
        /// Saves a new rootkey picked in a row's dropdown. Success writes nothing to the response;
        /// any failure gives status 500 and plain text, not JSON. The posted regpath is used only
        /// in the log text.
        /// </summary>
        private static void SelectTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            try
            {
                // Parsed inside the try, so a bad RegID also ends in the 500 response.
                int _regid = int.Parse(context.Request["RegID"]);
                string rootkey = context.Request["Rootkey"];

                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Rootkey=@Rootkey WHERE RegID=@RegID", new IDbDataParameter[]
                                                                                                      {
                                                                                                          DB.NewDBParameter("@RegID", _regid), 
                                                                                                          DB.NewDBParameter("@Rootkey", rootkey)
                                                                                                      });

                Controllers.UpdateController.Update(UpdateItem.Registry);

                Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                    "Altered 'rootkey' of registry scan with regpath '" + context.Request["regpath"] + "'. (Registry scanning)", User.Current());
            }
            catch
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysRegistry");
            }
        }

        /// <summary>
        /// Enabled and RegID are parsed before the try, so a missing or non-numeric value escapes
        /// this method's catch and does not give the 500 text below.
        /// </summary>
        private static void EnableTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int enabled = int.Parse(context.Request["Enabled"]);
            int _regid = int.Parse(context.Request["RegID"]);

            try
            {
                // The current value is read before the UPDATE so the log entry can record both the
                // old and the new state; reading it afterwards would give the new value twice.
                bool oldValue = Convert.ToBoolean(DB.ExecuteScalar("select enabled from TsysRegistry WHERE RegID=@p1",DB.NewDBParameter("@p1",_regid)));

                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Enabled=@Enabled WHERE RegID=@RegID", new IDbDataParameter[]
                                                                                                      {
                                                                                                          DB.NewDBParameter("@RegID", _regid), 
                                                                                                          DB.NewDBParameter("@Enabled", enabled)
                                                                                                      });

                Controllers.UpdateController.Update(UpdateItem.Registry);

                // Convert.ToBoolean on the posted int makes any non-zero value true, so Enabled=1
                // is logged as true and 0 as false.
                Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                    "Altered 'enabled' checkbox of registry scan: '" + context.Request["regpath"] + "'. (Registry scanning)", oldValue, Convert.ToBoolean(enabled), User.Current(),
                    "checkbox");
            }
            catch
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysRegistry");
            }
        }

        /// <summary>
        /// Same steps as the registry toggle, but for a file-scan row keyed by VersionID; the
        /// posted searchfile is used only in the log text.
        /// </summary>
        private static void EnableTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int enabled = int.Parse(context.Request["Enabled"]);
            // Parsed outside the try, so a bad Enabled or VersionID is not turned into the 500
            // response.
            int versionid = int.Parse(context.Request["VersionID"]);

            try
            {
                // Read before the UPDATE so the log can show the value from before the change.
                bool oldvalue =
                    Convert.ToBoolean(DB.ExecuteScalar("select enabled from tsysfiles WHERE VersionID=@p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", versionid) }));

                DB.ExecuteNonQuery("UPDATE TsysFiles SET Enabled=@Enabled WHERE VersionID=@VersionID", new IDbDataParameter[]
                                                                                                           {
                                                                                                               DB.NewDBParameter("@VersionID", versionid), 
                                                                                                               DB.NewDBParameter("@Enabled", enabled)
                                                                                                           });

                Controllers.UpdateController.Update(UpdateItem.Files);

                Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                    "Altered 'enabled' checkbox of file scan: '" + context.Request["searchfile"] + "'. (File scanning)", oldvalue, Convert.ToBoolean(enabled),
                    User.Current(), "checkbox");
            }
            catch
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysFiles");
            }
        }


        /// <summary>
        /// Deletes one file-scan row by VersionID. A bad VersionID throws before the try; a failed
        /// DELETE gives status 500 with plain text.
        /// </summary>
        private static void DelTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int versionid = int.Parse(context.Request["VersionID"]);

            try
            {
                DB.ExecuteNonQuery("DELETE FROM TsysFiles WHERE VersionID=@VersionID", new IDbDataParameter[]
                                                                                           {
                                                                                               DB.NewDBParameter("@VersionID", versionid)
                                                                                           });

                Controllers.UpdateController.Update(UpdateItem.Files);

                // The name in the log comes from the request, not from the deleted row, so it
                // shows whatever searchfile the client posted.
                Controllers.LoggingController.InsertLogItem(LogAction.Deleted,
                    "Deleted file scan: '" + context.Request["searchfile"] + "'. (File scanning)", User.Current());
            }
            catch
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while deleting from table TsysFiles");
            }
        }

        /// <summary>
        /// Deletes one registry-scan row by RegID; same error handling and request-only log text as
        /// the file delete.
        /// </summary>
        private static void DelTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int regid = int.Parse(context.Request["RegID"]);

            try
            {
                DB.ExecuteNonQuery("DELETE FROM TsysRegistry WHERE RegID=@RegID", new IDbDataParameter[]
                                                                                      {
                                                                                          DB.NewDBParameter("@RegID", regid)
                                                                                      });

                Controllers.UpdateController.Update(UpdateItem.Registry);

                Controllers.LoggingController.InsertLogItem(LogAction.Deleted,
                    "Deleted registry scan with regpath: '" + context.Request["regpath"] + "'. (Registry scanning)", User.Current());
            }
            catch
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while deleting table TsysRegistry");
            }
        }

        /// <summary>
        /// Saves an in-place edit of a registry row's path or value name. A column that is not
        /// posted falls back to "value": posting RegID=5, RegPath=SOFTWARE\A, value=Ver stores
        /// Regvalue "Ver" and RegPath "SOFTWARE\A".
        /// </summary>
        private static void EditTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject result = new JsReturnObject();
            try
            {
                int regid = int.Parse(context.Request["RegID"]);
                string regvalue = context.Request["Regvalue"] ?? context.Request["value"];
                string regpath = context.Request["RegPath"] ?? context.Request["value"];

                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Regvalue=@Regvalue,RegPath=@RegPath WHERE RegID=@RegID", new IDbDataParameter[]
                                                                                                                          {
                                                                                                                              DB.NewDBParameter("@RegID", regid), 
                                                                                                                              DB.NewDBParameter("@Regvalue", regvalue), 
                                                                                                                              DB.NewDBParameter("@RegPath", regpath)
                                                                                                                          });

                Controllers.UpdateController.Update(UpdateItem.Registry);

                // The new value is HTML-encoded before it is returned as the cell the editor
                // displays.
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["value"]) });

                // Request lookups ignore letter case, so this also matches a posted RegPath field.
                // When no path is posted, the log falls back to originalvalue.
                if (context.Request["regpath"] == null)
                {
                    Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                        "Altered registry scan with regpath '" + context.Request["originalvalue"] + "'. (Registry scanning)", User.Current());
                }
                else
                {
                    Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                        "Altered registry scan with regpath '" + context.Request["regpath"] + "'. (Registry scanning)", User.Current());
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                result.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Saves an in-place edit of a file-scan name. The new name is always taken from "value"
        /// and the log names the entry by its posted originalvalue.
        /// </summary>
        private static void EditTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            try
            {
                int versionid = int.Parse(context.Request["VersionID"]);
                string searchfile = context.Request["value"];

                DB.ExecuteNonQuery("UPDATE TsysFiles SET Searchfile=@Searchfile WHERE VersionID=@VersionID", new IDbDataParameter[]
                                                                                                                  {
                                                                                                                      DB.NewDBParameter("@VersionID", versionid), 
                                                                                                                      DB.NewDBParameter("@Searchfile", searchfile)
                                                                                                                  });

                Controllers.UpdateController.Update(UpdateItem.Files);

                // HTML-encoded like the registry edit, so the name is shown as text in the cell.
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(context.Request["value"]) });

                Controllers.LoggingController.InsertLogItem(LogAction.Changed,
                    "Altered file scan: '" + context.Request["originalvalue"] + "'. (File scanning)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException))
                    ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
                // On failure the editor gets originalvalue back and shows the old name again.
                result.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }
            page.Response.Write(result.GetJson());

        }
    }
}
