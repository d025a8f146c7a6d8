using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.DL;
using PrineMex.DL.CompiledModels;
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

        // The Azure scan stores IPv6 addresses of interfaces (and their subnets' copies), the Azure AD scan the country's name.
        const string ipv6 = "2001:db8:85a3:8d3:1319:8a2e:370:7348";
        Assert.All(new[] { typeof(PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration), typeof(PrineMex.Domain.AzureScanning.SubnetIpConfiguration) },
            t => Assert.All(new[] { "PrivateIpAddress", "PublicIpAddress" }, p => Assert.True(model.FindEntityType(t).FindProperty(p).GetMaxLength() >= ipv6.Length, t.Name + "." + p)));
        Assert.True(model.FindEntityType(typeof(PrineMex.Domain.AzureAd.AzureAdOrganization)).FindProperty("Country").GetMaxLength() >= "Bosnia and Herzegovina".Length);
    }

    /// <summary>
    /// The compiled entity types build and link as the Mappings and Ralvorix.sql say: scanning targets to their server's
    /// Servername key, filters to their group, an exclusion to its asset type (required) and reason (optional), and the
    /// reason text, key usage time and Intune application table as the schema has them; the IP exclusion and last scan
    /// tables, LDAP servers, script columns, SQL server services, address credentials and vCenters to their principals'
    /// keys, the memory device type's backing field, a notification subject and driver class GUID as wide as their values,
    /// the credential's link in a column of its own, and the rule's source prefix and software table as the Mappings say.
    /// </summary>
    [Fact]
    public void CompiledEntityTypesLinkAndMapAsTheMappingsSay()
    {
        var model = new RuntimeModel(skipDetectChanges: false, modelId: Guid.NewGuid(), entityTypeCount: 30);
        // No AsServerEntityType.Create stands here; the server as AsServerMap keys it.
        var server = model.AddEntityType("PrineMex.Domain.AsServer", typeof(AsServer), propertyCount: 1, keyCount: 1);
        server.SetPrimaryKey(server.AddKey(new[] { server.AddProperty("Servername", typeof(string), typeof(AsServer).GetProperty("Servername"), maxLength: 60) }));
        var adDomain = AdDomainScanningTargetEntityType.Create(model);
        var eventLog = BaseEventLogScanningTargetEntityType.Create(model);
        Assert.All(new IReadOnlyForeignKey[] { AdDomainScanningTargetEntityType.CreateForeignKey1(adDomain, server),
                BaseEventLogScanningTargetEntityType.CreateForeignKey1(eventLog, server) },
            fk => Assert.Equal((typeof(string), "Servername"), (fk.Properties.Single().ClrType, fk.PrincipalKey.Properties.Single().Name)));

        var group = AssetGroupEntityType.Create(model);
        var filter = AssetGroupFilterEntityType.Create(model);
        Assert.Same(((IReadOnlyEntityType)group).FindPrimaryKey(), AssetGroupFilterEntityType.CreateForeignKey1(filter, group).PrincipalKey);

        var reason = AssetExclusionReasonEntityType.Create(model);
        var assetType = AssetTypeEntityType.Create(model);
        var exclude = AssetTypeExcludeEntityType.Create(model);
        IReadOnlyForeignKey reasonLink = AssetTypeExcludeEntityType.CreateForeignKey1(exclude, reason);
        IReadOnlyForeignKey typeLink = AssetTypeExcludeEntityType.CreateForeignKey2(exclude, assetType);
        Assert.Equal(("AssetTypeId", true, false), (typeLink.Properties.Single().Name, typeLink.IsRequired, typeLink.Properties.Single().IsNullable));
        Assert.Equal(("ExcludeReasonId", false, true), (reasonLink.Properties.Single().Name, reasonLink.IsRequired, reasonLink.Properties.Single().IsNullable));

        var keyUsage = CertificateKeyUsageEntityType.Create(model);
        var intuneApp = IntuneApplicationEntityType.Create(model);
        IntuneApplicationEntityType.CreateAnnotations(intuneApp);
        using var context = new DatabaseContext(new DbContextOptionsBuilder<DatabaseContext>()
            .UseSqlServer("Server=localhost;Database=ModelOnly;Integrated Security=true;TrustServerCertificate=true", DatabaseContext.SetSqlServerOptions).Options);
        var fluent = context.GetService<IDesignTimeModel>().Model;
        var fluentApp = fluent.FindEntityType(typeof(PrineMex.Domain.Intune.IntuneApplication));
        Assert.Equal((fluent.FindEntityType(typeof(PrineMex.Domain.AssetExclusion.AssetExclusionReason)).FindProperty("AssetExclusionReasonText").GetColumnType(),
                fluent.FindEntityType(typeof(PrineMex.Domain.CertificateScanning.CertificateKeyUsage)).FindProperty("LastChanged").GetColumnType(),
                fluentApp.GetSchema(), fluentApp.GetTableName()),
            (reason.FindProperty("Name")["Relational:ColumnType"], keyUsage.FindProperty("Timestamp")["Relational:ColumnType"],
                intuneApp["Relational:Schema"], intuneApp["Relational:TableName"]));

        var ipExclusion = IpExclusionEntityType.Create(model);
        IpExclusionEntityType.CreateAnnotations(ipExclusion);
        var lastScan = LastScanEntityType.Create(model);
        LastScanEntityType.CreateAnnotations(lastScan);
        var fluentIp = fluent.FindEntityType(typeof(PrineMex.Domain.AssetExclusion.IpExclusion));
        Assert.Equal((fluentIp.GetSchema(), fluentIp.GetTableName(), fluent.FindEntityType(typeof(LastScan)).GetTableName()),
            (ipExclusion["Relational:Schema"], ipExclusion["Relational:TableName"], lastScan["Relational:TableName"]));
        var ldap = LdapConfigurationEntityType.Create(model);
        Assert.Same(((IReadOnlyEntityType)ldap).FindPrimaryKey(), LdapConfigurationServerEntityType.CreateForeignKey1(LdapConfigurationServerEntityType.Create(model), ldap).PrincipalKey);
        IReadOnlyProperty memoryType = LinuxMemoryDeviceEntityType.Create(model).FindProperty("Type");
        IReadOnlyProperty subject = LocalInstallationNotificationEntityType.Create(model).FindProperty("Subject");
        IReadOnlyProperty classGuid = PnpSignedDriverEntityType.Create(model).FindProperty("ClassGuid");
        Assert.Equal((memoryType.FieldInfo.Name, 250, true), (memoryType["BackingField"], subject.GetMaxLength(), Guid.Empty.ToString("B").Length <= classGuid.GetMaxLength()));

        // Script columns, SQL server services, address credentials and vCenters link to their principal's primary key;
        // services through SqlServer/Services, a vCenter to its asset through AssetId.
        var psDefinition = PowershellDefinitionEntityType.Create(model);
        var sqlServer = SqlServerEntityType.Create(model);
        var credential = SystemCredentialEntityType.Create(model);
        var asset = AssetEntityType.Create(model);
        var ipCredential = UniqueIPCredentialEntityType.Create(model);
        IReadOnlyForeignKey serviceLink = SqlServerServiceEntityType.CreateForeignKey1(SqlServerServiceEntityType.Create(model), sqlServer);
        IReadOnlyForeignKey vCenterLink = VCenterEntityType.CreateForeignKey1(VCenterEntityType.Create(model), asset);
        Assert.All(new (IReadOnlyForeignKey Link, IReadOnlyEntityType Principal)[] { (serviceLink, sqlServer), (vCenterLink, asset),
                (PowershellColumnDefinitionEntityType.CreateForeignKey1(PowershellColumnDefinitionEntityType.Create(model), psDefinition), psDefinition),
                (UniqueIPCredentialEntityType.CreateForeignKey1(ipCredential, credential), credential) },
            l => Assert.Same(l.Principal.FindPrimaryKey(), l.Link.PrincipalKey));
        Assert.Equal(("SqlServer", "Services", "AssetId"),
            (serviceLink.DependentToPrincipal.Name, serviceLink.PrincipalToDependent.Name, vCenterLink.Properties.Single().Name));
        // No two of the credential's properties share a column (SQL Server compares column names without case).
        var ipCredentialColumns = ((IReadOnlyEntityType)ipCredential).GetProperties();
        Assert.Equal(ipCredentialColumns.Count(), ipCredentialColumns.Select(p => (string)p["Relational:ColumnName"] ?? p.Name).Distinct(StringComparer.OrdinalIgnoreCase).Count());

        // The rule's source prefix and the software table as the Mappings have them.
        var software = SoftwareEntityType.Create(model);
        SoftwareEntityType.CreateAnnotations(software);
        IReadOnlyProperty sourcePrefix = SecurityRuleEntityType.Create(model).FindProperty("SourceAddressPrefix");
        var fluentPrefix = fluent.FindEntityType(typeof(PrineMex.Domain.AzureScanning.SecurityRule)).FindProperty("SourceAddressPrefix");
        var fluentSoftware = fluent.FindEntityType(typeof(PrineMex.Domain.Softwares.Software));
        Assert.Equal((fluentPrefix.IsNullable, fluentPrefix.GetMaxLength(), fluentSoftware.GetSchema(), fluentSoftware.GetTableName()),
            (sourcePrefix.IsNullable, sourcePrefix.GetMaxLength(), software["Relational:Schema"], software["Relational:TableName"]));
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
