using Ralvorix.Scanning;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.IDL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Helpdesk;

public partial class HelpdeskManager : IHelpdeskManager
{
    public async System.Threading.Tasks.Task StartSettingsAsync(IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
    {
        try
        {
            if (scanConfig.TsysAsServersCache.ThisServer.MailServer && !helpdeskConfig.ServerNameChanged)
            {
                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Building EmailSettings...", LoggingType.Log);

                var list = new List<EmailAccount>();
                var defaultFound = false;
                helpdeskConfig.AccountsEmail.Clear();
                helpdeskConfig.AccountsAliasEmail.Clear();
                helpdeskConfig.AccountsIncomingOutgoingEmail.Clear();

                foreach (var account in scanConfig.HtblEmailAccounts.GetData())
                {
                    helpdeskLogging.IncomingErrors.TryGetValue(account.Id, out var incomingError);
                    helpdeskLogging.OutgoingErrors.TryGetValue(account.Id, out var outgoingError);
                    if (account.LastTried == null || incomingError != EmailError.NoError || outgoingError != EmailError.NoError)
                    {
                        await TestEmailSettings(account).ConfigureAwait(false);
                        helpdeskLogging.IncomingErrors.TryGetValue(account.Id, out incomingError);
                        helpdeskLogging.OutgoingErrors.TryGetValue(account.Id, out outgoingError);
                    }
                    var email = MapEmailAccount(account, incomingError, outgoingError);

                    if (!string.IsNullOrWhiteSpace(email.Address.ToLowerInvariant().Trim()) && helpdeskConfig.AccountsAliasEmail.All(e => e.Email != email.Address.ToLowerInvariant().Trim()))
                    {
                        helpdeskConfig.AccountsEmail.Add(email.Address.ToLowerInvariant().Trim());
                    }

                    foreach (var em in email.Aliases)
                    {
                        if (!string.IsNullOrWhiteSpace(em.Email.ToLowerInvariant().Trim()) && helpdeskConfig.AccountsAliasEmail.All(e => e.Email != em.Email.ToLowerInvariant().Trim()))
                        {
                            helpdeskConfig.AccountsAliasEmail.Add(em);
                        }
                    }

                    if (helpdeskConfig.AccountsIncomingOutgoingEmail.All(e => e != email.UsernameIncoming.ToLowerInvariant()))
                    {
                        helpdeskConfig.AccountsIncomingOutgoingEmail.Add(email.UsernameIncoming.ToLowerInvariant());
                    }

                    if (helpdeskConfig.AccountsIncomingOutgoingEmail.All(e => e != email.UsernameOutgoing.ToLowerInvariant()))
                    {
                        helpdeskConfig.AccountsIncomingOutgoingEmail.Add(email.UsernameOutgoing.ToLowerInvariant());
                    }

                    if (incomingError == EmailError.NoError && outgoingError == EmailError.NoError)
                    {
                        list.Add(email);

                        if (account.Default.FixDbNull<bool>())
                        {
                            helpdeskConfig.DefaultAccount = email;
                            defaultFound = true;
                        }
                    }
                }

                if (!defaultFound)
                {
                    helpdeskConfig.DefaultAccount = null;
                }
                helpdeskConfig.Accounts = list;
            }

            Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Retrieved Accounts. Loading Common Settings...", LoggingType.Log);
            using (var dataTable = DB.Instance.ExecuteDataset("SELECT serverNameChanged, allowattachments, defaultpriority, defaultTicketType, autoAssignEnabled, autoAssignType, " +
                                                              " clientsAddEmail, useCustomFolder, disableNoteEmails, attachmentsfolder, folderlogin, [encrypted password] AS folderpass, encryption_hash, encryption_hash AS fallback_hash " +
                                                              " FROM helpdesk_settings"))
            {
                if (dataTable.Rows.Count > 0)
                {
                    var dataRow = dataTable.Rows[0];

                    helpdeskConfig.ServerNameChanged = dataRow["serverNameChanged"].FixDbNull<bool>();
                    helpdeskConfig.AllowAttachments = dataRow["allowattachments"].FixDbNull<bool>();
                    helpdeskConfig.DefaultPriority = dataRow["defaultpriority"].FixDbNullInt();
                    helpdeskConfig.DefaultTicketType = dataRow["defaultTicketType"].FixDbNullInt();
                    helpdeskConfig.AutoAssignEnabled = dataRow["autoAssignEnabled"].FixDbNull<bool>();
                    helpdeskConfig.AutoAssignType = (AutoAssignTypeEnum)dataRow["autoAssignType"].FixDbNullInt();
                    helpdeskConfig.ClientsAddEmail = dataRow["clientsAddEmail"].FixDbNull<bool>();
                    helpdeskConfig.UseCustomFolder = dataRow["useCustomFolder"].FixDbNull<bool>();
                    helpdeskConfig.DisableNoteEmails = dataRow["disableNoteEmails"].FixDbNull<bool>();
                    if (helpdeskConfig.UseCustomFolder)
                    {
                        helpdeskConfig.AttachmentsFolder = dataRow["attachmentsfolder"].ToString()!.FixDbNull().Trim();
                        helpdeskConfig.FolderLogin = dataRow["folderlogin"].FixDbNull();
                        if (dataRow["encryption_hash"].FixDbNullInt() == scanConfig.CredentialEncryptionHash)
                        {
                            helpdeskConfig.FolderPass = scanConfig.CredentialEncryption.DecodePassword(dataRow["folderpass"].FixDbNull(), dataRow["encryption_hash"].FixDbNullInt()).StringToSecureString();
                        }
                    }
                    else
                    {
                        helpdeskConfig.AttachmentsFolder = helpdeskConfig.DefaultAttachmentsFolder;
                    }

                    if (string.IsNullOrWhiteSpace(helpdeskConfig.AttachmentsFolder))
                    {
                        helpdeskConfig.AttachmentsFolder = helpdeskConfig.DefaultAttachmentsFolder;
                    }

                    if (!helpdeskConfig.AttachmentsFolder.EndsWith('\\'))
                    {
                        helpdeskConfig.AttachmentsFolder += @"\";
                    }
                }
            }

            using (var dataTable2 = DB.Instance.ExecuteDataset("SELECT alias FROM helpdesk_ticket_types WHERE ticket_type_id=@ticketType AND deleted = 0", DB.Instance.NewDBParameter("@ticketType", helpdeskConfig.DefaultTicketType)))
            {
                if (dataTable2.Rows.Count > 0)
                {
                    var dataRow2 = dataTable2.Rows[0];
                    helpdeskConfig.DefaultTicketTypeTeam = dataRow2["alias"].FixDbNullInt();
                }
            }
            Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Common Settings Retrieved.", LoggingType.Log);

            if (scanConfig.TsysAsServersCache.ThisServer.MailServer && !helpdeskConfig.ServerNameChanged)
            {
                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Building AutoBlast Settings...", LoggingType.Log);

                using (var dataTable3 = DB.Instance.ExecuteDataset("SELECT autoblastlanguage as language FROM helpdesk_settings"))
                {
                    if (dataTable3.Rows.Count > 0)
                    {
                        var dataRow3 = dataTable3.Rows[0];
                        helpdeskConfig.DefaultLanguage = dataRow3["language"].FixDbNullInt();
                        if (helpdeskConfig.DefaultLanguage == 0)
                        {
                            helpdeskConfig.DefaultLanguage = 1;
                        }
                    }
                }

                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Not sure? Check. Editing Reply Settings...", LoggingType.Log);
                using (var dataTable4 = DB.Instance.ExecuteDataset(@"SELECT domainfilter,replydeletedticket,accepthtml,attachmentfilter,emailaddformat,emailrejectaddclient,
                        nonmatchingticketids,idStaff,namestaff,emailstyle,ticketidprefix,showinterfacelinks,emailfooter,footertype,regexdivider,dividerregex,timeout,interface_link_host_name
                        FROM helpdesk_settings"))
                {
                    if (dataTable4.Rows.Count > 0)
                    {
                        var dataRow4 = dataTable4.Rows[0];
                        var text = dataRow4["domainfilter"].FixDbNull();
                        helpdeskConfig.AddNewClient = dataRow4["emailaddformat"].FixDbNullInt();
                        helpdeskConfig.RejectUnknownId = dataRow4["nonmatchingticketids"].FixDbNull<bool>();
                        helpdeskConfig.CanNotAddClient = dataRow4["emailrejectaddclient"].FixDbNull<bool>();
                        helpdeskConfig.CanNotAddClientText = dataRow4["idStaff"].FixDbNull();
                        helpdeskConfig.EmailStyle = dataRow4["emailstyle"].FixDbNull<EmailStyle>();
                        helpdeskConfig.TicketIdPrefix = dataRow4["ticketidprefix"].FixDbNull().Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                        helpdeskConfig.ShowInterfaceLinks = dataRow4["showinterfacelinks"].FixDbNull<bool>();
                        helpdeskConfig.EmailFooter = dataRow4["emailfooter"].FixDbNull();
                        helpdeskConfig.FooterType = (FooterTypeEnum)dataRow4["footertype"].FixDbNullInt();
                        helpdeskConfig.Divider = dataRow4["regexdivider"].FixDbNull();
                        helpdeskConfig.DividerRegex = dataRow4["dividerregex"].FixDbNull();
                        helpdeskConfig.Timeout = dataRow4["timeout"].FixDbNullInt();
                        helpdeskConfig.Timeout = helpdeskConfig.Timeout != 0 ? helpdeskConfig.Timeout * 1000 : 3000;
                        if (!string.IsNullOrEmpty(dataRow4["interface_link_host_name"].FixDbNull()))
                        {
                            if (!dataRow4["interface_link_host_name"].FixDbNull().EndsWith('/'))
                            {
                                helpdeskConfig.InterfaceLinkHostName = dataRow4["interface_link_host_name"].FixDbNull() + "/";
                            }
                            else
                            {
                                helpdeskConfig.InterfaceLinkHostName = dataRow4["interface_link_host_name"].FixDbNull();
                            }
                        }

                        var list2 = new List<MailFilter>();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            var array = text.Trim().Split(';', ',', '\n');
                            foreach (var text2 in array)
                            {
                                if (!string.IsNullOrWhiteSpace(text2.Trim()))
                                {
                                    list2.Add(new MailFilterRegex(text2.Trim(), FilterType.Domain));
                                }
                            }
                        }
                        helpdeskConfig.DomainFilters = list2;
                    }
                }

                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Retrieving Email Filters...", LoggingType.Log);
                var list3 = scanConfig.HtblEmailFilters.GetData().ToList();
                Logger.LogSection(LogSection.Rebex, LogLevel.Debug3, "Retrieved: " + list3?.Count, LoggingType.Log);
                foreach (var filter in list3!)
                {
                    Logger.LogSection(LogSection.Rebex, LogLevel.Debug3, "Filter: " + (!string.IsNullOrWhiteSpace(filter.Filter) ? filter.Filter : "EMPTY???") + ", Type: " + (string.IsNullOrWhiteSpace(filter.Type.ToString()) ? "?" : filter.Type.ToString()), LoggingType.Log);
                }

                helpdeskConfig.BlacklistFilters = list3.Where(f => f.Type == FilterType.Blacklist).Select(cachedEmailFilter => new MailFilterRegex(cachedEmailFilter.Filter!, FilterType.Blacklist));
                helpdeskConfig.AttachmentFilters = list3.Where(f => f.Type == FilterType.AttachmentBlacklist).Select(cachedEmailFilter => new MailFilterRegex(cachedEmailFilter.Filter!, FilterType.AttachmentBlacklist));

                var list4 = scanConfig.HtblFooterAttachements.GetData().ToList();
                Logger.LogSection(LogSection.Rebex, LogLevel.Debug3, "Retrieved: " + list4?.Count, LoggingType.Log);
                foreach (var filter in list4!)
                {
                    Logger.LogSection(LogSection.Rebex, LogLevel.Debug3, "Attachment: " + (!string.IsNullOrWhiteSpace(filter.Filename) ? filter.Filename : "EMPTY???") + ", Type: " + (string.IsNullOrWhiteSpace(filter.Type.ToString()) ? "?" : filter.Type.ToString()), LoggingType.Log);
                }

                helpdeskConfig.FooterAttachmentFilters = list4.Where(f => f.Type == FilterType.BlacklistFooterAttachment).Select(footerAttachment => new MailFilterRegex(footerAttachment.Filename!, FilterType.BlacklistFooterAttachment));

                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Done. Getting Special Rules...", LoggingType.Log);
                var dictionary = new Dictionary<int, SpecialRule>();

                using (var dataTable5 = DB.Instance.ExecuteDataset("SELECT id, stop_executing FROM helpdesk_rule"))
                {
                    foreach (DataRow dataRow5 in dataTable5.Rows)
                    {
                        var num = dataRow5["id"].FixDbNullInt();
                        dictionary[num] = new SpecialRule();
                        dictionary[num].StopDispatching = dataRow5["stop_executing"].FixDbNull<bool>();
                        dictionary[num].RuleId = num;
                    }
                }

                using (var dataTable6 = DB.Instance.ExecuteDataset(@"SELECT rule_id,type,emailgroup,ticketType,ticketPriority,ticketStatus FROM helpdesk_rule_actions"))
                {
                    foreach (DataRow dataRow6 in dataTable6.Rows)
                    {
                        var num2 = dataRow6["rule_id"].FixDbNullInt();
                        if (dictionary.ContainsKey(num2))
                        {
                            var item = new SpecialRuleAction(dataRow6["type"].FixDbNull<SpecialRuleActionType>(), dataRow6["emailgroup"].FixDbNullInt());
                            dictionary[dataRow6["rule_id"].FixDbNullInt()].Add(item);
                        }
                    }
                }

                using (var dataTable7 = DB.Instance.ExecuteDataset(@"SELECT rule_id,user_id,assigned_user FROM helpdesk_rule_action_assigned_user"))
                {
                    foreach (DataRow dataRow7 in dataTable7.Rows)
                    {
                        var num3 = dataRow7["rule_id"].FixDbNullInt();
                        if (dictionary.ContainsKey(num3))
                        {
                            var item2 = new SpecialRuleAction(SpecialRuleActionType.AssignUser, dataRow7["user_id"].FixDbNullInt());
                            dictionary[dataRow7["rule_id"].FixDbNullInt()].Add(item2);
                        }
                    }
                }

                using (var dataTable8 = DB.Instance.ExecuteDataset(@"SELECT r.rule_id,r.value,rc.field,rc.comparator,rc.negated,rc.case_insensitive FROM helpdesk_rule_conditions AS rc INNER JOIN helpdesk_rule_condition_rows AS r ON r.rule_condition_id = rc.id;"))
                {
                    foreach (DataRow dataRow8 in dataTable8.Rows)
                    {
                        var num4 = dataRow8["rule_id"].FixDbNullInt();
                        if (!dictionary.ContainsKey(num4))
                        {
                            continue;
                        }

                        var specialRuleConditionComparator = dataRow8["comparator"].FixDbNull<SpecialRuleConditionComparator>();
                        var negated = specialRuleConditionComparator is SpecialRuleConditionComparator.IsNot or SpecialRuleConditionComparator.ContainsIsNot;
                        var caseInsensitive = specialRuleConditionComparator is SpecialRuleConditionComparator.ContainsIsEq or SpecialRuleConditionComparator.ContainsIsNot;
                        var item3 = new SpecialRuleCondition(dataRow8["field"].FixDbNull<SpecialRuleConditionType>(), dataRow8["comparator"].FixDbNull<SpecialRuleConditionComparator>(), dataRow8["value"].FixDbNull(), negated, caseInsensitive);
                        dictionary[dataRow8["rule_id"].FixDbNullInt()].Add(item3);
                    }
                }

                helpdeskConfig.SpecialRules = dictionary.Values.ToArray();
                await ProcessEmailsAsync(folderConnecter, dateTimeService);
                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Done. Getting Client Ticket State Settings...", LoggingType.Log);
                using (var dataTable9 = DB.Instance.ExecuteDataset("SELECT replyclosedticket FROM settings_servicedesk WHERE timestamp_deleted IS NULL"))
                {
                    if (dataTable9.Rows.Count > 0)
                    {
                        var dataRow9 = dataTable9.Rows[0];
                        helpdeskConfig.ClientReplyTicketState = dataRow9["replyclosedticket"].FixDbNullInt();
                    }
                }

                using (var dataTable10 = DB.Instance.ExecuteDataset("SELECT requester_admin_id, assigned_admin_id FROM settings_servicedesk WHERE timestamp_deleted IS NULL"))
                {
                    if (dataTable10.Rows.Count > 0)
                    {
                        helpdeskConfig.BuildInAdminAgentId = dataTable10.Rows[0]["requester_admin_id"].FixDbNullInt();
                        helpdeskConfig.BuildInAdminUserId = dataTable10.Rows[0]["assigned_admin_id"].FixDbNullInt();
                    }
                }

                Logger.LogSection(LogSection.Rebex, LogLevel.Debug4, "Done. Getting Special Settings...", LoggingType.Log);
                try
                {
                    var appSetting = ConfigurationManager.AppSettings["shouldGetMailIPAdress"];
                    if (appSetting != null)
                    {
                        helpdeskConfig.ShouldGetMailIpAdress = Convert.ToBoolean(Convert.ToInt32(appSetting));
                    }
                }
                catch (Exception)
                {
                    helpdeskConfig.ShouldGetMailIpAdress = false;
                }
            }
        }
        catch (Exception e) 
        { 
            Logger.Info(e, "Error starting Helpdesk settings");
        }
    }
}
