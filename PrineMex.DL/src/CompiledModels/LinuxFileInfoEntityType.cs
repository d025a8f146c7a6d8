/*
 * Describes the LinuxFileInfo domain class to Entity Framework Core as runtime metadata for SQL
 * Server. Create registers the entity type with its ten scalar properties, its primary key and an
 * index on AssetId. CreateForeignKey1 then links AssetId to the Asset entity and adds the Asset
 * navigation. CreateAnnotations maps the type to the dbo.LinuxFileInfo table. Create must run
 * before CreateForeignKey1, because that method looks up the AssetId property and the Asset key by
 * name and expects both to exist.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state; each static method works only on the runtime model objects passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxFileInfoEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it on to CreateForeignKey1 and
        /// CreateAnnotations. The counts given to AddEntityType match what this class adds: ten
        /// properties, one key and one index here, plus one foreign key and one navigation in
        /// CreateForeignKey1. Adding or removing a member therefore means changing the matching
        /// count.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxFileInfo",
                typeof(global::PrineMex.Domain.Linux.LinuxFileInfo),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field directly
            // rather than going through the accessors. The same setting recurs on every property
            // below.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // Together with OnAdd, this makes Id a SQL Server identity column. A new entity whose
            // Id is still the sentinel 0 is inserted without an Id, and the database assigns one.
            // Because of Throw, changing Id after the row is saved raises an error.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is a non-null int that the application supplies, since it is never
            // generated. It becomes the foreign key to Asset in CreateForeignKey1.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<AssetId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None stops SQL Server from generating a value for this column. Every non-key
            // property here carries the same annotation.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given, so this string is required. Its column holds at most
            // 1000 characters.
            var base64Content = runtimeEntityType.AddProperty(
                "Base64Content",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Base64Content", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Base64Content>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 1000,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // VARCHAR replaces the default Unicode string type with a non-Unicode one, which is
            // enough for Base64 text because it uses only ASCII characters.
            base64Content.AddAnnotation("Relational:ColumnType", "VARCHAR");
            base64Content.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required bool whose sentinel false is also the CLR default value.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Created>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so rows may have no creation time.
            var createdDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<CreatedDate>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // DATETIME replaces SQL Server's default datetime2 mapping, so the column has lower
            // precision and a narrower range.
            createdDate.AddAnnotation("Relational:ColumnType", "DATETIME");
            createdDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required DateTime whose sentinel is default(DateTime). That value lies below
            // DATETIME's range, so a real time has to be set before the row is saved.
            var exectutionTime = runtimeEntityType.AddProperty(
                "ExectutionTime",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("ExectutionTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<ExectutionTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            exectutionTime.AddAnnotation("Relational:ColumnType", "DATETIME");
            exectutionTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable like CreatedDate, and stored with the same DATETIME column type.
            var lastModified = runtimeEntityType.AddProperty(
                "LastModified",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("LastModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<LastModified>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            lastModified.AddAnnotation("Relational:ColumnType", "DATETIME");
            lastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of at most 500 characters, stored as VARCHAR.
            var permission = runtimeEntityType.AddProperty(
                "Permission",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Permission", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Permission>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            permission.AddAnnotation("Relational:ColumnType", "VARCHAR");
            permission.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable long with no column type annotation, so the provider's default mapping
            // for long applies.
            var size = runtimeEntityType.AddProperty(
                "Size",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Size>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of at most 100 characters, stored as VARCHAR.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Type>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField);
            type.AddAnnotation("Relational:ColumnType", "VARCHAR");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key uses Id alone, which matches the identity column set up above.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on AssetId. Many rows may share one asset, and lookups by asset
            // or through the foreign key can use the index.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            // At this point the entity type has no relationship or table mapping yet; the other
            // two methods add those.
            return runtimeEntityType;
        }

        /// <summary>
        /// FindKey returns the principal's key on Id, so the principal entity type must already
        /// have registered that key. Cascade deletes these rows when their Asset is deleted. unique
        /// false allows many rows per asset, and required true means AssetId must refer to an
        /// existing Asset.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Adds the Asset reference on the dependent side only. No collection navigation is
            // added to Asset here. The navigation shares the foreign key just created, so setting
            // Asset and setting AssetId describe the same link.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileInfo).GetField("<Asset>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Returned so the caller can attach the same foreign key to the rest of the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Relational mapping for the entity type. This can run on its own once Create has produced
        /// the entity type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view values leave the entity mapped only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxFileInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves this table without an OUTPUT clause and
            // reads back generated values such as the identity Id by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
