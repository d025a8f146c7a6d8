/*
 * Describes, for Entity Framework Core at run time, how the AssetRecognition domain class maps to
 * SQL Server storage. Create registers the entity type on a RuntimeModel and adds one property per
 * mapped member, with its CLR type, nullability, length limit and reflected accessors. It then
 * makes AssetRecognitionId the primary key and returns the new entity type. CreateAnnotations
 * takes that returned object and attaches table, view and mapping-strategy settings, so it can
 * only run after Create has produced the type. Every property follows one pattern: reflection
 * locates the public property and its backing field, and a SQL Server annotation states whether
 * the database generates the value.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using PrineMex.Domain.Recognition;
    using PrineMex.Utilities.BaseClasses;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Holds only static members and no state. The attribute marks the class as EF Core internal
    /// API, which EF's analyzers flag when application code references it directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class AssetRecognitionEntityType
    {
        /// <summary>
        /// Builds the AssetRecognition entity type in the given model and returns it for
        /// CreateAnnotations. A null baseEntityType, the default, registers it as a root type
        /// rather than a derived one in a hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string is the key under which the model stores this entity type.
            // propertyCount and keyCount size its internal collections and agree with the 25
            // AddProperty calls and the single AddKey call below; keep propertyCount in step when
            // adding or removing a property.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.AssetRecognition",
                typeof(AssetRecognition),
                baseEntityType,
                propertyCount: 25,
                foreignKeyCount: 1,
                keyCount: 1);

            // The lookups use DeclaredOnly, so they find only members declared on AssetRecognition
            // itself, not inherited ones; the field is the auto-property's backing field, which EF
            // can read and write without going through the setter. OnAdd with sentinel 0 means an
            // entity whose Id is still 0 counts as new, and the database assigns the value on
            // insert. PropertySaveBehavior.Throw makes SaveChanges fail if the key is changed on
            // an entity that is already saved.
            var assetRecognitionId = runtimeEntityType.AddProperty(
                "AssetRecognitionId",
                typeof(int),
                propertyInfo: typeof(AssetRecognition).GetProperty("AssetRecognitionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<AssetRecognitionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps the key to a SQL Server IDENTITY column. For example, adding an
            // entity with AssetRecognitionId = 0 leaves the value out of the INSERT, and the
            // generated number is written back after the save.
            assetRecognitionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable int, so the column is required. Sentinel 0 is simply the CLR default,
            // since no value generation is configured for it.
            var asType = runtimeEntityType.AddProperty(
                "AsType",
                typeof(int),
                propertyInfo: typeof(AssetRecognition).GetProperty("AsType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<AsType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None tells SQL Server to generate nothing for this column; each remaining property
            // repeats this annotation, so only the key is database-generated.
            asType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true allows NULL in the column, and maxLength 100 caps the stored text and
            // sets the column and parameter size for the provider.
            var assetDescription = runtimeEntityType.AddProperty(
                "AssetDescription",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("AssetDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<AssetDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            assetDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a nullable 64-bit integer, not a DateTime, so any conversion to a point in
            // time happens outside this mapping.
            var createdDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(long?),
                propertyInfo: typeof(AssetRecognition).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CreatedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            createdDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as a string of up to 500 characters rather than a date type, so the database
            // does not check its contents as a date.
            var customFieldDate = runtimeEntityType.AddProperty(
                "CustomFieldDate1",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomFieldDate1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomFieldDate1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            customFieldDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as CustomFieldDate1: optional text limited to 500 characters.
            var customFieldDate2 = runtimeEntityType.AddProperty(
                "CustomFieldDate2",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomFieldDate2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomFieldDate2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            customFieldDate2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kept as free text up to 50 characters, not a bool, so values other than a yes or no
            // can be stored.
            var customFieldYesNo = runtimeEntityType.AddProperty(
                "CustomFieldYesNo1",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomFieldYesNo1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomFieldYesNo1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            customFieldYesNo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a string of up to 100 characters, not a numeric type, so no numeric range
            // or format is enforced by the column.
            var customFieldNum = runtimeEntityType.AddProperty(
                "CustomFieldNum1",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomFieldNum1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomFieldNum1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            customFieldNum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var domainName = runtimeEntityType.AddProperty(
                "DomainName",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("DomainName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<DomainName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            domainName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Uses the same nullable long representation as CreatedDate and PrevLastChanged, so
            // the three can be compared as plain integers.
            var lastChanged = runtimeEntityType.AddProperty(
                "LastChanged",
                typeof(long?),
                propertyInfo: typeof(AssetRecognition).GetProperty("LastChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<LastChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 50 characters.
            var macGateway = runtimeEntityType.AddProperty(
                "MacGateway",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("MacGateway", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<MacGateway>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            macGateway.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The longest free-text field here, capped at 500 characters like the custom date
            // fields.
            var customFieldTextArea = runtimeEntityType.AddProperty(
                "CustomFieldTextArea1",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomFieldTextArea1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomFieldTextArea1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            customFieldTextArea.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable long like LastChanged; nothing in this mapping links the two columns, so
            // any relationship between them is kept by code that writes them.
            var prevLastChanged = runtimeEntityType.AddProperty(
                "PrevLastChanged",
                typeof(long?),
                propertyInfo: typeof(AssetRecognition).GetProperty("PrevLastChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<PrevLastChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            prevLastChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 100 characters.
            var receivedRouterUser = runtimeEntityType.AddProperty(
                "ReceivedRouterUser",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("ReceivedRouterUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<ReceivedRouterUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            receivedRouterUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text capped at 50 characters, half the limit of DomainName.
            var domainAccountName = runtimeEntityType.AddProperty(
                "DomainAccountName",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("DomainAccountName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<DomainAccountName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            domainAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable int with no key or relationship declared on it in this method, so the
            // database does not check its value against another table here.
            var customTypeId = runtimeEntityType.AddProperty(
                "CustomTypeID",
                typeof(int?),
                propertyInfo: typeof(AssetRecognition).GetProperty("CustomTypeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<CustomTypeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            customTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 50 characters.
            var snmpOs = runtimeEntityType.AddProperty(
                "SNMPOs",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("SNMPOs", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<SNMPOs>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            snmpOs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable DateTime, so the column is required. The sentinel new DateTime(1, 1,
            // 1) equals default(DateTime); an entity whose ScanDate was never set still has this
            // value and is saved with it.
            var scanDate = runtimeEntityType.AddProperty(
                "ScanDate",
                typeof(DateTime),
                propertyInfo: typeof(AssetRecognition).GetProperty("ScanDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<ScanDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            scanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 100 characters.
            var scanStatus = runtimeEntityType.AddProperty(
                "ScanStatus",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("ScanStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<ScanStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            scanStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text capped at 64 characters, the same limit as VirtualizationHost.
            var scannedBy = runtimeEntityType.AddProperty(
                "ScannedBy",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("ScannedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<ScannedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            scannedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 64 characters.
            var virtualizationHost = runtimeEntityType.AddProperty(
                "VirtualizationHost",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("VirtualizationHost", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<VirtualizationHost>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            virtualizationHost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so the AssetTypes value is required in the column.
            var sourceType = runtimeEntityType.AddProperty(
                "SourceType",
                typeof(AssetTypes),
                propertyInfo: typeof(AssetRecognition).GetProperty("SourceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<SourceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the stored value 0 and mapped back to AssetTypes, so
            // whichever AssetTypes value is stored as 0 counts as the unset value for this
            // property.
            sourceType.SetSentinelFromProviderValue(0);
            sourceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 100 characters.
            var sysType = runtimeEntityType.AddProperty(
                "SysType",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("SysType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<SysType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            sysType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable 64-bit integer, so large totals fit without overflow where an int would
            // not.
            var totalMem = runtimeEntityType.AddProperty(
                "TotalMem",
                typeof(long?),
                propertyInfo: typeof(AssetRecognition).GetProperty("TotalMem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<TotalMem>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalMem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text up to 100 characters, the last of the mapped members.
            var watertight = runtimeEntityType.AddProperty(
                "Watertight",
                typeof(string),
                propertyInfo: typeof(AssetRecognition).GetProperty("Watertight", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRecognition).GetField("<Watertight>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            watertight.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds AssetRecognitionId alone. Change tracking uses it for identity, so two
            // tracked AssetRecognition instances with the same non-zero Id conflict.
            var key = runtimeEntityType.AddKey(
                new[] { assetRecognitionId });
            // Making this key primary ties the identity column above to the table's primary key.
            runtimeEntityType.SetPrimaryKey(key);

            // Returns the configured type so the caller can pass it to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds relational and SQL Server settings to the entity type returned by Create; calling
        /// it on a type that was not built by Create would attach the same settings to an unrelated
        /// mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The table name, schema and temporal history table name are stored as null, so no
            // explicit value is recorded under these SQL Server keys.
            runtimeEntityType.AddAnnotation("Microsoft.EntityFrameworkCore.SqlServer:TableName", null);
            runtimeEntityType.AddAnnotation("Microsoft.EntityFrameworkCore.SqlServer:Schema", null);
            runtimeEntityType.AddAnnotation("Microsoft.EntityFrameworkCore.SqlServer:Temporal:HistoryTableName", null);
            // TPH stores this type and any types derived from it, for example through Create's
            // baseEntityType parameter, in one shared table.
            runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPH");
            // A null view name and schema mean this entity type is not mapped to a database view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps the table under migrations, so schema changes to the properties above,
            // such as a new maxLength, reach the database through migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
