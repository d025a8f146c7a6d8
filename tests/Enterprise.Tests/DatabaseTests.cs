using System;
using System.Linq;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Microsoft.Data.SqlClient;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.DriverScanning;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The service's data layer on the database that stubs/SqlServer/start.sh starts (Database/Ralvorix.sql applied),
/// reached as the service reaches it: DB.Instance's connection string.
/// </summary>
public class DatabaseTests
{

    public DatabaseTests() => DB.Instance.ConnectionString = Connection;

    [Fact]
    public void ARepositoryWritesAnEntityThroughEfCoreAndReadsItBack()
    {
        var repository = new LoginPopupRepository(new DbContextFactory());
        var title = "popup " + Guid.NewGuid().ToString("N");
        var shown = new DateTime(2026, 3, 1, 8, 30, 0);

        var written = repository.Add(new LoginPopup
        {
            Title = title, Description = "written by the test", PermissionId = 4, Type = "Info",
            WhenToShowUtc = shown, LastChangedUtc = shown.AddDays(-1)
        }, null);

        Assert.NotEqual(0, written.LoginPopupId);
        var read = Assert.Single(repository.FindByAsNoTracking(p => p.Title == title, null));
        Assert.Equal(written.LoginPopupId, read.LoginPopupId);
        Assert.Equal(4, read.PermissionId);
        Assert.Equal(shown, read.WhenToShowUtc);
    }

    [Fact]
    public void ABulkUpdateWritesTheChangedColumnsOfTheEntity()
    {
        var repository = new LoginPopupRepository(new DbContextFactory());
        var title = "popup " + Guid.NewGuid().ToString("N");
        var shown = new DateTime(2026, 3, 1, 8, 30, 0);
        var popup = repository.Add(new LoginPopup
        {
            Title = title, Description = "before the update", PermissionId = 4, Type = "Info",
            WhenToShowUtc = shown, LastChangedUtc = shown
        }, null);

        popup.Description = "after the update";
        repository.BulkUpdateAndSave(new[] { popup }, null, throwOnException: true);

        Assert.Equal("after the update", Scalar("SELECT Description FROM dbo.LoginPopup WHERE LoginPopupId = @id", ("@id", popup.LoginPopupId)));
    }

    [Fact]
    public void AStatementTheDatabaseRejectsIsLoggedAsTheSqlServerErrorAndYieldsNoRows()
    {
        var appender = new MemoryAppender();
        var root = ((Hierarchy)log4net.LogManager.GetRepository(typeof(DB).Assembly)).Root;
        root.AddAppender(appender);
        root.Repository.Configured = true;
        try
        {
            var rows = DB.Instance.ExecuteDataset("SELECT AssetID FROM tblNoSuchTable");

            Assert.Empty(rows.Rows);
            var logged = Assert.Single(appender.GetEvents(), e => (string)e.MessageObject == "SELECT AssetID FROM tblNoSuchTable");
            var error = Assert.IsType<SqlException>(logged.ExceptionObject);
            Assert.Equal(208, error.Number); // Invalid object name
        }
        finally
        {
            root.RemoveAppender(appender);
        }
    }

    /// <summary>
    /// Stored PnP signed driver names that differ only in case give one entry in the name-to-id map, holding the id of
    /// one of them.
    /// </summary>
    [Fact]
    public void DriverNamesThatDifferOnlyInCase_GiveOneEntryInTheNameMap()
    {
        var name = "driver " + Guid.NewGuid().ToString("N");
        // The PnP driver table's hidden schema and table names, as the DL's map and Ralvorix.sql name them.
        int Insert(string driver) => Convert.ToInt32(Scalar("INSERT INTO [[string -2003549132]]].[[string -2003433684]]] (DeviceName, CreationDate) VALUES (@name, @now); " +
            "SELECT CAST(SCOPE_IDENTITY() AS int)", ("@name", driver), ("@now", DateTime.Now)));
        var pnpIds = new[] { Insert(name), Insert(name.ToUpperInvariant()) };
        try
        {
            Assert.Contains(new PnpSignedDriverUniRepository(new DbContextFactory()).GetAllAsNameAndId(null)[name], pnpIds);
        }
        finally
        {
            Execute("DELETE FROM [[string -2003549132]]].[[string -2003433684]]] WHERE [[string -2003433490]]] IN (@a, @b)", ("@a", pnpIds[0]), ("@b", pnpIds[1]));
        }
    }
}
