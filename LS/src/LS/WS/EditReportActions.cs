/*
 * Handles the AJAX actions of the report editor: each request is dispatched by its "action" field,
 * and the result always goes back as one JSON object. Saving and testing both run the submitted
 * SQL through Addtop to give it a TOP row limit, then execute it once, so a failing query stops
 * before anything is written. A saved report keeps its title in tsysreports and its query either
 * as a SQL Server view or as a row in tsysDBObjects, depending on the application's IsSqlServer
 * flag. After every successful save, the cached report list is rebuilt.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Configuration;
using System.Data;
using LS.WS.Exclude;

namespace LS.WS
{
    public static class EditReportActions
    {
        public static void Load(object sender, EventArgs e)
        {
            // Runs before anything is read from the request, so a failed access check ends the
            // request before any action is taken.
            General.CheckWebsiteAccess();
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            LS.WS.Exclude.JsReturnObject jRtrn = new LS.WS.Exclude.JsReturnObject();
            // An unknown or missing action matches no case, and the response is the default
            // JsReturnObject with no error set.
            switch (c.Request["action"])
            {
                case "savereport":
                    SaveQuery(c, p, ref jRtrn);
                    break;
                case "testquery":
                    TestQuery(c, p, ref jRtrn);
                    break;
                case "isacceptedtitle":
                    if (string.IsNullOrWhiteSpace(c.Request["title"]))
                    {
                        jRtrn.Error = true;
                        jRtrn.Emsg = "Title not filled in.";
                    }
                    break;
                case "freeaqb":
                    User.Current().AqbIdStore.Free(c.Request["aqbid"]);
                    break;
                case "checkaqbavailability":
                    jRtrn.ReturnValue = User.Current().AqbIdStore.Available.ToString();
                    break;
            }
            p.Response.Write(jRtrn.GetJson());
        }
        /// <summary>
        /// When isnew is true, an existing det is ignored and a new report is always inserted.
        /// Errors are not thrown to the caller; they are stored in r.Error and r.Emsg.
        /// </summary>
        public static void SaveQuery(HttpContext c, Page p,ref LS.WS.Exclude.JsReturnObject r, bool isnew = false)
        {
            //static html doesn't upload properly so uses url encoded title
            string title = System.Web.HttpUtility.UrlDecode(c.Request["title"]);
            //query code is done with url encoding also
            string newquery = c.Request["query"];
            //query det
            string det = System.Web.HttpUtility.UrlDecode(c.Request["det"] ?? "");
            try
            {
                //tests before save...
                if (string.IsNullOrEmpty(title)) throw new Exception("Title not filled in.");
                if (string.IsNullOrEmpty(newquery)) throw new Exception("Query not filled in.");

                //add TOP to the query if it has none
                newquery = Addtop(newquery);
                //try to execute it, no errors found
                if (title == "") throw new Exception("Report title is required...");
                // The limited query runs once here only as a test, so a syntax or permission error
                // is thrown before any insert or update.
                DB.ExecuteDataset(newquery);
                //save query under given name
                string username = User.Current().Displayname;
                // An existing det means an update. If det is not a report, only the stored query
                // text in tsysDBObjects changes and r.ReturnValues is left unset.
                if (!string.IsNullOrEmpty(det) && !isnew)
                {
                    if (General.IsReport(det))
                    {
                        //is update                
                        DB.ExecuteNonQuery("UPDATE tsysreports SET Reporttitle=@p2,Lastchanged=getdate(),ChangedBy=@p3 WHERE Reportquery=@p1", DB.NewDBParameter("@p1", det), DB.NewDBParameter("@p2", title), DB.NewDBParameter("@p3", username));
                        //return update datetime and username
                        r.ReturnValues["LastSaved"] = DB.GetDBDate().ToString(User.Current().DateFormat + " hh:mm");
                        r.ReturnValues["LastSavedBy"] = HttpUtility.HtmlEncode(username);
                        r.ReturnValues["Title"] = HttpUtility.HtmlEncode(title);
                        r.ReturnValues["Det"] = det;

                        if ((bool)HttpContext.Current.Application["IsSqlServer"] == true)
                        {
                            // Closing brackets are doubled so the name stays inside one bracketed
                            // identifier. Single quotes are then doubled because the name and
                            // query are placed inside the EXEC string literals.
                            string viewname = "[" + det.Replace("]", "]]") + "]";
                            // The sysobjects check picks ALTER VIEW for a view that already exists
                            // and CREATE VIEW otherwise, so re-saving works either way.
                            DB.ExecuteNonQuery("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE name = '" + det.Replace("'", "''") + "') " + "EXEC('ALTER VIEW dbo." + viewname.Replace("'", "''") + " AS " + newquery.Replace("'", "''") + "')" + "ELSE " + "EXEC('CREATE VIEW dbo." + viewname.Replace("'", "''") + " AS " + newquery.Replace("'", "''") + "')");
                        }
                        else
                        {
                            DB.ExecuteNonQuery("UPDATE tsysDBObjects SET Query=@p3 WHERE DBobjName=@p1", DB.NewDBParameter("@p1", det), DB.NewDBParameter("@p3", newquery));
                        }
                    }
                    else
                    {
                        DB.ExecuteNonQuery("UPDATE tsysDBObjects SET Query=@p3 WHERE DBobjName=@p1", DB.NewDBParameter("@p1", det), DB.NewDBParameter("@p3", newquery));
                    }
                }
                else
                {
                    //insert                                                
                    det = "web50rep" + Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");
                    if ((bool)HttpContext.Current.Application["IsSqlServer"] == true)
                    {
                        // The generated name is "web50rep" followed by the GUID's 32 hex
                        // characters with the dashes removed, so it is used unquoted as the view
                        // name.
                        DB.ExecuteNonQuery("CREATE VIEW dbo." + det + " AS " + newquery);
                    }
                    else
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysDBObjects(Query,DBobjName) VALUES(@p3,@p1)", DB.NewDBParameter("@p1", det), DB.NewDBParameter("@p3", newquery));
                    }
                    DB.ExecuteNonQuery("INSERT INTO tsysreports(Reporttitle,Reportquery,Lastchanged,ChangedBy,Created,CreatedBy) VALUES(@p2,@p1,getdate(),@p3,getdate(),@p3)", DB.NewDBParameter("@p1", det), DB.NewDBParameter("@p2", title), DB.NewDBParameter("@p3", username));

                    r.ReturnValues["LastSaved"] = DB.GetDBDate().ToString(User.Current().DateFormat + " hh:mm");
                    r.ReturnValues["LastSavedBy"] = HttpUtility.HtmlEncode(username);
                    r.ReturnValues["Title"] = HttpUtility.HtmlEncode(title);
                    r.ReturnValues["Det"] = det;
                }

                // reload dataset for new report titles
                DataTable dtreportlist = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true);
                // The list is stored under "dsreports" with a five-minute absolute expiry, so
                // other readers of that key see the new title at once.
                HttpContext.Current.Cache.Insert("dsreports", dtreportlist, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
                //at this point nothing couldve gone wrong, quit sub and give back result.
                r.Emsg = "Report saved.";
            }
            catch (Exception ex)
            {
                r.Error = true;
                // A non-empty inner message is preferred because it usually carries the database's
                // own error. Either message is HTML-encoded before it goes into the JSON.
                if (!string.IsNullOrEmpty(ex.InnerException?.Message))
                {
                    r.Emsg = HttpUtility.HtmlEncode(ex.InnerException.Message);
                }
                else
                {
                    r.Emsg = HttpUtility.HtmlEncode(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the query flattened to one line with a TOP 1000000 limit. Example: "select
        /// distinct name from t" becomes "select distinct TOP 1000000 name from t", while a query
        /// already starting "select top 5" is returned only trimmed.
        /// </summary>
        private static string Addtop(string sql)
        {
            string newquery = "";
            // Line breaks and tabs become spaces so that the padded " top 100 percent " pattern
            // and the later keyword prefix checks also match queries split over several lines.
            sql = sql.Replace('\n', ' ');
            sql = sql.Replace('\r', ' ');
            sql = sql.Replace('\t', ' ');
            sql = sql.Trim();
            //replace TOP 100 PERCENT with  Top 1000000 if exists
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(" top 100 percent ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sql = re.Replace(sql, " TOP 1000000 ");

            // Takes the text from offset 7, which is where a leading "SELECT " ends. The result is
            // only meaningful for queries that begin with SELECT.
            string postselect = Strings.Mid(sql, 7, sql.Length - 7).Trim();
            bool distinct = false;
            if (Strings.Left(postselect.ToLower(), 9) == "distinct ")
            {
                distinct = true;
                postselect = Strings.Mid(postselect, 9, postselect.Length - 9).Trim();
            }

            //does query already have TOP? if not add it
            if (Strings.Left(postselect.ToLower(), 4) != "top ")
            {
                if (distinct)
                {
                    // With DISTINCT, TOP has to come after it, so the first "distinct " is
                    // rewritten instead of SELECT.
                    newquery = Strings.ReplaceFirst(sql, "distinct ", "distinct TOP 1000000 ", StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    newquery = Strings.ReplaceFirst(sql, "SELECT", "SELECT TOP 1000000 ", StringComparison.InvariantCultureIgnoreCase);
                }
            }
            else
            {
                newquery = sql;
            }

            return newquery;
        }

        /// <summary>
        /// Only failures are reported: a query that runs leaves r untouched, so the client gets no
        /// error and no return value.
        /// </summary>
        private static void TestQuery(HttpContext c, Page p, ref LS.WS.Exclude.JsReturnObject r)
        {
            string newquery = c.Request["query"];
            try
            {
                newquery = Addtop(newquery);
                DB.ExecuteDataset(newquery);
            }
            catch (Exception ex)
            {
                r.Error = true;
                if (!string.IsNullOrEmpty(ex.InnerException?.Message))
                {
                    r.Emsg = HttpUtility.HtmlEncode(ex.InnerException.Message);
                }
                else
                {
                    r.Emsg = HttpUtility.HtmlEncode(ex.Message);
                }
            }
        }
    }
}
