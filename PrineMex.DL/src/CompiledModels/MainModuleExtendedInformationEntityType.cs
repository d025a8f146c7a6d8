/*
 * Describes to EF Core, at runtime, how ModuleExtendedInformation objects map to the SQL Server
 * table dbo.MainModuleExtendedInformation. Create must run first: it adds the four properties, the
 * RowId primary key and the ModuleGuid index to the model, then returns the entity type.
 * CreateForeignKey1 runs once the MainModule entity type also exists. It links ModuleGuid to
 * MainModule's key and gives MainModule its ExtendedInformations collection. CreateAnnotations
 * attaches the table and schema mapping. The methods share no fields; all state lives in the
 * RuntimeModel and entity types passed between them.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Internal;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Holds only static builders, so nothing is kept between calls except what they write into the
    /// model objects they receive.
    /// </summary>
    [EntityFrameworkInternal]
    public class MainModuleExtendedInformationEntityType
    {
        /// <summary>
        /// With baseEntityType left null the type has no parent in an inheritance hierarchy; the
        /// returned object is what later goes to CreateForeignKey1 as the dependent and to
        /// CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: four properties, one key and one unnamed
            // index here, plus the single foreign key added by CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.ModuleExtendedInformation",
                typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                keyCount: 1,
                unnamedIndexCount: 1);

            // RowId is filled by the database on insert; a value of 0 counts as not yet set, and
            // changing it after the row is saved throws.
            var rowId = runtimeEntityType.AddProperty(
                "RowId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetProperty("RowId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetField("<RowId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Makes RowId a SQL Server IDENTITY column, which is where the OnAdd value comes from.
            rowId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Key is read and written through its backing field and limited to 100 characters;
            // this model does not make it unique.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetProperty("Key", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null,
                maxLength: 100);
            key.AddAnnotation("Relational:ColumnName", "Key");
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ModuleGuid is never generated and is not nullable, so every row must be given its
            // module's Guid before saving.
            var moduleGuid = runtimeEntityType.AddProperty(
                "ModuleGuid",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetProperty("ModuleGuid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetField("ModuleGuid", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            moduleGuid.AddAnnotation("Relational:ColumnName", "ModuleGuid");
            moduleGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Value is optional and limited to 100 characters; it is saved both on insert and on
            // update.
            var value = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetProperty("Value", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.ModuleExtendedInformation).GetField("<Value>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null,
                maxLength: 100);
            value.AddAnnotation("Relational:ColumnName", "Value");
            value.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of RowId alone.
            var key0 = runtimeEntityType.AddKey(
                new[] { rowId });
            runtimeEntityType.SetPrimaryKey(key0);

            // This non-unique index on ModuleGuid lets all rows of one module be found without a
            // full scan, including during a cascade delete.
            var index = runtimeEntityType.AddIndex(
                new[] { moduleGuid });

            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already hold their properties, because the lookups below find
        /// ModuleGuid and the principal's Key only by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ModuleGuid is a Guid and targets the principal's primary key, so that key must
            // also be a Guid; the principal type's own model defines it. Required plus cascade
            // means deleting a module deletes all of its details rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ModuleGuid") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Key") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection navigation sits on MainModule only (onDependent false); no navigation
            // back to the module is added on ModuleExtendedInformation.
            var extendedInformations = principalEntityType.AddNavigation("ExtendedInformations",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.OT.ModuleExtendedInformation>),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("ExtendedInformations", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<ExtendedInformations>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The caller receives the key so that it can be registered together with the
            // navigation that now refers to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Run after Create; it only adds table-level annotations to the type it is given and
        /// changes no properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the type mapped to the table
            // alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MainModuleExtendedInformation");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateSqlTrigger", false);
        }
    }
}
