/*
 * Creates a helpdesk ticket from the current request's form fields and writes a JSON result object
 * to the response. It resolves the ticket type first, because that type's settings decide which
 * optional fields are read. It then validates the subject and description and inserts the ticket
 * row and its first note. Using the new ticket id and note id, it attaches an email account, a
 * team, assets, an agent, history entries, attachments, custom fields, subscribers and CC users,
 * and finally sets SLA and last-note data. An exception that reaches the outer handlers after the
 * ticket row exists deletes that row and returns the message with the error flag set.
 */
namespace LS.WS {
	using LS.Enums;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Web;
	using System.Web.Services;
	using System.Timers;
	using System.Data.Common;
	using System.Globalization;
	using LS.Exceptions;
	using LS.WS.Exclude;
	using System.Dynamic;
	using LS.Controllers;
	using System.Data.SqlClient;
	using System.ComponentModel.Design;
	using System.Security.Policy;
	using System.Runtime.Caching;

	public partial class HelpdeskActions {
		//--------------------- tickets ---------------------
		#region tickets

		private static void SaveNewTicket() {
			HttpContext currentContext = HttpContext.Current;
			// Stays 0 until the ticket insert returns the new id; the catch blocks delete the
			// ticket only when this is nonzero.
			int tid = 0;
			// Holds the id written to the ticket's agentid column; 0 means no agent ends up
			// assigned, which decides the history branch further down.
			int assignteam = 0;
			int deadtype;
			// On success Emsg carries the new ticket id as text; on failure it carries the message
			// and Error is set. It is serialized at the end either way.
			Exclude.JsReturnObject retobj = new Exclude.JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			currentContext = HttpContext.Current;

			try {
				// A non-empty "error" field aborts before anything is saved; being a
				// CustomException, it is returned without being logged.
				if (!string.IsNullOrEmpty(currentContext.Request["error"])) {
					throw new CustomException(currentContext.Request["error"], "");
				}
				deadtype = 0;
				// Type resolution falls back in order: request "ttype", then the setup row's
				// default, then the first key from GetTicketTypes. For example, a missing or
				// non-numeric ttype leaves 0, so the setup default is tried next.
				int.TryParse(currentContext.Request["ttype"], out deadtype);

				if (deadtype == 0) {
					int.TryParse(((DataTable)currentContext.Application["hdsetup"]).Rows[0]["defaulttickettype"].ToString(), out deadtype);
				}

				if (deadtype == 0) {
					deadtype = TicketTypeController.GetTicketTypes().Keys.First();
				}

				// Extra options are on when the type's Extraticketoptions is 1 for everyone, or 2
				// and the user is an agent. This flag gates source, concerning client, assets,
				// agent, subscribers, personal and agent-initiated fields.
				bool isExtraTicketOptionsAllowed = (TicketTypeController.GetClonedCachedTicketTypes()[deadtype].Extraticketoptions == 1 || ((TicketTypeController.GetClonedCachedTicketTypes()[deadtype].Extraticketoptions == 2 && User.Current().IsAgent())));
				bool ccOtherUsers = TicketTypeController.GetClonedCachedTicketTypes()[deadtype].Addccusers;
				// Pipe-separated custom field ids; empty entries are skipped later. A missing
				// field makes Split throw, which the generic handler reports.
				string[] customfields = currentContext.Request["customfields"].Split('|');
				bool sendStateChangedEmail = isExtraTicketOptionsAllowed && currentContext.Request["agentinit"] != null && currentContext.Request["agentinit"] == "on";
				// CC clients are read when either flag is set; the non-short-circuit | gives the
				// same result as || for these two bools.
				string[] ccClients = isExtraTicketOptionsAllowed | ccOtherUsers ? currentContext.Request["ccclients"].Split(',') : new string[0];
				bool setpersonal = isExtraTicketOptionsAllowed && currentContext.Request["setpersonal"] != null && currentContext.Request["setpersonal"] == "on";
				// A value of 3 discards the description and uses an empty note; a value of 1
				// requires a non-empty description, as checked below.
				int noteInitialDescription = TicketTypeController.GetClonedCachedTicketTypes()[deadtype].Initialdescription;
				string title = currentContext.Request["tsubject"];
				string note;
				// The length is checked before trimming and before any insert, so nothing needs
				// deleting when this throws.
				if (title.Length > 500) {
					throw new CustomException(Tr.Do("The subject is too long. (Maximum 500 characters)"), "");
				}
				if (noteInitialDescription == 3) {
					note = ""; // No default is programed
				} else {
					note = currentContext.Request["tdescription"].Trim();
				}
				int sourceid = (int)((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["defaultsourceid"];
				if (title.Trim().Length > 0) {
					// "&nbsp;" is turned into a space so a description made only of non-breaking
					// spaces counts as empty when a description is required.
					if (noteInitialDescription != 1 || (note.Replace("&nbsp;", " ").Trim().Length > 0)) {
						DataRow Main_Settings = ((DataTable)currentContext.Application["hdsetup"]).Rows[0];

						// The request priority is used only when it is present and the user is an
						// agent or the type allows Initialpriority; otherwise the setup default
						// priority applies.
						int priority = (currentContext.Request["tpriority"] == null ||
							(!User.Current().IsAgent() && !TicketTypeController.GetClonedCachedTicketTypes()[deadtype].Initialpriority)) ?
							int.Parse(Main_Settings["defaultpriority"].ToString()) :
							int.Parse(currentContext.Request["tpriority"]);
						// The selected source applies only with extra options; a missing
						// sourceselect falls back to the setup default source.
						int source = isExtraTicketOptionsAllowed ? int.Parse(currentContext.Request["sourceselect"] ?? sourceid.ToString()) : sourceid;

						DateTime deadline = DateTime.Now;
						// The deadline must match the user's date format followed by " HH:mm"
						// exactly. If it is missing or does not parse, the deadline is now plus
						// standarddeadline minutes, so 1440 gives 24 hours later.
						if (currentContext.Request["tdeadline"] == null || !DateTime.TryParseExact(currentContext.Request["tdeadline"], User.Current().DateFormat + " HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out deadline)) {
							deadline = DateTime.Now.AddMinutes(int.Parse(Main_Settings["standarddeadline"].ToString()));// Easy calc because all in deadline is stored in minutes
						}

						// With extra options this field must be an integer or int.Parse throws; 0
						// or disabled options make the current user the client concerned.
						int clientConerning = isExtraTicketOptionsAllowed ? int.Parse(currentContext.Request["clientconcerning"]) : 0;
						if (clientConerning == 0) {
							clientConerning = int.Parse(User.Current().UserID.ToString());
						}

						string assetsConcerning = isExtraTicketOptionsAllowed ? currentContext.Request["assetsconcerning"] ?? "" : "";

						string extraData = "";
						// Only an exactly empty userip skips this; a missing field is not equal to
						// "" and still adds the prefix with an empty encoded value.
						extraData += ((currentContext.Request["userip"] == "") ? "" : "source IP: " + HttpUtility.HtmlEncode(currentContext.Request["userip"]) + "<br/>");
						int assetId = 0;
						// Looks up the asset by the current user's computer domain and name; no
						// matching row or any other failure silently leaves assetId at 0.
						try {
							int.TryParse(DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE Domain = @p1 AND AssetName = @p2",
													   DB.NewDBParameter("@p1", User.Current().Computer["Domain"]),
													   DB.NewDBParameter("@p2", User.Current().Computer["Computername"])
											   ).Rows[0]["AssetID"].ToString(), out assetId);
						} catch {
						}

						// Collapses one trailing empty-line marker to a single <br>, each checked
						// once in this order; "text<p><br></p>" becomes "text<br>". Because the
						// checks use a strict greater-than, a note that is only the marker is left
						// unchanged.
						note = note.Trim();
						if (note.Length > 8 && note.Substring(note.Length - 8) == "<br><br>")
							note = note.Substring(0, note.Length - 8) + "<br>";
						if (note.Length > 15 && note.Substring(note.Length - 15) == "<div><br></div>")
							note = note.Substring(0, note.Length - 15) + "<br>";
						if (note.Length > 11 && note.Substring(note.Length - 11) == "<p><br></p>")
							note = note.Substring(0, note.Length - 11) + "<br>";

						// These calls rewrite the note in place; the dictionaries they return are
						// kept until the note id exists and are then passed to
						// SaveTextAttachments.
						Dictionary<string, byte[]> draggedAttachments = GlobalActions.ParseDraggedImagesInText(ref note, TextType.Note); // Images pasted from the clipboard or dragged and dropped
						Dictionary<string, string> fromOtherNoteAttachmnents = GlobalActions.ParseImagesFromOtherNotes(ref note, TextType.Note); // Images that reference another note that they copied from.

						//Moves images from temporary upload location to the designated note image location.
						GlobalActions.ParseImagesInText(ref note, TextType.Note);

						// Only this sanitized copy is stored in the note row and later patched
						// with attachment values.
						string note_parsed = Vereyon.Web.HtmlSanitizer.SanitizeHtml(note);
						// The ticket state is 4 when agent-initiated, otherwise 2. Both fromuserid
						// and clientconcerning receive the resolved client id, and tid receives
						// the new ticket id.
						DB.ExecuteInsert("INSERT htblticket " +
								 "(subject, priority, ticketstateid, fromuserid, tickettypeid, deadline, sourceid, clientconcerning, extradata, assetid, agentinitiated, ispersonal) VALUES (" +
								 "@p1,@p2,@p11,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p12)", out tid,
							DB.NewDBParameter("@p1", title),
							DB.NewDBParameter("@p2", priority),
							DB.NewDBParameter("@p3", clientConerning),
							DB.NewDBParameter("@p4", deadtype),
							DB.NewDBParameter("@p5", deadline),
							DB.NewDBParameter("@p6", source),
							DB.NewDBParameter("@p7", clientConerning),
							DB.NewDBParameter("@p8", extraData),
							DB.NewDBParameter("@p9", assetId),
							DB.NewDBParameter("@p10", sendStateChangedEmail),
							DB.NewDBParameter("@p11", sendStateChangedEmail ? 4 : 2),
							DB.NewDBParameter("@p12", setpersonal));

						string newMessageID = GetNewEmailMessageID();

						// Note type 3 is stored with a fresh message id; noteid feeds the history
						// entries, attachment saving and the final note update.
						DB.ExecuteInsert("INSERT htblnotes(ticketid, userid, note, notetype, emailmessageid) VALUES(@ticketid, @userid, @note, @notetype, @emailmessageid)", out int noteid,
									DB.NewDBParameter("@ticketid", tid),
									DB.NewDBParameter("@userid", User.Current().UserID),
									DB.NewDBParameter("@note", note_parsed),
									DB.NewDBParameter("@notetype", 3),
									DB.NewDBParameter("@emailmessageid", newMessageID)
									);

						// For an agent with an email that matches an alias, the alias's account is
						// set, and the alias email is kept only for personal tickets. Otherwise
						// the ticket gets the default email account, if there is one.
						string aliasEmail = LS.Controllers.ClientController.GetCachedClient(User.Current().UserID).Email;
						DataTable accountAlias = User.Current().IsAgent() && !string.IsNullOrEmpty(aliasEmail) ? DB.ExecuteDataset("SELECT accountid, email FROM htblemailaccountaliases WHERE email = @email", DB.NewDBParameter("@email", LS.Controllers.ClientController.GetCachedClient(User.Current().UserID).Email)) : new DataTable();
						if (accountAlias.Rows.Count > 0) {
							DB.ExecuteNonQuery("UPDATE htblticket SET accountid = @accountid, aliasemail = @aliasemail WHERE ticketid = @ticketid",
											   DB.NewDBParameter("@accountid", accountAlias.Rows[0]["accountid"]),
											   DB.NewDBParameter("@aliasemail", setpersonal ? accountAlias.Rows[0]["email"].ToString() : ""),
											   DB.NewDBParameter("@ticketid", tid));
						} else {
							DataTable account = DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE [default] = 1");
							if (account.Rows.Count > 0) {
								DB.ExecuteNonQuery("UPDATE htblticket SET accountid = @accountid WHERE ticketid = @ticketid",
												   DB.NewDBParameter("@accountid", account.Rows[0][0]),
												   DB.NewDBParameter("@ticketid", tid));
							}
						}

						// The first team linked to the ticket type is used, else the first team of
						// all. Any failure, including having no teams at all, is swallowed and
						// leaves the ticket without a team row.
						try {
							DataTable defaultTeam = DB.ExecuteDataset(@"SELECT htblteams.teamid FROM htblteams INNER JOIN htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid WHERE (htbltickettypeteams.tickettypeid = @p1)",
																	  DB.NewDBParameter("@p1", deadtype)
																	  );

							if (defaultTeam.Rows.Count == 0) {
								defaultTeam = DB.ExecuteDataset("SELECT TOP 1 teamid FROM htblteams");
							}

							DB.ExecuteNonQuery("INSERT htblticketteam (teamid, ticketid) VALUES (@p1,@p2)",
											   DB.NewDBParameter("@p1", int.Parse(defaultTeam.Rows[0][0].ToString())),
											   DB.NewDBParameter("@p2", tid)
							);
						} catch {
						}

						// Asset ids are semicolon-separated and each is inserted as given, one row
						// per entry.
						if (assetsConcerning != "") {
							foreach (string assetID in assetsConcerning.Split(';')) {
								DB.ExecuteNonQuery("INSERT htblticketasset (ticketid, assetid) VALUES (@p1,@p2)",
												   DB.NewDBParameter("@p1", tid),
												   DB.NewDBParameter("@p2", assetID)
								);
							}
						}

						bool agentassigned = false;
						// An explicitly chosen agent is set directly and skips the exclusion
						// checks below; "0" or a missing field means no explicit choice.
						if (isExtraTicketOptionsAllowed && currentContext.Request["agentassign"] != null && currentContext.Request["agentassign"] != "0") {
							DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE ticketid = @p2",
											   DB.NewDBParameter("@p1", currentContext.Request["agentassign"]),
											   DB.NewDBParameter("@p2", tid)
							);
							assignteam = int.Parse(currentContext.Request["agentassign"]);
							agentassigned = true;
						} else {
							// Auto-assignment picks the creator when assigntocreator is set and
							// the user is an agent. Otherwise, with assigntype "2", it picks the
							// ticket type's agentid, where an empty result leaves no agent.
							if (bool.Parse(Main_Settings["autoassign"].ToString())) {

								if (bool.Parse(Main_Settings["assigntocreator"].ToString()) && User.Current().IsAgent()) {
									assignteam = int.Parse(User.Current().AgentID.ToString());
								} else if (Main_Settings["assigntype"].ToString() == "2") {
									string agentid = DB.ExecuteScalar("SELECT agentid FROM htbltickettypes WHERE tickettypeid = @p1",
																  DB.NewDBParameter("@p1", deadtype)).ToString();
									if (agentid != "") {
										assignteam = int.Parse(agentid);
									}
								}
							}
							// Every exclusion row is checked until one matches. Type 1 compares
							// the agent id, type 2 checks the agent's team membership, type 3
							// compares the ticket type, type 4 compares typeid to "3", and type 5
							// compares the priority.
							if (assignteam != 0) {
								DataTable excludes = DB.ExecuteDataset("SELECT * FROM htblassignexclusions");

								bool doAssign = true;
								foreach (DataRow d in excludes.Rows) {
									switch (d["type"].ToString()) {
										case "1":
											if (d["typeid"].ToString() == assignteam.ToString()) {
												doAssign = false;
											}
											break;
										case "2":
											if (DB.ExecuteDataset("SELECT * FROM htblagentteam WHERE agentid=@p1 AND teamid=@p2",
																								 DB.NewDBParameter("@p1", assignteam),
																								 DB.NewDBParameter("@p2", d["typeid"])).Rows.Count > 0) {
												doAssign = false;
											}
											break;
										case "3":
											if (deadtype == int.Parse(d["typeid"].ToString())) {
												doAssign = false;
											}
											break;
										case "4":
											if (d["typeid"].ToString() == "3") {
												doAssign = false;
											}
											break;
										case "5":
											if (d["typeid"].ToString() == priority.ToString()) {
												doAssign = false;
											}
											break;
									}
									if (!doAssign) { break; }
								}
								if (doAssign) {
									DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE ticketid = @p2",
										DB.NewDBParameter("@p1", assignteam),
										DB.NewDBParameter("@p2", tid)
									);
								} else {
									// Clearing the id sends the flow into the history branch for
									// an unassigned ticket.
									assignteam = 0;
								}
							}
						}

						// With no agent, only a TicketCreated entry referencing the first note is
						// recorded.
						if (assignteam == 0) {
							if (sendStateChangedEmail) {
								DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = 4 WHERE ticketid = @p2",
												   DB.NewDBParameter("@p2", tid));
							}
							Dictionary<HistoryItem, object> dic = new Dictionary<HistoryItem, object>
							{
								{HistoryItem.NoteID, noteid}
							};
							HistoryController.InsertHistory(HistoryType.TicketCreated, tid, dic);
						} else { // agent assigned (assignte not equal 0)

							if (sendStateChangedEmail) {
								DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = 4 WHERE ticketid = @p2",
												   DB.NewDBParameter("@p2", tid));
							}

							Dictionary<HistoryItem, object> dic = new Dictionary<HistoryItem, object>
							{{HistoryItem.NoteID, noteid}};
							if (sendStateChangedEmail) {
								dic.Add(HistoryItem.TicketStateID, 4);
							}
							if (agentassigned) {
								dic.Add(HistoryItem.AgentID2, assignteam);
							}
							// An explicit assignment is recorded as a single combined entry.
							// Auto-assignment records TicketCreated plus a separate AgentAssigned
							// entry, which is given -1 as the extra argument.
							HistoryController.InsertHistory(agentassigned ? HistoryType.TicketCreatedAndAgentAssigned : HistoryType.TicketCreated, tid, dic);
							if (!agentassigned) {
								Dictionary<HistoryItem, object> dic2 = new Dictionary<HistoryItem, object>() {
									{ HistoryItem.NoteID, noteid }
								};
								if (sendStateChangedEmail) {
									dic2.Add(HistoryItem.TicketStateID, 4);
								}
								dic2.Add(HistoryItem.AgentID2, assignteam);
								HistoryController.InsertHistory(HistoryType.AgentAssigned, tid, dic2, -1);
							}

						}
						retobj.Emsg = tid.ToString();
						//ADD ATTACHMENTS
						int noteType = (int)TextType.Note;
						Dictionary<TextAttachments, object> dict = new Dictionary<TextAttachments, object>();
						dict.Add(TextAttachments.FileCollection, currentContext.Request.Files);
						// Both counts must be integer fields; a missing one throws here, after the
						// ticket exists, so the catch deletes the ticket row.
						dict.Add(TextAttachments.Inline, int.Parse(currentContext.Request["inlineattachments"]));
						dict.Add(TextAttachments.Dragged, draggedAttachments);
						dict.Add(TextAttachments.Template, int.Parse(currentContext.Request["templateattachments"]));
						dict.Add(TextAttachments.FromOtherNote, fromOtherNoteAttachmnents);
						// Each returned pair maps a placeholder key to its saved value; the
						// encoded key is replaced in the sanitized note, and the note row is then
						// rewritten.
						foreach (KeyValuePair<string, string> pair in GlobalActions.SaveTextAttachments((TextType)noteType, dict, noteid)) {
							note_parsed = note_parsed.Replace(Utils.CustomHtmlEncode(pair.Key), pair.Value);
						}
						DB.ExecuteNonQuery("UPDATE htblnotes SET note = @note WHERE noteid = @noteid",
								DB.NewDBParameter("@noteid", noteid),
								DB.NewDBParameter("@note", note_parsed)
								);

						//CUSTOM FIELDS
						foreach (string fieldId in customfields) {

							if (fieldId != "") {
								string data = currentContext.Request["c_" + fieldId] ?? "";
								int ttfieldid = 0;

								try {
									// Prefers the field link for this ticket type. If that query
									// yields nothing, the cast throws and the first link for the
									// field from any type is used instead; if that also fails, the
									// exception rolls the ticket back.
									ttfieldid = (int)DB.ExecuteScalar(@"select htbltickettypecustomfield.tickettypecustomfieldid from htbltickettypecustomfield
							            WHERE htbltickettypecustomfield.fieldid = @fieldid AND htbltickettypecustomfield.tickettypeid = @typeid",
																								 DB.NewDBParameter("@fieldid", fieldId),
																								 DB.NewDBParameter("@typeid", deadtype));
								} catch {
									ttfieldid = (int)DB.ExecuteScalar(@"SELECT  TOP 1 htbltickettypecustomfield.tickettypecustomfieldid FROM htbltickettypecustomfield
							            WHERE htbltickettypecustomfield.fieldid = @fieldid",
																								 DB.NewDBParameter("@fieldid", fieldId));
								}

								// Date and DateTime values are normalized through GetSaveDate
								// before saving; other field types are stored as submitted.
								switch ((int)DB.ExecuteScalar(@"SELECT [type] FROM htblcustomfields
                                            WHERE htblcustomfields.fieldid = @p1",
									DB.NewDBParameter("@p1", fieldId)
								)) {
									case (int)CustomFieldType.Date:
										data = General.GetSaveDate(data, false).ToString();
										break;
									case (int)CustomFieldType.DateTime:
										data = General.GetSaveDate(data, true).ToString();
										break;
								}
								DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield(fieldid,tickettypefieldid,ticketid,data) VALUES(@fieldid,@tickettypefieldid,@tid,@data)",
										DB.NewDBParameter("@tid", tid),
										DB.NewDBParameter("@tickettypefieldid", ttfieldid),
										DB.NewDBParameter("@fieldid", fieldId),
										DB.NewDBParameter("@data", data)
								);

								// Only non-empty values get a CustomfieldAdded history entry;
								// empty values are still stored.
								if (data != "") {
									Dictionary<HistoryItem, object> d = new Dictionary<HistoryItem, object>
									{
										{HistoryItem.FieldID, fieldId},
										{HistoryItem.NewValue, data},
										{HistoryItem.Status, (int)HistoryStatus.New}
									};
									HistoryController.InsertHistory(HistoryType.CustomfieldAdded, tid, d);
								}

							}
						}
						// Subscribers arrive as comma-separated "agentid|type" pairs, so
						// "12|1,15|2" inserts two rows. An entry without "|" throws on index 1.
						if (isExtraTicketOptionsAllowed && currentContext.Request["subscribers"] != "") {
							foreach (string subscribe in currentContext.Request["subscribers"].Split(',')) {

								DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1,@p2,@p3)",
														DB.NewDBParameter("@p1", tid),
														DB.NewDBParameter("@p2", subscribe.Split('|')[0]),
														DB.NewDBParameter("@p3", subscribe.Split('|')[1])
								);

								Dictionary<HistoryItem, object> d = new Dictionary<HistoryItem, object>();
								d.Add(HistoryItem.AgentID2, subscribe.Split('|')[0]);
								d.Add(HistoryItem.Type, subscribe.Split('|')[1]);

								HistoryController.InsertHistory(HistoryType.SubscriberAdded, tid, d);
							}
						}
						// Each non-empty CC user id is stored with relation type 1 and gets a
						// CCClientAdded history entry.
						if (isExtraTicketOptionsAllowed | ccOtherUsers) {
							foreach (string ot in ccClients) {
								if (ot != "") {
									DB.ExecuteNonQuery("INSERT htblticketuserrelation (ticketid, userid, type) VALUES (@p1,@p2,1)",
														DB.NewDBParameter("@p1", tid),
														DB.NewDBParameter("@p2", ot)
									);
									Dictionary<HistoryItem, object> d = new Dictionary<HistoryItem, object>
									{
										{HistoryItem.UserID2, ot},
										{HistoryItem.Status, (int)HistoryStatus.New}
									};
									HistoryController.InsertHistory(HistoryType.CCClientAdded, tid, d);
								}
							}
						}

						// SLA is computed from the ticket row just saved, joined to the submitting
						// user's company and department, with the database's current time as
						// datenow.
						SetTicketsSLA(DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department,
                                    GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1",
												DB.NewDBParameter("@p1", tid)),
								false);

						// The last note is always attributed to the current user, and
						// lastuserreply is stamped with the current time only for tickets that are
						// not agent-initiated.
						DB.ExecuteNonQuery(@"UPDATE htblticket SET userid_lastnote = @p2 
                                        " + ((sendStateChangedEmail) ? "" : ", lastuserreply = GETDATE() ") + @"
                                        WHERE ticketid = @tid",
												DB.NewDBParameter("@tid", tid),
												DB.NewDBParameter("@p2", User.Current().UserID)
										);

						// Drops this ticket's cached notifications for the current user.
						User.Current().Cache.RemoveNotificationByTicketid(tid, HistoryType.None);

					} else {
						// Reached when a description is required and is blank; the branch below
						// handles an empty subject with the same message.
						retobj.Emsg = "Ticket title and/or note can not be empty.";
						retobj.Error = true;
					}
				} else {
					retobj.Emsg = "Ticket title and/or note can not be empty.";
					retobj.Error = true;
				}
			} catch (SqlException e) {
				// SQL errors delete the partial ticket and return the database message without
				// logging it to file.
				if (tid != 0) {
					DB.ExecuteNonQuery("DELETE FROM htblticket WHERE ticketid = @p1",
									   DB.NewDBParameter("@p1", tid));
				}
				retobj.Emsg = e.Message;
				retobj.Error = true;
			} catch (Exception e) {
				if (tid != 0) {
					DB.ExecuteNonQuery("DELETE FROM htblticket WHERE ticketid = @p1",
									   DB.NewDBParameter("@p1", tid));
				}
				retobj.Emsg = e.Message;
				// CustomException messages are shown to the caller unlogged; every other exception
				// is also written to the error log file.
				if (e.GetType() != typeof(CustomException)) {
					ErrorLogging.LogToFile(e);
				}
				retobj.Error = true;
			}

			// output the return object
			page.Response.Write(retobj.GetJson());

		}

		#endregion
	}
}
