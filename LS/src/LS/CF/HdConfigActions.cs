/*
 * Loads and saves per-language texts for helpdesk configuration items on an ASP.NET Web Forms
 * page. On a first request, Load reads the item named by the "type" and "id" request values. It
 * fills langdata with that item's texts keyed by language number, and fills cols with one heading
 * per text field. On a postback, it checks the posted title lengths against
 * GetMaxNameFieldLengthForType. It then deletes and re-inserts the item's Lang table rows, updates
 * the English row in the main table, logs the change, calls the matching cache refresh and writes
 * a JSON result to the response. Both paths read everything from the current HttpContext, not from
 * sender or e.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Models;
using LS.WS;
using System.Web.UI;
using LS.WS.Exclude;
using Tr = LS.Translator;

namespace LS.CF
{
    /// <summary>
    /// A stateless helper: its inputs are the current request, the database and the cache, and its
    /// results go out through the ref parameters or the response.
    /// </summary>
    public static class HdConfigActions
    {
        /// <summary>
        /// On a first request, langdata[n][k] is the text of heading cols[k] in language n, so each
        /// array has as many entries as cols has names. On a postback, neither ref parameter is
        /// assigned and the only output is the JSON written to the response.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref Dictionary<int, string[]> langdata, ref List<string> cols)
        {
            // The current handler must be a Page; any other handler makes this cast throw before
            // either path runs.
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // A first request reads data for display; a postback saves the posted form fields.
            if (!pg.IsPostBack)
            {
                //Create list of column names
                cols = new List<string>();

                #region Get & Parse DataTable
                //Put data in datatable
                string type = context.Request["type"];

                // The type value picks the tables. For a type not listed here, cols stays empty
                // and langdata keeps whatever the caller passed in. Most queries put the main
                // table's value under language 1 and each Lang row under its own language number,
                // sorted so the dictionary is built in ascending language order.
                switch (type)
                {
                    #region Basic data
                    case "tickettype":
                        // Column 0 becomes the dictionary key and the remaining columns become the
                        // text array; Field<string> gives null for a NULL column. ToDictionary
                        // throws if a language number comes back twice, for example if the Lang
                        // table also holds a row for language 1. An id that matches nothing gives
                        // an empty dictionary.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], typename FROM htbltickettypes WHERE tickettypeid = @p1 UNION ALL SELECT [language], typename FROM htbltickettypesLang WHERE tickettypeid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        // One heading for the single text in each array above.
                        cols.Add("Name");
                        break;

                    // Same one-text layout as ticket types, read from the ticket state tables.
                    case "ticketstate":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], statename FROM htblticketstates WHERE ticketstateid = @p1 UNION ALL SELECT [language], statename FROM htblticketstatesLang WHERE ticketstateid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        break;

                    // The priority tables use a column named priority as the key that id is
                    // matched against.
                    case "priority":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name FROM htblpriorities WHERE priority = @p1 UNION ALL SELECT [language], name FROM htblprioritiesLang WHERE priority = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        break;

                    // Custom fields carry two texts per language, name and label text, matching
                    // the two headings Name and Info in that order.
                    case "customfield":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name, labeltext FROM htblcustomfields WHERE fieldid = @p1 UNION ALL SELECT [language], name, labeltext FROM htblcustomfieldsLang WHERE fieldid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        cols.Add("Info");
                        break;

                    // Single name per language, keyed by typeid.
                    case "scheduletype":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name FROM htblscheduletypes WHERE typeid = @p1 UNION ALL SELECT [language], name FROM htblscheduletypesLang WHERE typeid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        break;

                    // Dispatching rules are read from the special rules tables, one name per
                    // language.
                    case "dispatching":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name FROM htblspecialrules WHERE ruleid = @p1 UNION ALL SELECT [language], name FROM htblspecialrulesLang WHERE ruleid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        break;

                    case "agentteam":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], teamname FROM htblteams WHERE teamid = @p1 UNION ALL SELECT [language], teamname FROM htblteamsLang WHERE teamid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        // The heading differs from the other single-text types, but the array
                        // still has one entry.
                        cols.Add("Teamname");
                        break;

                    // Knowledge base categories have one name per language, shown under the
                    // heading Title.
                    case "kbcategory":
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name FROM htblknowledgebasecategories WHERE categoryid = @p1 UNION ALL SELECT [language], name FROM htblknowledgebasecategoriesLang WHERE categoryid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Title");
                        break;

                    case "template":
                        // Templates are read into a DataTable first so their text column can be
                        // rewritten before the dictionary is built.
                        DataTable temp = DB.ExecuteDataset(
                                "SELECT 1 AS [language], name, [text] FROM htbltemplates WHERE templateid = @p1 UNION ALL SELECT [language], name, [text] FROM htbltemplatesLang WHERE templateid = @p1 ORDER BY [language] ASC",
                                DB.NewDBParameter("@p1", context.Request["id"]));
                        cols.Add("Name");
                        cols.Add("Text");
                        // Rewrites each inline image reference of the form
                        // src="cid:[draggedimg]@name" into a URL under helpdesk/templatefiles,
                        // named _{id}_{name} and prefixed by the application path. For example,
                        // with id 7, <img src="cid:[draggedimg]@a.png"> becomes <img src=" +
                        // prefix + helpdesk/templatefiles/_7_a.png">.
                        foreach (DataRow r in temp.Rows)
                        {
                            string unformattedtemplate = r["text"].ToString();
                            string formattedtemplate = "";
                            int currentindex = 0;
                            int nextindex;
                            int endindex;
                            // Only the part from currentindex onward is searched, so the offset
                            // found is relative and is shifted to an absolute index on the next
                            // line.
                            while ((nextindex = unformattedtemplate.Substring(currentindex, unformattedtemplate.Length - currentindex).IndexOf("src=\"cid:[draggedimg]@")) > -1)
                            {
                                nextindex += currentindex;
                                // The search for the closing quote starts at offset 15, which lies
                                // inside the 22-character marker. This skips the quote that opens
                                // the src value and finds the first quote after the file name.
                                endindex = unformattedtemplate.Substring(nextindex + 15).IndexOf('"') + nextindex + 15;
                                // Keeps the text up to and including src=" (nextindex + 5), then
                                // adds the new URL and a closing quote. The file name is the text
                                // between the end of the 22-character marker and the closing
                                // quote. The id is URL-encoded because it comes straight from the
                                // request.
                                formattedtemplate += unformattedtemplate.Substring(currentindex, (nextindex + 5) - currentindex)
                                    + General.PathPrefix() + "helpdesk/templatefiles/_" + HttpUtility.UrlEncode(context.Request["id"]) + "_" + unformattedtemplate.Substring(nextindex + 22, endindex - (nextindex + 22)) + "\"";
                                // Resumes after the original closing quote, which the appended
                                // quote above replaces.
                                currentindex = endindex + 1;
                            }
                            // Appends the tail after the last match, or the whole text when
                            // nothing matched.
                            formattedtemplate += unformattedtemplate.Substring(currentindex, unformattedtemplate.Length - currentindex);
                            // The rewritten text replaces the column value so the dictionary below
                            // picks it up.
                            r["text"] = formattedtemplate;
                        }
                        // Two fields per language: name and rewritten text, matching the headings
                        // Name and Text.
                        langdata =
                        (from DataRow row in
                                temp.AsEnumerable()
                         select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        break;

                    // For knowledge base articles, langdata is left as passed in; only the two
                    // headings are set.
                    case "kb":
                        //no data, just column names
                        cols.Add("Title");
                        cols.Add("Text");
                        break;

                    case "emailaccount":
                        // One display name per language, keyed by accountid.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], displayname FROM htblemailaccounts WHERE accountid = @p1 UNION ALL SELECT [language], displayname FROM htblemailaccountsLang WHERE accountid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Displayname");
                        break;

                    case "emailtemplate":
                    // Outgoing and incoming email templates share one table and the same layout of
                    // name, subject and text.
                    case "emailtemplatein":
                        DataTable temp3 =
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name, subject, [text] FROM htblemailtemplates WHERE templateid = @p1 UNION ALL SELECT [language], name, subject, [text] FROM htblemailtemplatesLang WHERE templateid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"]));
                        // Points each cid: image in the template text at the attachment download
                        // action. That action needs the stored file's uid, so the content id is
                        // looked up first.
                        foreach (DataRow r in temp3.Rows)
                        {
                            string unformattedtemplate = r["text"].ToString();
                            string formattedtemplate = "";
                            string cid = "";
                            int currentindex = 0;
                            int nextindex;
                            int endindex;
                            // Any src="cid: occurrence matches here, not only dragged images; 9 is
                            // the length of that marker.
                            while ((nextindex = unformattedtemplate.Substring(currentindex, unformattedtemplate.Length - currentindex).IndexOf("src=\"cid:")) > -1)
                            {
                                nextindex += currentindex;

                                // endindex is the closing quote of the src value, so the content
                                // id is the text from nextindex + 9 up to it.
                                endindex = unformattedtemplate.Substring(nextindex + 9).IndexOf('"') + nextindex + 9;
                                int altendindex = unformattedtemplate.Substring(nextindex + 9).IndexOf(">") + nextindex + 9;
                                int altstart = unformattedtemplate.Substring(0, altendindex).LastIndexOf("alt=\"");
                                string altname = (altstart == -1 ? "" : unformattedtemplate.Substring(altstart + 5, (unformattedtemplate.Substring(altstart + 5).IndexOf('"'))));
                                if (altname == "")
                                {
                                    altname = unformattedtemplate.Substring(nextindex + 9, endindex - nextindex - 9);
                                }
                                // Reset for each image so a failed lookup never reuses the
                                // previous image's uid.
                                cid = "";
                                // Looks up the file uid for this content id among this template's
                                // attachments. With no matching row, Rows[0] throws and the
                                // exception is swallowed. cid then stays empty and the URL gets an
                                // empty fileuid.
                                try
                                {
                                    cid =
                                    DB.ExecuteDataset(
                                            "select uid from htblfiles inner join htblemailtemplatesattachements on htblemailtemplatesattachements.fileid = htblfiles.fileid where htblemailtemplatesattachements.contentid = @p1 AND htblemailtemplatesattachements.templateid = @p2",
                                            DB.NewDBParameter("@p1", unformattedtemplate.Substring(nextindex + 9, endindex - nextindex - 9)),
                                            DB.NewDBParameter("@p2", context.Request["id"])).Rows[0][0].ToString();
                                }
                                catch { }

                                // Keeps everything up to src=", then writes a relative URL to the
                                // attachment action with the encoded uid and template id, plus a
                                // closing quote. For example, src="cid:logo" with uid u1 and id 3
                                // becomes
                                // src="HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=u1&templateid=3".
                                formattedtemplate += unformattedtemplate.Substring(currentindex, (nextindex + 5) - currentindex)
                                    + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" + HttpUtility.UrlEncode(cid) + "&templateid=" + HttpUtility.UrlEncode(context.Request["id"])
                                    + "\"";
                                // Continue after the original closing quote so the next search
                                // starts past this image.
                                currentindex = endindex + 1;
                            }
                            // Appends the remaining tail, or the whole text when there were no
                            // cid: images.
                            formattedtemplate += unformattedtemplate.Substring(currentindex, unformattedtemplate.Length - currentindex);
                            r["text"] = formattedtemplate;
                        }
                        // Three fields per language (name, subject, rewritten text) in the order
                        // of the three headings added below.
                        langdata =
                        (from DataRow row in
                                temp3.AsEnumerable()
                         select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2), row.Field<string>(3) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Name");
                        cols.Add("Subject");
                        cols.Add("Text");
                        break;

                    //HELPDESK
                    case "news":
                        // News items have a description and a text per language.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], description, [text] FROM htblnews WHERE newsid = @p1 UNION ALL SELECT [language], description, [text] FROM htblnewsLang WHERE newsid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("Description");
                        cols.Add("Text");
                        break;

                    case "report":
                        // Reports have one title per language; the heading is lower-case title.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], title FROM htblreports WHERE reportid = @p1 UNION ALL SELECT [language], title FROM htblreportsLang WHERE reportid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("title");
                        break;

                    case "shortcut":
                        // Shortcuts keep one effect text per language, keyed by keyid.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], effect FROM htblshortcuts WHERE keyid = @p1 UNION ALL SELECT [language], effect FROM htblshortcutsLang WHERE keyid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("effect");
                        break;

                    case "source":
                        // Sources carry a name and a description per language, in the order of the
                        // two headings.
                        langdata =
                        (from DataRow row in
                                DB.ExecuteDataset(
                                    "SELECT 1 AS [language], name, description FROM htblsource WHERE sourceid = @p1 UNION ALL SELECT [language], name, description FROM htblsourceLang WHERE sourceid = @p1 ORDER BY [language] ASC",
                                    DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                            select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2) })
                        ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("name");
                        cols.Add("description");
                        break;

                    case "autoclosemessage":
                        // The query adds an empty dummy column, so the two messages sit at
                        // positions 1 and 2 of the array after a placeholder that matches the
                        // dummy heading. This query has no ORDER BY, so the dictionary order
                        // follows the order the database returns.
                        langdata =
                            (from DataRow row in
                                    DB.ExecuteDataset(
                                        "SELECT 1 AS [language], '' AS dummy, message1, message2 FROM htblautomaticclose WHERE autocloseid = @p1 UNION ALL SELECT [language], '' AS dummy, message1, message2 FROM htblautomaticcloseLang WHERE autocloseid = @p1",
                                        DB.NewDBParameter("@p1", context.Request["id"])).AsEnumerable()
                             select new Tuple<int, string[]>(row.Field<int>(0), new string[] { row.Field<string>(1), row.Field<string>(2), row.Field<string>(3) })
                            ).ToDictionary(t => t.Item1, t => t.Item2);
                        cols.Add("dummy");
                        cols.Add("First message");
                        cols.Add("Second message");
                        break;
                    //TRANSLATIONS
                    case "translations":
                        // Translations come from the cached translation container, not the
                        // database, and id is URL-decoded to find the entry. Each element of Trans
                        // is keyed by its zero-based position, so the first text sits under key 0
                        // rather than under language 1.
                        langdata =
                            ((Tr.Translation)((TranslationContainer)CacheController.GetFromCache(CacheItem.TranslationContainer)).Translations[HttpUtility.UrlDecode(context.Request["id"])]).Trans
                            .Select((value, i) => new { i, value })
                            .ToDictionary(x => x.i, y => new[] { y.value });
                        cols.Add("Text");
                        break;

                    #endregion
                }
                #endregion
            }
            else
            {
                //SAVE DATA
                JsReturnObject ret = new JsReturnObject();

                // Any failure from here on, including the length check and parsing the id, is
                // caught below and returned as an error result.
                try
                {
                    //Check for too long titles
                    string type = context.Request["type"];
                    // The limit depends only on the type; types that helper does not list get its
                    // default.
                    int maxnamelength = GetMaxNameFieldLengthForType(type);

                    // Loop all languages, Eng=1
                    foreach (Language l in Enum.GetValues(typeof(Language)))
                    {
                        // Each Language value's lang{n} field is checked; blank or missing fields
                        // are skipped, so only supplied titles are limited. For example, for
                        // tickettype the limit is 50, so a 51-character lang2 value stops the save
                        // before anything is deleted.
                        string langvalue = context.Request["lang" + (int)l];

                        //If language doesn't exist, field will be empty -> check
                        if (!string.IsNullOrWhiteSpace(langvalue))
                        {
                            //Check if title is too long
                            if (langvalue.Length > maxnamelength)
                            {
                                // CustomException carries a translated message for the user; the
                                // catch block returns it without writing it to the log file.
                                throw
                                    new CustomException(
                                        Tr.Do(string.Format("Please enter a shorter title. (Maximum {0} characters)", maxnamelength), Tr.TranslationEncoding.Javascript), "");
                            }
                        }
                    }

                    //Validate the ID parameter to check if it can be safely inserted into the query
                    int tempid = Int32.Parse(context.Request["id"]);

                    //Set SQL string variables
                    string deletesql = "";
                    // For a type not listed in the switch below, all three statements stay empty
                    // strings.
                    string addsql = "";
                    string updatesql = "";

                    //Setup SQL queries depending on subject type
                    switch (type)
                    {
                        #region BASIC DATA
                        // Parameters are bound by name further down. For inserts, @p1 is the id,
                        // @p2 the language number, @p3 lang{n}, @p4 the processed lang{n}x and @p5
                        // the lang{n}xx value. For the update, @p1 is lang1, @p2 the id, @p3
                        // lang1x, @p4 lang1xx and @p6 the current user id; each statement uses
                        // only the names it contains.
                        case "tickettype":

                            deletesql = "DELETE FROM htbltickettypeslang WHERE tickettypeid = @p1";
                            addsql = "INSERT htbltickettypeslang (tickettypeid, [language], typename) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htbltickettypes SET typename = @p1 WHERE tickettypeid = @p2";
                            break;

                        case "ticketstate":
                            deletesql = "DELETE FROM htblticketstatesLang WHERE ticketstateid = @p1";
                            addsql = "INSERT htblticketstatesLang (ticketstateid, [language], statename) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblticketstates SET statename = @p1 WHERE ticketstateid = @p2";
                            break;

                        case "priority":
                            deletesql = "DELETE FROM htblprioritiesLang WHERE priority = @p1";
                            addsql = "INSERT htblprioritiesLang (priority, [language], name) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblpriorities SET name = @p1 WHERE priority = @p2";
                            break;

                        case "customfield":
                            deletesql = "DELETE FROM htblcustomfieldsLang WHERE fieldid = @p1";
                            addsql = "INSERT htblcustomfieldsLang (fieldid, [language], name, labeltext) VALUES (@p1,@p2,@p3,@p4)";
                            // labeltext takes @p3, the English lang1x value, because the update
                            // always binds the first extra text to @p3.
                            updatesql = "UPDATE htblcustomfields SET name = @p1, labeltext = @p3 WHERE fieldid = @p2";
                            break;

                        case "scheduletype":
                            deletesql = "DELETE FROM htblscheduletypesLang WHERE typeid = @p1";
                            addsql = "INSERT htblscheduletypesLang (typeid, [language], name) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblscheduletypes SET name = @p1 WHERE typeid = @p2";
                            break;

                        case "dispatching":
                            deletesql = "DELETE FROM htblspecialrulesLang WHERE ruleid = @p1";
                            addsql = "INSERT htblspecialrulesLang (ruleid, [language], name) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblspecialrules SET name = @p1 WHERE ruleid = @p2";
                            break;

                        case "agentteam":
                            deletesql = "DELETE FROM htblteamsLang WHERE teamid = @p1";
                            addsql = "INSERT htblteamsLang (teamid, [language], teamname) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblteams SET teamname = @p1 WHERE teamid = @p2";
                            break;

                        case "kbcategory":
                            deletesql = "DELETE FROM htblknowledgebasecategoriesLang WHERE categoryid = @p1";
                            addsql = "INSERT htblknowledgebasecategoriesLang (categoryid, [language], name) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblknowledgebasecategories SET name = @p1 WHERE categoryid = @p2";
                            break;

                        case "template":
                            deletesql = "DELETE FROM htbltemplatesLang WHERE templateid = @p1";
                            addsql = "INSERT htbltemplatesLang (templateid, [language], name, [text]) VALUES (@p1,@p2,@p3,@p4)";
                            // The template text comes from lang1x after its images were parsed.
                            updatesql = "UPDATE htbltemplates SET name = @p1, [text] = @p3 WHERE templateid = @p2";
                            break;

                        case "kb":
                            deletesql = "DELETE FROM htblknowledgebaseLang WHERE kbid = @p1";
                            addsql = "INSERT htblknowledgebaseLang (kbid, [language], name, message) VALUES (@p1,@p2,@p3,@p4)";
                            // The kb update also stamps the change time and the editing user,
                            // passed as @p6.
                            updatesql = "UPDATE htblknowledgebase SET name = @p1, message = @p3, altered = GETDATE(), alteredby = @p6 WHERE kbid = @p2";
                            break;

                        case "emailaccount":
                            deletesql = "DELETE FROM htblemailaccountsLang WHERE accountid = @p1";
                            addsql = "INSERT htblemailaccountsLang (accountid, [language], displayname) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblemailaccounts SET displayname = @p1 WHERE accountid = @p2";
                            break;

                        case "emailtemplate":
                        case "emailtemplatein":
                            deletesql = "DELETE FROM htblemailtemplatesLang WHERE templateid = @p1";
                            addsql = "INSERT htblemailtemplatesLang (templateid, [language], name, subject, [text]) VALUES (@p1,@p2,@p3,@p4,@p5)";
                            // subject comes from lang1x and text from the processed lang1xx value.
                            updatesql = "UPDATE htblemailtemplates SET name = @p1, subject = @p3, [text] = @p4 WHERE templateid = @p2";
                            break;

                        case "news":
                            deletesql = "DELETE FROM htblnewsLang WHERE newsid = @p1";
                            addsql = "INSERT htblnewsLang (newsid, [language], description, [text]) VALUES (@p1,@p2,@p3,@p4)";
                            updatesql = "UPDATE htblnews SET description = @p1, [text] = @p3 WHERE newsid = @p2";
                            break;

                        case "report":
                            deletesql = "DELETE FROM htblreportsLang WHERE reportid = @p1";
                            addsql = "INSERT htblreportsLang (reportid, [language], title) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblreports SET title = @p1 WHERE reportid = @p2";
                            break;

                        case "shortcut":
                            deletesql = "DELETE FROM htblshortcutsLang WHERE keyid = @p1";
                            addsql = "INSERT htblshortcutsLang (keyid, [language], effect) VALUES (@p1,@p2,@p3)";
                            updatesql = "UPDATE htblshortcuts SET effect = @p1 WHERE keyid = @p2";
                            break;

                        case "source":
                            deletesql = "DELETE FROM htblsourcelang WHERE sourceid = @p1";
                            addsql = "INSERT htblsourcelang (sourceid, [language], name, description) VALUES (@p1,@p2,@p3,@p4)";
                            updatesql = "UPDATE htblsource SET name= @p1, description=@p3 WHERE sourceid = @p2";
                            break;

                        case "autoclosemessage":
                            deletesql = "DELETE FROM htblautomaticcloseLang WHERE autocloseid = @p1";
                            // The inserts store message1 from @p4 and message2 from @p5, so Lang
                            // rows take them from lang{n}x and lang{n}xx. The update sets message1
                            // from @p3 (lang1x) and message2 from @p4 (lang1xx).
                            addsql = "INSERT htblautomaticcloseLang (autocloseid, [language], message1, message2) VALUES (@p1,@p2,@p4,@p5)";
                            updatesql = "UPDATE htblautomaticclose SET message1 = @p3, message2 = @p4, lastedited = GETDATE() WHERE autocloseid = @p2";
                            break;
                        #endregion
                    }

                    //DELETE ID
                    DB.ExecuteNonQuery(deletesql, DB.NewDBParameter("@p1", tempid));

                    //Create list to hold additional langdata for texts with images
                    string[] additionaltext = new string[Enum.GetValues(typeof(Language)).Length];
                    // additionaltext holds each language's lang{n}x value at index n - 1, so index
                    // 0 is English. This needs Language values numbered 1 to N without gaps;
                    // otherwise the index falls outside the array.
                    string tempadditional = "";
                    string tempadditional2 = "";
                    //THIS IS FOR TEXTS WITH IMAGES Loop languages, Eng=1
                    foreach (Language l in Enum.GetValues(typeof(Language)))
                    {
                        //Check if text comes with additional html/text info
                        tempadditional = (context.Request["lang" + (int)l + "x"] ?? "");
                        // Knowledge base text goes through several steps. Dragged images are
                        // extracted and saved as attachments of this article. Each key in the
                        // mapping returned by the save is then replaced by its value in the text.
                        // Sanitizing comes last, so it runs on the final text.
                        if (type == "kb")
                        {
                            var images = LS.WS.GlobalActions.ParseNonNoteImages(ref tempadditional, TextType.Knowledgebase, tempid);

                            foreach (var mapping in LS.WS.GlobalActions.SaveTextAttachments(TextType.Knowledgebase,
                                new Dictionary<TextAttachments, object>
                                    {
                                        { TextAttachments.Dragged, images}
                                    },
                                tempid))
                            {
                                tempadditional = tempadditional.Replace(mapping.Key, mapping.Value);
                            }

                            tempadditional = Vereyon.Web.HtmlSanitizer.SanitizeHtml(tempadditional);
                        }
                        else if (type == "template")
                        {
                            // For templates, only the change the parse makes to the text through
                            // ref is kept; the returned images are discarded.
                            LS.WS.GlobalActions.ParseNonNoteImages(ref tempadditional, TextType.Template, tempid);
                        }

                        //Update parameters list for SQL query
                        additionaltext[(int)(l) - 1] = tempadditional;
                    }

                    //THIS IS FOR TEXTS WITH IMAGES - EMAIL TEMPLATES
                    Dictionary<LS.Enums.Language, string> emailtexts = new Dictionary<LS.Enums.Language, string>();
                    // additionaltext2 holds the lang{n}xx values keyed by Language, not by index.
                    Dictionary<LS.Enums.Language, string> additionaltext2 = new Dictionary<LS.Enums.Language, string>();
                    // For email templates, the xx field is the body. It is processed like
                    // knowledge base text but with the EmailTemplate type, then trimmed, and it is
                    // not sanitized.
                    if (type == "emailtemplatein" || type == "emailtemplate")
                    {
                        foreach (Language l in Enum.GetValues(typeof(Language)))
                        {
                            // All bodies are gathered first, one entry per Language value; a
                            // missing field becomes an empty string.
                            emailtexts.Add(l, (context.Request["lang" + (int)l + "xx"] ?? ""));
                        }
                        foreach (var text in emailtexts)
                        {
                            tempadditional2 = text.Value;
                            var imagesfromemail = LS.WS.GlobalActions.ParseNonNoteImages(ref tempadditional2, TextType.EmailTemplate, tempid);

                            foreach (var mapping in LS.WS.GlobalActions.SaveTextAttachments(TextType.EmailTemplate,
                               new Dictionary<TextAttachments, object>
                                   {
                                       { TextAttachments.Dragged, imagesfromemail}
                                   },
                               tempid))
                            {
                                // Each returned key in the body is swapped for its mapped value.
                                tempadditional2 = tempadditional2.Replace(mapping.Key, mapping.Value);
                            }

                            additionaltext2.Add(text.Key, tempadditional2.Trim());
                        }

                    }
                    else
                    {
                        // Other types take the xx field as posted, with a missing field turned
                        // into an empty string.
                        foreach (Language l in Enum.GetValues(typeof(Language)))
                        {
                            additionaltext2.Add(l, (context.Request["lang" + (int)l + "xx"] ?? ""));
                        }
                    }
                    //THIS IS FOR TEXTS WITH IMAGES


                    // Loop all languages, Eng=1
                    foreach (Language l in Enum.GetValues(typeof(Language)))
                    {
                        //Title with Language = Eng is added to the main table
                        if (l != Language.Eng)
                        {
                            // Inserts one Lang row for every non-English language, even when its
                            // fields are empty, because all old rows were deleted above. News
                            // texts are sanitized here rather than when they were collected.
                            DB.ExecuteNonQuery(addsql,
                                DB.NewDBParameter("@p1", tempid),
                                DB.NewDBParameter("@p2", (int)l),
                                DB.NewDBParameter("@p3", (context.Request["lang" + (int)l]) ?? ""),
                                DB.NewDBParameter("@p4", type == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(additionaltext[(int)(l) - 1]) : additionaltext[(int)(l) - 1]),
                                DB.NewDBParameter("@p5", type == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(additionaltext2[l]) : additionaltext2[l]));
                        }
                    }

                    #region Log change statement
                    // The main table's current value is read before the update so the log can
                    // record both old and new values. Types not listed here keep an empty string.
                    string lastvaluefromquery = "";
                    switch (type)
                    {
                        case "news":
                            // Each of these queries reads the same column the update below
                            // overwrites.
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select description from htblnews where newsid = @newsid", DB.NewDBParameter("@newsid", tempid));
                            break;

                        case "shortcut":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select effect from htblshortcuts where keyid = @keyid", DB.NewDBParameter("@keyid", tempid));
                            break;

                        case "scheduletype":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select name from htblscheduletypes where typeid = @typeid", DB.NewDBParameter("@typeid", tempid));
                            break;

                        case "emailaccount":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select displayname from htblemailaccounts where accountid = @accountid", DB.NewDBParameter("@accountid", tempid));
                            break;

                        case "agentteam":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select teamname from htblteams where teamid = @teamid", DB.NewDBParameter("@teamid", tempid));
                            break;

                        case "tickettype":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select typename from htbltickettypes where tickettypeid = @tickettypeid", DB.NewDBParameter("@tickettypeid", tempid));
                            break;

                        case "ticketstate":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select statename from htblticketstates where ticketstateid = @ticketstateid", DB.NewDBParameter("@ticketstateid", tempid));
                            break;

                        case "priority":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("Select name from htblpriorities where priority = @id", DB.NewDBParameter("@id", tempid));
                            break;

                        case "template":
                            lastvaluefromquery =
                            (string)
                            DB.ExecuteScalar("select name from htbltemplates where templateid = @id", DB.NewDBParameter("@id", tempid));
                            break;
                    }
                    #endregion

                    //Update main tables - English version
                    DB.ExecuteNonQuery(updatesql,
                            DB.NewDBParameter("@p2", tempid),
                            DB.NewDBParameter("@p1", (context.Request["lang1"] ?? "")),
                            DB.NewDBParameter("@p3", type == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(additionaltext[0]) : additionaltext[0]),
                            DB.NewDBParameter("@p4", additionaltext2[Language.Eng]),
                            DB.NewDBParameter("@p6", User.Current().UserID));

                    #region Log change statement
                    // Logging and cache refresh calls come after the update, so they run once the
                    // new values are written.
                    switch (type)
                    {
                        case "news":
                            // Passes the old description and the new English value lang1 to the
                            // log, then refreshes the news item.
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered row with description '" + lastvaluefromquery + "' in news table. (News)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            NewsController.UpdateNews(tempid);
                            break;

                        case "shortcut":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered 'effect' text field for a specific language. (General)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            LS.Controllers.Helpdesk.HDShortcutController.UpdateHDShortcut(tempid);
                            break;

                        case "scheduletype":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Name' for a specific event type. (Events)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            EventTypeController.UpdateEventType(tempid);
                            break;

                        case "emailaccount":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Displayname' for a specific e-mail account. (E-mail account)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            // Email account and automatic close changes both trigger the
                            // HelpDeskMailConfig update.
                            UpdateController.Update(UpdateItem.HelpDeskMailConfig);
                            break;

                        case "autoclosemessage":
                            // This overload gets no old and new values, since lastvaluefromquery
                            // is not read for this type.
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered an 'Automatic ticket closing' rule. (Automatic ticket closing)", User.Current());
                            UpdateController.Update(UpdateItem.HelpDeskMailConfig);
                            break;

                        case "emailtemplate":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered an 'Outgoing e-mail' template. (Outgoing e-mail templates)", User.Current());
                            // Only the outgoing template type refreshes OutgoingEmailTemplates;
                            // emailtemplatein reaches no case here.
                            UpdateController.Update(UpdateItem.OutgoingEmailTemplates);
                            break;

                        case "agentteam":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered helpdesk teamname language data: '" + lastvaluefromquery + "'. (Helpdesk teams)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            TeamController.UpdateTeam(tempid);
                            break;

                        case "tickettype":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered ticket type name language data: '" + lastvaluefromquery + "'. (Ticket types)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            TicketTypeController.UpdateTicketType(tempid);
                            break;

                        case "customfield":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered custom field language data. (Ticket custom fields)", context.Request["lang1"], User.Current());
                            LS.Controllers.HDCustomFieldController.UpdateCustomField(tempid);
                            // A custom field change also refreshes all ticket types.
                            TicketTypeController.UpdateAllTicketTypes();
                            break;

                        case "ticketstate":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket name: '" + lastvaluefromquery + "'. (Ticket states)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            StateController.UpdateState(tempid);
                            break;

                        case "priority":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket priority '" + lastvaluefromquery + "'. (Ticket priorities)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            PriorityController.UpdatePriority(tempid);
                            break;

                        case "template":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket template '" + lastvaluefromquery + "'. (Ticket templates)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            // Templates are logged, but no cache refresh is called.
                            break;

                        case "kb":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket priority '" + lastvaluefromquery + "'. (Ticket priorities)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            LS.Controllers.KBArticleController.UpdateKBArticle(tempid);
                            break;

                        case "kbcategory":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket priority '" + lastvaluefromquery + "'. (Ticket priorities)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            LS.Controllers.KBCategoryController.UpdateKBCategory(tempid);
                            break;

                        case "source":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket priority '" + lastvaluefromquery + "'. (Ticket priorities)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            HDSourceController.UpdateHDSource(tempid);
                            break;

                        case "report":
                            LoggingController.InsertLogItem(LogAction.Changed, "Altered language data for ticket priority '" + lastvaluefromquery + "'. (Ticket priorities)", lastvaluefromquery, context.Request["lang1"], User.Current());
                            LS.Controllers.HDReportController.UpdateHDReport(tempid);
                            break;
                    }
                    #endregion

                    if (type == "kb")
                    {
                        // The search index entry for the article is rebuilt after its texts are
                        // saved.
                        KnowledgebaseActions.AddKBToLucene(tempid);
                    }

                    // customfield returns its English info text (lang1x) as the second cell.
                    string additionalrowinfo = type == "customfield" ? context.Request["lang1x"] : "";

                    // For kb, the third cell is the current user's client name and the article's
                    // altered time in the user's date format, joined by |||. The article is read
                    // after the refresh call above.
                    string additionalrowinfo2 = type == "kb" ? ClientController.GetCachedClient(User.Current().UserID).Name + "|||" +
                                                                       KBArticleController.GetCachedArticle(tempid).Altered.
                                                                           ToString(User.Current().DateTimeFormat) : "";

                    //return date along with success message
                    ret.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["lang1"]), HttpUtility.HtmlEncode(additionalrowinfo), HttpUtility.HtmlEncode(additionalrowinfo2) });
                }

                catch (Exception ex)
                {
                    // Only errors other than CustomException go to the log file. Because the check
                    // compares exact types, classes derived from CustomException are logged as
                    // well.
                    if (ex.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex, "");
                    }
                    // The message is JavaScript-string encoded because it is returned inside the
                    // JSON result.
                    ret.Emsg = HttpUtility.JavaScriptStringEncode(ex.Message);
                    ret.Error = true;
                }
                // The result is written on both success and error; the Error flag tells them
                // apart.
                pg.Response.Write(ret.GetJson());
            }
        }

        /// <summary>
        /// Returns the longest allowed title for a type: 50, 100, 200, 250 or 500 characters. Types
        /// not listed, such as translations, get 100 from the initial value.
        /// </summary>
        private static int GetMaxNameFieldLengthForType(string subjectType)
        {
            // The default, also used for any type the switch does not name.
            int maxnamelen = 100;

            switch (subjectType)
            {
                //50
                case "tickettype":
                case "ticketstate":
                case "priority":
                case "shortcut":
                    maxnamelen = 50;
                    break;
                //100
                case "scheduletype":
                case "agentteam":
                case "kbcategory":
                case "kb":
                case "template":
                case "news":
                case "source":
                case "autoclosemessage":
                    maxnamelen = 100;
                    break;
                //200
                case "report":
                    maxnamelen = 200;
                    break;
                //250
                case "emailtemplatein":
                case "emailtemplate":
                case "emailaccount":
                    maxnamelen = 250;
                    break;
                //500
                case "customfield":
                    maxnamelen = 500;
                    break;
            }

            return maxnamelen;
        }
    }
}
