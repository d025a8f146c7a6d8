/*
 * Describes how the Instance domain class maps to the SQL Server table dbo.instances in Entity
 * Framework Core's compiled runtime model. Create adds the entity type to the shared RuntimeModel,
 * registers its 42 scalar properties with their columns and types, makes RecId the primary key and
 * puts an index on each of the five foreign key columns. CreateForeignKey1 through
 * CreateForeignKey5 then link those columns to the RecId keys of the principal types and add the
 * navigations, and CreateSkipNavigation1 adds the many-to-many SecurityGroups collection through a
 * join entity. Create must run before those methods, because they find its properties by name.
 * CreateAnnotations supplies the table-level mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Runtime metadata for the instances table. Each AddProperty, AddKey and AddIndex call below
    /// has to stay in step with the counts passed to AddEntityType.
    /// </summary>
    [EntityFrameworkInternal]
    public class InstanceEntityType
    {
        /// <summary>
        /// Builds the entity type and its scalar properties, key and indexes. Foreign keys,
        /// navigations and the skip navigation are added afterwards by the CreateForeignKeyN and
        /// CreateSkipNavigation1 methods, because they need the principal entity types to exist
        /// first.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts size the internal collections. If a property, navigation, foreign key,
            // index or key is added or removed without updating the matching count, the two no
            // longer agree.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.Instance",
                typeof(global::PrineMex.Domain.AWS.EC2.Instance),
                baseEntityType,
                propertyCount: 42,
                navigationCount: 8,
                skipNavigationCount: 1,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // Surrogate key stored in column "id". Sentinel 0 means a RecId of 0 is treated as
            // unset, so the database identity supplies the value on insert. Throw means that
            // changing RecId after the row is saved raises an error instead of issuing an update.
            var RecId = runtimeEntityType.AddProperty(
                "RecId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("RecId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<RecId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column is "id" while the property is RecId. SQL written by hand must use the
            // column name, but the foreign key and skip navigation methods find the key by the
            // property name "RecId", so renaming the property breaks those lookups and renaming
            // the column does not.
            RecId.AddAnnotation("Relational:ColumnName", "id");
            // IdentityColumn leaves value generation to SQL Server. Inserts must not supply RecId.
            RecId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable foreign key to Ami. Null means the instance has no image link.
            var AmiRecId = runtimeEntityType.AddProperty(
                "AmiRecId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("AmiRecId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<AmiRecId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // The column name is lower case here, while most columns in this table keep the
            // property's casing. CreateForeignKey1 finds this property by the name "AmiRecId", not
            // by its column.
            AmiRecId.AddAnnotation("Relational:ColumnName", "amirecid");
            // None means neither an identity column nor a sequence fills this value. Whatever
            // AmiRecId holds when SaveChanges runs, null included, is written as it is.
            AmiRecId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of at most 50 characters. Like every property here, EF writes the
            // auto-property's backing field directly only while it builds an entity from a query
            // result, and uses the property getter and setter at other times. The BindingFlags
            // include DeclaredOnly, so the property and its field must be declared on Instance
            // itself, not inherited from a base class.
            var Architecture = runtimeEntityType.AddProperty(
                "Architecture",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Architecture", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Architecture>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            Architecture.AddAnnotation("Relational:ColumnName", "Architecture");
            // The column type is set explicitly. Without it the SQL Server provider would derive
            // nvarchar(50) from maxLength. VARCHAR is the non-Unicode type, so characters outside
            // the collation's code page are not stored as written.
            Architecture.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            // An insert sends the property's current value, null included, and the database
            // computes nothing for this column.
            Architecture.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable foreign key to Asset. With sentinel 0, an AssetId of 0 counts as not
            // set.
            var AssetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("AssetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<AssetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: 0);
            // This is the column that CreateForeignKey2 ties to Asset.RecId with cascade delete
            // and required set to true.
            AssetId.AddAnnotation("Relational:ColumnName", "AssetId");
            // The value is set by the application, or by EF from the RecId of the Asset placed in
            // the Asset navigation when both entities are tracked. No store-side generation
            // applies.
            AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character text with no part in any relationship in this model.
            var AvailabilityZone = runtimeEntityType.AddProperty(
                "AvailabilityZone",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("AvailabilityZone", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<AvailabilityZone>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            AvailabilityZone.AddAnnotation("Relational:ColumnName", "AvailabilityZone");
            // Declared length and column length agree at 50, so a 51-character value is rejected
            // by SQL Server with a truncation error when it is saved, not earlier by EF.
            AvailabilityZone.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            AvailabilityZone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable foreign key to the Container principal, with the column in lower case.
            var AwsRecId = runtimeEntityType.AddProperty(
                "AwsRecId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("AwsRecId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<AwsRecId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: 0);
            // The column is stored as "awsrecid". CreateForeignKey3 finds the property by its name
            // "AwsRecId", so only a rename of the property, not of the column, affects that
            // lookup.
            AwsRecId.AddAnnotation("Relational:ColumnName", "awsrecid");
            // The key is required and non-nullable, so each saved instance carries one principal
            // RecId in this column. That value comes from the application or from EF's key fixup,
            // never from the database.
            AwsRecId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to AwsSubnet.
            var CurrentSpacekey = runtimeEntityType.AddProperty(
                "CurrentSpacekey",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("CurrentSpacekey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<CurrentSpacekey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // The column name is lower case. CreateForeignKey4 references this property by the
            // exact name "CurrentSpacekey".
            CurrentSpacekey.AddAnnotation("Relational:ColumnName", "currentspacekey");
            // Null is a valid stored value and leaves the instance without a subnet row. The
            // database never fills it in.
            CurrentSpacekey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // There is no column type annotation, so the provider maps int? to its default int
            // type. Null means no count has been stored.
            var CoreCount = runtimeEntityType.AddProperty(
                "CoreCount",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("CoreCount", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<CoreCount>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            CoreCount.AddAnnotation("Relational:ColumnName", "CoreCount");
            // CoreCount is plain data. Nothing in this model ties it to TotalThreadCount or checks
            // its range.
            CoreCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of up to 50 characters. Nothing in the model enforces uniqueness for
            // it.
            var ClientToken = runtimeEntityType.AddProperty(
                "ClientToken",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("ClientToken", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<ClientToken>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            ClientToken.AddAnnotation("Relational:ColumnName", "ClientToken");
            // Same VARCHAR(50) storage as the other short text columns here, with declared and
            // stored length both 50.
            ClientToken.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            ClientToken.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tri-state flag. Null is stored as NULL, distinct from false.
            var Credits = runtimeEntityType.AddProperty(
                "Credits",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Credits", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Credits>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // With no column type annotation, bool? maps to the provider's default nullable bit
            // column. Reads return true, false or null.
            Credits.AddAnnotation("Relational:ColumnName", "Credits");
            Credits.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kept as text alongside the Credits flag. The model places no rule linking the two
            // values.
            var CreditSpecification = runtimeEntityType.AddProperty(
                "CreditSpecification",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("CreditSpecification", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<CreditSpecification>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            CreditSpecification.AddAnnotation("Relational:ColumnName", "CreditSpecification");
            // maxLength and the column type agree at 50 characters for this property.
            CreditSpecification.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            CreditSpecification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EnhancedNetworking is stored as free text rather than as a flag, limited to 50
            // characters.
            var EnhancedNetworking = runtimeEntityType.AddProperty(
                "EnhancedNetworking",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("EnhancedNetworking", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<EnhancedNetworking>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            EnhancedNetworking.AddAnnotation("Relational:ColumnName", "EnhancedNetworking");
            // This annotation is what makes the stored type VARCHAR(50). Removing it would change
            // the schema to the provider's derived nvarchar(50).
            EnhancedNetworking.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            EnhancedNetworking.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int used as the foreign key to Host, not as a computed hash.
            var CloudHash = runtimeEntityType.AddProperty(
                "CloudHash",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("CloudHash", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<CloudHash>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // The column is stored as "cloudhash". CreateForeignKey5 finds the property by the
            // name "CloudHash" and links it to Host.RecId.
            CloudHash.AddAnnotation("Relational:ColumnName", "cloudhash");
            // Null is allowed and means no Host row is linked. EF writes the value as it finds it
            // on the entity.
            CloudHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // HibernationOptions is optional text of at most 50 characters.
            var HibernationOptions = runtimeEntityType.AddProperty(
                "HibernationOptions",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("HibernationOptions", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<HibernationOptions>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            HibernationOptions.AddAnnotation("Relational:ColumnName", "HibernationOptions");
            // Stored as non-Unicode VARCHAR(50), the same as the other short text columns.
            HibernationOptions.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            HibernationOptions.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable flag is given, so Hostname is required. InstanceType, Platform,
            // Powerstatus and RootDeviceType are required in the same way.
            var Hostname = runtimeEntityType.AddProperty(
                "Hostname",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Hostname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Hostname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            // The property is not marked nullable, so the schema built from this model makes the
            // column NOT NULL. A save with a null Hostname fails at the database, not in EF.
            Hostname.AddAnnotation("Relational:ColumnName", "Hostname");
            Hostname.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            Hostname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InstanceType is required: it has no nullable flag, so a null value fails the
            // column's NOT NULL rule when saved.
            var InstanceType = runtimeEntityType.AddProperty(
                "InstanceType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("InstanceType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<InstanceType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            InstanceType.AddAnnotation("Relational:ColumnName", "InstanceType");
            // VARCHAR(50) with a declared maxLength of 50, so both limits agree for this required
            // column.
            InstanceType.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            InstanceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The declared maximum length and the column type differ here. The column type given
            // in the annotation is what appears in the database schema.
            var CurrentFamily = runtimeEntityType.AddProperty(
                "CurrentFamily",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("CurrentFamily", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<CurrentFamily>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            // The column name is lower case, unlike the property name CurrentFamily.
            CurrentFamily.AddAnnotation("Relational:ColumnName", "currentfamily");
            CurrentFamily.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            CurrentFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InstanceLifeCycle is optional text limited to 50 characters.
            var InstanceLifeCycle = runtimeEntityType.AddProperty(
                "InstanceLifeCycle",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("InstanceLifeCycle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<InstanceLifeCycle>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            InstanceLifeCycle.AddAnnotation("Relational:ColumnName", "InstanceLifeCycle");
            InstanceLifeCycle.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            InstanceLifeCycle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LicenseProducts is held in one 50-character string column. The model has no related
            // table for it.
            var LicenseProducts = runtimeEntityType.AddProperty(
                "LicenseProducts",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("LicenseProducts", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<LicenseProducts>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            LicenseProducts.AddAnnotation("Relational:ColumnName", "LicenseProducts");
            LicenseProducts.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            LicenseProducts.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OperatingSystemFamily is optional text of up to 50 characters.
            var OperatingSystemFamily = runtimeEntityType.AddProperty(
                "OperatingSystemFamily",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("OperatingSystemFamily", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<OperatingSystemFamily>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            OperatingSystemFamily.AddAnnotation("Relational:ColumnName", "OperatingSystemFamily");
            OperatingSystemFamily.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            OperatingSystemFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OperatingSystem is optional text. Its stored column type is set by the annotation
            // below.
            var OperatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("OperatingSystem", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<OperatingSystem>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            OperatingSystem.AddAnnotation("Relational:ColumnName", "OperatingSystem");
            OperatingSystem.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            OperatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastModified is not nullable, and its sentinel is default(DateTime). SQL Server's
            // datetime type cannot store dates before 1753, so an instance saved with this
            // property left at its default is rejected by the database.
            var LastModified = runtimeEntityType.AddProperty(
                "LastModified",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("LastModified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<LastModified>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Column name matches the property. The existing note above explains the default-value
            // rule for this required DateTime.
            LastModified.AddAnnotation("Relational:ColumnName", "LastModified");
            // "datetime" replaces the provider's default datetime2 for DateTime properties, which
            // narrows both the range and the precision that can be stored.
            LastModified.AddAnnotation("Relational:ColumnType", "datetime");
            // EF does not stamp this value on save. Whatever LastModified holds is written as it
            // is.
            LastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also stored as datetime, which holds about 3 ms precision. A value read back can
            // differ slightly from the one written.
            var LastModifiedUtc = runtimeEntityType.AddProperty(
                "LastModifiedUtc",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("LastModifiedUtc", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<LastModifiedUtc>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // Nullable, so a null leaves the column NULL. EF does not derive it from LastModified;
            // the two properties are independent.
            LastModifiedUtc.AddAnnotation("Relational:ColumnName", "LastModifiedUtc");
            // Values read back from this datetime column come with DateTimeKind.Unspecified, so
            // the type does not carry the Utc in the property's name.
            LastModifiedUtc.AddAnnotation("Relational:ColumnType", "datetime");
            LastModifiedUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OwnerId is optional text of up to 50 characters and is not a foreign key in this
            // model.
            var OwnerId = runtimeEntityType.AddProperty(
                "OwnerId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("OwnerId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<OwnerId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            OwnerId.AddAnnotation("Relational:ColumnName", "OwnerId");
            OwnerId.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            OwnerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OperatingSystemGeneration is optional text. Its stored type comes from the
            // ColumnType annotation below.
            var OperatingSystemGeneration = runtimeEntityType.AddProperty(
                "OperatingSystemGeneration",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("OperatingSystemGeneration", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<OperatingSystemGeneration>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            OperatingSystemGeneration.AddAnnotation("Relational:ColumnName", "OperatingSystemGeneration");
            OperatingSystemGeneration.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            OperatingSystemGeneration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Platform is required: no nullable flag is given, so the column is NOT NULL and null
            // values fail on save.
            var Platform = runtimeEntityType.AddProperty(
                "Platform",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Platform", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Platform>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            Platform.AddAnnotation("Relational:ColumnName", "Platform");
            Platform.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            Platform.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PlacementGroup is optional text and is stored in the lower-case column
            // placementgroup.
            var PlacementGroup = runtimeEntityType.AddProperty(
                "PlacementGroup",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PlacementGroup", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PlacementGroup>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            PlacementGroup.AddAnnotation("Relational:ColumnName", "placementgroup");
            PlacementGroup.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PlacementGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PrivateDnsName is optional text limited to 50 characters by both maxLength and the
            // column type.
            var PrivateDnsName = runtimeEntityType.AddProperty(
                "PrivateDnsName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PrivateDnsName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PrivateDnsName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            PrivateDnsName.AddAnnotation("Relational:ColumnName", "PrivateDnsName");
            PrivateDnsName.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PrivateDnsName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PlatformDetails is optional text stored in the lower-case column platformdetails.
            var PlatformDetails = runtimeEntityType.AddProperty(
                "PlatformDetails",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PlatformDetails", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PlatformDetails>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            PlatformDetails.AddAnnotation("Relational:ColumnName", "platformdetails");
            PlatformDetails.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PlatformDetails.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The "Id" property is not the key. It maps to column "instanceid", is nullable and is
            // not unique in this model. The key is RecId, which maps to column "id".
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            Id.AddAnnotation("Relational:ColumnName", "instanceid");
            Id.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The address is kept as text of up to 50 characters. Nothing in the model checks its
            // format.
            var PrivateIp = runtimeEntityType.AddProperty(
                "PrivateIp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PrivateIp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PrivateIp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            PrivateIp.AddAnnotation("Relational:ColumnName", "PrivateIp");
            PrivateIp.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PrivateIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Powerstatus is required, so the column is NOT NULL and every saved instance must
            // carry a status string.
            var Powerstatus = runtimeEntityType.AddProperty(
                "Powerstatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Powerstatus", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Powerstatus>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            Powerstatus.AddAnnotation("Relational:ColumnName", "Powerstatus");
            Powerstatus.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            Powerstatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RootDeviceType is required in the same way as Hostname and Platform.
            var RootDeviceType = runtimeEntityType.AddProperty(
                "RootDeviceType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("RootDeviceType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<RootDeviceType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            RootDeviceType.AddAnnotation("Relational:ColumnName", "RootDeviceType");
            RootDeviceType.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            RootDeviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PublicDnsName is optional text of up to 50 characters.
            var PublicDnsName = runtimeEntityType.AddProperty(
                "PublicDnsName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PublicDnsName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PublicDnsName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            PublicDnsName.AddAnnotation("Relational:ColumnName", "PublicDnsName");
            PublicDnsName.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PublicDnsName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PublicIp is optional text. As with PrivateIp, its format is not checked by the
            // model.
            var PublicIp = runtimeEntityType.AddProperty(
                "PublicIp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("PublicIp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<PublicIp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            PublicIp.AddAnnotation("Relational:ColumnName", "PublicIp");
            PublicIp.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            PublicIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tri-state flag. Null means no value has been recorded.
            var Locked = runtimeEntityType.AddProperty(
                "Locked",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Locked", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Locked>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            // No column type is given, so the provider's default nullable bit column stores true,
            // false or null.
            Locked.AddAnnotation("Relational:ColumnName", "Locked");
            Locked.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RequesterId is optional text of up to 50 characters, with no relationship attached
            // to it.
            var RequesterId = runtimeEntityType.AddProperty(
                "RequesterId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("RequesterId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<RequesterId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            RequesterId.AddAnnotation("Relational:ColumnName", "RequesterId");
            RequesterId.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            RequesterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReservationId is stored as text and is not linked to any other entity in this model.
            var ReservationId = runtimeEntityType.AddProperty(
                "ReservationId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("ReservationId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<ReservationId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            ReservationId.AddAnnotation("Relational:ColumnName", "ReservationId");
            ReservationId.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            ReservationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The declared maximum length and the column type differ here. The column type given
            // in the annotation is what appears in the database schema.
            var Serial = runtimeEntityType.AddProperty(
                "Serial",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Serial", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Serial>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 500);
            // The column name matches the property name Serial.
            Serial.AddAnnotation("Relational:ColumnName", "Serial");
            Serial.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            Serial.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReferenceId is optional text. No relationship in this model uses it.
            var ReferenceId = runtimeEntityType.AddProperty(
                "ReferenceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("ReferenceId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<ReferenceId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 255);
            ReferenceId.AddAnnotation("Relational:ColumnName", "ReferenceId");
            ReferenceId.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            ReferenceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TotalThreadCount is a nullable int with the provider's default type, separate from
            // CoreCount.
            var TotalThreadCount = runtimeEntityType.AddProperty(
                "TotalThreadCount",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("TotalThreadCount", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<TotalThreadCount>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            TotalThreadCount.AddAnnotation("Relational:ColumnName", "TotalThreadCount");
            TotalThreadCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VirtualizationPlatform is optional text of up to 50 characters.
            var VirtualizationPlatform = runtimeEntityType.AddProperty(
                "VirtualizationPlatform",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("VirtualizationPlatform", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<VirtualizationPlatform>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            VirtualizationPlatform.AddAnnotation("Relational:ColumnName", "VirtualizationPlatform");
            VirtualizationPlatform.AddAnnotation("Relational:ColumnType", "VARCHAR(50)");
            // VirtualizationPlatform is the forty-second property registered, which brings the
            // total to the propertyCount passed to AddEntityType.
            VirtualizationPlatform.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key on RecId. The foreign keys and the skip navigation all
            // look it up by the property name "RecId".
            var key = runtimeEntityType.AddKey(
                new[] { RecId });
            // The change tracker identifies instances by this key. Two tracked Instance objects
            // with the same RecId other than 0 cannot both be tracked. New instances whose RecId
            // is still 0 get temporary values until the identity column supplies the real one.
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes on each foreign key column, one per CreateForeignKeyN method. The variable
            // names reflect that pairing; these are indexes, not foreign keys.
            var foreignKey1 = runtimeEntityType.AddIndex(
                new[] { AmiRecId });

            // The index on AssetId lets lookups and joins on an Asset's instances use an index
            // instead of a table scan.
            var foreignKey2 = runtimeEntityType.AddIndex(
                new[] { AssetId });

            // Unnamed, like the other four indexes, so its name in the database comes from EF's
            // naming convention.
            var foreignKey3 = runtimeEntityType.AddIndex(
                new[] { AwsRecId });

            // The index on CurrentSpacekey. Its column is nullable, and rows with NULL are indexed
            // as well.
            var foreignKey4 = runtimeEntityType.AddIndex(
                new[] { CurrentSpacekey });

            // The index on CloudHash is the fifth unnamed index, which matches unnamedIndexCount.
            var foreignKey5 = runtimeEntityType.AddIndex(
                new[] { CloudHash });

            // The returned entity type is the one the CreateForeignKeyN methods expect as
            // declaringEntityType and the one CreateAnnotations takes.
            return runtimeEntityType;
        }

        /// <summary>
        /// Both Instance and Ami must already be built, because the "AmiRecId" property and Ami's
        /// key on "RecId" are found by name here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional link to Ami through AmiRecId. ClientSetNull: when an Ami that is tracked is
            // deleted, EF sets AmiRecId to null on the tracked instances. The database is not
            // asked to cascade, so rows that are not tracked keep their value.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AmiRecId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // This is the dependent-side reference: Instance.Ami holds the one Ami that AmiRecId
            // points to. When both are tracked, EF keeps the reference and the key value in step.
            declaringEntityType.AddNavigation("Ami",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AWS.EC2.Ami),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Ami", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Ami>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The same relationship is also reachable from the principal as Ami.Instances, a List
            // of the instances that reference it.
            principalEntityType.AddNavigation("Instances",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AWS.EC2.Instance>),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Ami).GetProperty("Instances", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Ami).GetField("<Instances>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Both navigations are already attached to the returned foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// The principal type passed in must have a key on its RecId property, because FindKey
        /// looks that key up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required link to Asset. Cascade means deleting an Asset also deletes its instances.
            // AssetId is a non-nullable int, so every instance must reference an asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Only the dependent side has a navigation. Asset has no collection of instances in
            // this model.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Asset>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The returned relationship has only the Instance.Asset navigation attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// principalEntityType is expected to be the Container type, whose Instances property is
        /// read below.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required link through AwsRecId. Cascade removes an instance when its principal row
            // is deleted. The navigation exists only on the principal, as Container.Instances;
            // Instance has no property pointing back.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AwsRecId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Container.Instances lists the instances that reference a Container row. Instance
            // itself has no reference back.
            principalEntityType.AddNavigation("Instances",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AWS.EC2.Instance>),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Container).GetProperty("Instances", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Container).GetField("<Instances>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The returned relationship carries only the principal-side navigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Needs the AwsSubnet type with a key on RecId and the "CurrentSpacekey" property created
        /// in Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional link to AwsSubnet through CurrentSpacekey. Like the Ami link, it uses
            // ClientSetNull, so only tracked dependents are set to null when the principal is
            // deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CurrentSpacekey") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Only AwsSubnet has a navigation for this link. Instance reaches its subnet through
            // the CurrentSpacekey value alone.
            principalEntityType.AddNavigation("Instances",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AWS.EC2.Instance>),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsSubnet).GetProperty("Instances", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsSubnet).GetField("<Instances>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Returned with AwsSubnet.Instances as its only navigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Needs the Host type with a key on RecId and the "CloudHash" property created in Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional link to Host through CloudHash, despite the column name. Deleting a Host
            // sets CloudHash to null on tracked instances only.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CloudHash") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RecId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Instance.Host is the dependent-side reference for this link. It is null whenever
            // CloudHash is null.
            declaringEntityType.AddNavigation("Host",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AWS.EC2.Host),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("Host", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<Host>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Host.Instances lists the instances linked to a Host, so this relationship can be
            // navigated from both ends.
            principalEntityType.AddNavigation("Instances",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AWS.EC2.Instance>),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Host).GetProperty("Instances", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Host).GetField("<Instances>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // Both Host navigations are attached to the returned foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Takes Instance as the declaring type, SecurityGroup as the target and the join entity.
        /// The join's foreign key on its "id" property must already exist, because it is only
        /// looked up here, not created.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(
            RuntimeEntityType declaringEntityType,
            RuntimeEntityType targetEntityType,
            RuntimeEntityType joinEntityType)
        {
            // Many-to-many link to SecurityGroup through a join entity. The join's "id" column
            // references Instance.RecId. The target's side of the link is defined on the other
            // entity type.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "SecurityGroups",
                targetEntityType,
                joinEntityType.FindForeignKey(
                    new[] { joinEntityType.FindProperty("id") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("RecId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AWS.EC2.SecurityGroup>),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetProperty("SecurityGroups", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.Instance).GetField("<SecurityGroups>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            // The two sides can be linked only once both exist. If SecurityGroup's "Instances"
            // skip navigation has not been built yet, it is null here, and the link is left for
            // the side built later to set up.
            var inverse = targetEntityType.FindSkipNavigation("Instances");
            // The null check lets either entity's skip navigation be built first. Only the second
            // call links the pair.
            if (inverse != null)
            {
                // Setting Inverse on both sides makes adding a SecurityGroup to
                // Instance.SecurityGroups and adding the instance to SecurityGroup.Instances
                // describe the same join row.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            // Returned whether or not an inverse was found yet.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Table-level mapping, applied after the entity type has been created.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations together with the table name below map
            // the entity to the table dbo.instances. It is not mapped to a view, function or raw
            // query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the lower-case table name below, this makes generated SQL address the
            // table as [dbo].[instances].
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "instances");
            // A null view name means queries read from the table itself, not from a view over it.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core does not use an OUTPUT clause to read back generated
            // values such as the identity RecId when it saves to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
