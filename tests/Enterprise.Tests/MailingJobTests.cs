using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using PrineMex.BL;
using PrineMex.BL.AlertMailing;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Excel;
using PrineMex.Utilities.Jobs;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The report and event-alert mailing jobs on the database of stubs/SqlServer/start.sh.
/// </summary>
public class MailingJobTests
{
    public MailingJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// A mail configuration the console marked for a test (error -1) gets a test mail through its SMTP server; one that
    /// can't be reached leaves its mail error and the time of the try on the configuration.
    /// </summary>
    [Fact]
    public void ReportMailingJob_TestsAMarkedMailConfiguration_AndStoresItsMailError()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N")[..8];
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Execute("INSERT INTO tsysMailConfig (ID, MailServer, Port, MailFrom, Error, Servername, ConnectorServer, AlertProtocol, MailSsl, NeedsAuthentication) " +
                "VALUES (900001, '127.0.0.1', @port, 'alerts@example.local', -1, @s, @s, 0, 0, 0)", ("@port", port), ("@s", server));
        try
        {
            TsysMailConfigCache mailConfigs = null;
            var config = Fake<IScanConfig>.Of((m, a) => m switch
            {
                "ThisServer" => server,
                "TsysMailConfig" => mailConfigs,
                "SqlRepository" => new SqlRepository(),
                _ => null
            });
            mailConfigs = new TsysMailConfigCache(config);
            using (var conn = DB.Instance.NewDbConnection())
                mailConfigs.Update(conn);
            var manager = new AlertMailingManager(config, DB.Instance, Fake<IDateTimeService>.Of((m, a) => DateTime.Now), null,
                new ConcurrentQueue<EventAlert>(), new ExcelUtils());

            new ReportMailingJob(manager).Execute(new JobExecutionResultEventArgs());

            Assert.StartsWith("Mail Error: ", (string)Scalar("SELECT CurrentError FROM tsysMailConfig WHERE Servername = @s", ("@s", server)));
            Assert.NotNull(Scalar("SELECT LastMailTime FROM tsysMailConfig WHERE Servername = @s", ("@s", server)));
        }
        finally
        {
            Execute("DELETE FROM tsysMailConfig WHERE Servername = @s", ("@s", server));
        }
    }
}
