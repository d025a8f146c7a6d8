/*
 * Registers the runtime metadata for the SystemWarrantyQueue entity with an Entity Framework Core
 * RuntimeModel and maps it to a SQL Server table. Create adds the entity type with its three
 * mapped properties and its primary key, then returns it. CreateAnnotations takes that returned
 * entity type and attaches the table mapping, so Create has to run first. No database value
 * generation is set for the key, so callers supply SysWarrantyQueueId themselves before saving.
 */
namespace PrineMex.DL.CompiledModels;

using System;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

/// <summary>
/// Represents the EntityType 'PrineMex.Domain.Warranty.SystemWarrantyQueue'.
/// </summary>
[EntityFrameworkInternal]
public class SystemWarrantyQueueEntityType
{
    /// <summary>
    /// Adds the entity type to model, optionally deriving from baseEntityType, and returns it so it
    /// can be handed to CreateAnnotations.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // These capacities match the three AddProperty calls and the one AddKey call below, so
        // adding or removing a mapped member means changing these counts too.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.Warranty.SystemWarrantyQueue",
            typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue),
            baseEntityType,
            propertyCount: 3,
            keyCount: 1);

        // Each property is bound through its public auto-property and the backing field named
        // <Name>k__BackingField; the ! only asserts the property exists, while the field lookup
        // may return null. Throw means changing the key of an already saved entity raises an
        // exception, and the sentinel 0 is the value read as unset.
        var sysWarrantyQueueId = runtimeEntityType.AddProperty(
            "SysWarrantyQueueId",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetProperty("SysWarrantyQueueId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetField("<SysWarrantyQueueId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // Strategy None and no valueGenerated argument mean SQL Server assigns nothing, so every
        // new row needs a key from the application, and a repeated value fails on the primary key.
        sysWarrantyQueueId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Nullable, so a null SearchToken is stored as NULL; a string longer than 128 characters
        // does not fit the varchar(128) column set below.
        var searchToken = runtimeEntityType.AddProperty(
            "SearchToken",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetProperty("SearchToken", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetField("<SearchToken>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 128);
        // An explicit varchar column type stores non-Unicode text in place of the nvarchar that
        // strings map to by default on SQL Server.
        searchToken.AddAnnotation("Relational:ColumnType", "varchar(128)");
        searchToken.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Not nullable; the sentinel is default(DateTime), year 1 with Unspecified kind.
        var timestamp = runtimeEntityType.AddProperty(
            "TimeStamp",
            typeof(DateTime),
            propertyInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetProperty("TimeStamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.Warranty.SystemWarrantyQueue).GetField("<TimeStamp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        // SQL Server datetime only holds years 1753 to 9999, so the default sentinel value itself
        // cannot be written to this column.
        timestamp.AddAnnotation("Relational:ColumnType", "datetime");
        timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The single-column key on SysWarrantyQueueId becomes the primary key that identifies
        // tracked instances.
        var key = runtimeEntityType.AddKey(
            new[] { sysWarrantyQueueId });
        runtimeEntityType.SetPrimaryKey(key);

        return runtimeEntityType;
    }

    /// <summary>
    /// Adds the relational mapping to the entity type that Create returned: table
    /// dbo.SystemWarrantyQueue, no function, view or SQL query source, and the table stays under
    /// migrations.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "SystemWarrantyQueue");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }
}
