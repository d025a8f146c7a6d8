using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL;
using PrineMex.BL.AWS;
using PrineMex.BL.Credentials;
using PrineMex.BL.Echo;
using PrineMex.BL.HTTP;
using PrineMex.BL.Helper;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.AWS;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The AWS scanning job (075) with the credential manager and AWS manager it is built with, on the database of
/// stubs/SqlServer/start.sh; AWS itself can't be reached here. The job's licence check stays in force, so the tests
/// run its step behind it: each enabled region of this server is tried with its credentials.
/// </summary>
public class AwsJobTests
{
    private readonly string server = "aws-" + Guid.NewGuid().ToString("N").Substring(0, 8);
    private readonly ScanConfig config;
    private readonly AwsScanningJob job;

    public AwsJobTests()
    {
        DB.Instance.ConnectionString = Connection;
        var database = (IDatabase)DB.Instance;
        var factory = new DbContextFactory();
        var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
        var regions = new AwsScanningRegionRepository(factory);
        var services = new Dictionary<Type, object>
        {
            [typeof(IDatabase)] = database,
            [typeof(PrineMex.DL.Infrastructure.ISqlRepository)] = new SqlRepository(),
            [typeof(IDbContextFactory)] = factory,
            [typeof(IAwsScanningRegionRepository)] = regions,
            [typeof(ICredentialEncryptionManager)] = new CredentialEncryptionManager(useFixedPepper: true, CredentialEncryptionManager.LatestVersion),
        };
        config = new ScanConfig(Fake<IServiceProvider>.Of((m, a) => services.GetValueOrDefault((Type)a[0]))) { ThisServer = server };
        services[typeof(ICredentialManager)] = new CredentialManager(config, Fake<ILapsCredentialManager>.Of((m, a) => null));
        using (var conn = database.NewDbConnection(Connection))
        {
            database.OpenConn(conn);
            config.InitCredentialEncryption(conn, database);
        }

        // The AWS client takes its proxy from this server's tsysASServers row, which the server cache can't build here (its
        // row reads hidden column names): that row (no proxy) is the one thing faked.
        var thisServer = Fake<ITsysASServersCachedRow>.Of((m, a) => null);
        var servers = Fake<ITsysASServersCache>.Of((m, a) => m == "ThisServer" ? thisServer : null);
        var proxies = new ClientProxySettingsProvider(Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : null));
        var awsManager = new AwsManager(new AwsServiceAgent(proxies), new ContainerRepository(factory), new AssetRepository(factory),
            new HostRepository(factory), new AmiRepository(factory), config, regions, new AwsRegionRepository(factory), factory, clock,
            new AssetMacAddressRepository(factory), new IndirectScanRepository(factory, clock), new AssetCustomRepository(factory),
            new EchoGroupManager(new EchoGroupRepository(factory, clock)));
        job = new AwsScanningJob(config, awsManager, regions, factory, clock, Fake<IFirstRunHelper>.Of((m, a) => null), Fake<IScanProgress>.Of((m, a) => null));
    }

    /// <summary>An enabled scanning region of this server for the AWS region code, with the credential mapped to it as the console maps it.</summary>
    private int RegionWithCredential(string code, string credentialName, string accessKey, string secretKey)
    {
        var region = Convert.ToInt32(Scalar("INSERT INTO AwsRegion (Code, Name, Icon, LastChanged) VALUES (@code, @code, N'', GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)", ("@code", code)));
        var scanningRegion = Convert.ToInt32(Scalar("INSERT INTO AwsScanningRegion (ScheduleId, RegionId, ScanNow, Enabled, ServerName) VALUES (0, @region, 1, 1, @server); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@region", region), ("@server", server)));
        var credential = Convert.ToInt32(Scalar("INSERT INTO tsysCredentials (Credname, Username, Password, Blank, GlobalKey, Credtype, KeyHash) VALUES (@name, @user, @password, 0, 0, @type, @hash); SELECT CAST(SCOPE_IDENTITY() AS int)",
            ("@name", credentialName), ("@user", accessKey), ("@password", config.CredentialEncryption.EncodePassword(secretKey)), ("@type", (int)CredentialType.Aws), ("@hash", config.CredentialEncryptionHash)));
        Execute("INSERT INTO tsysAwsScanningRegionCredentialRel (AwsScanningRegionID, AwsCredentialID) VALUES (@region, @credential)", ("@region", scanningRegion), ("@credential", credential));
        using var dateTimeService = new DateTimeService(DB.Instance);
        config.Refresh(DB.Instance, dateTimeService);
        return scanningRegion;
    }

    private void Remove(int scanningRegion)
    {
        Execute("DELETE FROM tsysCredentials WHERE CredID IN (SELECT AwsCredentialID FROM tsysAwsScanningRegionCredentialRel WHERE AwsScanningRegionID = @id)", ("@id", scanningRegion));
        Execute("DELETE FROM tsysAwsScanningRegionCredentialRel WHERE AwsScanningRegionID = @id", ("@id", scanningRegion));
        Execute("DELETE FROM AwsRegion WHERE AwsRegionId IN (SELECT RegionId FROM AwsScanningRegion WHERE Id = @id)", ("@id", scanningRegion));
        Execute("DELETE FROM AwsScanningRegion WHERE Id = @id", ("@id", scanningRegion));
    }

    /// <summary>
    /// The region's own credential (from tsysCredentials, its secret decoded) is tried against the region's EC2
    /// endpoint: the check fails offline, and the failure is the region's error text (the one the job saves).
    /// </summary>
    [Fact]
    public void ARegionWithItsCredential_IsTriedAgainstAws_AndTheOfflineFailureIsItsError()
    {
        var id = RegionWithCredential("eu-west-1", "aws-" + server, "AKIAEXAMPLE" + server, "secret");
        try
        {
            var region = config.AwsScanningRegions.CachedItems.Single(r => r.Id == id);

            job.ValidateRegionCredentials([region]);

            // The AWS client's failure to reach the region's EC2 endpoint.
            Assert.Contains("ec2.eu-west-1.amazonaws.com", region.ErrorText);
        }
        finally
        {
            Remove(id);
        }
    }

    /// <summary>
    /// A credential without its access key is not sent to AWS: the region's error names it and what it lacks.
    /// </summary>
    [Fact]
    public void ACredentialWithoutItsAccessKey_IsSkipped_AndNamedInTheRegionsError()
    {
        var id = RegionWithCredential("eu-west-2", "aws-" + server, "", "secret");
        try
        {
            var region = config.AwsScanningRegions.CachedItems.Single(r => r.Id == id);

            job.ValidateRegionCredentials([region]);

            Assert.Equal("aws-" + server + ": access key ID is missing", region.ErrorText);
        }
        finally
        {
            Remove(id);
        }
    }
}
