/*
 * Describes how the Entity Framework Core runtime model stores BaseEventLogScanningTarget rows, as
 * column mappings built from reflected properties and backing fields. Create adds the entity type
 * and its 13 properties, primary key and index to the RuntimeModel and returns it.
 * CreateForeignKey1 then takes that same entity type and the principal type, and looks up the
 * ScanTypeLog property that Create added, so Create has to run first. CreateAnnotations adds the
 * table mapping. The class holds no state of its own, and everything it builds is stored in the
 * model passed in.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Holds only static builder methods, so it is never instantiated. The attribute marks it as
    /// Entity Framework infrastructure rather than application-facing API.
    /// </summary>
    [EntityFrameworkInternal]
    public class BaseEventLogScanningTargetEntityType
    {
        /// <summary>
        /// Builds the runtime entity type with its columns, primary key and index. Relationships
        /// and table annotations are added separately through CreateForeignKey1 and
        /// CreateAnnotations once all entity types exist.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here size the runtime collections up front. They must stay equal
            // to the properties, navigations, keys, foreign keys and indexes added below and in
            // CreateForeignKey1: 13 properties, 1 navigation, 1 key, 1 foreign key and 1 unnamed
            // index. Passing baseEntityType puts this type into an inheritance hierarchy, and its
            // inherited members are resolved from that base.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget",
                typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget),
                baseEntityType,
                propertyCount: 13,
                navigationCount: 1,
                keyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1);

            // Id is the only member of the primary key. OnAdd together with a sentinel of 0 means
            // an entity whose Id still equals 0 is treated as new, and the database assigns its
            // value when the row is inserted.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The property is named Id but its column is the upper-case ID. Raw SQL has to use the
            // column name.
            id.AddAnnotation("Relational:ColumnName", "ID");
            // IdentityColumn makes SQL Server generate the ID values. Rows inserted through EF
            // therefore never send their own Id.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Like every property below, this one is found by reflection with DeclaredOnly, so
            // AssetName must be declared directly on ScanningTarget, not inherited into it. The
            // field name is the compiler's auto-property backing field, so turning AssetName into
            // a property with a hand-written body makes GetField return null. AssetName is
            // nullable and capped at 128 characters.
            var assetName = runtimeEntityType.AddProperty(
                "AssetName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("AssetName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<AssetName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Column names match the property names here, so renaming the C# property without
            // updating this string would point the mapping at a different column than the table
            // has.
            assetName.AddAnnotation("Relational:ColumnName", "AssetName");
            // Non-Unicode means SQL Server stores the value as varchar rather than nvarchar, so
            // characters outside the column's code page are not preserved.
            assetName.AddAnnotation("Relational:Unicode", false);
            // None keeps SQL Server from applying identity or sequence generation to this column,
            // and the entity's value is sent as is.
            assetName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable and up to 1000 characters. It is stored as varchar under the same
            // non-Unicode rule as AssetName, and it is declared on ScanningTarget.
            var connectionCredential = runtimeEntityType.AddProperty(
                "ConnectionCredential",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("ConnectionCredential", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<ConnectionCredential>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Uses the same column-name rule as the other properties, where the column name equals
            // the property name.
            connectionCredential.AddAnnotation("Relational:ColumnName", "ConnectionCredential");
            connectionCredential.AddAnnotation("Relational:Unicode", false);
            connectionCredential.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with ValueGenerated.Never, so false is written as a real value
            // rather than treated as unset. The sentinel only records the CLR default.
            var isDefaultAccountUsed = runtimeEntityType.AddProperty(
                "IsDefaultAccountUsed",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("IsDefaultAccountUsed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<IsDefaultAccountUsed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Bool columns get no Unicode annotation because the setting applies only to string
            // columns.
            isDefaultAccountUsed.AddAnnotation("Relational:ColumnName", "IsDefaultAccountUsed");
            isDefaultAccountUsed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogName is the first property declared on BaseEventLogScanningTarget itself, not on
            // ScanningTarget, so its reflection lookups target the derived class. It is nullable
            // with a 250-character limit.
            var logName = runtimeEntityType.AddProperty(
                "LogName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("LogName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<LogName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            logName.AddAnnotation("Relational:ColumnName", "LogName");
            logName.AddAnnotation("Relational:Unicode", false);
            logName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogNameFilter is limited to one character, and Unicode is set to false both in the
            // AddProperty call and again by annotation below. No nullable argument is passed,
            // unlike AssetName and LogName.
            var logNameFilter = runtimeEntityType.AddProperty(
                "LogNameFilter",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("LogNameFilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<LogNameFilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1,
                unicode: false,
                sentinel: null,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The Unicode annotation below repeats the unicode: false already passed to
            // AddProperty, so both should be kept in agreement if either changes.
            logNameFilter.AddAnnotation("Relational:ColumnName", "LogNameFilter");
            logNameFilter.AddAnnotation("Relational:Unicode", false);
            logNameFilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A decimal whose sentinel is 0m. Because its values are never generated, 0 is
            // persisted as an ordinary value. No precision or scale is passed in this call.
            var scannedTargetEntryDateLogElapsedTime = runtimeEntityType.AddProperty(
                "ScannedTargetEntryDateLogElapsedTime",
                typeof(decimal),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("ScannedTargetEntryDateLogElapsedTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<ScannedTargetEntryDateLogElapsedTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The Unicode annotation on this decimal column has no effect on its numeric type,
            // which the provider decides from the decimal property.
            scannedTargetEntryDateLogElapsedTime.AddAnnotation("Relational:ColumnName", "ScannedTargetEntryDateLogElapsedTime");
            scannedTargetEntryDateLogElapsedTime.AddAnnotation("Relational:Unicode", false);
            scannedTargetEntryDateLogElapsedTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable value-type property. It has no sentinel argument, and a null here
            // is stored as NULL in the column rather than replaced by a default.
            var startScanAtLogDateTime = runtimeEntityType.AddProperty(
                "StartScanAtLogDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("StartScanAtLogDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<StartScanAtLogDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Declared on ScanningTarget, so it is shared by every type in the hierarchy that maps
            // to the ScanningTarget table.
            startScanAtLogDateTime.AddAnnotation("Relational:ColumnName", "StartScanAtLogDateTime");
            startScanAtLogDateTime.AddAnnotation("Relational:Unicode", false);
            startScanAtLogDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserName has a 150-character limit and is declared on BaseEventLogScanningTarget. No
            // nullable argument is passed, unlike the nullable strings above.
            var userName = runtimeEntityType.AddProperty(
                "UserName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("UserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<UserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // It is mapped to varchar through the Unicode annotation that follows, like the other
            // string columns here.
            userName.AddAnnotation("Relational:ColumnName", "UserName");
            userName.AddAnnotation("Relational:Unicode", false);
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like IsDefaultAccountUsed, it is a non-generated bool whose false value is always
            // written. Both are declared on ScanningTarget.
            var useDefaultAccount = runtimeEntityType.AddProperty(
                "UseDefaultAccount",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("UseDefaultAccount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<UseDefaultAccount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Only the column name and generation strategy are set, because a bool column takes no
            // Unicode or length settings.
            useDefaultAccount.AddAnnotation("Relational:ColumnName", "UseDefaultAccount");
            useDefaultAccount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserNameFilter holds up to 1024 non-Unicode characters and is declared on
            // BaseEventLogScanningTarget.
            var userNameFilter = runtimeEntityType.AddProperty(
                "UserNameFilter",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("UserNameFilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<UserNameFilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1024,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The column name mirrors the property name, so raw SQL can use the property name.
            userNameFilter.AddAnnotation("Relational:ColumnName", "UserNameFilter");
            userNameFilter.AddAnnotation("Relational:Unicode", false);
            userNameFilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UseSSLLogDataTo is a decimal, not a bool, with sentinel 0m, and it is declared on
            // BaseEventLogScanningTarget. Code that reads it must handle it as a number.
            var useSSLLogDataTo = runtimeEntityType.AddProperty(
                "UseSSLLogDataTo",
                typeof(decimal),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("UseSSLLogDataTo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<UseSSLLogDataTo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // As with the other decimal column, this Unicode annotation has no effect on the
            // numeric store type.
            useSSLLogDataTo.AddAnnotation("Relational:ColumnName", "UseSSLLogDataTo");
            useSSLLogDataTo.AddAnnotation("Relational:Unicode", false);
            useSSLLogDataTo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanTypeLog, at most 60 characters, is the dependent column of the foreign key
            // created in CreateForeignKey1. Its type and length must stay compatible with the
            // principal's Servername key for the relationship to map.
            var scanTypeLog = runtimeEntityType.AddProperty(
                "ScanTypeLog",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("ScanTypeLog", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<ScanTypeLog>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60,
                valueConverter: null,
                valueComparer: null,
                providerValueComparer: null,
                valueGeneratorFactory: null,
                providerPropertyType: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // CreateForeignKey1 finds this property by the name "ScanTypeLog" through
            // FindProperty, so renaming it here without updating that string makes the lookup
            // return null.
            scanTypeLog.AddAnnotation("Relational:ColumnName", "ScanTypeLog");
            scanTypeLog.AddAnnotation("Relational:Unicode", false);
            scanTypeLog.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on Id; SetPrimaryKey must follow AddKey so the key is marked as
            // primary.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Id's afterSaveBehavior is Throw, so once an entity has been saved, changing its Id
            // makes SaveChanges throw rather than update the key.
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index is on ScanTypeLog, the same column the foreign key uses, so
            // lookups and cascade deletes by that column avoid a full scan. It is the single index
            // counted by unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { scanTypeLog });

            // The caller passes this same instance to CreateForeignKey1 as declaringEntityType and
            // to CreateAnnotations. Until those run, the type has no relationship or table
            // mapping.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the one foreign key and the one navigation counted by foreignKeyCount and
        /// navigationCount in Create. It must run after Create has added ScanTypeLog to
        /// declaringEntityType and after the principal type has its Servername key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column is ScanTypeLog and the principal key is the Servername primary
            // key of the principal type. FindKey returns only a key
            // already added on the principal, so the principal's entity type must register that
            // key before this method runs. With Cascade, deleting a principal row also deletes
            // every scanning target that points to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanTypeLog") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Servername") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // Because onDependent is true, AsFolder lives on the scanning target and points to the
            // principal, typed as AsServer. PreferField makes EF read and write the
            // compiler-generated backing field directly, skipping any logic in the property
            // accessors.
            var asFolder = declaringEntityType.AddNavigation("AsFolder",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.AsServer),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetProperty("AsFolder", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.BaseEventLogScanningTarget).GetField("<AsFolder>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // The returned foreign key is the one AsFolder is attached to. Callers can use it to
            // wire the principal side, but this method adds no navigation back from AsServer.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the ScanningTarget table in the default schema. The null function, SQL
        /// query and view annotations state explicitly that it maps to none of these.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, Schema and SqlQuery are all set to null, so no table-valued function
            // or raw query stands in for the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // All types in this hierarchy share the ScanningTarget table. Renaming it here without
            // a matching migration breaks queries.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningTarget");
            // Null view name and schema keep the type mapped only to the table, with no view used
            // for querying.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This SQLite setting is stored for completeness. It affects only the SQLite provider,
            // not SQL Server.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
