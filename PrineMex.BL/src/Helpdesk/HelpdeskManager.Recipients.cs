/*
 * Builds the recipient lists for helpdesk notification emails from a ticket history event carried
 * in an EmailInfo. The agent path picks candidate agents by event type, checks each one's cached
 * HtblAgentOptions flags and hands them to AddRecipientsToMail. The client path queries active
 * client users by id and splits them into two messages. Both paths share emailInfo.SkipUserIdList,
 * so a user added by whichever collector runs first is skipped by the other, and both append
 * finished messages to emailInfo.MailClassLists. Many cases send only when HasTemplateBody finds a
 * non-blank filtered template, and a missing address can log an error note on the ticket and make
 * the collector return false.
 */
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities;
using Rebex.Mail;
using Rebex.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

#nullable enable
namespace PrineMex.BL.Helpdesk
{
	/// <summary>Manages helpdesk tickets and their emails</summary>
	public partial class HelpdeskManager : IHelpdeskManager
	{
		#region Emailing procedures

		/// <summary>Fills production email out of the history and linked update information, generated or manual email</summary>
		/// <param name="emailInfo">Email info containing all nessesery email information</param>
		/// <returns>Boolean that says if email is created correctly</returns>
		bool CollectNotificationRecipients(EmailInfo emailInfo)
		{
			// Reused across the cases; a null result means the user has no cached options and is
			// skipped.
			HtblAgentOptionsCacheRow? agentOptions;
			List<UserEmailInfo> usersList = new List<UserEmailInfo>();


			// History types not listed here add no mail and the method still returns true.
			switch (emailInfo.Type)
			{
				case HistoryType.TicketResponse:
					// The whole team is notified only while the ticket has no agent (TicketAgentId
					// 0). teamid is matched as a bit mask: team 4 (binary 100) matches teamid 6
					// (110) but not 3 (011).
					if (emailInfo.TicketAgentId == 0 &&
						HasTemplateBody(ReplyType.TicketResponse, emailInfo))
					{
						using (DataTable dt = DB.Instance.ExecuteDataset("SELECT * FROM dt_userinfo_all WHERE teamid & ? > 0 AND active = ?",
							DB.Instance.NewDBParameter("par0", emailInfo.TicketTeamId),
							DB.Instance.NewDBParameter("par2", true)))
						{
							foreach (DataRow dr in dt.Rows)
							{
								// Only rows with cached options and Emailoncreation set become
								// recipients.
								agentOptions = this.scanConfig.HtblAgentOptions.GetData(Utils.FixDbNullInt(dr["userid"]));
								if (agentOptions != null)
								{
									if (agentOptions.Emailoncreation)
									{
										usersList.Add(new UserEmailInfo(Utils.FixDbNullInt(dr["userid"]), agentOptions.Email, agentOptions.Name));
									}
								}
							}
						}

						// A fresh MailMessage is passed each time; AddRecipientsToMail registers
						// it only if it gained an address, and a false result (missing address)
						// stops the whole collection.
						if (!AddRecipientsToMail(usersList, new MailMessage(), emailInfo, UserType.BCC, ReplyType.TicketResponse)) return false;
					}

					break;
				case HistoryType.TicketAssign:
				case HistoryType.TicketCloseRespons:
				case HistoryType.TicketSubscribe:
					if (HasTemplateBody(ReplyType.TicketAssign, emailInfo))
					{
						// For a subscription the subscribing agent is notified instead of the
						// ticket's agent; all three cases share the TicketAssign template and the
						// Emailonassigned flag.
						int agentUserId = emailInfo.Type == HistoryType.TicketSubscribe ? emailInfo.SubscribedAgentUserId : emailInfo.AgentUserId;
						agentOptions = this.scanConfig.HtblAgentOptions.GetData(agentUserId);
						if (agentOptions != null)
						{
							if (agentOptions.Emailonassigned)
							{
								usersList.Add(new UserEmailInfo(agentUserId, agentOptions.Email, agentOptions.Name));
							}
						}

						if (!AddRecipientsToMail(usersList, new MailMessage(), emailInfo, UserType.BCC, ReplyType.TicketAssign)) return false;
					}

					break;
				case HistoryType.StatusIncident:
				case HistoryType.Note:
				case HistoryType.StatusProblem:
				case HistoryType.TicketComplete:
					// No template check here; which flag applies depends on who made the update.
					// If the updater is a same-team agent, that agent is checked against
					// Emailonmyupdate and every other related agent against Emailonagentupdate;
					// otherwise each related agent is checked against Emailonclientupdate.
					foreach (int s in emailInfo.AllRelatedAgentsUserId)
					{
						agentOptions = this.scanConfig.HtblAgentOptions.GetData(s);
						if (agentOptions != null)
						{
							if (emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId) && emailInfo.UpdaterIsAgentInSameTeam)
							{
								// Update made by an agent of the ticket's team
								if (emailInfo.UpdaterUserId == agentOptions.Userid)
								{
									if (agentOptions.Emailonmyupdate)
									{
										usersList.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
									}
								}
								else
								{
									if (agentOptions.Emailonagentupdate)
									{
										usersList.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
									}
								}
							}
							else
							{
								// Update made by a client
								if (agentOptions.Emailonclientupdate)
								{
									usersList.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
								}
							}
						}
					}

					// The reply type tests only whether the updater is in AllAgentList, not
					// UpdaterIsAgentInSameTeam.
					if (!AddRecipientsToMail(usersList, new MailMessage(), emailInfo, UserType.BCC, emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId) ? ReplyType.TicketUpdateAgent : ReplyType.TicketUpdateClient)) return false;

					break;
				case HistoryType.TicketStatusChange:
					if (HasTemplateBody(ReplyType.TicketStatusChange, emailInfo))
					{
						// Each related agent with Emailonstatechange set is added.
						foreach (int s in emailInfo.AllRelatedAgentsUserId)
						{
							agentOptions = this.scanConfig.HtblAgentOptions.GetData(s);
							if (agentOptions != null)
							{
								if (agentOptions.Emailonstatechange)
								{
									usersList.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
								}
							}
						}

						if (!AddRecipientsToMail(usersList, new MailMessage(), emailInfo, UserType.BCC, ReplyType.TicketStatusChange)) return false;
					}

					break;
				case HistoryType.TicketTeamChange:
					if (emailInfo.TicketAgentId == 0 &&
						HasTemplateBody(ReplyType.TicketTeamChange, emailInfo))
					{
						// Same bit-mask team query as for TicketResponse but without the active
						// filter in SQL; activeness is taken from the cached agentOptions.Active
						// instead.
						using (DataTable dt = DB.Instance.ExecuteDataset("SELECT * FROM dt_userinfo_all WHERE teamid & ? > 0",
							DB.Instance.NewDBParameter("par0", emailInfo.TicketTeamId)))
						{
							foreach (DataRow dr in dt.Rows)
							{
								agentOptions = this.scanConfig.HtblAgentOptions.GetData(Utils.FixDbNullInt(dr["userid"]));
								if (agentOptions != null)
								{
									if (agentOptions.Active && agentOptions.Emailonteamchange)
									{
										usersList.Add(new UserEmailInfo(Utils.FixDbNullInt(dr["userid"]), agentOptions.Email, agentOptions.Name));
									}
								}
							}
						}
						if (!AddRecipientsToMail(usersList, new MailMessage(), emailInfo, UserType.BCC, ReplyType.TicketTeamChange)) return false;
					}

					break;
			}

			return true;
		}

		/// <summary>Fills the production email object</summary>
		/// <param name="emailInfo">Email INFO</param>
		/// <returns>Boolean that says if this process was completed with success</returns>
		bool CollectClientRecipients(EmailInfo emailInfo)
		{
			// Unauthorised tickets get no client mail, and this counts as success.
			if (emailInfo.Unauthorised) return true;
			string email;
			string displayName;
			MailMessage mm = new MailMessage();
			MailMessage mmBcc = new MailMessage();
			bool hasFound = false;
			// For unhandled types the reply type stays None and hasFound stays false, so nothing
			// is queried.
			ReplyType type = ReplyType.None;
			switch (emailInfo.Type)
			{
				case HistoryType.TicketResponse:
				case HistoryType.TicketCloseRespons:
					type = ReplyType.TicketResponseToClient;
					// Agent-initiated responses go to clients even when the template is blank.
					if (emailInfo.Agentinitiated || HasTemplateBody(ReplyType.TicketResponseToClient, emailInfo)) hasFound = true;
					break;
				case HistoryType.TicketAssign:
					type = ReplyType.TicketAssignToClient;
					if (HasTemplateBody(ReplyType.TicketAssignToClient, emailInfo)) hasFound = true;
					break;
				case HistoryType.TicketStatusChange:
				case HistoryType.TicketComplete:
					type = ReplyType.TicketStatusChangeToClient;
					if (HasTemplateBody(type, emailInfo)) hasFound = true;
					break;
				case HistoryType.StatusIncident:
				case HistoryType.StatusProblem:
					// Incident or problem updates made by an agent always reach the client
					// creator; updates made by anyone else need a template.
					if (emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId))
					{
						type = ReplyType.TicketUpdateToClientCreatorByAgent;
						hasFound = true;
					}
					else
					{
						type = ReplyType.TicketUpdateToClientCreator;
						if (HasTemplateBody(type, emailInfo)) hasFound = true;
					}

					break;
			}

			if (hasFound)
			{
				// Sized for both id lists so BuildParameterPlaceholders can fill one slot per id
				// in order; an id present in both lists gets two slots.
				object[] paramArray = new object[(emailInfo.AllClientsUserId.Count + emailInfo.AllCcClientsUserId.Count)];
				string inStatement = BuildParameterPlaceholders(emailInfo.AllClientsUserId.Concat(emailInfo.AllCcClientsUserId), paramArray);
				// Empty id lists give an empty placeholder string, and the query is skipped.
				if (!string.IsNullOrWhiteSpace(inStatement))
				{
					// Only rows with type 4 and active 1 are read; ORDER BY displayname sets the
					// order recipients are added in.
					using (DataTable dt = DB.Instance.ExecuteDataset(
						"SELECT DISTINCT userid, emailaddress, displayname FROM dt_userinfo WHERE type = 4 AND active = 1 AND userid IN (" + inStatement + ") ORDER BY displayname",
						paramArray))
					{
						foreach (DataRow dr in dt.Rows)
						{
							// Users already handled by an earlier collector or an earlier row are
							// skipped.
							if (!emailInfo.SkipUserIdList.Contains(Utils.FixDbNullInt(dr["userid"])))
							{
								List<int> agentTeams = new List<int>();
								email = string.Empty;
								displayName = string.Empty;
								if (dr["emailaddress"] != null && dr["emailaddress"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["emailaddress"].ToString()))
								{
									email = dr["emailaddress"].ToString()!;
								}
								else
								{
									// With ClientsAddEmail off, a client without an address is
									// skipped silently; with it on, an error note is written and
									// the method returns false, so mm and mmBcc are never added to
									// MailClassLists.
									if (!this.helpdeskConfig.ClientsAddEmail) continue;
									string text = "Error: Clientname: " + dr["displayname"]?.ToString() + " has email address missing! No email was generated for this client!";
									this.InsertNote(-1, emailInfo.TicketId, string.Empty, text, string.Empty, NoteType.Error, false, false, true, null, null);
									return false;
								}

								if (dr["displayname"] != null && dr["displayname"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["displayname"].ToString()))
								{
									displayName = dr["displayname"].ToString()!;
								}
								else
								{
									// Falls back to the address when no display name is stored.
									displayName = email;
								}

								// Lower-cased and trimmed before it is compared with the
								// configured account addresses.
								email = email.ToLowerInvariant().Trim();
								// Collects every team this user has an access level for; it is
								// compared with the ticket's team below.
								using (DataTable da = DB.Instance.ExecuteDataset("SELECT teamid FROM accesslevels where userid=?", DB.Instance.NewDBParameter("par0", dr["userid"])))
								{
									foreach (DataRow ds in da.Rows)
									{
										agentTeams.Add(Utils.FixDbNullInt(ds["teamid"]));
									}
								}

								int agentUserId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT userid FROM dt_userinfo WHERE type = 1 AND active = 1 AND userid & ? > 0 LIMIT 1", DB.Instance.NewDBParameter("par0", dr["userid"]), DB.Instance.NewDBParameter("par1", this.helpdeskConfig.BuildInAdminAgentId)));
								// A user who has teams, matches AllAgentList through agentUserId
								// and belongs to the ticket's team goes into mm, sent as
								// UserType.Agent; everyone else goes into mmBcc, sent as
								// UserType.Client.
								if (agentTeams.Count > 0 && emailInfo.AllAgentList.Contains(agentUserId) && agentTeams.Contains(emailInfo.TicketTeamId))
								{
									// Addresses equal to a configured account or alias address are
									// never added; this branch compares the alias Email, the
									// client branch below compares the alias EmailNotification.
									if (this.helpdeskConfig.AccountsAliasEmail.All(account => !account.Email.Equals(email)) && !this.helpdeskConfig.AccountsEmail.Contains(email))
									{
										// The updater is not mailed and, in that case, is not
										// added to SkipUserIdList either.
										if (dr["userid"].ToString() != emailInfo.UpdaterUserId.ToString())
										{
											// Ids found in AllCcClientsUserId go to CC, all others
											// to To.
											if (!emailInfo.AllCcClientsUserId.Contains(Convert.ToInt32(dr["userid"])))
											{
												mm.To.Add(new Rebex.Mime.Headers.MailAddress(email, displayName));
											}
											else
											{
												mm.CC.Add(new Rebex.Mime.Headers.MailAddress(email, displayName));
											}

											// Marks the user as handled so later rows or
											// collectors don't add them again.
											emailInfo.SkipUserIdList.Add(Utils.FixDbNullInt(dr["userid"]));
										}
									}
								}
								else
								{
									if (this.helpdeskConfig.AccountsAliasEmail.All(account => !account.EmailNotification.Equals(email)) && !this.helpdeskConfig.AccountsEmail.Contains(email))
									{
										if (!emailInfo.AllCcClientsUserId.Contains(Convert.ToInt32(dr["userid"])))
										{
											mmBcc.To.Add(new Rebex.Mime.Headers.MailAddress(email, displayName));
										}
										else
										{
											mmBcc.CC.Add(new Rebex.Mime.Headers.MailAddress(email, displayName));
										}

										emailInfo.SkipUserIdList.Add(Utils.FixDbNullInt(dr["userid"]));
									}
								}
							}
						}
					}

					// mmBcc holds its addresses in To and CC; it is added before mm, so the client
					// message comes first in MailClassLists.
					if (mmBcc.To.Count + mmBcc.CC.Count > 0)
					{
						emailInfo.MailClassLists.Add(new MailClass(UserType.Client, type, mmBcc));
					}

					if (mm.To.Count + mm.CC.Count > 0)
					{
						emailInfo.MailClassLists.Add(new MailClass(UserType.Agent, type, mm));
					}
				}
			}

			return true;
		}

		/// <summary>Converts the int list to a query useful string</summary>
		/// <param name="valuesList">List with values</param>
		/// <param name="destinationParam">Array to put the sql parameters in, in right order</param>
		/// <returns>Query usefull string</returns>
		private static string BuildParameterPlaceholders(IEnumerable<int> valuesList, object[] destinationParam)
		{
			// Names run par0, par1, … in the same order as the array: ids [12, 30] give "par0,
			// par1", with destinationParam[0] bound to 12. The caller must size the array for
			// every value, or the write throws.
			List<string> stringList = new List<string>();
			int i = 0;
			foreach (int j in valuesList)
			{
				destinationParam[i] = DB.Instance.NewDBParameter($"par{i}", j);
				stringList.Add($"par{i}");
				i++;
			}

			return string.Join(", ", stringList);
		}

		/// <summary>This method check if a reply config is available.
		/// If is available there is a reply to send</summary>
		/// <param name="replyType">The reply type of the email that will be sent</param>
		/// <param name="emailInfo">Email info containing all necessary email information</param>
		/// <returns>Boolean which indicates whether or not a reply should be sent</returns>
		bool HasTemplateBody(ReplyType replyType, EmailInfo emailInfo)
		{
			// Text that is empty or whitespace only counts as no template.
			return !string.IsNullOrWhiteSpace(GetFilteredTemplate(replyType, emailInfo).Text);
		}

		/// <summary>This method gets the filtered reply template from memory</summary>
		/// <param name="replyType">The reply type of the email that will be send</param>
		/// <param name="emailInfo">Email info containing all necessary email information</param>
		/// <returns>The filtered reply template object</returns>
		FilteredTemplate GetFilteredTemplate(ReplyType replyType, EmailInfo emailInfo)
		{
			// The template cache is keyed by the integer value of the reply type and filtered with
			// the email info.
			return this.scanConfig.HtblEmailTemplates.GetFilteredData((int)replyType, emailInfo);
		}

		/// <summary>Fills the production user object list (email object)</summary>
		/// <param name="userEmailInfo">List with users info. Contains the email address of the users who will RECEIVE the email</param>
		/// <param name="mail">The Mail object to fill</param>
		/// <param name="emailInfo">Email object composed with all the email information</param>
		/// <param name="userType">Type of user. Used to know whether this list is used for BCC or TO in the email </param>
		/// <param name="replyType">Reply type of the email that will be sent</param>
		/// <returns>Boolean that says if this process was completed with success</returns>
		bool AddRecipientsToMail(List<UserEmailInfo> userEmailInfo, MailMessage mail, EmailInfo emailInfo, UserType userType, ReplyType replyType)
		{
			string displayName;
			string email;
			// An empty list adds nothing and returns true.
			if (userEmailInfo.Count > 0)
			{
				foreach (UserEmailInfo dr in userEmailInfo)
				{
					// A user is put on the skip list even when their address is dropped below as
					// an account address.
					if (!emailInfo.SkipUserIdList.Contains(dr.UserId))
					{
						if (!string.IsNullOrWhiteSpace(dr.Address))
						{
							email = dr.Address.ToLowerInvariant().Trim();
						}
						else
						{
							// Returning here leaves already-added addresses in mail, but mail is
							// never registered; users added to the skip list so far stay there.
							string text = "Error: Agentname: " + dr.Displayname + " has email address missing! No email was generated for this client!";
							this.InsertNote(-1, emailInfo.TicketId, string.Empty, text, string.Empty, NoteType.Error, false, false, true, null, null);
							return false;
						}

						// Falls back to the address when the display name is blank.
						displayName = string.IsNullOrWhiteSpace(dr.Displayname) ? email : dr.Displayname;
						if (this.helpdeskConfig.AccountsAliasEmail.All(account => !account.Email.Equals(email)) && !this.helpdeskConfig.AccountsEmail.Contains(email))
						{
							mail.To.Add(new Rebex.Mime.Headers.MailAddress(email, displayName));
						}

						emailInfo.SkipUserIdList.Add(dr.UserId);
					}
				}

				// Only a message with at least one To address is registered, tagged with the
				// caller's user type and reply type.
				if (mail.To.Count > 0)
				{
					emailInfo.MailClassLists.Add(new MailClass(userType, replyType, mail));
				}
			}

			return true;
		}

		#endregion
	}
}
