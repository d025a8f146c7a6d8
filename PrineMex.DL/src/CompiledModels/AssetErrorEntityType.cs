/*
 * Registers the AssetError class in a runtime Entity Framework Core model with five scalar
 * properties, no navigations and a primary key on ID. CreateAnnotations then maps the type to the
 * dbo.assetError table. Create has to run first, because CreateAnnotations annotates the entity
 * type that Create returns. The counts passed to AddEntityType size the type up front and match
 * what Create adds: five properties and one key.
 */
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AssetErrorEntityType
    {
        /// <summary>
        /// baseEntityType is passed straight through, so a caller can register AssetError under a
        /// parent type or, by leaving it null, as a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Utilities.BaseClasses.AssetError",
                typeof(AssetError),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 0,
                skipNavigationCount: 0,
                keyCount: 1);

            // ID is filled by the store on insert. Sentinel 0 marks an unset key: a new AssetError
            // with ID 0 is inserted without an ID, and the identity column assigns one, such as
            // 17. Afterwards, PropertySaveBehavior.Throw makes saving a changed ID, for example 17
            // changed to 18, throw an exception.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AssetError).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetError).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy is what lets SQL Server produce the ID described above.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId also has sentinel 0 but no value generation, so a value of 0 is written to
            // the column as it is.
            var AssetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(AssetError).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetError).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps this plain int column from being treated as an identity.
            AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScannedItemId may be null and holds at most 20 characters.
            var ScannedItemId = runtimeEntityType.AddProperty(
                "ScannedItemId",
                typeof(string),
                propertyInfo: typeof(AssetError).GetProperty("ScannedItemId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetError).GetField("<ScannedItemId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            // Setting IsUnicode to false stores the text as a non-Unicode column, so characters
            // outside the column's code page may not round-trip.
            ScannedItemId.AddAnnotation("SqlServer:IsUnicode", "false");
            ScannedItemId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanName follows the same rules as ScannedItemId but allows up to 2000 characters.
            var ScanName = runtimeEntityType.AddProperty(
                "ScanName",
                typeof(string),
                propertyInfo: typeof(AssetError).GetProperty("ScanName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetError).GetField("<ScanName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2000);
            ScanName.AddAnnotation("SqlServer:IsUnicode", "false");
            ScanName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type holds an AssetErrorType value. Its column takes the enum's provider value.
            var Type = runtimeEntityType.AddProperty(
                "Type",
                typeof(AssetErrorType),
                propertyInfo: typeof(AssetError).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetError).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the store-side value 0, so the enum member that converts to
            // 0 counts as the unset default.
            Type.SetSentinelFromProviderValue(0);
            Type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single ID column, matching keyCount 1 above.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps AssetError to the table dbo.assetError. The null function, query and view entries
        /// mean no function, raw query or view is used.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "assetError");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
