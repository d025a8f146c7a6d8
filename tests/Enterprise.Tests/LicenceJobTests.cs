using System;
using System.Linq;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using PrineMex;
using PrineMex.BL;
using PrineMex.BL.Jobs;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The licence cache as the service's container builds it, on the database of stubs/SqlServer/start.sh. No licence key
/// exists here: the licence in force is no valid licence, and the licence-gated jobs stop at their own check.
/// </summary>
public class LicenceJobTests
{
    private static readonly Lazy<IScanConfig> ServiceConfig = new(() =>
    {
        DB.Instance.ConnectionString = Connection;
        DiContainer.Initialize();
        var config = DiContainer.GetInstance<IScanConfig>();
        config.ConnectionString = Connection;
        return config;
    });

    public LicenceJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// Without a stored key the configuration refresh builds the container's licence cache into the scan configuration
    /// with no valid licence and no agent trial; the Intune V2 job's first run then stops at its licence check and logs
    /// the refusal (before, it ended in a NullReferenceException).
    /// </summary>
    [Fact]
    public void WithoutAKey_TheRefreshedLicenceGrantsNothing_AndAGatedJobStopsAtItsLicenceCheck()
    {
        Execute("UPDATE tsysconfig SET licensekey = NULL, AgentsTrialMode = 1");
        var config = ServiceConfig.Value;
        config.Refresh(DB.Instance, DiContainer.GetInstance<IDateTimeService>());

        Assert.Same(DiContainer.GetInstance<ILicenseCache>(), config.LicenseCache);
        Assert.Equal(LicenseStatus.InvalidKey, config.LicenseCache.License.Status);
        Assert.False(config.LicenseCache.HasLicense);
        Assert.False(config.LicenseCache.License.HasAccessToFeatures());
        Assert.Equal(false, Scalar("SELECT AgentsTrialMode FROM tsysconfig"));

        var appender = new MemoryAppender();
        var root = ((Hierarchy)log4net.LogManager.GetRepository(typeof(PrineMex.Logging.Logger).Assembly)).Root;
        root.AddAppender(appender);
        root.Repository.Configured = true;
        try
        {
            DiContainer.GetInstance<IntuneV2ScanningJob>().Execute(new JobExecutionResultEventArgs());

            Assert.Contains(appender.GetEvents(), e => e.LoggerName == "PrineMex.Logging." + nameof(PrineMex.Logging.LogSection.Licensing));
        }
        finally
        {
            root.RemoveAppender(appender);
        }
    }

    /// <summary>
    /// A key the console stored that doesn't decode is refused: the licence read from it is no valid licence. A key the cloud
    /// hands the licence manager that doesn't decode is not stored.
    /// </summary>
    [Fact]
    public void AKeyThatDoesNotDecode_IsRefused()
    {
        _ = ServiceConfig.Value;
        var stored = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
        Execute("UPDATE tsysconfig SET licensekey = @key", ("@key", stored));
        try
        {
            using var connection = DB.Instance.NewDbConnection(Connection);
            DB.Instance.OpenConn(connection);
            var cache = DiContainer.GetInstance<ILicenseCache>();
            // A new licence date, as the console's save of a key sets it, makes the cache rebuild at once.
            cache.RefreshLicense(DateTime.Now, connection, 0, null);

            Assert.NotEqual(LicenseStatus.ValidKey, cache.License.Status);
            Assert.False(cache.License.HasAccessToFeatures());
            Assert.False(cache.License.IsDeploymentAllowed());

            var message = DiContainer.GetInstance<ILicenseManager>().UpdateRalvorixLicense(Convert.ToBase64String(Guid.NewGuid().ToByteArray()), connection);

            Assert.NotEmpty(message);
            Assert.Equal(stored, Scalar("SELECT licensekey FROM tsysconfig"));
        }
        finally
        {
            Execute("UPDATE tsysconfig SET licensekey = NULL");
        }
    }
}
