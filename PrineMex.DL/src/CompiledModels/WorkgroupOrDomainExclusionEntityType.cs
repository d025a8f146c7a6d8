/*
 * Builds Entity Framework Core runtime metadata for the WorkgroupOrDomainExclusion entity. Create
 * registers the type on a RuntimeModel with six properties and a primary key on Id.
 * CreateAnnotations then adds the relational table mapping to the RuntimeEntityType that Create
 * returns, so it must run after Create. Each property is bound both to its public property and to
 * its auto-property backing field. With FieldDuringConstruction, EF writes the field when
 * materializing rows from a query and uses the property otherwise.
 */
using System;
using System.Reflection;
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels;

[EntityFrameworkInternal]
public class WorkgroupOrDomainExclusionEntityType
{
    public WorkgroupOrDomainExclusionEntityType()
    {
    }

    /// <summary>
    /// baseEntityType defaults to null, which registers the entity with no parent type; a caller
    /// passes the parent when the entity sits in a hierarchy.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // The counts of six properties and one key match the AddProperty and AddKey calls that
        // follow.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.AssetExclusion.WorkgroupOrDomainExclusion",
            typeof(WorkgroupOrDomainExclusion),
            baseEntityType,
            sharedClrType: false,
            indexerPropertyInfo: null,
            propertyCount: 6,
            keyCount: 1);

        // Id and Description are looked up on AssetExclusion rather than
        // WorkgroupOrDomainExclusion because DeclaredOnly only finds members declared on the type
        // searched. With sentinel 0 and OnAdd, an Id of 0 means unset, so the database supplies
        // the value on insert. Throw means changing Id after the entity has been saved raises an
        // error.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(AssetExclusion).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetExclusion).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            valueGenerated: ValueGenerated.OnAdd,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // The identity column starts at 1 and increments by 1, matching the IdentityColumn
        // strategy on the next line.
        id.AddAnnotation("SqlServer:Identity", "1, 1");
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // This is a nullable int that the database does not generate, so a null value is stored as
        // NULL.
        var workgroupOrDomainExclusionId = runtimeEntityType.AddProperty(
            "WorkgroupOrDomainExclusionId",
            typeof(int?),
            propertyInfo: typeof(WorkgroupOrDomainExclusion).GetProperty("WorkgroupOrDomainExclusionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(WorkgroupOrDomainExclusion).GetField("<WorkgroupOrDomainExclusionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            nullable: true);
        workgroupOrDomainExclusionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Description is optional and limited to 128 characters.
        var description = runtimeEntityType.AddProperty(
            "Description",
            typeof(string),
            propertyInfo: typeof(AssetExclusion).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AssetExclusion).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            nullable: true,
            maxLength: 128);
        description.AddAnnotation("Cosmos:PropertyName", "Description");
        description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ExclusionDataType is optional and limited to 150 characters.
        var exclusionDataType = runtimeEntityType.AddProperty(
            "ExclusionDataType",
            typeof(string),
            propertyInfo: typeof(WorkgroupOrDomainExclusion).GetProperty("ExclusionDataType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(WorkgroupOrDomainExclusion).GetField("<ExclusionDataType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            nullable: true,
            maxLength: 150);
        exclusionDataType.AddAnnotation("Cosmos:PropertyName", "Description");
        exclusionDataType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Value and ValueType omit nullable: true, so they are required strings, limited to 200
        // and 60 characters.
        var value = runtimeEntityType.AddProperty(
            "Value",
            typeof(string),
            propertyInfo: typeof(WorkgroupOrDomainExclusion).GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(WorkgroupOrDomainExclusion).GetField("<Value>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            maxLength: 200);
        value.AddAnnotation("Cosmos:PropertyName", "Description");
        value.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var valueType = runtimeEntityType.AddProperty(
            "ValueType",
            typeof(string),
            propertyInfo: typeof(WorkgroupOrDomainExclusion).GetProperty("ValueType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(WorkgroupOrDomainExclusion).GetField("<ValueType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
            maxLength: 60);
        valueType.AddAnnotation("Cosmos:PropertyName", "Description");
        valueType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The primary key is made of Id alone.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        return runtimeEntityType;
    }

    /// <summary>
    /// This maps the entity to the dbo.AssetExclusions table. The null function, SQL query and view
    /// entries mean the entity is not mapped to any of those. Setting Sqlite:Autoincrement to false
    /// leaves Id without SQLite AUTOINCREMENT.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "AssetExclusions");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
    }
}
