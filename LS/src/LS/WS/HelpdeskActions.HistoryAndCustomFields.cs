/*
 * Serves helpdesk requests for a ticket's history, custom field definitions and values,
 * changed-ticket polling and reply templates. Each request is handled by a private static method
 * that reads query values from the current HttpContext, queries the database through DB and writes
 * a JsReturnObject as JSON to the page response. Each handler fills json.AddedRows with positional
 * string arrays, so the order of entries in each array must stay stable. A failure inside a
 * handler's try is logged, sets json.Error and puts the exception message in json.Emsg, and the
 * JSON is still written. Ticket data is gated by TicketController.HasTicketAccess, either by
 * ending the response or by dropping the ticket's values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
	public partial class HelpdeskActions
	{
		#region Get History

		/// <summary>
		/// Returns the history of the ticket named by the tid query value as one 11-entry row per
		/// history entry, and puts the tracked work time in minutes into json.Emsg. The SQL does
		/// the joins and fills actionname and iconcolor for some typeids. The loop then replaces or
		/// formats these values for other typeids from cached lookups.
		/// </summary>
		private static void GetTicketHistory()
		{
			string sorder;
			DataRow dr;
			DataTable timedata;

			JsReturnObject json = new JsReturnObject();


			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			// Int32.Parse runs before the try, so a missing or non-numeric tid throws here.
			// Without access the response is ended before any JSON is written.
			if (!TicketController.HasTicketAccess(Int32.Parse(context.Request["tid"])))
				webpage.Response.End();

			try
			{
				// Only "ASC" or "DESC" is concatenated into the ORDER BY, since the text comes
				// from a boolean. Both the history id and actionname are sorted in this direction.
				sorder = User.Current().SortAscending ? "ASC" : "DESC";

				// Notes of notetype 2 are shown only when the current agent is in a team linked to
				// the ticket type, is the ticket's agent, subscribes to the ticket or is in a team
				// on the ticket. They are also shown when @showall is true for agents with
				// AccessAllTickets. History rows without a note pass because notetype is NULL.
				// DISTINCT collapses the copies that the htblticketteam join makes when a ticket
				// has several teams.
				DataTable table = DB.ExecuteDataset(@"SELECT DISTINCT htblhistory.histid, CASE WHEN htblhistory.typeid = 30 OR htblhistory.typeid = 13 THEN convert(nvarchar(255), htblhistory.noteid) ELSE htblhistory.action END AS action, htblhistory.userid, htblhistory.ticketid, htblhistory.date, htblhistory.typeid, 
                                    htblhistory.status, htblhistory.reason, htblhistory.ticketstateid, htblhistory.tickettypeid, htblhistory.priority, htblhistory.teamid, htblhistory.agentid, 
                                    htblhistory.assetid, htblhistory.scheduleid, htblhistory.noteid, htblhistory.fieldid, htblhistory.ruleid, htblhistory.userid2, htblhistory.userid3, 
                                    htblhistory.agentid2, htblhistory.type, htblusers.name, CASE WHEN htblhistory.typeid = 5 OR htblhistory.typeid = 31 OR htblhistory.typeid = 32 OR htblhistory.typeid = 33 OR htblhistory.typeid = 34 OR htblhistory.typeid = 35 THEN htblusers_ag2.name
                                    WHEN htblhistory.typeid = 7 OR htblhistory.typeid = 14 THEN tblAssets.AssetName 
                                    WHEN htblhistory.typeid = 16 OR htblhistory.typeid = 17 OR htblhistory.typeid = 18 THEN htblcustomfields.name
                                    WHEN htblhistory.typeid = 36 OR htblhistory.typeid = 37 OR htblhistory.typeid = 45 THEN htblusers_3.name
                                    ELSE '' END AS actionname, CASE WHEN htblhistory.typeid = 7 OR htblhistory.typeid = 14 THEN tsysAssetTypes.AssetTypeIcon16 
                                    WHEN htblhistory.typeid = 10 THEN (CASE WHEN htblhistory.action = '0' THEN 'grey' WHEN htblhistory.type < 0 THEN 'blue' WHEN htblhistory.type < 3 THEN 'red' WHEN htblhistory.type < 16 THEN 'yellow' WHEN htblhistory.type < 31 THEN 'orange' ELSE 'purple' END)                                    
                                    WHEN htblhistory.typeid = 25 OR htblhistory.typeid = 36 OR htblhistory.typeid = 40  OR htblhistory.typeid = 41 OR htblhistory.typeid = 37 OR htblhistory.typeid = 45 THEN htblusers_2.name
                                    WHEN htblhistory.typeid = 11 OR htblhistory.typeid = 12 THEN convert(nvarchar(255), htblhistory.noteid) ELSE '' END AS iconcolor, CASE WHEN htblhistory.typeid = 25 THEN htblusers_3.name ELSE htblhistory.newvalue END AS newvalue, htblcustomfields.type AS cftype,
                                    htblspecialrules.name AS ruleName
                                    FROM htblhistory
                                    JOIN htblticket ON htblticket.ticketid = htblhistory.ticketid
                                    LEFT JOIN htblagents ON htblagents.agentid = htblhistory.agentid
                                    LEFT JOIN htblusers AS htblusers_ag ON htblusers_ag.userid = htblagents.userid
                                    LEFT JOIN htblagents AS htblagents_2 ON htblagents_2.agentid = htblhistory.agentid2
                                    LEFT JOIN htblusers AS htblusers_ag2 ON htblusers_ag2.userid = htblagents_2.userid
                                    LEFT JOIN htblusers ON htblusers.userid = htblhistory.userid
                                    LEFT JOIN htblusers AS htblusers_2 ON htblusers_2.userid = htblhistory.userid2
                                    LEFT JOIN htblusers AS htblusers_3 ON htblusers_3.userid = htblhistory.userid3
                                    LEFT JOIN tblAssets ON tblAssets.AssetID = htblhistory.assetid
                                    LEFT JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                                    LEFT JOIN htblcustomfields ON htblcustomfields.fieldid = htblhistory.fieldid
                                    LEFT JOIN htblspecialrules ON htblspecialrules.ruleid = htblhistory.ruleid
                                    LEFT JOIN htblnotes ON htblnotes.noteid = htblhistory.noteid
                                    LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                    WHERE (htblhistory.ticketid = @tid) 
                                    AND (htblnotes.notetype <> 2 OR htblnotes.notetype IS NULL
                                        or htblticket.tickettypeid in (select distinct htbltickettypeteams.tickettypeid from htblagentteam JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @CurrentAgentID)
                                        or htblticket.agentid = @CurrentAgentID 
                                        or htblticket.ticketid in (select ticketid from htblticketsubscribers where agentid=@CurrentAgentID)
                                        or htblticketteam.teamid in (select teamid from htblagentteam where agentid=@CurrentAgentID)
                                        or @showall = 1)
                                    ORDER BY htblhistory.histid " + sorder + ", actionname " + sorder, true,
																	 DB.NewDBParameter("@tid", context.Request["tid"]),
																	 DB.NewDBParameter("@CurrentAgentID", User.Current().AgentID),
																	 DB.NewDBParameter("@CurrentUserID", User.Current().UserID),
																	 DB.NewDBParameter("@showall", User.Current().IsAgent() && User.Current().IsInRole(Permission.AccessAllTickets)));


				// Each row is post-processed in its own try. A failing lookup or parse then keeps
				// that row's SQL values, and the row is still added to the result.
				for (int i = 0; i < table.Rows.Count; i++)
				{
					int val;
					int d;
					dr = table.Rows[i];
					try
					{
						// The typeid selects which id column names the change. Typeids not listed
						// keep actionname and iconcolor as the SQL CASE left them.
						switch (dr["typeid"].ToString())
						{

							// States show the state's translated name and the style from
							// GetStateStyle. For typeid 30 the SQL has already replaced action
							// with the note id.
							case "1":
							case "30":
								dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, dr["ticketstateid"].ToString());
								dr["iconcolor"] = GetStateStyle(dr["ticketstateid"].ToString());
								break;
							case "2":
								dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, dr["tickettypeid"].ToString());
								dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, dr["tickettypeid"].ToString());
								break;
							case "3":
								dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Priority, TranslationAttribute.Name, dr["priority"].ToString());
								dr["iconcolor"] = GetPriorityStyle(dr["priority"].ToString());
								break;
							case "4":
								dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, dr["teamid"].ToString());
								dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Color, dr["teamid"].ToString());
								break;
							// The action text must be in the invariant form yyyy-MM-dd
							// HH:mm:ss.fff and is rewritten in the user's DateTimeFormat. Any
							// other text leaves actionname as the empty string set by the SQL.
							case "6":
								try { dr["actionname"] = DateTime.ParseExact(dr["action"].ToString(), "yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture).ToString(User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture); }
								catch { }

								break;
							case "50":
								dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, dr["ticketstateid"].ToString());
								dr["iconcolor"] = GetStateStyle(dr["ticketstateid"].ToString());
								break;
							// For this typeid the action column holds an event id. A non-numeric
							// value throws, and the row's catch swallows it.
							case "23":
								dr["actionname"] = EventController.GetCachedEvent(Int32.Parse(dr["action"].ToString())).Title;
								break;
							// newvalue is rendered by CustomFieldDisplay according to the field's
							// type taken from cftype.
							case "16":
							case "18":
								dr["newvalue"] = CustomFieldDisplay((CustomFieldType)dr["cftype"], dr["newvalue"].ToString());
								break;
						}

						// Typeid 17 converts only the old value in action, 16 only newvalue, and
						// 18 both. These converted values are the ones left without HTML encoding
						// in the output row.
						if (dr["typeid"].ToString() == "18" || dr["typeid"].ToString() == "17")
						{
							dr["action"] = CustomFieldDisplay((CustomFieldType)dr["cftype"], dr["action"].ToString());
						}
						else if (dr["typeid"].ToString() == "47")
						{
							int sec = 0;
							// Text that is not a whole number leaves action unchanged.
							if (Int32.TryParse(dr["action"].ToString(), out sec))
							{
								// The number is split with integer division as if it counts
								// minutes, so Math.Floor changes nothing. Example: 1500 gives
								// 1500/60/24 = 1 day, 1500/60 - 24 = 1 hour and 1500 - 1440 - 60 =
								// 0 minutes. The text is then
								// "&nbsp;1&nbsp;days&nbsp;1&nbsp;hours" with translated unit
								// words. Zero parts are left out, so 0 yields an empty string.
								val = (int)(Math.Floor((double)(sec / 60 / 24)));
								d = (int)(Math.Floor((double)(sec / 60 - val * 24)));
								int d2 = (int)(Math.Floor((double)(sec - val * 24 * 60 - d * 60)));

								dr["action"] = 
									(val > 0 ? "&nbsp;" + val + "&nbsp;" + Tr.Do("days") : "") + 
									(d > 0 ? "&nbsp;" + d + "&nbsp;" + Tr.Do("hours") : "") + 
									(d2 > 0 ? "&nbsp;" + d2 + "&nbsp;" + Tr.Do("minutes") : "");
							}
						}
					}
					catch
					{
					}

					// The row order is typeid, user name, formatted date, actionname, iconcolor,
					// reason, status, action, type, newvalue and ruleName. The date cast sits
					// outside the row's try, so a null date ends the whole loop in the outer
					// catch.
					json.AddedRows.Add(new[] 
					{
						dr["typeid"].ToString(), 
						HttpUtility.HtmlEncode(dr["name"].ToString()), 
						((DateTime)dr["date"]).ToString(User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture), 
						HttpUtility.HtmlEncode(dr["actionname"].ToString()), 
						HttpUtility.HtmlEncode(dr["iconcolor"].ToString()), 
						HttpUtility.HtmlEncode(dr["reason"].ToString()), 
						HttpUtility.HtmlEncode(dr["status"].ToString()), 
						dr["typeid"].ToString() == "18" || dr["typeid"].ToString() == "17" ? 
							dr["action"].ToString() : 
							HttpUtility.HtmlEncode(dr["action"].ToString()), 
						HttpUtility.HtmlEncode(dr["type"].ToString()), 
						dr["typeid"].ToString() == "18" || dr["typeid"].ToString() == "16" ? 
							dr["newvalue"].ToString() : 
							HttpUtility.HtmlEncode(dr["newvalue"].ToString()), 
						HttpUtility.HtmlEncode(dr["ruleName"].ToString()) 
					});
				}

				// Work time has its own try. A failure here, including a ticket with no state rows
				// where Rows[0] throws, only sets the result to "0" and keeps the history rows.
				try
				{
					// Only typeids 1, 13, 30 and 31 are read, ordered by date, each joined to its
					// state's trackaswork flag. GETDATE() puts the database server's current time
					// into every row as datenow.
					timedata = DB.ExecuteDataset(@"SELECT htblhistory.date, htblhistory.ticketstateid, htblticketstates.trackaswork, GETDATE() AS datenow FROM htblhistory INNER JOIN htblticketstates ON htblticketstates.ticketstateid = htblhistory.ticketstateid WHERE (htblhistory.ticketid = @p1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 13 OR htblhistory.typeid = 30 OR htblhistory.typeid = 31) ORDER BY htblhistory.date ASC", true, DB.NewDBParameter("@p1", context.Request["tid"]));

					DateTime prevdate = (DateTime)timedata.Rows[0]["date"];
					TimeSpan dif = new TimeSpan(0);
					// An interval between consecutive entries counts only when the earlier entry's
					// state is tracked as work. Example: tracked at 09:00, untracked at 10:00,
					// tracked at 11:00 and datenow 11:30 gives 60 minutes from the first pair. The
					// step below adds 30, so the total is 90.
					for (int i = 1; i < timedata.Rows.Count; i++)
					{
						if (bool.Parse(timedata.Rows[i - 1]["trackaswork"].ToString()))
						{
							dif = dif.Add(((DateTime)timedata.Rows[i]["date"]).Subtract(prevdate));
						}
						prevdate = (DateTime)timedata.Rows[i]["date"];
					}

					// If the latest state is still tracked, the time from it up to datenow is
					// added. The total therefore keeps growing while the ticket stays in such a
					// state.
					if (bool.Parse(timedata.Rows[timedata.Rows.Count - 1]["trackaswork"].ToString()))
					{
						dif = dif.Add(((DateTime)timedata.Rows[0]["datenow"]).Subtract(prevdate));
					}

					// On success, Emsg carries the minute total as text rather than a message.
					// TotalMinutes is a double, so the value can be fractional.
					json.Emsg = dif.TotalMinutes.ToString();
				}
				catch
				{
					json.Emsg = "0";
				}
			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}
			webpage.Response.Write(json.GetJson());
		}
		#endregion


		#region Get Custom Fields For Type

		/// <summary>
		/// Returns the unlinked custom fields (linked = 0) set up for a ticket type, in orderindex
		/// order, each with the ticket's current value as an 8-entry row. Here tid is the ticket
		/// type id and tick is the ticket id.
		/// </summary>
		private static void GetCustomFieldsForType()
		{
			string value = "";
			DataRow dr2;
			DataTable table, table2;

			JsReturnObject json = new JsReturnObject();
			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			try
			{
				// Both ids are parsed inside the try, so a missing or non-numeric value becomes an
				// error response.
				int typeid = Int32.Parse(context.Request["tid"]), tickid = Int32.Parse(context.Request["tick"]);

				table = DB.ExecuteDataset(@"SELECT htbltickettypecustomfield.tickettypecustomfieldid, htbltickettypecustomfield.fieldid, htblcustomfields.name, htblcustomfields.type, htblcustomfields.labeltext, htblcustomfields.editable, htbltickettypecustomfield.requiredoncreation, htbltickettypecustomfield.requiredonclosing, htbltickettypecustomfield.agentonly 
                                        FROM htbltickettypecustomfield INNER JOIN htblcustomfields ON 
                                        htbltickettypecustomfield.fieldid = htblcustomfields.fieldid WHERE htbltickettypecustomfield.tickettypeid = @tid AND htbltickettypecustomfield.linked = 0 ORDER BY htbltickettypecustomfield.orderindex ASC",
								   DB.NewDBParameter("@tid", typeid));
				// Reads the ticket's stored values. The LEFT JOIN adds option colors when data
				// equals a defined value, but only data is read below.
				table2 = DB.ExecuteDataset(@"SELECT htbltickettypecustomfield.tickettypecustomfieldid, htblticketcustomfield.data, htblticketcustomfield.fieldid, htblcustomfields.type, htblcustomfieldvalues.color, htblcustomfieldvalues.color2, 0 AS sortorder FROM htblticketcustomfield 
						JOIN htbltickettypecustomfield ON htbltickettypecustomfield.tickettypecustomfieldid = htblticketcustomfield.tickettypefieldid 
						JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid 
						LEFT OUTER JOIN htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid AND htblticketcustomfield.data = htblcustomfieldvalues.value
                                        WHERE (htblticketcustomfield.ticketid = @tid)",
								   DB.NewDBParameter("@tid", tickid));
				// The values are queried first and then discarded when the user lacks access. The
				// field list is still returned, but with empty values.
				if (!TicketController.HasTicketAccess(tickid))
					table2 = new DataTable();

				foreach (DataRow dr in table.Rows)
				{
					// Only retrieve fields that the agent should see, filter out agent fields
					if (User.Current().IsAgent() || !bool.Parse(dr["agentonly"].ToString()))
					{
						// value is reset for each field. A field with no stored value therefore
						// returns an empty string instead of the previous field's value.
						value = "";
						// This is a linear search through the ticket's values, and the first row
						// with the same tickettypecustomfieldid wins.
						foreach (DataRow dr2t in table2.Rows)
						{
							dr2 = dr2t;
							if (dr2["tickettypecustomfieldid"].ToString() == dr["tickettypecustomfieldid"].ToString())
							{
								value = dr2["data"].ToString();
								break;
							}
						}

						// Name and label come from the translation cache by fieldid, not from the
						// name and labeltext columns. The row is id, name, type, label, editable,
						// value, requiredoncreation and requiredonclosing.
						json.AddedRows.Add(new[] 
						{
							dr["tickettypecustomfieldid"].ToString(), 
							CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.Name, dr["fieldid"].ToString()),  
							dr["type"].ToString(), 
							CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.LabelText, dr["fieldid"].ToString()),  
							dr["editable"].ToString(), 
							value,
							dr["requiredoncreation"].ToString(),
							dr["requiredonclosing"].ToString()
						});
					}
				}

			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}

			webpage.Response.Write(json.GetJson());
		}
		#endregion

		#region Which Tickets Changed

		/// <summary>
		/// Reports which of the client's tickets were updated after the client loaded them. ids is
		/// a comma-separated list, and loaded is a timestamp parsed by DateTime.Parse under the
		/// current culture.
		/// </summary>
		private static void WhichTicketsChanged()
		{
			JsReturnObject json = new JsReturnObject();
			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			try
			{
				String[] tickets = context.Request["ids"].Split(','); DateTime loaded = DateTime.Parse(context.Request["loaded"]);
				foreach (String ticketid in tickets)
				{
					// Entries equal to "null" are skipped. Each other entry, duplicates included,
					// runs its own query and is echoed back as given.
					if (ticketid != "null")
					{
						// A ticket counts as changed when its updated time is later than loaded
						// and it is not marked as spam. An exception on any id ends the loop, and
						// ids already added stay in the rows alongside the error.
						if (DB.ExecuteDataset("SELECT ticketid FROM htblticket WHERE ticketid=@p1 AND updated > @p2 AND spam <> 1", true, DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", loaded)).Rows.Count > 0)
						{
							json.AddedRows.Add(new[] { ticketid });
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}

			webpage.Response.Write(json.GetJson());
		}
		#endregion


		#region Get Custom Field Values

		/// <summary>
		/// Lists the selectable values of the custom field behind the tickettypecustomfieldid given
		/// as the fieldid query value, ordered by value. Each row holds fieldvalueid, value, linked
		/// field ids and the two colors.
		/// </summary>
		private static void GetCustomFieldValues()
		{
			JsReturnObject json = new JsReturnObject();
			string vlinks;
			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			try
			{

				DataTable table = DB.ExecuteDataset(@"SELECT fieldvalueid, [value], color, color2 FROM htblcustomfieldvalues
                        JOIN htblcustomfields ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid 
                        JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid
                        WHERE htbltickettypecustomfield.tickettypecustomfieldid = @p1 ORDER BY [value]",
												DB.NewDBParameter("@p1", context.Request["fieldid"]));

				foreach (DataRow dr in table.Rows)
				{
					vlinks = "";
					// One extra query per value collects that value's link targets. The WHERE on
					// htblcustomfieldvaluelinks drops rows where the LEFT JOIN found nothing, so a
					// value without links gets an empty string. GetCustomFields joins this same
					// fieldid column to tickettypecustomfieldid.
					DataTable tableI = DB.ExecuteDataset(@"SELECT htblcustomfieldvaluelinks.fieldid FROm htblcustomfields
                                            JOIN htblcustomfieldvalues ON htblcustomfieldvalues.fieldid = htblcustomfields.fieldid
                                            JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid
                                            LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldvalueid = htblcustomfieldvalues.fieldvalueid
                                            WHERE htblcustomfieldvaluelinks.fieldvalueid = @p1 AND htbltickettypecustomfield.tickettypecustomfieldid = @p2
                                            ORDER BY htblcustomfields.fieldid",
						DB.NewDBParameter("@p1", dr["fieldvalueid"]),
						DB.NewDBParameter("@p2", context.Request["fieldid"]));
					// The ids are joined with commas and no trailing separator, so 4, 9 and 12
					// give "4,9,12".
					foreach (DataRow dri in tableI.Rows)
					{
						if (vlinks != "")
							vlinks += ",";

						vlinks += dri["fieldid"];
					}
					json.AddedRows.Add(new[] { dr["fieldvalueid"].ToString(), dr["value"].ToString(), vlinks, dr["color"].ToString(), dr["color2"].ToString() });
				}

			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}

			webpage.Response.Write(json.GetJson());
		}
		#endregion


		#region Get Custom Fields

		/// <summary>
		/// Returns the custom fields that a parent drop-down reveals for the chosen values. fvid
		/// lists the chosen value ids, fieldid names the drop-down's tickettypecustomfieldid and
		/// typeid names the ticket type. Rows match GetCustomFieldsForType with fieldid appended as
		/// a ninth entry. They include the ticket's current values when tick names an accessible
		/// ticket.
		/// </summary>
		private static void GetCustomFields()
		{
			string param = "", value, ticket;
			DataTable table, table2;

			JsReturnObject json = new JsReturnObject();
			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;
			List<IDbDataParameter> sqlparams;
			int count;

			string fieldid = context.Request["fieldid"] ?? "";
			// fvid is required, since it is split before the try begins.
			string[] fvids = context.Request["fvid"].Split(',');
			ticket = context.Request["tick"] ?? "";

			try
			{
				int typeid = Int32.Parse(context.Request["typeid"]);
				param = "(";
				sqlparams = new List<IDbDataParameter>();
				count = 1;
				// Each non-empty value id becomes its own numbered parameter in an OR chain. Empty
				// entries from doubled or trailing commas are skipped without using a number. For
				// fvid "5,,9" the text ends "= @p1 OR ... = @p2 OR" before trimming.
				foreach (string fvid in fvids)
				{
					if (fvid != "")
					{
						param += " htblcustomfieldvaluelinks.fieldvalueid = @p" + count + " OR";

						sqlparams.Add(DB.NewDBParameter("@p" + count, fvid));
						count++;
					}
				}
				// TrimEnd strips the trailing "OR". Parameter names end in a digit followed by a
				// space, so nothing else is cut. If no id is non-empty, the clause stays "(", the
				// final SQL contains "()", and the database rejects it into the catch.
				param = param.TrimEnd('O', 'R');

				// Need to get the field id assigned to the drop down
				int dfieldid = (int)DB.ExecuteScalar(@"SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypecustomfieldid = @fieldid ",
					DB.NewDBParameter("@fieldid", fieldid));

				// The int cast of the scalar above throws when no row matches fieldid.
				// htblcustomfieldvaluelinks stores the drop-down's base fieldid as parentfieldid,
				// while the request's fieldid is a tickettypecustomfieldid.
				sqlparams.Add(DB.NewDBParameter("@fieldid", dfieldid));
				sqlparams.Add(DB.NewDBParameter("@typeid", typeid));

				// The WHERE keeps links whose value is one of the chosen ids, whose parent is this
				// drop-down and whose target belongs to the ticket type.
				param += ") AND htblcustomfieldvaluelinks.parentfieldid = @fieldid AND tickettypeid = @typeid";

				// A target field appears once for each chosen value that links to it. Two chosen
				// values that link the same field therefore give two rows.
				table = DB.ExecuteDataset(@"SELECT htbltickettypecustomfield.tickettypecustomfieldid, htblcustomfields.fieldid, htblcustomfields.name, htblcustomfields.type, htblcustomfields.labeltext, htblcustomfields.editable, htblcustomfieldvaluelinks.fieldvalueid,htbltickettypecustomfield.requiredoncreation,htbltickettypecustomfield.requiredonclosing
							FROM htblcustomfields
							JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid    
                            JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid 
							WHERE " + param + " ORDER BY htbltickettypecustomfield.orderindex ASC", sqlparams.ToArray());

				table2 = new DataTable();
				// Values are loaded only for a numeric ticket id the user can access, and
				// "undefined" is excluded explicitly. Otherwise the table stays empty and every
				// value is blank.
				if (ticket != "" && ticket != "undefined" && TicketController.HasTicketAccess(Int32.Parse(ticket)))
				{
					table2 = DB.ExecuteDataset("SELECT htbltickettypecustomfield.tickettypecustomfieldid, htblticketcustomfield.data, htblticketcustomfield.fieldid, htblcustomfields.type, htblcustomfieldvalues.color, htblcustomfieldvalues.color2, 0 AS sortorder FROM htblticketcustomfield \n" +
						"\t\t\t\t\t\tJOIN htbltickettypecustomfield ON htbltickettypecustomfield.tickettypecustomfieldid = htblticketcustomfield.tickettypefieldid \n" +
						"\t\t\t\t\t\tJOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid \n" +
						"\t\t\t\t\t\tLEFT OUTER JOIN htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid AND htblticketcustomfield.data = htblcustomfieldvalues.value\n" +
                        "                        WHERE (htblticketcustomfield.ticketid = @tid)",
					DB.NewDBParameter("@tid", ticket));
				}

				foreach (DataRow dr in table.Rows)
				{
					// Non-agents trigger one agentonly query per row, because the main query does
					// not select that column.
					if (!User.Current().IsAgent() && bool.Parse(DB.ExecuteScalar("SELECT agentonly FROM htbltickettypecustomfield WHERE tickettypecustomfieldid = @id", DB.NewDBParameter("@id", dr["tickettypecustomfieldid"])).ToString()))
						continue;
					value = "";
					foreach (DataRow dr2t in table2.Rows)
					{
						DataRow dr2 = dr2t;
						if (dr2["tickettypecustomfieldid"].ToString() == dr["tickettypecustomfieldid"].ToString())
						{
							value = dr2["data"].ToString();
							// Date values are reparsed and shown in the user's DateFormat. Text
							// that does not parse becomes an empty string, not the raw data.
							if ((int)dr["type"] == (int)CustomFieldType.Date)
							{
								DateTime dt;
								value =	(DateTime.TryParse(value, out dt) ? dt.ToString(User.Current().DateFormat) : "");
							}
							break;
						}
					}

					json.AddedRows.Add(new[] { dr["tickettypecustomfieldid"].ToString(), CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.Name, dr["fieldid"].ToString()), dr["type"].ToString(), CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.LabelText, dr["fieldid"].ToString()), dr["editable"].ToString(), value, dr["requiredoncreation"].ToString(), dr["requiredonclosing"].ToString(), dr["fieldid"].ToString() });
				}

			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}

			webpage.Response.Write(json.GetJson());
		}
		#endregion



		#region Get Template Text
		/// <summary>
		/// Builds a reply template's text in the current user's language. Dragged-in image
		/// references are pointed at stored files, and user and agent placeholders are filled in.
		/// Three rows follow on success: the message, the attached file names and their icons.
		/// </summary>
		private static void GetTemplateText()
		{
			DataTable table;
			string msg;
			int d;
			JsReturnObject json = new JsReturnObject();
			DataTable agent;
			int templateid;
			Page webpage = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			// templateid is parsed before the try and then used as the lookup key into
			// GetTemplates().
			templateid = Int32.Parse(context.Request["templateid"]);
			try
			{
				string msgorg = TemplateController.GetTemplates()[templateid].GetTextTranslation(User.Current().Lang);
				int c;
				msg = "";
				int start = 0;
				// The marker src="cid:[draggedimg]@ is 22 characters long, and c is shifted back
				// to a position in msgorg. From c, +5 is just past src=", +22 is the image name,
				// and d is the closing quote found by searching from c + 15. For template 7,
				// src="cid:[draggedimg]@a.png" becomes src=" + PathPrefix() +
				// helpdesk/templatefiles/_7_a.png", and scanning resumes after the quote.
				while ((c = msgorg.Substring(start, msgorg.Length - start).IndexOf("src=\"cid:[draggedimg]@")) > -1)
				{
					c += start;
					d = msgorg.Substring(c + 15).IndexOf('"') + c + 15;
					msg += msgorg.Substring(start, c + 5 - start) + General.PathPrefix() + "helpdesk/templatefiles/_" + templateid + "_" + msgorg.Substring(c + 22, d - (c + 22)) + "\"";
					start = d + 1;
				}
				// The text after the last marker, or the whole text when there is none, is
				// appended unchanged.
				msg += msgorg.Substring(start, msgorg.Length - start);
				// Replace user
				table = DB.ExecuteDataset(@"SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", context.Request["clientid"]));
				if (table.Rows.Count != 0)
				{
					msg = Regex.Replace(msg, "%USERNAME%", table.Rows[0]["name"].ToString(), RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%USERCOMPANY%", table.Rows[0]["company"].ToString(), RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%USEREMAIL%", table.Rows[0]["email"].ToString(), RegexOptions.IgnoreCase);
				}
				else
				{
					msg = Regex.Replace(msg, "%USERNAME%", "", RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%USERCOMPANY%", "", RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%USEREMAIL%", "", RegexOptions.IgnoreCase);
				}

				// Agent placeholders use the logged-in user's own agent record, not an agent taken
				// from the request.
				agent = DB.ExecuteDataset(@"SELECT * FROM htblusers JOIN htblagents ON htblagents.userid = htblusers.userid WHERE htblagents.agentid = @agentid",
				DB.NewDBParameter("@agentid", User.Current().AgentID));
				if (agent.Rows.Count != 0)
				{
					msg = Regex.Replace(msg, "%AGENTNAME%", agent.Rows[0]["name"].ToString(), RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%AGENTEMAIL%", agent.Rows[0]["email"].ToString(), RegexOptions.IgnoreCase);
				}
				else
				{
					msg = Regex.Replace(msg, "%AGENTNAME%", "", RegexOptions.IgnoreCase);
					msg = Regex.Replace(msg, "%AGENTEMAIL%", "", RegexOptions.IgnoreCase);
				}

				json.AddedRows.Add(new[] { msg });

				List<string> fileinfo = new List<string>();
				List<string> fileicons = new List<string>();

				// Attached files are found in the template files folder by the name prefix
				// templateid + "_". When any exist, the names row starts with the prefix length,
				// e.g. "3" for templateid 12. Icon i therefore belongs to name i + 1.
				if (Directory.Exists(FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles)))
				{
					DirectoryInfo info = new DirectoryInfo(FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles));
					FileInfo[] Dirfiles = info.GetFiles(context.Request["templateid"] + "_*");
					if (Dirfiles.Length != 0)
					{
						fileinfo.Add((context.Request["templateid"].Length + 1).ToString());
					}
					foreach (FileInfo file in Dirfiles)
					{
						fileinfo.Add(file.Name);
						fileicons.Add(General.GetIcon(file.Name));
					}
				}

				// Both rows are added even when empty, so a successful response has exactly three
				// rows.
				json.AddedRows.Add(fileinfo.ToArray());
				json.AddedRows.Add(fileicons.ToArray());

			}
			catch (Exception ex)
			{
				ErrorLogging.LogToFile(ex);
				json.Error = true;
				json.Emsg = ex.Message;
			}

			webpage.Response.Write(json.GetJson());
		}
		#endregion
	}
}
