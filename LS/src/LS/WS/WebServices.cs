/*
 * Gathers the data that helpdesk pages need and hands it back through ref parameters instead of
 * return values. The email loader reads the accounts, setup, filters, rules, scan servers and
 * cached templates, and rewrites embedded footer images into download links. The knowledgebase
 * loader limits categories to what the current user may see, then picks articles by category,
 * article id or session search term, redirecting when access fails. The license loader spreads the
 * active agents over the licensed agent rows. Each method reads the current HttpContext (request,
 * session and application state) along with the database and caches.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Net.Mime;
using System.Linq;
using HtmlAgilityPack;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    public class HelpdeskEmail
    {

        public HelpdeskEmail()
        {

        }

        /// <summary>
        /// Callers pass variables by ref and receive the loaded tables; hasherror is only ever set
        /// to true here, never reset, so the caller must initialise it.
        /// </summary>
        public static void Load(ref DataTable dsEmailAccounts, ref DataRow dsSetup, ref DataTable dsFilters, ref Dictionary<int, EmailTemplate> dsTemplates,  ref DataTable dsRules, ref Dictionary<int, AutomaticClosingRule> dsAutomaticClose, ref DataTable scanservers, ref Boolean hasherror)
        {
            var context = HttpContext.Current;
            int beginIndex, startlen, startpt;
            string srctemp, sourceString, sourceStringTemp;


            dsEmailAccounts = DB.ExecuteDataset("SELECT accountid, displayname, PasswordKeyHash, passwordincoming AS password, passwordoutgoing AS password2, [default] FROM htblemailaccounts");
            foreach (DataRow row in dsEmailAccounts.Rows)
            {
                // Accounts with no stored incoming or outgoing password skip the key check
                // entirely.
                if (row["password"].ToString() != "" || row["password2"].ToString() != "")
                {
                    // A stored PasswordKeyHash that differs from the application's current
                    // credential encryption hash flags hasherror; a match blanks the incoming
                    // password column in the returned table.
                    if (row["PasswordKeyHash"].ToString() ==  ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())
                    {
                        row["password"] = "";
                    }
                    else
                    {
                        hasherror = true; 
                    }
                }
            }

            // The two setup tables are cross joined and only the first row is kept, so an empty
            // result throws here.
            dsSetup = DB.ExecuteDataset("SELECT htblemailsetup.*, htblsetup.emailtickets, htblsetup.disablenoteemails FROM htblemailsetup, htblsetup").Rows[0];
            dsFilters = DB.ExecuteDataset("SELECT * FROM htblemailfilters ORDER BY type, filterid");
            dsTemplates = EmailTemplateController.GetClonedCachedEmailTemplates().OrderBy( x => x.Value.Name).ToDictionary(x => x.Key, x => x.Value);
            dsRules = DB.ExecuteDataset("SELECT * FROM htblspecialrules ORDER BY sortorder ASC");

            // The footer is sanitised before the cid scan, so the rewriting works on the sanitised
            // markup.
            string sourcestringoutput = Vereyon.Web.HtmlSanitizer.SanitizeHtml(dsSetup["footer"].ToString());
            string contentid = "";
            srctemp = "";

            sourceString = sourcestringoutput;
            sourceStringTemp = sourceString;
            //check for images
            startpt = 0;

            // Each pass searches only from startpt onward, so the index found is relative and is
            // shifted back on the next line.
            while ((beginIndex = sourceStringTemp.Substring(startpt, sourceStringTemp.Length - startpt).IndexOf("src=\"cid:")) > -1)
            {
                beginIndex = beginIndex + startpt;
                // For footer text <img src="cid:abc"> the match is at 5, the quote after the id is
                // found at 3 in the remainder starting at 14, so startlen is 17 and the content id
                // is Substring(14, 3), i.e. abc.
                startlen = sourceStringTemp.Substring(beginIndex + 9).IndexOf('"') + beginIndex + 9;
                contentid = "";
                try
                {
                    // A content id with no matching global footer attachment makes Rows[0] throw,
                    // and the empty catch leaves contentid empty, producing a link with an empty
                    // fileuid.
                    contentid = DB.ExecuteDataset("select uid from htblfiles inner join htblfooterattachements on htblfooterattachements.fileid = htblfiles.fileid where htblfooterattachements.contentid = @p1 AND htblfooterattachements.userid IS NULL", DB.NewDBParameter("@p1", sourceStringTemp.Substring(beginIndex + 9, startlen - beginIndex - 9))).Rows[0][0].ToString();
                }
                catch { }
                // Copies text up to and including src=" (10 characters in the example) and
                // replaces the cid reference with the attachment download link plus a closing
                // quote; startpt then moves past the original closing quote (18 in the example).
                srctemp += sourceStringTemp.Substring(startpt, beginIndex + 5 - startpt) + "../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=" + contentid + "\"";
                startpt = startlen + 1;
            }
            // Appends whatever follows the last cid reference, or the whole footer when none was
            // found.
            srctemp += sourceStringTemp.Substring(startpt, sourceStringTemp.Length - startpt);

            dsSetup["footer"] = srctemp;
            dsAutomaticClose = AutomaticClosingRuleController.GetCachedAutomaticClosingRules();
            scanservers = DB.ExecuteDataset("SELECT Servername, mailserver FROM tsysASServers");
        }
    }  

    public class HelpdeskKnowledgebase
    {
        public HelpdeskKnowledgebase()
        {

        }

        /// <summary>
        /// Later request parameters override earlier ones: kbData from catid is replaced by kbid,
        /// and both by non-empty search results.
        /// </summary>
        public static void Load(Object sender, EventArgs e, ref Dictionary<int, KBArticle> kbData, ref Dictionary<int, KBCategory> kbcategories, ref DataTable files, ref int maxkbarticles, ref DataRow hdlook)
        {
            HttpContext context = HttpContext.Current;
            kbcategories = new Dictionary<int, KBCategory>();
            foreach (var kbCategory in KBCategoryController.GetClonedCachedKbCategories())
            {
                // A category is visible when it allows user access, or when the user is an agent
                // and the session's kbcategories dictionary lists it.
                if (kbCategory.Value.UserAccess || (User.Current().IsAgent() && ((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbCategory.Value.KBCatergoryID)))
                {
                    kbcategories.Add(kbCategory.Value.KBCatergoryID, kbCategory.Value);
                }
            }
            if (context.Request["catid"] != null)
            {
                // int.Parse throws on a non-numeric catid; a category the user cannot see
                // redirects, and Response.Redirect(string) ends the response so the lookup below
                // is not reached.
                if (!kbcategories.ContainsKey(int.Parse(context.Request["catid"])))
                {
                    context.Response.Redirect((General.PathPrefix()) + "Knowledgebase/Default.aspx");
                }
                kbData = KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == int.Parse(context.Request["catid"])).ToDictionary(row => row.Key, row => row.Value);
            }

            if (context.Request["kbid"] != null)
            {
                int articleID;
                // A non-numeric kbid leaves articleID at 0, which normally matches no article and
                // so redirects.
                int.TryParse(context.Request["kbid"], out articleID);
                kbData = KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Key == articleID).ToDictionary(row => row.Key, row => row.Value);
                if (!kbData.ContainsKey(articleID) || !kbcategories.ContainsKey(kbData[articleID].Category.KBCatergoryID))
                {
                    context.Response.Redirect((General.PathPrefix()) + "Knowledgebase/Default.aspx");
                }

                var article = KBArticleController.GetCachedArticle(articleID);

                files = DB.ExecuteDataset(@"SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid, htblfiles.bithash
                                            FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid 
                                            WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", int.Parse(context.Request["kbid"])));
                if (files.Rows.Count > 0)
                {
                    // Keeps one attachment per bithash, the first row in each group; the row-count
                    // guard is needed because CopyToDataTable throws on an empty sequence.
                    files = files.AsEnumerable().GroupBy(r => r.Field<string>("bithash")).Select(g => g.First()).CopyToDataTable();
                }
                files.Columns.Add("dontshow", typeof(string));
                // Only when embedded images are hidden does dontshow get set; otherwise every row
                // keeps an empty dontshow.
                if ((bool)((DataTable)context.Application["hdsetup"]).Rows[0]["showkbembeddedimages"] == false)
                {
                    foreach (DataRow row in files.Rows)
                    {
                        // An attachment referenced by content id in the main message or in any
                        // translation is marked with dontshow set to 1.
                        if (article.Message.Contains(row["contentid"].ToString()))
                        {
                            row["dontshow"] = "1";
                        }
                        else
                        {
                            foreach (var messageTranslation in article.MessageTranslations.Values)
                            {
                                if (messageTranslation.Contains(row["contentid"].ToString()))
                                {
                                    row["dontshow"] = "1";
                                }
                            }
                        }
                    }
                }
            }
            if (context.Request["srch"] != null)
            {
                var searchResults = new Dictionary<int, KBArticle>();
                // The search term comes from the session, not the srch parameter, which only
                // switches search on; a missing session value searches for an empty string.
                foreach (DataRow row in KBSearch.Search(HttpUtility.UrlDecode((context.Session["kbsrch"] == null ? "" : context.Session["kbsrch"]).ToString())).Rows)
                {
                    int categoryID = int.Parse(row["categoryid"].ToString());
                    KBCategory category;

                    // Results in categories the user cannot see are dropped.
                    if (kbcategories.TryGetValue(categoryID, out category))
                    {
                        var language = KBArticleController.LoadKBArticleTranslation(categoryID);
                        KBArticle art = KBArticleController.CreateKBArticle2(row, language);
                        searchResults.Add(art.KBArticleID, art);
                    }
                }
                // An empty result set leaves kbData as loaded by catid or kbid, or unassigned.
                if (searchResults.Values.Count > 0)
                {
                    kbData = searchResults;
                }
            }
            // Both values come from setup tables held in application state; int.Parse throws if
            // maxkbarticles is not numeric.
            maxkbarticles = int.Parse(((DataTable)context.Application["hdsetup"]).Rows[0]["maxkbarticles"].ToString());
            hdlook = ((DataTable)context.Application["hdlook"]).Rows[0];
        }

        /// <summary>
        /// Performs the same category access check and single-article lookup as Load's kbid branch,
        /// without loading attachments or search results.
        /// </summary>
        public static void KBArticle(Object sender, EventArgs e, ref Dictionary<int, KBArticle> kbData)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["kbid"] != null)
            {
                int articleID;
                int.TryParse(context.Request["kbid"], out articleID);
                Dictionary<int, KBCategory> kbcategories = new Dictionary<int, KBCategory>();
                foreach (var kBCategory in KBCategoryController.GetClonedCachedKbCategories())
                {
                    if (kBCategory.Value.UserAccess || (User.Current().IsAgent() && ((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kBCategory.Value.KBCatergoryID)))
                    {
                        kbcategories.Add(kBCategory.Value.KBCatergoryID, kBCategory.Value);
                    }
                }
                kbData = KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Key == articleID).ToDictionary(row => row.Key, row => row.Value);
                if (!kbData.ContainsKey(articleID) || !kbcategories.ContainsKey(kbData[articleID].Category.KBCatergoryID))
                {
                    context.Response.Redirect((General.PathPrefix()) + "Knowledgebase/Default.aspx");
                }
            }
        }
    }

    public class HelpdeskLicenses
    {
        public  HelpdeskLicenses()
        {
 
        }
        public static void Load(Object sender, EventArgs e, ref DataTable agentlicenses, ref DataTable standardlicense, ref bool standardused, ref DataTable apikeys, ref int activeagents)
        {
            int assigned, i, count;
			var license = (License)CacheController.GetFromCache(CacheItem.License);
			// Copy gives a separate table, so adding the assigned column does not alter the cached
			// license data.
			agentlicenses = license.LicensedAgentsData.Copy();
			agentlicenses.Columns.Add("assigned");
            assigned = 0;
            
            activeagents= (int)DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE (active = 1)", true);
            count = activeagents;
            // The first active agent is counted against the standard license, so only the
            // remaining agents are spread over the licensed agent rows.
            if (count > 0)
            {
                standardused = true;
                count--;
            }
            else
            {
                standardused = false;
            }

            foreach (DataRow row in agentlicenses.Rows)
            {
                // Rows are filled in order; with 4 active agents (3 after the standard one) and
                // quantities 2 and 5, the first row and the first slot of the second are used,
                // both rows end as yes.
                for (i = 0; i < int.Parse(row["agentlicensequantity"].ToString()); i++)
                {
                    if (assigned < count)
                    {
                        row["assigned"] = "yes";
                        assigned++;
                    }
                    else
                    {
                        // Only a row whose first slot finds no agent left is marked Not in use; a
                        // row with quantity 0 never enters the loop and keeps an empty assigned
                        // value.
                        if (i == 0)
                        {
                            row["assigned"] = "<span style=\"color: blue;\">Not in use</span>";
                        }
                    }
                }
            }

        }
    }
}
