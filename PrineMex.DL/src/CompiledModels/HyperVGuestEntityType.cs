/*
 * Builds the Entity Framework Core runtime metadata for the HyperVGuest entity, so that queries
 * and saves use this fixed description of the entity instead of building one from conventions.
 * Create registers the entity type with its nine scalar properties, a primary key on Id and an
 * index on AssetKey. CreateForeignKey1 then links AssetKey to the AssetKey key of a principal
 * entity and adds the Asset navigation, and CreateAnnotations maps the type to the dbo.HW_cloud
 * table. Create must run before the other two methods, because they find the entity type and its
 * properties by name.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal API, meant to be called
    /// while the runtime model is built.
    /// </summary>
    [EntityFrameworkInternal]

    public class HyperVGuestEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType must match what is added below: nine properties, one
        /// navigation, one foreign key, one unnamed index and one key. Snapshot tracking means EF
        /// Core detects changes by comparing current values with a stored copy of the original
        /// values. A null baseEntityType registers the type without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.HyperV.HyperVGuest",
                typeof(HyperVGuest),
                baseEntityType,
                propertyBag: false,
                indexerPropertyInfo: null,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                discriminatorValue: null,
                discriminatorProperty: null,
                derivedTypesCount: 0,
                propertyCount: 9,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is an identity key. With sentinel 0, an entity whose Id is 0 is treated as having
            // no key yet, so the database supplies one on insert. Throw makes EF Core reject a
            // changed Id after the row has been saved. PreferField reads and writes the
            // auto-property backing field rather than the property.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(HyperVGuest).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.HyperV.HyperVGuest).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // The column is named ID, which differs in case from the property name Id.
            iD.AddAnnotation("Relational:ColumnName", "ID");
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetKey is never generated and defaults to the column name AssetKey. It carries
            // both the index on AssetKey and the foreign key set up in CreateForeignKey1.
            var assetKey = runtimeEntityType.AddProperty(
                "AssetKey",
                typeof(int),
                propertyInfo: typeof(HyperVGuest).GetProperty("AssetKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_assetKey", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            assetKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a null in the entity is stored as NULL in the column.
            var assetKVMLastSeenUTC = runtimeEntityType.AddProperty(
                "AssetKVMLastSeenUTC",
                typeof(int?),
                propertyInfo: typeof(HyperVGuest).GetProperty("AssetKVMLastSeenUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_assetKVMLastSeenUTC", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            assetKVMLastSeenUTC.AddAnnotation("Relational:ColumnName", "AssetKVMLastSeenUTC");
            assetKVMLastSeenUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is not kept in a variable, so its single annotation is chained onto
            // the call. With no column name annotation, the column takes the property name.
            runtimeEntityType.AddProperty(
                "AssetVMMLastSeenUTC",
                typeof(int?),
                propertyInfo: typeof(HyperVGuest).GetProperty("AssetVMMLastSeenUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_assetVMMLastSeenUTC", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var clr = runtimeEntityType.AddProperty(
                "CLR",
                typeof(int?),
                propertyInfo: typeof(HyperVGuest).GetProperty("CLR", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_clR", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            clr.AddAnnotation("Relational:ColumnName", "CLR");
            clr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 caps the length of the State string in the column mapping.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(HyperVGuest).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            state.AddAnnotation("Relational:ColumnName", "State");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateModified is required. It sets no property access mode, so EF Core's default
            // access mode applies. Its sentinel is the default DateTime value, which marks the
            // value as unset.
            var dateModified = runtimeEntityType.AddProperty(
                "DateModified",
                typeof(DateTime),
                propertyInfo: typeof(HyperVGuest).GetProperty("DateModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_dateModified", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateModified.AddAnnotation("Relational:ColumnName", "DateModified");
            dateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RAM is set up like AssetVMMLastSeenUTC: a nullable int whose column takes the
            // property name.
            runtimeEntityType.AddProperty(
                "RAM",
                typeof(int?),
                propertyInfo: typeof(HyperVGuest).GetProperty("RAM", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_rAM", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 255 caps the length of the Type string.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(HyperVGuest).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            type.AddAnnotation("Relational:ColumnName", "Type");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single key on Id becomes the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            // The index on AssetKey is unnamed and is not marked unique.
            runtimeEntityType.AddIndex(
                new[] { assetKey });

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal type must already have a key made of its own AssetKey property. If FindKey
        /// finds no such key, the principal key passed to AddForeignKey is null. Because the
        /// foreign key is unique, each principal row has at most one HyperVGuest. Because it is
        /// required with Cascade, every guest needs an owning row, and deleting that row deletes
        /// the guest.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetKey") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetKey") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // onDependent true places the Asset navigation on HyperVGuest, the side that holds
            // AssetKey. The field lookup names the compiler's backing field of the Asset
            // auto-property.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(HyperVGuest).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(HyperVGuest).GetField("<Asset>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table HW_cloud in dbo. The null entries leave the function, view and
        /// SQL query settings unset.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "HW_cloud");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_ConstructorBindingFailedHandler", false);
        }
    }
}
