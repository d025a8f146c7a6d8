/*
 * Serves helpdesk web actions on ticket notes and descriptions: previewing a ticket's note,
 * editing notes and descriptions, marking tickets as spam or not spam, saving a user's email and
 * language, and auto-assigning a ticket to the agent who edits it. Most handlers read their
 * parameters from the current HttpContext request, check the current user's rights, run
 * parameterized queries, and write one JsReturnObject as JSON to the page response. Exceptions
 * inside each try are logged, then returned as Error and Emsg instead of being thrown. Shared
 * state comes from Application["hdsetup"], the running-session dictionary and each WebUser's
 * notification cache. The same loop rewrites every src="cid:..." image reference into a
 * getattachement link, with its own copy in each of three methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Cryptography.X509Certificates;

using LS.WS.Exclude;
using LS.Models;
using LS.Enums;
using LS.Controllers;
using Vereyon.Web;

namespace LS.WS {
	public partial class HelpdeskActions {
		/// <summary>
		/// Builds the hover preview for ticket "tid". With ticketshover 2, an agent sees the newest
		/// notetype 2 note if they have edit rights or wrote it. Otherwise, with ticketshover 1 or
		/// 2, the newest notetype 1 note is used. If neither is found, the notetype 3 note is used.
		/// Emsg carries 2 when the notetype 2 note was chosen and 1 otherwise. The single added row
		/// is the header HTML plus the note body.
		/// </summary>
		private static void GetDescription() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;

			int ticketId = int.Parse(currentContext.Request["tid"]);
			int tickethover = 1;
			// Year 1900 marks the case where no note was found, so the header leaves out the date.
			DateTime notedate = new DateTime(1900, 1, 1);
			try {
				if (!TicketController.HasTicketAccess(ticketId)) {
					throw new Exceptions.CustomException("No Access", "");
				}

				DataTable notedata = new DataTable();
				bool found = false;

				int hoverparam = int.Parse(((DataTable)currentContext.Application["hdsetup"]).Rows[0]["ticketshover"].ToString());

				if (hoverparam == 2 && User.Current().IsAgent()) {
					// latest internal note, if the agent may see it
					notedata = DB.ExecuteDataset("SELECT TOP 1 note, noteid, userid, date FROM htblnotes WHERE notetype = 2 AND ticketid = @tid ORDER BY date DESC", true, DB.NewDBParameter("@tid", ticketId));
					if (notedata.Rows.Count > 0 && (TicketController.HasEditRights(ticketId) || notedata.Rows[0]["userid"].ToString() == User.Current().UserID.ToString())) {
						tickethover = 2;
						found = true;
					}
				}

				// Also runs when ticketshover is 2 but the notetype 2 branch was skipped or
				// denied, so a notetype 1 note is still tried.
				if (!found && (hoverparam == 1 || hoverparam == 2)) {
					notedata = DB.ExecuteDataset("SELECT TOP 1 note, noteid, userid, date FROM htblnotes WHERE notetype = 1 AND ticketid = @tid ORDER BY date DESC", true, DB.NewDBParameter("@tid", ticketId));
					found = notedata.Rows.Count > 0;
				}

				// standard mode
				if (!found) {
					notedata = DB.ExecuteDataset("SELECT note, noteid, userid, date FROM htblnotes WHERE ticketid = @tid AND notetype = 3", true, DB.NewDBParameter("@tid", ticketId));
				}

				if (notedata.Rows.Count > 0) {
					notedate = (DateTime)notedata.Rows[0]["date"];
				}

				string strdatanote = notedata.Rows.Count > 0 ? notedata.Rows[0]["note"].ToString() : "";
				string strdata = "";
				string subject = strdatanote;
				int cnt = 0;
				int ind;
				// Each pass searches only the text after cnt. The match index is shifted back to
				// an absolute position, and ind + 9 skips the nine characters of src="cid:. For
				// <img src="cid:abc">, ind is 5, the id starts at 14, endpl is the closing quote
				// at 17, the kept prefix is <img src=" and cnt becomes 18.
				while ((ind = subject.Substring(cnt, subject.Length - cnt).IndexOf("src=\"cid:")) > -1) {
					ind += cnt;
					int endpl = subject.Substring(ind + 9).IndexOf('"') + ind + 9;
					string htmlur = "";
					try {
						// A missing content id throws on Rows[0], and the empty catch leaves
						// htmlur empty. The link is still written, just with no fileuid.
						htmlur = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where contentid = @p1", true, DB.NewDBParameter("@p1", subject.Substring(9 + ind, endpl - ind - 9))).Rows[0][0].ToString();
					} catch {
					}
					// Keeps the text up to and including src=" (ind + 5), then replaces the cid
					// reference and its closing quote with the attachment URL and a new quote.
					strdata += subject.Substring(cnt, ind + 5 - cnt) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + htmlur + "&nid=" + notedata.Rows[0]["noteid"] + "\"";
					cnt = endpl + 1;

				}
				strdata += subject.Substring(cnt, subject.Length - cnt);
				strdatanote = strdata;

				Client userTemp = notedata.Rows.Count == 0 ? null : ClientController.GetCachedClient((int)notedata.Rows[0]["userid"]);
				string username = userTemp == null ? "" : userTemp.Name;

				// Get userisagent
				var agents = AgentController.GetClonedCachedAgents();
				// Finds the cached agent whose client id matches the note's author. It stays null
				// when there is no note, and when no agent matches because FirstOrDefault then
				// yields a default pair whose Value is null.
				var agent = notedata.Rows.Count <= 0 ? null : agents.Where(z => z.Value.Client.ClientID == int.Parse(notedata.Rows[0]["userid"].ToString())).FirstOrDefault().Value;


				// Get runningSessions
				Dictionary<string, WebUser> runningsessions = (Dictionary<string, WebUser>)currentContext.Application["runningSessions"];

				// user.png marks a non-agent author and agent_disabled.png an inactive agent.
				// Otherwise agent.png is used if some running session has that agent id, and
				// inactive_agent.png if none does.
				string userimage = agent == null ? "user.png" : (agent.Active ? (runningsessions.Values.Any(z => z.AgentID == agent.AgentID) ? "agent.png" : "inactive_agent.png") : "agent_disabled.png");

				jro.Emsg = tickethover.ToString();
				string header = username == "" ? "" : "<span><img alt=\"\" src=\"" + General.PathPrefix() + "images/" + userimage + "\" align=\"absbottom\"/>&nbsp;<b style=\"font-size: 14px;\">" + username + "</b>&nbsp;" + (notedate.Year == 1900 ? "" : notedate.ToString(User.Current().DateTimeFormat)) + "</span><br class=\"clear\"/><hr class=\"descriptionsplitter\"/><br/>";
				// Bodies longer than 1500 characters are cut to their first 1499 characters plus
				// "...". The header is not counted in that length.
				jro.AddedRows.Add(new[] { header + (strdatanote.Length > 1500 ? strdatanote.Substring(0, 1499) + "..." : strdatanote) });

			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Returns the id, the name and the base URL for knowledge-base entry "kbid". A missing
		/// entry throws on Rows[0] and comes back as an error response.
		/// </summary>
		private static void SelectKnowledge() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;
			int id = int.Parse(currentContext.Request["kbid"]);
			try {
				DataRow dr = DB.ExecuteDataset("SELECT kbid, name FROM htblknowledgebase WHERE kbid = @kbid", true, DB.NewDBParameter("@kbid", id)).Rows[0];
				string urlprefix = DB.ExecuteScalar("SELECT TOP 1 interfacelinkhostname FROM htblemailsetup", true).ToString();
				// A configured hostname shorter than two characters counts as unset. The URL is
				// then built from the request's scheme, the helpdesk host name, the request port
				// and the path prefix.
				if (urlprefix == "" || urlprefix.Length < 2) {
					urlprefix = "http" + (HttpContext.Current.Request.IsSecureConnection ? "s" : "") + "://" + HelpdeskSetup.GetHostName() + ":" + HttpContext.Current.Request.Url.Port + General.PathPrefix();
				} else if (urlprefix.Substring(urlprefix.Length - 1) != "/") {
					urlprefix += "/";
				}
				jro.AddedRows.Add(new[] { dr["kbid"].ToString(), dr["name"].ToString(), urlprefix });
			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());

		}

		/// <summary>
		/// Returns the server's current time three ways: the user's date-time format, the user's
		/// date format and a fixed 24-hour HH:mm.
		/// </summary>
		internal static void GetDateInfo() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;

			try {
				jro.AddedRows.Add(new[] {
					DateTime.Now.ToString(User.Current().DateTimeFormat),
					DateTime.Now.ToString(User.Current().DateFormat),
					DateTime.Now.ToString("HH:mm") });
			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Marks every ticket in the pipe-separated "ids" list as spam. All ids are checked for
		/// edit rights before any ticket is changed, so one forbidden id stops the whole batch. An
		/// empty list changes nothing and returns a plain success.
		/// </summary>
		private static void SpamTickets() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;

			try {
				List<int> ticketids = currentContext.Request["ids"].Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

				StringBuilder communicated = new StringBuilder();
				bool noerrors = true;
				foreach (int ticketid in ticketids) {
					// Collects every forbidden id, not just the first, so the error names all of
					// them, for example "#4, #7".
					if (!TicketController.HasEditRights(ticketid)) {
						// user does not have rights to spam this ticket
						communicated.Append("#" + ticketid + ", ");
						noerrors = false;
					}
				}

				if (!noerrors) {
					throw new Exceptions.CustomException("You have no edit rights to ticket: " + communicated.ToString().TrimEnd(',', ' '), "");
				}

				// For each ticket, sets spam and state 1, records a DeclaredAsSpam history entry,
				// then drops that ticket's notifications from the current user's cache.
				foreach (int ticketid in ticketids) {
					// spam ticket
					DB.ExecuteDataset("UPDATE htblticket SET spam = 1, ticketstateid = 1 WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));

					// add history entry
					Dictionary<HistoryItem, object> hDic = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.Status, 1 } };
					HistoryController.InsertHistory(HistoryType.DeclaredAsSpam, ticketid, hDic);

					// update ui
					JsHelpdeskCache jch = User.Current().Cache;
					jch.RemoveNotificationByTicketid(ticketid);
					jch.RemoveUnassignedNotification(ticketid);
				}
			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Saves the current user's email unless another row in htblusers already has it. It
		/// returns "-2" when that row has a non-empty username, "-1" when it does not, and "ok"
		/// after saving. The language is saved and applied to the session in all three cases, and
		/// the client cache entry is then refreshed.
		/// </summary>
		internal static void SubmitEmail() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;

			try {
				string email = currentContext.Request["email"];
				int language = int.Parse(currentContext.Request["language"]);

				DataTable res = DB.ExecuteDataset("SELECT * FROM htblusers WHERE email = @p1",
					DB.NewDBParameter("@p1", email));

				if (res.Rows.Count > 0) {
					if (res.Rows[0]["username"].ToString() != "" &&
						res.Rows[0]["username"].ToString() != "") {
						jro.AddedRows.Add(new[] { "-2", email });
					} else {
						jro.AddedRows.Add(new[] { "-1", email });
					}
				} else {
					// Sets emailLock to 1 along with the email, only in the branch where no user
					// already had that address.
					DB.ExecuteNonQuery("UPDATE htblusers SET email = @p1, emailLock = 1 WHERE userid = @p2",
						DB.NewDBParameter("@p1", email), DB.NewDBParameter("@p2", User.Current().UserID));

					jro.AddedRows.Add(new[] { "ok" });
				}

				DB.ExecuteNonQuery("UPDATE htblusers SET language = @language WHERE userid = @userID",
					DB.NewDBParameter("@language", language),
					DB.NewDBParameter("@userID", User.Current().UserID));
				User.Current().Lang = (Language)language;

				ClientController.UpdateClient(User.Current().UserID);
			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Saves an edited note. With isdescription true, "id" is a ticket id and the ticket's
		/// notetype 3 note and its subject are edited. Before overwriting, the old text is archived
		/// in htbloldticketdata or htblnotehistory. Inline images are extracted, the HTML is
		/// sanitized, attachments are saved and cid links are rebuilt, and the response carries the
		/// rendered note.
		/// </summary>
		internal static void EditNote(bool isdescription = false) {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;

			try {
				int noteId = int.Parse(currentContext.Request["id"]);
				string rawText = (currentContext.Request["text"] ?? "").Trim();

				// Replaces one trailing empty paragraph with a single <br>. For example
				// "Hi<br><br>" becomes "Hi<br>". The length checks are strict, so a text that is
				// only the marker stays as it is.
				if (rawText.Length > 8 && rawText.Substring(rawText.Length - 8) == "<br><br>") rawText = rawText.Substring(0, rawText.Length - 8) + "<br>";
				if (rawText.Length > 15 && rawText.Substring(rawText.Length - 15) == "<div><br></div>") rawText = rawText.Substring(0, rawText.Length - 15) + "<br>";
				if (rawText.Length > 11 && rawText.Substring(rawText.Length - 11) == "<p><br></p>") rawText = rawText.Substring(0, rawText.Length - 11) + "<br>";

				string oldsubject = "";
				string subject = (currentContext.Request["subject"] ?? "").Trim();

				if (isdescription) {
					if (string.IsNullOrEmpty(subject)) throw new Exceptions.CustomException(Strings.UCaseFirst(Tr.Do("subject cannot be empty")) + ".", "");

					// empty description validation
					DataTable tickettype = DB.ExecuteDataset("SELECT htbltickettypes.initialdescription FROM htbltickettypes LEFT JOIN htblticket ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE htblticket.ticketid = @p1",
						DB.NewDBParameter("@p1", noteId));
					// The description may be empty only when the ticket type's initialdescription
					// is not 1. An <img tag counts as content. Otherwise all tags and entities are
					// stripped first, so "<p>&nbsp;</p>" is treated as empty and rejected.
					if (Utils.FixDbNull<int>((int)tickettype.Rows[0]["initialdescription"]) == 1
						&& !rawText.ToLowerInvariant().Contains("<img") // an image in the description counts as content
						&& string.IsNullOrWhiteSpace(Regex.Replace(rawText, "<.*?>|&.*?;", string.Empty).Trim())) throw new Exceptions.CustomException(Strings.UCaseFirst(Tr.Do("A description is required")) + ".", "");

					DataTable ticketDescription = DB.ExecuteDataset("SELECT htblticket.subject, htblnotes.noteid FROM htblticket INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid\n                                            WHERE htblticket.ticketid = @p1 AND htblnotes.notetype = 3",
						DB.NewDBParameter("@p1", noteId));

					// From here noteId holds the description's note id, not the ticket id, and
					// every later query uses it.
					noteId = int.Parse(ticketDescription.Rows[0]["noteid"].ToString());
					oldsubject = ticketDescription.Rows[0]["subject"].ToString();
				}

				DataTable res = DB.ExecuteDataset("SELECT htblnotes.userid, htblagents.agentid, htblnotes.ticketid, htblnotes.notetype FROM htblnotes LEFT OUTER JOIN htblagents ON htblagents.userid = htblnotes.userid WHERE htblnotes.noteid = @p1",
					DB.NewDBParameter("@p1", noteId));

				// Editing is allowed in any of five cases: an agent editing a description with
				// EditTicketDescription; an agent with EditClientNotes on a note whose author is
				// not an agent; an agent with EditOtherAgentsNotes on an agent's note; an agent on
				// their own note; or any user who wrote the note.
				bool passed = ((User.Current().IsAgent() && isdescription) && (res.Rows[0]["notetype"].ToString() == "3") && User.Current().IsInRole(Permission.EditTicketDescription)
					|| (User.Current().IsAgent() && (res.Rows[0]["agentid"].ToString() == "") && User.Current().IsInRole(Permission.EditClientNotes))
					|| (User.Current().IsAgent() && (res.Rows[0]["agentid"].ToString() != "") && User.Current().IsInRole(Permission.EditOtherAgentsNotes))
					|| (User.Current().IsAgent() && (res.Rows[0]["agentid"].ToString() == User.Current().AgentID.ToString()))
					|| (res.Rows[0]["userid"].ToString() == User.Current().UserID.ToString()));

				if (!passed) {
					throw new Exceptions.CustomException("You currently do not have permission to edit this note.", "");
				}

				// The archive insert reads the stored note before the UPDATE further down, so it
				// must stay ahead of it or it would copy the new text.
				if (isdescription) {
					DB.ExecuteNonQuery("INSERT htbloldticketdata (ticketid, subject, userid, description) VALUES (@p1, @p2, @p3, @p4)",
						new IDbDataParameter[] { DB.NewDBParameter("@p1", currentContext.Request["id"]), DB.NewDBParameter("@p2", oldsubject), DB.NewDBParameter("@p3", User.Current().UserID), DB.NewDBParameter("@p4", DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", noteId)).ToString()) });
				} else {
					DB.ExecuteNonQuery("INSERT htblnotehistory (noteid, note, userid) VALUES (@p1,@p2,@p3)",
						new IDbDataParameter[] { DB.NewDBParameter("@p1", noteId), DB.NewDBParameter("@p2", DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", noteId)).ToString()), DB.NewDBParameter("@p3", User.Current().UserID) });
				}

				// These calls may rewrite rawText through ref, so they run before sanitizing, and
				// the returned image data is saved afterwards.
				Dictionary<string, byte[]> draggedInlineImages = GlobalActions.ParseDraggedImagesInText(ref rawText, TextType.Note, noteId);
				Dictionary<string, string> draggedInlineImagesFromOtherNotes = GlobalActions.ParseImagesFromOtherNotes(ref rawText, TextType.Note, noteId);
				GlobalActions.ParseImagesInText(ref rawText, TextType.Note, noteId);

				string newRawText = HtmlSanitizer.SanitizeHtml(rawText);

				Dictionary<TextAttachments, object> attachments = new Dictionary<TextAttachments, object> { { TextAttachments.Dragged, draggedInlineImages }, { TextAttachments.FromOtherNote, draggedInlineImagesFromOtherNotes } };
				foreach (KeyValuePair<string, string> kvp in GlobalActions.SaveTextAttachments(TextType.Note, attachments, noteId)) {
					// Each saved attachment's key is passed through Utils.CustomHtmlEncode and
					// then replaced in the sanitized text with the value SaveTextAttachments
					// returned.
					newRawText = newRawText.Replace(Utils.CustomHtmlEncode(kvp.Key), kvp.Value);
				}

				DB.ExecuteNonQuery("UPDATE htblnotes SET note = @p1 WHERE noteid = @p2",
					DB.NewDBParameter("@p1", newRawText),
					DB.NewDBParameter("@p2", noteId));

				// rebuild the saved note with links to its inline attachments
				string savednote = DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p2", DB.NewDBParameter("@p2", noteId)).ToString();
				string newnote = "";
				int counter = 0;
				int index;
				while ((index = savednote.Substring(counter, savednote.Length - counter).IndexOf("src=\"cid:")) > -1) {
					index += counter;
					int endplace = savednote.Substring(index + 9).IndexOf('"') + index + 9;
					string htmlurl = "";
					try {
						htmlurl = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where contentid = @p1", DB.NewDBParameter("@p1", savednote.Substring(index + 9, endplace - index - 9))).Rows[0][0].ToString();
					} catch {
					}
					newnote += savednote.Substring(counter, index + 5 - counter) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + htmlurl + "&nid=" + noteId + "\"";
					counter = endplace + 1;
				}
				newnote += savednote.Substring(counter, savednote.Length - counter);

				int tid = (int)DB.ExecuteScalar("SELECT ticketid FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", noteId));

				// The history entry is written before the subject update and before the caches are
				// changed.
				HistoryController.InsertHistory(isdescription ? HistoryType.TicketEdited : HistoryType.EditedNote, tid, new Dictionary<HistoryItem, object> { { HistoryItem.NoteID, noteId }, { HistoryItem.Status, 1 } });

				if (isdescription) {
					DB.ExecuteNonQuery("UPDATE htblticket SET subject = @p4 WHERE ticketid = @p2",
						DB.NewDBParameter("@p2", tid),
						DB.NewDBParameter("@p4", subject));
				}

				JsHelpdeskCache jch = User.Current().Cache;
				jch.RemoveNotificationByTicketid(tid);

				// Update all sessions with the new subject
				if (isdescription) {
					// Every cached web session gets the new subject, HTML-encoded, both in a
					// matching notification and in its unassigned entry, so other users' lists
					// show the change without reloading.
					foreach (WebUser w in ((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers)).Values) {
						var notification = w.Cache.GetNotificationByTicketid(tid);

						if (notification != null) {
							notification.Subject = System.Web.HttpUtility.HtmlEncode(subject);
						}

						if (w.Cache.Unassigned.ContainsKey(tid)) {
							w.Cache.Unassigned[tid].Subject = System.Web.HttpUtility.HtmlEncode(subject);
						}
					}
				}

				if (!isdescription) {
					// Looks up the newest history row of type 22 for this note, and shows its
					// author's name and date under the note when one exists.
					DataTable lastedit = DB.ExecuteDataset("SELECT TOP 1 htblusers.name, htblhistory.date\n                                                                        FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid \n                                                                        WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 \n                                                                        ORDER BY htblhistory.date desc",
						DB.NewDBParameter("@p1", noteId));
					string lasteditinfo = "";
					if (lastedit.Rows.Count > 0) {
						string editor = (string)lastedit.Rows[0]["name"];
						DateTime editdate = (DateTime)lastedit.Rows[0]["date"];
						lasteditinfo = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Tr.Do("Last Edit By:") + " </b>" + editor + " " + Tr.Do("on") + " " + editdate.ToString(User.Current().DateTimeFormat) + "</div>";
					}
					jro.AddedRows.Add(new[] { HtmlSanitizer.SanitizeHtml(FilterMailNote(newnote, false)) + lasteditinfo });
				} else {
					jro.AddedRows.Add(new[] { HtmlSanitizer.SanitizeHtml(FilterMailNote(newnote, true)) });
					// After a description edit, the ticket's short description is built again with
					// refresh set.
					SimpleTicketDescription(tid, refresh: true);
				}
			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Clears the spam flag on ticket "tid", sets state 2 and records a NotSpam history entry.
		/// It needs edit rights on that ticket.
		/// </summary>
		internal static void Despamify() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext currentContext = HttpContext.Current;

			int tid;
			try {
				tid = int.Parse(currentContext.Request["tid"]);

				if (!TicketController.HasEditRights(tid)) {
					throw new Exceptions.CustomException("You have no edit rights to ticket: #" + tid, "");
				}

				DB.ExecuteNonQuery("UPDATE htblticket SET spam = 0, ticketstateid = 2 WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid));

				// Add entry in history list
				Dictionary<HistoryItem, object> hDic = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.Status, 1 } };
				HistoryController.InsertHistory(HistoryType.NotSpam, tid, hDic);

			} catch (Exception ex) {
				ErrorLogging.LogToFile(ex, "");
				jro.Error = true;
				jro.Emsg = ex.Message;
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Always answers with a single row holding "1". It reads no input and runs no query.
		/// </summary>
		internal static void AgentAvailability() {
			JsReturnObject jro = new JsReturnObject();

			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;

			HttpContext currentContext = HttpContext.Current;

			jro.AddedRows.Add(new[] { "1" });

			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// Replaces strdata with the note text, its cid references turned into attachment links,
		/// but only when the access checks pass. Otherwise the caller's string is left unchanged.
		/// For action "editdescription", "id" is a ticket id and is resolved to that ticket's
		/// notetype 3 note; for other actions it is the note id.
		/// </summary>
		private static void SetNoteData(ref string strdata) {
			string subj;
			int index;
			int counter;
			HttpContext currentContext = HttpContext.Current;

			int noteid = int.Parse(currentContext.Request["action"] == "editdescription" ? DB.ExecuteDataset("SELECT noteid FROM htblnotes WHERE ticketid = @p1 AND notetype = 3", DB.NewDBParameter("@p1", currentContext.Request["id"])).Rows[0][0].ToString() : currentContext.Request["id"].ToString());

			DataTable res1 = DB.ExecuteDataset("SELECT userid,ticketid FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", noteid));
			bool passed = false;
			TicketAccessType ticketaccess;
			ticketaccess = TicketController.GetTicketAccess(int.Parse(res1.Rows[0]["ticketid"].ToString()));
			// No ticket access denies everything. With access, the note's author passes. So does
			// an agent editing the description with EditTicketDescription and AgentAccess. Holders
			// of EditOtherAgentsNotes or EditClientNotes pass only as the branches below allow.
			if (ticketaccess != TicketAccessType.None) {
				if (User.Current().UserID == int.Parse(res1.Rows[0]["userid"].ToString())) {
					// Client viewing own note
					passed = true;
				} else if (User.Current().IsAgent() && currentContext.Request["action"] == "editdescription" && User.Current().IsInRole(Permission.EditTicketDescription) && ticketaccess == TicketAccessType.AgentAccess) {
					// Agent editing ticket description
					passed = true;
				} else if (User.Current().IsInRole(Permission.EditClientNotes) || User.Current().IsInRole(Permission.EditOtherAgentsNotes)) {
					// Agent has permission to edit client notes
					if (ticketaccess == TicketAccessType.AgentAccess || ticketaccess == TicketAccessType.AgentInternalOnly || ticketaccess == TicketAccessType.ClientAndAgentInternalOnly) {
						// Ticket is either visible to all clients or to all agents, or is ClientAndAgentInternalOnly
						// Minimum requirement for other users to edit the note fullfilled
						DataTable res2 = DB.ExecuteDataset("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", res1.Rows[0]["userid"].ToString()));
						// A matching htblagents row means the note's author is an agent, so
						// EditOtherAgentsNotes applies. It works with any of the three access
						// types listed above.
						if (User.Current().IsInRole(Permission.EditOtherAgentsNotes) && res2.Rows.Count > 0) {
							// An agent wants to edit another agents note
							passed = true;
						}
						// No htblagents row means a client wrote the note. EditClientNotes then
						// applies only with full AgentAccess.
						if (User.Current().IsInRole(Permission.EditClientNotes) && ticketaccess == TicketAccessType.AgentAccess && res2.Rows.Count == 0) {
							// The note is a clients note
							passed = true;
						}
					}
				}
			}

			if (passed) {
				DataTable res = DB.ExecuteDataset("SELECT note, noteid FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", noteid));
				strdata = res.Rows[0]["note"].ToString();

				string strdatanote = "";
				subj = strdata;
				counter = 0;
				while ((index = subj.Substring(counter, subj.Length - counter).IndexOf("src=\"cid:")) > -1) {

					index += counter;

					int endplace = subj.Substring(index + 9).IndexOf('"') + index + 9;
					int theendplacegood = subj.Substring(index + 9).IndexOf(">") + index + 9;
					subj.Substring(0, theendplacegood).LastIndexOf("alt=\"");

					string htmlurl = "";
					try {
						// Unlike the other two rewrite loops, this lookup also requires the
						// attachment to belong to this note, so a content id used by another note
						// does not match.
						htmlurl = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", subj.Substring(index + 9, endplace - index - 9)), DB.NewDBParameter("@p2", res.Rows[0]["noteid"])).Rows[0][0].ToString();
					} catch {
					}

					strdatanote += subj.Substring(counter, index + 5 - counter) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + htmlurl + "&nid=" + noteid + "\"";
					counter = endplace + 1;

				}
				strdatanote += subj.Substring(counter, subj.Length - counter);
				strdata = strdatanote;
			}
		}

		/// <summary>
		/// Assigns an unassigned ticket to the current agent, only when both autoassign and
		/// assigntoeditor are true in the setup row. It is skipped when the ticket already has an
		/// agent or when an exclusion row's typeid equals the current agent id.
		/// </summary>
		internal static void AssignToEditor(int ticketid, bool statechange = true) {
			DataTable hdsetup = (DataTable)HttpContext.Current.Application["hdsetup"];
			if (bool.Parse(hdsetup.Rows[0]["autoassign"].ToString()) && bool.Parse(hdsetup.Rows[0]["assigntoeditor"].ToString())) {
				DataRow ticketinfo = DB.ExecuteDataset("SELECT ticketstateid, agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid)).Rows[0];

				bool excluded = DB.ExecuteDataset("SELECT * FROM htblassignexclusions").AsEnumerable().Any(row => (int)row["typeid"] == User.Current().AgentID);

				if (ticketinfo["agentid"].ToString() == "" && !excluded) {
					Dictionary<HistoryItem, object> hDic = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID2, User.Current().AgentID } };

					// A ticket in state 2 moves to state 3 only if statechange is true. With
					// statechange false the stored state is written back unchanged, for example 2
					// stays 2.
					if ((int)ticketinfo["ticketstateid"] == 2) {
						hDic.Add(HistoryItem.TicketStateID, 3);
					}
					HistoryController.InsertHistory(HistoryType.AgentAssigned, ticketid, hDic);
					DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1, ticketstateid = @p3 WHERE ticketid = @p2",
						DB.NewDBParameter("@p1", User.Current().AgentID),
						DB.NewDBParameter("@p2", ticketid),
						DB.NewDBParameter("@p3", ticketinfo["ticketstateid"].ToString() == "2" && statechange ? "3" : ticketinfo["ticketstateid"].ToString()));

					// A separate StatusChanged entry is written only when the state really moved
					// from 2 to 3.
					if (ticketinfo["ticketstateid"].ToString() == "2" && statechange) {
						hDic = new Dictionary<HistoryItem, object> { { HistoryItem.TicketStateID, 3 } };
						HistoryController.InsertHistory(HistoryType.StatusChanged, ticketid, hDic);
					}

					// Drops the ticket's notifications from the assigning user's cache after the
					// assignment is stored.
					JsHelpdeskCache jch = User.Current().Cache;
					jch.RemoveNotificationByTicketid(ticketid);
					jch.RemoveUnassignedNotification(ticketid);
				}
			}
		}
	}
}
