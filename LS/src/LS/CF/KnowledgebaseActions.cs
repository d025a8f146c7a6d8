/*
 * Handles the admin AJAX requests that create, rename, reorder, recolour, delete and set
 * permissions on knowledgebase categories and articles. Load reads the "action" request value and
 * sends it to one handler. Each handler writes to the database, refreshes the matching
 * KBCategoryController or KBArticleController cache entry, and answers with the JSON of a
 * JsReturnObject. Article changes are also pushed to the Lucene search index through
 * AddKBToLucene, which reads from the cache, so the cache must be refreshed first. Changes to
 * category access end with SetKBAccess, which rebuilds the per-session map of the categories the
 * current user may see.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Net.Mail;
using System.Web.SessionState;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text.RegularExpressions;
using System.ServiceModel;
using System.Web;
using System.Web.Script.Serialization;
using Microsoft.CSharp;

using Enums = LS.Enums;
using LS.Exceptions;
namespace LS.CF {
public partial class KnowledgebaseActions
{
  public KnowledgebaseActions()
  {
  }

  /// <summary>
  /// Entry point for the page: it checks the EditConfiguration role, then picks a handler by the
  /// "action" value. Add and full-edit actions run only on postback. An unknown action, or an add
  /// on a first load, writes no response at all.
  /// </summary>
  public static void Load(object sender, EventArgs e) {
    HttpContext Context = HttpContext.Current;
    Page page = (Page)HttpContext.Current.Handler;

    User.Current().CheckRoleRedirect(Enums.Permission.EditConfiguration);

    string action = Context.Request["action"];
    switch (action)
    {
      case "addkbcategory":
        if (page.IsPostBack) {
          AddKbCategory();
        }
        break;
      case "delCat":
        DeleteCategory();
        break;
      case "editcategories":
        EditCategory();
        break;
      case "addkbarticle":
        if (page.IsPostBack) {
          AddKbArticle();
        }
        break;
      case "delkbarticle":
        DeleteArticle();
        break;
      case "editarticles":
        EditArticle();
        break;
      case "editkbarticle":
        if (page.IsPostBack) {
          EditEntireArticle();
        }
        break;
      case "changekbcolor":
        ChangeCategoryColor();
        break;
      case "catsort":
        CategoriesSort();
        break;
      case "artsort":
        ArticlesSort();
        break;
      case "CHKeditcategories":
        CHKeditcategories();
        break;
      case "kbteampermissions":
        KBTeamPermissions();
        break;
    }
  }

  /// <summary>
  /// Creates a category from the "title" and "color" values and returns one HTML table row for the
  /// client to insert. If the title is empty or its checksum fails, nothing is inserted and the
  /// JSON has no rows and no error.
  /// </summary>
  private static void AddKbCategory()
  {
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    string tbnm;
    string color;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    try
    {
      tbnm = Context.Request["title"];
      color = Context.Request["color"];
      if (tbnm != "" && General.ValidChecksum(Context.Request["chksm"], tbnm))
      {
        // Name check for an exact match. A hit throws CustomException, so the user sees the
        // message and it is not logged.
        DataTable dttitles = DB.ExecuteDataset("SELECT name FROM htblknowledgebasecategories WHERE name = @p1", DB.NewDBParameter("@p1", tbnm));
        if (dttitles.Rows.Count > 0)
        {
          throw new CustomException("This title is already in use.");
        }
        // Reads the current highest sortorder. The new category gets that value, or 1 when the
        // table has no categories.
        DataTable dtmaxsort = DB.ExecuteDataset("SELECT TOP 1 sortorder FROM htblknowledgebasecategories ORDER BY sortorder DESC");
        int catId;
        DB.ExecuteInsert("INSERT htblknowledgebasecategories (name, sortorder, color, useraccess) VALUES (@p1, @p2, @p3, @p4)", out catId,
          DB.NewDBParameter("@p1", tbnm.Trim()), DB.NewDBParameter("@p2", dtmaxsort.Rows.Count > 0 ? int.Parse(dtmaxsort.Rows[0][0].ToString()) : 1), DB.NewDBParameter("@p3", color), DB.NewDBParameter("@p4", 1));

        // Row cells are the title, the new id, a colour box, a ticked useraccess box that matches
        // the useraccess value of 1 saved above, down and up arrows, and a translate link.
        errmsg.AddedRows.Add(new string[] { tbnm, catId.ToString() , "<input style=\"width: 20px; background-color: " + color + ";\" type=\"text\" data-id=\"" + catId + "\" class=\"kbcolor stylish\"/>", "<input type=\"checkbox\" name=\"useraccess\" title=\"useraccess\" checked=\"checked\"/>",
                                             "<a href=\"#\" class=\"down\" style=\"float: left;\"><img src=\"" + General.PathPrefix() + "img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>"
                                             + "<a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"" + General.PathPrefix() + "img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>"
                                             , "<a href=\"#\" class=\"alteritemlanguages\" data-type=\"kbcategory\" data-id=\"" + catId + "\"><img alt=\"lang\" src=\"" + General.PathPrefix() + "images/translate.png\" /></a>"});

        // The cache is refreshed before SetKBAccess, because SetKBAccess reads the cached
        // categories to include the new one in the session map.
        Controllers.KBCategoryController.UpdateKBCategory(catId);
        SetKBAccess();
      }
    }
    catch (Exception ex)
    {
      // Only a CustomException is left out of the log, and the check compares exact types. Any
      // other exception, including a subclass of CustomException, is written to the file log. Its
      // message is returned in both cases.
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Deletes a category only if it holds no articles. On success it answers with a single "ok" row.
  /// </summary>
  private static void DeleteCategory()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    int id;
    try {
      id = int.Parse(Context.Request["categoryid"]);
      DataTable dtarticles = DB.ExecuteDataset("SELECT kbid FROM htblknowledgebase WHERE categoryid = @p1", DB.NewDBParameter("@p1", id));
      if (dtarticles.Rows.Count > 0){
        throw new CustomException("There are still articles in this category.");
      }
      DB.ExecuteDataset("DELETE FROM htblknowledgebasecategories WHERE categoryid=@p1", DB.NewDBParameter("@p1", id));

      errmsg.AddedRows.Add(new string[] { "ok" });
      // Removing the cache entry comes after the DELETE. If the DELETE throws, the cached category
      // stays as it was.
      Controllers.KBCategoryController.DeleteKBCategory(id);
    }
    catch (Exception ex){
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
      errmsg.ErrorType = "";
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Renames a category in place. The new name comes from "name", or from "value" when "name" is
  /// absent.
  /// </summary>
  private static void EditCategory()
  {
    HttpContext Context = HttpContext.Current;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    int id = int.Parse(Context.Request["categoryid"]);
    string val = Context.Request["name"] ?? Context.Request["value"];
    try
    {
      // Checks for duplicates against every other category, so saving a category under its own
      // name still succeeds.
      DataTable dttitles = DB.ExecuteDataset("SELECT categoryid FROM htblknowledgebasecategories WHERE categoryid <> @p1 AND name =  @p2", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", val));
      if (dttitles.Rows.Count > 0)
      {
        throw new CustomException("This title is already in use.");
      }

      DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET name=@p1 WHERE categoryid=@p3", DB.NewDBParameter("@p1", val.Trim()), DB.NewDBParameter("@p3", id));
      errmsg.AddedRows.Add(new string[] { Context.Request["value"] });
      Controllers.KBCategoryController.UpdateKBCategory(id);
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
      // On failure, "originalvalue" is sent back so the client can put back the text it showed
      // before the edit.
      errmsg.AddedRows.Add(new string[]{Context.Request["originalvalue"]});
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Creates an article in category "catid" with the HTML in "kbtext" and answers with one row for
  /// the article list. Like AddKbCategory, an empty title or a bad checksum does nothing and
  /// reports no error.
  /// </summary>
  private static void AddKbArticle()
  {
    HttpContext Context = HttpContext.Current;
    int kbid;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    try
    {
      string tbnm = Context.Request["title"];
      string msg = Context.Request["kbtext"];
      int categoryid = int.Parse(Context.Request["catid"]);

      //Determines if title is valid
      if (tbnm != "" && General.ValidChecksum(Context.Request["chksm"], tbnm))
      {
        // Sort order is set within the category: highest existing value plus 1, or 1 for an empty
        // category. For example, existing orders 1, 2 and 5 give the new article 6.
        DataTable dtmaxsort = DB.ExecuteDataset("SELECT TOP 1 sortorder FROM htblknowledgebase WHERE categoryid=@p1 ORDER BY sortorder DESC", DB.NewDBParameter("@p1", categoryid));

        // The row is inserted with an empty message first, because attachment saving below needs
        // the new kbid.
        DB.ExecuteInsert("INSERT htblknowledgebase (name, message, categoryid, sortorder, createdby) VALUES (@p1, @p2, @p3, @p4, @p5)", out kbid, DB.NewDBParameter("@p1", tbnm), DB.NewDBParameter("@p2", ""), DB.NewDBParameter("@p3", categoryid),
          DB.NewDBParameter("@p4", dtmaxsort.Rows.Count > 0 ? int.Parse(dtmaxsort.Rows[0]["sortorder"].ToString()) + 1 : 1), DB.NewDBParameter("@p5", User.Current().UserID));

        // Pulls embedded images out of the text into draggedContent keyed by string. It works on
        // msg by reference, so later steps see the changed text.
        Dictionary<string, byte[]> draggedContent = WS.GlobalActions.ParseNonNoteImages(ref msg, Enums.TextType.Knowledgebase, kbid);
        int texttype = (int)Enums.TextType.Knowledgebase;
        Dictionary<Enums.TextAttachments, object> outerAttachments = new Dictionary<Enums.TextAttachments, object> {
          { Enums.TextAttachments.FileCollection, Context.Request.Files },
          { Enums.TextAttachments.Inline, int.Parse(Context.Request["inlineattachments"]) },
          { Enums.TextAttachments.Dragged, draggedContent }
        };
        // Saves uploaded files, the count in "inlineattachments", and the dragged images against
        // kbid. It returns pairs whose keys are swapped for their values in the message text.
        var outerAttachmentDict = WS.GlobalActions.SaveTextAttachments((Enums.TextType)texttype, outerAttachments, kbid);
        foreach(KeyValuePair<string, string> outerCidPair in outerAttachmentDict) {
          msg = msg.Replace(outerCidPair.Key, outerCidPair.Value);
        }
        // Sanitising runs after the attachment keys are replaced, so it sees the final HTML that
        // is stored.
        string sanitizedHtml = Vereyon.Web.HtmlSanitizer.SanitizeHtml(msg);

        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET message = @p1 WHERE kbid = @p2", DB.NewDBParameter("@p1", sanitizedHtml), DB.NewDBParameter("@p2", kbid));

        // Order matters. The article cache is refreshed before AddKBToLucene and GetCachedArticle,
        // which read the cached article, and the category cache is refreshed after it.
        Controllers.KBArticleController.UpdateKBArticle(kbid);
        Controllers.KBCategoryController.UpdateKBCategory(categoryid);
        AddKBToLucene(kbid);
        // Cells are the title, the id, the creator's name, the added date in the user's format,
        // and five empty cells that fill the rest of the row.
        errmsg.AddedRows.Add(new string[] {
          tbnm,
          kbid.ToString(),
          Controllers.ClientController.GetCachedClient(User.Current().UserID).Name,
          Controllers.KBArticleController.GetCachedArticle(kbid).Added.ToString(User.Current().DateTimeFormat),
          "", "", "", "", "" });
      }
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)){
        ErrorLogging.LogToFile(ex);
      }

      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Deletes one article by "kbid", clears its search index record and its cache entry, then
  /// answers with an "ok" row.
  /// </summary>
  private static void DeleteArticle()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    int kbid;
    try {
      kbid = int.Parse(Context.Request["kbid"]);
      int catId = int.Parse(DB.ExecuteScalar("SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", kbid)).ToString());
      DB.ExecuteDataset("DELETE FROM htblknowledgebase WHERE kbid=@p1", DB.NewDBParameter("@p1", kbid));
      KBSearch.ClearLuceneIndexRecord(kbid.ToString());
      errmsg.AddedRows.Add(new string[] { "ok" });
      Controllers.KBArticleController.DeleteKBArticle(kbid);
    }
    catch (Exception ex){
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Renames an article and stamps altered and alteredby. The article is indexed again because its
  /// name is part of what is searched.
  /// </summary>
  private static void EditArticle()
  {
    HttpContext Context = HttpContext.Current;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    int id = int.Parse(Context.Request["kbid"]);
    string val = Context.Request["name"] ?? Context.Request["value"];
    try
    {
      // Parameters are matched by name, not by position, so listing @p3 before @p2 is harmless.
      DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name=@p1, altered=GETDATE(), alteredby=@p2 WHERE kbid=@p3", DB.NewDBParameter("@p1", val), DB.NewDBParameter("@p3", id), DB.NewDBParameter("@p2", User.Current().UserID));

      errmsg.AddedRows.Add(new string[] { Context.Request["value"] });
      Controllers.KBArticleController.UpdateKBArticle(id);
      AddKBToLucene(id);
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
      errmsg.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Saves the full article editor: title, body, category, new attachments and removal of
  /// attachments.
  /// </summary>
  private static void EditEntireArticle()
  {
    int kbid = int.Parse(HttpContext.Current.Request["id"]);
    HttpContext Context = HttpContext.Current;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    string kbtext = Context.Request["kbtext"];
    List<string> cids;
    string tbnm = Context.Request["name"];
    int categoryid = int.Parse(Context.Request["category"]);
    // The old category is read before the UPDATE so that both the old and new categories can be
    // refreshed later. This read and the int.Parse calls above sit outside the try, so a failure
    // here is not turned into a JSON error.
    int originalCategory = int.Parse(DB.ExecuteScalar("SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1", DB.NewDBParameter("@p1", kbid)).ToString());
    Page page = (Page)HttpContext.Current.Handler;
    try
    {
      //Determines if title is valid
      if (tbnm != "" && General.ValidChecksum(Context.Request["chksm"], tbnm))
      {
        Dictionary<string, byte[]> draggedContent = WS.GlobalActions.ParseNonNoteImages(ref kbtext, Enums.TextType.Knowledgebase, kbid);
        int texttype = (int)Enums.TextType.Knowledgebase;
        Dictionary<Enums.TextAttachments, object> outerAttachments = new Dictionary<Enums.TextAttachments, object> {
          { Enums.TextAttachments.FileCollection, Context.Request.Files },
          { Enums.TextAttachments.Inline, int.Parse(Context.Request["inlineattachments"]) },
          { Enums.TextAttachments.Dragged, draggedContent }
        };
        var outerAttachmentDict = WS.GlobalActions.SaveTextAttachments((Enums.TextType)texttype, outerAttachments, kbid);
        foreach(KeyValuePair<string, string> outerCidPair in outerAttachmentDict) {
          kbtext = kbtext.Replace(outerCidPair.Key, outerCidPair.Value);
        }
        string sanitizedHtml = Vereyon.Web.HtmlSanitizer.SanitizeHtml(kbtext);

        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name=@p1, message=@p4, categoryid=@p5, alteredby=@p6,altered=GETDATE() WHERE kbid=@p3",
          DB.NewDBParameter("@p1", tbnm), DB.NewDBParameter("@p3", kbid), DB.NewDBParameter("@p4", sanitizedHtml), DB.NewDBParameter("@p5", categoryid), DB.NewDBParameter("@p6", User.Current().UserID));

        // "filestodelete" holds content ids separated by "|||", and empty entries are dropped. For
        // example, "a1|||b2|||" gives two ids. The value must be present, or Split is called on
        // null.
        string[] removeFiles = Context.Request["filestodelete"].Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
        if (removeFiles.Length > 0) {
          // The message is read back after the UPDATE, so the ids collected below reflect the text
          // just saved, in the article and in every language row.
          DataTable dt = DB.ExecuteDataset("SELECT message FROM htblknowledgebase WHERE kbid = @kbid", DB.NewDBParameter("@kbid", kbid)), dct = DB.ExecuteDataset("SELECT message FROM htblknowledgebaseLang WHERE kbid = @kbid", DB.NewDBParameter("@kbid", kbid));
          cids = new List<string>();
          foreach (DataRow msgrow in dt.Rows) {
            // Gathers every cid image reference, lowercased and without repeats. Substring(9,
            // Length - 10) drops the 9-character prefix src="cid: and the closing quote. For
            // example, src="cid:Ab1" has length 13 and gives "Ab1", stored as "ab1".
            MatchCollection mt = Regex.Matches(msgrow["message"].ToString(), "src=\"cid:(.+?)\"");
            foreach (Match cidr in mt) {
              if (!cids.Contains(cidr.Value.Substring(9, cidr.Value.Length - 10).ToLower())) {
                cids.Add(cidr.Value.Substring(9, cidr.Value.Length - 10).ToLower());
              }
            }
          }
          foreach (DataRow msgrow in dct.Rows) {
            MatchCollection mt = Regex.Matches(msgrow["message"].ToString(), "src=\"cid:(.+?)\"");
            foreach (Match cidr in mt) {
              if (!cids.Contains(cidr.Value.Substring(9, cidr.Value.Length - 10).ToLower())) {
                cids.Add(cidr.Value.Substring(9, cidr.Value.Length - 10).ToLower());
              }
            }
          }
          // An attachment is deleted only if no saved text still refers to it, compared without
          // regard to case. A failed delete is ignored, so the other removals and the save still
          // go ahead.
          foreach (string removeFile in removeFiles) {
            if (!cids.Contains(removeFile.ToLower())) {
              try{
              DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseattachments WHERE contentid = @contentid AND kbid = @kbid", DB.NewDBParameter("@contentid", removeFile), DB.NewDBParameter("@kbid", kbid));
              } catch { }
            }
          }
        }

        Controllers.KBArticleController.UpdateKBArticle(kbid);
        // Both categories are refreshed only when the article changed category, since each cached
        // category may list its articles.
        if (categoryid != originalCategory) {
          Controllers.KBCategoryController.UpdateKBCategory(categoryid);
          Controllers.KBCategoryController.UpdateKBCategory(originalCategory);
        }
        AddKBToLucene(kbid);

        var article = Controllers.KBArticleController.GetCachedArticle(kbid);
        // Cells are the title, the category id, the name of the last editor, and the altered time,
        // all read from the refreshed cache.
        errmsg.AddedRows.Add(new string[]{
          tbnm,
          categoryid.ToString(),
          Controllers.ClientController.GetCachedClient(article.AlteredBy).Name,
          article.Altered.ToString(User.Current().DateTimeFormat)});
      }
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)){
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
      errmsg.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Stores a new colour for a category and refreshes its cache. On success the JSON carries no
  /// rows.
  /// </summary>
  private static void ChangeCategoryColor()
  {
    HttpContext Context = HttpContext.Current;
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    int id = int.Parse(Context.Request["id"]);
    string color = Context.Request["color"];
    try
    {
      DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET color=@p1 WHERE categoryid=@p2", DB.NewDBParameter("@p1", color), DB.NewDBParameter("@p2", id));
      Controllers.KBCategoryController.UpdateKBCategory(id);
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Re-indexes a single article in Lucene from its cached copy. Callers must refresh the article
  /// cache first, or the old version is indexed.
  /// </summary>
  internal static void AddKBToLucene(int kbid) {
    var dict = new Dictionary<int, LS.Models.KBArticle> { 
      {
        kbid, 
        Controllers.KBArticleController.GetCachedArticle(kbid)
      }
    };
    KBSearch.AddToLuceneIndex(dict);
  }

  /// <summary>
  /// Applies a full category order from the comma-separated "ids", numbered from 1 by position. For
  /// example, "7,3,9" gives category 7 order 1, category 3 order 2 and category 9 order 3.
  /// </summary>
  private static void CategoriesSort()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    try {
      string[] sortids = Context.Request["ids"].Split(',');
      int i = 1;
      foreach (string id in sortids) {
        DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET sortorder = @p1 WHERE categoryid = @p2", DB.NewDBParameter("@p1", i), DB.NewDBParameter("@p2", id));
        i++;
      }
      // The whole category cache is reloaded instead of single entries, since every listed
      // category may have changed.
      Controllers.KBCategoryController.UpdateAllKBCategories();
    }
    catch (Exception ex) {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Same 1-based ordering for articles by kbid, followed by a full reload of the article cache. It
  /// does not check that the ids share a category.
  /// </summary>
  private static void ArticlesSort()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    try {
      string[] sortids = Context.Request["ids"].Split(',');
      int i = 1;
      foreach (string id in sortids) {
        DB.ExecuteNonQuery("UPDATE htblknowledgebase SET sortorder = @p1 WHERE kbid = @p2", DB.NewDBParameter("@p1", i), DB.NewDBParameter("@p2", id));
        i++;
      }
      Controllers.KBArticleController.UpdateAllKBArticles();
    }
    catch (Exception ex) {
      if (ex.GetType() != typeof(CustomException)){
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }


  /// <summary>
  /// Sets the useraccess flag of a category from "useraccess", parsed as an integer. It then
  /// refreshes the cache and rebuilds the session access map in that order.
  /// </summary>
  private static void CHKeditcategories()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    int id;
    try
    {
      id = int.Parse(Context.Request["categoryid"]);
      int useraccess = int.Parse(Context.Request["useraccess"]);
      DB.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET useraccess = @p1 WHERE categoryid = @p2", DB.NewDBParameter("@p1", useraccess), DB.NewDBParameter("@p2", id));
      Controllers.KBCategoryController.UpdateKBCategory(id);
      SetKBAccess();
    }
    catch (Exception ex)
    {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Replaces all team permissions of a category from "teams", a JSON object that maps team ids to
  /// two-character flag strings.
  /// </summary>
  private static void KBTeamPermissions()
  {
    WS.Exclude.JsReturnObject errmsg = new WS.Exclude.JsReturnObject();
    Page page = (Page)HttpContext.Current.Handler;
    HttpContext Context = HttpContext.Current;
    int kbcategoryid;
    try {
      kbcategoryid = int.Parse(Context.Request["id"]);
      var ser = new JavaScriptSerializer();
      var teamarray = ser.Deserialize<Dictionary<string, string>>(Context.Request["teams"]);
      // Existing rows are deleted first, so teams left out of the request or left unflagged lose
      // access.
      DB.ExecuteNonQuery("DELETE FROM htblknowledgebasecategoriesteams WHERE categoryid = @p1", DB.NewDBParameter("@p1", kbcategoryid));
      foreach (var team in teamarray) {
        // The first character "1" grants access, and the second character "1" also grants edit
        // access. For example, "11" inserts editaccess 1, "10" inserts editaccess 0, and "01" or a
        // single "1" inserts nothing.
        if (team.Value.Length > 1 && team.Value[0] == '1') {
          DB.ExecuteNonQuery("INSERT htblknowledgebasecategoriesteams (categoryid, teamid, editaccess) VALUES (@p1, @p2, @p3)",
              DB.NewDBParameter("@p1", kbcategoryid), DB.NewDBParameter("@p2", team.Key), DB.NewDBParameter("@p3", team.Value[1] == '1' ? 1 : 0));
        }
      }
      Controllers.KBCategoryController.UpdateKBCategory(kbcategoryid);
      SetKBAccess();
    }
    catch (Exception ex) {
      if (ex.GetType() != typeof(CustomException)) {
        ErrorLogging.LogToFile(ex);
      }
      errmsg.Error = true;
      errmsg.Emsg = ex.Message;
    }
    page.Response.Write(errmsg.GetJson());
  }

  /// <summary>
  /// Builds a category-id-to-bool map for the current user and stores it in the session under
  /// "kbcategories". It uses the cloned category cache, so callers must update the cache
  /// beforehand.
  /// </summary>
  internal static void SetKBAccess()
  {
    bool access;
    Dictionary<int, bool> accessDict = new Dictionary<int, bool>();
    HttpContext Context = HttpContext.Current;
    foreach (KeyValuePair<int, Models.KBCategory> pair in Controllers.KBCategoryController.GetClonedCachedKbCategories()) {
      access = false;
      // Access is granted when the category is open to users or when the user holds
      // EditConfiguration. Otherwise, only agents are checked further.
      if (pair.Value.UserAccess || User.Current().IsInRole(Enums.Permission.EditConfiguration)) {
        access = true;
      }
      else {
        if (User.Current().IsAgent()) {
          foreach (LS.Models.Team team in Controllers.AgentController.GetCachedAgent(User.Current().AgentID).Teams.Values) {
            // An agent gets access if any of their teams has an entry set to true in the
            // category's TeamAccess. The search stops at the first match.
            if (pair.Value.TeamAccess.ContainsKey(team.TeamID) && pair.Value.TeamAccess[team.TeamID] == true) {
              access = true;
              break;
            }
          }
        }
      }
      // Dictionary.Add throws on a repeated key, so each category id must appear only once in the
      // cached collection.
      accessDict.Add(pair.Value.KBCatergoryID, access);
    }
    Context.Session["kbcategories"] = accessDict;
  }
}
}
