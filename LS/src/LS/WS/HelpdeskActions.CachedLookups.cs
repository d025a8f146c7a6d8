/*
 * Builds HTML links for helpdesk clients and keeps per-ticket caches of assets, CC clients and
 * note counts in application state. Each cached getter locks on its own lock object in application
 * state and checks a dictionary keyed by ticket id. On a refresh request or a missing key it
 * queries the database, replaces that entry and returns the result. The lock objects and
 * dictionaries must already be in application state before any getter runs. ReviewShownFields
 * separately rewrites a caller's list of shown field ids according to the user's role and an
 * optional saved filter.
 */
using System.Web;
using LS.Controllers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        public static string MakeClientLink(int clientid, bool bold = false, string name = "")
        {
            // A client id missing from the client cache leaves c null, so the method returns an
            // empty string instead of a link.
            var c = ClientController.GetCachedClient(clientid)?.Clone();
            string clientLink = "";

            if (c != null)
            {
                // Only users with asset management permission get a navigable anchor; everyone
                // else gets a span that carries just the popup rel key.
                if (User.Current().IsInRole(Permission.AccessAssetManagement))      // If user have access to the asset management then the link will be for the details
                {
                    // The rel value tells the popup which record to load: "u||domain||username"
                    // for a domain user, or "hdu||clientid" for a helpdesk user.
                    if (!string.IsNullOrEmpty(c.Userdomain) && !string.IsNullOrEmpty(c.Username) && !(c.Userdomain == ".." && c.Username == "Unauthenticated"))          // If userdomain and username is ".." and Unauthenticated then its internal user. In that case we want the user details from htblhdusers.
                        clientLink = "<a style=\"color: #333333; " + (bold ? "font-weight: bold;" : "") + "\" class=\"popup clientname\" rel=\"u||" + HttpUtility.UrlEncode(c.Userdomain) + "||" + HttpUtility.UrlEncode(c.Username) + "\" href=\"" + General.PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(c.Username) + "&userdomain=" + HttpUtility.UrlEncode(c.Userdomain) + "\">" + (string.IsNullOrEmpty(name) ? HttpUtility.HtmlEncode(c.Name) : name) + "</a>";
                    else
                        clientLink = "<a style=\"color: #333333; " + (bold ? "font-weight: bold;" : "") + "\" href=\"" + General.PathPrefix() + "hduser.aspx?uid=" + c.ClientID + "\" class=\"popup clientname\" rel=\"hdu||" + c.ClientID + "\">" + (string.IsNullOrEmpty(name) ? HttpUtility.HtmlEncode(c.Name) : name) + "</a>";
                }
                else
                {
                    // This span is always bold, whatever the bold argument says. When name is
                    // empty it falls back to the HTML-encoded client name.
                    clientLink = "<span class=\"popup\" href=\"#\" rel=\"hdu||" + c.ClientID + "\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">" + (string.IsNullOrEmpty(name) ? HttpUtility.HtmlEncode(c.Name) : name) + "</span>";
                }
            }

            return clientLink;
        }



        #region Cached functions

        /// <summary>
        /// Holds a name and a time stamp, plus a flag for whether the entry is internal.
        /// </summary>
        public struct UserStamp
        {
            public string name;
            public DateTime time;
            public bool isinternal;

            public UserStamp(string name, DateTime time, object isinternal = null)
            {
                this.name = name;
                this.time = time;
                // A null isinternal becomes false. Any other value must be a boxed bool, or the
                // unboxing cast throws.
                this.isinternal = isinternal != null && (bool) isinternal;
            }
        }
        /// <summary>
        /// Each cached entry is a string array of AssetID, Assetname, AssetTypeIcon16 and
        /// AssetTypeIcon10, sorted by asset name. The list returned is the same instance stored in
        /// the cache.
        /// </summary>
        internal static List<string[]> GetTicketAssets(int ticketid, bool refresh = false)
        {
            HttpContext cw = HttpContext.Current;
            List<string[]> assets = new List<string[]>();

            // The lock serializes every read and rebuild of the shared dictionary across requests.
            // A null lock object would make lock throw ArgumentNullException.
            lock (cw.Application["lock_ticketAssets"])
            {
                if (refresh || !((Dictionary<int, List<string[]>>)cw.Application["ticketAssets"]).ContainsKey(ticketid))
                {

                    DataTable dt = DB.ExecuteDataset(@"SELECT htblticketasset.ticketid, htblticketasset.AssetID, tsysAssetTypes.AssetTypeIcon16, 
                                                                tsysAssetTypes.AssetTypeIcon10, tblAssets.Assetname FROM htblticketasset INNER JOIN 
                                                                tblAssets ON htblticketasset.assetid = tblAssets.AssetID INNER JOIN 
                                                                tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                                                                WHERE (htblticketasset.ticketid  = @tid) ORDER BY tblAssets.Assetname", true, DB.NewDBParameter("@tid", ticketid));
                    // The rows go into a new list, so the cache entry is only replaced once the
                    // query has fully completed.
                    List<string[]> tempassets = new List<string[]>();
                    foreach (DataRow r in dt.Rows)
                    {
                        tempassets.Add(new string[] { r["AssetID"].ToString(), r["Assetname"].ToString(), r["AssetTypeIcon16"].ToString(), r["AssetTypeIcon10"].ToString() });
                    }

                    // Dictionary.Add throws on an existing key, so a refresh must remove the old
                    // entry first.
                    if (((Dictionary<int, List<string[]>>)cw.Application["ticketAssets"]).ContainsKey(ticketid))
                        ((Dictionary<int, List<string[]>>)cw.Application["ticketAssets"]).Remove(ticketid);
                    ((Dictionary<int, List<string[]>>)cw.Application["ticketAssets"]).Add(ticketid, tempassets);
                }

                // This read happens inside the lock after any rebuild, so the key is guaranteed to
                // exist here.
                assets = ((Dictionary<int, List<string[]>>)cw.Application["ticketAssets"])[ticketid];
            }
            return assets;
        }
        /// <summary>
        /// Cached. Gets the cc clients that are added to the ticket, leaving out the client the ticket is from.
        /// </summary>
        public static List<Client> GetTicketCCusers(int ticketid, bool refresh = false)
        {
            HttpContext cw = HttpContext.Current;
            List<Client> ccclients = new List<Client>();

            lock (cw.Application["lock_ticketCCusers"])
            {
                if (refresh || !((Dictionary<int, List<Client>>)cw.Application["ticketCCusers"]).ContainsKey(ticketid))
                {
                    // If the ticket row does not exist, nothing is cached and an empty list is
                    // returned, so the next call queries again.
                    DataTable dt = DB.ExecuteDataset("SELECT fromuserid FROM htblticket WHERE ticketid = @tid", true, DB.NewDBParameter("@tid", ticketid));

                    if (dt.Rows.Count > 0)
                    {
                        int fromid = (int)dt.Rows[0]["fromuserid"];

                        foreach (DataRow r in DB.ExecuteDataset(@"SELECT htblticketuserrelation.userid FROM htblticketuserrelation INNER JOIN
                                                                htblusers ON htblusers.userid = htblticketuserrelation.userid WHERE 
                                                                htblticketuserrelation.ticketid = @tid ORDER BY htblusers.name", true, DB.NewDBParameter("@tid", ticketid)).Rows)
                        {
                            // The ticket's originator is left out, and so is any user id the
                            // client cache cannot resolve. The rest keep the query's order by user
                            // name.
                            if ((int)r["userid"] != fromid)
                            {
                                var c = ClientController.GetCachedClient((int)r["userid"]);
                                if (c != null)
                                {
                                    ccclients.Add(c);
                                }
                            }
                        }

                        // Remove-then-Add replaces the entry on a refresh without Add throwing on
                        // a duplicate key.
                        if (((Dictionary<int, List<Client>>)cw.Application["ticketCCusers"]).ContainsKey(ticketid))
                            ((Dictionary<int, List<Client>>)cw.Application["ticketCCusers"]).Remove(ticketid);
                        ((Dictionary<int, List<Client>>)cw.Application["ticketCCusers"]).Add(ticketid, ccclients);
                    }
                }
                else
                    ccclients = ((Dictionary<int, List<Client>>)cw.Application["ticketCCusers"])[ticketid];
            }
            return ccclients;
        }

        public static void ReviewShownFields(ref List<string> customfieldsshown, int filterid = 0)
        {
            // Non-agents always get a fixed list, whatever the caller passed in. Field "12" is
            // added only when the hdsetup row enables showpriority.
            if (!User.Current().IsAgent())
            {
                customfieldsshown.Clear();
                if ((bool)((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["showpriority"]) customfieldsshown.Add("12");
                customfieldsshown.Add("113");
                customfieldsshown.Add("124");

                customfieldsshown.Add("10");
                customfieldsshown.Add("11");
                customfieldsshown.Add("15");

                customfieldsshown.Add("16");
                customfieldsshown.Add("120");
                customfieldsshown.Add("119");
            }
            else if (customfieldsshown.Count == 0)
            {
                // An agent with an empty list and no filter (filterid of 0 or less) gets the
                // 11-entry default list.
                if (filterid < 1)
                {
                    customfieldsshown.Add("12");
                    customfieldsshown.Add("113");
                    customfieldsshown.Add("124");

                    customfieldsshown.Add("10");
                    customfieldsshown.Add("11");
                    customfieldsshown.Add("15");

                    customfieldsshown.Add("16");
                    customfieldsshown.Add("120");
                    customfieldsshown.Add("119");

                    customfieldsshown.Add("111");
                    customfieldsshown.Add("123");
                }
                else
                {
                    // The saved filter's shown-field items are appended in query order. A filter
                    // with no such rows leaves the list empty.
                    foreach (DataRow r in DB.ExecuteDataset("SELECT * FROM htblcustomticketfilteritems WHERE filterid = @filterid AND type = @type", DB.NewDBParameter("@filterid", filterid), DB.NewDBParameter("@type", FilterType.ShownCustomField)).Rows)
                    {
                        customfieldsshown.Add(r["itemid"].ToString());
                    }
                }
            }
            else
            {
                // An agent's non-empty list gets "124" unless it already has "124" or "117":
                // ["10","117"] stays as it is, while ["10"] becomes ["10","124"].
                if (!customfieldsshown.Contains("124") && !customfieldsshown.Contains("117"))
                    customfieldsshown.Add("124");
            }
        }

        /// <summary>
        /// Returns a map from note type to note count. A type with no notes is absent rather than
        /// zero, so callers must handle missing keys.
        /// </summary>
        public static Dictionary<int, int> GetTicketNotesCount(int ticketid, bool refresh = false)
        {
            HttpContext cw = HttpContext.Current;
            Dictionary<int, int> notes = new Dictionary<int, int>();
    
                lock (cw.Application["lock_ticketNotes"])
                {
                    // A ticket with no notes still caches an empty dictionary, so later calls skip
                    // the query until refresh is set.
                    if (refresh || !((Dictionary<int, Dictionary<int, int>>)cw.Application["ticketNotes"]).ContainsKey(ticketid))
                    {
                        foreach (DataRow r in DB.ExecuteDataset("SELECT htblnotes.notetype, COUNT(noteid) AS cnt FROM htblnotes WHERE ticketid = @tid GROUP BY htblnotes.notetype", true, DB.NewDBParameter("@tid", ticketid)).Rows)
                        {
                            // For example, two notes of type 1 and one of type 3 give {1:2, 3:1}.
                            notes.Add((int)r["notetype"], (int)r["cnt"]);
                        }

                        // As in the other getters, the old entry is removed so that Add does not
                        // throw when refresh rebuilds an existing ticket.
                        if (((Dictionary<int, Dictionary<int, int>>)cw.Application["ticketNotes"]).ContainsKey(ticketid))
                            ((Dictionary<int, Dictionary<int, int>>)cw.Application["ticketNotes"]).Remove(ticketid);
                        ((Dictionary<int, Dictionary<int, int>>)cw.Application["ticketNotes"]).Add(ticketid, notes);
                    }
                    else
                        notes = ((Dictionary<int, Dictionary<int, int>>)cw.Application["ticketNotes"])[ticketid];
                }
            
            return notes;
        }
        #endregion
    }
}
