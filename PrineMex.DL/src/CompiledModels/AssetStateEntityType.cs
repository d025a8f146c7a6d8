/*
 * Builds the Entity Framework Core runtime metadata for the AssetState domain type, mapping it to
 * the assetstate table in the live schema. Create registers the entity with five properties and an
 * integer primary key, and returns the entity type; CreateAnnotations then takes that entity type
 * and adds its table-level mapping, so Create has to run first.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using System;
    using System.Reflection;

    [EntityFrameworkInternal]
    public class AssetStateEntityType
    {
        /// <summary>
        /// Creates and initializes the runtime metamodel of the <see cref="AssetState" /> entity type.
        /// The created metamodel is appended to the supplied <paramref name="model" />.
        /// </summary>
        /// <param name="model"> The model instance to which the constructed entity type is added. </param>
        /// <param name="baseEntityType"> The inferred base type of this entity type, or <c>null</c> if there was no parent found. </param>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // Reserves room for exactly five properties and one key; adding or removing a mapped
            // property below means changing these counts to match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetState",
                typeof(AssetState),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1);

            // The property and its backing field are found by reflection. The field name is the
            // one the C# compiler gives an auto-property, so turning Id into a hand-written
            // property would make GetField return null. PreferField makes EF read and write the
            // field directly, bypassing any setter logic.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AssetState).GetProperty("Id", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(AssetState).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With no identity strategy and ValueGenerated.Never, the database does not assign
            // keys, so the application must set Id before insert. Because the sentinel is 0, an Id
            // of 0 counts as not set. Because afterSaveBehavior is Throw, changing Id on an entity
            // that has already been saved fails at SaveChanges.
            id.AddAnnotation("Relational:ColumnName", "assetstateid");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AssetState).GetProperty("Name", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(AssetState).GetField("<Name>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 128);
            name.AddAnnotation("Relational:ColumnName", "Name");
            // The column type and maxLength agree at 128, so a change to one should be matched in
            // the other.
            name.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A timestamp that the application writes itself: it is not generated, not a
            // concurrency token, and is saved on both insert and update.
            var ts = runtimeEntityType.AddProperty(
                "ts",
                typeof(DateTime),
                propertyInfo: typeof(AssetState).GetProperty("ts", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(AssetState).GetField("<ts>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The sentinel is default(DateTime), so an unassigned ts is indistinguishable from an
            // explicit 0001-01-01 value.
            ts.AddAnnotation("Relational:ColumnName", "ts");
            // Maps to the SQL Server datetime type rather than datetime2.
            ts.AddAnnotation("Relational:ColumnType", "datetime");
            ts.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Name, this string is marked non-nullable, so EF requires a value for it on
            // save.
            var updatedBy = runtimeEntityType.AddProperty(
                "UpdatedBy",
                typeof(string),
                propertyInfo: typeof(AssetState).GetProperty("UpdatedBy", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(AssetState).GetField("<UpdatedBy>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 300);
            updatedBy.AddAnnotation("Relational:ColumnName", "updatedby");
            updatedBy.AddAnnotation("Relational:ColumnType", "nvarchar(300)");
            updatedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Although it is named Version, this is a plain bool with concurrencyToken false, so
            // it takes no part in optimistic concurrency checks. Its sentinel is false.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(bool),
                propertyInfo: typeof(AssetState).GetProperty("Version", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(AssetState).GetField("<Version>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            version.AddAnnotation("Relational:ColumnName", "Version");
            // No ColumnType annotation is given here, so the provider's default mapping for bool
            // decides the column type.
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone; SetPrimaryKey is the step that makes it the
            // entity's identity for tracking and updates.
            var key = runtimeEntityType.AddKey(
                [id]);
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Must receive the entity type returned by Create for AssetState, because it only adds
        /// annotations to that existing object.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the entity mapped only to a
            // table, so reads and writes go straight to live.assetstate.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "live");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "assetstate");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Marks the table as not temporal, so no period columns or history-table queries are
            // involved.
            runtimeEntityType.AddAnnotation("SqlServer:TemporalIsTemporal", false);
        }
    }
}
