/*
 * Builds the Entity Framework Core runtime metadata that maps the AssetRelationType domain class
 * to a SQL Server table. Create adds the entity type to a RuntimeModel and registers each property
 * together with its column name, column type and length. It then makes Id the primary key and
 * returns the entity type. CreateAnnotations then attaches the table-level mapping to that same
 * object, so Create has to run first. Property names, reflection lookups and column settings must
 * stay in step with the domain class and the database.
 */
namespace PrineMex.DL.CompiledModels;

#pragma warning disable 219, 612, 618
#nullable disable

/// <summary>
/// The EntityFrameworkInternal attribute marks this class as part of EF Core's internal API surface
/// rather than something application code calls directly.
/// </summary>
[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class AssetRelationTypeEntityType
{
    /// <summary>
    /// baseEntityType stays null unless AssetRelationType takes part in an inheritance hierarchy.
    /// Snapshot change tracking means EF detects edits by comparing current values with copies
    /// taken at load time, so the domain class needs no change-notification interfaces.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.AssetRelationType",
            typeof(global::PrineMex.Domain.AssetRelationType),
            baseEntityType,
            changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
            propertyCount: 8,
            keyCount: 1);

        // The property and its backing field are found by reflection with DeclaredOnly, so both
        // must be declared on AssetRelationType itself. The field name "<Id>k__BackingField"
        // exists only while Id is an auto-property. afterSaveBehavior Throw makes any change to Id
        // after it has been saved raise an exception. With sentinel 0, an Id of 0 is treated as
        // not yet set.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
        id.AddAnnotation("Relational:ColumnName", "Id");
        // With the None strategy, SQL Server does not generate Id through IDENTITY, so a new row
        // needs a non-zero Id assigned before it is saved.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // maxLength 128 must match the nvarchar(128) column type on the following lines. If only
        // one of them changes, EF's validation and the actual database column will disagree.
        var name = runtimeEntityType.AddProperty(
            "Name",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 128);
        name.AddAnnotation("Relational:ColumnName", "Name");
        name.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
        // None on a string column only states that EF does not ask the store to generate this
        // value. Every column in this entity carries the same setting.
        name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // RelationName is limited to 50 characters, and its explicit column type nvarchar(50) has
        // to be kept in step with that length.
        var relationName = runtimeEntityType.AddProperty(
            "RelationName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("RelationName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<RelationName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 50);
        relationName.AddAnnotation("Relational:ColumnName", "RelationName");
        relationName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
        relationName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The source-side name and caption, and the target-side name and caption further down, all
        // use the same 250-character limit and nvarchar(250) column.
        var sourceAssetTypeName = runtimeEntityType.AddProperty(
            "SourceAssetTypeName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("SourceAssetTypeName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<SourceAssetTypeName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 250);
        sourceAssetTypeName.AddAnnotation("Relational:ColumnName", "SourceAssetTypeName");
        sourceAssetTypeName.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
        sourceAssetTypeName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // SourceCaption is an optional string: nullable true allows a NULL column value.
        var sourceCaption = runtimeEntityType.AddProperty(
            "SourceCaption",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("SourceCaption", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<SourceCaption>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 250);
        sourceCaption.AddAnnotation("Relational:ColumnName", "SourceCaption");
        sourceCaption.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
        sourceCaption.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // TargetAssetTypeName mirrors SourceAssetTypeName with the same length, nullability and
        // column type.
        var targetAssetTypeName = runtimeEntityType.AddProperty(
            "TargetAssetTypeName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("TargetAssetTypeName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<TargetAssetTypeName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 250);
        targetAssetTypeName.AddAnnotation("Relational:ColumnName", "TargetAssetTypeName");
        targetAssetTypeName.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
        targetAssetTypeName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        var targetCaption = runtimeEntityType.AddProperty(
            "TargetCaption",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("TargetCaption", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<TargetCaption>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 250);
        targetCaption.AddAnnotation("Relational:ColumnName", "TargetCaption");
        targetCaption.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
        targetCaption.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // TargetFieldName shares the 50-character limit used by RelationName rather than the 250
        // used by the name and caption columns.
        var targetFieldName = runtimeEntityType.AddProperty(
            "TargetFieldName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("TargetFieldName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<TargetFieldName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true,
            maxLength: 50);
        targetFieldName.AddAnnotation("Relational:ColumnName", "TargetFieldName");
        targetFieldName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
        targetFieldName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Because IsManyToMany is bool? with nullable true, the column can hold NULL as a third
        // state beside true and false. No column type annotation follows, so the SQL Server
        // provider chooses its default bit mapping.
        var isManyToMany = runtimeEntityType.AddProperty(
            "IsManyToMany",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetProperty("IsManyToMany", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::PrineMex.Domain.AssetRelationType).GetField("<IsManyToMany>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            nullable: true);
        isManyToMany.AddAnnotation("Relational:ColumnName", "IsManyToMany");
        isManyToMany.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The key consists of Id alone. SetPrimaryKey promotes it to the primary key, which EF
        // uses for identity resolution and for the WHERE clause of updates and deletes.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // The returned entity type is the object that CreateAnnotations expects to receive
        // afterwards.
        return runtimeEntityType;
    }

    /// <summary>
    /// Attaches the relational annotations that describe where AssetRelationType is stored. It must
    /// be given the entity type produced by Create.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // Null function, SQL query and view values mean the entity is mapped only to a table, not
        // to a function, a raw query or a view. A null schema leaves the table in the database's
        // default schema.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", (string)null);
        runtimeEntityType.AddAnnotation("Relational:Schema", (string)null);
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", (string)null);
        // The table name differs from the class name, so any raw SQL written against this entity
        // must use tableAssetRelationType.
        runtimeEntityType.AddAnnotation("Relational:TableName", "tableAssetRelationType");
        runtimeEntityType.AddAnnotation("Relational:ViewName", (string)null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", (string)null);
        // false makes EF save changes without relying on the SQL Server OUTPUT clause. SQL Server
        // does not allow an OUTPUT clause without INTO on tables that have triggers.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
