/*
 * Builds the Entity Framework Core runtime metadata for the LinuxOpticalDrive entity: its nine
 * scalar properties, primary key, index, its required link to an Asset, and table-level
 * annotations. Create registers the entity type and its scalar members. CreateForeignKey1 adds the
 * foreign key and the Asset navigation, and it can only run after the Asset entity's key on Id
 * exists. CreateAnnotations attaches table-level settings such as the collation. The counts
 * declared in Create cover members added by both Create and CreateForeignKey1, so both must run
 * for the entity type to be complete.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static factory methods with no state of their own; every result is stored in the
    /// RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxOpticalDriveEntityType
    {
        /// <summary>
        /// Adds the entity type to the model along with its properties, primary key and index, and
        /// returns it so the foreign key and annotations can be attached later.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts must match what is added: 9 properties and 1 key and index here,
            // and 1 navigation and 1 foreign key in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxOpticalDrive",
                typeof(PrineMex.Domain.Linux.LinuxOpticalDrive),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Values are read and written through the private field _linuxOpticalDriveID, not the
            // property setter, so the field name must match the domain class.
            var linuxOpticalDriveID = runtimeEntityType.AddProperty(
                "LinuxOpticalDriveID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("LinuxOpticalDriveID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_linuxOpticalDriveID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            linuxOpticalDriveID.AddAnnotation("Relational:ColumnName", "LinuxOpticalDriveID");
            // Identity column: SQL Server produces the value, which matches ValueGenerated.OnAdd
            // above.
            linuxOpticalDriveID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No column-name annotation is added for AssetId, unlike the other properties.
            var assetID = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("AssetId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("<AssetId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None means no database-side generation; the value comes from the linked Asset
            // through the foreign key.
            assetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 20 characters; the limit is part of the column metadata.
            var deviceID = runtimeEntityType.AddProperty(
                "DeviceID",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("DeviceID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_deviceID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            deviceID.AddAnnotation("Relational:ColumnName", "DeviceID");
            deviceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local is named modelProperty because the parameter name model is already taken.
            var modelProperty = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("Model", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_model", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // The Model property is stored in a column named Manufacturer, so SQL that touches
            // this table must use that name.
            modelProperty.AddAnnotation("Relational:ColumnName", "Manufacturer");
            modelProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime is non-nullable, so default(DateTime) is the sentinel that marks an unset
            // value.
            var dateModified = runtimeEntityType.AddProperty(
                "DateModified",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("DateModified", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_dateModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateModified.AddAnnotation("Relational:ColumnName", "DateModified");
            dateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OticalDriveLetter and OticalDriveType below use the same spelling in the property,
            // field and column names; a rename must change all three together.
            var oticalDriveLetter = runtimeEntityType.AddProperty(
                "OticalDriveLetter",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("OticalDriveLetter", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_oticalDriveLetter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            oticalDriveLetter.AddAnnotation("Relational:ColumnName", "OticalDriveLetter");
            oticalDriveLetter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var oticalDriveType = runtimeEntityType.AddProperty(
                "OticalDriveType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("OticalDriveType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_oticalDriveType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            oticalDriveType.AddAnnotation("Relational:ColumnName", "OticalDriveType");
            oticalDriveType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var productName = runtimeEntityType.AddProperty(
                "ProductName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("ProductName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("_productName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            productName.AddAnnotation("Relational:ColumnName", "ProductName");
            productName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Vendor uses an auto-property backing field, as AssetId does.
            var vendor = runtimeEntityType.AddProperty(
                "Vendor",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("Vendor", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("<Vendor>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            vendor.AddAnnotation("Relational:ColumnName", "Vendor");
            vendor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column primary key on LinuxOpticalDriveID; AddKey creates it and
            // SetPrimaryKey promotes it.
            var key = runtimeEntityType.AddKey(new[] { linuxOpticalDriveID });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique, so many optical drive rows may share one AssetId; the index serves
            // lookups of the drives that belong to an asset.
            var index = runtimeEntityType.AddIndex(new[] { assetID }, unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetId to the principal's key on Id and adds the Asset navigation; the
        /// principal's Id key must already exist for FindKey to succeed.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required set: AssetId must reference an existing Asset, and deleting
            // that Asset deletes its optical drive rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent is true, so the navigation sits on LinuxOpticalDrive and points to its
            // Asset; no inverse collection on Asset is added here.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetProperty("Asset", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxOpticalDrive).GetField("<Asset>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Returned so the caller can attach the key elsewhere in the model if needed.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level annotations on an entity type that Create has already built.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Ralvorix:LastUpdatedColumn", null);
            // Only the MaxMapTableEntriesColumn entry has a value among these custom keys; the
            // other two are set to null.
            runtimeEntityType.AddAnnotation("Ralvorix:MaxMapTableEntriesColumn", "DeleteLinuxOpticalDrives_Limit");
            runtimeEntityType.AddAnnotation("Ralvorix:RootTableOrViewName", null);
            // Case- and accent-insensitive SQL Server collation, so string comparisons in queries
            // ignore letter case and accents.
            runtimeEntityType.AddAnnotation("Relational:Collation", "Latin1_General_CI_AI");
            // TableName and ViewName are set to null and ViewSchema to false, exactly as written;
            // code that reads these keys sees those values, not a table name.
            runtimeEntityType.AddAnnotation("Relational:TableName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", false);
        }
    }
}
