/*
 * Registers the ModuleFirmwareHistory entity in an EF Core RuntimeModel and maps it to a SQL
 * Server table. Create adds five scalar properties, the primary key on Id and an index on
 * ModuleId. CreateForeignKey1 then ties ModuleId to the principal entity's Id key and puts a
 * collection navigation on that principal. CreateAnnotations sets the table and schema.
 * CreateForeignKey1 finds properties and keys by name, so Create must already have run for both
 * entity types.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain.OT;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ModuleFirmwareHistoryEntityType
    {
        /// <summary>
        /// A null baseEntityType registers this type with no base type; the counts passed below are
        /// sized for what Create and CreateForeignKey1 add.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.ModuleFirmwareHistory",
                typeof(PrineMex.Domain.OT.ModuleFirmwareHistory),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: (PropertyInfo)null,
                propertyCount: 5,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1,
                triggerCount: 0);

            // PropertySaveBehavior.Throw makes EF raise an error if Id is changed after the row
            // has been saved. It does not write the new value.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(ModuleFirmwareHistory).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ModuleFirmwareHistory).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("{00000000-0000-0000-0000-000000000000}"));
            // While Id still equals its sentinel, EF treats it as unset and leaves it out of the
            // INSERT, so the NEWID() default fills it in.
            id.AddAnnotation("Relational:DefaultValueSql", "NEWID()");
            // Strategy None keeps SQL Server from applying identity or sequence generation on top
            // of the SQL default.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 100 bounds the column, and a null sentinel means a null string counts as
            // unset.
            var firmwareVersion = runtimeEntityType.AddProperty(
                "FirmwareVersion",
                typeof(string),
                propertyInfo: typeof(ModuleFirmwareHistory).GetProperty("FirmwareVersion", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ModuleFirmwareHistory).GetField("<FirmwareVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: null,
                maxLength: 100);
            firmwareVersion.AddAnnotation("Relational:DefaultValueSql", "Domain.OT.String(100)");
            firmwareVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable property, so a row can be saved without a LastUpdated value.
            var lastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(ModuleFirmwareHistory).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ModuleFirmwareHistory).GetField("<LastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: null,
                nullable: true);
            lastUpdated.AddAnnotation("Relational:DefaultValueSql", "Domain.OT.DateTime2");
            lastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other properties, ModuleId has no SQL default, so it must be set by the
            // caller or through relationship fixup.
            var moduleId1 = runtimeEntityType.AddProperty(
                "ModuleId",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty("ModuleId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.OT.ModuleFirmwareHistory).GetField("<ModuleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: new Guid("{00000000-0000-0000-0000-000000000000}"));
            moduleId1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Timestamp is non-nullable, and its sentinel is default(DateTime), so an untouched
            // value is treated as unset.
            var timestamp = runtimeEntityType.AddProperty(
                "Timestamp",
                typeof(DateTime),
                propertyInfo: typeof(ModuleFirmwareHistory).GetProperty("Timestamp", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ModuleFirmwareHistory).GetField("<Timestamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: ((DateTime)(new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified))));
            timestamp.AddAnnotation("Relational:DefaultValueSql", "Domain.OT.DateTime2");
            timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has to exist on the entity type before SetPrimaryKey can select it.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is unnamed and not unique, so one module can have many history rows; it
            // covers the foreign key column.
            var index = runtimeEntityType.AddIndex(
                new[] { moduleId1 });

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs ModuleId on this entity and an Id key on the principal. The null-forgiving
        /// operators only silence warnings and check neither. With Cascade, deleting a principal
        /// row deletes its history rows, and required means every row needs a principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ModuleId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation goes on the principal side only (onDependent false), typed
            // List<ModuleFirmwareHistory> and bound by reflection to Module's property and backing
            // field named Module. The dependent gets no navigation, which matches navigationCount
            // 0.
            var module = principalEntityType.AddNavigation("Module",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ModuleFirmwareHistory>),
                propertyInfo: typeof(PrineMex.Domain.OT.Module).GetProperty("Module", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.OT.Module).GetField("<Module>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view annotations leave the entity mapped only to the
        /// table dbo.ModuleFirmwareHistory.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ModuleFirmwareHistory");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read back values the
            // database generated.
            runtimeEntityType.AddAnnotation("Relational:UseSqlOutputClause", false);
        }
    }
}
