/*
 * Describes the MacApplication entity to Entity Framework Core as runtime metadata, spelled out in
 * code rather than discovered by convention. Create registers the twelve mapped properties, the Id
 * primary key and three non-unique indexes. The three CreateForeignKey methods then look those
 * properties up by name and attach relationships to principals of type Asset, CatalogSoftware and
 * SoftwareUni. CreateAnnotations maps the entity to the dbo.MacApplications table. Create must run
 * before the foreign-key methods, and each principal type must already have a key on its Id
 * property, or the FindProperty and FindKey lookups find nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as Entity Framework internal infrastructure, so its public
    /// static methods are meant to be called while the model is being assembled.
    /// </summary>
    [EntityFrameworkInternal]
    public class MacApplicationEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match what is added below and in the foreign-key methods: twelve
            // AddProperty calls, one key, three unnamed indexes, and three foreign keys with three
            // dependent-side navigations. Adding or removing a member in one place means changing
            // the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Mac.MacApplication",
                typeof(PrineMex.Domain.Mac.MacApplication),
                baseEntityType,
                propertyCount: 12,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Each property is bound to its public or non-public instance property and to the
            // auto-property backing field. DeclaredOnly means both must be declared on
            // MacApplication itself, not inherited. The database fills Id on insert, and the Throw
            // save behavior makes any change to Id after saving fail. The sentinel 0 marks a new
            // entity's Id as unset.
            var idField = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            idField.AddAnnotation("Relational:Name", "Id");
            // An identity column means SQL Server assigns Id. For example, adding two entities
            // with Id 0 lets the database number them, and the tracked entities receive the
            // generated values after SaveChanges.
            idField.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Asset is a non-nullable int with sentinel 0. It holds the foreign key that
            // CreateForeignKey1 makes required and cascading.
            var asset = runtimeEntityType.AddProperty(
                "Asset",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Asset>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            asset.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BinaryReference is a nullable long in a bigint column. A null value leaves the
            // optional relationship from CreateForeignKey2 without a principal.
            var binaryReference = runtimeEntityType.AddProperty(
                "BinaryReference",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("BinaryReference", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<BinaryReference>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            binaryReference.AddAnnotation("Relational:ColumnType", "bigint");
            binaryReference.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 500 matches the varchar(500) column type. varchar stores non-Unicode text,
            // so the string length and the column size are kept in step here.
            var cat = runtimeEntityType.AddProperty(
                "Cat",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Cat", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Cat>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            cat.AddAnnotation("Relational:ColumnType", "varchar(500)");
            cat.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CurrentVersion is a nullable bool with no column-type annotation, so the SQL Server
            // provider's default mapping for bool applies.
            var currentVersion = runtimeEntityType.AddProperty(
                "CurrentVersion",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("CurrentVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<CurrentVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            currentVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var installedDateTime = runtimeEntityType.AddProperty(
                "InstalledDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("InstalledDateTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<InstalledDateTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The datetime column type has a narrower range and coarser precision than datetime2,
            // so stored values may be rounded when written.
            installedDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            installedDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other date properties, this one is non-nullable, and its sentinel is
            // default(DateTime) with Kind Unspecified. The datetime column keeps no DateTimeKind,
            // so values read back carry no UTC marker.
            var installedDateTimeUTC = runtimeEntityType.AddProperty(
                "InstalledDateTimeUTC",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("InstalledDateTimeUTC", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<InstalledDateTimeUTC>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            installedDateTimeUTC.AddAnnotation("Relational:ColumnType", "datetime");
            installedDateTimeUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Installer is mapped the same way as InstalledDateTime: a nullable DateTime in a
            // datetime column.
            var installer = runtimeEntityType.AddProperty(
                "Installer",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Installer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Installer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            installer.AddAnnotation("Relational:ColumnType", "datetime");
            installer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The length limit of 1000 is declared both as maxLength and in the varchar(1000)
            // column type.
            var publisher = runtimeEntityType.AddProperty(
                "Publisher",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Publisher", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Publisher>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            publisher.AddAnnotation("Relational:ColumnType", "varchar(1000)");
            publisher.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type is limited to 100 characters, in step with its varchar(100) column.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Type>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            type.AddAnnotation("Relational:ColumnType", "varchar(100)");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CatalogSoftware is a non-nullable int with sentinel 0. It is the required, cascading
            // foreign key to SoftwareUni set up in CreateForeignKey3, and its clashing name is why
            // that navigation is called CatalogSoftware1.
            var catalogSoftware = runtimeEntityType.AddProperty(
                "CatalogSoftware",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("CatalogSoftware", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<CatalogSoftware>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The column name is set explicitly to the same text as the property name.
            catalogSoftware.AddAnnotation("Relational:Name", "CatalogSoftware");
            catalogSoftware.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ComputerName is limited to 200 characters, in step with its varchar(200) column.
            var computerName = runtimeEntityType.AddProperty(
                "ComputerName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("ComputerName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<ComputerName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            computerName.AddAnnotation("Relational:ColumnType", "varchar(200)");
            computerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id becomes the primary key. The three principal lookups in
            // the foreign-key methods rely on the principals having the same kind of key on their
            // own Id.
            var key = runtimeEntityType.AddKey(
                new[] { idField });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three foreign-key columns gets its own non-unique, unnamed index. The
            // result is reassigned each time because only the registration matters.
            var index = runtimeEntityType.AddIndex(
                new[] { asset },
                name: null,
                unique: false);

            index = runtimeEntityType.AddIndex(
                new[] { binaryReference },
                name: null,
                unique: false);

            index = runtimeEntityType.AddIndex(
                new[] { catalogSoftware },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// This links Asset to the principal's Id key as a required, non-unique relationship with
        /// cascade delete: deleting the principal deletes its MacApplication rows. It expects
        /// Create to have run first so that FindProperty("Asset") finds the property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Asset") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation lives on the dependent MacApplication, typed as the Asset domain
            // class. No inverse navigation is added on the principal.
            var asset1 = declaringEntityType.AddNavigation("Asset1",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("Asset1", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<Asset1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Only the principal is passed here, so delete behavior, uniqueness and requiredness take
        /// AddForeignKey's defaults rather than the cascading, required settings of the other two
        /// relationships. This suits the nullable BinaryReference column.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BinaryReference") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType);

            // The AppBinaryReference navigation points to the Recognition CatalogSoftware type,
            // and the relationship has no inverse collection.
            var appBinaryReference = declaringEntityType.AddNavigation("AppBinaryReference",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Recognition.CatalogSoftware),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("AppBinaryReference", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<AppBinaryReference>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// This sets up the CatalogSoftware relationship as required with cascade delete. It is the
        /// only one of the three that gets navigations on both ends.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CatalogSoftware") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            var catalogSoftware1 = declaringEntityType.AddNavigation("CatalogSoftware1",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Softwares.SoftwareUni),
                propertyInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetProperty("CatalogSoftware1", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Mac.MacApplication).GetField("<CatalogSoftware1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection macApplication is added on SoftwareUni, typed as List of
            // MacApplication. It is bound to that class's own property and backing field, so it
            // must be declared directly on SoftwareUni.
            principalEntityType.AddNavigation("macApplication",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Mac.MacApplication>),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareUni).GetProperty("macApplication", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareUni).GetField("<macApplication>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Relational annotations map the entity to a plain table. CreateAnnotations is meant to be
        /// called on the entity type that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations record that the entity is not
            // mapped to any of them, leaving the dbo.MacApplications table as its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MacApplications");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // IsTemporal false means the table is not a SQL Server system-versioned temporal
            // table, so no period columns or history table are expected.
            runtimeEntityType.AddAnnotation("SqlServer:IsTemporal", false);
        }
    }
}
