/*
 * Renders a ticket's custom fields as HTML table rows and serves several helpdesk requests that
 * answer with JSON. RenderTicketCustomField finds each field's definition in the given fields, the
 * cached ticket type or the cached custom-field list, fills in a missing value from
 * htblticketcustomfield, and formats the value with CustomFieldDisplay. It then calls itself for
 * the fields linked to the chosen values, so nested fields appear indented under their parent. The
 * other methods dismiss reminders, build a team-based SQL filter, look up a ticket's agent, and
 * cache a short ticket description and SLA markup. MergeWithADUser moves every reference from one
 * user to another and then deletes the first user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Models;
using LS.Utility;
using LS.WS.Exclude;
using Newtonsoft.Json;
using Page = System.Web.UI.Page;
using CacheItem = LS.Enums.CacheItem;
namespace LS.WS{
	public partial class HelpdeskActions{
		#region HelpdeskActions

		/// <summary>
		/// Returns "" when no definition is found, when the value is empty, or when independant is
		/// set and the field belongs to the ticket type. fieldCount is passed by ref through every
		/// recursive call, so it ends up counting all rows rendered, nested ones included.
		/// nestCount -1 gives no arrow image; otherwise the arrow is indented 20px per level, so
		/// nestCount 2 gives a 40px margin. dataResults maps a field ID to the field holding its
		/// stored value and is used only to fill linked fields.
		/// </summary>
		private static string RenderTicketCustomField(HDCustomField customField, int nestCount, int typeID, bool independant, ref int fieldCount,
			int ticketid,
			Dictionary<int, HDCustomField> dataResults,
			Dictionary<int, HDCustomField> fields = null, bool addInfoDots = true)
		{
			// Retrieve custom field format info
			var cfttr = new StringBuilder();

			HDCustomField parentCustomField;
			HDCustomField cloned;
			CustomFieldValue selectedValue;

			// Field definitions keyed by HDCustomFieldID. A non-null fields argument wins over the
			// cached ticket type; recursive calls pass the parent value's linked fields here.
			Dictionary<int, HDCustomField> tcfFormat = null;

			// first try to get it from cached tickettype
			lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
			{
				var cachedTicketTypes = TicketTypeController.GetClonedCachedTicketTypes();

				if (fields != null) {
					tcfFormat = fields;
				}else if (cachedTicketTypes.ContainsKey(typeID)){
					tcfFormat = cachedTicketTypes[typeID].CustomFields;
				}
			}

			// not existing in tickettype, take customfield definition
			if (tcfFormat != null)
			{
				var fid = customField.HDCustomFieldID;
				var existsInTicketType = tcfFormat.ContainsKey(customField.HDCustomFieldID);

				parentCustomField = null;

				lock (CacheController.GetFromCache(CacheItem.HDCustomfields_lock))
				{
					var cachedCustomFields = HDCustomFieldController.GetClonedCachedCustomFields();

					// A field listed in tcfFormat takes that definition; otherwise the global
					// custom-field cache supplies it, as it does for nested fields.
					if (existsInTicketType)
					{
						parentCustomField = tcfFormat[customField.HDCustomFieldID];
					}else if (cachedCustomFields.ContainsKey(fid))
					{
						// nested customfield
						parentCustomField = cachedCustomFields[fid];
					}
				}

				if (independant && existsInTicketType)
					return "";

				if (parentCustomField != null){
					var data = "";
					var typeTcf = customField.Type;

					// With no value on the field itself, the first non-empty stored value for the
					// same field on this ticket is used, skipping rows for this ticket-type field.
					if (string.IsNullOrEmpty(customField.Data))
					{
						var tcfTable = DB.ExecuteDataset("SELECT * FROM htblticketcustomfield WHERE fieldid = @fieldid AND data <> '' AND (tickettypefieldid <> @tickettypefieldid  OR tickettypefieldid IS NULL) AND ticketid=@ticketid",
							true, DB.NewDBParameter("@fieldid", fid), DB.NewDBParameter("@tickettypefieldid", customField.TypeCustomFieldID), DB.NewDBParameter("@ticketid", ticketid));

						if (tcfTable.Rows.Count > 0)
						{
							data = (string)tcfTable.Rows[0]["data"];
						}
						else
						{
							data = "";
						}
					}
					else
					{
						data = customField.Data;
					}

					// An empty value renders nothing, and its linked fields are not rendered
					// either.
					if (data != "")
					{
						selectedValue = null;
						// The loop does not break, so if several values share the same name, the
						// last one wins.
						foreach (var cfv in parentCustomField.Values.Values)
						{
							if (cfv.Name == data)
							{
								selectedValue = cfv;
							}
						}


						fieldCount++;

						cfttr.AppendLine("<tr>");

						cfttr.AppendLine("<td style='white-space: nowrap; vertical-align: top;'>" + (nestCount == -1
							? ""
							: "<img style='margin-left: " + nestCount * 20 + "px; margin-right: 5px;' alt='' src='" + General.PathPrefix() +
							  "images/ar3.gif' valign='absbottom' width='16' height='16'>") + "<strong>" + HttpUtility.HtmlEncode(customField.GetNameTranslation()) +
						                 ":</strong>&nbsp;</td>");
						cfttr.AppendLine("<td style='word-break: break-word; vertical-align: top;max-width: 700px; overflow-wrap: break-word;'>");

						// The icon filename is Color2 with '#' removed, so "#3366cc" becomes
						// images/dynamic/3366cc.png. No icon is shown when Color1 is empty or when
						// either colour is "#ffffff".
						if (selectedValue != null && typeTcf == CustomFieldType.ColorCombobox){
							if (selectedValue.Color1 != "" && selectedValue.Color1 != "#ffffff" && selectedValue.Color2 != "#ffffff"){
								cfttr.AppendLine("<img align='absbottom' width='16' height='16' alt='' src='" + General.PathPrefix() + "images/dynamic/" +
								                 selectedValue.Color2.Replace("#", "") + ".png'/>");
							}
						}

						cfttr.AppendLine(CustomFieldDisplay(typeTcf, data));

						cfttr.AppendLine("</td>");

						// info dot
						cfttr.AppendLine("<td style='vertical-align: top;'>");
						// The label text is HTML-encoded twice and placed after a leading "1" in
						// the rel attribute. The empty cell is written even when addInfoDots is
						// false, so every row keeps three cells.
						if (addInfoDots){
							if (customField.LabelText != "")
								cfttr.AppendLine(
									"<img align='absbottom' class='infoImageBalloon" +
									"' style='cursor: help; margin-left: 5px;vertical-align: middle;width: 14px;height: 14px;' src='" + General.PathPrefix() +
									"images\\unknown16.png' width='12' height='12' rel='1" +
									HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(customField.GetLabelTextTranslation())) + "'/>");
						}
						cfttr.AppendLine("</td>");

						cfttr.AppendLine("</tr>");

						var tcfFormatValues = parentCustomField?.Values;

						if (tcfFormatValues != null && tcfFormatValues.Count != 0){
							// display extra linked fields
							Dictionary<int, HDCustomField> fillins;
							// The value named "filled in" (any letter case) supplies fields shown
							// whatever was chosen. If there is no such value, reading .Value gives
							// a null reference; if there are two, SingleOrDefault throws. Either
							// way the catch falls back to an empty dictionary.
							try{
								fillins = tcfFormatValues.AsEnumerable().SingleOrDefault(pair =>
										pair.Value.Name.ToString().ToLowerInvariant() == "filled in")
									.Value.LinkedFields ??
								          new Dictionary<int, HDCustomField>();
							}
							catch{
								fillins =
									new Dictionary<int, HDCustomField>();
							}

							// Only linked fields with an entry in dataResults are rendered. Data
							// is set on the clone rather than on cf, so the dictionary entry keeps
							// its own Data.
							foreach (var cf in fillins.Values){
								cloned = cf.Clone();
								if (dataResults.ContainsKey(cf.HDCustomFieldID)){
									cloned.Data = dataResults[cf.HDCustomFieldID].Data;

									// recursive rendering of nested fields
									cfttr.AppendLine(RenderTicketCustomField(cloned, nestCount + 1, typeID, independant, ref fieldCount, ticketid, dataResults,
										fillins, addInfoDots));
								}
							}

							// display multiselect optionized fields
							if (customField.Type == CustomFieldType.MultiSelect){
								// The stored value is comma-separated, so "A,B" looks up the
								// linked fields of value "A" and then of "B". Names are matched
								// exactly and case-sensitively, with no trimming.
								foreach (var enteredValue in data.Split(',').ToList()){
									var chosenValue = tcfFormatValues.AsEnumerable().SingleOrDefault(pair =>
										pair.Value.Name.ToString() == enteredValue);
									// A value name with no match yields a default pair whose Value
									// is null, which leads to an empty linked-field set.
									var linkedFields = chosenValue.Value != null
										? chosenValue.Value.LinkedFields ?? new Dictionary<int, HDCustomField>()
										: new Dictionary<int, HDCustomField>();
									foreach (var cf in linkedFields.Values){
										cloned = cf.Clone();
										if (dataResults.ContainsKey(cf.HDCustomFieldID)){
											cloned.Data = dataResults[cf.HDCustomFieldID].Data;

											// recursive rendering of nested fields
											cfttr.AppendLine(RenderTicketCustomField(cloned, nestCount + 1, typeID, independant, ref fieldCount, ticketid,
												dataResults,
												linkedFields, addInfoDots));
										}
									}
								}
							}
							// normal fields
							else{
								// For a single-value field, the first value whose name exactly
								// equals data supplies the linked fields.
								var chosenValue = tcfFormatValues.AsEnumerable().FirstOrDefault(pair =>
									pair.Value.Name.ToString() == data);
								if (chosenValue.Value != null){
									var linkedFields = chosenValue.Value.LinkedFields ?? new Dictionary<int, HDCustomField>();
									foreach (var cf in linkedFields.Values){
										cloned = cf.Clone();
										if (dataResults.ContainsKey(cf.HDCustomFieldID)){
											cloned.Data = dataResults[cf.HDCustomFieldID].Data;

											// recursive rendering of nested fields
											cfttr.AppendLine(RenderTicketCustomField(cloned, nestCount + 1, typeID, independant, ref fieldCount, ticketid,
												dataResults,
												linkedFields, addInfoDots));
										}
									}
								}
							}
						}
					}
				}
			}

			return cfttr.ToString();
		}
		/// <summary>
		/// Whitespace-only data returns "". Every other case wraps the formatted value in markup
		/// according to the field type.
		/// </summary>
		internal static string CustomFieldDisplay(CustomFieldType type, string data){
			var ret = "";
			if (data.Trim() != ""){
				switch (type){
					#region date

					// The value is parsed with the current culture and reformatted with the user's
					// DateFormat. Text that does not parse is written unchanged inside the span.
					case CustomFieldType.Date:
						ret = "<span class='displayspan'>";
						try{
							DateTime check;
							if (DateTime.TryParse(data, out check))
								ret += (string.Format("{0:" + User.Current().DateFormat + "}", check));
							else{
								ret += (data);
							}
						}
						catch
						{
						}
						ret += ("</span>");
						break;

					#endregion

					#region datetime

					case CustomFieldType.DateTime:
						ret = "<span class='displayspan'>";
						try{
							DateTime check;
							if (DateTime.TryParse(data, out check))
								ret += (string.Format("{0:" + User.Current().ShortDateTimeFormat + "}", check));
							else{
								ret += (data);
							}
						}
						catch{
						}
						ret += ("</span>");
						break;

					#endregion

					#region checkbox

					// Only the exact string "1" shows the translated Yes; anything else, such as
					// "0" or "true", shows No.
					case CustomFieldType.Checkbox:
						ret = "<span class='displayspan'> " + (data == "1" ? Tr.Do("Yes" ) : Tr.Do("No" )) + "</span>";
						break;

					#endregion

					#region hyperlink

					case CustomFieldType.Hyperlink:
						var s = HttpUtility.HtmlAttributeEncode(data);
						var tcfHrefLower = s.ToLower();
						ret = "<span class='displayspan'><a href='" + (tcfHrefLower.Contains("://") || Constants.UrlProtocols.Any(s1 => tcfHrefLower.StartsWith(s1))
							? s
							: "http://" + s) + "'>" + (HttpUtility.HtmlEncode(data)) + "</a></span>";
						break;

					#endregion

					#region currency

					// The amount is shown as stored, followed by the current culture's currency
					// symbol in a separate span, for example "12.50" then "$" under en-US.
					case CustomFieldType.Currency:
						ret = "<span class='displayspan'>" + HttpUtility.HtmlEncode(data) + "</span>" + "<span class='displayspan'>" +
						      HttpContext.Current.Server.HtmlEncode(
							      CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) +
						      "</span>";
						break;

					#endregion

					#region multiselect

					// Each comma-separated part becomes its own encoded list item, so "A, B" gives
					// "A" and " B" with the space kept.
					case CustomFieldType.MultiSelect:
						var html = new StringBuilder();
						List<string> enteredValues = data.Split(',').ToList();
						html.AppendLine("<ul style='margin-top:0px;margin-bottom:0px;padding:0;list-style:none;'>");
						foreach (var enteredValue in enteredValues)
						{
							html.AppendLine("<li>" + HttpUtility.HtmlEncode(enteredValue) + "</li>");
						}
						html.AppendLine("</ul>");
						ret = html.ToString();
						break;

					#endregion

					default:
						ret = "<span class='displayspan'>" + HttpUtility.HtmlEncode(data) + "</span>";
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// With intern set, schedid is dismissed and no response is written. Otherwise the reminder
		/// ID comes from the "eid" request value and a JSON result is written. A bad eid or a
		/// failed dismissal is logged and returned as an error message.
		/// </summary>
		internal static void DismissEvent(bool intern = false, int schedid = 0){
			var page = (Page)HttpContext.Current.Handler;
			var con = HttpContext.Current;
			var data = new JsReturnObject();
			try{
				EventReminderController.DismissReminder(intern ? schedid : int.Parse(con.Request["eid"]), User.Current().AgentID);
				User.Current();
			}
			catch (Exception e){
				ErrorLogging.LogToFile(e);
				data.Error = true;
				data.Emsg = e.Message;
			}

			if (!intern)
				page.Response.Write(data.GetJson());
		}
		public static object[] GetTeamLimitation(ref int teller, WebUser user = null){
			var teamQuery = " AND (htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";

			var parameters = new List<IDbDataParameter>();
			if (user == null)
				user = User.Current();
			var agentDb = AgentController.GetCachedAgent(user.AgentID);
			var cachedTeams = agentDb?.Teams ?? new Dictionary<int, Team>();

			var doneTT = new List<string>();

			try{
				foreach (var desk in cachedTeams.Values){
					teamQuery += " OR htblticketteam.teamid = " + desk.TeamID;

					// The team's ticket-type keys become strings through a join and split. doneTT
					// stops an ID shared by two teams from being added twice.
					var ttIDs =
						string.Join(",", (desk.TicketTypes ?? new Dictionary<int, TicketType>()).Keys)
							.Split(new[]{','}, StringSplitOptions.RemoveEmptyEntries);

					foreach (var ttIDvar in ttIDs){
						if (!doneTT.Contains(ttIDvar)){
							teamQuery += " OR htblticket.tickettypeid = @p" + teller;
							parameters.Add(DB.NewDBParameter("@p" + teller, ttIDvar));
							teller++;
							doneTT.Add(ttIDvar);
						}
					}
				}
				// An agent with no teams gets a teamid = -1 term, so only the subscriber,
				// assignee, requester and relation terms below can match.
				if (cachedTeams.Count == 0){
					teamQuery += " OR htblticketteam.teamid = -1";
				}
			}
			catch (Exception e){
				ErrorLogging.LogToFile(e);
			}

			// Tickets the user subscribes to, is assigned, requested, or is related to are also
			// allowed.
			teamQuery += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)";

			teamQuery += " OR htblticket.agentid = @agentid OR htblticket.fromuserid = @userid";
			teamQuery += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid AND ticketid IS NOT NULL))";

			return new object[]{teamQuery, parameters};
		}


		/// <summary>
		/// The inner joins return a row only when the ticket's agent has a user record. In that
		/// case, name, domain and username are returned as one added row; otherwise the JSON has no
		/// rows. JSON is written in both the success and error cases.
		/// </summary>
		private static void CheckTicketAgent(){
			var page = (Page)HttpContext.Current.Handler;
			var con = HttpContext.Current;
			var data = new JsReturnObject();
			try{
				var ticketid = int.Parse(con.Request["id"]);

				var db = DB.ExecuteDataset(@"SELECT htblticket.agentid, htblusers.name, htblusers.userdomain, htblusers.username FROM htblticket INNER JOIN 
                                                    htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN
                                                    htblusers ON htblusers.userid = htblagents.userid WHERE htblticket.ticketid = @p1", true, DB.NewDBParameter("@p1", ticketid));

				if (db.Rows.Count > 0){
					data.AddedRows.Add(new[]{
						db.Rows[0]["name"].ToString(), db.Rows[0]["userdomain"].ToString(), db.Rows[0]["username"].ToString()
					});
				}
			}
			catch (Exception e){
				ErrorLogging.LogToFile(e);
				data.Error = true;
				data.Emsg = e.Message;
			}

			page.Response.Write(data.GetJson());
		}

		/// <summary>
		/// Entries are keyed by the ticket ID as a string; refresh skips the cache read but still
		/// stores the result. The notetype-3 note is stripped of tags, trimmed, and runs of two or
		/// more whitespace characters become one space. The result is then cut to 250 characters.
		/// For example, "&lt;p&gt;Hi&lt;/p&gt;\n\n  there" becomes "Hi there".
		/// </summary>
		internal static string SimpleTicketDescription(int ticketid, bool refresh = false){
			string simpleDescription;
			System.Runtime.Caching.CacheItem cachedSimpleDescription;
			lock (CacheController.GetFromCache(CacheItem.Ticketdescription_lock))
			{
				cachedSimpleDescription =
					((MemoryCache) CacheController.GetFromCache(CacheItem.Ticketdescription)).GetCacheItem(ticketid.ToString(),
						null);
			}
			if (cachedSimpleDescription != null && !refresh)
			{
				simpleDescription = cachedSimpleDescription.Value.ToString();
			}
			else{
				// The query runs outside the lock, so the cache lock is not held during database
				// access.
				var desc = DB.ExecuteDataset("SELECT note FROM htblnotes WHERE ticketid = @p1 AND notetype = 3", true,
					DB.NewDBParameter("@p1", ticketid));

				simpleDescription = (desc.Rows.Count > 0) ? desc.Rows[0][0].ToString() : "";
				simpleDescription = Regex.Replace(Regex.Replace(simpleDescription, "<[^>]+>", "").Trim(), @"\s{2,}", " ");
				simpleDescription = simpleDescription.Length > 250 ? simpleDescription.Substring(0, 250) : simpleDescription;
				lock (CacheController.GetFromCache(CacheItem.Ticketdescription_lock)){
					var cache = (MemoryCache)CacheController.GetFromCache(CacheItem.Ticketdescription);
					cachedSimpleDescription = cache.GetCacheItem(ticketid.ToString(), null);

					// The entry is checked again under the lock because another request may have
					// added it during the query. Replacing an entry through the indexer uses
					// MemoryCache's default policy, so only newly added entries get the 24-hour
					// sliding expiration.
					if (cachedSimpleDescription != null)
					{
						cache[ticketid.ToString()] = simpleDescription;
					}
					else{
						cache.Add(ticketid.ToString(), simpleDescription, new CacheItemPolicy{
							SlidingExpiration = TimeSpan.FromHours(24)
						}, null);
					}
				}
			}
			return simpleDescription;
		}

		/// <summary>
		/// Results are cached per ticket in an Application dictionary as {dt in invariant format,
		/// html}. A cached entry is reused only when dt matches, so passing a different dt forces a
		/// rebuild.
		/// </summary>
		internal static string GetSLAFinal(int ticketid, DateTime dt){
			var context = HttpContext.Current;

			var slaInl = "";
			var tsDict = new Dictionary<int, string[]>();
			string[] cachedSla = null;
			
			lock (context.Application["lock_ticketSLAfinals"])
			{
				tsDict = (Dictionary<int, string[]>) context.Application["ticketSLAfinals"];
				tsDict.TryGetValue(ticketid, out cachedSla);
			}
			if (cachedSla != null && cachedSla[0] == dt.ToString(CultureInfo.InvariantCulture))
			{
				slaInl = cachedSla[1];
			}
			else{
				#region get and set
				// Initial response uses the earliest type-11 or type-30 history row outside state
				// 1 whose notetype-1 note was written by an agent other than the ticket's
				// requester. Resolution uses the latest type-1 or type-30 history row in state 1.
				var ticketsDone = DB.ExecuteDataset(@"SELECT TOP 1 htblhistory.date, htblticket.slainitial, htblticket.slaresolved, htblticket.resolvecalc
                        FROM htblticket INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid INNER JOIN
                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblhistory.noteid = htblnotes.noteid AND htblticket.fromuserid <> htblnotes.userid
                        WHERE (htblhistory.ticketstateid <> 1) AND (htblhistory.typeid = 11 OR htblhistory.typeid = 30) AND (htblhistory.ticketid = @p1) AND
                        (htblnotes.notetype = 1) AND (htblnotes.userid IN (SELECT userid FROM htblagents)) ORDER BY htblhistory.date",
					DB.NewDBParameter("@p1", ticketid));
				var ticketsRunning = DB.ExecuteDataset(@"SELECT TOP 1 htblhistory.date, htblticket.slainitial, htblticket.slaresolved, CASE WHEN htblticket.resolvecalc = 1 THEN 1 ELSE 0 END AS reso 
                        FROM htblticket INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                        WHERE (htblhistory.ticketstateid = 1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND 
                        htblhistory.ticketid = @p1 ORDER BY htblhistory.date DESC", DB.NewDBParameter("@p1", ticketid));
				// When neither query returns a row, the empty string is still cached for this dt.
				if (ticketsDone.Rows.Count > 0 || ticketsRunning.Rows.Count > 0){
					try{
						slaInl = "<dl style=\"margin: 0px;\"><dd title=\"" + Tr.Do("Initial response" ) + "\"><img align=\"absbottom\" alt=\"\" src=\"" +
						         General.PathPrefix() + "images/clock-select.png\"/>&nbsp;";
						if (ticketsDone.Rows.Count > 0){
							// A negative remaining time is shown red with "- "; otherwise it is
							// shown green. For example, 26h 5m splits as 1 day, 26-24 = 2 hours
							// and 1565-120-1440 = 5 minutes, giving "1d 2h 5m ". Zero parts are
							// left out, so under one minute shows nothing.
							var diffInit = (DateTime)ticketsDone.Rows[0]["slainitial"] - (DateTime)ticketsDone.Rows[0]["date"];
							slaInl += "<span style=\"color: #" + (diffInit < new TimeSpan(0) ? "ff0000" : "55aa55") + "\">" + (diffInit < new TimeSpan(0) ? "- " : " ");
							var diffInitDays = (int)Math.Floor(diffInit.Duration().TotalDays);
							var diffInitHours = (int)Math.Floor(diffInit.Duration().TotalHours) - diffInitDays * 24;
							var diffInitMinutes = (int)Math.Floor(diffInit.Duration().TotalMinutes) - diffInitHours * 60 - diffInitDays * 24 * 60;
							slaInl += (diffInitDays > 0 ? diffInitDays + "d " : "") + (diffInitHours > 0 ? diffInitHours + "h " : "") +
							          (diffInitMinutes > 0 ? diffInitMinutes + "m " : "") + "</span>";
						}
						else{
							slaInl += "?";
						}
						slaInl += "</dd><dd title=\"" + Tr.Do("Resolved" ) +
						          "\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/clock-select-remain.png\"/>&nbsp;";
						if (ticketsRunning.Rows.Count > 0){
							// When reso is 1, slaresolved is the deadline itself. Otherwise
							// slaresolved holds a duration stored as an offset from 1900-01-01,
							// added to slainitial. For example, 1900-01-02 08:00 adds 1 day 8
							// hours.
							var diffResol = ((ticketsRunning.Rows[0]["reso"].ToString() == "1"
								                  ? (DateTime)ticketsRunning.Rows[0]["slaresolved"]
								                  : ((DateTime)ticketsRunning.Rows[0]["slainitial"]).Add((DateTime)ticketsRunning.Rows[0]["slaresolved"] - new DateTime(1900, 1, 1))) -
							                 (DateTime)ticketsRunning.Rows[0]["date"]);
							slaInl += "<span style=\"color: #" + (diffResol < new TimeSpan(0) ? "ff0000" : "55aa55") + "\">" + (diffResol < new TimeSpan(0) ? "- " : " ");
							var diffResolDays = (int)Math.Floor(diffResol.Duration().TotalDays);
							var diffResolHours = (int)Math.Floor(diffResol.Duration().TotalHours) - diffResolDays * 24;
							var diffResolMinutes = (int)Math.Floor(diffResol.Duration().TotalMinutes) - diffResolHours * 60 - diffResolDays * 24 * 60;
							slaInl += (diffResolDays > 0 ? diffResolDays + "d " : "") + (diffResolHours > 0 ? diffResolHours + "h " : "") +
							          (diffResolMinutes > 0 ? diffResolMinutes + "m " : "") + "</span>";
						}
						else{
							slaInl += "?";
						}
						slaInl += "</dd></dl>";
					}
					catch{
						// A failed cast, such as a NULL date column, empties the markup, and that
						// empty value is then cached.
						slaInl = "";
					}
				}

				lock (context.Application["lock_ticketSLAfinals"])
				{
					// Removing before adding overwrites any entry another request stored since the
					// first read, which avoids a duplicate-key exception from Add.
					if (((Dictionary<int, string[]>) context.Application["ticketSLAfinals"]).ContainsKey(ticketid))
					{
						((Dictionary<int, string[]>) context.Application["ticketSLAfinals"]).Remove(ticketid);
					}
					((Dictionary<int, string[]>) context.Application["ticketSLAfinals"]).Add(ticketid, new[]{dt.ToString(CultureInfo.InvariantCulture), slaInl});
				}
				#endregion
			}
			return slaInl;
		}
		
		/// <summary>
		/// Only the first ID in "clientid" is the target user; "id" is the user being removed.
		/// History rows are re-pointed in all three user columns, along with tickets, notes,
		/// last-note authors and user relations. The source user is then deleted, and luceneadded
		/// is cleared on the history of every ticket linked to the target. A CustomException is not
		/// written to the log file, but every error is returned in the JSON.
		/// </summary>
		private static void MergeWithADUser(){
			var page = (Page)HttpContext.Current.Handler;
			var con = HttpContext.Current;
			var data = new JsReturnObject();
			try{
				var clientids = con.Request["clientid"].Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);

				var userid = int.Parse(con.Request["id"]);

				var emailadADUser =
					DB.ExecuteDataset(
						"SELECT htblusers.email uem FROM htblusers WHERE htblusers.userid = @p1",
						DB.NewDBParameter("@p1", clientids[0]));

				var email = "";
				var email2 = Utils.FixDbNull<string>(DB.ExecuteScalar("Select name from htblUsers  where userid = @userid",
					DB.NewDBParameter("@userid", userid)));
				var admail =
					Utils.FixDbNull<string>(DB.ExecuteScalar("Select name from htblUsers  where userid = @userid",
						DB.NewDBParameter("@userid", clientids[0])));
				// The source email is read here, before the DELETE, and is copied to the target
				// only when the target's email is empty.
				if (emailadADUser.Rows[0][0].ToString() == ""){
					email =
						DB.ExecuteScalar(
							@"SELECT email FROM htblusers WHERE userid = @p1",
							DB.NewDBParameter("@p1", userid)).ToString();
				}

				DB.ExecuteNonQuery(@"UPDATE htblhistory SET userid = @p1, luceneadded = 0 WHERE userid = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));
				DB.ExecuteNonQuery(@"UPDATE htblhistory SET userid2 = @p1, luceneadded = 0 WHERE userid2 = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));
				DB.ExecuteNonQuery(@"UPDATE htblhistory SET userid3 = @p1, luceneadded = 0 WHERE userid3 = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));

				DB.ExecuteNonQuery(@"UPDATE htblticket SET fromuserid = @p1 WHERE fromuserid = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));
				DB.ExecuteNonQuery(@"UPDATE htblnotes SET userid = @p1 WHERE userid = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));
				DB.ExecuteNonQuery(@"UPDATE htblticket SET userid_lastnote = @p1 WHERE userid_lastnote= @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));

				DB.ExecuteNonQuery(@"UPDATE htblticketuserrelation SET userid = @p1 WHERE userid = @p2",
					DB.NewDBParameter("@p1", clientids[0]), DB.NewDBParameter("@p2", userid));
				DB.ExecuteNonQuery(@"DELETE FROM htblusers WHERE userid = @p1",
					DB.NewDBParameter("@p1", userid));

				DB.ExecuteNonQuery(
					@"UPDATE htblhistory SET luceneadded = 0 WHERE htblhistory.ticketid in (SELECT ticketid FROM htblticket WHERE fromuserid = @p1) OR 
                                    htblhistory.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1) OR 
                                    htblhistory.ticketid IN (SELECT ticketid FROM htblnotes WHERE userid = @p1)",
					DB.NewDBParameter("@p1", clientids[0]));

				if (email != ""){
					DB.ExecuteNonQuery(@"UPDATE htblusers SET email = @p1 WHERE userid = @p2",
						DB.NewDBParameter("@p1", email), DB.NewDBParameter("@p2", clientids[0]));
				}
				// email2 and admail hold the name column of each user, not an email address.
				LoggingController.InsertLogItem(LogAction.Changed, "Merged user '" + email2 + "' with AD user '" + admail + "'. (Users)", User.Current());
			}
			catch (Exception e){
				if (e.GetType() != typeof (CustomException)){
					ErrorLogging.LogToFile(e);
				}
				data.Error = true;
				data.Emsg = e.Message;
			}

			page.Response.Write(data.GetJson());
		}

		#endregion
	}
}
