/*
 * Registers the LinuxSoftware entity in a prebuilt EF Core runtime model. It defines 18 mapped
 * properties, an identity primary key on Id, three single-column indexes and three foreign keys,
 * to Asset, CatalogSoftware and SoftwareUni. Create builds the entity type and its scalar members
 * and returns it. The three CreateForeignKey methods then find those members by name, so Create
 * must already have run for the declaring type, and each principal type must already own a key on
 * its "Id" property. CreateAnnotations maps the type to the LinuxSoftware table in its schema.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain;
    using PrineMex.Domain.Linux;
    using PrineMex.Domain.Linux.Enums;
    using PrineMex.Domain.Recognition;
    using PrineMex.Domain.Softwares;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <summary>
    /// The attribute marks this as EF Core internal API. The class only holds static builder
    /// methods, and every part of the entity's metadata comes from them.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxSoftwareEntityType
    {
        /// <summary>
        /// Passing no baseEntityType registers LinuxSoftware with no inheritance parent. The
        /// returned instance is the one the foreign key methods and CreateAnnotations must later
        /// receive.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts are sizing hints for the entity type's collections. They match what
            // follows: 18 AddProperty calls, 3 navigations, 3 foreign keys, 3 unnamed indexes and
            // 1 key. When a member is added or removed, the matching number should change with it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxSoftware",
                typeof(LinuxSoftware),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Id is filled by the database on insert. A sentinel of 0 means an unsaved entity with
            // Id 0 is treated as having no key yet. The Throw after-save behavior makes EF reject
            // any change to Id once the row is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The "1, 1" identity seed and increment mean the first inserted row gets 1, the next
            // 2, and so on.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            // Id is the only property marked IdentityColumn. Every other property below is set to
            // None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound to its public getter and to the auto-property backing field,
            // which lets EF read and write values directly. Renaming the property, or giving it a
            // hand-written field, makes these reflection lookups return null. AssetKey is optional
            // and capped at 255 characters.
            var assetKey = runtimeEntityType.AddProperty(
                "AssetKey",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("AssetKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<AssetKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            assetKey.AddAnnotation("Relational:ColumnType", "<column type>");
            assetKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetPk is a non-nullable int with sentinel 0. CreateForeignKey1 uses it as the
            // required foreign key to Asset, so 0 reads as "no Asset assigned".
            var assetPk = runtimeEntityType.AddProperty(
                "AssetPk",
                typeof(int),
                propertyInfo: typeof(LinuxSoftware).GetProperty("AssetPk", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<AssetPk>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            assetPk.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CatalogKey is a nullable long stored as bigint. CreateForeignKey2 uses it for an
            // optional link to CatalogSoftware, so null means no catalog entry.
            var catalogKey = runtimeEntityType.AddProperty(
                "CatalogKey",
                typeof(long?),
                propertyInfo: typeof(LinuxSoftware).GetProperty("CatalogKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<CatalogKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            catalogKey.AddAnnotation("Relational:ColumnType", "bigint");
            catalogKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InstallLocation allows up to 500 characters. That is the largest length here apart
            // from Publisher's 1000.
            var installLocation = runtimeEntityType.AddProperty(
                "InstallLocation",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("InstallLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<InstallLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            installLocation.AddAnnotation("Relational:ColumnType", "<column type>");
            installLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Key and LanguageId below both allow 20 characters and may be null.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            key.AddAnnotation("Relational:ColumnType", "<column type>");
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var languageId = runtimeEntityType.AddProperty(
                "LanguageId",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("LanguageId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<LanguageId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            languageId.AddAnnotation("Relational:ColumnType", "<column type>");
            languageId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastObserved is mapped as a string of at most 100 characters, not as a date column.
            // Values are stored exactly as text.
            var lastObserved = runtimeEntityType.AddProperty(
                "LastObserved",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("LastObserved", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<LastObserved>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            lastObserved.AddAnnotation("Relational:ColumnType", "<column type>");
            lastObserved.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both nullable DateTime properties and Date map to SQL Server datetime. That type
            // covers years 1753 to 9999 at roughly 3 ms precision, so finer ticks are rounded when
            // stored.
            var firstObservedContributor = runtimeEntityType.AddProperty(
                "FirstObservedContributor",
                typeof(DateTime?),
                propertyInfo: typeof(LinuxSoftware).GetProperty("FirstObservedContributor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<FirstObservedContributor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firstObservedContributor.AddAnnotation("Relational:ColumnType", "datetime");
            firstObservedContributor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Date is required. Its sentinel is default(DateTime), 0001-01-01, which is the value
            // EF treats as unset. A row saved with that value falls below datetime's 1753 lower
            // bound and SQL Server rejects it.
            var date = runtimeEntityType.AddProperty(
                "Date",
                typeof(DateTime),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Date", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Date>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            date.AddAnnotation("Relational:ColumnType", "datetime");
            date.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modifyDate = runtimeEntityType.AddProperty(
                "ModifyDate",
                typeof(DateTime?),
                propertyInfo: typeof(LinuxSoftware).GetProperty("ModifyDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<ModifyDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            modifyDate.AddAnnotation("Relational:ColumnType", "datetime");
            modifyDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Publisher allows up to 1000 characters, the widest string column on this entity.
            var publisher = runtimeEntityType.AddProperty(
                "Publisher",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Publisher", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Publisher>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            publisher.AddAnnotation("Relational:ColumnType", "<column type>");
            publisher.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var arch = runtimeEntityType.AddProperty(
                "Arch",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Arch", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Arch>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            arch.AddAnnotation("Relational:ColumnType", "<column type>");
            arch.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UninstallSize is a nullable long stored as bigint, so a missing size is null rather
            // than 0.
            var uninstallSize = runtimeEntityType.AddProperty(
                "UninstallSize",
                typeof(long?),
                propertyInfo: typeof(LinuxSoftware).GetProperty("UninstallSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<UninstallSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            uninstallSize.AddAnnotation("Relational:ColumnType", "bigint");
            uninstallSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RuntimeVersion is a non-nullable int with sentinel 0. CreateForeignKey3 uses it as
            // the required foreign key to SoftwareUni.
            var runtimeVersion = runtimeEntityType.AddProperty(
                "RuntimeVersion",
                typeof(int),
                propertyInfo: typeof(LinuxSoftware).GetProperty("RuntimeVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<RuntimeVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            runtimeVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var versionArch = runtimeEntityType.AddProperty(
                "VersionArch",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("VersionArch", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<VersionArch>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            versionArch.AddAnnotation("Relational:ColumnType", "<column type>");
            versionArch.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type: the package type as a string.
            var locale = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Type is the only string property without nullable: true or a maxLength. It is
            // therefore required and gets no length facet.
            locale.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VersionSuffix allows up to 100 characters and may be null.
            var versionSuffix = runtimeEntityType.AddProperty(
                "VersionSuffix",
                typeof(string),
                propertyInfo: typeof(LinuxSoftware).GetProperty("VersionSuffix", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxSoftware).GetField("<VersionSuffix>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            versionSuffix.AddAnnotation("Relational:ColumnType", "<column type>");
            versionSuffix.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single key, on Id, becomes the primary key. Other entities that reference
            // LinuxSoftware would point at this key.
            var key0 = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key0);

            // Each of the three unnamed indexes covers exactly one foreign key column: AssetPk,
            // CatalogKey and RuntimeVersion. Lookups and cascades along each relationship can then
            // use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { assetPk });

            var index0 = runtimeEntityType.AddIndex(
                new[] { catalogKey });

            var index1 = runtimeEntityType.AddIndex(
                new[] { runtimeVersion });

            // The caller must pass this same instance as declaringEntityType to the three foreign
            // key methods, because they locate properties on it by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetPk to the Id key of the principal type passed in, whose navigation is typed
        /// Asset. The string "AssetPk" must match the name used in Create, or FindProperty finds
        /// nothing.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With required set and cascade delete, every LinuxSoftware row must reference an
            // Asset. Deleting that Asset also deletes its LinuxSoftware rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetPk") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation lives only on the dependent side. No inverse collection is added to
            // Asset here, so Asset can't reach its LinuxSoftware rows through this relationship.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                typeof(LinuxSoftware).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(LinuxSoftware).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links CatalogKey to CatalogSoftware's Id. No required flag or delete behavior is passed,
        /// so the relationship stays optional, in step with the nullable bigint column, and uses
        /// AddForeignKey's default delete behavior.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CatalogKey") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType);

            // As with Asset, only LinuxSoftware gets a navigation here; CatalogSoftware gets no
            // inverse.
            declaringEntityType.AddNavigation("CatalogSoftware",
                runtimeForeignKey,
                onDependent: true,
                typeof(CatalogSoftware),
                typeof(LinuxSoftware).GetProperty("CatalogSoftware", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(LinuxSoftware).GetField("<CatalogSoftware>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links RuntimeVersion to SoftwareUni's Id as a required relationship with cascade delete.
        /// Removing a SoftwareUni row removes every LinuxSoftware row that points at it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RuntimeVersion") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This forward navigation lets a LinuxSoftware instance load its SoftwareUni.
            declaringEntityType.AddNavigation("SoftwareUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(SoftwareUni),
                typeof(LinuxSoftware).GetProperty("SoftwareUni", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(LinuxSoftware).GetField("<SoftwareUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Unlike the other two relationships, this one is two-sided. SoftwareUni gets a
            // List<LinuxSoftware> collection, bound to its own auto-property backing field, that
            // EF fills with the dependents matching its Id.
            principalEntityType.AddNavigation("LinuxSoftware",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LinuxSoftware>),
                typeof(SoftwareUni).GetProperty("LinuxSoftware", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SoftwareUni).GetField("<LinuxSoftware>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Takes the instance returned by Create and applies relational mapping annotations to it.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery, ViewName and ViewSchema leave the entity mapped only to
            // the table named below, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "<schema>");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxSoftware");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF reads back the generated Id on insert without a plain OUTPUT clause.
            // This is the mode SQL Server needs for tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
