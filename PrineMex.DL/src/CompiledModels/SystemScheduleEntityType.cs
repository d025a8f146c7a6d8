/*
 * Describes the SystemSchedule entity to Entity Framework Core as prebuilt runtime metadata, so
 * the model is not discovered by reflection at startup. Create registers the entity type, its
 * seven properties and its single-column primary key on a RuntimeModel and returns the new entity
 * type. CreateAnnotations then takes that returned entity type and sets its relational table
 * mapping, so it can only run after Create.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels;

/// <summary>
/// The attribute marks this type as part of Entity Framework Core's internal surface.
/// </summary>
[EntityFrameworkInternal]
public class SystemScheduleEntityType
{
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // The propertyCount and keyCount values size the metadata up front and must stay equal to
        // the AddProperty and AddKey calls below (seven and one).
        RuntimeEntityType runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.SystemSchedule",
            typeof(SystemSchedule),
            baseEntityType,
            propertyCount: 7,
            keyCount: 1);

        // The ID is generated by the database on insert. A sentinel of 0 means a new entity
        // holding 0 is treated as having no key yet. PropertySaveBehavior.Throw makes a change to
        // the ID after saving raise an error instead of being written.
        RuntimeProperty id = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(SystemSchedule).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            nullable: false,
            sentinel: 0);
        // ID is mapped to a SQL Server identity column, so the server assigns the values.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // Each property binds to both its public property and its auto-property backing field, so
        // EF can set values without calling the setter.
        RuntimeProperty emailCode = runtimeEntityType.AddProperty(
            "EmailCode",
            typeof(string),
            propertyInfo: typeof(SystemSchedule).GetProperty("EmailCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<EmailCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 50);
        // ColumnOrder sets the column's position when the table is created: RescheduleDate 1,
        // EmailCode 2, RescheduleType 3, ReportCode 4, ParentId 6. ID and ParentType get no
        // position.
        emailCode.AddAnnotation("Relational:ColumnOrder", 2);
        // The None strategy keeps SQL Server from generating values for this non-key column. The
        // same setting is repeated on every non-key property.
        emailCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        RuntimeProperty parentId = runtimeEntityType.AddProperty(
            "ParentId",
            typeof(long?),
            propertyInfo: typeof(SystemSchedule).GetProperty("ParentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<ParentId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        parentId.AddAnnotation("Relational:ColumnOrder", 6);
        parentId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        RuntimeProperty parentType = runtimeEntityType.AddProperty(
            "ParentType",
            typeof(int?),
            propertyInfo: typeof(SystemSchedule).GetProperty("ParentType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<ParentType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        parentType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        RuntimeProperty reportCode = runtimeEntityType.AddProperty(
            "ReportCode",
            typeof(string),
            propertyInfo: typeof(SystemSchedule).GetProperty("ReportCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<ReportCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 50);
        reportCode.AddAnnotation("Relational:ColumnOrder", 4);
        reportCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // RescheduleDate is a non-nullable DateTime. A value equal to default(DateTime) is the
        // sentinel that EF treats as not set.
        RuntimeProperty rescheduleDate = runtimeEntityType.AddProperty(
            "RescheduleDate",
            typeof(DateTime),
            propertyInfo: typeof(SystemSchedule).GetProperty("RescheduleDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<RescheduleDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        rescheduleDate.AddAnnotation("Relational:ColumnOrder", 1);
        rescheduleDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        RuntimeProperty rescheduleType = runtimeEntityType.AddProperty(
            "RescheduleType",
            typeof(byte?),
            propertyInfo: typeof(SystemSchedule).GetProperty("RescheduleType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(SystemSchedule).GetField("<RescheduleType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        rescheduleType.AddAnnotation("Relational:ColumnOrder", 3);
        rescheduleType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The primary key is ID alone. It is registered first as a key and then promoted with
        // SetPrimaryKey.
        RuntimeKey key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        return runtimeEntityType;
    }

    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        // The null values for function, schema, SQL query, view and view schema mean the entity
        // maps only to a table in the default schema.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", null);
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "SystemSchedule");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // The table is not a temporal table, so no history table is kept.
        runtimeEntityType.AddAnnotation("Relational:UseHistoryTable", false);
    }
}
