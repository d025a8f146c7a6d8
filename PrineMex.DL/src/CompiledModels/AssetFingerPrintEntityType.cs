/*
 * Builds Entity Framework Core runtime metadata for AssetFingerPrint. Create registers the entity
 * type on a RuntimeModel, adds its eight scalar properties and makes Id the single primary key.
 * CreateAnnotations then attaches the table-level relational settings to the RuntimeEntityType
 * that Create returned, so Create must run first. Every property is bound by reflection to a
 * public property and a backing field of AssetFingerPrint, so renaming either in that class breaks
 * these lookups.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain.Recognition;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [EntityFrameworkInternal]
    public class AssetFingerPrintEntityType
    {
        /// <summary>
        /// The counts given to AddEntityType (8 properties, 0 navigations, 0 complex properties, 1
        /// key) match what the body adds below. Adding or removing a property or key means updating
        /// these numbers too. A null baseEntityType registers the type with no base entity.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.AssetFingerPrint",
                typeof(AssetFingerPrint),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 8,
                navigationCount: 0,
                complexPropertyCount: 0,
                keyCount: 1);

            // Id is the database-assigned key. ValueGenerated.OnAdd with the sentinel 0 means a
            // new entity whose Id is still 0 is treated as having no value, so the identity column
            // supplies one on insert. PropertySaveBehavior.Throw makes saving a changed Id after
            // the row exists an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId and the other plain int columns below use the sentinel 0 and the
            // value-generation strategy None. Their values always come from the entity itself,
            // never from the database.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other properties, FingerPrintType uses PropertyAccessMode.Property. EF
            // therefore reads and writes it through the public property, so any logic in its
            // getter or setter runs, rather than going straight to _fingerPrintType.
            var fingerPrintType = runtimeEntityType.AddProperty(
                "FingerPrintType",
                typeof(string),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("FingerPrintType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("_fingerPrintType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.Property);
            // Marks the string column as fixed-length. No maxLength is set here, so the length
            // comes from elsewhere or from the provider default.
            fingerPrintType.AddAnnotation("Relational:IsFixedLength", true);
            fingerPrintType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isClustered = runtimeEntityType.AddProperty(
                "IsClustered",
                typeof(bool),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("IsClustered", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<IsClustered>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            isClustered.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime) with an Unspecified kind. A LogDate left at that
            // value counts as unset to EF. No kind conversion is configured, so stored values keep
            // whatever DateTimeKind the entity had.
            var logDate = runtimeEntityType.AddProperty(
                "LogDate",
                typeof(DateTime),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("LogDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<LogDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            logDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Named model0 so it does not clash with the model parameter of Create. The column is
            // limited to 20 characters.
            var model0 = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 20);
            model0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var position = runtimeEntityType.AddProperty(
                "Position",
                typeof(int),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("Position", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<Position>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            position.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var slaveAssetId = runtimeEntityType.AddProperty(
                "SlaveAssetId",
                typeof(int),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("SlaveAssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("<SlaveAssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            slaveAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name is lowercase and is used as-is for both the EF property and its
            // column. PreferField sends reads and writes through _possibleAssetId rather than the
            // public property.
            var possibleAssetId = runtimeEntityType.AddProperty(
                "possibleAssetId",
                typeof(int),
                propertyInfo: typeof(AssetFingerPrint).GetProperty("possibleAssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AssetFingerPrint).GetField("_possibleAssetId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            possibleAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only Id. SetPrimaryKey makes it the identity EF uses for tracking and
            // for updates.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this after Create with the entity type it returned. Null FunctionName, ViewName and
        /// ViewSchema leave the entity mapped to a table, not to a function or view. A null Schema
        /// means the default database schema.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // The table name is given explicitly. Changing the CLR class name therefore does not
            // move the data to another table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetFingerPrint");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause disabled, SQL Server inserts and updates read back generated
            // values such as Id by another statement instead of an OUTPUT clause on the same
            // command.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
