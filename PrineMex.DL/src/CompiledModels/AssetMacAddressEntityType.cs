/*
 * Describes the AssetMacAddress entity for Entity Framework Core's runtime model and maps it to
 * the table dbo.AssetMacAddress. Create registers the entity's six properties, its primary key on
 * Id and an index on AssetID. CreateForeignKey1 then ties AssetID to the principal's Id key and
 * gives Asset a collection navigation. It looks both properties up by name, so Create must already
 * have run for both entity types. CreateAnnotations adds the table-level mapping.
 */
namespace PrineMex.DL.CompiledModels;

using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using PrineMex.Domain.Enums;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.ValueGeneration;

[EntityFrameworkInternal]
public class AssetMacAddressEntityType
{
    /// <summary>
    /// The counts passed to AddEntityType match the members added in this file: six properties, one
    /// key and one unnamed index here, plus the one foreign key that CreateForeignKey1 adds.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.AssetMacAddress",
            typeof(AssetMacAddress),
            baseEntityType,
            propertyCount: 6,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1,
            complexPropertyCount: 0);

        // Id is an identity column. A sentinel of 0L marks the key as unset, so on insert the
        // database assigns the value. PropertySaveBehavior.Throw makes SaveChanges throw if Id is
        // changed after the row has been saved.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(long),
            propertyInfo: typeof(AssetMacAddress).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0L);
        id.AddAnnotation("Relational:ColumnName", "Id");
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // AssetID is always supplied by the application. CreateForeignKey1 uses it as the foreign
        // key, and the index further down is built on it.
        var assetId = runtimeEntityType.AddProperty(
            "AssetID",
            typeof(int),
            propertyInfo: typeof(AssetMacAddress).GetProperty("AssetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<AssetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.Never,
            sentinel: 0);
        assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The stored type is the enum ScannedBy, and no sentinel is passed here. The next call
        // sets it to the enum value read from a stored 0.
        var macAddress = runtimeEntityType.AddProperty(
            "MacAddress",
            typeof(Domain.Enums.ScannedBy),
            propertyInfo: typeof(AssetMacAddress).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.Never);
        macAddress.SetSentinelFromProviderValue(0);
        macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Manufacturer is a nullable bool, so null is a stored value of its own and not treated as
        // unset.
        var manufacturer = runtimeEntityType.AddProperty(
            "Manufacturer",
            typeof(bool?),
            propertyInfo: typeof(AssetMacAddress).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<Manufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        manufacturer.AddAnnotation("Relational:ColumnName", "Manufacturer");
        manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // OnAddOrUpdate together with Ignore before and after save means EF never sends ScanDate
        // on insert or update. The database fills it in and EF reads it back. The sentinel is
        // DateTime's minimum value, the year 1.
        var scanDate = runtimeEntityType.AddProperty(
            "ScanDate",
            typeof(DateTime),
            propertyInfo: typeof(AssetMacAddress).GetProperty("ScanDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<ScanDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAddOrUpdate,
            beforeSaveBehavior: PropertySaveBehavior.Ignore,
            afterSaveBehavior: PropertySaveBehavior.Ignore,
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        scanDate.AddAnnotation("Relational:ColumnName", "ScanDate");
        scanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Holds at most 50 characters, a limit taken into account for the column type and for
        // validation by providers that check it.
        var tempManufacturer = runtimeEntityType.AddProperty(
            "TempManufacturer",
            typeof(string),
            propertyInfo: typeof(AssetMacAddress).GetProperty("TempManufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetMacAddress).GetField("<TempManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 50);
        tempManufacturer.AddAnnotation("Relational:ColumnName", "TempManufacturer");
        tempManufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The key has one column, Id. SetPrimaryKey makes it the identity EF uses to track
        // instances.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // The index has no name and covers only AssetID, the column that joins to Asset.
        var index = runtimeEntityType.AddIndex(
            new[] { assetId });

        return runtimeEntityType;
    }

    /// <summary>
    /// Needs both entity types built first, because it resolves AssetID on the dependent side and
    /// the Id key on the principal side. Required with Cascade means every row must have an Asset,
    /// and deleting an Asset also deletes its rows here.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // The navigation is added only on the principal side (onDependent false), as a
        // List<AssetMacAddress> on Asset. No reference back to Asset is registered on
        // AssetMacAddress.
        principalEntityType.AddNavigation(
            "AssetMacAddresses",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<AssetMacAddress>),
            propertyInfo: typeof(Asset).GetProperty("AssetMacAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Asset).GetField("<AssetMacAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// A null function, SQL query and view leave the entity mapped only to the table
    /// AssetMacAddress in schema dbo, which EF uses for both queries and saves.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "AssetMacAddress");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
    }
}
