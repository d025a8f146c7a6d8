using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Notifications;
using PrineMex.DL.Repositories.Privacy;
using PrineMex.Domain.Notifications;
using PrineMex.Domain.Privacy;
using PrineMex.IBL;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.Privacy;
using PrineMex.Utilities.Data;
using PrineMex.Utilities;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The scanning service's notifications and metrics jobs (their privacy manager) on the database that
/// stubs/SqlServer/start.sh starts.
/// </summary>
public class NotificationJobTests
{
    public NotificationJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// The notifications job's privacy manager takes the notifications the metrics service answers for this
    /// installation and stores a new one for the users whose roles hold its permissions (the console's Administrator
    /// role and its member RALVORIX\admin).
    /// </summary>
    [Fact]
    public void RunNotifications_StoresACloudNotificationForTheUsersOfItsPermission()
    {
        var factory = new DbContextFactory();
        var category = new Random().Next(1_000_000, int.MaxValue);
        var notificationId = Guid.NewGuid();
        Execute("INSERT INTO NotificationCategory (Id, Name, IsSelected) VALUES (@id, N'test', 1)", ("@id", category));
        var permission = Convert.ToInt32(Scalar("INSERT INTO Permissions (Name) VALUES (N'test'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        Execute("INSERT INTO tsysRolePermissions (RoleID, PermissionID) SELECT RoleID, @permission FROM tsysRoles WHERE Name = N'Administrator'", ("@permission", permission));
        var privacy = new PrivacyConfigurationRepository(factory);
        // The privacy configuration row (the database's seed): the run names this server in it; restored afterwards.
        var privacyRow = privacy.FindBy(row => true, null).First();
        var serverName = privacyRow.ServerName;
        try
        {
            var row = Fake<ITsysConfigCachedRow>.Of((m, a) => m == "AssetState" ? Guid.NewGuid().ToString() : null);
            var config = Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => "srv", "TsysConfig" => new TsysConfig(row), _ => null });
            var cloud = Fake<IMetricsCloudCommunicator>.Of((m, a) => Task.FromResult(new GetNotificationsResponse
            {
                ResultOk = true,
                Notifications = new List<CloudNotification>
                {
                    new CloudNotification { Id = notificationId, Content = "content", Category = category, RequiredPermissions = new List<int> { permission } }
                }
            }));
            var services = new Dictionary<Type, object>
            {
                [typeof(IAMQDefinitionRepository)] = new AMQDefinitionRepository(factory),
                [typeof(IPermissionRepository)] = new PermissionRepository(factory),
                [typeof(INotificationRepository)] = new NotificationRepository(factory),
                [typeof(IPrivacyConfigurationRepository)] = privacy,
                [typeof(IDbContextFactory)] = factory,
                [typeof(IDatabase)] = DB.Instance,
                [typeof(IMetricsCloudCommunicator)] = cloud,
                [typeof(IDateTimeService)] = Fake<IDateTimeService>.Of((m, a) => DateTime.Now),
                [typeof(IRegistryManager)] = Fake<IRegistryManager>.Of((m, a) => null),
                [typeof(IWebsiteClickManager)] = Fake<IWebsiteClickManager>.Of((m, a) => null),
                [typeof(INotificationCategoryRepository)] = new NotificationCategoryRepository(factory),
            };

            new PrivacyManager(Fake<IServiceProvider>.Of((m, a) => services.GetValueOrDefault((Type)a[0])), config).RunNotificationsAsync().Wait();

            Assert.Equal("content", Scalar("SELECT Content FROM Notification WHERE Id = @id", ("@id", notificationId)));
            Assert.Equal(Scalar("SELECT userid FROM htblusers WHERE username = N'admin' AND userdomain = N'RALVORIX'"),
                Scalar("SELECT UserId FROM NotificationUser WHERE NotificationId = @id", ("@id", notificationId)));
        }
        finally
        {
            Execute("DELETE FROM NotificationUser WHERE NotificationId = @id", ("@id", notificationId));
            Execute("DELETE FROM Notification WHERE Id = @id", ("@id", notificationId));
            Execute("DELETE FROM NotificationCategory WHERE Id = @id", ("@id", category));
            Execute("DELETE FROM tsysRolePermissions WHERE PermissionID = @permission", ("@permission", permission));
            Execute("DELETE FROM Permissions WHERE ID = @permission", ("@permission", permission));
            privacyRow.ServerName = serverName;
            privacy.UpdateAndSave(privacyRow, null);
        }
    }

    /// <summary>The configuration cache with the one tsysConfig row a test gives.</summary>
    private class TsysConfig(ITsysConfigCachedRow row) : TsysConfigCache
    {
        public override ITsysConfigCachedRow Config => row;
    }
}
