using System;
using System.Collections.Generic;
using PrineMex.BL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.BL.Helpdesk;
using PrineMex.BL.Helper;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using ISqlRepository = PrineMex.DL.Infrastructure.ISqlRepository;
using PrineMex.Utilities.Jobs;
using Rebex.Net;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The helpdesk mail job against the Dovecot server of tests/mail/start-dovecot.sh and the database of
/// stubs/SqlServer/start.sh: an e-mail account row (htblEmail_accounts, in the columns its cache reads)
/// whose inbox folder holds one mail. Each test puts its mail in a folder of its own, so the server's
/// INBOX message stays for the other mail tests.
/// </summary>
public class HelpdeskMailTests : IDisposable
{
    private readonly string suffix = Guid.NewGuid().ToString("N")[..8];
    private readonly int accountId = 900000 + Random.Shared.Next(99999);
    private string Inbox => "Helpdesk" + suffix;
    private string Trash => "HelpdeskTrash" + suffix;

    public HelpdeskMailTests() => DB.Instance.ConnectionString = Connection;

    private static string Setting(string name)
    {
        var value = Environment.GetEnvironmentVariable(name);
        Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/mail/start-dovecot.sh first).");
        return value;
    }

    private static Imap OpenMailbox()
    {
        var imap = new Imap { Timeout = 30000 };
        imap.Connect("127.0.0.1", int.Parse(Setting("ENTERPRISE_MAIL_IMAP_PORT")), SslMode.None);
        imap.Login(Setting("ENTERPRISE_MAIL_USER"), Setting("ENTERPRISE_MAIL_PASSWORD"));
        return imap;
    }

    private int MailsIn(string folder)
    {
        using var imap = OpenMailbox();
        if (!imap.FolderExists(folder))
            return 0;
        imap.SelectFolder(folder);
        return imap.Search(ImapSearchParameter.HasFlagsNoneOf(ImapMessageFlags.Deleted)).Count;
    }

    /// <summary>
    /// Puts the mail in the account's inbox folder, writes the helpdesk settings (how unknown senders
    /// are taken, the domain filter) and the account row, and runs the job once as the sweeper does.
    /// </summary>
    private void RunJob(string subject, string addNewClient, string domainFilter)
    {
        using (var imap = OpenMailbox())
        {
            imap.CreateFolder(Inbox);
            imap.StoreMessage(Inbox, "Client <client" + suffix + "@example.com>", Setting("ENTERPRISE_MAIL_USER") + "@localhost", subject, "The printer on floor 2 is broken.");
        }

        Execute("DELETE FROM helpdesk_settings");
        Execute("INSERT INTO helpdesk_settings (emailaddformat, domainfilter, defaultpriority, defaultTicketType, timeout, ticketidprefix) VALUES (@add, @domain, 2, '1', 30, 'TK')",
            ("@add", addNewClient), ("@domain", domainFilter));

        var database = (IDatabase)DB.Instance;
        var services = new Dictionary<Type, object>
        {
            [typeof(IDatabase)] = database,
            [typeof(ISqlRepository)] = new SqlRepository(),
            [typeof(ICredentialEncryptionManager)] = new CredentialEncryptionManager(useFixedPepper: true, CredentialEncryptionManager.LatestVersion),
        };
        var config = new ScanConfig(Fake<IServiceProvider>.Of((m, a) => services.GetValueOrDefault((Type)a[0])));
        // This server is the mail server: its tsysASServers row, which the server cache can't build here
        // (its row reads hidden column names), is the one thing faked.
        var thisServer = Fake<ITsysASServersCachedRow>.Of((m, a) => m == "MailServer" ? true : null);
        var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? thisServer : null);
        var scanConfig = Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : Forward(config, m, a));
        using var dateTimeService = new DateTimeService(database);
        using (var conn = database.NewDbConnection(Connection))
        {
            database.OpenConn(conn);
            config.InitCredentialEncryption(conn, database);
        }

        // Columns as the account cache reads them: username_incoming is the address, proxyserver and
        // port_outgoing the incoming server, username_outgoing/password_outgoing its sign-in (TLS_incoming
        // on), port_incoming its TLS mode (0: none), allowed_senders the inbox folders, name the trash
        // folder, protocol 0 IMAP, ssl_config no outgoing mail, default_recurring_configuration the last test.
        Execute(@"INSERT INTO htblEmail_accounts (id, username_incoming, hashed, port_incoming, TLS_incoming, username_outgoing, password_outgoing,
                      proxyserver, port_outgoing, proxy_port, SSL_outgoing, server_incoming, client_side_domain_incoming, client_side_domain_outgoing,
                      proxyusername, server_proxy_port, CSDIP, CSDOP, ssl_config, allowed_senders, language, name, protocol, mapishim, default_recurring_configuration)
                  VALUES (@id, @address, 'Helpdesk', '0', 1, @user, @password, '127.0.0.1', @port, 0, 0, @user, '', '127.0.0.1',
                      '25', @hash, 1, 0, 1, @inbox, '', @trash, 0, 2, GETDATE())",
            ("@id", accountId), ("@address", Setting("ENTERPRISE_MAIL_USER") + "@localhost"), ("@user", Setting("ENTERPRISE_MAIL_USER")),
            ("@password", config.CredentialEncryption.EncodePassword(Setting("ENTERPRISE_MAIL_PASSWORD"))),
            ("@port", Setting("ENTERPRISE_MAIL_IMAP_PORT")), ("@hash", config.CredentialEncryptionHash), ("@inbox", Inbox), ("@trash", Trash));
        config.Refresh(database, dateTimeService);

        var job = new MailProcessingJob(scanConfig, new MemoryHelper(scanConfig), new FolderConnecter(), dateTimeService,
            new HelpdeskConfig(), new HelpdeskLogging(), new EmailQueue());
        job.Execute(new JobExecutionResultEventArgs());
    }

    /// <summary>A call on the fake answered by the real scan configuration.</summary>
    private static object Forward(ScanConfig config, string member, object[] args)
    {
        var property = args.Length == 0 ? typeof(ScanConfig).GetProperty(member) : null;
        return property != null
            ? property.GetValue(config)
            : Array.Find(typeof(ScanConfig).GetMethods(), m => m.Name == member && m.GetParameters().Length == args.Length).Invoke(config, args);
    }

    public void Dispose()
    {
        Execute("DELETE FROM htblEmail_accounts WHERE id = @id", ("@id", accountId));
    }

    [Fact]
    public void MailProcessingJob_TurnsAMailOfTheHelpdeskMailboxIntoATicket()
    {
        var subject = "Printer broken " + suffix;
        RunJob(subject, "1", null);

        var ticketId = Scalar("SELECT Id FROM tblHelpdeskTicket WHERE Subject = @s", ("@s", subject));
        Assert.NotNull(ticketId);
        Assert.Equal(accountId, Convert.ToInt32(Scalar("SELECT AccountId FROM tblHelpdeskTicket WHERE Id = @id", ("@id", ticketId))));
        Assert.Contains("printer on floor 2", (string)Scalar("SELECT Body FROM tblHelpdeskNote WHERE TicketId = @id", ("@id", ticketId)));
        Assert.NotNull(Scalar("SELECT Id FROM History WHERE Ticket = @id AND HistoryType = @type", ("@id", ticketId), ("@type", (int)PrineMex.Domain.Helpdesk.Enums.HistoryType.TICKET_ADD_FROM_EMAIL)));
        Assert.Equal(0, MailsIn(Inbox));
    }

    [Fact]
    public void MailProcessingJob_MakesNoTicketOfASenderOutsideTheDomainFilter()
    {
        var subject = "Unknown sender " + suffix;
        RunJob(subject, "2", "example.org");

        Assert.Null(Scalar("SELECT Id FROM tblHelpdeskTicket WHERE Subject = @s", ("@s", subject)));
        Assert.Equal(0, MailsIn(Inbox));
        Assert.Equal(1, MailsIn(Trash));
    }

    [Fact]
    public void MailProcessingJob_AddsAReplyToItsTicketAsANote()
    {
        Execute("INSERT INTO tblHelpdeskTicket (Subject, TicketState, Priority, TicketTypeId, TeamId) VALUES (@s, 2, 2, 1, 1)", ("@s", "Screen flickers " + suffix));
        var ticketId = Convert.ToInt32(Scalar("SELECT Id FROM tblHelpdeskTicket WHERE Subject = @s", ("@s", "Screen flickers " + suffix)));
        var subject = $"Re: [TK{ticketId}] Screen flickers {suffix}";
        RunJob(subject, "1", null);

        Assert.Null(Scalar("SELECT Id FROM tblHelpdeskTicket WHERE Subject = @s", ("@s", subject)));
        Assert.Equal((int)PrineMex.Domain.Helpdesk.Enums.NoteType.CLIENT_REPLY,
            Convert.ToInt32(Scalar("SELECT Type FROM tblHelpdeskNote WHERE TicketId = @id", ("@id", ticketId))));
        Assert.Equal(0, MailsIn(Inbox));
    }

    [Theory]
    [InlineData(SpecialRuleActionType.Agent)]
    [InlineData(SpecialRuleActionType.FixAgent)]
    public void SpecialRule_AgentActionAssignsAnActiveAgentOfTheTicketsTeam(SpecialRuleActionType action)
    {
        var team = 900000 + Random.Shared.Next(99999);
        // The first agent is closed all day, every day, so the rule passes to the second.
        Execute("INSERT INTO agent_users (ticket_userid, departmentid, active) VALUES (@closed, @team, 1), (@agent, @team, 1)", ("@closed", team + 2), ("@agent", team + 1), ("@team", team));
        for (var day = 0; day < 7; day++)
            Execute("INSERT INTO closing_hours_agents (ticket_userid, day_number, start_time, end_time) VALUES (@closed, @day, '00:00:00', '23:59:59')", ("@closed", team + 2), ("@day", day));
        var rule = new SpecialRule();
        rule.Add(new SpecialRuleCondition(SpecialRuleConditionType.Subject, SpecialRuleConditionComparator.Contains, "printer"));
        rule.Add(new SpecialRuleAction(action, 3));
        var ticket = new PrineMex.Domain.Helpdesk.Ticket { Subject = "Printer broken " + suffix, TeamId = team };
        var forward = false;

        try
        {
            Assert.True(rule.Handle(ticket, null, new Dictionary<HistoryItem, object>(), ref forward, 1));
            Assert.Equal(team + 1, ticket.AgentId);
        }
        finally
        {
            Execute("DELETE FROM agent_users WHERE departmentid = @team", ("@team", team));
            Execute("DELETE FROM closing_hours_agents WHERE ticket_userid = @closed", ("@closed", team + 2));
        }
    }
}
