/*
 * Describes to EF Core how the IntuneV2ScanningTarget class maps to the SQL Server table
 * dbo.ScanningTargets: its columns, key, index, relationship and table settings. Create must run
 * first, because it builds the entity type and its properties. CreateForeignKey1 then finds
 * SyncSchedulerId and the principal's Id by name and links them. CreateAnnotations sets the table
 * and schema on that same entity type. Most columns are read through the base ScanningTarget type,
 * and the rest come from IntuneV2ScanningTarget itself.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

namespace PrineMex.DL.CompiledModels;

[EntityFrameworkInternal]
public class IntuneV2ScanningTargetEntityType
{
    public IntuneV2ScanningTargetEntityType()
    {
    }

    /// <summary>
    /// Builds the entity type with its properties, primary key and index, and returns it so the
    /// caller can pass it to the other two methods. baseEntityType defaults to null, which leaves
    /// the type without a parent in the model.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // Snapshot change tracking makes EF keep a copy of the original values and compare against
        // it on save, because the entity does not report its own changes.
        var runtimeEntityType = model.AddEntityType("PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget", typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget), baseEntityType, false, ChangeTrackingStrategy.Snapshot, null, false, null, null, 0, 11, 0, 2, 0, 0, 1, 1, 0, 1, 0);
        // Each property is looked up on the class that declares it, because DeclaredOnly
        // reflection finds nothing when asked on a subclass. For auto-properties the backing field
        // is named "<Name>k__BackingField". PreferField makes EF read and write that field
        // directly. Id is generated on add, and sentinel 0 means an unsaved Id of 0 is treated as
        // unset. Changing Id after it is saved throws.
        var id = runtimeEntityType.AddProperty("Id", typeof(int), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.OnAdd, PropertySaveBehavior.Save, PropertySaveBehavior.Throw, sentinel: 0);
        id.AddAnnotation("Relational:ColumnOrder", 1);
        // IdentityColumn makes SQL Server assign Id, which is why a caller should leave it at 0 on
        // insert.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.IdentityColumn);
        // CreatedByScheduler comes from IntuneV2ScanningTarget and is backed by a named private
        // field rather than an auto-property field. Like Enabled, SyncEnabled and SyncSchedulerId,
        // it gets no Relational:ColumnOrder annotation.
        var createdByScheduler = runtimeEntityType.AddProperty("CreatedByScheduler", typeof(bool), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetProperty("CreatedByScheduler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetField("createdByScheduler", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, sentinel: false);
        createdByScheduler.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // The sixth argument is nullability, and it is true here. ClientArguments is capped at 128
        // characters.
        var clientArguments = runtimeEntityType.AddProperty("ClientArguments", typeof(string), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("ClientArguments", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<ClientArguments>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, true, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, maxLength: 128);
        // The ColumnOrder values run TenantId 2, SiteId 3, Domain 4, Host 5, ClientArguments 6 and
        // LastScan 9, after Id at 1.
        clientArguments.AddAnnotation("Relational:ColumnOrder", 6);
        clientArguments.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // Domain is nullable and allows up to 1000 characters.
        var domain = runtimeEntityType.AddProperty("Domain", typeof(string), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Domain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Domain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, true, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, maxLength: 1000);
        domain.AddAnnotation("Relational:ColumnOrder", 4);
        domain.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        var enabled = runtimeEntityType.AddProperty("Enabled", typeof(bool), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Enabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Enabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, sentinel: false);
        enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // Host is nullable and allows up to 500 characters.
        var host = runtimeEntityType.AddProperty("Host", typeof(string), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Host", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Host>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, true, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, maxLength: 500);
        host.AddAnnotation("Relational:ColumnOrder", 5);
        host.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // LastScan is a Nullable<DateTime>, so a target that has not been scanned stores NULL. No
        // length or sentinel applies to it.
        var lastScan = runtimeEntityType.AddProperty("LastScan", typeof(Nullable<DateTime>), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("LastScan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("lastScan", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, true, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save);
        lastScan.AddAnnotation("Relational:ColumnOrder", 9);
        lastScan.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // SiteId is declared on IntuneV2ScanningTarget and is required, because its nullability
        // flag is false. It is capped at 100 characters.
        var siteId = runtimeEntityType.AddProperty("SiteId", typeof(string), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetProperty("SiteId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetField("siteId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, maxLength: 100);
        siteId.AddAnnotation("Relational:ColumnOrder", 3);
        siteId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        var syncEnabled = runtimeEntityType.AddProperty("SyncEnabled", typeof(bool), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("SyncEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<SyncEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, sentinel: false);
        syncEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // SyncSchedulerId is a required int with sentinel 0. CreateForeignKey1 finds it by this
        // exact name, so renaming it here without changing that method makes the lookup return
        // null.
        var syncSchedulerId = runtimeEntityType.AddProperty("SyncSchedulerId", typeof(int), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetProperty("SyncSchedulerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetField("syncSchedulerId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, sentinel: 0);
        syncSchedulerId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // TenantId is read from the base ScanningTarget through a private field named tenantId. It
        // is required and capped at 60 characters.
        var tenantId = runtimeEntityType.AddProperty("TenantId", typeof(string), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("TenantId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("tenantId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, false, false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, maxLength: 60);
        tenantId.AddAnnotation("Relational:ColumnOrder", 2);
        tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
        // The primary key holds only Id. CreateForeignKey1 on the other side looks up a key by its
        // Id property in the same way.
        var key = runtimeEntityType.AddKey(new[] { id });
        runtimeEntityType.SetPrimaryKey(key);
        // This is a non-unique, unnamed index on SyncSchedulerId, so many targets can point at the
        // same scheduler.
        runtimeEntityType.AddIndex([syncSchedulerId], null, false);
        return runtimeEntityType;
    }

    /// <summary>
    /// Links SyncSchedulerId on this entity to the key on the principal's Id property, and adds the
    /// SyncScheduler navigation. Both entity types must already hold the named properties.
    /// Otherwise FindProperty returns null and the foreign key cannot be built.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // Required with Cascade means every target needs a scheduler, and deleting that scheduler
        // deletes its targets too. unique false allows many targets per scheduler, and ownership
        // false keeps the two as independent entities.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SyncSchedulerId") }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, unique: false, required: true, requiredDependent: false, ownership: false);
        // onDependent true places SyncScheduler on this type as a reference to a single
        // ScanSchedule. lazyLoadingEnabled lets it load on first access when lazy loading is
        // configured, because it is not eager-loaded.
        declaringEntityType.AddNavigation("SyncScheduler", runtimeForeignKey, onDependent: true, typeof(global::PrineMex.Domain.ScanSchedules.ScanSchedule),typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetProperty("SyncScheduler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.ScanningTargets.IntuneV2ScanningTarget).GetField("<SyncScheduler>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);
        return runtimeForeignKey;
    }

    /// <summary>
    /// Sets the table-level settings on the entity type returned by Create. The null values for
    /// function, SQL query and view mean the type maps only to the table.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", (object)null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", (object)null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningTargets");
        runtimeEntityType.AddAnnotation("Relational:ViewName", (object)null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", (object)null);
        // False stops the SQL Server provider from using an OUTPUT clause to read generated values
        // such as Id back on save. It uses a different statement form instead.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
