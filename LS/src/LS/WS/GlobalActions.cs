/*
 * Handles small JSON actions dispatched on the request's action value, and rewrites rich-text HTML
 * so that images point at stored attachments by content id instead of by URL. Load sends each
 * action to a handler that fills a JsReturnObject and writes its JSON to the response.
 * ParseImagesInText scans for src=" followed by known attachment URL patterns, looks the file uid
 * up in htblfiles joined with the attachment table for the text's kind, and swaps the URL for
 * cid:contentid. ParseDraggedImagesInText and ParseImagesFromOtherNotes collect images under
 * temporary cid keys, which SaveTextAttachments stores through SaveImage (files deduplicated by
 * hash) and maps to their final cid. The conversion methods at the end rewrite stored
 * knowledgebase messages in bulk and write them back.
 */
using System;
using LS.Exceptions;
using Microsoft.Win32;
using System.Web;
using System.Collections.Generic;
using HtmlAgilityPack;
using System.Data;
using System.Web.UI;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;
using System.Web.Services;
using System.Xml.Serialization;
using System.Xml;
using System.Linq;
using System.Collections.Specialized;
using System.Globalization;
using LS.Enums;
using LS.WS.Exclude;
using System.Management;
using System.Net;

namespace LS.WS
{
    /// <summary>
    /// All members are static and no state is kept between calls apart from the constants below;
    /// most methods read HttpContext.Current, so they must run inside a live HTTP request.
    /// </summary>
    public class GlobalActions
    {
        /// <summary>
        /// Offset added to a match position before searching for the closing quote, '&amp;' or
        /// '&gt;'; adding it back to the relative IndexOf result makes the index absolute. Example:
        /// a uid starting at 164 with its closing quote 20 characters further on gives IndexOf 5 on
        /// the substring from 179, so endindex = 5 + 164 + 15 = 184.
        /// </summary>
        const int MINIMAL_LEGTH_START = 15;
        const int MINIMAL_LEGTH_START_KB = 6;
        /// <summary>
        /// Adding this to the index of a src=" match gives the first character of the URL value,
        /// which is also where "cid:" gets written.
        /// </summary>
        const int ALT_SRC_LENGTH = 5; //5 = src="
        /// <summary>
        /// Used only in ParseForBase64: a match at 100 puts the image type at 116, the same
        /// position MINIMAL_LEGTH_START + 1 gives.
        /// </summary>
        const int GUID_LENGTH = 16; //16 ; data:iimage/ uses 16 chars

        /// <summary>
        /// Runs the handler that matches the lowercased action parameter; an unknown action writes
        /// nothing, so the client gets an empty body.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            // A request with no action parameter makes ToLower throw a NullReferenceException,
            // which is not caught here.
            switch (context.Request["action"].ToLower())
            {
                case "jserror":
                    ErrorLogging.WriteJSError();
                    break;

                case "getthumbnail":
                    GetThumbnail();
                    break;

                case "getaction":
                    GetAction();
                    break;

                case "hidelicensewarning":
                    // Only a session flag is set and no JSON is written, unlike the dismiss
                    // actions; the flag lasts until the session ends.
                    context.Session["Above95PercentOfAssetLimitShown"] = true;
                    break;

                case "browserdeprecationshown":
                    // Session-scoped like the license warning, so the flag is lost when the
                    // session expires.
                    SetBrowserDepreactionShown();
                    break;

                case "closefeatureinfo":
                    // Both dismiss actions share DismissInfo and differ only in the category
                    // passed and in the request key that carries the numeric id.
                    DismissInfo(WarningsFeaturesInfo.DismissedFeatures, context.Request["featureid"]);
                    break;

                case "closelocalinstallationnotificationinfo":
                    DismissInfo(WarningsFeaturesInfo.DismissedNotifications, context.Request["localinstallationnotificationId"]);
                    break;
            }
        }

        // The warnings menu's dismiss buttons (main.master.js) read the answer's Error.
        private static void DismissInfo(string kind, string id)
        {
            // The response starts with Error unset, so a valid id writes a plain success object.
            JsReturnObject response = new JsReturnObject();
            int number;
            // TryParse fails on a null, empty or non-numeric id; then nothing is dismissed and
            // only Error is set.
            if (int.TryParse(id, out number))
                WarningsFeaturesInfo.Dismiss(kind, number);
            else
                response.Error = true;
            HttpContext.Current.Response.Write(response.GetJson());
        }

        private static void SetBrowserDepreactionShown()
        {
            HttpContext context = HttpContext.Current;
            // The key must stay the same as the one the deprecation warning checks, since this is
            // the only place it is set.
            context.Session["browserdeprecationshown"] = true;
        }

        private static void GetThumbnail()
        {
            HttpContext context = HttpContext.Current;
            // Returns the thumbnail markup or value from General.GetThumbnail in Emsg; a missing
            // type, size or id falls back to 1, 50 and -2, and missing user fields fall back to
            // empty strings.
            JsReturnObject response = new JsReturnObject();
            try
            {
                response.Emsg = General.GetThumbnail(
                    int.Parse(context.Request["type"] ?? "1"),
                    int.Parse(context.Request["size"] ?? "50"),
                    int.Parse(context.Request["id"] ?? "-2"),
                    context.Request["userdomain"] ?? "",
                    context.Request["username"] ?? "",
                    context.Request["upn"] ?? "",
                    false);
            }
            catch
            {
                // A non-numeric type, size or id makes int.Parse throw; that, and any failure
                // inside General.GetThumbnail, ends up here, so the client sees Error with an
                // empty Emsg.
                response.Error = true;
            }

            context.Response.Write(response.GetJson());
        }

        /// <summary>
        /// Expands an action template either for an asset (methodid 1, table tsysactions) or for an
        /// AD user (methodid 2, table tsysuseractions) and returns the expanded text in Emsg; any
        /// other methodid writes an empty success response.
        /// </summary>
        private static void GetAction()
        {
            HttpContext context = HttpContext.Current;
            JsReturnObject response = new JsReturnObject();
            // The cast runs before the try block, so a handler that is not a Page throws here and
            // no JSON is written.
            Page page = (Page)HttpContext.Current.Handler;
            try
            {
                // All three ids are parsed whatever the method, so even a user action needs a
                // numeric assetid; a missing or non-numeric value throws and the client gets the
                // generic error message.
                int methodId = int.Parse(context.Request["methodid"]);
                int actionId = int.Parse(context.Request["actionid"]);
                int assetId = int.Parse(context.Request["assetid"]);
                string userdomain = context.Request["userdomain"];
                string username = context.Request["username"];

                // Both branches follow the same order: load the enabled action, check the
                // permission that its Advanced flag requires, load the target row, then pass its
                // columns to the matching General expansion method.
                if (methodId == 1)
                {
                    // Only enabled actions are found, so a disabled action gives the same "Action
                    // not found." answer as an unknown id.
                    DataTable dtAction = DB.ExecuteDataset("SELECT ActionID, Action, Advanced FROM tsysactions WHERE (enabled = 1) AND ActionID = @actionid", DB.NewDBParameter("@actionid", actionId));
                    if (dtAction.Rows.Count == 0)
                        throw new CustomException("Action not found.");

                    // The Advanced flag decides which role is needed: false requires BasicActions
                    // and true requires AdvancedActions, so holding one role does not grant the
                    // other kind.
                    if (!Utils.FixDbNull<bool>(dtAction.Rows[0]["Advanced"]) && !User.Current().IsInRole(Permission.BasicActions))
                        throw new CustomException("You don't have permission to perform basic actions.");

                    if (Utils.FixDbNull<bool>(dtAction.Rows[0]["Advanced"]) && !User.Current().IsInRole(Permission.AdvancedActions))
                        throw new CustomException("You don't have permission to perform advanced actions.");

                    // The inner join with tblAssetCustom means an asset without a custom row also
                    // gives "Asset not found."
                    DataTable dtAsset = DB.ExecuteDataset(@"SELECT tblAssets.Assetname, tblAssets.Domain, tblAssets.Username, tblAssets.Userdomain, tblAssetCustom.Serialnumber,
                                                        tblAssets.IPAddress, tblAssets.FQDN, tblAssets.Scanserver, tblAssets.Mac, tblAssetCustom.DNSName, tblAssets.Assettype
                                                        FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID WHERE tblAssets.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
                    if (dtAsset.Rows.Count == 0)
                        throw new CustomException("Asset not found.");

                    DataRow asset = dtAsset.Rows[0];
                    // Each column goes in as text; DBNull.ToString() gives an empty string, so
                    // null asset fields expand to empty values rather than throwing.
                    response.Emsg = General.Getaction(dtAction.Rows[0]["Action"].ToString(), asset["Assetname"].ToString(), asset["Domain"].ToString(),
                        asset["Username"].ToString(), asset["Userdomain"].ToString(), asset["Serialnumber"].ToString(), asset["IPAddress"].ToString(),
                        asset["FQDN"].ToString(), asset["Scanserver"].ToString(), asset["Mac"].ToString(), asset["DNSName"].ToString(),
                        asset["Assettype"].ToString(), General.GetActionPath(), assetId.ToString(), false);
                }
                else if (methodId == 2)
                {
                    // Same checks as the asset branch, but against the separate user action table,
                    // so ids in the two tables don't clash.
                    DataTable dtAction = DB.ExecuteDataset("SELECT ActionID, Action, Advanced FROM tsysuseractions WHERE (enabled = 1) AND ActionID = @actionid", DB.NewDBParameter("@actionid", actionId));
                    if (dtAction.Rows.Count == 0)
                        throw new CustomException("Action not found.");

                    if (!Utils.FixDbNull<bool>(dtAction.Rows[0]["Advanced"]) && !User.Current().IsInRole(Permission.BasicActions))
                        throw new CustomException("You don't have permission to perform basic actions.");

                    if (Utils.FixDbNull<bool>(dtAction.Rows[0]["Advanced"]) && !User.Current().IsInRole(Permission.AdvancedActions))
                        throw new CustomException("You don't have permission to perform advanced actions.");

                    // The user is matched on domain and username exactly as sent in the request;
                    // no assetid is used here.
                    DataTable dtUser = DB.ExecuteDataset(@"SELECT Username, Userdomain, Displayname, Telephone, Fax, Mobile, Email, OU, Name FROM tblADusers 
                                                            WHERE Userdomain = @userdomain AND Username = @username", DB.NewDBParameter("@userdomain", userdomain), DB.NewDBParameter("@username", username));
                    if (dtUser.Rows.Count == 0)
                        throw new CustomException("User not found.");

                    DataRow user = dtUser.Rows[0];
                    // The distinguished name is built from Name and OU with commas in Name
                    // escaped. Example: Name "Lab, Room 1" and OU "OU=Staff,DC=corp" give
                    // "CN=Lab\, Room 1,OU=Staff,DC=corp".
                    response.Emsg = General.Getuseraction(dtAction.Rows[0]["Action"].ToString(), user["Username"].ToString(), user["Userdomain"].ToString(),
                        user["Displayname"].ToString(), user["Telephone"].ToString(), user["Fax"].ToString(), user["Mobile"].ToString(),
                        user["Email"].ToString(), user["OU"].ToString(),
                        "CN=" + Strings.Replace(user["Name"].ToString(), ",", "\\,") + "," + user["OU"],
                        General.GetActionPath());
                }
            }
            catch (Exception ex)
            {
                response.Error = true;
                // The type check is exact, so only CustomException itself passes its message to
                // the client; subclasses and all other exceptions are logged and replaced with the
                // generic text.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                    response.Emsg = "An error occurred while fetching the required action parameters.";
                }
                else
                {
                    response.Emsg = ex.Message;
                }
            }

            // Written whether the action succeeded or not; the client tells the two apart by
            // Error.
            page.Response.Write(response.GetJson());
        }

        #region parsing c#

        /// <summary>
        /// Rewrites known attachment URLs in img src attributes to cid:contentid, with textType
        /// choosing the URL patterns and attachment table and itemID scoping the lookup. Matches
        /// without a database row keep their URL. For Knowledgebase with a positive id, KB URLs are
        /// mapped first and pasted helpdesk attachments are copied into the KB table, then the
        /// shared branches below run on the result. The footer branches also delete footer
        /// attachment rows that the text no longer references.
        /// </summary>
        internal static void ParseImagesInText(ref string text, LS.Enums.TextType textType = LS.Enums.TextType.Undefined, int itemID = -2)
        {
            HttpContext context = HttpContext.Current;
            // Throws a CustomException if an upload folder is missing and cannot be created,
            // before any text or database change is made.
            CheckCreateFolders();
            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            int index;
            int fileIndex;
            int endindex;
            string uid;
            string origval = "";
            DataTable dt;

            // enkel knowledgebase heeft echte afwijkende attachments uit db, hier eerst checkend voor parsing van afwijking
            // hierna als ziende dat item is verwijderd alsnog standaard parsen voor teksten van andere attachment type (copy/paste/inline etc...)
            if (textType == LS.Enums.TextType.Knowledgebase && itemID > 0)
            {
                // formats to filter
                string baselnk = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/Knowledgebase/";
                // Absolute, relative and both ampersand encodings are listed separately, because
                // the search is an exact substring match for src=" followed by the pattern.
                string[] imagesfilters = { baselnk + "KnowledgebasePageActions.aspx?action=getattachment&amp;fileuid=",
                                            "KnowledgebasePageActions.aspx?action=getattachment&amp;fileuid=",
                                            "KnowledgebasePageActions.aspx?action=getattachment&fileuid=",
                                            "/Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&amp;fileuid=",
                                            "/Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid=",
                };

                // Each pass rebuilds text from sb and assigns it back, so later patterns scan the
                // output of earlier ones and a URL already turned into cid: is not matched again.
                foreach (string format in imagesfilters)
                {
                    sb.Clear();
                    startIndex = 0;
                    int _fileindex;
                    string currentUId = "";
                    // Content ids already given to the current uid are passed into the NOT IN
                    // filter, so repeated images of one file take different attachment rows.
                    // Example: uid A shown twice with KB rows c1 and c2 yields cid:c1 and then
                    // cid:c2; with only c1, the second keeps its URL.
                    var usedimgs = new List<string>();

                    // IndexOf runs on the remaining tail, so its result is relative to startIndex
                    // and is made absolute on the next line.
                    while ((_fileindex = text.Substring(startIndex, text.Length - startIndex).IndexOf("src=\"" + format, StringComparison.InvariantCulture)) > -1)
                    {
                        fileIndex = _fileindex + startIndex;
                        // After this _fileindex points at the first uid character: match position
                        // plus src=" plus the pattern. Example: a match at 100 with a 59-character
                        // pattern gives 164.
                        _fileindex += (format).Length + startIndex + ALT_SRC_LENGTH; //get uid from imgurl
                        // endindex is the closing quote of the src value and nextfilter is the
                        // next '&', both searched from 15 characters into the uid; the uid is the
                        // text up to that '&'.
                        endindex = ((text.Substring(_fileindex + MINIMAL_LEGTH_START)).IndexOf('"') + _fileindex + MINIMAL_LEGTH_START);
                        int nextfilter = ((text.Substring(_fileindex + MINIMAL_LEGTH_START)).IndexOf('&') + _fileindex + MINIMAL_LEGTH_START);
                        uid = text.Substring(_fileindex, nextfilter - _fileindex);

                        // The used list only applies to runs of the same uid; a different uid
                        // clears it.
                        if (uid != currentUId)
                        {
                            currentUId = uid;
                            usedimgs.Clear();
                        }

                        // When the uid cannot be used, the text is copied only through the end of
                        // the pattern and the scan resumes there, so the uid itself is copied with
                        // the next chunk and the URL stays intact.
                        if (uid.Length > 0 && uid[0] == '&' || uid.Length > 50) //image parsing error & uid to long demands continuing to next img
                        {
                            sb.Append(text.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html
                            startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                            continue;
                        }

                        // @p1 is the uid, @p2 the KB id, and each content id already used gets its
                        // own @c parameter.
                        var inParams = new List<IDbDataParameter> { DB.NewDBParameter("@p1", uid), DB.NewDBParameter("@p2", itemID) };
                        for (int k = 0; k < usedimgs.Count; k++)
                        {
                            inParams.Add(DB.NewDBParameter("@c" + k, usedimgs[k]));
                        }

                        // Example: two used ids give "@c0,@c1"; with none a literal is put in so
                        // that the IN list is never empty.
                        string inFilter = string.Join(",", usedimgs.Select((used, n) => "@c" + n));
                        if (string.IsNullOrEmpty(inFilter))
                            inFilter = "''";

                        // Only KB attachment rows of this article whose file has this uid qualify,
                        // minus the content ids already used.
                        dt = DB.ExecuteDataset("SELECT htblknowledgebaseattachments.contentid FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1 AND htblknowledgebaseattachments.kbid = @p2 AND htblknowledgebaseattachments.contentid NOT IN (" + inFilter + ")", inParams.ToArray());
                        if (dt.Rows.Count > 0)
                        {
                            // Copies everything up to and including src=", writes cid: with the
                            // content id and a closing quote, then continues after the original
                            // closing quote, so the rest of the URL and its query are dropped.
                            sb.Append(text.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex));
                            sb.Append("cid:" + dt.Rows[0]["contentid"] + "\"");
                            startIndex = endindex + 1;
                            usedimgs.Add(dt.Rows[0]["contentid"].ToString());
                        }
                        else
                        {
                            // No row means the URL is kept: text is copied only through the
                            // pattern and the uid follows in the next chunk.
                            sb.Append(text.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html
                            startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                        }
                    }

                    // The remaining tail after the last match is appended before the rebuilt text
                    // replaces the input.
                    sb.Append(text.Substring(startIndex, text.Length - startIndex));
                    text = sb.ToString();
                }

                //Attachments inserted in html via view html sourcecode option in KB
                //copy paste out of helpdesk attachments
                string[] htmlAttachmentFilters = { General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=",
                                                    General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&amp;fileuid=",
                                                    "HelpdeskActions.aspx?action=getattachement&amp;fileuid=",
                                                    "HelpdeskActions.aspx?action=getattachement&fileuid="
                };

                //images string
                sb.Clear();
                startIndex = 0;
                DataTable dtAttachment;

                // j counts the patterns: for the first the uid ends at the next "&amp;", for the
                // others at the next '&'.
                int j = 0;
                foreach (string format in htmlAttachmentFilters)
                {

                    sb.Clear();
                    startIndex = 0;
                    while ((index = text.Substring(startIndex, text.Length - startIndex).IndexOf("src=\"" + format)) > -1)
                    {
                        fileIndex = index + startIndex;
                        index += (format).Length + startIndex + ALT_SRC_LENGTH; //get uid from imgurl
                        // endAlt is the closing quote of the src value and is the resume point of
                        // every match that gets past the uid check.
                        int endAlt = ((text.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                        if (0 == j)
                        {
                            endindex = ((text.Substring(index + MINIMAL_LEGTH_START)).IndexOf("&amp;") + index + MINIMAL_LEGTH_START);
                        }
                        else
                        {
                            endindex = ((text.Substring(index + MINIMAL_LEGTH_START)).IndexOf("&") + index + MINIMAL_LEGTH_START);
                        }

                        // origval is the helpdesk file uid; it ends at the ampersand chosen above.
                        origval = text.Substring(index, endindex - index); //get uid from imgurl

                        if (origval.Length > 0 && origval[0] == '&' || origval.Length > 50) //image parsing error & uid to long demands continuing to next img
                        {

                            sb.Append(text.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html

                            startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                            continue;
                        }

                        // The value read from 9 characters past the end of the file uid up to the
                        // closing quote is matched against the note id. Example: a uid ending at
                        // 200 gives a value starting at 209.
                        uid = text.Substring(index + origval.Length + 8 + 1, endAlt - (index + origval.Length + 8 + 1));

                        // The attachment must match both the file uid and the note the URL names;
                        // a row with the same file under another note does not count.
                        dtAttachment = DB.ExecuteDataset("SELECT htblattachements.filename, htblattachements.contentid, htblattachements.fileid, htblattachements.mediatype FROM htblattachements INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblfiles.uid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", origval), DB.NewDBParameter("@p2", uid));
                        if (dtAttachment.Rows.Count > 0)
                        {
                            // The helpdesk attachment is copied into the KB table with the same
                            // file, content id, media type and name, so the cid written into the
                            // text resolves to an attachment of this article.
                            DB.ExecuteDataset("INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)", DB.NewDBParameter("@kbid", itemID), DB.NewDBParameter("@fileid", dtAttachment.Rows[0]["fileid"]), DB.NewDBParameter("@contentid", dtAttachment.Rows[0]["contentid"]), DB.NewDBParameter("@mediatype", dtAttachment.Rows[0]["mediatype"]), DB.NewDBParameter("@filename", dtAttachment.Rows[0]["filename"]));
                            sb.Append(text.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex));
                            sb.Append("cid:" + dtAttachment.Rows[0]["contentid"] + "\"");

                            startIndex = endAlt + 1;
                        }
                        else
                        {
                            // With no matching row the whole URL through its closing quote is
                            // copied unchanged.
                            sb.Append(text.Substring(startIndex, endAlt + 1 - startIndex)); //add original raw html
                            startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                        }

                        // This assignment runs after both branches, so the scan always resumes
                        // after the closing quote and overrides the position set in the else
                        // branch.
                        startIndex = endAlt + 1;
                    }

                    sb.Append(text.Substring(startIndex, text.Length - startIndex));
                    text = sb.ToString();
                    j++;
                }
            }

            // The remaining branches work on ptext, which is written back to text at the end.
            string ptext = text;

            if (textType == TextType.Undefined)
            {
                // With the default itemID of -2 an Undefined text is left unchanged here; only a
                // real note id maps helpdesk attachment URLs.
                if (itemID != -2) //old behaviour
                {
                    string baselnk = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/helpdesk/";
                    string[] imagesfilters = { baselnk + "HelpdeskActions.aspx?action=getattachement&amp;fileuid=",
                                                "HelpdeskActions.aspx?action=getattachement&amp;fileuid=",
                                                "HelpdeskActions.aspx?action=getattachement&fileuid="
                };

                    foreach (string format in imagesfilters)
                    {
                        sb = new StringBuilder();
                        startIndex = 0;

                        // Same scan as the KB pass: the uid runs from the end of the pattern to
                        // the next '&', and the closing quote marks where to resume after a
                        // replacement.
                        while ((index = ptext.Substring(startIndex, ptext.Length - startIndex).IndexOf("src=\"" + format, StringComparison.InvariantCulture)) > -1)
                        {
                            fileIndex = index + startIndex;
                            index += (format).Length + startIndex + ALT_SRC_LENGTH;
                            endindex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                            uid = ptext.Substring(index, ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('&') + index + MINIMAL_LEGTH_START) - index);

                            if (uid.Length > 0 && uid[0] == '&' || uid.Length > 50) //image parsing error & uid to long demands continuing to next img
                            {
                                sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html

                                startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                                continue;
                            }

                            // The attachment must belong to this note; URLs pointing at other
                            // notes' files find no row and keep their URL.
                            dt = DB.ExecuteDataset("SELECT htblattachements.contentid FROM htblattachements INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", uid), DB.NewDBParameter("@p2", itemID));
                            if (dt.Rows.Count > 0)
                            {
                                sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex));
                                sb.Append("cid:" + dt.Rows[0]["contentid"] + "\"");

                                startIndex = endindex + 1;
                            }
                            else
                            {
                                sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html
                                startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                            }
                        }

                        sb.Append(ptext.Substring(startIndex, ptext.Length - startIndex));
                        ptext = sb.ToString();
                    }
                }
            }
            else if (textType == TextType.Footer)
            {
                // The DELETE starts by matching every footer attachment of this user and gets one
                // "AND contentid <> @cidN" per image still referenced, so only rows whose images
                // left the footer are removed. Example: images a and b give "... WHERE userid = 7
                // AND contentid <> @cid0 AND contentid <> @cid1".
                string sqldelattachment = "DELETE FROM htblfooterattachements WHERE userid = " + itemID;
                var delparams = new List<IDbDataParameter>();
                // Six forms are covered: prefixed and absolute URLs and "../../" relative ones,
                // each with encoded and plain ampersands.
                string[] imagesfilters = { General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=",
                                            General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=",
                                            HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) +                                              General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=",
                                            HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) +  General.PathPrefix() +  "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=",
                            "../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=",
                            "../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid="
            };

                foreach (string format in imagesfilters)
                {
                    sb = new StringBuilder();
                    startIndex = 0;

                    while ((index = ptext.Substring(startIndex, ptext.Length - startIndex).IndexOf("src=\"" + format, StringComparison.InvariantCulture)) > -1)
                    {
                        fileIndex = index + startIndex;
                        index += (format).Length + startIndex + ALT_SRC_LENGTH;

                        // Here the uid runs to the closing quote rather than to the next '&'.
                        endindex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                        // Checks first whether this user's footer already has an attachment for
                        // this file.
                        dt = DB.ExecuteDataset("SELECT htblfooterattachements.contentid FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1 AND htblfooterattachements.userid = @p2", DB.NewDBParameter("@p1", ptext.Substring(index, endindex - index)), DB.NewDBParameter("@p2", itemID));
                        DataTable dtOriginal = new DataTable();
                        if (dt.Rows.Count > 0) //already stored
                        {
                            AddContentIdExclusion(ref sqldelattachment, delparams, dt.Rows[0]["contentid"]);
                        }
                        else
                        {
                            origval = ptext.Substring(index, endindex - index);
                            if (origval.Length > 0 && origval[0] == '&' || origval.Length > 50) //image parsing error & uid to long demands continuing to next img
                            {
                                sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html

                                startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                                continue;
                            }

                            // Otherwise the file is looked up in any footer attachment, global or
                            // another user's, and the first row is copied to this user.
                            dtOriginal = DB.ExecuteDataset("SELECT htblfooterattachements.* FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1", DB.NewDBParameter("@p1", origval));
                            if (dtOriginal.Rows.Count > 0)
                            {
                                //attachment doesnt exist yet
                                AddContentIdExclusion(ref sqldelattachment, delparams, dtOriginal.Rows[0]["contentid"]);
                                // The exclusion is added before the copy is inserted so that the
                                // final DELETE does not remove the row just created.
                                DB.ExecuteNonQuery("INSERT htblfooterattachements (fileid, mediatype, contentid, filename, userid) VALUES (@p1,@p2,@p3,@p4,@p5)", DB.NewDBParameter("@p1", dtOriginal.Rows[0]["fileid"]), DB.NewDBParameter("@p2", dtOriginal.Rows[0]["mediatype"]), DB.NewDBParameter("@p3", dtOriginal.Rows[0]["contentid"]), DB.NewDBParameter("@p4", dtOriginal.Rows[0]["filename"]), DB.NewDBParameter("@p5", itemID));
                            }
                        }

                        // The content id comes from whichever lookup found a row; if neither did,
                        // the src becomes "cid:" with no id, and the URL is dropped either way.
                        sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex) + "cid:" + (dt.Rows.Count > 0 ? dt.Rows[0]["contentid"] : (dtOriginal.Rows.Count > 0 ? dtOriginal.Rows[0]["contentid"] : "")) + "\"");

                        startIndex = endindex + 1;
                    }

                    sb.Append(ptext.Substring(startIndex, ptext.Length - startIndex));
                    ptext = sb.ToString();
                }

                // Runs once after all patterns, so the exclusions cover every image in the footer
                // text.
                DB.ExecuteNonQuery(sqldelattachment, delparams.ToArray());
            }
            else if (textType == TextType.GlobalFooter)
            {
                // The global footer's attachments are the rows whose userid is NULL.
                string sqldelattachment = "DELETE FROM htblfooterattachements WHERE userid IS NULL";
                var delparams = new List<IDbDataParameter>();

                // Keys 1 and 2 are the "../../" relative forms; only keys above 2 take part in the
                // copy step further down.
                Dictionary<int, string> lfilters = new Dictionary<int, string>(){
                    {1, "../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid="},
                    {2, "../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid="},
                    {3, General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid="},
                    {4, General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid="},
                    {5, context.Request.Url.GetLeftPart(UriPartial. Authority)+ (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&amp;fileuid=")},
                    {6, context.Request.Url.GetLeftPart(UriPartial.Authority) + (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid=")}
                };

                foreach (KeyValuePair<int, string> kf in lfilters)
                {
                    sb = new StringBuilder();
                    startIndex = 0;

                    while ((index = ptext.Substring(startIndex, ptext.Length - startIndex).IndexOf("src=\"" + kf.Value, StringComparison.InvariantCulture)) > -1)
                    {
                        fileIndex = index + startIndex;
                        index += (kf.Value).Length + startIndex + ALT_SRC_LENGTH;

                        endindex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                        // As in the personal footer, the uid runs from the end of the pattern to
                        // the closing quote.
                        origval = ptext.Substring(index, endindex - index);
                        if (origval.Length > 0 && origval[0] == '&' || origval.Length > 50) //image parsing error & uid to long demands continuing to next img
                        {
                            sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + kf.Value.Length)); //add original raw html

                            startIndex = fileIndex + ALT_SRC_LENGTH + kf.Value.Length;
                            continue;
                        }

                        // No owner filter: a row from any footer, personal or global, can match
                        // this uid.
                        dt = DB.ExecuteDataset("SELECT htblfooterattachements.contentid, htblfooterattachements.fileid, htblfooterattachements.contentid, htblfooterattachements.mediatype, htblfooterattachements.filename, htblfooterattachements.userid  FROM htblfooterattachements INNER JOIN htblfiles ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1", DB.NewDBParameter("@p1", origval));
                        if (dt.Rows.Count > 0) //already stored
                        {
                            AddContentIdExclusion(ref sqldelattachment, delparams, dt.Rows[0]["contentid"]);
                        }

                        // The URL is replaced even when no row is found, in which case the src
                        // becomes "cid:" with no id.
                        sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex) + "cid:" + (dt.Rows.Count > 0 ? dt.Rows[0]["contentid"] : "") + "\"");

                        if (kf.Key > 2) //dont do if its old images filters
                        {
                            // When the matched row belongs to a user, a copy with NULL userid is
                            // inserted so the global footer has its own row for the file; its
                            // content id is already excluded from the DELETE, so the copy
                            // survives.
                            if (dt.Rows.Count > 0 && dt.Rows[0]["userid"].ToString() != "")
                            {
                                //we have a global footer image itself that gets woken up, so its ok to wake it up by adding it to signatures as well (which have a reference to
                                //the narrower footer attachments list
                                DB.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)", DB.NewDBParameter("@userid", DBNull.Value), DB.NewDBParameter("@fileid", dt.Rows[0]["fileid"]), DB.NewDBParameter("@contentid", dt.Rows[0]["contentid"]), DB.NewDBParameter("@mediatype", dt.Rows[0]["mediatype"]), DB.NewDBParameter("@filename", dt.Rows[0]["filename"]));
                            }
                        }

                        startIndex = endindex + 1;
                    }

                    sb.Append(ptext.Substring(startIndex, ptext.Length - startIndex));
                    ptext = sb.ToString();
                }

                // Removes global footer rows whose content ids were not seen in this text.
                DB.ExecuteNonQuery(sqldelattachment, delparams.ToArray());
            }
            else if (textType == TextType.EmailTemplate)
            {
                // With the default itemID of -2 an email template's text is not changed here.
                if (itemID != -2)
                {
                    string baselnk = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=";
                    string baselnk1 = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=";
                    string[] imagesfilters = { baselnk, baselnk1, "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=", "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" };

                    foreach (string format in imagesfilters)
                    {
                        sb = new StringBuilder();
                        startIndex = 0;

                        while ((index = ptext.Substring(startIndex, ptext.Length - startIndex).IndexOf("src=\"" + format, StringComparison.InvariantCulture)) > -1)
                        {
                            fileIndex = index + startIndex;
                            index += (format).Length + startIndex + ALT_SRC_LENGTH;
                            endindex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                            // The uid ends at the next '&', as in the note and KB patterns.
                            int nextfilter = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('&') + index + MINIMAL_LEGTH_START);
                            origval = ptext.Substring(index, nextfilter - index);

                            if (origval.Length > 0 && origval[0] == '&' || origval.Length > 50) //image parsing error & uid to long demands continuing to next img
                            {
                                sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex + format.Length)); //add original raw html

                                startIndex = fileIndex + ALT_SRC_LENGTH + format.Length;
                                continue;
                            }

                            string contentid = "";
                            // First looks for an attachment already linked to this template.
                            dt = DB.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1 AND htblemailtemplatesattachements.templateid = @templateid", DB.NewDBParameter("@p1", origval), DB.NewDBParameter("@templateid", itemID));

                            if (dt.Rows.Count == 0)
                            {
                                // Otherwise copies the first attachment with this file from any
                                // template, so pasted images from another template resolve here;
                                // if none exists contentid stays empty.
                                DataTable dtOriginal = DB.ExecuteDataset("SELECT htblemailtemplatesattachements.* FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1", DB.NewDBParameter("@p1", origval));
                                if (dtOriginal.Rows.Count > 0)
                                {
                                    DB.ExecuteDataset("INSERT INTO htblemailtemplatesattachements(templateid,fileid,contentid,mediatype,filename) VALUES(@templateid,@fileid,@contentid,@mediatype,@filename)", DB.NewDBParameter("@templateid", itemID), DB.NewDBParameter("@fileid", dtOriginal.Rows[0]["fileid"]), DB.NewDBParameter("@contentid", dtOriginal.Rows[0]["contentid"]), DB.NewDBParameter("@mediatype", dtOriginal.Rows[0]["mediatype"]), DB.NewDBParameter("@filename", dtOriginal.Rows[0]["filename"]));
                                    contentid = dtOriginal.Rows[0]["contentid"].ToString();
                                }
                            }
                            else
                            {
                                contentid = dt.Rows[0]["contentid"].ToString();
                            }

                            // The URL is replaced whatever the lookups found, so an unknown file
                            // leaves "cid:" with no id.
                            sb.Append(ptext.Substring(startIndex, fileIndex + ALT_SRC_LENGTH - startIndex) + "cid:" + contentid + "\"");

                            startIndex = endindex + 1;
                        }

                        sb.Append(ptext.Substring(startIndex, ptext.Length - startIndex));
                        ptext = sb.ToString();
                    }

                    text = ptext;
                }
            }
            else if (textType == TextType.Template)
            {
                sb = new StringBuilder();
                startIndex = 0;
                // Template text has no attachment table: each link to a file in
                // helpdesk/templatefiles becomes cid:[draggedimg]@ followed by the image's alt
                // text.
                while ((index = ptext.Substring(startIndex, ptext.Length - startIndex).IndexOf("src=\"" + General.PathPrefix() + "helpdesk/templatefiles/")) > -1)
                {
                    index = index + startIndex;
                    int endIndex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf('"') + index + MINIMAL_LEGTH_START);
                    int endAltIndex = ((ptext.Substring(index + MINIMAL_LEGTH_START)).IndexOf(">") + index + MINIMAL_LEGTH_START);
                    // The last alt=" before the '>' that follows the src supplies the name; unlike
                    // FindAlt, the value is used as found, without sanitizing or encoding.
                    int altIndex = ptext.Substring(0, endAltIndex).LastIndexOf("alt=\""); //alt string >5
                    var _alt = altIndex == -1 ? "" : ptext.Substring(altIndex + 5, ptext.Substring(altIndex + 5).IndexOf('"'));
                    // index + 5 copies through src=", and the scan resumes after the old closing
                    // quote.
                    sb.Append(ptext.Substring(startIndex, index + 5 - startIndex) + "cid:[draggedimg]@" + _alt + "\"");

                    startIndex = endIndex + 1;
                }

                sb.Append(ptext.Substring(startIndex, ptext.Length - startIndex));
                ptext = sb.ToString();
            }

            text = ptext;
        }

        /// <summary>
        /// Collects images that must be stored as new attachments and replaces their src with
        /// temporary cid keys of the form cid:alt@ext. Base64 data URIs are handled for every text
        /// type; links into helpdesk/templatefiles only for Undefined. The returned key-to-bytes
        /// map is what SaveTextAttachments expects under TextAttachments.Dragged.
        /// </summary>
        internal static Dictionary<string, byte[]> ParseDraggedImagesInText(ref string text, LS.Enums.TextType textType = LS.Enums.TextType.Undefined, int itemID = -2)
        {
            var draggedimages = new Dictionary<string, byte[]>();
            HttpContext context = HttpContext.Current;
            // Data URIs are converted before the template links below are searched.
            ParseForBase64(textType, itemID, ref text, ref draggedimages);

            int startIndex = 0, index = 0;
            if (textType == TextType.Undefined)
            {
                // Both the prefixed relative path and the absolute form with scheme and host are
                // searched, one pass after the other.
                string[] temppaths = { General.PathPrefix() + "helpdesk/templatefiles/",
                                         context.Request.Url.GetLeftPart(UriPartial.Authority) + General.PathPrefix() + "helpdesk/templatefiles/",
                };
                string alt = "";
                int endindex;
                string origval;
                var ext = "";
                StringBuilder sb;

                foreach (string temppath in temppaths)
                {
                    sb = new StringBuilder();
                    startIndex = 0;

                    // The length check keeps Substring valid once a replacement has consumed the
                    // whole text.
                    while (startIndex < text.Length && (index = text.Substring(startIndex, text.Length - startIndex).IndexOf("src=\"" + temppath, StringComparison.InvariantCulture)) > -1)
                    {
                        index = index + startIndex;
                        endindex = 0;
                        // FindAlt also returns the position of the src value's closing quote,
                        // which bounds origval and is where the scan resumes.
                        alt = FindAlt(text, index, out endindex);
                        origval = text.Substring(index + ALT_SRC_LENGTH, endindex - (index + ALT_SRC_LENGTH));
                        if (alt == "")
                        {
                            // Without an alt, the last path segment names the image. Example:
                            // .../helpdesk/templatefiles/3_logo.png gives 3_logo.png.
                            alt = origval.Split('/')[origval.Split('/').Length - 1];
                        }

                        // Two 8-character pieces of new GUIDs joined by a dot, e.g.
                        // "1a2b3c4d.5e6f7a8b", make each key unique even when two images share a
                        // name.
                        ext = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

                        try
                        {
                            var temp = origval.Split('/');
                            // Only the last segment of the URL is used and resolved under the
                            // application's template folder, so earlier path segments in the src
                            // don't affect which file is read.
                            string templateFolder = AppDomain.CurrentDomain.BaseDirectory + "helpdesk/templatefiles/";
                            string templatePath = templateFolder + temp[temp.Length - 1];
                            // A name that resolves outside the template folder, for example one
                            // containing "..", is not read.
                            if (IsWithinFolder(templateFolder, templatePath))
                            {
                                draggedimages.Add("cid:" + alt + "@" + ext, File.ReadAllBytes(templatePath));
                            }
                        }
                        catch
                        { }

                        // The src is rewritten even when the file could not be read, in which case
                        // its key has no entry in the returned map.
                        sb.Append(text.Substring(startIndex, index + 5 - startIndex) + "cid:" + alt + "@" + ext + "\"");

                        startIndex = endindex + 1;
                    }

                    // Appends whatever follows the last match; the rebuilt text feeds the next
                    // path pattern.
                    sb.Append((startIndex < text.Length) ? text.Substring(startIndex, text.Length - startIndex) : "");
                    text = sb.ToString();
                }
            }

            return draggedimages;
        }

        /// <summary>
        /// Replaces helpdesk attachment URLs, such as images pasted from another note, with new
        /// cid:alt@ext keys and returns each key with the file uid it came from.
        /// SaveTextAttachments takes this map under TextAttachments.FromOtherNote and links the
        /// existing files to the new item.
        /// </summary>
        internal static Dictionary<string, string> ParseImagesFromOtherNotes(ref string note, LS.Enums.TextType textType = LS.Enums.TextType.Undefined, int itemID = -2)
        {
            var parsed = new Dictionary<string, string>();
            HttpContext context = HttpContext.Current;

            // Absolute and root-relative forms with both ampersand encodings are matched exactly
            // after src=".
            string[] patternsfromother = { context.Request.Url.GetLeftPart(UriPartial.Authority) + (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid="),
                                             context.Request.Url.GetLeftPart(UriPartial.Authority) + (General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&amp;fileuid="),
                                             "/helpdesk/HelpdeskActions.aspx?action=getattachement&amp;fileuid=",
                                             "/helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=",
            };

            foreach (string filter in patternsfromother)
            {
                int startIndex = 0;
                int index = 0;
                StringBuilder sb = new StringBuilder();
                while (startIndex < note.Length && (index = note.Substring(startIndex, note.Length - startIndex).IndexOf("src=\"" + filter, StringComparison.InvariantCulture)) > -1)
                {
                    int fileindex = index + startIndex;
                    int endindex = 0;
                    // alt and the closing-quote position come from FindAlt before the uid is cut
                    // out.
                    var alt = FindAlt(note, fileindex, out endindex);
                    string ext = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

                    index += (filter).Length + startIndex + ALT_SRC_LENGTH; //get uid from imgurl
                    // The uid runs from the end of the pattern to the next '&'.
                    int nexterror = ((note.Substring(index + MINIMAL_LEGTH_START)).IndexOf('&') + index + MINIMAL_LEGTH_START);
                    var uid = note.Substring(index, nexterror - index);

                    if (uid.Length > 0 && uid[0] == '&' || uid.Length > 50) //image parsing error & uid to long demands continuing to next img
                    {
                        sb.Append(note.Substring(startIndex, fileindex + ALT_SRC_LENGTH - startIndex + filter.Length)); //add original raw html

                        startIndex = fileindex + ALT_SRC_LENGTH + filter.Length;
                        continue;
                    }

                    if (alt == "")
                    {
                        // Without an alt, the stored file name of any attachment of that file is
                        // used; if none exists the key is built with an empty name.
                        var dt = DB.ExecuteDataset("SELECT TOP 1 htblattachements.filename FROM htblfiles INNER JOIN htblattachements ON htblattachements.fileid = htblfiles.fileid" +
                                                   " WHERE htblfiles.uid = @p1", DB.NewDBParameter("@p1", uid));
                        if (dt.Rows.Count > 0)
                        {
                            alt = dt.Rows[0]["filename"].ToString();
                        }
                    }

                    // Maps the new key to the file uid, which SaveTextAttachments later uses to
                    // find the file.
                    parsed.Add("cid:" + alt + "@" + ext, note.Substring(index, nexterror - index));

                    sb.Append(note.Substring(startIndex, fileindex + ALT_SRC_LENGTH - startIndex) + "cid:" + alt + "@" + ext + "\"");

                    // Resumes after the src value's closing quote as found by FindAlt.
                    startIndex = endindex + 1;
                }

                sb.Append((startIndex < note.Length) ? note.Substring(startIndex, note.Length - startIndex) : "");
                note = sb.ToString();
            }

            return parsed;
        }

        /// <summary>
        /// Runs dragged-image parsing and then attachment URL mapping on the same text; the
        /// returned bytes are still unsaved and must go through SaveTextAttachments.
        /// </summary>
        internal static Dictionary<string, byte[]> ParseNonNoteImages(ref string text, LS.Enums.TextType textType = LS.Enums.TextType.Undefined, int itemID = -2)
        {
            var draggedimages = ParseDraggedImagesInText(ref text, textType, itemID); //parse to new format
            ParseImagesInText(ref text, textType, itemID);

            return draggedimages;
        }

        /// <summary>
        /// Check existance of all temp upload folders, auto use of config WebRoot
        /// </summary>
        private static void CheckCreateFolders()
        {
            // Both the helpdesk files folder and the template files folder are created when
            // missing.
            HttpContext context = HttpContext.Current;
            var directories = new Dictionary<string, string>();
            directories.Add(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskFiles), "Error creating helpdesk attachments directory.");
            directories.Add(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles), "Error creating template attachments directory.");

            foreach (var kv in directories)
            {
                if (!Directory.Exists(kv.Key))
                {
                    try
                    {
                        Directory.CreateDirectory(kv.Key);
                    }
                    catch (Exception ex)
                    {
                        // The folder-specific message and the exception text are joined with an
                        // HTML line break, so the message reads as HTML.
                        throw new CustomException(kv.Value + "<br/>" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the alt text of the img tag whose src starts at nextindex, and through endindex
        /// the position of the src value's closing quote. The alt is the last alt=" before the next
        /// '&gt;' after the src, so it may come before or after the src attribute; with none found,
        /// an empty string is returned.
        /// </summary>
        private static string FindAlt(string text, int nextindex, out int endindex)
        {
            // The quote search starts 15 characters past nextindex, which is beyond the opening
            // quote of src=".
            endindex = ((text.Substring(nextindex + MINIMAL_LEGTH_START)).IndexOf('\"') + nextindex + MINIMAL_LEGTH_START);
            int endaltindex = ((text.Substring(nextindex + MINIMAL_LEGTH_START)).IndexOf(">") + nextindex + MINIMAL_LEGTH_START);
            int altindex = text.Substring(0, endaltindex).LastIndexOf("alt=\"");
            var _alt = altindex == -1 ? "" : text.Substring(altindex + 5, text.Substring(altindex + 5).IndexOf('"'));
            // The alt is sanitized, HTML-decoded and then attribute-encoded, so an alt of "a &amp;
            // b" comes back as "a &amp; b" and a raw quote is encoded; the result can be placed
            // inside cid keys and attributes.
            _alt = System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.HtmlDecode(Vereyon.Web.HtmlSanitizer.CustomHtmlSanitizer().Sanitize(_alt)));
            return _alt;
        }

        /// <summary>
        /// Fills in newalt only when the tag already has an empty alt=""; a missing alt attribute
        /// or one with a value leaves text unchanged.
        /// </summary>
        private static void SetAlt(ref string text, int nextindex, string newalt)
        {
            int endaltindex = ((text.Substring(nextindex + MINIMAL_LEGTH_START)).IndexOf(">") + nextindex + MINIMAL_LEGTH_START);
            int altindex = text.Substring(0, endaltindex).LastIndexOf("alt=\"");
            var _alt = altindex == -1 ? "" : text.Substring(altindex + 5, text.Substring(altindex + 5).IndexOf('"'));
            if (altindex != -1 && _alt == "")
            {
                // Inserting text shifts every later position by newalt's length, so indexes
                // computed before this call no longer point at the same characters after the alt.
                text = text.Substring(0, altindex + 5) + newalt + text.Substring(altindex + 5);
            }
        }

        /// <summary>
        /// Returns true only when path resolves to a location strictly inside folder; an empty
        /// folder means the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            // Both sides go through GetFullPath, so ".." segments are resolved before comparing.
            // Example: root C:\app\files\ and path C:\app\files\..\web.config resolve to
            // C:\app\web.config, which does not start with the root.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." + Path.DirectorySeparatorChar : folder);
            string full = Path.GetFullPath(path);
            // The length check rejects the folder itself, and the comparison ignores case as
            // Windows paths do.
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private static void AddContentIdExclusion(ref string sql, List<IDbDataParameter> parameters, object contentId)
        {
            string parameterName = "@cid" + parameters.Count;
            sql += " AND contentid <> " + parameterName;
            parameters.Add(DB.NewDBParameter(parameterName, contentId.ToString()));
        }

        private static void ParseForBase64(LS.Enums.TextType textType, int itemID, ref string text, ref Dictionary<string, byte[]> draggedimages)
        {
            CheckCreateFolders();

            StringBuilder sb = new StringBuilder();
            int index = 0, startIndex = 0;

            // index is where copying resumes and startIndex the next data URI; the length check
            // keeps Substring valid after a replacement reaches the end of the text.
            while (index < text.Length && (startIndex = text.Substring(index, text.Length - index).IndexOf("src=\"data:image/", StringComparison.InvariantCulture)) > -1)
            {
                startIndex = startIndex + index;
                try
                {
                    // The type is read from after "data:image/" up to the next ';'. Example:
                    // src="data:image/png;base64,AAAA" gives "png".
                    var type = text.Substring(startIndex + MINIMAL_LEGTH_START + 1, text.Substring(startIndex + GUID_LENGTH).IndexOf(';'));
                    // If the ';' was only found in a later tag, the type spans another src=" and
                    // the match is skipped through the catch block.
                    if (type.Contains("src=\""))
                    {
                        throw new Exception("Possible other image tag");
                    }

                    int endindex = 0;
                    var alt = FindAlt(text, startIndex, out endindex);
                    if (alt == "")
                    {
                        // Without an alt, a new GUID plus the type names the image, with jpeg
                        // written as jpg, e.g. "<guid>.png".
                        alt = Guid.NewGuid().ToString() + ".";
                        alt += type == "jpeg" ? "jpg" : type;
                    }

                    // Template images are stored as files rather than attachment rows.
                    if (textType == TextType.Template)
                    {
                        SetAlt(ref text, startIndex, alt);
                        // The payload runs from 8 characters after the first ';' to the src
                        // value's closing quote; for "data:image/png;base64,AAAA" that is "AAAA".
                        // Invalid base64 throws and leaves the data URI in place.
                        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(text.Substring(text.Substring(startIndex).IndexOf(';') + startIndex + 8, endindex - (text.Substring(startIndex).IndexOf(';') + startIndex + 8)))))
                        {
                            Image img = Image.FromStream(ms);
                            // The file name is "_" + itemID + "_" + alt, e.g. "_4_a.png" for item
                            // 4; Image.FromStream also rejects bytes that are not an image.
                            img.Save(HttpContext.Current.Server.MapPath("~/helpdesk/") +
                                General.PathCombine("templatefiles", new string[] { "_" + itemID + "_" + alt }));
                        }
                        sb.Append(text.Substring(index, startIndex + ALT_SRC_LENGTH - index) + "cid:[draggedimg]@" + alt + "\"");
                    }
                    else
                    {
                        // Same random two-part suffix as in ParseDraggedImagesInText, so equal
                        // alts still give distinct keys.
                        var ext = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);
                        draggedimages.Add("cid:" + alt + "@" + ext, Convert.FromBase64String(text.Substring(text.Substring(startIndex).IndexOf(';') + startIndex + 8, endindex - (text.Substring(startIndex).IndexOf(';') + startIndex + 8))));
                        sb.Append(text.Substring(index, startIndex + ALT_SRC_LENGTH - index) + "cid:" + alt + "@" + ext + "\"");
                    }

                    // Resumes after the data URI's closing quote.
                    index = endindex + 1;
                }
                catch
                {
                    // On any failure the text is copied through "data:image/" and the search
                    // continues from there, so this data URI stays as it was.
                    sb.Append(text.Substring(index, startIndex + MINIMAL_LEGTH_START + 1 - index));
                    index = startIndex + MINIMAL_LEGTH_START + 1;
                }
            }

            sb.Append((index < text.Length) ? text.Substring(index, text.Length - index) : "");
            text = sb.ToString();
        }

        /// <summary>
        /// Stores the attachments collected for a text and returns each temporary cid key with its
        /// final "cid:" value so that callers can replace them in the text. attachmentsList keys
        /// choose the sources: Dragged holds bytes by key, FileCollection uploaded files, Inline
        /// and Template counts of numbered request fields, and FromOtherNote key-to-uid pairs. The
        /// attachment table follows textType; Template text saves files into the template folder
        /// instead.
        /// </summary>
        internal static Dictionary<string, string> SaveTextAttachments(LS.Enums.TextType textType, Dictionary<LS.Enums.TextAttachments, object> attachmentsList, int itemID = 0)
        {
            HttpContext context = HttpContext.Current;
            string filename;
            int fileId;
            var parsed = new Dictionary<string, string>();
            CheckCreateFolders();

            // Dragged images are stored for every text type except Template, which already saved
            // its dragged images during parsing.
            if (textType == LS.Enums.TextType.Undefined || textType == TextType.Footer || textType == TextType.GlobalFooter || textType == TextType.EmailTemplate || textType == TextType.Knowledgebase)
            {
                if (attachmentsList.ContainsKey(TextAttachments.Dragged))
                {
                    var draggedimages = (Dictionary<string, byte[]>)attachmentsList[TextAttachments.Dragged];
                    if (draggedimages.Count > 0)
                    {
                        foreach (KeyValuePair<string, byte[]> img in draggedimages)
                        {
                            var ms = new MemoryStream(img.Value);
                            try
                            {
                                // FromStream only checks that the bytes form an image; with no
                                // catch block, a failure leaves the method, and images stored
                                // before it remain saved.
                                Image image = Image.FromStream(ms);
                                // Image.FromStream moved the position, and SaveImage hashes from
                                // the current position, so it must be reset first.
                                ms.Position = 0;

                                filename = img.Key.Substring(4, img.Key.LastIndexOf("@", StringComparison.Ordinal) - 4);
                                fileId = SaveImage(ms);
                                if (textType == TextType.Undefined)
                                {
                                    DB.ExecuteNonQuery("INSERT INTO htblattachements(noteid,fileid,contentid,mediatype,filename) VALUES (@noteid, @fileid,@contentid,@mediatype,@filename)",
                                        DB.NewDBParameter("@noteid", itemID),
                                        DB.NewDBParameter("@fileid", fileId),
                                        DB.NewDBParameter("@contentid", fileId + "." + fileId + img.Key.Substring(4 + filename.Length)), //+ 4 for cid:@
                                        DB.NewDBParameter("@mediatype", General.GetImageContentType(image)),
                                        DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                                else if (textType == TextType.EmailTemplate)
                                {
                                    DB.ExecuteDataset("INSERT INTO htblemailtemplatesattachements(templateid,fileid,contentid,mediatype,filename) VALUES(@templateid,@fileid,@contentid,@mediatype,@filename)",
                                        DB.NewDBParameter("@templateid", itemID),
                                        DB.NewDBParameter("@fileid", fileId),
                                        DB.NewDBParameter("@contentid", fileId + "." + fileId + img.Key.Substring(4 + filename.Length)),
                                        DB.NewDBParameter("@mediatype", General.GetImageContentType(image)),
                                        DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                                else if (textType == TextType.Knowledgebase)
                                {
                                    DB.ExecuteDataset("INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)",
                                        DB.NewDBParameter("@kbid", itemID),
                                        DB.NewDBParameter("@fileid", fileId),
                                        DB.NewDBParameter("@contentid", fileId + "." + fileId + img.Key.Substring(4 + filename.Length)),
                                        DB.NewDBParameter("@mediatype", General.GetImageContentType(image)),
                                        DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                                else
                                {
                                    // Remaining types are footers; a global footer row gets a NULL
                                    // userid, matching the DELETE and lookups in
                                    // ParseImagesInText.
                                    DB.ExecuteDataset("INSERT INTO htblfooterattachements(userid,fileid,contentid,mediatype,filename) VALUES(@userid,@fileid,@contentid,@mediatype,@filename)",
                                        DB.NewDBParameter("@userid", (textType == TextType.GlobalFooter ? DBNull.Value : itemID)),
                                        DB.NewDBParameter("@fileid", fileId),
                                        DB.NewDBParameter("@contentid", fileId + "." + fileId + img.Key.Substring(4 + filename.Length)),
                                        DB.NewDBParameter("@mediatype", General.GetImageContentType(image)),
                                        DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }

                                // The returned value carries the same content id that was just
                                // stored, so text rewritten with it resolves to that row.
                                parsed.Add(img.Key, "cid:" + fileId + "." + fileId + img.Key.Substring(4 + filename.Length));
                            }
                            finally
                            {
                                ms.Dispose();
                            }
                        }
                    }
                }
            }

            // Uploaded files, inline data, template files and files from other notes are only
            // stored for notes and KB articles.
            if (textType == TextType.Undefined || textType == TextType.Knowledgebase)
            {
                if (attachmentsList.ContainsKey(TextAttachments.FileCollection))
                {
                    HttpFileCollection listcol = (HttpFileCollection)attachmentsList[TextAttachments.FileCollection];
                    for (int i = 0; i < listcol.Count; i++)
                    {
                        // The uploaded stream is disposed after each file whether or not it had a
                        // name.
                        Stream ms = listcol[i].InputStream;
                        try
                        {
                            if (listcol[i].FileName != "")
                            {
                                // Keeps only the text after the last backslash, so "C:\docs\a.pdf"
                                // is stored as "a.pdf".
                                filename = (listcol[i].FileName.IndexOf('\\') > -1 ? listcol[i].FileName.Substring(listcol[i].FileName.LastIndexOf('\\') + 1) : listcol[i].FileName);
                                fileId = SaveImage(ms);
                                if (textType == TextType.Knowledgebase)
                                {
                                    DB.ExecuteDataset("INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)"
                                        , DB.NewDBParameter("@kbid", itemID)
                                        , DB.NewDBParameter("@fileid", fileId)
                                        , DB.NewDBParameter("@contentid", (filename.Length > 50 ? filename.Substring(0, 50) : filename) + "@" + fileId + "." + fileId)
                                        , DB.NewDBParameter("@mediatype", listcol[i].ContentType)
                                        , DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                                else
                                {
                                    DB.ExecuteDataset("INSERT INTO htblattachements(noteid,fileid, mediatype, filename, contentid) VALUES(@noteid,@fileid,@mediatype,@filename,@contentid)"
                                        , DB.NewDBParameter("@noteid", itemID)
                                        , DB.NewDBParameter("@fileid", fileId)
                                        , DB.NewDBParameter("@contentid", DBNull.Value)
                                        , DB.NewDBParameter("@mediatype", listcol[i].ContentType)
                                        , DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                            }
                        }
                        finally
                        {
                            if (ms != null)
                            {
                                ms.Dispose();
                            }
                        }
                    }
                }

                if (attachmentsList.ContainsKey(TextAttachments.Inline))
                {
                    // The Inline value is a count; fields inlineattachment1 to inlineattachmentN
                    // are read, and missing ones are skipped.
                    int iimgs = (int)attachmentsList[TextAttachments.Inline];

                    for (int i = 1; i <= iimgs; i++)
                    {
                        // A field counts only when "base64" appears after its first character; the
                        // payload starts 7 characters after it, after "base64,". Invalid base64
                        // throws out of the method.
                        int locbase64 = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64", StringComparison.InvariantCulture);
                        if (context.Request["inlineattachment" + i] != null && locbase64 > 0)
                        {
                            MemoryStream inpstr = new MemoryStream(Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(locbase64 + 7)));
                            try
                            {
                                filename = context.Request["inlineattachmentname" + i];
                                fileId = SaveImage(inpstr);
                                // The media type lies between "data:" and the ';' before
                                // "base64,". Example: "data:image/png;base64,..." has "base64," at
                                // 15, so 9 characters from 5 give "image/png"; "base64," before
                                // position 8 gives application/octet-stream.
                                string contenttype = (context.Request["inlineattachment" + i].IndexOf("base64,", StringComparison.InvariantCulture) < 8 ? "application/octet-stream" : context.Request["inlineattachment" + i].Substring(5, context.Request["inlineattachment" + i].IndexOf("base64,", StringComparison.InvariantCulture) - 6));

                                // Example cid info: image/png;2.png@2

                                if (textType == TextType.Knowledgebase)
                                {
                                    DB.ExecuteDataset("INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)"
                                        , DB.NewDBParameter("@kbid", itemID)
                                        , DB.NewDBParameter("@fileid", fileId)
                                        , DB.NewDBParameter("@contentid", (filename.Length > 256 ? filename.Substring(0, 256) : filename) + "@" + fileId + "." + fileId)
                                        , DB.NewDBParameter("@mediatype", contenttype)
                                        , DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                                else
                                {
                                    DB.ExecuteDataset("INSERT INTO htblattachements(noteid, fileid, mediatype, filename, contentid) VALUES (@noteid,@fileid,@mediatype,@filename,@contentid)"
                                        , DB.NewDBParameter("@noteid", itemID)
                                        , DB.NewDBParameter("@fileid", fileId)
                                        , DB.NewDBParameter("@contentid", DBNull.Value)
                                        , DB.NewDBParameter("@mediatype", contenttype)
                                        , DB.NewDBParameter("@filename", filename.Length > 256 ? filename.Substring(0, 256) : filename));
                                }
                            }
                            finally
                            {
                                inpstr.Dispose();
                            }
                        }
                    }
                }

                if (attachmentsList.ContainsKey(TextAttachments.Template))
                {
                    // The Template value is a count of templateattachmentN fields, each naming a
                    // file in the template folder.
                    int atts = (int)attachmentsList[TextAttachments.Template];

                    for (int i = 1; i <= atts; i++)
                    {
                        if (context.Request["templateattachment" + i] != null)
                        {
                            // Names that resolve outside the template folder, for example through
                            // "..", are skipped without an error.
                            string templatePath = FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles) + context.Request["templateattachment" + i];
                            if (!IsWithinFolder(FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles), templatePath))
                            {
                                continue;
                            }

                            FileStream temp = new FileStream(templatePath, FileMode.Open, FileAccess.Read);
                            try
                            {
                                // Everything up to the first underscore is dropped, so
                                // "12_report.pdf" is stored as "report.pdf".
                                string fname = context.Request["templateattachment" + i].Substring(context.Request["templateattachment" + i].IndexOf("_") + 1);
                                // Opening a file that no longer exists throws out of the method
                                // before this point.
                                fileId = SaveImage(temp);

                                var contenttype = "application/octet-stream";
                                try
                                {
                                    // The media type is read from the Windows registry entry for
                                    // the file extension; a missing key or value leaves
                                    // application/octet-stream.
                                    contenttype = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles) + context.Request["templateattachment" + i])).GetValue("Content Type").ToString();
                                }
                                catch { }

                                DB.ExecuteDataset("INSERT INTO htblattachements(noteid, fileid, mediatype, filename, contentid) VALUES(@noteid,@fileid,@mediatype,@filename,@contentid)"
                                    , DB.NewDBParameter("@noteid", itemID)
                                    , DB.NewDBParameter("@fileid", fileId)
                                    , DB.NewDBParameter("@contentid", DBNull.Value)
                                    , DB.NewDBParameter("@mediatype", contenttype)
                                    , DB.NewDBParameter("@filename", fname.Length > 256 ? fname.Substring(0, 256) : fname));
                            }
                            finally
                            {
                                temp.Dispose();
                            }
                        }
                    }
                }

                if (attachmentsList.ContainsKey(TextAttachments.FromOtherNote))
                {
                    // Each entry maps a key from ParseImagesFromOtherNotes to a file uid; the file
                    // is linked again rather than copied.
                    int itemid = itemID;
                    foreach (KeyValuePair<string, string> img in (Dictionary<string, string>)attachmentsList[TextAttachments.FromOtherNote])
                    {
                        // The first attachment row of that file supplies the file id, media type
                        // and name.
                        var dt = DB.ExecuteDataset("SELECT TOP 1 htblfiles.fileid, htblattachements.mediatype, htblattachements.filename FROM htblfiles INNER JOIN htblattachements ON htblattachements.fileid = htblfiles.fileid" +
                            " WHERE htblfiles.uid = @p1", DB.NewDBParameter("@p1", img.Value));

                        try
                        {
                            // A uid with no attachment row makes Rows[0] throw; the catch logs it
                            // and that key is left out of the result, so its cid in the text stays
                            // unresolved.
                            if (textType == TextType.Knowledgebase)
                                DB.ExecuteDataset("INSERT INTO htblknowledgebaseattachments(kbid,fileid,contentid,mediatype,filename) VALUES(@kbid,@fileid,@contentid,@mediatype,@filename)",
                                    DB.NewDBParameter("@kbid", itemID), DB.NewDBParameter("@fileid", dt.Rows[0]["fileid"]),
                                    DB.NewDBParameter("@contentid", dt.Rows[0]["fileid"] + "." + dt.Rows[0]["fileid"] + img.Key.Substring(4 + img.Key.Substring(4, img.Key.IndexOf("@") - 4).Length)), DB.NewDBParameter("@mediatype", dt.Rows[0]["mediatype"]), DB.NewDBParameter("@filename", dt.Rows[0]["filename"]));
                            else
                                DB.ExecuteNonQuery("INSERT INTO htblattachements(noteid,fileid,mediatype,filename,contentid) VALUES(@noteid,@fileid,@mediatype,@filename,@contentid)",
                                    DB.NewDBParameter("@noteid", itemid), DB.NewDBParameter("@fileid", dt.Rows[0]["fileid"]),
                                    DB.NewDBParameter("@contentid", dt.Rows[0]["fileid"] + "." + dt.Rows[0]["fileid"] + img.Key.Substring(4 + img.Key.Substring(4, img.Key.IndexOf("@") - 4).Length)), DB.NewDBParameter("@mediatype", dt.Rows[0]["mediatype"]), DB.NewDBParameter("@filename", dt.Rows[0]["filename"]));

                            parsed.Add(img.Key, "cid:" + dt.Rows[0]["fileid"] + "." + dt.Rows[0]["fileid"] + img.Key.Substring(4 + img.Key.Substring(4, img.Key.IndexOf("@") - 4).Length));
                        }
                        catch (Exception e2)
                        {
                            ErrorLogging.LogToFile(e2, "Image from other note");
                        }
                    }
                }
            }
            else if (textType == TextType.Template)
            {
                // In this branch the condition always holds, so destdir is the template folder.
                var destdir = textType == TextType.Template ? FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles) : FolderMethods.GetPath(LSFolder.KbFiles);

                if (attachmentsList.ContainsKey(TextAttachments.FileCollection))
                {
                    HttpFileCollection listcol = (HttpFileCollection)attachmentsList[TextAttachments.FileCollection];
                    for (int i = 0; i < listcol.Count; i++)
                    {
                        if (listcol[i].FileName != "")
                        {
                            filename = (listcol[i].FileName.IndexOf('\\') > -1 ? listcol[i].FileName.Substring(listcol[i].FileName.LastIndexOf('\\') + 1) : listcol[i].FileName);

                            // Files are named "itemID_filename", matching how template attachments
                            // are stripped back to their name at the first underscore.
                            var destname = itemID + "_" + filename;

                            if (textType == TextType.Template)
                            {
                                listcol[i].SaveAs(context.Server.MapPath("~/helpdesk/") + General.PathCombine("templatefiles", new string[] { destname }));
                            }
                        }
                    }
                }

                if (attachmentsList.ContainsKey(TextAttachments.Inline))
                {
                    int iimgs = (int)attachmentsList[TextAttachments.Inline];

                    for (int i = 1; i <= iimgs; i++)
                    {
                        int locbase64 = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64", StringComparison.InvariantCulture);

                        if (context.Request["inlineattachment" + i] != null && locbase64 > 0)
                        {
                            // Decoding happens before the try block, so invalid base64 throws out
                            // of the method.
                            byte[] bytes = Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(locbase64 + 7));
                            var destname = itemID + "_" + context.Request["inlineattachmentname" + i];

                            try
                            {
                                if (IsWithinFolder(destdir, destdir + destname))
                                {
                                    // CreateNew throws when the file already exists; the empty
                                    // catch then keeps the existing file and moves on.
                                    using (FileStream stream = new FileStream(destdir + destname, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                                    {
                                        stream.Write(bytes, 0, bytes.Length);
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }

            return parsed;
        }

        /// <summary>
        /// Stores a file once per content and returns its htblfiles id. The stream is hashed with
        /// SHA-1 into a lowercase hex string; an existing row with that hash supplies the uid and
        /// file id, otherwise a new GUID is used. The file is written to the helpdesk files folder
        /// under its uid if missing, and a row is inserted only for new content. Example: uploading
        /// the same bytes twice returns the first file id and writes nothing the second time.
        /// </summary>
        internal static int SaveImage(Stream stream)
        {
            var guid = System.Guid.NewGuid().ToString();
            StringBuilder sb = new StringBuilder();
            // ComputeHash reads from the current position to the end, so callers must pass a
            // stream positioned at its start.
            using (SHA1CryptoServiceProvider hash = new SHA1CryptoServiceProvider())
            {
                foreach (byte b in hash.ComputeHash(stream))
                {
                    sb.Append(b.ToString("x2").ToLower());
                }
            }
            var fileId = -1;
            DataTable dtValues = DB.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", DB.NewDBParameter("@bithash", sb.ToString()));
            if (dtValues.Rows.Count != 0)
            {
                guid = dtValues.Rows[0]["uid"].ToString();
                fileId = int.Parse(dtValues.Rows[0]["fileid"].ToString());
            }

            // An existing file with this uid is not rewritten.
            if (!File.Exists(FolderMethods.GetPath(LSFolder.HelpdeskFiles) + guid))
            {
                try
                {
                    byte[] bytes;
                    using (MemoryStream mss = new MemoryStream())
                    {
                        // The stream must support seeking and Length, since it is rewound and read
                        // in full after hashing.
                        stream.Position = 0;
                        bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, (int)stream.Length);
                        mss.Write(bytes, 0, (int)stream.Length);
                        using (FileStream fs = new FileStream(FolderMethods.GetPath(LSFolder.HelpdeskFiles) + guid, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                        {
                            fs.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (Exception e2)
                {
                    ErrorLogging.LogToFile(e2, "Error creating file in helpdesk folder: " + e2.Message);
                }
            }

            // The row is inserted even when writing the file failed, since that failure is only
            // logged.
            if (fileId == -1)
                DB.ExecuteInsert("INSERT INTO htblfiles(uid, bithash, uploaded) VALUES(@uid, @bithash, GETDATE())", out fileId, DB.NewDBParameter("@uid", guid), DB.NewDBParameter("@bithash", sb.ToString()));

            return fileId;
        }

        /// <summary>
        /// A regex way to replace absolute kbfiles urls with contentid
        /// </summary>
        internal static string ReplaceKbFilesUrlWithContentId(string kbMessage)
        {
            // Turns src values that point into kbfiles, with or without a path ending in
            // /Knowledgebase, into "cid:" plus the file name. Example:
            // src="../Knowledgebase/kbfiles/5_a.png" becomes src="cid:5_a.png".
            return Regex.Replace(kbMessage, @"src=""([^<]*\/Knowledgebase)?\/?kbfiles\/", "src=\"cid:");
        }

        /// <summary>
        /// Convert inline images src (src starts with cid:) in Kb Articles db message from relative URL / Knowledgebase/kbfiles/1_file.png src to htmlfilename and htmlcid
        /// + bonus: find those left behind in kbfiles dir, embed in db and link in message by cid link
        /// </summary>
        internal static bool ConvertKbArticle(DataRow kbArticle, string kbFilesDir, string tblName)
        {
            // Moves the images of one KB article row from the kbfiles folder into stored files and
            // KB attachment rows, rewriting cid:file references to the stored content ids and
            // writing the message back to tblName. Returns true when at least one file was
            // processed.
            string filename, type, contentid;
            List<FileInfo> kbFiles = new List<FileInfo>();
            var imageFound = false; //and hence perform update?
            int fileId;

            //Ok: left behind those in dir, get ready for insertion
            DirectoryInfo di = new DirectoryInfo(kbFilesDir);
            // Every file whose name starts with the article id and an underscore is included,
            // referenced in the message or not.
            foreach (FileInfo fi in di.GetFiles(kbArticle["kbid"] + "_*"))
            {
                kbFiles.Add(fi);  //0_x.jpg
            }

            //Ok: replace to cid ... url for parser recognition
            kbArticle["message"] = ReplaceKbFilesUrlWithContentId(kbArticle["message"].ToString());

            //only filenames imports! Public not an option for embedded images
            foreach (XmlNode img in new HtmlParserSharp.SimpleHtmlParser().ParseString(kbArticle["message"].ToString()).GetElementsByTagName("img"))
            {
                if (img != null && img.Attributes != null)
                {
                    XmlAttribute attr = img.Attributes["src"];
                    // Only cid: sources for which the '@' pattern finds no match are taken as
                    // kbfiles names; after the regex rewrite these look like "5_a.png".
                    if (attr != null && !String.IsNullOrWhiteSpace(attr.Value) && (attr.Value.Contains("cid:") && !Regex.Match(attr.Value, @"@[0-9]*.[0-9]*").Success))
                    {
                        string fileName = attr.Value.Replace("cid:", "");
                        string fileLocation = kbFilesDir + fileName;
                        if (File.Exists(fileLocation))
                        {
                            // Check duplicates with what was already found on disk
                            if (!kbFiles.Any(x => x.Name == fileName))
                            {
                                try
                                {
                                    FileInfo fi = new FileInfo(fileLocation);
                                    kbFiles.Add(fi);  //0_x.jpg
                                }
                                catch (Exception ex)
                                {
                                    ErrorLogging.LogToFile(ex, "Error getting fileinfo of KB article image: " + ex.Message);
                                }
                            }
                        }
                    }
                }
            }

            //now get attachments
            if (kbFiles.Count > 0)
            {
                foreach (FileInfo kbFile in kbFiles)
                {
                    using (FileStream stream = new FileStream(kbFilesDir + kbFile.Name, FileMode.Open, FileAccess.Read))
                    {
                        // The name after the first underscore is stored, so "5_chart.png" becomes
                        // "chart.png".
                        filename = (kbFile.Name.Substring(kbFile.Name.IndexOf("_") + 1));

                        // SaveImage deduplicates by hash, so a file shared by several articles or
                        // language rows is stored once.
                        fileId = SaveImage(stream); //read stream

                        type = "application/octet-stream";
                        contentid = (filename.Length > 50 ? filename.Substring(0, 50) : filename) + "@" + fileId.ToString() + "." + fileId.ToString();
                        var fnameEntry = (filename.Length > 256 ? filename.Substring(0, 256) : filename); ;

                        //Try to figure out content type
                        try
                        {
                            // The media type comes from the registry entry for the extension,
                            // falling back to application/octet-stream.
                            type = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(kbFilesDir + kbFile.Name)).GetValue("Content Type").ToString();
                        }
                        catch { }

                        // An identical attachment row already present is not inserted again, so
                        // converting language rows of the same article adds no duplicates.
                        var dt = DB.ExecuteDataset("SELECT attachmentid FROM htblknowledgebaseattachments WHERE kbid=@kbid AND fileid=@fileid AND mediatype=@mediatype AND filename=@filename AND contentid=@contentid",
                            DB.NewDBParameter("@kbid", kbArticle["kbid"]),
                            DB.NewDBParameter("@fileid", fileId),
                            DB.NewDBParameter("@mediatype", type),
                            DB.NewDBParameter("@filename", fnameEntry),
                            DB.NewDBParameter("@contentid", contentid));

                        //If not found, insert
                        if (dt.Rows.Count == 0)
                        {
                            DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseattachments(kbid, fileid, mediatype, filename, contentid) VALUES(@kbid,@fileid,@mediatype,@filename,@contentid)",
                                DB.NewDBParameter("@kbid", kbArticle["kbid"]),
                                DB.NewDBParameter("@fileid", fileId),
                                DB.NewDBParameter("@mediatype", type),
                                DB.NewDBParameter("@filename", fnameEntry),
                                DB.NewDBParameter("@contentid", contentid));
                        }

                        //In any case alter message
                        kbArticle["message"] = kbArticle["message"].ToString().Replace("src=\"cid:" + kbFile.Name + "\"", "src=\"cid:" + contentid + "\"");

                        imageFound = true;
                    }
                }

                if (imageFound)
                {
                    // Language rows carry a language column, so their update is narrowed to that
                    // language; base articles are updated by kbid alone.
                    if (kbArticle.Table.Columns.Contains("language") && kbArticle["language"] != DBNull.Value)
                    {
                        DB.ExecuteNonQuery("UPDATE " + tblName + " SET message = @message WHERE kbid = @kbid AND language=@language",
                                DB.NewDBParameter("@message", kbArticle["message"]),
                                DB.NewDBParameter("@kbid", kbArticle["kbid"]),
                                DB.NewDBParameter("@language", kbArticle["language"]));
                    }
                    else
                    {
                        DB.ExecuteNonQuery("UPDATE " + tblName + " SET message = @message WHERE kbid = @kbid",
                                DB.NewDBParameter("@message", kbArticle["message"]),
                                DB.NewDBParameter("@kbid", kbArticle["kbid"]));
                    }
                }
            }

            return imageFound;
        }

        /// <summary>
        /// Convert inline images from copy paste of helpdesk attachments into a KB article into KB attachments referenced by cid
        /// http://localhost/helpdesk/HelpdeskActions.aspx?action=getattachement&amp;fileuid=f061df89d93e4813a497ce1d1353328b&amp;nid=700
        /// </summary>
        internal static bool ConvertEmbeddedImagesInHdtoKbArticles(DataRow dr, string tblName)
        {
            // Converts img sources in a KB message that point at helpdesk attachments (query with
            // fileuid and nid) into KB attachment rows referenced by cid, then writes the message
            // back to tblName. Any exception is logged and the current imageFound is returned,
            // with the message left unsaved if the failure came before the update.
            string filename; string fileContentType; string contentid; string fileUid; string noteId;
            var imageFound = false; //and hence perform update?

            try
            {
                // The message is parsed as HTML and each img element is examined on its own.
                foreach (XmlNode img in new HtmlParserSharp.SimpleHtmlParser().ParseString(dr["message"].ToString()).GetElementsByTagName("img"))
                {
                    if (img != null && img.Attributes != null)
                    {
                        XmlAttribute attr = img.Attributes["src"];
                        XmlAttribute attrAlt = img.Attributes["alt"];
                        if (attr != null)
                        {
                            // Only the part after the last '?' is treated as the query; fileuid
                            // and nid are read from it.
                            NameValueCollection nvc = System.Web.HttpUtility.ParseQueryString(attr.Value.Split('?').Last());
                            fileUid = nvc["fileuid"];
                            noteId = nvc["nid"];
                            contentid = "";
                            // Sources without a fileuid are skipped without logging.
                            if (!String.IsNullOrWhiteSpace(fileUid))
                            {
                                //Read identifier
                                DataTable dtAttachment = DB.ExecuteDataset("SELECT fileid FROM htblfiles WHERE uid = @fileuid", DB.NewDBParameter("@fileuid", fileUid));
                                if (dtAttachment.Rows.Count > 0)
                                {
                                    // At this point contentid holds the file id, which is combined
                                    // into the content id below; an unknown uid leaves it empty
                                    // and the image is skipped.
                                    contentid = dtAttachment.Rows[0]["fileid"].ToString();
                                }

                                //Determine filename, content type
                                filename = (attrAlt != null ? attrAlt.Value : fileUid + ".jpeg");
                                

                                // The name comes from the alt attribute or defaults to uid +
                                // ".jpeg", and its extension picks the media type.
                                if (filename.Contains("."))
                                {
                                    // Only bmp, gif, png and ico are told apart; every other
                                    // extension and names without a dot get image/jpeg.
                                    switch (filename.Split('.').Last().ToLowerInvariant())
                                    {
                                        case "bmp":
                                            fileContentType = "image/bmp";
                                            break;
                                        case "gif":
                                            fileContentType = "image/gif";
                                            break;
                                        case "png":
                                            fileContentType = "image/png";
                                            break;
                                        case "ico":
                                            fileContentType = "image/ico";
                                            break;
                                        default:
                                            fileContentType = "image/jpeg";
                                            break;
                                    }
                                }
                                else
                                {
                                    fileContentType = "image/jpeg";
                                }

                                // Every value must be present, including the note id, so only
                                // images that came from a helpdesk note are converted.
                                if (!String.IsNullOrWhiteSpace(dr["kbid"].ToString()) && !String.IsNullOrWhiteSpace(contentid) && !String.IsNullOrWhiteSpace(fileUid)
                                    && !String.IsNullOrWhiteSpace(fileContentType) && !String.IsNullOrWhiteSpace(filename)
                                     //Originates from HD ticket
                                    && !String.IsNullOrWhiteSpace(noteId))
                                {
                                    imageFound = true;
                                    //The following fields are needed for IncludedAttachments list in HD, it is not just message parsing use
                                    string cidheader = contentid + "." + contentid + "@" + (filename.Length > 50 ? filename.Substring(0, 50) : filename);
                                    filename = filename.Length > 256 ? filename.Substring(0, 256) : filename;


                                    //prevent duplicates
                                    var dt = DB.ExecuteDataset("SELECT attachmentid FROM htblknowledgebaseattachments WHERE kbid = @kbid AND fileid=@fileid AND mediatype=@mediatype AND filename=@filename AND contentid=@contentid",
                                            DB.NewDBParameter("@kbid", dr["kbid"]),
                                            DB.NewDBParameter("@fileid", contentid),
                                            DB.NewDBParameter("@mediatype", fileContentType),
                                            DB.NewDBParameter("@filename", filename),
                                            DB.NewDBParameter("@contentid", cidheader));

                                    //If not found, insert
                                    if (dt.Rows.Count == 0)
                                    {
                                        // Inserted only when the identical row is missing, so
                                        // running the conversion again adds no duplicate
                                        // attachments.
                                        DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseattachments(kbid, fileid, mediatype, filename, contentid) VALUES(@kbid,@fileid,@mediatype,@filename,@contentid)",
                                        DB.NewDBParameter("@kbid", dr["kbid"]),
                                        DB.NewDBParameter("@fileid", contentid),
                                        DB.NewDBParameter("@contentid", cidheader),
                                        DB.NewDBParameter("@mediatype", fileContentType),
                                        DB.NewDBParameter("@filename", filename));
                                    }

                                    // Matches the src in single or double quotes with any path
                                    // before /helpdesk/HelpdeskActions.aspx, but only in the &amp;
                                    // form with this exact uid and note id; other spellings stay
                                    // unchanged.
                                    string orig = "src=[\"']([^<]*\\/helpdesk\\/HelpdeskActions\\.aspx\\?action=getattachement&amp;fileuid=" + fileUid + "&amp;nid=" + noteId + ")[\"']";
                                    var newValue = "src=\"cid:" + cidheader + "\"";
                                    dr["message"] = Regex.Replace(dr["message"].ToString(), orig, newValue);
                                }
                            }
                        }
                        else
                        {
                            // An img without src is logged and the loop continues.
                            ErrorLogging.WriteToLog("Error on KB img conversion from HD ticket - [KBID]:" + dr["kbid"] + " - Fail on src, img tag: " + img.InnerXml);
                        }
                    }
                    else
                    {
                        ErrorLogging.WriteToLog("Error on KB img conversion from HD ticket - [KBID]:" + dr["kbid"] + " - Fail on img is null.");
                    }
                }

                // The message is saved only when at least one image was converted.
                if (imageFound)
                {
                    if (dr.Table.Columns.Contains("language") && dr["language"] != DBNull.Value)
                    {
                        DB.ExecuteNonQuery("UPDATE " + tblName + " SET message = @updatedmsg WHERE kbid = @kbid AND language=@language", DB.NewDBParameter("@kbid", dr["kbid"]), DB.NewDBParameter("@updatedmsg", dr["message"]), DB.NewDBParameter("@language", dr["language"]));
                    }
                    else
                    {
                        DB.ExecuteNonQuery("UPDATE " + tblName + " SET message = @updatedmsg WHERE kbid = @kbid", DB.NewDBParameter("@kbid", dr["kbid"]), DB.NewDBParameter("@updatedmsg", dr["message"]));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error on KB img conversion from HD ticket: " + ex.Message);
            }

            return imageFound;
        }

        #region automatic conversions


        /// <summary>
        /// //see GlobalActions.ConvertKbArticle for inline IMG conversion function
        /// </summary>
        public static void KnowledgebaseFilesConversion()
        {
            // When a kbfiles folder exists under the application's Knowledgebase folder, converts
            // every KB article and, for each that changed, its language rows, then renames the
            // folder to a timestamped backup. After a successful rename the folder is gone, so
            // later calls do nothing.
            string tblName;

            HttpContext context = HttpContext.Current;
            // Doubled backslashes from joining the mapped root with the subfolder are collapsed to
            // single ones.
            string kbFilesDir = (context.Server.MapPath("~") + "\\Knowledgebase\\" + "kbfiles\\").Replace("\\\\", "\\");
            if (Directory.Exists(kbFilesDir))
            {
                tblName = "htblknowledgebase";


                //Find kb articles with images
                DataTable dtKbArticles = DB.ExecuteDataset("SELECT kbid, message FROM " + tblName);
                // Each article is converted on its own; tblName is passed through to the UPDATE.
                foreach (DataRow kbArticle in dtKbArticles.Rows)
                {
                    //Replace them with attachments, point to.
                    var refreshLang = ConvertKbArticle(kbArticle, kbFilesDir, tblName);
                    //repeat replacement for htblknowledgebaseLang

                    if (refreshLang)
                    {
                        // Language rows are only processed when the base article had images, and
                        // tblName is switched so their UPDATE goes to the language table.
                        tblName = "htblknowledgebaseLang";
                        DataTable dtKbArticlesLang = DB.ExecuteDataset("SELECT kbid, message, language FROM " + tblName + " WHERE kbid = @kbid",
                            DB.NewDBParameter("@kbid", kbArticle["kbid"])
                        );
                        foreach (DataRow kbArticleLang in dtKbArticlesLang.Rows)
                        {
                            ConvertKbArticle(kbArticleLang, kbFilesDir, tblName);
                        }
                        // Restored so the next base article is written to the main table.
                        tblName = "htblknowledgebase";
                    }
                }

                //Rename 
                try
                {
                    // The backup name is kbfilesbackup followed by a 14-digit timestamp; if the
                    // move fails it is logged and the folder stays, so the next call converts
                    // again.
                    Directory.Move(kbFilesDir, (context.Server.MapPath("~") + "\\Knowledgebase\\kbfilesbackup").Replace("\\\\", "\\") + System.DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "\\");
                }
                catch (Exception e2)
                {
                    ErrorLogging.LogToFile(e2, "Error moving the kbfiles dir to backup dir: " + e2.Message);
                }
            }
        }

        /// <summary>
        /// At the moment also the standard HD attachments are being parsed, not only inline, while the function name might imply otherwise
        /// </summary>
        public static void HelpdeskTicketsToKnowledgebaseEmbeddedImagesConversion()
        {
            // Converts helpdesk attachment images embedded in KB articles for every article whose
            // message contains an encoded attachment URL, then for that article's language rows
            // that contain one too.
            string tblName = "htblknowledgebase";
            // <img alt="" src="../../../helpdesk/HelpdeskActions.aspx?action=getattachement&amp;fileuid=25919c4b7a57488fb038ab00ad73de24&amp;nid=1544" />
            //Note Primary Keys are not used, so we use our own eventual single attachemnt anyway, order doesnt matter so just use kb with attachments
            DataTable dt = DB.ExecuteDataset("SELECT kbid, message FROM " + tblName + " WHERE message LIKE '%action=getattachement&amp;fileuid=%'");
            // The LIKE filter only finds messages with the &amp; form of the attachment URL, the
            // same form the replacement regex in ConvertEmbeddedImagesInHdtoKbArticles matches.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Returns true only when at least one image in the base article was converted.
                    var refreshLang = ConvertEmbeddedImagesInHdtoKbArticles(dr, tblName);
                    //repeat replacement for htblknowledgebaseLang
                    if (refreshLang)
                    {
                        // tblName is switched so that the language rows are written back to the
                        // language table.
                        tblName = "htblknowledgebaseLang";
                        DataTable dtKbArticlesLang = DB.ExecuteDataset("SELECT kbid, message, language FROM " + tblName + " WHERE message LIKE '%action=getattachement&amp;fileuid=%' AND kbid=@kbid",
                            DB.NewDBParameter("@kbid", dr["kbid"])
                        );

                        foreach (DataRow kbArticleLang in dtKbArticlesLang.Rows)
                        {
                            ConvertEmbeddedImagesInHdtoKbArticles(kbArticleLang, tblName);
                        }
                    }

                    // Reset after every article whatever happened, so the next base row is written
                    // to the main table.
                    tblName = "htblknowledgebase";
                }
            }
        }
        #endregion
        #endregion
    }
}
