/*
 * Describes the LinuxGraphicsCard entity to an EF Core runtime model, so the mapping is read from
 * these calls rather than worked out by convention. Create registers the entity with its nine
 * properties, a primary key on Id and an index on GPU_ID, and returns the entity type.
 * CreateForeignKey1 then links GPU_ID to the Id key of the principal entity (the Asset type) and
 * adds the GPU navigation. CreateAnnotations maps the entity to the table dbo.LinuxGraphicsCard.
 * CreateForeignKey1 looks up properties and keys by name, so Create must already have run for both
 * the dependent and the principal entity types.
 */
namespace PrineMex.DL.CompiledModels;

using PrineMex.Domain;
using PrineMex.Domain.Linux;
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

[EntityFrameworkInternal]
public class LinuxGraphicsCardEntityType
{
    /// <summary>
    /// Passing null for baseEntityType registers the entity with no parent type, so it has no
    /// inheritance mapping.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // The counts size the entity's collections and match what is added in this file: nine
        // properties, one key, one unnamed index, and, in CreateForeignKey1, one foreign key and
        // one navigation.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.Linux.LinuxGraphicsCard",
            typeof(LinuxGraphicsCard),
            baseEntityType,
            propertyCount: 9,
            navigationCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // Id is bound to the compiler-made backing field of its auto-property. With OnAdd and
        // sentinel 0, an entity whose Id is still 0 is treated as new, and the database supplies
        // the value on insert. Because of Throw, SaveChanges raises an error if Id is changed
        // after the row has been saved.
        var gID = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGraphicsCard).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // The property is named Id in code but the column is named ID.
        gID.AddAnnotation("Relational:ColumnName", "ID");
        // The value comes from a SQL Server identity column, which fits ValueGenerated.OnAdd
        // above.
        gID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // GPU_ID is a non-nullable int with no column-name annotation, so its column takes the
        // property's name. It is the column used by both the index and the foreign key further
        // down.
        var gpu_id = runtimeEntityType.AddProperty(
            "GPU_ID",
            typeof(int),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("GPU_ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_gPU_ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        gpu_id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Nullable with a maximum length of 200, so a null description is allowed and the column
        // width is limited to 200 characters.
        var card_desc = runtimeEntityType.AddProperty(
            "card_desc",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("card_desc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_card_desc", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        card_desc.AddAnnotation("Relational:ColumnName", "card_desc");
        card_desc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The sentinel is default(DateTime), which is 0001-01-01. The value is not generated, so
        // the sentinel only marks the CLR default and nothing fills it in.
        var datestamp = runtimeEntityType.AddProperty(
            "datestamp",
            typeof(DateTime),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("datestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_datestamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        datestamp.AddAnnotation("Relational:ColumnName", "datestamp");
        datestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Every Fields_ property is a nullable string of at most 200 characters, mapped to a
        // column of the same name.
        var fields_1 = runtimeEntityType.AddProperty(
            "Fields_1",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Fields_1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_fields_1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        fields_1.AddAnnotation("Relational:ColumnName", "Fields_1");
        fields_1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The properties are added in ordinal name order, so Fields_10 and Fields_11 come before
        // Fields_2.
        var fields_10 = runtimeEntityType.AddProperty(
            "Fields_10",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Fields_10", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_fields_10", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        fields_10.AddAnnotation("Relational:ColumnName", "Fields_10");
        fields_10.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var fields_11 = runtimeEntityType.AddProperty(
            "Fields_11",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Fields_11", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_fields_11", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        fields_11.AddAnnotation("Relational:ColumnName", "Fields_11");
        fields_11.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var fields_2 = runtimeEntityType.AddProperty(
            "Fields_2",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Fields_2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_fields_2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        fields_2.AddAnnotation("Relational:ColumnName", "Fields_2");
        fields_2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var fields_3 = runtimeEntityType.AddProperty(
            "Fields_3",
            typeof(string),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("Fields_3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("_fields_3", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true,
            maxLength: 200);
        fields_3.AddAnnotation("Relational:ColumnName", "Fields_3");
        fields_3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The only key is the single-column key on Id, and it becomes the primary key that rows
        // are identified by.
        var key = runtimeEntityType.AddKey(
            new[] { gID });
        runtimeEntityType.SetPrimaryKey(key);

        // This unnamed index on GPU_ID covers the column that the foreign key in CreateForeignKey1
        // joins on.
        var index = runtimeEntityType.AddIndex(
            new[] { gpu_id });

        return runtimeEntityType;
    }

    /// <summary>
    /// The ! operators assume that GPU_ID on the dependent, and Id with its key on the principal,
    /// were already registered by the Create methods.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // Cascade delete removes LinuxGraphicsCard rows when their principal row is deleted. With
        // required set to true, every card must point at an existing principal.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GPU_ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // The navigation lives on the dependent side and is typed as Asset. No inverse navigation
        // on the principal is added here.
        var GPU = declaringEntityType.AddNavigation("GPU",
            runtimeForeignKey,
            onDependent: true,
            typeof(Asset),
            propertyInfo: typeof(LinuxGraphicsCard).GetProperty("GPU", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(LinuxGraphicsCard).GetField("<GPU>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Setting FunctionName, SqlQuery, ViewName and ViewSchema to null maps the entity only to the
    /// table, not to a function, query or view.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxGraphicsCard");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("UserProperty:IsUserSetProperty", false);
    }
}
