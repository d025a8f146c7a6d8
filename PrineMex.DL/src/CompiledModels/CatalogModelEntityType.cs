#pragma warning disable 219, 612, 618
#nullable disable

using System;
using System.Reflection;
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static members, so nothing is instantiated; all state lives in the RuntimeModel
    /// and RuntimeEntityType objects passed in and returned.
    /// </summary>
    [EntityFrameworkInternal]
    public class CatalogModelEntityType
    {
        /// <summary>
        /// Registers CatalogModel on the given model and returns the new entity type so the caller
        /// can pass it to CreateAnnotations. baseEntityType defaults to null, which registers
        /// CatalogModel as a root type with no inheritance parent. Every property is located by
        /// reflection with DeclaredOnly, so a property that moves to a base class of CatalogModel
        /// is no longer found here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount match the calls below: 26 AddProperty calls and one
            // AddKey. Adding or removing a mapped property means changing propertyCount as well.
            // sharedClrType false ties the CLR type CatalogModel to this single entity name.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.CatalogModel",
                typeof(CatalogModel),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 26,
                keyCount: 1);

            // The key column. afterSaveBehavior Throw makes EF raise an error if Id is changed
            // once the row has been saved. Sentinel 0L is the value EF treats as unset, so a new
            // CatalogModel with Id 0 is treated as having no key yet.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(CatalogModel).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Records an identity seed of 1 and an increment of 1. The next line sets the
            // value-generation strategy to None, and most properties below repeat this same pair
            // of annotations.
            Id.AddAnnotation("SqlServer:Identity", "1, 1");
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable long with sentinel 0. Because it passes no afterSaveBehavior, it
            // keeps the default behaviour rather than Id's Throw rule.
            var AssetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(long),
                propertyInfo: typeof(CatalogModel).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            AssetId.AddAnnotation("SqlServer:Identity", "1, 1");
            AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime: nullable true lets null reach the database, and no sentinel is
            // given because null already marks an unset value.
            var AddDate = runtimeEntityType.AddProperty(
                "AddDate",
                typeof(DateTime?),
                propertyInfo: typeof(CatalogModel).GetProperty("AddDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<AddDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            AddDate.AddAnnotation("SqlServer:Identity", "1, 1");
            AddDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AddDate: an optional timestamp with no length or sentinel settings.
            var ApprovedDate = runtimeEntityType.AddProperty(
                "ApprovedDate",
                typeof(DateTime?),
                propertyInfo: typeof(CatalogModel).GetProperty("ApprovedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<ApprovedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ApprovedDate.AddAnnotation("SqlServer:Identity", "1, 1");
            ApprovedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Property names are matched exactly, so AssetID, a nullable long, is registered
            // separately from the non-nullable AssetId above. Each name resolves to its own CLR
            // property and backing field.
            var AssetID = runtimeEntityType.AddProperty(
                "AssetID",
                typeof(long?),
                propertyInfo: typeof(CatalogModel).GetProperty("AssetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<AssetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            AssetID.AddAnnotation("SqlServer:Identity", "1, 1");
            AssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 256 caps the string length recorded in the model. The string limits used
            // in this method are 64, 256, 512 and 1024.
            var AssetName = runtimeEntityType.AddProperty(
                "AssetName",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("AssetName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<AssetName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            AssetName.AddAnnotation("SqlServer:Identity", "1, 1");
            AssetName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool whose sentinel is false, so a false value counts as unset. The
            // annotation is chained onto the AddProperty call, and this property gets only the
            // strategy annotation, not the identity pair. OemExpDate, LicenseExpirationDate and
            // IsModified follow the same chained form.
            runtimeEntityType.AddProperty(
                "CatalogAssetClassTypeKey",
                typeof(bool),
                propertyInfo: typeof(CatalogModel).GetProperty("CatalogAssetClassTypeKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<CatalogAssetClassTypeKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // A non-nullable DateTime. Its sentinel is 1 January of year 1 with Unspecified kind,
            // the same value as default(DateTime), so a Created value that was never assigned
            // reads as unset.
            var Created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime),
                propertyInfo: typeof(CatalogModel).GetProperty("Created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Created>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            Created.AddAnnotation("SqlServer:Identity", "1, 1");
            Created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional counterpart to Created. A null value means it was never set, so no sentinel
            // is needed.
            var Modified = runtimeEntityType.AddProperty(
                "Modified",
                typeof(DateTime?),
                propertyInfo: typeof(CatalogModel).GetProperty("Modified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Modified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            Modified.AddAnnotation("SqlServer:Identity", "1, 1");
            Modified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed as a string with length 256, not as a flag, so it holds free text or null.
            var NonPhysical = runtimeEntityType.AddProperty(
                "NonPhysical",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("NonPhysical", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<NonPhysical>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            NonPhysical.AddAnnotation("SqlServer:Identity", "1, 1");
            NonPhysical.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable byte, so it holds 0 through 255 or null. A value outside that range cannot
            // be assigned to the CLR property.
            var RecogRuleID = runtimeEntityType.AddProperty(
                "RecogRuleID",
                typeof(byte?),
                propertyInfo: typeof(CatalogModel).GetProperty("RecogRuleID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<RecogRuleID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            RecogRuleID.AddAnnotation("SqlServer:Identity", "1, 1");
            RecogRuleID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The widest string mapped here, at 1024 characters.
            var Type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            Type.AddAnnotation("SqlServer:Identity", "1, 1");
            Type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Limited to 512 characters, while ManufacturerID further down is limited to 64.
            var Manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Manufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 512);
            Manufacturer.AddAnnotation("SqlServer:Identity", "1, 1");
            Manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable byte like RecogRuleID, so it holds 0 through 255 or null.
            var OsID = runtimeEntityType.AddProperty(
                "OsID",
                typeof(byte?),
                propertyInfo: typeof(CatalogModel).GetProperty("OsID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<OsID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            OsID.AddAnnotation("SqlServer:Identity", "1, 1");
            OsID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A string despite the ID suffix, limited to 64 characters.
            var ManufacturerID = runtimeEntityType.AddProperty(
                "ManufacturerID",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("ManufacturerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<ManufacturerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            ManufacturerID.AddAnnotation("SqlServer:Identity", "1, 1");
            ManufacturerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 64 characters.
            var OsBuild = runtimeEntityType.AddProperty(
                "OsBuild",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("OsBuild", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<OsBuild>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            OsBuild.AddAnnotation("SqlServer:Identity", "1, 1");
            OsBuild.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with the identity and strategy annotations, like the other date
            // columns.
            var OemDate = runtimeEntityType.AddProperty(
                "OemDate",
                typeof(DateTime?),
                propertyInfo: typeof(CatalogModel).GetProperty("OemDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<OemDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            OemDate.AddAnnotation("SqlServer:Identity", "1, 1");
            OemDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed as bool?, so it stores true, false or null, not a date. Code reading it must
            // handle all three states.
            runtimeEntityType.AddProperty(
                "OemExpDate",
                typeof(bool?),
                propertyInfo: typeof(CatalogModel).GetProperty("OemExpDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<OemExpDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 64 characters.
            var OemProductKey = runtimeEntityType.AddProperty(
                "OemProductKey",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("OemProductKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<OemProductKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            OemProductKey.AddAnnotation("SqlServer:Identity", "1, 1");
            OemProductKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also bool? despite its name, and annotated only with the strategy value, like
            // OemExpDate.
            runtimeEntityType.AddProperty(
                "LicenseExpirationDate",
                typeof(bool?),
                propertyInfo: typeof(CatalogModel).GetProperty("LicenseExpirationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<LicenseExpirationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool with three states. It is separate from the Modified timestamp and is
            // not derived from it in this mapping.
            runtimeEntityType.AddProperty(
                "IsModified",
                typeof(bool?),
                propertyInfo: typeof(CatalogModel).GetProperty("IsModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<IsModified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The Class, Family and CPU strings each allow up to 64 characters.
            var Class = runtimeEntityType.AddProperty(
                "Class",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("Class", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Class>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            Class.AddAnnotation("SqlServer:Identity", "1, 1");
            Class.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 64 characters, with the identity and strategy annotations
            // like the other strings.
            var Family = runtimeEntityType.AddProperty(
                "Family",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("Family", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<Family>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            Family.AddAnnotation("SqlServer:Identity", "1, 1");
            Family.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 256 characters.
            var ModelName = runtimeEntityType.AddProperty(
                "ModelName",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("ModelName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<ModelName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            ModelName.AddAnnotation("SqlServer:Identity", "1, 1");
            ModelName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 64 characters.
            var CPU = runtimeEntityType.AddProperty(
                "CPU",
                typeof(string),
                propertyInfo: typeof(CatalogModel).GetProperty("CPU", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<CPU>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            CPU.AddAnnotation("SqlServer:Identity", "1, 1");
            CPU.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable long with sentinel 0, so a year of 0 is indistinguishable from an
            // unassigned one.
            var EksYear = runtimeEntityType.AddProperty(
                "EksYear",
                typeof(long),
                propertyInfo: typeof(CatalogModel).GetProperty("EksYear", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CatalogModel).GetField("<EksYear>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            EksYear.AddAnnotation("SqlServer:Identity", "1, 1");
            EksYear.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only the Id property captured above. Using that local variable,
            // instead of looking the property up again by name, ties the key to the exact property
            // that was registered.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            // Marking this key as primary is what makes Id's Throw rule and its 0 sentinel matter
            // when EF tracks and saves rows.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type is the argument CreateAnnotations expects.
            return runtimeEntityType;
        }

        /// <summary>
        /// Must be given the entity type returned by Create. It only adds annotations and creates
        /// no properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null values for function, SQL query, view name and view schema leave the entity
            // mapped to a table only, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema above, this maps every CatalogModel row to dbo.Catalog.
            // Renaming the table means changing this string.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Catalog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Stores false for EF's embedded change-tracking strategy flag on this entity type.
            runtimeEntityType.AddAnnotation("_EmbeddedChangeTrackingStrategy", false);
        }
    }
}
