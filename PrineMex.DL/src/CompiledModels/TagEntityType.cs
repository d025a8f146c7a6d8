/*
 * Registers the runtime metadata for the EC2 Tag entity with an Entity Framework Core RuntimeModel
 * and ties each Tag to an Instance. Create adds five mapped properties, an identity primary key
 * and an index on InstanceID, then returns the entity type. CreateForeignKey1 looks up InstanceID
 * on that entity type and a key on RecId on the Instance entity type, so both must already be in
 * the model. It then adds a required, cascading relationship and the Instance.Tags collection
 * navigation. CreateAnnotations maps the entity to the dbo.Tag table.
 */
namespace PrineMex.DL.CompiledModels;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

/// <summary>
/// Represents the EntityType 'PrineMex.Domain.AWS.EC2.Tag'.
/// </summary>
[EntityFrameworkInternal]
public class TagEntityType
{
    /// <summary>
    /// Returns the new entity type, which CreateForeignKey1 (as the declaring type) and
    /// CreateAnnotations work on afterwards.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // Capacities match what is added for this type: five AddProperty calls, one key and one
        // unnamed index here, and the one foreign key added in CreateForeignKey1.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.AWS.EC2.Tag",
            typeof(global::PrineMex.Domain.AWS.EC2.Tag),
            baseEntityType,
            propertyCount: 5,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // ValueGenerated.OnAdd with the IdentityColumn strategy lets SQL Server assign TagID on
        // insert; a new Tag still at the sentinel 0 counts as unset and takes the database value,
        // and Throw rejects any change to TagID after it is saved.
        var tagID = runtimeEntityType.AddProperty(
            "TagID",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetProperty("TagID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetField("<TagID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        tagID.AddAnnotation("Relational:ColumnName", "TagID");
        tagID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // A plain int with no value generation; it holds the RecId of the owning Instance and
        // becomes the dependent column of the foreign key in CreateForeignKey1.
        var instanceID = runtimeEntityType.AddProperty(
            "InstanceID",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetProperty("InstanceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetField("<InstanceID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: 0);
        instanceID.AddAnnotation("Relational:ColumnName", "InstanceID");
        instanceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Key is not marked nullable, so it maps to a NOT NULL varchar(127) column, unlike Value
        // below, which is nullable and up to 255 characters.
        var keyProperty = runtimeEntityType.AddProperty(
            "Key",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetProperty("Key", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetField("<Key>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            maxLength: 127);
        keyProperty.AddAnnotation("Relational:ColumnName", "Key");
        keyProperty.AddAnnotation("Relational:ColumnType", "varchar(127)");
        keyProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Not nullable, with default(DateTime) as its unset sentinel.
        var lastModified = runtimeEntityType.AddProperty(
            "LastModified",
            typeof(DateTime),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetProperty("LastModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetField("<LastModified>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        lastModified.AddAnnotation("Relational:ColumnName", "LastModified");
        // SQL Server datetime rounds to steps of about 3 milliseconds, so a value read back can
        // differ slightly from the DateTime that was saved.
        lastModified.AddAnnotation("Relational:ColumnType", "datetime");
        lastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var valueProperty = runtimeEntityType.AddProperty(
            "Value",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetProperty("Value", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Tag).GetField("<Value>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 255);
        valueProperty.AddAnnotation("Relational:ColumnName", "Value");
        valueProperty.AddAnnotation("Relational:ColumnType", "varchar(255)");
        valueProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // TagID alone is the primary key; the index on InstanceID serves lookups of tags by
        // instance, including the ones a cascading delete makes.
        var key = runtimeEntityType.AddKey(
            new[] { tagID });
        runtimeEntityType.SetPrimaryKey(key);
        var index = runtimeEntityType.AddIndex(
            new[] { instanceID });
        return runtimeEntityType;
    }

    /// <summary>
    /// The ! operators after FindProperty and FindKey only silence null warnings and do not check
    /// anything, so InstanceID must exist on declaringEntityType and principalEntityType must
    /// already have a key on exactly RecId.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // required: true makes every Tag belong to an existing Instance, and Cascade means
        // deleting an Instance also deletes its Tags.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstanceID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // The navigation sits on the principal (onDependent false) as Instance.Tags, a List of Tag
        // bound through its property and backing field; no reference from Tag back to Instance is
        // added here.
        principalEntityType.AddNavigation("Tags",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.AWS.EC2.Tag>),
            propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Tags", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Tags>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity type that Create returned to the dbo.Tag table, with no function, view or
    /// SQL query source, and keeps the table under migrations.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Tag");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }
}
