/*
 * Registers the AmqDefinition entity with an Entity Framework Core runtime model, so the model
 * comes from these fixed calls instead of from scanning the class and its configuration. Create
 * adds the entity type and its seven scalar properties, maps each one to a SQL Server column type
 * and length, and makes Id the sole primary key. CreateAnnotations then attaches the table
 * mapping, dbo.AmqDefinitions, to a runtime entity type. The counts passed to AddEntityType must
 * match the properties and keys actually added.
 */
using System;
using System.Reflection;
using PrineMex.Domain.Privacy;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core infrastructure, not as an API for application code to call.
    /// </summary>
    [EntityFrameworkInternal]
    public class AmqDefinitionEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 7 and keyCount 1 match the seven AddProperty calls and the single
            // AddKey call below, so adding or removing a property means changing these counts as
            // well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Privacy.AmqDefinition",
                typeof(AmqDefinition),
                baseEntityType,
                propertyCount: 7,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's compiler backing field
            // instead of going through the property. Throw means that changing Id on an entity
            // that is already saved fails on SaveChanges. With OnAdd and a Guid.Empty sentinel, an
            // entity whose Id is still Guid.Empty is treated as having no key yet, which leaves
            // the value to the database.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(AmqDefinition).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.AmqDefinition).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: Guid.Empty);
            // The database supplies the key through a newsequentialid() column default, so an
            // insert whose Id is still Guid.Empty gets its GUID from SQL Server.
            id.AddAnnotation("Relational:DefaultValueSql", "newsequentialid()");
            id.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            // None means no identity or sequence strategy is used, so key generation depends only
            // on the column default above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength int.MaxValue expresses unbounded length and pairs with the nvarchar(max)
            // column type below.
            var amqDefinition = runtimeEntityType.AddProperty(
                "amqDefinition",
                typeof(string),
                propertyInfo: typeof(AmqDefinition).GetProperty("amqDefinition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("amqDefinition", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: int.MaxValue);
            amqDefinition.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            amqDefinition.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A value longer than 1000 characters does not fit the nvarchar(1000) column, so the
            // database rejects it on save.
            var assetProperty = runtimeEntityType.AddProperty(
                "assetProperty",
                typeof(string),
                propertyInfo: typeof(AmqDefinition).GetProperty("assetProperty", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("assetProperty", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 1000);
            assetProperty.AddAnnotation("Relational:ColumnType", "nvarchar(1000)");
            assetProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel equals default(DateTime). No value generation is set here, so an unset
            // dateCreated is saved as that value, which datetime2 can store and the older datetime
            // type cannot.
            var dateCreated = runtimeEntityType.AddProperty(
                "dateCreated",
                typeof(DateTime),
                propertyInfo: typeof(AmqDefinition).GetProperty("dateCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("dateCreated", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateCreated.AddAnnotation("Relational:ColumnType", "datetime2");
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The value is held as text in nvarchar(4000) and not as a date type, so sorting and
            // comparing it in queries works on strings.
            var dateLastModified = runtimeEntityType.AddProperty(
                "dateLastModified",
                typeof(string),
                propertyInfo: typeof(AmqDefinition).GetProperty("dateLastModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("dateLastModified", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 4000);
            dateLastModified.AddAnnotation("Relational:ColumnType", "nvarchar(4000)");
            dateLastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other string columns, nullable false makes this column NOT NULL, so a
            // save with dateLastSaved set to null fails.
            var dateLastSaved = runtimeEntityType.AddProperty(
                "dateLastSaved",
                typeof(string),
                propertyInfo: typeof(AmqDefinition).GetProperty("dateLastSaved", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("dateLastSaved", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: null,
                maxLength: 4000);
            dateLastSaved.AddAnnotation("Relational:ColumnType", "nvarchar(4000)");
            dateLastSaved.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "type",
                typeof(string),
                propertyInfo: typeof(AmqDefinition).GetProperty("type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AmqDefinition).GetField("type", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 255);
            type.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the key, so every row must have a distinct Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the table-level relational mapping for the entity type, separately from the
        /// properties that Create adds.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema leave the entity mapped
            // only to the table set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null!);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null!);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AmqDefinitions");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null!);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null!);
            // False stops EF Core from using an OUTPUT clause in the INSERT, UPDATE and DELETE
            // statements for this table, so database-generated values such as Id are read back
            // another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
