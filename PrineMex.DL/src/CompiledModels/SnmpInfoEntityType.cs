/*
 * Builds the runtime Entity Framework Core metadata that maps the SnmpInfo domain class to the
 * dbo.SnmpInfo table, so the model does not have to be built from conventions at startup. Create
 * registers the entity type with all 19 scalar properties, their column types and lengths, the
 * identity primary key and a non-unique index on AssetID. CreateForeignKey1 then links AssetID to
 * the principal type's AssetID key and adds the SnmpInfos collection navigation on Asset.
 * CreateAnnotations adds the table and schema mapping. Create must run first, because the other
 * two methods look up the properties it adds by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal surface; the runtime model calls its
    /// static methods, and application code is not expected to.
    /// </summary>
    [EntityFrameworkInternal]
    public class SnmpInfoEntityType
    {
        /// <summary>
        /// Takes the model that is being assembled and an optional base type; passing null
        /// registers SnmpInfo as a root type with no inherited properties.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts (19 properties, 1 foreign key, 1 unnamed index, 1 key) size the
            // entity type's internal storage and must match what is added below and in
            // CreateForeignKey1; adding or removing a property means updating propertyCount too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SnmpInfo",
                typeof(global::PrineMex.Domain.SnmpInfo),
                baseEntityType,
                propertyCount: 19,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each lookup uses DeclaredOnly, so it finds only members declared directly on
            // SnmpInfo; if a property moves to a base class, GetProperty returns null. The field
            // name is the C# compiler's backing-field name for an auto-property, so turning
            // SnmpInfoID into a property with an explicit field changes what GetField finds.
            // PreferField makes EF read and write the backing field instead of calling the
            // accessors.
            var snmpInfoIdId = runtimeEntityType.AddProperty(
                "SnmpInfoID",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("SnmpInfoID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<SnmpInfoID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Pins the column to SQL Server bigint, which matches the 64-bit long CLR type.
            snmpInfoIdId.AddAnnotation("Relational:ColumnType", "bigint");
            // With the IdentityColumn strategy and ValueGenerated.OnAdd, SQL Server assigns the
            // key on insert. The sentinel 0L means a new entity whose key is still 0 gets a
            // database value. Because afterSaveBehavior is Throw, changing the key of an entity
            // that is already saved throws when SaveChanges runs.
            snmpInfoIdId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetID is a non-nullable int with sentinel 0, and it is the foreign key column that
            // CreateForeignKey1 finds by this name. It has no value generation, so the caller must
            // set it to an existing asset before saving.
            var assetId = runtimeEntityType.AddProperty(
                "AssetID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("AssetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<AssetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None turns off SQL Server value generation for this column; the same annotation
            // appears on every non-key property below.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // String properties declare both a maxLength and a Relational:ColumnType. Together
            // they give SQL Server varchar(50); EF uses the length when it sizes parameters and,
            // where it validates, for values longer than 50 characters.
            var analog1 = runtimeEntityType.AddProperty(
                "Analog1",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Analog1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Analog1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // varchar is non-Unicode, so characters outside the column's code page may not
            // round-trip; only Contact below uses nvarchar.
            analog1.AddAnnotation("Relational:ColumnType", "varchar");
            analog1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no explicit column type, so it takes the provider default int
            // column and null stays a valid stored value.
            var assetEnablediosnmp = runtimeEntityType.AddProperty(
                "AssetEnablediosnmp",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("AssetEnablediosnmp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<AssetEnablediosnmp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            assetEnablediosnmp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Community and CommunityReadOnly share the same mapping: nullable varchar with a
            // 255-character limit.
            var community = runtimeEntityType.AddProperty(
                "Community",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Community", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Community>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            community.AddAnnotation("Relational:ColumnType", "varchar");
            community.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var communityReadOnly = runtimeEntityType.AddProperty(
                "CommunityReadOnly",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("CommunityReadOnly", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<CommunityReadOnly>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            communityReadOnly.AddAnnotation("Relational:ColumnType", "varchar");
            communityReadOnly.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int count column with the default int mapping and no length or precision
            // facets.
            var conscnt = runtimeEntityType.AddProperty(
                "Conscnt",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Conscnt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Conscnt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            conscnt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Contact is capped at 100 characters and, unlike the other strings, is stored as
            // nvarchar.
            var contact = runtimeEntityType.AddProperty(
                "Contact",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Contact", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Contact>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // nvarchar stores Unicode text; changing it to varchar would make this mapping
            // disagree with an existing nvarchar column.
            contact.AddAnnotation("Relational:ColumnType", "nvarchar");
            contact.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description uses the same 50-character varchar mapping as Analog1 and Snmphost.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            description.AddAnnotation("Relational:ColumnType", "varchar");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Enablejacks is kept as a string of up to 100 characters, not a numeric or boolean
            // type.
            var enablejacks = runtimeEntityType.AddProperty(
                "Enablejacks",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Enablejacks", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Enablejacks>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            enablejacks.AddAnnotation("Relational:ColumnType", "varchar");
            enablejacks.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ErrorTime, PacketsDone and Retention are nullable decimals with precision 18 and
            // scale 0. The columns hold whole numbers of up to 18 digits and have no fractional
            // part.
            var errorTime = runtimeEntityType.AddProperty(
                "ErrorTime",
                typeof(decimal?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("ErrorTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<ErrorTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            // The explicit decimal(18,0) column type must agree with the precision and scale
            // facets given just above.
            errorTime.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            errorTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ipaddress is stored as free text of up to 255 characters; the mapping does not check
            // its format.
            var ipaddress = runtimeEntityType.AddProperty(
                "Ipaddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Ipaddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Ipaddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            ipaddress.AddAnnotation("Relational:ColumnType", "varchar");
            ipaddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with the default int column, mapped like Conscnt and
            // AssetEnablediosnmp.
            var isconnective = runtimeEntityType.AddProperty(
                "Isconnective",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Isconnective", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Isconnective>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            isconnective.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same decimal(18,0) mapping as ErrorTime.
            var packetsDone = runtimeEntityType.AddProperty(
                "PacketsDone",
                typeof(decimal?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("PacketsDone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<PacketsDone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            packetsDone.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            packetsDone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same decimal(18,0) mapping as ErrorTime and PacketsDone.
            var retention = runtimeEntityType.AddProperty(
                "Retention",
                typeof(decimal?),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Retention", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Retention>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            retention.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            retention.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanDate is marked ValueGenerated.OnAddOrUpdate, and both save behaviors are Ignore.
            // EF leaves the column out of INSERT and UPDATE statements, so a value set in code is
            // never written and the database supplies it. The sentinel is DateTime's default value
            // (year 1, month 1, day 1), which marks the property as unset.
            var scanDate = runtimeEntityType.AddProperty(
                "ScanDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("ScanDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<ScanDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The SQL datetime type has a smaller range and coarser precision than the .NET
            // DateTime, so values read back are shaped by the column type.
            scanDate.AddAnnotation("Relational:ColumnType", "datetime");
            scanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Snmphost is a nullable varchar of up to 50 characters.
            var snmphost = runtimeEntityType.AddProperty(
                "Snmphost",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Snmphost", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Snmphost>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            snmphost.AddAnnotation("Relational:ColumnType", "varchar");
            snmphost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SupportContact is the only bool property. It is non-nullable with sentinel false, so
            // false is both the CLR default and the value EF treats as unset.
            var supportContact = runtimeEntityType.AddProperty(
                "SupportContact",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("SupportContact", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<SupportContact>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            // No column type is set here, so the provider default mapping for bool applies.
            supportContact.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Syscontact has the largest limit in the type, 2048 characters, still as non-Unicode
            // varchar.
            var syscontact = runtimeEntityType.AddProperty(
                "Syscontact",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetProperty("Syscontact", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpInfo).GetField("<Syscontact>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 2048);
            syscontact.AddAnnotation("Relational:ColumnType", "varchar");
            syscontact.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key over SnmpInfoID is the entity type's only key, which matches
            // keyCount: 1.
            var key = runtimeEntityType.AddKey(
                new[] { snmpInfoIdId });
            // The key must be added before it can be set as primary; SetPrimaryKey uses the key
            // object returned by AddKey.
            runtimeEntityType.SetPrimaryKey(key);
            // A non-unique, unnamed index on AssetID allows many SnmpInfo rows per asset and
            // supports lookups through the foreign key. It is the one index counted in
            // unnamedIndexCount.
            runtimeEntityType.AddIndex(
                new[] { assetId },
                name: null,
                unique: false);

            // Returns the entity type so that the caller can pass it to CreateForeignKey1 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Needs both entity types already registered. declaringEntityType must be the SnmpInfo
        /// type returned by Create, and principalEntityType must be the type that has an AssetID
        /// key and an Asset CLR class with a SnmpInfos property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Points the dependent AssetID property at the principal key made of the principal's
            // AssetID property. If either FindProperty or FindKey finds nothing, the lookup gives
            // null instead of the expected member. Because the relationship is required, every
            // SnmpInfo needs an asset. With Cascade, deleting an Asset deletes its SnmpInfo rows,
            // both for entities EF is tracking and for the database foreign key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the collection navigation only on the principal side (onDependent: false);
            // SnmpInfo gets no reference navigation back to Asset. The navigation is typed as List
            // of SnmpInfo and is reached through the backing field of Asset.SnmpInfos.
            principalEntityType.AddNavigation("SnmpInfos",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.SnmpInfo>),
                propertyInfo: typeof(global::PrineMex.Domain.Asset).GetProperty("SnmpInfos", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Asset).GetField("<SnmpInfos>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the foreign key so the caller can keep it with the rest of the runtime
            // model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Run after Create; these annotations set how the entity type is mapped to the store.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema entries mean the type maps
            // to none of these, only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and TableName together map the type to dbo.SnmpInfo; renaming either changes
            // every SQL statement EF builds for this type.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SnmpInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Sets the TestStoreName annotation on the entity type to false.
            runtimeEntityType.AddAnnotation("TestStoreName", false);
        }
    }
}
