/*
 * Builds the outgoing mail for one helpdesk history entry and writes the result into the
 * MailMessage carried by the MailClass argument. AddHistoryRows picks a filtered template for the
 * reply type and fills its tokens. It then builds the text and HTML headers in one of three ways:
 * BuildEmailContent with divider position "1" or "2", BuildEmailContent with position "0" for
 * agent-initiated or note entries, or the template text used directly. Next it may connect a
 * custom attachments folder and gathers ticket, note, template and footer rows into shared lists
 * through AddTicketAttachments, releasing the folder in a finally block. When both headers are
 * non-blank, it prepends the configured divider, staff signatures and an optional ticket link,
 * then sets the subject, both bodies and In-Reply-To.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.Helpdesk;
using PrineMex.IBL;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.BL.DatabaseCache;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Utils = PrineMex.Utilities.Utils;

namespace PrineMex.BL.Helpdesk
{
    public partial class HelpdeskManager : IHelpdeskManager
    {
        /// <summary>
        /// Returns nothing and changes email.Email in place. msg supplies the ticket, note, history
        /// type and updater ids, and iFolderConnecter is only used when a custom attachments folder
        /// is configured with a non-blank login and password.
        /// </summary>
        private void AddHistoryRows(MailClass email, EmailInfo msg, IFolderConnecter iFolderConnecter)
        {
            MailMessage oMessage = email.Email;
            List<Attachment> oAttachmentList = new List<Attachment>();
            List<LinkedResource> resourcesList = new List<LinkedResource>();
            string htmlHeader = string.Empty;
            string textHeader = string.Empty;
            string textDividerBody = string.Empty;
            string htmlDividerBody = string.Empty;
            string replyMessageId = string.Empty;
            // The reply type drives both the template choice and the Usage filter for template
            // attachments further down.
            ReplyType type = email.ReplyType;
            string dividerPositionToUse;
            ReplaceClass replacer;
            bool languageChanged;
            bool isLocalizedDivider;
            int personalDividerLength = 0;
            FilteredTemplate template;

            // Set on both BuildEmailContent paths; when true, note-level attachments and a second
            // pass over template attachments are added with the last AddTicketAttachments argument
            // false.
            bool agentReceiverIsStaff = false;

            languageChanged = false;
            isLocalizedDivider = false;

            // The replacer is built from the ticket, the recipient id, the client language and the
            // template's ForcedEnglish flag, and is reused later for the subject.
            template = GetFilteredTemplate(type, msg);
            replacer = GetTicketReplaceData(msg.TicketId, email.Id, msg.ClientLanguageId, template.ForcedEnglish);

            // Most later branching hinges on this flag: header building, the localized-divider
            // path and the template-attachment pass.
            bool textNotEmpty = !string.IsNullOrWhiteSpace(template.Text);

            if (textNotEmpty)
            {
                // Mail headers are added only when the template has text.
                AddMailHeaders(oMessage);

                // The template's AddNoteHistory flag selects the localized-divider path and also
                // the stricter ticket attachment query below.
                isLocalizedDivider = template.AddNoteHistory;

                textDividerBody = ReplaceTemplateTokens(template.Text, replacer);

                // Opening div tags carrying exactly this inline style become a bare "<div>", and
                // the result is trimmed; the 500 ms timeout makes Regex throw
                // RegexMatchTimeoutException rather than run on unbounded.
                textDividerBody = Regex.Replace(textDividerBody, @"<div(\s*style=""font-size: 11.0pt; font-family: Calibri, sans-serif; color: #1F497D;"")\s*>", "<div>", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(500.0)).Trim();
            }

            // Four history types count as notes here, while the footer step below excludes only
            // NotePublic and NotePrivate.
            bool isNote = msg.Type == HistoryType.NotePublic || msg.Type == HistoryType.NotePrivate || msg.Type == HistoryType.NoteAgent || msg.Type == HistoryType.NoteInternal;

            // Because && binds tighter than ||, this reads as (template text present and localized
            // divider) or (no template text, a note, and note emails enabled).
            if (textNotEmpty && isLocalizedDivider || (!textNotEmpty && isNote && !helpdeskConfig.DisableNoteEmails))
            {
                // Relies on the ordering of UserType values: ids at or above AgentExternal get
                // divider position "2", all others "1"; apart from that the two calls are
                // identical and pass 0 as the last argument.
                if (email.Id >= UserType.AgentExternal)
                {
                    dividerPositionToUse = "2";

                    BuildEmailContent(dividerPositionToUse, email.Id, msg, textDividerBody, isLocalizedDivider, out textHeader, out htmlHeader, out replyMessageId, out personalDividerLength, out languageChanged, 0);
                }
                else
                {
                    dividerPositionToUse = "1";

                    BuildEmailContent(dividerPositionToUse, email.Id, msg, textDividerBody, isLocalizedDivider, out textHeader, out htmlHeader, out replyMessageId, out personalDividerLength, out languageChanged, 0);
                }

                agentReceiverIsStaff = true;

            } else if ((msg.Agentinitiated || isNote) && !helpdeskConfig.DisableNoteEmails)
            {
                // Position "0" passes false for the localized flag and the note id instead of 0,
                // and is reached only when note emails are enabled.
                dividerPositionToUse = "0";

                BuildEmailContent(dividerPositionToUse, email.Id, msg, textDividerBody, false, out textHeader, out htmlHeader, out replyMessageId, out personalDividerLength, out languageChanged, msg.NoteId);

                agentReceiverIsStaff = true;

            }
            else
            {
                // Fallback path: the template text is used as it stands; the text body gets break
                // markup normalized to "<br/>", is cleaned and closed with "</div>", and the HTML
                // body is closed with "</span>", so htmlHeader is at least "</span>" even for
                // empty template text.
                textHeader = CleanMessageBody(textDividerBody.Replace("<strong><br /><br /></strong>", "<br/>").Replace("<br>", "<br/>").Replace("<ul><li><br /></li></ul>", "<br/>")).Trim() + "</div>";
                htmlHeader = textDividerBody.Trim() + "</span>";
            }

            // Stays 0 when no custom folder is used, so attachment gathering still runs in that
            // case.
            int attachmentStatus = 0;

            // The SecureString password is converted to a string here only to test it for
            // blankness.
            bool useCustomFolder = helpdeskConfig.UseCustomFolder && !string.IsNullOrWhiteSpace(helpdeskConfig.FolderLogin) && !string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(helpdeskConfig.FolderPass));

            try
            {
                if (useCustomFolder)
                {
                    attachmentStatus = iFolderConnecter.Connect(helpdeskConfig.AttachmentsFolder, helpdeskConfig.FolderLogin, helpdeskConfig.FolderPass, scanConfig.ThisServer);

                }

                // Only statuses 0 and 1219 let attachments be gathered; any other status skips
                // every attachment and footer query and is logged in the finally block.
                if (attachmentStatus == 0 || attachmentStatus == 1219)
                {
                    DataTable dsFiles;
                    
                    // On the localized-divider path private ticket attachments are left out;
                    // otherwise every ticket attachment with a non-empty file name is taken.
                    if (isLocalizedDivider)
                    {
                        dsFiles = DB.Instance.ExecuteDataset("SELECT a.Filename, a.UploadedByClient, a.UploadedByUserOrAdmin FROM tblHdTicketsAttachments a WHERE a.TicketId = @TicketId AND a.PrivateAttachment = 0 AND a.Filename <> '' AND a.Filename IS NOT NULL",
                        DB.Instance.NewDBParameter("@TicketId", msg.TicketId)
                     );
                    }
                    else
                    {
                        dsFiles = DB.Instance.ExecuteDataset("SELECT a.Filename, a.UploadedByClient, a.UploadedByUserOrAdmin FROM tblHdTicketsAttachments a WHERE a.TicketId = @TicketId AND a.Filename <> '' AND a.Filename IS NOT NULL",
                        DB.Instance.NewDBParameter("@NoteId", msg.NoteId),
                        DB.Instance.NewDBParameter("@TicketId", msg.TicketId)
                     );
                    }
                    
                    // Ticket-level, first template and footer passes use true as the last
                    // argument; the staff-only passes use false.
                    AddTicketAttachments(msg.TicketId, dsFiles, textHeader, htmlHeader, resourcesList, oAttachmentList, true);

                    // Disposed by hand because this table is not declared in a using statement.
                    dsFiles.Dispose();

                    // Attachments tied to this note id are added only when one of the
                    // BuildEmailContent paths ran.
                    if (agentReceiverIsStaff)
                    {
                        using DataTable dsFilesAgents = DB.Instance.ExecuteDataset("SELECT a.Filename, a.UploadedByClient, a.UploadedByUserOrAdmin FROM tblHdTicketsAttachments a WHERE a.NoteId = @NoteId AND a.Filename <> '' AND a.Filename IS NOT NULL",
                            DB.Instance.NewDBParameter("@NoteId", msg.NoteId));
                        AddTicketAttachments(msg.TicketId, dsFilesAgents, textHeader, htmlHeader, resourcesList, oAttachmentList, false);
                    }

                    // Same test as textNotEmpty; template attachments are matched on the integer
                    // value of the reply type.
                    if (!string.IsNullOrWhiteSpace(template.Text))
                    {
                        using DataTable dsCustom = DB.Instance.ExecuteDataset("SELECT * from tblHdAttachments WHERE Usage = @Usage",
                        DB.Instance.NewDBParameter("@Usage", (int)type)
                    );
                        AddTicketAttachments(msg.TicketId, dsCustom, textHeader, htmlHeader, resourcesList, oAttachmentList, true);

                        if (agentReceiverIsStaff)
                        {
                            using DataTable dsCustomAgents = DB.Instance.ExecuteDataset("SELECT * from tblHdAttachments WHERE Usage = @Usage",
                            DB.Instance.NewDBParameter("@Usage", (int)type)
                        );
                            AddTicketAttachments(msg.TicketId, dsCustomAgents, textHeader, htmlHeader, resourcesList, oAttachmentList, false);
                        }
                    }

                    // Starts as an empty table so the Dispose call below is valid when the footer
                    // step is skipped.
                    DataTable dt = new DataTable();

                    // Footers are skipped for public and private notes only.
                    if (msg.Type != HistoryType.NotePublic && msg.Type != HistoryType.NotePrivate)
                    {
                        if (helpdeskConfig.FooterType == FooterTypeEnum.AllUpdaters)
                        {
                            List<IDbDataParameter> ps = new List<IDbDataParameter>();

                            string sqlExtention = string.Empty;

                            int i;
                            // One parameter and one WHEN clause are added per updater with a
                            // non-blank cached footer, named by loop index, so skipped updaters
                            // leave gaps: updaters [5, 9] where only 9 has a footer yield just
                            // "@i1".
                            for (i = 0; i < msg.AllUpdaterUserId.Count; i++)
                            {
                                HtblAgentOptionsCacheRow? footerRow = scanConfig.HtblAgentOptions.GetData(msg.AllUpdaterUserId.ElementAt(i));

                                if (footerRow != null && !string.IsNullOrWhiteSpace(footerRow.Footer))
                                {
                                    ps.Add(DB.Instance.NewDBParameter("@i" + i.ToString(), msg.AllUpdaterUserId.ElementAt(i)));
                                    sqlExtention += " WHEN @i" + i.ToString() + " THEN f.Footer ";
                                }
                            }

                            // After the loop i equals the updater count, so the agent's id takes
                            // the next unused name, "@i2" in the example above.
                            sqlExtention += " WHEN @i" + i.ToString();
                            ps.Add(DB.Instance.NewDBParameter("@i" + i.ToString(), msg.AgentUserId));

                            // Any rows returned are passed to AddTicketAttachments below, like the
                            // attachment tables.
                            dt = DB.Instance.ExecuteDataset("SELECT u.Email Email, c.TranslatedText FooterHeader, " +
                                                                "CASE u.UserId " + sqlExtention,
                                                                 ps.ToArray());

                        }
                        else if (helpdeskConfig.FooterType == FooterTypeEnum.Personal && msg.IsPersonal)
                        {

                            // Same construction as the all-updaters branch, but it is used only
                            // for personal messages and has a fallback when nothing is returned.
                            List<IDbDataParameter> ps = new List<IDbDataParameter>();

                            string sqlExtention = string.Empty;

                            int i;
                            for (i = 0; i < msg.AllUpdaterUserId.Count; i++)
                            {
                                HtblAgentOptionsCacheRow? footerRow = scanConfig.HtblAgentOptions.GetData(msg.AllUpdaterUserId.ElementAt(i));

                                if (footerRow != null && !string.IsNullOrWhiteSpace(footerRow.Footer))
                                {
                                    ps.Add(DB.Instance.NewDBParameter("@i" + i.ToString(), msg.AllUpdaterUserId.ElementAt(i)));
                                    sqlExtention += " WHEN @i" + i.ToString() + " THEN f.Footer ";
                                }
                            }

                            sqlExtention += " WHEN @i" + i.ToString();
                            ps.Add(DB.Instance.NewDBParameter("@i" + i.ToString(), msg.AgentUserId));

                            dt = DB.Instance.ExecuteDataset("SELECT u.Email Email, c.TranslatedText FooterHeader, " +
                                                                "CASE u.UserId " + sqlExtention,
                                                                ps.ToArray()
                                                            );
                            // An empty personal result falls back to the footer query filtered on
                            // FooterTypeId 1.
                            if (dt.Rows.Count == 0)
                            {
                                dt = DB.Instance.ExecuteDataset("SELECT u.Email Email, c.TranslatedText FooterHeader, f.Footer " +
                                                                "FROM tblOptHdFooter f INNER JOIN tblUsers u ON u.LanguageId = f.languageId INNER JOIN tblLanguages c ON f.HeaderLanguageId = c.LanguageId " +
                                                                "WHERE f.FooterTypeId = 1 AND u.UserID = c.UpdaterID AND c.LanguageId = u.LanguageId AND u.Email <> ''"
                                                            );
                            }
                        }
                        else
                        {
                            // Used for footer types other than AllUpdaters, and for Personal when
                            // the message is not personal.
                            dt = DB.Instance.ExecuteDataset("SELECT u.Email Email, c.TranslatedText FooterHeader, f.Footer " +
                                                            "FROM tblOptHdFooter f INNER JOIN tblUsers u ON u.LanguageId = f.languageId INNER JOIN tblLanguages c ON f.HeaderLanguageId = c.LanguageId " +
                                                            "WHERE f.FooterTypeId = 1 AND u.UserID = c.UpdaterID AND c.LanguageId = u.LanguageId AND u.Email <> ''"
                                                            );
                        }

                        // Footer rows reach the shared lists only when the query returned
                        // something.
                        if (dt.Rows.Count > 0)
                        {
                            AddTicketAttachments(msg.TicketId, dt, textHeader, htmlHeader, resourcesList, oAttachmentList, true);
                        }
                    }

                    // Disposes whichever table dt ended up holding, or the initial empty one.
                    dt.Dispose();
                }
            }
            finally
            {
                // The folder is released only after a status of 0; for other non-zero codes except
                // 1219, the login and the system text that Win32Exception gives for the code are
                // logged.
                if (useCustomFolder && attachmentStatus == 0)
                {
                    iFolderConnecter.Dispose(helpdeskConfig.AttachmentsFolder);
                }
                else if (useCustomFolder && attachmentStatus != 0 && attachmentStatus != 1219)
                {
                    Logger.Info("There was a connection error when connecting to the following folder: " + helpdeskConfig.FolderLogin + ". The following is the error message: " + new Win32Exception(attachmentStatus).Message);
                }
            }

            // Items gathered during the folder step are appended in a single AddRange each, and
            // empty lists leave the message untouched.
            if (oAttachmentList.Count > 0)
            {
                oMessage.Attachments.AddRange(oAttachmentList);
            }

            if (resourcesList.Count > 0)
            {
                oMessage.Resources.AddRange(resourcesList);
            }

            // Final assembly runs only when both headers are non-blank; otherwise the bodies,
            // subject prefix and In-Reply-To are left as they were.
            if (!string.IsNullOrWhiteSpace(textHeader) && !string.IsNullOrWhiteSpace(htmlHeader))
            {
                // Subject tokens are filled with the same replacer used for the template body.
                oMessage.Subject = ReplaceTemplateTokens(oMessage.Subject, replacer);

                // The text header gets the same break normalization and cleaning as on the
                // fallback path, now applied to whichever header was built.
                textHeader = CleanMessageBody(textHeader.Replace("<strong><br /><br /></strong>", "<br/>").Replace("<br>", "<br/>").Replace("<ul><li><br /></li></ul>", "<br/>"));
                htmlDividerBody = string.Empty;

                // The divider is wrapped in the same inline style that was stripped from the
                // template divs, and the leading "</span>" comes before it.
                htmlDividerBody = "</span><span style=\"font-size: 11.0pt; font-family: Calibri, sans-serif; color: #1F497D;\">" + helpdeskConfig.Divider + "</span>";

                textDividerBody = helpdeskConfig.Divider;

                // Signatures are added only for AgentStaff and AgentStaff2 recipients.
                if (email.Id == UserType.AgentStaff || email.Id == UserType.AgentStaff2)
                {
                    // Only row 0's TranslatedText is used, appended in red italics; public and
                    // private notes get one extra break before it.
                    DataTable dtha = DB.Instance.ExecuteDataset("SELECT      l.TranslatedText, " +
                                    "CASE WHEN On_Behalf_of_Another_Agent = 0 THEN u.Email ELSE o.Email END Email FROM     tblHdTickets t LEFT JOIN tblHdOption_Agent o " +
                                    "ON       t.AgentId = o.AgentId INNER JOIN tblLanguages l ON			l.LanguageId = o.SignatureLanguageId LEFT JOIN	tblUsers u ON			u.UserId = t.AgentId WHERE    TicketId = @TicketId",
                                    DB.Instance.NewDBParameter("@TicketId", msg.TicketId)
                                );

                    try
                    {
                        if (dtha.Rows.Count > 0)
                        {
                            string composedSignature = Utils.FixDbNull<string>(dtha.Rows[0]["TranslatedText"]);

                            if (!string.IsNullOrWhiteSpace(composedSignature))
                            {
                                htmlDividerBody += "<br>" + (msg.Type == HistoryType.NotePublic || msg.Type == HistoryType.NotePrivate ? "<br>" : string.Empty) + "<font color=\"#cc3300\"><i>" + composedSignature;
                                textDividerBody += "<br/>" + (msg.Type == HistoryType.NotePublic || msg.Type == HistoryType.NotePrivate ? "<br>" : string.Empty) + "<font color=\"#cc3300\"><i>" + composedSignature;
                            }
                        }
                    }
                    finally
                    {
                        // Disposed in finally so the table is released even if reading row 0
                        // throws.
                        if (dtha != null)
                        {
                            dtha.Dispose();
                        }
                    }

                    // This lookup's row 0 TranslatedText is appended after two breaks in blue
                    // italics, with the HTML side closed by "</span>" and the text side by
                    // "</div>".
                    DataTable dth = DB.Instance.ExecuteDataset("SELECT      l.TranslatedText, " +
                                    "CASE WHEN On_Behalf_of_Another_Agent = 0 THEN u.Email ELSE o.Email END Email FROM     tblHdTickets t LEFT JOIN tblHdOption_Agent o " +
                                    "ON       t.AgentId = o.AgentId INNER JOIN tblLanguages l ON			l.LanguageId = o.SignatureLanguageId LEFT JOIN	tblUsers u ON			u.UserId = t.AgentId WHERE    TicketId = @TicketId",
                        DB.Instance.NewDBParameter("@TicketId", msg.TicketId)
                    );

                    try
                    {
                        if (dth.Rows.Count > 0)
                        {
                            string personalEmailSignature = Utils.FixDbNull<string>(dth.Rows[0]["TranslatedText"]);
                            if (!string.IsNullOrWhiteSpace(personalEmailSignature))
                            {
                                htmlDividerBody += $"<br><br><font color=\"#1F497D\"><i>{personalEmailSignature}</span>";
                                textDividerBody += $"<br><br><font color=\"#1F497D\"><i>{personalEmailSignature}</div>";
                            }
                        }
                    }
                    finally
                    {
                        if (dth != null)
                        {
                            dth.Dispose();
                        }
                    }
                }

                // The ticket link is added only when links are enabled and a host name is set: the
                // HTML side gets an anchor to the host with the ticket id as the t query value,
                // and the text side gets the bare host and query.
                if (helpdeskConfig.ShowInterfaceLinks && !string.IsNullOrEmpty(helpdeskConfig.InterfaceLinkHostName))
                {
                    htmlDividerBody += $"<br><br><a href=\"http://{helpdeskConfig.InterfaceLinkHostName}/?t={msg.TicketId}#\">View ticket</a>";
                    textDividerBody += $"<br/>{helpdeskConfig.InterfaceLinkHostName}/?t={msg.TicketId}</div>";
                }
                else
                {
                    // Without a link each body still gets one trailing break after the divider
                    // block.
                    htmlDividerBody += "<br>";
                    textDividerBody += "<br/>";
                }

                // The divider, signatures and link are placed ahead of the header body built
                // earlier.
                htmlHeader = htmlDividerBody + htmlHeader + string.Empty;
                textHeader = textDividerBody + textHeader + string.Empty;

                // The HTML body is wrapped in a minimal document, with the whole message inside
                // one span carrying a custom class.
                oMessage.BodyHtml = "<!DOCTYPE html>" +
                    "<html>" +
                        "<head>" +
                        "</head>" +
                        "<body>" +
                            $"<span class=\"lanswireless-custom-message\">{htmlHeader}</span>" +
                        "</body>" +
                    "</html>";

                // The text body carries the same divider block, built with "<br/>" breaks.
                oMessage.BodyText = textHeader;
                // "Translated: " is prefixed when BuildEmailContent reported a language change and
                // the subject does not already start with "Translated" (any case), so "Re:
                // Printer" becomes "Translated: Re: Printer" and no second prefix is ever stacked.
                oMessage.Subject = (languageChanged && !oMessage.Subject.StartsWith("Translated", StringComparison.InvariantCultureIgnoreCase) ? "Translated: " : string.Empty) + oMessage.Subject;

                // In-Reply-To is set only when BuildEmailContent returned a message id; on the
                // fallback path replyMessageId stays empty, so no header is added.
                if (!string.IsNullOrWhiteSpace(replyMessageId))
                {
                    oMessage.InReplyTo = new MessageIdCollection { (MessageId)replyMessageId };
                }
            }
        }
    }
}
