/*
 * Describes to Entity Framework Core, as ready-made runtime metadata, how Office365ScanningTarget
 * objects are stored in SQL Server: nine scalar properties, an identity primary key on Id, a
 * non-unique index on X, and a one-to-one link from X to a principal entity's Id with a Schedule
 * navigation. Create registers the entity and its columns on a RuntimeModel. CreateForeignKey1
 * depends on Create having already added X to this entity and on the principal already having a
 * key on Id, because it finds both by name. CreateAnnotations attaches the schema and table
 * mapping, and the three methods share nothing but the RuntimeEntityType objects passed to them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;

namespace PrineMex.DL.CompiledModels;

/// <summary>
/// The attribute marks the class as Entity Framework internal API, which EF Core's analyzer reports
/// as a warning when it is referenced from other code.
/// </summary>
[Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class Office365ScanningTargetEntityType
{
    /// <summary>
    /// Builds the runtime metadata for Office365ScanningTarget so the model need not be built at
    /// startup. The entity is registered under its own type's name and maps to the
    /// PP_SCANNING_TARGET table. Properties declared on the base class are looked up on
    /// ScanningTarget, and those declared on the derived class on Office365ScanningTarget.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // A null baseEntityType makes this entity the root of its hierarchy, while a supplied one
        // registers it beneath that parent. The counts declare how many properties, navigations,
        // foreign keys, unnamed indexes and keys the entity carries. This method adds the
        // properties, the key and the index, and the foreign key and its navigation are added
        // separately by CreateForeignKey1.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.ScanningTargets.Office365ScanningTarget",
            typeof(PrineMex.Domain.ScanningTargets.Office365ScanningTarget),
            baseEntityType,
            propertyCount: 9,
            navigationCount: 2,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // PreferField makes EF read and write the auto-property backing field directly, skipping
        // any setter logic. With OnAdd and sentinel 0, an entity inserted with Id 0 is treated as
        // having no key yet, so the database supplies one. Throw on after-save means that changing
        // Id on an already saved entity makes SaveChanges fail instead of updating the row.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            valueGenerated: ValueGenerated.OnAdd,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        // Identity seed and increment both 1: the first inserted row gets Id 1, the next 2, and so
        // on, as assigned by SQL Server rather than by EF.
        id.AddAnnotation("SqlServer:Identity", "1, 1");
        // Tells the SQL Server provider to read Id back from the identity column after the insert,
        // which fills in the tracked entity's key.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // Nullable with a 128-character limit; EF validates nothing here itself, so an over-long
        // value is rejected by the database when it is saved.
        var name = runtimeEntityType.AddProperty(
            "Name",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 128,
            sentinel: null,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        // varchar is a non-Unicode column, so characters outside the database code page may not
        // survive a round trip, unlike nvarchar.
        name.AddAnnotation("Relational:ColumnType", "varchar(128)");
        // None on a non-key column means no identity or sequence is used; the value is always the
        // one the application sets.
        name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Same shape as Name but with a 1000-character limit and a matching varchar(1000) column.
        var description = runtimeEntityType.AddProperty(
            "Description",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000,
            sentinel: null,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        description.AddAnnotation("Relational:ColumnType", "varchar(1000)");
        description.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // A non-nullable bool, so the column is required, and false is the CLR default EF compares
        // against. No column type is given, so the provider's default bool mapping is used.
        var enabled = runtimeEntityType.AddProperty(
            "Enabled",
            typeof(bool),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Enabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Enabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            sentinel: false,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Declared as a string rather than a number, so it is stored as varchar text of up to 500
        // characters and compared and sorted as text by the database.
        var lastKnownGroupCount = runtimeEntityType.AddProperty(
            "LastKnownGroupCount",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("LastKnownGroupCount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<LastKnownGroupCount>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 500,
            sentinel: null,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        lastKnownGroupCount.AddAnnotation("Relational:ColumnType", "varchar(500)");
        lastKnownGroupCount.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Nullable DateTime, so null is a valid stored value meaning no value was set.
        var lastSyncedUtc = runtimeEntityType.AddProperty(
            "LastSyncedUtc",
            typeof(System.Nullable<System.DateTime>),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("LastSyncedUtc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<LastSyncedUtc>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            sentinel: null,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        // The SQL Server datetime type rounds to increments of about 3.33 ms and keeps no time
        // zone or Kind, so a value read back can differ slightly from the one written.
        lastSyncedUtc.AddAnnotation("Relational:ColumnType", "datetime");
        lastSyncedUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Mapped the same way as Enabled: a required bool column with the provider's default bool
        // type.
        var type = runtimeEntityType.AddProperty(
            "Type",
            typeof(bool),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            sentinel: false,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        type.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The only property declared on Office365ScanningTarget itself. It is a non-nullable int
        // with no explicit column type, and both the index below and the foreign key in
        // CreateForeignKey1 are built on it.
        var x = runtimeEntityType.AddProperty(
            "X",
            typeof(int),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.Office365ScanningTarget).GetProperty("X", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.Office365ScanningTarget).GetField("<X>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            valueGenerated: ValueGenerated.Never,
            sentinel: 0);
        x.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Nullable text of up to 60 characters, stored as varchar(60).
        var organizationId = runtimeEntityType.AddProperty(
            "OrganizationId",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("OrganizationId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<OrganizationId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 60,
            sentinel: null,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: ValueGenerated.Never);
        organizationId.AddAnnotation("Relational:ColumnType", "varchar(60)");
        organizationId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The primary key is the single Id column; a later FindKey on Id, such as the one
        // CreateForeignKey1 runs against its principal, locates keys built this way.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // Non-unique index over X, added with no explicit name.
        var index = runtimeEntityType.AddIndex(
            new[] { x },
            unique: false);

        return runtimeEntityType;
    }

    /// <summary>
    /// Links this entity's X to the principal's key on Id. Both lookups use the null-forgiving
    /// operator, so they depend on X and that key already existing. Unique makes the relationship
    /// one-to-one. Restrict means EF does not cascade a principal's deletion to rows that still
    /// reference it, and ownership marks the link as an ownership link.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("X")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Restrict,
            unique: true,
            ownership: true);

        // Adds Schedule on the dependent side, typed as ScanSchedule and backed by the _schedule
        // field. FieldDuringConstruction makes EF set the field while materializing an entity and
        // use the property at other times. The navigation is not eager-loaded but is flagged for
        // lazy loading.
        declaringEntityType.AddNavigation("Schedule", runtimeForeignKey, onDependent: true, typeof(PrineMex.Domain.ScanSchedules.ScanSchedule), typeof(PrineMex.Domain.ScanningTargets.Office365ScanningTarget).GetProperty("Schedule", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(PrineMex.Domain.ScanningTargets.Office365ScanningTarget).GetField("_schedule", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.FieldDuringConstruction, eagerLoaded: false, lazyLoadingEnabled: true);

        return runtimeForeignKey;
    }

    /// <summary>
    /// Table-level mapping for the entity, separate from Create.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        // Null function, SQL query, view name and view schema leave the entity mapped only to its
        // table in the dbo schema, not to a view, function or raw query.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "PP_SCANNING_TARGET");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("_ConfigureLazyLoading", false);
    }
}
