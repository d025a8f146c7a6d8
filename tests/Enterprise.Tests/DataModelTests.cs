using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using Xunit;

namespace Enterprise.Tests;

public class DataModelTests
{
    [Fact]
    public void DatabaseContextModelBuiltFromTheMappingsPassesValidation()
    {
        // SQL Server provider as the service uses it; nothing here opens the connection.
        var options = new DbContextOptionsBuilder<DatabaseContext>()
            .UseSqlServer("Server=localhost;Database=ModelOnly;Integrated Security=true;TrustServerCertificate=true",
                DatabaseContext.SetSqlServerOptions)
            .Options;
        using var context = new DatabaseContext(options);

        // Building the model runs OnModelCreating (the Mappings) and EF Core's model validation.
        var model = context.GetService<IDesignTimeModel>().Model;

        Assert.NotNull(model.FindEntityType(typeof(Asset)));
        var mappedTypes = typeof(DatabaseContext).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetInterfaces())
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntityTypeConfiguration<>))
            .Select(i => i.GetGenericArguments()[0]);
        Assert.All(mappedTypes, t => Assert.NotNull(model.FindEntityType(t)));
    }

    /// <summary>
    /// The cloud scans add an asset with its tblAssetCustom row through EF: the row's key is the new asset's AssetID (the
    /// column the console inserts and joins on), found again by the asset's id.
    /// </summary>
    [Fact]
    public void AnAssetAddedWithItsCustomRowStoresTheRowUnderTheAssetsId()
    {
        DB.Instance.ConnectionString = TestDatabase.Connection;
        var factory = new DbContextFactory();
        var asset = new Asset
        {
            AssetName = "EF-" + Guid.NewGuid().ToString("N").Substring(0, 8), Domain = "RALVORIX", AssetUnique = Guid.NewGuid().ToString("N"),
            Firstseen = DateTime.Now, Lastseen = DateTime.Now, AssetCustom = new List<AssetCustom> { new AssetCustom { State = 1, Manufacturer = "Contoso" } }
        };
        using (var context = factory.Create())
        {
            context.Set<Asset>().Add(asset);
            context.SaveChanges();
        }

        try
        {
            using var context = factory.Create();
            Assert.Equal("Contoso", new AssetCustomRepository(factory).GetByAssetId(asset.Id, context).Manufacturer);
        }
        finally
        {
            TestDatabase.Execute("DELETE FROM tblAssetCustom WHERE AssetID = @id; DELETE FROM ASSETS WHERE AssetID = @id", ("@id", asset.Id));
        }
    }
}
