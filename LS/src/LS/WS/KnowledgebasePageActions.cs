/*
 * Dispatches knowledgebase AJAX requests, chosen by the "action" request value, to private
 * handlers that add, edit, translate, delete, import, search and download knowledgebase articles
 * and their attachments. Editing handlers first pass a role check through User.Current(). Inside,
 * each one also requires the session "kbcategories" map to hold true for the category it touches.
 * Handlers that change articles write to htblknowledgebase and htblknowledgebaseLang, store
 * attachments through GlobalActions, then refresh the article and category caches through
 * KBArticleController and KBCategoryController and re-index with
 * KnowledgebaseActions.AddKBToLucene. Most handlers collect their outcome in a JsReturnObject and
 * write its JSON, turning exceptions into Error and Emsg; the two download handlers stream a file
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using Microsoft.Win32;
using Vereyon.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using LS.CF;
using LS.Models;
using LS.WS.Exclude;

namespace LS.WS{

    /// <summary>
    /// handles from the knowledgebase page called ajax
    /// </summary>
    public class KnowledgebasePageActions
    {
        #region methods

        /// <summary>
        /// event that checks the called action and execute it
        /// </summary>
        /// <param name="sender">where is this event fired from, e.g. button</param>
        /// <param name="e">additional event parameters</param>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext var_context = HttpContext.Current;
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            string strAction;
            // The action is lowercased, so matching ignores case; a request without "action" makes
            // ToLower throw a NullReferenceException here, before any handler runs. A value that
            // matches no case falls through the switch and nothing is written.
            strAction = (var_context.Request["action"]).ToLower();
            switch (strAction)
            {
                case "addknowledge":
                    // The role check runs before the postback test, so it applies to every request
                    // with this action; the per-category edit right is checked later, inside the
                    // handler, against the session "kbcategories" map.
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    // The handler runs only on a postback, so a plain GET with this action gets an
                    // empty response.
                    if (pg.IsPostBack)
                        AddKnowledge();
                    break;
                case "delkbarticle":
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    // Unlike add and edit, deletion has no postback gate and runs on any request
                    // that passes the role check.
                    DeleteArticle();
                    break;
                case "editkbarticle":
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    if (pg.IsPostBack)
                        EditEntireArticle();
                    break;
                case "editkblang":
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    if (pg.IsPostBack)
                        EditKbLang();
                    break;
                case "getkbfile":
                    // The first row of the cached "hdsetup" table holds the knowledgebase
                    // switches. The handler runs when kbenabled is true and the knowledgebase is
                    // not agent-only for a non-agent. Example: kbenabled true, kbagentonly true
                    // and a user who is not an agent gives true && !(true && true) = false, so
                    // nothing is written.
                    DataRow temp = ((DataTable)var_context.Application["hdsetup"]).Rows[0];
                    if (Convert.ToBoolean(temp["kbenabled"]) && !(Convert.ToBoolean(temp["kbagentonly"]) && !User.Current().IsAgent()))
                        GetKBFile();
                    break;
                case "setkbsearch":
                    temp = ((DataTable)var_context.Application["hdsetup"]).Rows[0];
                    if (Convert.ToBoolean(temp["kbenabled"]) && !(Convert.ToBoolean(temp["kbagentonly"]) && !User.Current().IsAgent()))
                        SetKBSearch();
                    break;
                case "getkbcatamounts":
                    temp = ((DataTable)var_context.Application["hdsetup"]).Rows[0];
                    if (Convert.ToBoolean(temp["kbenabled"]) && !(Convert.ToBoolean(temp["kbagentonly"]) && !User.Current().IsAgent()))
                        GetKBCatAmounts();
                    break;
                case "addknowledgebytick":
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    if (pg.IsPostBack)
                        AddKnowledgeByTicket();
                    break;
                case "importarticles":
                    User.Current().CheckOrRolesRedirect(Enums.Permission.AlterKnowledgebaseArticles, Enums.Permission.EditConfiguration);
                    ImportArticles();
                    break;
                case "kbsearchpreview":
                    // Search preview and attachment download have no role check here; each filters
                    // by category access inside its own handler.
                    KBSearchPreview();
                    break;
                case "getattachment":
                    GetAttachment();
                    break;
            }
        }

        /// <summary>
        /// adds an article to the knowledgebase with the received information
        /// </summary>
        private static void AddKnowledge()
        {
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext var_context = HttpContext.Current;
            int addedKBId;
            JsReturnObject jsonWriter = new JsReturnObject();
            try
            {
                string name = var_context.Request["title"];
                // The incoming text is sanitized now and again at the end, because the attachment
                // step below replaces parts of the message with values returned by GlobalActions.
                string message = HtmlSanitizer.SanitizeHtml(var_context.Request["text"]);
                int catID = int.Parse(var_context.Request["category"]);
                // The category must be a key in the session map with value true; a missing key or
                // false throws, and the catch returns the message as a JSON error before anything
                // is inserted.
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(catID) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[catID] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");

                // The new article goes after the highest existing sortorder. Example: if the top
                // row holds 41 the article gets 42; on an empty table it gets 1.
                System.Data.DataTable sortorderretrieval =
                    DB.ExecuteDataset(
                        "SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");

                // The row is inserted before attachments are handled because both the image
                // parsing and the attachment saving need the new kbid.
                DB.ExecuteInsert(
                    "INSERT htblknowledgebase (name, message, categoryid, sortorder, createdby) VALUES (@p1, @p2, @p3, @p4, @p5)",
                    out addedKBId,
                    DB.NewDBParameter("@p1", name),
                    DB.NewDBParameter("@p2", message),
                    DB.NewDBParameter("@p3", catID),
                    DB.NewDBParameter("@p4",
                        sortorderretrieval.Rows.Count > 0
                            ? int.Parse(sortorderretrieval.Rows[0][0].ToString()) + 1
                            : 1),
                    DB.NewDBParameter("@p5", User.Current().UserID));

                // ParseNonNoteImages receives the message by ref, so it can rewrite the text while
                // returning the dragged images as byte arrays keyed by string.
                Dictionary<string, byte[]> image_collection =
                    GlobalActions.ParseNonNoteImages(ref message, TextType.Knowledgebase, addedKBId);

                // Uploaded files, the inline attachment count and the dragged images are saved
                // together; each returned pair maps a key found in the message to its replacement
                // text.
                foreach (
                    KeyValuePair<string, string> image in
                        GlobalActions.SaveTextAttachments(Enums.TextType.Knowledgebase,
                            new Dictionary<TextAttachments, object>()
                            {
                                {TextAttachments.FileCollection, var_context.Request.Files},
                                {TextAttachments.Inline, int.Parse(var_context.Request["inlineattachments"])},
                                {TextAttachments.Dragged, image_collection}
                            }, addedKBId))
                {
                    message = message.Replace(image.Key, image.Value);
                }
                // The final sanitize covers the replacement text inserted by the loop above.
                message = HtmlSanitizer.SanitizeHtml(message);

                // The stored row still holds the text from the insert, so the final message is
                // written back under the new id.
                DB.ExecuteNonQuery(
                    "UPDATE htblknowledgebase SET message = @p1 WHERE kbid = @p2",
                    DB.NewDBParameter("@p1", message),
                    DB.NewDBParameter("@p2", addedKBId));



                // A user working in another language also gets a translation row for that
                // language, with the same name and message as the base row.
                if (User.Current().Lang != Language.Eng)
                    DB.ExecuteNonQuery("INSERT htblknowledgebaseLang (kbid, language, name, message) " +
                                       "VALUES (@p1, @p2, @p3, @p4)",
                                       DB.NewDBParameter("@p1", addedKBId), DB.NewDBParameter("@p2", (int)User.Current().Lang), DB.NewDBParameter("@p3", name), DB.NewDBParameter("@p4", message));


                // The client receives the article name and its new id.
                jsonWriter.AddedRows.Add(new string[2] { name, addedKBId.ToString() });
                // After the database writes, the article cache, the category cache and the search
                // index are refreshed in turn.
                KBArticleController.UpdateKBArticle(addedKBId);
                KBCategoryController.UpdateKBCategory(catID);
                KnowledgebaseActions.AddKBToLucene(addedKBId);
            }
            catch (Exception ex)
            {
                // The comparison is on the exact type, so only CustomException itself skips the
                // log file; any other exception, including a subclass of CustomException, is
                // logged. In both cases the message goes to the client.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsonWriter.Error = true;
                jsonWriter.Emsg = ex.Message;
            }

            // The JSON is written whether the add succeeded or failed.
            pg.Response.Write(jsonWriter.GetJson());
        }

        /// <summary>
        /// deletes an article with a specific id
        /// </summary>
        private static void DeleteArticle()
        {
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            JsReturnObject jsonWriter = new JsReturnObject();
            HttpContext var_context = HttpContext.Current;

            try
            {
                var id = int.Parse(var_context.Request["kbid"]);


                // The category is read from the stored article rather than from the request, so
                // the edit-right check applies to where the article really is. An unknown kbid
                // gives a null scalar, and the ToString call then throws into the catch.
                var currentCategoryId = int.Parse(DB.ExecuteScalar("SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", id)).ToString());
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(currentCategoryId) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[currentCategoryId] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");



                DB.ExecuteDataset("DELETE FROM htblknowledgebase WHERE kbid=@p1", DB.NewDBParameter("@p1", id));

                // After the row is removed, its Lucene record is cleared and the cached article
                // dropped, so search and cache stop returning it.
                KBSearch.ClearLuceneIndexRecord(id.ToString());
                // A single "ok" row tells the client the delete went through.
                jsonWriter.AddedRows.Add(new string[1] { "ok" });
                KBArticleController.DeleteKBArticle(id);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsonWriter.Error = true;
                jsonWriter.Emsg = ex.Message;
            }

            pg.Response.Write(jsonWriter.GetJson());
        }

        /// <summary>
        /// edits an article from the knowledgebase with the new information
        /// </summary>
        private static void EditEntireArticle()
        {
            HttpContext var_context = HttpContext.Current;
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            // These parses run before the try block, so a missing or non-numeric kbid or category
            // is not turned into a JSON error by this handler.
            var kbid = int.Parse(var_context.Request["kbid"]);
            string message = var_context.Request["text"];
            int catid = int.Parse(var_context.Request["category"]);
            List<string> existingFileRequests;
            string name;

            JsReturnObject jsonReturn = new JsReturnObject();
            name = (var_context.Request["name"]);

            try
            {
                // Moving an article needs edit rights on both its current category and the target
                // category; the same message is thrown for either failure.
                var oldCategoryId = int.Parse(DB.ExecuteScalar("SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", kbid)).ToString());
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(oldCategoryId) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[oldCategoryId] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(catid) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[catid] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");

                // Images are parsed and attachments saved under the existing kbid, the same way
                // AddKnowledge does for a new article.
                Dictionary<string, byte[]> image_collection =
                    GlobalActions.ParseNonNoteImages(ref message, TextType.Knowledgebase, kbid);

                foreach (
                    KeyValuePair<string, string> image in
                        GlobalActions.SaveTextAttachments(Enums.TextType.Knowledgebase,
                            new Dictionary<TextAttachments, object>()
                            {
                                {TextAttachments.FileCollection, var_context.Request.Files},
                                {TextAttachments.Inline, int.Parse(var_context.Request["inlineattachments"])},
                                {TextAttachments.Dragged, image_collection}
                            }, kbid))
                {
                    message = message.Replace(image.Key, image.Value);
                }
                message = HtmlSanitizer.SanitizeHtml(message);
                // An English user edits the base row's name, message and category. Any other
                // language updates or creates the translation row, and only category and audit
                // fields change on the base row.
                if (User.Current().Lang == Language.Eng)
                {
                    DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name=@p1, message=@p4, categoryid=@p5, altered=GETDATE(), alteredby=@p6 WHERE kbid=@p3",
                        DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p3", kbid),
                        DB.NewDBParameter("@p4", message), DB.NewDBParameter("@p5", catid),
                        DB.NewDBParameter("@p6", User.Current().UserID));
                }
                else
                {
                    // Upsert by hand: when there is no translation row for this kbid and language,
                    // one is inserted; otherwise the existing one is updated.
                    if (DB.ExecuteDataset("SELECT name FROM htblknowledgebaseLang WHERE kbid = @p1 AND language = @p2", DB.NewDBParameter("@p1", kbid), DB.NewDBParameter("@p2", (int)User.Current().Lang)).Rows.Count == 0)
                    {
                        DB.ExecuteNonQuery("INSERT htblknowledgebaseLang (kbid, language, name, message) VALUES " +
                                           "(@p1, @p2, @p3, @p4)", DB.NewDBParameter("@p1", kbid),
                            DB.NewDBParameter("@p2", (int)User.Current().Lang), DB.NewDBParameter("@p3", name),
                            DB.NewDBParameter("@p4", message));
                    }
                    else
                    {
                        DB.ExecuteNonQuery("UPDATE htblknowledgebaseLang SET name = @p1, message = @p2 WHERE kbid = @p3 AND language = @p4", DB.NewDBParameter("@p1", name),
                            DB.NewDBParameter("@p2", message), DB.NewDBParameter("@p3", kbid),
                            DB.NewDBParameter("@p4", (int)User.Current().Lang));
                    }
                    DB.ExecuteNonQuery("UPDATE htblknowledgebase SET altered=GETDATE(), alteredby=@p6, categoryid=@p5 WHERE kbid=@p3",
                        DB.NewDBParameter("@p3", kbid), DB.NewDBParameter("@p5", catid), DB.NewDBParameter("@p6", User.Current().UserID));
                }

                string[] filestodelete = var_context.Request["filestodelete"].Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                if (filestodelete.Length > 0)
                {
                    // The messages are re-read after the update above, so the check sees the text
                    // just saved as well as every translation of the article.
                    System.Data.DataTable messageRequest =
                        DB.ExecuteDataset("SELECT message FROM htblknowledgebase WHERE kbid = @kbid",
                            DB.NewDBParameter("@kbid", kbid));
                    System.Data.DataTable messageRequest2 =
                        DB.ExecuteDataset("SELECT message FROM htblknowledgebaseLang WHERE kbid = @kbid",
                            DB.NewDBParameter("@kbid", kbid));
                    existingFileRequests = new List<string>();
                    foreach (DataRow row in messageRequest.Rows)
                    {
                        // The regex finds each src="cid:..." reference. Substring(9, Length - 10)
                        // strips the nine characters of src="cid: and the closing quote. Example:
                        // src="cid:img1" (14 characters) gives Substring(9, 4) = "img1". Ids are
                        // lowercased and kept once each.
                        foreach (
                            Match contentMatch in
                                Regex.Matches(row["message"].ToString(), "src=\"cid:(.+?)\""))
                        {
                            if (!existingFileRequests.Contains((contentMatch.Value.Substring(9, contentMatch.Value.Length - 10).ToLower())))
                                existingFileRequests.Add((contentMatch.Value.Substring(9, contentMatch.Value.Length - 10).ToLower()));
                        }
                    }
                    foreach (DataRow row in messageRequest2.Rows)
                    {
                        foreach (
                            Match contentMatch in
                                Regex.Matches(row["message"].ToString(), "src=\"cid:(.+?)\""))
                        {
                            if (!existingFileRequests.Contains((contentMatch.Value.Substring(9, contentMatch.Value.Length - 10).ToLower())))
                                existingFileRequests.Add((contentMatch.Value.Substring(9, contentMatch.Value.Length - 10).ToLower()));
                        }
                    }
                    foreach (string temp in filestodelete)
                    {
                        // A requested deletion is skipped while any version of the article still
                        // references that content id; the comparison ignores case because both
                        // sides are lowercased.
                        if (!existingFileRequests.Contains(temp.ToLower()))
                        {
                            // Each attachment delete is wrapped on its own so one failed delete
                            // does not stop the rest or the reply.
                            try
                            {
                                DB.ExecuteNonQuery(
                                    "DELETE FROM htblknowledgebaseattachments WHERE contentid = @contentid AND kbid = @kbid",
                                    DB.NewDBParameter("@contentid", temp), DB.NewDBParameter("@kbid", kbid));
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                // The client receives the name and the category id now stored for the article.
                jsonReturn.AddedRows.Add(new string[2] { name, catid.ToString() });
                KBArticleController.UpdateKBArticle(kbid);
                // Category caches are refreshed only when the article moved, and then both the new
                // and the old category are refreshed.
                if (catid != oldCategoryId)
                {
                    KBCategoryController.UpdateKBCategory(catid);
                    KBCategoryController.UpdateKBCategory(oldCategoryId);
                }

                // The article is re-indexed after every successful edit, even when only the
                // category changed.
                KnowledgebaseActions.AddKBToLucene(kbid);

            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsonReturn.Error = true;
                jsonReturn.Emsg = ex.Message;
            }

            pg.Response.Write(jsonReturn.GetJson());
        }

        /// <summary>
        /// sets a kb text in a translation
        /// </summary>
        private static void EditKbLang()
        {
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext var_context = HttpContext.Current;

            string message;
            int kbid;
            JsReturnObject jsonReturn = new JsReturnObject();

            // Translations are replaced wholesale: every language row for the article is deleted,
            // then rows for the enabled languages are inserted again.
            const string deleteDataQuery = "DELETE FROM htblknowledgebaseLang WHERE kbid = @p1";

            const string insertQuery = "INSERT htblknowledgebaseLang (kbid, [language], name, message) VALUES (@p1,@p2,@p3,@p4)";

            // The base row holds the English text, so this query updates it along with the audit
            // fields.
            const string updateEngKb = "UPDATE htblknowledgebase SET name = @p1, message = @p3, altered=GETDATE(), alteredby=@p6 WHERE kbid = @p2";

            try
            {
                kbid = int.Parse(var_context.Request["id"]);
                // The edit right is checked against the category stored for the article, as
                // DeleteArticle does.
                var currentCategoryId = int.Parse(DB.ExecuteScalar("SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", kbid)).ToString());
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(currentCategoryId) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[currentCategoryId] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");

                // All existing translation rows go before any new ones are written.
                DB.ExecuteNonQuery(deleteDataQuery, DB.NewDBParameter("@p1", var_context.Request["id"]));

                // The array has one slot per Language value and is indexed by the enum value minus
                // one, so translations[0] holds the text for the language with value 1, which is
                // stored as the base text below.
                string[] translations = new string[Enum.GetValues(typeof(Language)).Length];
                foreach (Language enumTemp in Enum.GetValues(typeof(Language)))
                {
                    // The body for a language comes from "lang{n}x"; when it is missing an empty
                    // string is used, so every slot gets a value.
                    message = var_context.Request["lang" + (int)enumTemp + "x"] ?? "";
                    // Here only dragged images are parsed and saved for each language's text;
                    // uploaded files and inline counts are not part of this request.
                    foreach (
                        KeyValuePair<string, string> image in
                            GlobalActions.SaveTextAttachments(Enums.TextType.Knowledgebase,
                                new Dictionary<TextAttachments, object>()
                                {
                                    {TextAttachments.Dragged, GlobalActions.ParseNonNoteImages(ref message, TextType.Knowledgebase, kbid)}
                                }, kbid))
                    {
                        message = message.Replace(image.Key, image.Value);
                    }
                    message = HtmlSanitizer.SanitizeHtml(message);

                    // Example: for a language with value 3 the sanitized text lands in
                    // translations[2].
                    translations[(int)enumTemp - 1] = message;
                }

                // Rows are written only for languages the cache marks as enabled, and English is
                // skipped because its text lives in the base row. The dictionary key is used both
                // as the language column and, minus one, as the translations index.
                foreach (var l in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(x => x.Value.Enabled))
                {
                    if (l.Key != (int)Language.Eng)
                    {
                        // The name of each translation comes from the "lang{n}" request value, and
                        // the message comes from the array filled above.
                        DB.ExecuteNonQuery(insertQuery, DB.NewDBParameter("@p1", kbid),
                            DB.NewDBParameter("@p2", l.Key),
                            DB.NewDBParameter("@p3", var_context.Request["lang" + l.Key]),
                            DB.NewDBParameter("@p4", translations[l.Key - 1]),
                            DB.NewDBParameter("@p5", (var_context.Request["lang" + l.Key + "xx"] ?? "")));
                    }
                }

                // The base row takes its name from "lang1" and its message from translations[0],
                // together with the editing user and the current time.
                DB.ExecuteNonQuery(updateEngKb, DB.NewDBParameter("@p2", kbid),
                    DB.NewDBParameter("@p1", var_context.Request["lang1"]),
                    DB.NewDBParameter("@p3", translations[0]),
                    DB.NewDBParameter("@p4", var_context.Request["lang1xx"] ?? ""), DB.NewDBParameter("@p6", User.Current().UserID));

                // The index and the article cache are refreshed; the category stays the same, so
                // the category cache is left alone.
                KnowledgebaseActions.AddKBToLucene(kbid);
                KBArticleController.UpdateKBArticle(kbid);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsonReturn.Error = true;
                jsonReturn.Emsg = ex.Message;
            }

            pg.Response.Write(jsonReturn.GetJson());
        }

        /// <summary>
        /// gets a kb file stream from server
        /// </summary>
        private static void GetKBFile()
        {
            HttpContext var_context = HttpContext.Current;

            // The file name must contain neither '\' nor '/', so the download stays directly
            // inside the kbfiles folder. Example: "a/b.pdf" splits into two parts and nothing is
            // sent.
            if (var_context.Request["file"].ToString().Split('\\').Count() == 1 &&
                var_context.Request["file"].ToString().Split('/').Count() == 1)
            {
                // Internet Explorer gets a percent-encoded file name in Content-Disposition; other
                // browsers get the raw name.
                if (var_context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") ||
                    var_context.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    var_context.Response.AddHeader("Content-Disposition",
                        "attachment; filename=\"" + Uri.EscapeDataString(var_context.Request["file"]) + "\"");
                }
                else
                {
                    var_context.Response.AddHeader("Content-Disposition",
                        "attachment; filename=\"" + (var_context.Request["file"]) + "\"");
                }
                var_context.Response.ContentType = "application/octet-stream";
                // The file is streamed from the Knowledgebase/kbfiles folder under
                // General.PathPrefix().
                var_context.Response.TransmitFile(General.PathPrefix() + "Knowledgebase/kbfiles/" + var_context.Request["file"]);
                var_context.Response.Flush();
            }
        }

        
        /// <summary>
        /// sets the last searched keyword to state, session['kbsrch']
        /// </summary>
        internal static void SetKBSearch()
        {
            try
            {
                // The last search term is kept in the session; the empty catch means a missing
                // session or request makes this a silent no-op. Nothing is written to the
                // response.
                HttpContext.Current.Session["kbsrch"] =
                    HttpContext.Current.Request["search"];
            }
            catch { }
        }

        /// <summary>
        /// Gets the amounts for the knowledgebase categories.
        /// </summary>
        private static void GetKBCatAmounts()
        {
            JsReturnObject JsonWriter =
                new JsReturnObject();
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            try
            {
                // The cached lock object for the knowledgebase categories is held while the cloned
                // categories are read, so the read does not overlap other code that locks the same
                // object.
                lock (CacheController.GetFromCache(CacheItem.KBCategories_lock))
                {
                    // Each row is category id, name and article count, in that order.
                    foreach (var cat in KBCategoryController.GetClonedCachedKbCategories().Values)
                        JsonWriter.AddedRows.Add(new string[3] { cat.KBCatergoryID.ToString(), cat.Name, cat.ArticleCount.ToString() });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                JsonWriter.Error = true;
                JsonWriter.Emsg = ex.Message;
            }

            pg.Response.Write(JsonWriter.GetJson());
        }

        /// <summary>
        /// Adds a knowledge article by ticket.
        /// </summary>
        private static void AddKnowledgeByTicket()
        {
            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext var_context = HttpContext.Current;

            int addedKBId = 0;
            JsReturnObject JsonWriter =
                new JsReturnObject();

            try
            {
                // Unlike AddKnowledge, the title is JavaScript-string-encoded before it is stored
                // and returned.
                string name = HttpUtility.JavaScriptStringEncode(var_context.Request["title"]);
                string message = HtmlSanitizer.SanitizeHtml(var_context.Request["text"]);
                int catID = int.Parse(var_context.Request["category"]);
                int ticketId = int.Parse(var_context.Request["tick"]);
                // This list holds ticket file ids to leave out of the new article. It is split
                // with None, so empty entries stay in the list; they match no file id and do no
                // harm.
                string[] securityRestrictedTicketFiles = var_context.Request["filestodelete"].Split(new string[] { "|||" }, StringSplitOptions.None);

                // The edit-right check runs before the insert. Any failure from here on reaches
                // the catch, which deletes whatever row addedKBId names.
                if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(catID) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[catID] != true)
                    throw new Exception("You do not have edit rights for this knowledgebase category.");

                DataTable sortorderretrieval =
                    DB.ExecuteDataset(
                        "SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");

                // Sort order is chosen as in AddKnowledge (highest value plus one, or 1 on an
                // empty table). This insert does not set createdby.
                DB.ExecuteInsert(
                    "INSERT htblknowledgebase (name, message, categoryid, sortorder) VALUES (@p1, @p2, @p3, @p4)",
                    out addedKBId,
                    DB.NewDBParameter("@p1", name),
                    DB.NewDBParameter("@p2", message),
                    DB.NewDBParameter("@p3", catID),
                    DB.NewDBParameter("@p4",
                        sortorderretrieval.Rows.Count > 0
                            ? int.Parse(sortorderretrieval.Rows[0][0].ToString()) + 1
                            : 1));

                // Images and attachments sent with the request are handled the same way as in
                // AddKnowledge.
                Dictionary<string, byte[]> image_collection =
                    GlobalActions.ParseNonNoteImages(ref message, TextType.Knowledgebase, addedKBId);

                foreach (
                    KeyValuePair<string, string> image in
                        GlobalActions.SaveTextAttachments(Enums.TextType.Knowledgebase,
                            new Dictionary<TextAttachments, object>()
                            {
                                {TextAttachments.FileCollection, var_context.Request.Files},
                                {TextAttachments.Inline, int.Parse(var_context.Request["inlineattachments"])},
                                {TextAttachments.Dragged, image_collection}
                            }, addedKBId))
                {
                    message = message.Replace(image.Key, image.Value);
                }
                message = HtmlSanitizer.SanitizeHtml(message);

                DB.ExecuteNonQuery(
                    "UPDATE htblknowledgebase SET message = @p1 WHERE kbid = @p2",
                    DB.NewDBParameter("@p1", message),
                    DB.NewDBParameter("@p2", addedKBId));



                if (User.Current().Lang != Language.Eng)
                    DB.ExecuteNonQuery("INSERT htblknowledgebaseLang (kbid, language, name, message) " +
                                       "VALUES (@p1, @p2, @p3, @p4)",
                                       DB.NewDBParameter("@p1", addedKBId), DB.NewDBParameter("@p2", (int)User.Current().Lang), DB.NewDBParameter("@p3", name), DB.NewDBParameter("@p4", message));

                // The client receives the encoded name and the new kbid.
                JsonWriter.AddedRows.Add(new string[2] { name, addedKBId.ToString() });

                //Adding ticket images and files to kb record
                foreach (DataRow dataRow1 in DB.ExecuteDataset(
                         "SELECT htblfiles.fileid, htblfiles.uid AS thefile, htblattachements.filename, htblattachements.contentid, htblattachements.mediatype FROM htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid\n                        WHERE (htblnotes.ticketid = @tid)",
                         DB.NewDBParameter("@tid", ticketId)).Rows)
                {
                    // File ids are compared as strings with the excluded list. Each ticket file
                    // not excluded is linked to the new article by file id, and no file data is
                    // copied.
                    if (securityRestrictedTicketFiles.ToList().IndexOf(dataRow1["fileid"].ToString()) == -1)
                    {
                        DB.ExecuteDataset(
                            "INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)",
                            DB.NewDBParameter("@kbid", addedKBId), DB.NewDBParameter("@fileid", dataRow1["fileid"]),
                            DB.NewDBParameter("@contentid", dataRow1["contentid"]),
                            DB.NewDBParameter("@mediatype", dataRow1["mediatype"]),
                            DB.NewDBParameter("@filename", dataRow1["filename"]));
                    }
                }

                // The caches and the index are refreshed only after all ticket attachments are
                // linked.
                KBArticleController.UpdateKBArticle(addedKBId);
                KBCategoryController.UpdateKBCategory(catID);
                KnowledgebaseActions.AddKBToLucene(addedKBId);

            }
            catch (Exception ex)
            {
                // The inserted article row is removed on failure. If the failure came before the
                // insert, addedKBId is still 0 and the delete targets kbid 0.
                DB.ExecuteNonQuery("DELETE FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", addedKBId));
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                JsonWriter.Error = true;
                JsonWriter.Emsg = ex.Message;
            }

            pg.Response.Write(JsonWriter.GetJson());
        }



        /// <summary>
        /// Imports articles from an uploaded CSV in two passes: every row is validated first, and
        /// rows are inserted only when no row failed. Any error then deletes the rows already
        /// inserted, and the JSON reply lists per-row errors by row index.
        /// </summary>
        private static void ImportArticles()
        {
            List<string[]> importCSVArray = new List<string[]>();
            string error = "";
            bool hasError = false;
            HttpContext var_context = HttpContext.Current;

            Dictionary<int, string> rowErrors = new Dictionary<int, string>();
            List<int> addedKBLogs = new List<int>();


            // Only the first uploaded file is read, and this happens outside the try block.
            HttpPostedFile importedCSV = var_context.Request.Files[0];
            string errorForFileExtension = "";
            importCSVArray = new List<string[]>();
            int count = 0;
            int failed = 0;
            List<int> failedRowNumbers = new List<int>();

            // The response is cleared so the JSON built by hand at the end is the only output.
            var_context.Response.Clear();

            // An empty upload goes straight to the size message, which shows the limit from the
            // application's MaxFileSize setting.
            if (importedCSV.ContentLength > 0)
            {
                try
                {
                    //POST checks
                    if (Path.GetExtension(importedCSV.FileName).ToLower() != ".csv")
                    {
                        errorForFileExtension += "Only file extension .csv allowed.";
                        throw new CustomException(errorForFileExtension);
                    }

                    //everything seems fine
                    using (Stream input = importedCSV.InputStream)
                    {
                        // General.ParseCSV returns the rows as string arrays; row 0 must be the
                        // header row.
                        importCSVArray = General.ParseCSV(input);
                    }

                    // The header variables are reused later to hold each data row's values.
                    var categoryHeader = importCSVArray[0][0].ToLower().Trim();
                    var titleHeader = importCSVArray[0][1].ToLower().Trim();
                    var textHeader = importCSVArray[0][2].ToLower().Trim();
                    var attachmentHeader = importCSVArray[0][3].ToLower().Trim();

                    Dictionary<int, LS.Models.KBCategory> rootCategories =
                        KBCategoryController.GetClonedCachedKbCategories();
                    Dictionary<int, KBArticle> allArticles =
                        KBArticleController.GetClonedCachedArticles();

                    List<string> titles = new List<string>();


                    // The header must be category, title, text and attachments, in that order,
                    // after trimming and lowercasing. Example: " Category ,TITLE,Text,Attachments"
                    // passes.
                    if (categoryHeader == "category" && titleHeader == "title" && attachmentHeader == "attachments" && textHeader == "text")
                    {
                        //CHECK FIRST
                        for (count = 1; count < importCSVArray.Count; count++)
                        {
                            try
                            {
                                categoryHeader = importCSVArray[count][0];
                                titleHeader = HtmlSanitizer.SanitizeHtml(importCSVArray[count][1]);
                                attachmentHeader = importCSVArray[count][3];

                                error = "";
                                
                                // The category name must match a cached category, ignoring case
                                // and surrounding spaces.
                                if (rootCategories.All(x => x.Value.Name.ToLower() != categoryHeader.Trim().ToLower()))
                                    error += "Category '" + categoryHeader + "' does not exist. ";

                                // The title is checked after sanitizing, so a title that sanitizes
                                // to blank is rejected.
                                if (string.IsNullOrWhiteSpace(titleHeader) || titleHeader.Contains("<script>"))
                                    error += "Title is empty or contains illegal characters.";

                                //check if title is available
                                if (allArticles.Any(x => x.Value.Name == titleHeader))
                                    error += "This title is already in use. ";

                                // The title is recorded after the check, so the first occurrence
                                // passes and each later duplicate in the file is flagged.
                                if (titles.Contains(titleHeader))
                                    error += "This title is already used in the import file. ";
                                titles.Add(titleHeader);
                                
                                // Attachments are '|'-separated paths. Each one must resolve
                                // inside the KbFiles folder and exist on disk.
                                foreach (string fileName in attachmentHeader.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList())
                                {
                                    if (!IsWithinFolder(FolderMethods.GetPath(LSFolder.KbFiles), fileName) || !File.Exists(fileName))
                                        error += "File '" + fileName + "' does not exist. ";
                                }

                                // All problems found in a row are joined into one message, stored
                                // in rowErrors under that row's number.
                                if (error != "") throw new CustomException(error);
                            }
                            catch (Exception ex)
                            {
                                failed++;
                                rowErrors.Add(count, ex.Message);
                                errorForFileExtension = ex.Message;
                                hasError = true;
                            }
                        }
                        // Articles are created only when every row passed validation.
                        if (!hasError)
                        {
                            int addedKBID;
                            //Create articles
                            for (count = 1; count < importCSVArray.Count; count++)
                            {
                                try
                                {
                                    categoryHeader = importCSVArray[count][0];
                                    titleHeader = HtmlSanitizer.SanitizeHtml(importCSVArray[count][1]);
                                    textHeader = HtmlSanitizer.SanitizeHtml(importCSVArray[count][2]);
                                    attachmentHeader = importCSVArray[count][3];
                                    // First cannot fail here because the first pass already
                                    // checked the category name; the edit right is checked per
                                    // row, so this pass can still fail on a row.
                                    var categoryFound =
                                        rootCategories.First(x => x.Value.Name.ToLower() == categoryHeader.Trim().ToLower());
                                    if (!((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(categoryFound.Value.KBCatergoryID) || ((Dictionary<int, bool>)var_context.Session["kbcategories"])[categoryFound.Value.KBCatergoryID] != true)
                                        throw new Exception("You do not have edit rights for this knowledgebase category.");

                                    var files = attachmentHeader.Split(new string[1] { "|" },
                                        StringSplitOptions.RemoveEmptyEntries).ToList();



                                    // Sort order is read again for each row, so consecutive rows
                                    // get consecutive values.
                                    System.Data.DataTable sortorderretrieval =
                                        DB.ExecuteDataset(
                                            "SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");

                                    int sortorder = sortorderretrieval.Rows.Count > 0
                                            ? int.Parse(sortorderretrieval.Rows[0][0].ToString()) + 1
                                            : 1;

                                    DB.ExecuteInsert(
                                        "INSERT into htblknowledgebase (name, message, categoryid, sortorder) VALUES (@p1, @p2, @p3, @p4)",
                                        out addedKBID,
                                        DB.NewDBParameter("@p1", titleHeader),
                                        DB.NewDBParameter("@p2", textHeader),
                                        DB.NewDBParameter("@p3", categoryFound.Value.KBCatergoryID),
                                        DB.NewDBParameter("@p4", sortorder));
                                    // Each new id is kept so the whole import can be rolled back,
                                    // or refreshed in cache and index, after the loop.
                                    addedKBLogs.Add(addedKBID);

                                    foreach (string file in files)
                                    {
                                        // Each listed file is stored and linked to the article
                                        // just created.
                                        SaveImportFile(file, addedKBID);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    failed++;
                                    rowErrors.Add(count, ex.Message);
                                    errorForFileExtension = ex.Message;
                                    hasError = true;
                                }
                            }
                        }

                        // The log entry is written whenever the header is valid, even if rows
                        // failed and are rolled back below.
                        LoggingController.InsertLogItem(Enums.LogAction.Added,
                            "Imported a .CSV-file containing knowledgebase articles. (Import Knowledgebase Articles)", User.Current());

                    }
                    else throw new ArgumentException("The CSV-file has a wrong format.");

                }
                catch (Exception E)
                {
                    // Errors outside the per-row handlers (wrong extension, parse failure, wrong
                    // header) are logged here even when they are CustomException, unlike in the
                    // other handlers.
                    ErrorLogging.LogToFile(E);
                    hasError = true;
                    errorForFileExtension = E.Message;
                }
            }
            else
            {
                errorForFileExtension = "Filesize has to be between 0MB and " +
                HttpContext.Current.Application["MaxFileSize"] + "MB.";
                hasError = true;
            }
            if (hasError)
            {
                // Any error deletes every article row this import inserted, so a partly failed
                // import leaves no new articles.
                foreach (var idetify in addedKBLogs)
                {
                    DB.ExecuteNonQuery("DELETE FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", idetify));
                }
            }
            else
            {
                
                // Caches and the index are refreshed only after a fully successful import.
                foreach (var id in addedKBLogs)
                {
                    KBArticleController.UpdateKBArticle(id);
                    KnowledgebaseActions.AddKBToLucene(id);
                }
            }

            StringBuilder stringrow = new StringBuilder();

            foreach (var item in rowErrors.Keys)
            {
                var message = rowErrors[item];

                // Backslashes are doubled and CRLF pairs removed so the message can sit inside a
                // hand-built JSON string.
                message = message.Replace("\\", "\\\\");
                message = Regex.Replace(message, "\r\n", "");
                stringrow.Append("{\"rowNumber\": " + item + ",\"message\": \"" + message + "\"},");
            }
            // The trailing comma after the last row object is trimmed so the array stays valid.
            string tempText = stringrow.ToString().TrimEnd(new char[] { ',' });
            errorForFileExtension = errorForFileExtension.Replace("\\", "\\\\");
            errorForFileExtension = Regex.Replace(errorForFileExtension, "\r\n", "");
            // The reply reports success as the number of added articles only when there was no
            // error, otherwise 0, and failure as the count of failed rows. Remaining CR and LF
            // characters are stripped from the whole string.
            var_context.Response.Write(("{ \"error\":" + (hasError.ToString().ToLower()) + ", \"rowerrors\" : [" +
    tempText + "] , \"message\":\"" +
    errorForFileExtension +
     "\", \"success\":" + (hasError ? 0 : addedKBLogs.Count) + ", \"failure\":" + failed + ", \"failedRows\":\"" +
    string.Join(",", failedRowNumbers.ToArray()) + "\"}").Replace("\r", "").Replace("\n", ""));
        }

        private static void SaveImportFile(string filePath, int id)
        {
            int fileId = 0;

            // The file is opened from the given path, and its stream is handed to
            // GlobalActions.SaveImage, which returns a file id; 0 means nothing is linked.
            using (FileStream to_save = File.OpenRead(filePath))
            {
                fileId = GlobalActions.SaveImage(to_save);
            }

            if (fileId != 0)
            {
                string filename = Path.GetFileName(filePath);
                string mimetype = "application/octet-stream";
                try
                {
                    // The MIME type is looked up in the Windows registry under the file's
                    // extension. Any failure, such as an unknown extension, leaves
                    // application/octet-stream.
                    mimetype = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(filePath)).GetValue("Content Type").ToString();
                }
                catch
                {
                }

                DB.ExecuteDataset(
                    "INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)",
                    DB.NewDBParameter("@kbid", id), DB.NewDBParameter("@fileid", fileId),
                    DB.NewDBParameter("@contentid", (filename.Length > 256 ? filename.Substring(0, 256) : filename) + "@" + fileId + "." + fileId),
                    DB.NewDBParameter("@mediatype", mimetype),
                    DB.NewDBParameter("@filename", (filename.Length > 256 ? filename.Substring(0, 256) : filename)));
            }
        }


        private static void KBSearchPreview()
        {
            Dictionary<int, KBCategory> cacheK;
            Dictionary<int, KBArticle> foundArticles;
            LS.WS.Exclude.JsReturnObject returnObject = new LS.WS.Exclude.JsReturnObject();
            HttpContext var_context = HttpContext.Current;

            var pg = (System.Web.UI.Page)HttpContext.Current.Handler;
            try
            {
                cacheK = new Dictionary<int, KBCategory>();
                Dictionary<int, KBCategory> temp = KBCategoryController.GetClonedCachedKbCategories();
                foundArticles = new Dictionary<int, KBArticle>();
                // A category is visible when it grants user access, or when the user is an agent
                // and the session map contains its id; only the presence of the key is checked,
                // not its value.
                foreach (var cat in temp)
                    if (cat.Value.UserAccess || (User.Current().IsAgent() && ((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(cat.Value.KBCatergoryID)))
                        cacheK.Add(cat.Value.KBCatergoryID, cat.Value);

                // KBSearch.Search returns matching rows that carry at least a categoryid column,
                // which is used to filter the results.
                DataTable searched = KBSearch.Search(var_context.Request["search"]);

                Dictionary<int, KBArticle> tempDict = new Dictionary<int, KBArticle>();
                foreach (DataRow result in searched.Rows)
                {
                    var catId = int.Parse(result["categoryid"].ToString());

                    KBCategory category;                    
                    // Results in categories the user cannot see are skipped.
                    if (!cacheK.TryGetValue(catId, out category))
                    {
                        continue;
                    }

                    var translations = KBArticleController.LoadKBArticleTranslation(catId);
                    KBArticle kbArticle = KBArticleController.CreateKBArticle2(result, translations);
                    // Articles are keyed by id, so an id that appears twice in the search results
                    // throws, and the catch reports it as an error.
                    tempDict.Add(kbArticle.KBArticleID, kbArticle);
                }
                // When no visible article was found, foundArticles stays an empty dictionary and
                // the reply has no rows.
                if (tempDict.Values.Count > 0)
                    foundArticles = tempDict;

                int counter = 0;
                foreach (var kbitem in foundArticles)
                {
                    // counter is increased after the comparison, so items with counter 0 to 9 pass
                    // and the eleventh breaks: at most ten suggestions are returned.
                    if (counter++ > 9)
                        break;
                    // The highlighted name is used when present, otherwise the translated name;
                    // both are HTML-encoded before they are sent.
                    returnObject.AddedRows.Add(new string[2] { kbitem.Value.KBArticleID.ToString(), kbitem.Value.HighlightName == "" ? HttpUtility.HtmlEncode(kbitem.Value.GetNameTranslation()) : HttpUtility.HtmlEncode(kbitem.Value.HighlightName) });
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            pg.Response.Write(returnObject.GetJson());
        }

        private static void GetAttachment()
        {
            HttpContext var_context = HttpContext.Current;

            try
            {
                // fileuid is both the file name under the helpdesk folder and the uid used to find
                // the display name. A missing value throws and ends as a 404.
                string strname = var_context.Request["fileuid"].Trim();
                string splittedname = strname;
                int kbid;
                // With a valid kbid, the download name is the attachment's stored file name for
                // that uid and article; otherwise it stays the uid itself and kbid stays 0.
                if (Int32.TryParse(var_context.Request["kbid"], out kbid))
                {
                    splittedname = DB.ExecuteScalar(@"SELECT TOP 1 htblknowledgebaseattachments.filename FROM htblfiles INNER JOIN
                                            htblknowledgebaseattachments ON htblfiles.fileid = htblknowledgebaseattachments.fileid
                                            WHERE (htblfiles.uid = @p2) AND (htblknowledgebaseattachments.kbid = @p1)",
                                        true,
                                        DB.NewDBParameter("@p1", kbid),
                                        DB.NewDBParameter("@p2", strname)).ToString();
                }

                // Access is decided by the cached article's category: open categories pass, others
                // need an agent whose session map contains the category id.
                LS.Models.KBCategory category = KBArticleController.GetCachedArticle(kbid).Category;
                if (!category.UserAccess)
                {
                    if (!User.Current().IsAgent() || !((Dictionary<int, bool>)var_context.Session["kbcategories"]).ContainsKey(category.KBCatergoryID))
                        throw new CustomException("No Access");
                }

                // The base folder ends in exactly one backslash, so the uid is appended directly
                // under it.
                string baseFolder = FolderMethods.GetPath(LSFolder.HelpdeskFiles).TrimEnd(new char[] { '\\' }) + "\\";
                string location = baseFolder + strname;
                // The joined path must still resolve inside the base folder. Example: a uid of
                // "..\x" resolves to the parent folder and is refused.
                if (!IsWithinFolder(baseFolder, location))
                    throw new CustomException("file not found on fileserver...");
                if (!File.Exists(location))
                    throw new CustomException("file not found on fileserver...");

                var_context.Response.Clear();
                // A successful download may be cached publicly for 24 hours.
                var_context.Response.Cache.SetCacheability(HttpCacheability.Public);
                var_context.Response.Cache.SetMaxAge(new TimeSpan(24, 0, 0));
                if (var_context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") ||
                    var_context.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    var_context.Response.AddHeader("Content-Disposition",
                        "attachment; filename=\"" + Uri.EscapeDataString(splittedname) + "\"");
                }
                else
                {
                    var_context.Response.AddHeader("Content-Disposition",
                        "attachment; filename=\"" + splittedname + "\"");
                }
                var_context.Response.ContentType = "application/octet-stream";
                var_context.Response.TransmitFile(location);
                var_context.Response.Flush();
            }
            catch
            {
                // Every failure, including "No Access" and a missing file, becomes an empty 404,
                // so the client cannot tell the causes apart.
                var_context.Response.Clear();
                var_context.Response.StatusCode = 404;
                var_context.Response.End();
            }
        }

        private static bool IsWithinFolder(string baseFolder, string path)
        {
            // GetFullPath resolves relative segments such as "..". The base gets a trailing
            // backslash so that "C:\files" does not match "C:\files2\a.txt". The prefix test
            // ignores case.
            string fullBase = Path.GetFullPath(baseFolder);
            if (!fullBase.EndsWith("\\"))
                fullBase += "\\";
            return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
