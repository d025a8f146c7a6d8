/*
 * Keeps the ticket and knowledge-base Lucene indexes in step with the database, and builds the
 * row-by-row description of a ticket filter view. RefreshDataWork first calls BuildLuceneIndexes,
 * which creates any index folder that is missing. It then walks htblhistory rows still flagged
 * luceneadded = 0 in windows of 1001 histids, recomputes SLA data, enriches ticket rows through
 * MakeLuceneTable, hands them to TicketSearch and flags the window as indexed. The luceneadded
 * column is the state both passes share: a full rebuild resets it to 0 for all ticket history
 * first. GetCustomFilter reads the request, and GetCustomFilterInternal assembles an ordered list
 * of string arrays either from a saved filter or from a tab held per user under its TabsLock.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.Security;
using System.Net.Mail;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using HtmlAgilityPack;
using System.Web.SessionState;
using System.Web.Services;
using LS.Controllers;
using Microsoft.CSharp.RuntimeBinder;
using Lucene.Net.Index;
using Lucene.Net.Store;
namespace LS.WS
{
	public partial class HelpdeskActions
	{
        /*
		** RefreshData: Checks for new tickets to update cache and lucene search index
		*/
		private static void RefreshDataWork()
		{
            // The index build has its own try, so an exception there is logged and the incremental
            // pass below still runs.
            try
            {
                BuildLuceneIndexes();
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex,"");

            }
         

            // Get last handled ticket histid
            int minHistId;
			int diff;
			DataTable results = new DataTable();
            DataTable resultstime = new DataTable();
			DataTable resultsresolvedtime = new DataTable();
			DataTable minHistIdDs = new DataTable();

			try
			{
                // Removes the records returned by PopRecordsToDelete from the ticket index before
                // any new rows are added for this pass.
                TicketSearch.ClearLuceneIndexRecords(TicketSearch.PopRecordsToDelete().ToArray());

                // MIN over no matching rows yields one row holding DBNull, and DBNull.ToString()
                // is "", which is why the check below tests for an empty string as well as for a
                // row count.
                minHistIdDs = DB.ExecuteDataset("SELECT MIN(histid) FROM htblhistory " + 
												"WHERE luceneadded = 0 AND ticketid IS NOT NULL", new IDbDataParameter[]{});

                if (minHistIdDs.Rows.Count > 0 && minHistIdDs.Rows[0][0].ToString() != "") // not empty ds?
				{
                    minHistId = (int)minHistIdDs.Rows[0][0]; // get now minhistid
                    int maxHistId = (int)DB.ExecuteScalar("SELECT MAX(histid) FROM htblhistory " +
                                                    "WHERE luceneadded = 0 AND ticketid IS NOT NULL", new IDbDataParameter[] { });

                    // With windows of histid BETWEEN min AND min+1000 and a step of 1001, each
                    // histid falls into exactly one window. Example: min 5000 and max 7300 give
                    // the windows 5000–6000, 6001–7001 and 7002–7300 (diff shrinks to 298), and
                    // then min 8003 ends the loop.
                    diff = 1000; //1000ish records at the time

                    int control = 0;
                    while (minHistId < (maxHistId + 1))
                    {
                        // Shrinks the last window so that its upper bound is exactly maxHistId.
                        if ((minHistId + 1000) > maxHistId)
                        {
                            diff = (maxHistId - minHistId);
                        }
                        // Selects the tickets in this window that have no SLA name and no history
                        // row of type 29, then passes them to SetTicketsSLA with false.
                        resultstime = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department, GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved
                                                    FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblticket.ticketid NOT IN (SELECT ticketid FROM htblhistory WHERE typeid = 29) AND (htblticket.slaname IS NULL OR htblticket.slaname = '')",
                                                   DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));

                        // Selects tickets in the window that have an SLA name and resolvecalc <>
                        // 1, together with the earliest type-1 note by an agent who is not the
                        // ticket's requester. slaresolvedX falls back to slainitial when
                        // slaresolved is NULL. Unlike the other queries, this one does not filter
                        // on luceneadded.
                        resultsresolvedtime = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END AS slaresolvedX, htblticket.slabusiness, MIN(htblnotes.date) AS notedate
                                                    FROM htblticket INNER JOIN
                                                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblticket.fromuserid <> htblnotes.userid INNER JOIN
                                                        htblagents ON htblnotes.userid = htblagents.userid INNER JOIN
                                                        htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE        (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblticket.slaname <> '') AND (htblnotes.notetype = 1) AND (htblticket.resolvecalc <> 1)
                                                    GROUP BY htblticket.ticketid, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END, htblticket.slabusiness
                                                    ORDER BY htblticket.ticketid, notedate, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END, htblticket.slabusiness",
                                                   DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));

                        if (resultstime.Rows.Count > 0)
                        {
                            SetTicketsSLA(resultstime, false);
                        }

                        if (resultsresolvedtime.Rows.Count > 0)
                        {
                            SetSLAResolvetime(resultsresolvedtime);
                        }

                        int newhistid = 0;
                        // newhistid is the highest histid actually present in the window. It stays
                        // 0 if the scalar does not parse as an int.
                        int.TryParse(DB.ExecuteScalar("SELECT MAX(histid) FROM htblhistory WHERE histid BETWEEN @p1 AND @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)) }).ToString(), out newhistid);
                        // One row per ticket/team pair, with the client and the assigned agent
                        // (NULL agent columns when unassigned, agentid 0). Only unindexed history
                        // rows whose typeid is not in the listed set count. DISTINCT plus the join
                        // on htblticketteam means a ticket in two teams yields two rows.
                        results = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL
                                                AND htblhistory.typeid NOT IN (6, 7, 8, 10, 14, 15, 23, 26, 27, 28, 29, 38, 42, 43, 44, 47, 48, 49)  
                                                ORDER BY htblticket.ticketid",
                                             DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));
                        int count = results.Rows.Count;

                        if (results.Rows.Count > 0)
                        {
                            // MakeLuceneTable adds columns to results in place and returns the
                            // same table, so results must not have passed through it already.
                            TicketSearch.AddToLuceneIndex(MakeLuceneTable(results), false);
                        }

                        // Collects each fromuserid once per window, so a client with many tickets
                        // in the batch gets a single UpdateClient call.
                        List<int> intler = new List<int>();
                        foreach (DataRow rr in results.Rows)
                        {
                            if (!intler.Contains((int)rr["fromuserid"]))
                            {
                                intler.Add((int)rr["fromuserid"]);
                                
                                ClientController.UpdateClient((int)rr["fromuserid"]);
                            }
                        }

                        // Flags every history row in the window, including the excluded typeids,
                        // as indexed. When the window yields no ticket rows, nothing is flagged
                        // and those rows are scanned again on a later pass. The fallback upper
                        // bound is only used when newhistid stayed 0.
                        if (count > 0)
                        {
                            DB.ExecuteDataset("UPDATE htblhistory SET luceneadded = 1 WHERE histid BETWEEN @p1 AND @p2",
                                DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (newhistid == 0 ? minHistId + diff : newhistid)));
                        }


                        /* All done; clean up */
                        results.Dispose();
                        resultstime.Dispose();
                        resultsresolvedtime.Dispose();

                        // Steps past the inclusive upper bound min+1000.
                        minHistId += 1001; // increment


                        control++;
                        if (control > 25)
                        {
                            control = 0;
                        }

                    }
                }

                
            }
			catch (Exception ex)
			{
                ErrorLogging.LogToFile(ex, "");
			}
		}
        /// <summary>
        /// Turns ticket rows into index documents by adding eight string columns to the given table
        /// and filling them with one set of queries per ticket row. It also calls several
        /// per-ticket cache routines along the way. It mutates and returns the same DataTable, so
        /// adding columns that already exist would throw DuplicateNameException.
        /// </summary>
        private static DataTable MakeLuceneTable(DataTable temp)
        {
            temp.Columns.Add("note1", typeof(string));
            temp.Columns.Add("note2", typeof(string));
            temp.Columns.Add("note3", typeof(string));
            temp.Columns.Add("subscribers", typeof(string));
            temp.Columns.Add("notemakers", typeof(string));
            temp.Columns.Add("ccusers", typeof(string));
            temp.Columns.Add("subscribersdata", typeof(string));
            temp.Columns.Add("userrelations", typeof(string));

            foreach (DataRow rrddrr in temp.Rows)
            {
                int ticketidpar = int.Parse(rrddrr["ticketid"].ToString());
                // Notes from userid -1 are left out. Ordering by notetype, then date, keeps each
                // concatenated note field in chronological order.
                DataTable notes_query = DB.ExecuteDataset(@"SELECT note, notetype FROM htblnotes WHERE ticketid = @ticketid AND userid <> -1 ORDER BY notetype ASC, date ASC",
                    DB.NewDBParameter("@ticketid", ticketidpar));
                string notetype0 = "";
                string notetype1 = "";
                string notetype2 = "";
                foreach (DataRow rr in notes_query.Rows)
                {
                    // The non-greedy "<.*?>" replaces each HTML tag with a space, and every note
                    // starts with a newline. Example: "<p>Hi</p>" becomes newline + " Hi ".
                    string note = Environment.NewLine + Regex.Replace(rr["note"].ToString(), "<.*?>", " "); //remove tags 
                    // Note type 1 goes to note1, type 2 goes to note2, and every other type,
                    // including NULL, goes to note3.
                    switch (rr["notetype"].ToString())
                    {
                        case "1":
                            notetype0 += note;
                            break;
                        case "2":
                            notetype1 += note;
                            break;
                        default:
                            notetype2 += note;
                            break;
                    }
                }
                rrddrr["note1"] = notetype0;
                rrddrr["note2"] = notetype1;
                rrddrr["note3"] = notetype2;


                //ticketsubscribes
                DataTable subscribers =
                        DB.ExecuteDataset(
                            @"SELECT DISTINCT htblticketsubscribers.agentid, htblusers.name, htblusers.email FROM htblticketsubscribers INNER JOIN
                                                          htblagents ON htblticketsubscribers.agentid = htblagents.agentid INNER JOIN
                                                          htblusers ON htblagents.userid = htblusers.userid WHERE htblticketsubscribers.ticketid = @p1",
                            DB.NewDBParameter("@p1", ticketidpar));


                // The id lists are wrapped as x-delimited strings: subscriber agent ids 3 and 7
                // give "x3x7x". Each id is then enclosed by x on both sides, so an exact id can be
                // matched as a substring. With no subscribers the value is "x".
                string dsubscribe = "x";
                string dsubscribedata = "";
                foreach (DataRow rrrrrrrr in subscribers.Rows)
                {
                    dsubscribe += rrrrrrrr[0] + "x";
                    dsubscribedata += rrrrrrrr["name"].ToString() + rrrrrrrr["email"].ToString();
                }
                rrddrr["subscribers"] = dsubscribe;
                rrddrr["subscribersdata"] = dsubscribedata;
                // The SQL already maps a NULL agentid to 0; this guards against an empty value
                // reaching the index.
                if (rrddrr["agentid"].ToString() == "") rrddrr["agentid"] = 0;


                // Collects every note author for the ticket, including userid -1, in the same
                // "x…x" form, for example "x12x40x".
                DataTable defaultnote = DB.ExecuteDataset("SELECT DISTINCT userid FROM htblnotes WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketidpar));
                string ddefaultnote = "x";
                foreach (DataRow rrrrrrq in defaultnote.Rows)
                {
                    ddefaultnote += rrrrrrq[0] + "x";
                }
                rrddrr["notemakers"] = ddefaultnote;

                // Called with true and false for its side effects; the return value is discarded.
                GetTicketMozaiek(ticketidpar, true, false);

                // Only a ticket that already has custom fields in the cache gets its cache entry
                // updated, so the cache is not populated for the rest.
                if (GetTicketCustomFieldsFromCache(ticketidpar) != null)
                {
                    UpdateTicketCustomFieldCache(ticketidpar);
                }


                // cc users
                DataTable ccuser =
                DB.ExecuteDataset(
                    @"SELECT DISTINCT htblusers.userid, htblusers.name, htblusers.email FROM htblticketuserrelation INNER JOIN 
                                                        htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @p1",
                    DB.NewDBParameter("@p1", ticketidpar));

                string awolie = "";
                foreach (DataRow rrrrrsss in ccuser.Rows)
                {
                    awolie += rrrrrsss["name"] + rrrrrsss["email"].ToString();
                }
                rrddrr["ccusers"] = awolie;


                //Add userrelation userids
                string userels = "";
                // Each related user id is enclosed separately, so ids 5 and 9 give "x5xx9x". An
                // empty string means no relations.
                foreach (DataRow rrrrrdq in ccuser.Rows)
                {
                    userels += "x" + rrrrrdq["userid"] + "x";
                }
                rrddrr["userrelations"] = userels;

                // Called with true for its side effect per ticket; the count is not used here.
                GetTicketNotesCount(ticketidpar, true);
            }
            // The same instance that was passed in, now carrying the extra columns.
            return temp;
        }


        /// <summary>
        /// Creates whichever of the two index folders under App_Data does not exist yet. The KB
        /// index is built from the cloned cached articles. The ticket index is built by replaying
        /// all ticket history in the same windows as RefreshDataWork. Existing indexes are left
        /// untouched.
        /// </summary>
        private static void BuildLuceneIndexes()
		{
			// If the index doesn't exist, build it
			if (!DirectoryReader.IndexExists(new SimpleFSDirectory(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "App_Data/kbs_index"))))
			{
				// The true flag is passed only on this creation path.
				KBSearch.AddToLuceneIndex(KBArticleController.GetClonedCachedArticles(), true);
			}

            if (!DirectoryReader.IndexExists(new SimpleFSDirectory(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory +
				"App_Data/tickets_index"))))
			{
				int minHistId = 0;
				DataTable results = new DataTable();

                DataTable resultstime = new DataTable();
                DataTable resultsresolvedtime = new DataTable();
				DataTable minHistIdDs = new DataTable();
				int diff;
				bool isfirst = false;

                //reset
                DB.ExecuteNonQuery("UPDATE htblhistory SET luceneadded = 0 WHERE ticketid IS NOT NULL", new IDbDataParameter[] { });
                 
				// All ticket history has just been reset to luceneadded = 0, so this MIN is the
				// lowest ticket histid overall.
				minHistIdDs = DB.ExecuteDataset("SELECT MIN(histid) FROM htblhistory " + 
					"WHERE luceneadded = 0 AND ticketid IS NOT NULL", new IDbDataParameter[]{});

                // The full build runs only when htblticket has at least one row and there is
                // unindexed ticket history; otherwise the else branch runs.
                if (DB.ExecuteDataset("SELECT TOP 1 htblticket.ticketid FROM htblticket", new IDbDataParameter[] { }).Rows.Count > 0 && minHistIdDs.Rows.Count > 0 && minHistIdDs.Rows[0][0].ToString() != "") // not empty ds?
				{
					minHistId = (int)minHistIdDs.Rows[0][0]; // get now minhistid
                    int maxHistId = (int)DB.ExecuteScalar("SELECT MAX(histid) FROM htblhistory " +
                                                    "WHERE luceneadded = 0 AND ticketid IS NOT NULL", new IDbDataParameter[] { });

					// Same windowing as in RefreshDataWork: BETWEEN min AND min+1000, a step of
					// 1001, and a shrunk last window.
					diff = 1000; //1000ish records at the time

					int control = 0;
					while (minHistId < (maxHistId + 1))
					{

						if ((minHistId + 1000) > maxHistId)
						{
							diff = (maxHistId - minHistId);
						}

						resultstime = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department, GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved
                                                    FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblticket.ticketid NOT IN (SELECT ticketid FROM htblhistory WHERE typeid = 29) AND (htblticket.slaname IS NULL OR htblticket.slaname = '')",
                                                                        DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));

                        resultsresolvedtime = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END AS slaresolvedX, htblticket.slabusiness, MIN(htblnotes.date) AS notedate
                                                    FROM htblticket INNER JOIN
                                                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblticket.fromuserid <> htblnotes.userid INNER JOIN
                                                        htblagents ON htblnotes.userid = htblagents.userid INNER JOIN
                                                        htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE        (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblticket.slaname <> '') AND (htblnotes.notetype = 1) AND (htblticket.resolvecalc <> 1)
                                                    GROUP BY htblticket.ticketid, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END, htblticket.slabusiness
                                                    ORDER BY htblticket.ticketid, notedate, CASE WHEN htblticket.slaresolved IS NULL THEN htblticket.slainitial ELSE htblticket.slaresolved END, htblticket.slabusiness",
                                                   DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));

                        if (resultstime.Rows.Count > 0)
                        {
                            SetTicketsSLA(resultstime, false);
                        }

                        if (resultsresolvedtime.Rows.Count > 0)
                        {
                            SetSLAResolvetime(resultsresolvedtime);
                        }
                        int newhistid = 0;
                        // When count > 0, the window holds at least one history row, so newhistid
                        // is a real histid and the update below has a valid upper bound.
                        int.TryParse(DB.ExecuteScalar("SELECT MAX(histid) FROM htblhistory WHERE histid BETWEEN @p1 AND @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)) }).ToString(), out newhistid);
                        // Same ticket-row query as the incremental pass. Unlike that pass, this
                        // build does not call ClientController.UpdateClient.
                        results = DB.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL
                                                AND htblhistory.typeid NOT IN (6, 7, 8, 10, 14, 15, 23, 26, 27, 28, 29, 38, 42, 43, 44, 47, 48, 49)
                                                ORDER BY htblticket.ticketid",
                                                     DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", (minHistId + diff)));
						int count = results.Rows.Count;

						if (results.Rows.Count > 0)
						{
                            // Passes true only while isfirst is still false, which is only during
                            // the first loop pass. If that first window has no rows, every call
                            // passes false.
                            TicketSearch.AddToLuceneIndex(MakeLuceneTable(results), isfirst ? false : true); //if first
						}

						// The flag upper bound is newhistid, with no fallback, since count > 0
						// implies it was found.
						if (count > 0)
						{
							DB.ExecuteDataset("UPDATE htblhistory SET luceneadded = 1 WHERE histid BETWEEN @p1 AND @p2",
                                DB.NewDBParameter("@p1", minHistId), DB.NewDBParameter("@p2", newhistid));
						}

						/* All done; clean up */
						results.Dispose();
						resultstime.Dispose();
						resultsresolvedtime.Dispose();

						// Set after each pass, whether or not rows were added.
						isfirst = true;
						minHistId += 1001; // increment

						control++;
						if (control > 25)
						{
							control = 0;
						}
					}
				}
				else
				{
                    //geen waarden
                    DataTable temp1 = new DataTable();
                    // With no tickets or no history, an empty table is still handed to
                    // AddToLuceneIndex with true, so the index call happens even with nothing to
                    // add.
                    TicketSearch.AddToLuceneIndex(temp1, true);
                    temp1.Dispose();

				}
			}
		}


		/*
		** GetCustomFilter: Retrieves the tickets to be shown in the current view
		*/

		private static void GetCustomFilter()
		{
            // The request value "id" must parse as an int. A missing or non-numeric id throws
            // here, outside the try in GetCustomFilterInternal. Only istab == "1" selects the tab
            // source.
            HttpContext curc = HttpContext.Current;
            ((Page)HttpContext.Current.Handler).Response.Write(GetCustomFilterInternal(int.Parse(curc.Request["id"]), curc.Request["istab"] == "1").GetJson());
		}




        /// <summary>
        /// Returns a JsReturnObject whose AddedRows is an ordered list of string arrays. The first
        /// row holds the title, date from, date to and a details string. Then come per-level item
        /// rows, agents, clients, lock items, search text and included fields. When the filter is
        /// not found, a fixed default layout is returned instead. Any exception is logged and
        /// reported through Error and Emsg, with AddedRows left as far as it got.
        /// </summary>
        public static Exclude.JsReturnObject GetCustomFilterInternal(int filterid, bool istab)
        {
            HttpContext cur = HttpContext.Current;
            DataTable customfilterresult;
            DataTable customfilteritems;
            string details;
            Exclude.JsReturnObject returnData = new Exclude.JsReturnObject();
            try
            {
                object tablock = User.Current().TabsLock;
                bool tl = false;
                try
                {
                    // The ref overload sets tl only when the lock is really taken, so the finally
                    // exits only a lock that was entered.
                    Monitor.Enter(tablock, ref tl);
                    Dictionary<int, DataRow> currentTabs = User.Current().Tabs;
                    // For a tab, Clone copies only the schema. The row values are copied next, so
                    // the rest of the method works on a snapshot outside the lock. A filterid
                    // missing from Tabs throws KeyNotFoundException, which the outer catch
                    // reports.
                    customfilterresult = istab ? currentTabs[filterid].Table.Clone() : DB.ExecuteDataset("SELECT * FROM htblcustomticketfilters WHERE filterid=@p1", DB.NewDBParameter("@p1", filterid));
                    if (istab) // Copy row to customfilterresult
                    {
                        DataRow newrow = customfilterresult.NewRow();
                        newrow.ItemArray = currentTabs[filterid].ItemArray;
                        customfilterresult.Rows.Add(newrow);
                    }
                }
                finally
                {
                    if (tl)
                    {
                        Monitor.Exit(tablock);
                    }
                }

                // No saved row (or an empty tab) produces the default "All tickets" or "Ignored
                // tickets" layout of twelve rows: header, ten level rows and the field list.
                if (customfilterresult.Rows.Count == 0)
                {
                    string sort = User.Current().TicketsSort;
                    // The sort string is split into sort and order codes. With more than two
                    // characters, the first two are the sort code and the third is the order:
                    // "031" gives "03" and "1". Otherwise "21" gives "2" and "1". A sort shorter
                    // than two characters throws.
                    if (filterid == -1)
                    {
                        returnData.AddedRows.Add(new[] {"Ignored tickets", "", "",
								  "0000100," + (sort.Length > 2 ? sort.Substring(0, 2) : sort.Substring(0, 1)) +
								  "," + (sort.Length > 2 ? sort[2].ToString() : sort[1].ToString()) + ",100"}); // All tickets condition for ignored tickets
                    }
                    else
                    {
                        returnData.AddedRows.Add(new[] {"All tickets", "", "",
								  "0000000," + (sort.Length > 2 ? sort.Substring(0, 2) : sort.Substring(0, 1)) +
								  "," + (sort.Length > 2 ? sort[2].ToString() : sort[1].ToString()) + ",100"}); // All tickets condition
                    }

                    // In the default layout only the first level gets items, and only for filterid
                    // other than -1.
                    for (int i3 = 0; i3 < 10; i3++) // Add empty items for 10 levels
                    {
                        // All tickets --> add all, except closed
                        if (i3 == 0 && filterid != -1)
                        {
                            List<string> jsticketstates = new List<string>();
                            foreach (DataRow customfiltertickstat in DB.ExecuteDataset("SELECT ticketstateid FROM htblticketstates WHERE ticketstateid <> 1").Rows)
                            {
                                jsticketstates.Add(customfiltertickstat[0].ToString());
                            }
                            returnData.AddedRows.Add(jsticketstates.ToArray());
                        }
                        else
                        { returnData.AddedRows.Add(new string[] { }); }
                    }
                    // Each entry is "1" followed by the enum's decimal value, joined by "|".
                    // Priority leads only for agents or when the hdsetup showpriority flag is set,
                    // and State is appended only for agents.
                    returnData.AddedRows.Add(new[] { ((User.Current().IsAgent() || (bool)((DataTable)cur.Application["hdsetup"]).Rows[0]["showpriority"]) ? "1" + Enums.FilterType.Priority.ToString("D") + "|" : "") +
					"1" + Enums.FilterType.Date.ToString("D") + "|1" + Enums.FilterType.Client.ToString("D") + "|1" + Enums.FilterType.Subject.ToString("D") +
					"|1" + Enums.FilterType.Category.ToString("D") + "|1" + Enums.FilterType.Source.ToString("D") + "|1" + Enums.FilterType.Attachments.ToString("D") +
					"|1" + Enums.FilterType.Notes.ToString("D") + "|1" + Enums.FilterType.SLA.ToString("D") +
					(User.Current().IsAgent() == true ? "|1" + Enums.FilterType.State.ToString("D") : "")}); // field names
                }
                else
                {
                    // A date that cannot be cast or formatted with the user's DateFormat is
                    // swallowed and left as "".
                    string dfrom = "";
                    try
                    {
                        if (customfilterresult.Rows[0]["datefrom"] != DBNull.Value)
                        {
                            dfrom = ((DateTime)customfilterresult.Rows[0]["datefrom"]).ToString(User.Current().DateFormat);
                        }
                    }
                    catch (Exception) { }

                    string dto = "";
                    try
                    {
                        if (customfilterresult.Rows[0]["dateto"] != DBNull.Value)
                        {
                            dto = ((DateTime)customfilterresult.Rows[0]["dateto"]).ToString(User.Current().DateFormat);
                        }
                    }
                    catch (Exception) { }

                    // Builds a flag string with flagged first as stored, then one digit per
                    // boolean column. Each of those must hold "True" or "False", or bool.Parse
                    // throws. An empty unanswered value counts as "0".
                    details = "";
                    details += customfilterresult.Rows[0]["flagged"].ToString();
                    details += bool.Parse(customfilterresult.Rows[0]["assigned"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["unassigned"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["related"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["spam"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["slaovertime"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["subscribed"].ToString()) ? "1" : "0";
                    details += bool.Parse(customfilterresult.Rows[0]["agentinit"].ToString()) ? "1" : "0";
                    details += customfilterresult.Rows[0]["unanswered"].ToString() == "" ? "0" : bool.Parse(customfilterresult.Rows[0]["unanswered"].ToString()) ? "1" : "0";
                    // Appends ",sort,order,top", so the details string has the same comma layout
                    // as the default one.
                    details += "," +
                    customfilterresult.Rows[0]["sort"] + "," +
                    customfilterresult.Rows[0]["order"] + "," +
                    customfilterresult.Rows[0]["top"];


                    // The title is HTML-encoded; the dates and details are not.
                    returnData.AddedRows.Add(new[] { HttpUtility.HtmlEncode(customfilterresult.Rows[0]["title"].ToString()), dfrom, dto, details });

                    object tablock2 = User.Current().TabsLock;
                    bool tl2 = false;
                    try
                    {
                        Monitor.Enter(tablock2, ref tl2);
                        // Saved items come ordered by type and then filteritemid, which the level
                        // loop below relies on. Tab items are copied in their stored order.
                        customfilteritems = istab ? ((DataTable)User.Current().Tabs[filterid]["filters"]).Clone() : DB.ExecuteDataset("SELECT * FROM htblcustomticketfilteritems WHERE filterid=@p1 ORDER BY [type] ASC, [filteritemid] ASC", DB.NewDBParameter("@p1", filterid));

                        if (istab) // Copy filter-itemrows to customfilteritems
                        {
                            foreach (DataRow dr in ((DataTable)User.Current().Tabs[filterid]["filters"]).Rows)
                            {
                                DataRow newrow = customfilteritems.NewRow();
                                newrow.ItemArray = dr.ItemArray;
                                customfilteritems.Rows.Add(newrow);
                            }
                        }
                    }
                    finally
                    {
                        if (tl2)
                        {
                            Monitor.Exit(tablock2);
                        }
                    }

                    // i is the index of the next unconsumed item, and it is shared by all the
                    // loops below so that each item is read once.
                    int i = 0;

                    List<string> jsfilters = new List<string>();
                    // For each level j, items are taken while their type is at most j (at most 6
                    // on the last level). The first higher type closes the level's row. Example:
                    // types 0,0,1,3 give rows [a,b], [c] and [], then d on level 3. When the items
                    // run out without a break, the open list carries into later levels and is
                    // pushed after the loop.
                    for (int j = 0; j < 5; j++) // Go through the levels of columns
                    {
                        for (int k = i; k < customfilteritems.Rows.Count; k++) // Get all items for the current level
                        {
                            if ((j == 4 ? 6 : j) < int.Parse(customfilteritems.Rows[k]["type"].ToString()))
                            {
                                returnData.AddedRows.Add(jsfilters.ToArray());
                                jsfilters = new List<string>();
                                break;
                            }

                            jsfilters.Add(customfilteritems.Rows[k]["itemid"].ToString());
                            i++;
                        }
                    }
                    // Pushes the last open level list, even if it is empty.
                    returnData.AddedRows.Add(jsfilters.ToArray());

                    int kcount = returnData.AddedRows.Count;
                    for (int j = 0; j < (7 - kcount); j++) // Fill empty rows; 7 - 1 for agent, -1 for client, -1 for text, -1 for includedfields
                    {
                        returnData.AddedRows.Add(new string[] { });
                    }

                    // Splitting on "//" with None keeps empty entries, so an empty agents value
                    // yields one empty string rather than an empty array.
                    returnData.AddedRows.Add((customfilterresult.Rows[0]["agents"].ToString().Split(new[] { "//" }, StringSplitOptions.None))); // Agents
                    returnData.AddedRows.Add((customfilterresult.Rows[0]["clients"].ToString().Split(new[] { "//" }, StringSplitOptions.None))); // Clients

                    jsfilters = new List<string>();
                    // Picks only LockedUsername items from position i onward, skipping other types
                    // without counting them.
                    for (int k = i; k < customfilteritems.Rows.Count; k++) // Get all lock-items
                    {
                        if (customfilteritems.Rows[k]["type"].ToString() != ((int)Enums.FilterType.LockedUsername).ToString()) continue;

                        // An itemid that already contains "|||", or a table without a value
                        // column, is sent HTML-encoded as is. Otherwise the output is itemid +
                        // "|||" + the encoded value.
                        jsfilters.Add(customfilteritems.Rows[k]["itemid"].ToString().Contains("|||") || !customfilteritems.Columns.Contains("value") ? HttpUtility.HtmlEncode(customfilteritems.Rows[k]["itemid"].ToString()) : customfilteritems.Rows[k]["itemid"] + "|||" + HttpUtility.HtmlEncode(customfilteritems.Rows[k]["value"].ToString()));
                        i++;
                    }

                    returnData.AddedRows.Add(jsfilters.ToArray());

                    returnData.AddedRows.Add(new[] { HttpUtility.HtmlEncode(customfilterresult.Rows[0]["search"].ToString()) });

                    string dfields = "";
                    // Each InclFieldStr item holds "|"-separated field codes. Empty codes are
                    // dropped, so fieldid[0] always exists.
                    for (int k = i; k < customfilteritems.Rows.Count; k++) // Get all includefield-items
                    {
                        if (customfilteritems.Rows[k]["type"].ToString() != ((int)Enums.FilterType.InclFieldStr).ToString() || customfilteritems.Rows[k]["itemid"].ToString() == "")
                        {
                            continue;
                        }

                        foreach (string fieldid in customfilteritems.Rows[k]["itemid"].ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // A code starting with '2' names a custom field whose id follows the
                            // first character. For example, "215" is kept only if custom field 15
                            // exists in the cache.
                            if (fieldid[0] == '2')
                            {
                                if (HDCustomFieldController.ExistsInCache(int.Parse(fieldid.Substring(1))))
                                {
                                    dfields += (dfields == "" ? "" : "|") + fieldid;
                                    i++;
                                }
                            }
                            else
                            {
                                // Any other code is kept when the number after its first character
                                // is between 0 and the largest FilterType value. For example, "05"
                                // is kept if 5 is at most that maximum. A code of one character
                                // makes int.Parse throw.
                                int field = int.Parse(fieldid.Substring(1));
                                if (field > -1 && field < Enum.GetValues(typeof(Enums.FilterType)).Cast<int>().Max() + 1)
                                {
                                    dfields += (dfields == "" ? "" : "|") + fieldid;
                                    i++;
                                }
                            }
                        }
                    }
                    returnData.AddedRows.Add(new[] { dfields });
                }
            }
            catch (Exception exp)
            {
                // The caller still gets the partially filled AddedRows along with the flagged
                // error.
                ErrorLogging.LogToFile(exp,"");
                returnData.Error = true;
                returnData.Emsg = exp.Message;
            }
            return returnData;
        }
    }
}
