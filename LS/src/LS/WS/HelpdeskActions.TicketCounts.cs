/*
 * Turns a user's saved ticket tab into a SQL count of the tickets that match it. The tab row is
 * copied under the user's lock. Each filter setting then becomes an " AND " condition in one WHERE
 * builder, and its parameters get unique names from a running pIndex counter. Full-text search
 * hits can narrow the result to a literal list of ticket IDs. AllTickets runs the count and can
 * pass the FROM/WHERE text and parameters to a callback that loads the ticket grid.
 * GetAmountsForTickets runs fixed per-user count queries and writes them as JSON straight to the
 * current page response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using LS.WS.Exclude;
using System.Web.Security;
using System.Text.RegularExpressions;
using System.Text;
using System.Data.Common;
using LS.Models;
using LS.Enums;
using LS.Controllers;
using LS.Exceptions;
using HtmlAgilityPack;
using System.Web.UI;
using System.Globalization;
namespace LS.WS
{
	/// <summary>
	/// The helpdeskactions class contains all the webservice calls for the helpdesk.
	/// </summary>
	public partial class HelpdeskActions
	{
		/// <summary>
		/// Returns Emsg as "count,unansweredCnt", or "0" when a search finds no hits, or the
		/// exception message with Error set. A filterid not present in user.Tabs falls back to tab
		/// 0. The optional callback receives the copied tab row, the query text from " FROM "
		/// onward including the WHERE clause, and the same parameter array.
		/// </summary>
		public static JsReturnObject AllTickets(WebUser user, int filterid = 0, Action<DataRow, string, IDbDataParameter[]> tickets = null)
		{
			JsReturnObject result = new JsReturnObject();
			StringBuilder strW = new StringBuilder();
			List<IDbDataParameter> prmsW = new List<IDbDataParameter>();
			int pIndex = 0;
			bool unanswered = false;
			bool agents = false;
			bool clients = false;
			// True for non-agents and for agents without AccessAllTickets; it gates the team
			// limitation clause and the restricted search below.
			bool extraRes = !user.IsAgent() || !user.IsInRole(Permission.AccessAllTickets);
			var isSqlServer = (bool)CacheController.GetFromCache(CacheItem.IsSqlServer);
			// These are the characters each provider treats as LIKE wildcards. They are escaped
			// before being placed in a pattern: "50%" becomes "50[%]" on SQL Server and "50\%"
			// elsewhere.
			var searchRegex = isSqlServer ? new Regex(@"[_%\[]") : new Regex(@"[%]");

			try
			{
				DataRow dr;
				DataTable dt2 = new DataTable();
				string unansweredCnt = "0";
				List<int> teamIds = new List<int>();
				List<string> categories = new List<string>();
				DateTime lastUpdated = new DateTime(1900, 1, 1);
				var customFields = HDCustomFieldController.GetClonedCachedCustomFields();

				// The row is copied while the lock is held so later reads do not see concurrent
				// tab edits; the new row is never added to its table.
				lock (user.TabsLock)
				{
					Dictionary<int, DataRow> tabs = user.Tabs;
					if (!tabs.ContainsKey(filterid))
					{
						filterid = 0;
					}
					dr = tabs[filterid].Table.NewRow();
					dr.ItemArray = tabs[filterid].ItemArray.Clone() as object[];
				}
				bool found = dr["search"].ToString() != "";

				// Every condition appended below starts with " AND ", and the check near the end
				// strips that first connector after " WHERE ".
				strW.Append(" WHERE ");

				DateTime from1;
				// Dates are parsed with the current culture. An empty or invalid value adds no
				// condition, and the matching parameter later gets a wide default instead.
				bool result1 = DateTime.TryParse(dr["datefrom"].ToString(), out from1);
				DateTime untilDate;
				bool result2 = DateTime.TryParse(dr["dateto"].ToString(), out untilDate);
				if (result1)
				{
					strW.Append(" AND htblticket.[date] >= @datefrom");
				}
				if (result2 == true)
				{
					strW.Append(" AND htblticket.[date] <= @dateto");
				}

				// Non-agents with a nonzero UserID only count tickets they submitted.
				if (!user.IsAgent() && user.UserID != 0)
				{
					strW.Append(" AND htblticket.fromuserid=@userid");
				}

				StringBuilder strAss = new StringBuilder();
				// The four ownership flags are OR-ed into one group: the first opens " AND (" and
				// each later one adds " OR ". For example, assigned plus unassigned gives " AND
				// (htblticket.agentid = @agentid  OR htblticket.agentid IS NULL OR
				// htblticket.agentid = '0')".
				if (dr["related"].ToString() == "1" || bool.Parse(dr["related"].ToString()))
				{
					strAss.Append(((strAss.ToString() == "") ? " AND (" : " OR ") + "htblticket.agentid = @agentid OR htblticket.fromuserid= @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL) OR htblticket.ticketid IN (SELECT ticketid FROM htblnotes WHERE userid = @userid)");
				}
				if (dr["assigned"].ToString() == "1" || bool.Parse(dr["assigned"].ToString())) //Only assigned to me
				{
					strAss.Append(((strAss.ToString() == "") ? " AND (" : " OR ") + "htblticket.agentid = @agentid ");
				}
				if (dr["unassigned"].ToString() == "1" || bool.Parse(dr["unassigned"].ToString())) //Only unassigned
				{
					strAss.Append(((strAss.ToString() == "") ? " AND (" : " OR ") + "htblticket.agentid IS NULL OR htblticket.agentid = '0'");
				}
				if (dr["subscribed"].ToString() == "1" || bool.Parse(dr["subscribed"].ToString())) //Only issues where I am subscribed to
				{
					strAss.Append(((strAss.ToString() == "") ? " AND (" : " OR ") + "htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)");
				}
				strW.Append((strAss.ToString() == "") ? "" : strAss + ")");

				// The deadline used is slainitial when resolvecalc is 0 and slaresolved otherwise.
				// It is compared with the history date for state 1 and with GETDATE() for other
				// states. In SQL Server datetime arithmetic, a difference below the 1900 base date
				// means the deadline is already past.
				if (bool.Parse(dr["slaovertime"].ToString()))
				{
					strW.Append(
						" AND (htblticket.slaname != '' AND htblticket.slaname IS NOT NULL AND CASE WHEN htblticket.resolvecalc = 0 THEN (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slainitial - htblhistory.date) ELSE (htblticket.slainitial - GETDATE()) END) ELSE (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slaresolved - htblhistory.date) ELSE (htblticket.slaresolved - GETDATE()) END) END < '1900-01-01 00:00:00.000')");
					strW.Append(" AND (htblticket.ticketstateid <> 1 OR ((htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1))");
				}
				if (dr["agentinit"].ToString() == "1" || bool.Parse(dr["agentinit"].ToString()))
				{
					strW.Append(" AND htblticket.agentinitiated = 1");
				}
				// A tab shows either only spam tickets or only non-spam tickets; there is no mode
				// that shows both.
				if (bool.Parse(dr["spam"].ToString()))
				{
					strW.Append(" AND htblticket.spam = 1");
				}
				else
				{
					strW.Append(" AND htblticket.spam <> 1");
				}

				// The column's presence is checked before reading it. Setting unanswered also adds
				// the htblagents and htblagents_lastnote joins that this condition references.
				if (dr.Table.Columns.Contains("unanswered") &&
					bool.Parse(dr["unanswered"].ToString()))
				{
					unanswered = true;
					strW.Append(" AND ((htblagents.userid IS NULL OR htblticket.fromuserid <> htblagents.userid) AND htblticket.ticketstateid <> 4 AND (htblticket.fromuserid = htblticket.userid_lastnote OR htblagents_lastnote.agentid IS NULL))");
				}

				string flagged = dr["flagged"].ToString();
				// Only "1", "2" and "3" add a condition; any other value leaves flagging
				// unfiltered.
				switch (flagged)
				{
					case "1":
						strW.Append(" AND htblticket.flagged = 1");
						break;
					case "2":
						strW.Append(" AND htblticket.flagged = 1 AND GETDATE() > htblticket.flaggeddate");
						break;
					case "3":
						strW.Append(" AND htblticket.flagged = 0");
						break;
				}

				StringBuilder strF = new StringBuilder();
				// Names are separated by "//", and each non-empty name is matched as %name%
				// against the agent's user name. For example, "Ann//Bob" produces @pusr0 and
				// @pusr1, OR-ed together.
				if (dr["agents"].ToString() != "")
				{
					agents = true;
					foreach (string deptID in dr["agents"].ToString().Split(new string[] { "//" }, StringSplitOptions.None))
					{
						if (deptID != "")
						{
							if (strF.ToString() != "")
							{
								strF.Append(" OR");
							}
							strF.Append(" (htblusers_1.name LIKE @pusr" + pIndex + ")");
							prmsW.Add(DB.NewDBParameter("@pusr" + pIndex, "%" + deptID + "%"));
							pIndex++;
						}
					}
					strW.Append(" AND (" + strF + ")");
				}
				strF.Clear();
				// Each client name matches either the submitter or any user related to the ticket,
				// and one parameter serves both halves. pIndex continues from the agents loop, so
				// names stay distinct.
				if (dr["clients"].ToString() != "")
				{
					clients = true;
					foreach (string deptID in dr["clients"].ToString().Split(new string[] { "//" }, StringSplitOptions.None))
					{
						if (deptID != "")
						{
							if (strF.ToString() != "")
							{
								strF.Append(" OR");
							}
							strF.Append(" ( htblusers.name LIKE @pusr" + pIndex + ")");
							strF.Append(" OR ( htblticket.ticketid IN (SELECT htblticketuserrelation.ticketid FROM htblticketuserrelation INNER JOIN htblusers ON htblusers.userid = htblticketuserrelation.userid WHERE htblusers.name LIKE @pusr" + pIndex + "))");
							prmsW.Add(DB.NewDBParameter("@pusr" + pIndex, "%" + deptID + "%"));
							pIndex++;
						}
					}
					strW.Append(" AND (" + strF + ")");
				}

				// Filter rows are copied into dt2, so the loop below works on its own table.
				dt2 = ((DataTable)dr["filters"]).Clone();
				foreach (DataRow drf in ((DataTable)dr["filters"]).Rows)
				{
					DataRow drfCopy = dt2.NewRow();
					drfCopy.ItemArray = drf.ItemArray;
					dt2.Rows.Add(drfCopy);
				}

				strF.Clear();
				int i2 = 0;
				// Each pass i collects the not-yet-consumed rows of type i into strF, OR-ed
				// together (AND-ed for custom fields, type 7). The group is flushed when a row of
				// a higher type is met; types 5 and 6 get no pass, and type 8 rows are ignored.
				// For example, agent rows typed 0,0,2 give " AND (htblticket.ticketstateid = @pf00
				// OR htblticket.ticketstateid = @pf01)", then "htblticket.priority = @pf22", which
				// is flushed after the loop.
				for (int i = 0; i < 8; i++)
				{
					if (i != 5 && i != 6)
					{

						string filterType = "";
						// Scanning starts at i2, the count of rows already turned into conditions.
						// This works only while row order and consumed rows stay aligned.
						int j = i2;
						while (j < dt2.Rows.Count)
						{
							if (dt2.Rows[j]["type"].ToString() != "8")
							{
								filterType = dt2.Rows[j]["type"].ToString();

								if (i < int.Parse(dt2.Rows[j]["type"].ToString()))
								{
									if (strF.ToString() != "")
									{
										strW.Append(" AND (" + strF + ")");
									}
									strF.Clear();
								}
								else
								{
									if (strF.ToString() != "")
									{
										strF.Append((i == 7) ? " AND " : " OR ");
									}
									if (filterType == "0")
									{
										strF.Append("htblticket.ticketstateid = @pf" + filterType + i2);

									}
									else if (filterType == "1")
									{
										strF.Append("htblticket.tickettypeid = @pf" + filterType + i2);
									}
									else if (filterType == "2")
									{
										strF.Append("htblticket.priority = @pf" + filterType + i2);
									}
									else if (filterType == "3")
									{
										strF.Append("htblticketteam.teamid = @pf" + filterType + i2);

									}
									else if (filterType == "4")
									{
										strF.Append("htblticket.sourceid = @pf" + filterType + i2);
									}
									else if (filterType == "7")
									{
										// itemid holds "fieldid|||value". A missing value or "no
										// value" matches empty data, "filled in" matches any data,
										// and anything else is matched with LIKE.
										var parts = dt2.Rows[j]["itemid"].ToString().Split(new string[] { "|||" }, StringSplitOptions.None);
										if (parts.Length > 1 && parts[1].ToLowerInvariant() != "no value")
										{
											if (parts[1].ToLowerInvariant() == "filled in")
											{
												strF.Append("htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + filterType + i2 + " AND (data NOT LIKE '' AND data NOT IS NULL))");
												prmsW.Add(DB.NewDBParameter("@pf" + filterType + i2, parts[0]));
											}
											else
											{
												var customFieldID = int.Parse(parts[0]);
												// because we don't know how the data is being recorded, convert to the translated date
												var val = parts[1];
												var customfieldtype = customFields[customFieldID].Type;
												if (customfieldtype == CustomFieldType.Date || customfieldtype == CustomFieldType.DateTime)
												{
													DateTime tempdate;
													// A date typed in the user's format, with " HH:mm"
													// added for DateTime fields, is re-rendered with
													// DateTime.ToString() in the current culture. If
													// parsing fails, the raw text is used.
													if (DateTime.TryParseExact(val.Trim(), User.Current().DateFormat + (customfieldtype == CustomFieldType.DateTime ? " HH:mm" : ""), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out tempdate))
													{
														val = tempdate.ToString();
													}
												}

												// Comma-separated choices must all appear in the
												// stored data, so their LIKE tests are AND-ed. For
												// "a,b" at pIndex 4, the names are @pfd740 and
												// @pfd761, and the field id then goes in @pfct78.
												if (customfieldtype == CustomFieldType.MultiSelect)
												{
													StringBuilder sb = new StringBuilder();

													var vals = val.Split(',').ToList();
													int y = 0;
													if (vals.Count > 0)
													{
														sb.Append(" AND (");
													}
													foreach (var v in vals)
													{
														sb.Append(" data LIKE @pfd7" + pIndex + y +
																				(isSqlServer ? "" : " ESCAPE '\\'") + " AND ");
														prmsW.Add(DB.NewDBParameter("@pfd7" + pIndex + y,
															"%" +
															(v.Length > 0
																? isSqlServer
																	? searchRegex.Replace(v, @"[$&]")
																	: searchRegex.Replace(v, @"\$&")
																: "") + "%"));
														pIndex += 2;
														y++;
													}

													if (vals.Count > 0)
													{
														sb.Append(')');
														// With ')' already appended, the builder ends " AND
														// )". This removes "AND " so the group closes after
														// the last LIKE test.
														sb.Remove(sb.Length - 5, 4);
													}
													strF.Append("htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pfct7" + pIndex + sb + ") ");
													prmsW.Add(DB.NewDBParameter("@pfct7" + pIndex, customFieldID));
													pIndex++;
												}
												else
												{
													// The field id goes in @pfc7{pIndex} and the escaped
													// %value% pattern in the next number. pIndex then
													// advances by 2 so both names stay unused by later
													// filters.
													strF.Append("htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pfc7" + pIndex +
																					  " AND data LIKE @pfc7" + (pIndex + 1) +
																					  (isSqlServer ? "" : " ESCAPE '\\'") + ")");
													prmsW.Add(DB.NewDBParameter("@pfc7" + pIndex, customFieldID));
													prmsW.Add(DB.NewDBParameter("@pfc7" + (pIndex + 1),
														"%" +
														(val.Length > 0
															? isSqlServer ? searchRegex.Replace(val, @"[$&]") : searchRegex.Replace(val, @"\$&")
															: "") + "%"));
													pIndex += 2;
												}

											}
										}
										else
										{
											strF.Append("htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + filterType + i2 + " AND (data = '' or data is null))");
											prmsW.Add(DB.NewDBParameter("@pf" + filterType + i2, parts[0]));
										}
										
									}
									// Type 7 binds its parameters above; every other type binds
									// the raw itemid to the @pf name written into its condition.
									if (filterType != "7")
									{
										prmsW.Add(DB.NewDBParameter("@pf" + filterType + i2, dt2.Rows[j]["itemid"]));
									}

									i2++;
								}
								// Non-agents get every public ticket type or public state added
								// with OR, next to their own selection. Each added value uses the
								// next @pf name built from pIndex.
								if (!user.IsAgent())
								{
									if (filterType == "1")
									{
										// only add tickettypes which are public (not agent type)
										foreach (KeyValuePair<int, LS.Models.TicketType> tt in TicketTypeController.GetClonedCachedTicketTypes().Where(x => !x.Value.AgentType).ToList())
										{
											if (strF.ToString() != "")
											{
												strF.Append(" OR ");
											}
											strF.Append("htblticket.tickettypeid = @pf" + filterType + "p" + pIndex);
											prmsW.Add(DB.NewDBParameter("@pf" + filterType + "p" + pIndex, tt.Value.TicketTypeID));
											pIndex++;
										}
									}
									if (filterType == "0")
									{
										// only add public states
										foreach (KeyValuePair<int, LS.Models.State> s in StateController.GetClonedCachedStates().Where(x => x.Value.IsPublic).ToList())
										{
											if (strF.ToString() != "")
											{
												strF.Append(" OR ");
											}
											strF.Append("htblticket.ticketstateid = @pf" + filterType + "p" + pIndex);

											prmsW.Add(DB.NewDBParameter("@pf" + filterType + "p" + pIndex, s.Value.StateID));
											pIndex++;
										}
									}
								}
							}
							j++;
						}
					}
				}
				
				if (strF.ToString() != "")
				{
					strW.Append(" AND (" + strF + ")");
				}

				// When none of these tab settings are active, the second value returned is "-1"
				// instead of "0".
				if (dr["related"].ToString() != "1" && !bool.Parse(dr["related"].ToString())
					&& dr["assigned"].ToString() != "1" && !bool.Parse(dr["assigned"].ToString())
					&& dr["unassigned"].ToString() != "1" && !bool.Parse(dr["unassigned"].ToString())
					&& dr["subscribed"].ToString() != "1" && !bool.Parse(dr["subscribed"].ToString())
					&& !bool.Parse(dr["slaovertime"].ToString())
					&& bool.Parse(dr["spam"].ToString())
					&& dr["flagged"].ToString() == "0"
					&& dr["agents"].ToString() == ""
					&& dr["agents"].ToString() == ""
					&& dt2.Rows.Count == 0)
				{
					unansweredCnt = "-1";
				}

				// The limitation clause and its parameters are merged in. pIndex is passed by ref
				// so that the limitation can continue the parameter numbering.
				if (user.IsAgent() && extraRes)
				{
					var res1 = GetTeamLimitation(ref pIndex, user);
					strW.Append(res1[0]);
					prmsW = prmsW.Concat((List<IDbDataParameter>)res1[1]).ToList();
				}

				var hashMatch = new Dictionary<string, DataRow>();
				if (found)
				{
					if (user.IsAgent())
					{
						if (extraRes)
						{
							var teams = AgentController.GetCachedAgent(user.AgentID).Teams;

							foreach (var team in teams.Values)
							{
								teamIds.Add(team.TeamID);
								var catL = new List<string>();
								// A null TicketTypes is treated as empty. Joining the keys and
								// splitting them again then adds a single empty string to
								// categories for that team.
								catL.Add(string.Join(",", (team.TicketTypes ?? new Dictionary<int, LS.Models.TicketType>()).Keys));
								foreach (var s in catL)
								{
									var cats = s.Split(',');
									foreach (var cat in cats)
										categories.Add(cat);
								}
							}
						}
					}

					hashMatch = TicketSearch.Search(dr["search"].ToString().Trim(), user.IsAgent(), extraRes, teamIds.ToArray(), categories.ToArray(), user, null);
					
					StringBuilder strJoin = new StringBuilder();
					
					var limit = 0;
					// Only keys that parse as integers are written, as a literal IN list. For
					// example, keys "12", "x", "40" give " AND htblticket.ticketid IN  ( 12,40)".
					// On non-SQL-Server providers the loop stops after 2500 keys, and skipped keys
					// count toward that limit.
					foreach (var h in hashMatch)
					{
						limit++;
						if (!isSqlServer)
						{
							if (limit > 2500)
							{
								break;
							}
						}
						int ticketId;
						if (!int.TryParse(h.Key, out ticketId))
						{
							continue;
						}
						if (strJoin.Length == 0)
						{
							strJoin.Append(" ( ");
						}
						else
						{
							strJoin.Append(',');
						}
						strJoin.Append(ticketId.ToString(CultureInfo.InvariantCulture));
					}
					if (strJoin.Length != 0)
					{
						strW.Append((" AND htblticket.ticketid IN " + strJoin + ")"));
					}
				}

				// The upper bound is midnight after untilDate, so the whole end day is covered.
				// Without valid dates, the bounds are one year ahead and 200 years back. These
				// parameters are added even when no date condition uses them.
				prmsW.Add(DB.NewDBParameter("@dateto", (!result2) ? (DateTime.Now.AddYears(1)) : (untilDate.AddDays(1).Date.AddSeconds(0))));
				prmsW.Add(DB.NewDBParameter("@datefrom", (!result1) ? (DateTime.Now.AddYears(-200)) : (from1.Date)));
				prmsW.Add(DB.NewDBParameter("@agentid", user.AgentID));
				prmsW.Add(DB.NewDBParameter("@userid", user.UserID));
				prmsW.Add(DB.NewDBParameter("@lastupdated", lastUpdated));

				if (Strings.Left(strW.ToString(), 12) == " WHERE  AND ")
				{
					var temp = strW.ToString();
					strW.Clear();
					strW.Append(" WHERE " + Strings.Mid(temp, 11));
				}

				// Optional joins are added only when a condition needs their aliases. The inner
				// joins to htblticketteam and htblhistory mean tickets without rows there are not
				// counted.
				string whereStatement = "SELECT count(htblticket.ticketid) as total FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " + ((agents || unanswered) ? "LEFT JOIN htblagents ON htblticket.agentid = htblagents.agentid " : "") + (agents ? "LEFT JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid  " : "") + (unanswered ? "LEFT JOIN htblagents AS htblagents_lastnote ON htblagents_lastnote.userid = htblticket.userid_lastnote " : "") + (clients ? "LEFT JOIN htblusers ON htblticket.fromuserid = htblusers.userid  " : "") + " JOIN htblhistory ON htblhistory.histid = htblticket.histid";

				// A search that ran but matched nothing short-circuits to "0" without querying.
				if (!found ||
					hashMatch.Count != 0)
				{
					int cnt = (int)DB.ExecuteScalar(whereStatement + strW, true, prmsW.ToArray());
					result.Emsg = cnt.ToString(CultureInfo.InvariantCulture) + "," + unansweredCnt;
					// The ticket grid reads the tab's tickets through the same joins and conditions.
					tickets?.Invoke(dr, whereStatement.Substring(whereStatement.IndexOf(" FROM ", StringComparison.Ordinal)) + strW, prmsW.ToArray());
				}
				else
					result.Emsg = "0";
			}
			catch (Exception ex)
			{
				// CustomException messages are returned without being logged; every other
				// exception is also written to the log file.
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex, "");
				}
				result.Error = true;
				result.Emsg = ex.Message;
			}

			
			return result;
		}

		/// <summary>
		/// Produces seven counts: all tickets, flagged tickets, and states 2, 3 and 1, each limited
		/// to the user's own tickets for non-agents. For agents it adds tickets assigned to them or
		/// submitted by them, and distinct tickets they are assigned, submitted or noted on.
		/// Non-agents get empty strings for those last two.
		/// </summary>
		private static void GetAmountsForTickets()
		{
			JsReturnObject result = new JsReturnObject();
			// The current handler must be a Page, or this cast throws before any query runs.
			Page p = (Page)System.Web.HttpContext.Current.Handler;
			result.AddedRows.Add(new string[] {
				DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket" + (!User.Current().IsAgent() ? " WHERE htblticket.fromuserid = " + User.Current().UserID : ""), true).ToString(),
				DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE flagged=1" + (!User.Current().IsAgent() ? " AND htblticket.fromuserid = " + User.Current().UserID : ""), true).ToString(),
				DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=2" + (!User.Current().IsAgent() ? " AND htblticket.fromuserid = " + User.Current().UserID : ""), true).ToString(),
				DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=3" + (!User.Current().IsAgent() ? " AND htblticket.fromuserid = " + User.Current().UserID : ""), true).ToString(),
				DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=1" + (!User.Current().IsAgent() ? " AND htblticket.fromuserid = " + User.Current().UserID : ""), true).ToString(),
				User.Current().IsAgent() ? DB.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE agentid=@p1 OR fromuserid=@p2", true, DB.NewDBParameter("@p1", User.Current().AgentID), DB.NewDBParameter("@p2", User.Current().UserID)).ToString() : "",
				User.Current().IsAgent() ? DB.ExecuteScalar(@"SELECT COUNT(DISTINCT ticketid) AS Expr1 FROM    
        (   SELECT  htblticket.ticketid
            FROM    htblticket INNER JOIN
                    htblagents ON htblticket.agentid = htblagents.agentid
                    where htblagents.agentid = @aid or htblagents.userid = @uid
            UNION
            SELECT  htblticket_1.ticketid
            FROM    htblticket AS htblticket_1
                    where htblticket_1.fromuserid = @uid
            UNION
            SELECT  htblticket_2.ticketid
            FROM    htblnotes INNER JOIN
                    htblticket AS htblticket_2 ON htblnotes.ticketid = htblticket_2.ticketid
                    where htblnotes.userid = @uid
        ) AS derivedtbl_1", true, DB.NewDBParameter("@aid", User.Current().AgentID), DB.NewDBParameter("@uid", User.Current().UserID)).ToString() : ""
            });
			
			// The JSON is written straight to the response instead of being returned.
			p.Response.Write(result.GetJson());
		}
	}
}
