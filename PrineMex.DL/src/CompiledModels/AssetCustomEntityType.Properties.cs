/*
 * Builds the runtime metadata that Entity Framework Core uses to map the AssetCustom domain class
 * to a SQL Server table, without deriving it from the model classes when the application starts.
 * The single Create method registers the entity type on a RuntimeModel, then adds 67 scalar
 * properties in a fixed order, each bound to its public property and its private field. It then
 * adds the primary key on AssetId and two non-unique indexes, using the property objects captured
 * in local variables along the way. Column names, types, lengths and value-generation rules are
 * attached as annotations on each property as it is created.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.DL.CompiledModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    public partial class AssetCustomEntityType
    {
        /// <summary>
        /// Called while the RuntimeModel is being built; it must run before anything reads the
        /// AssetCustom entity type from the model, because it is what adds that type.
        /// baseEntityType is null by default, so AssetCustom is added as a root type unless a
        /// caller passes a parent. It returns the new RuntimeEntityType so the caller can keep
        /// configuring it, such as adding relationships, after the properties, key and indexes
        /// below exist.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here are used to presize the entity type's member collections. The
            // property count matches the 67 AddProperty calls in this method, so adding or
            // removing a property below means changing it too, and likewise for the key and the
            // two unnamed indexes. Because Create registers "PrineMex.Domain.AssetCustom" itself,
            // calling it twice on the same model would try to add the same type twice.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetCustom",
                typeof(AssetCustom),
                baseEntityType,
                propertyCount: 67,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Primary key property. PreferField means EF reads and writes _assetId directly, so
            // any logic in the AssetId getter or setter is skipped when rows are loaded or changes
            // are detected. OnAdd with sentinel 0 means a new entity whose AssetId is still 0
            // counts as unassigned and gets its value from the database on insert. Save before
            // saving sends a non-zero value the caller set, and Throw after saving makes
            // SaveChanges fail if the key of a saved row is changed.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(AssetCustom).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_assetId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column is named with a capital D ("AssetID"), so raw SQL and migrations must use
            // that spelling even though the CLR property is "AssetId".
            assetId.AddAnnotation("Relational:ColumnName", "AssetID");
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY column.
            // After an insert, EF reads back the generated value and writes it into _assetId, so a
            // newly saved entity goes from 0 to, for example, 15.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign-key-style int that is required and never generated. Sentinel 0 only marks
            // the CLR default; because valueGenerated is Never, a 0 left in the field is written
            // to the column as-is. Save after saving lets an existing row's SiteLocationID be
            // updated. One of the two indexes at the end of this method is built on this property.
            var siteLocationID = runtimeEntityType.AddProperty(
                "SiteLocationID",
                typeof(int),
                propertyInfo: typeof(AssetCustom).GetProperty("SiteLocationID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_siteLocationID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None tells the SQL Server provider not to use IDENTITY or a sequence for this
            // column. Every property below except AssetId carries the same annotation, so only
            // AssetId gets database-generated values.
            siteLocationID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 100 characters. Because nullable is true, a null DomName
            // is stored as NULL rather than rejected.
            var domName = runtimeEntityType.AddProperty(
                "DomName",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("DomName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_domName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column type is given as plain "nvarchar" while the length comes from maxLength,
            // here 100. The same pairing of a ColumnType annotation with a maxLength is used for
            // every string property below, with only the length changing.
            domName.AddAnnotation("Relational:ColumnType", "nvarchar");
            domName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters, backed by _localPath.
            var localPath = runtimeEntityType.AddProperty(
                "LocalPath",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LocalPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_localPath", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            localPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            localPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 300 characters. The property name is used exactly as
            // declared on AssetCustom, with its mixed casing, for both GetProperty and GetField.
            var lSversion = runtimeEntityType.AddProperty(
                "LSversion",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LSversion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lSversion", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            lSversion.AddAnnotation("Relational:ColumnType", "nvarchar");
            lSversion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength of int.MaxValue marks the property as having no length limit in the model,
            // which fits the unbounded ntext column type set below.
            var uacflags1 = runtimeEntityType.AddProperty(
                "Uacflags1",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("Uacflags1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_uacflags1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: int.MaxValue);
            // The column is SQL Server ntext rather than nvarchar, so this is the only string
            // property in this method mapped to a legacy large-text type.
            uacflags1.AddAnnotation("Relational:ColumnType", "ntext");
            uacflags1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 300 characters, backed by _qualifier.
            var qualifier = runtimeEntityType.AddProperty(
                "Qualifier",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("Qualifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_qualifier", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            qualifier.AddAnnotation("Relational:ColumnType", "nvarchar");
            qualifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the column holds true, false or NULL and C# code must handle all
            // three states. No ColumnType annotation is added, so the provider's default mapping
            // for bool is used.
            var localMachine = runtimeEntityType.AddProperty(
                "LocalMachine",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("LocalMachine", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_localMachine", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            localMachine.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool with the same three-state behaviour as LocalMachine; the property name
            // is used as it stands.
            var dalteLor = runtimeEntityType.AddProperty(
                "DalteLor",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("DalteLor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_dalteLor", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            dalteLor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters. From here on most text properties share
            // the 255 limit, so a value of 256 characters or more does not fit its column.
            var assetSource = runtimeEntityType.AddProperty(
                "AssetSource",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AssetSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_assetSource", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            assetSource.AddAnnotation("Relational:ColumnType", "nvarchar");
            assetSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _monitoredByServer.
            var monitoredByServer = runtimeEntityType.AddProperty(
                "MonitoredByServer",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("MonitoredByServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_monitoredByServer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            monitoredByServer.AddAnnotation("Relational:ColumnType", "nvarchar");
            monitoredByServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _monitorAgent.
            var monitorAgent = runtimeEntityType.AddProperty(
                "MonitorAgent",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("MonitorAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_monitorAgent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            monitorAgent.AddAnnotation("Relational:ColumnType", "nvarchar");
            monitorAgent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _authType.
            var authType = runtimeEntityType.AddProperty(
                "AuthType",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            authType.AddAnnotation("Relational:ColumnType", "nvarchar");
            authType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters. It is separate from
            // LastCompletedDetectionMethod and LastDetectionTryMethod further down, which are
            // capped at 200.
            var lastDetectionMethod = runtimeEntityType.AddProperty(
                "LastDetectionMethod",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LastDetectionMethod", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastDetectionMethod", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            lastDetectionMethod.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastDetectionMethod.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _lastDetectionAuth.
            var lastDetectionAuth = runtimeEntityType.AddProperty(
                "LastDetectionAuth",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LastDetectionAuth", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastDetectionAuth", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            lastDetectionAuth.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastDetectionAuth.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite the name this is mapped as a string, not a number. Sorting or comparing it
            // in a query is therefore done on text: "10" sorts before "9", and adding to it
            // requires parsing in code first.
            var interrogateCount = runtimeEntityType.AddProperty(
                "InterrogateCount",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("InterrogateCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_interrogateCount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            interrogateCount.AddAnnotation("Relational:ColumnType", "nvarchar");
            interrogateCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rdcIP.
            var rdcIP = runtimeEntityType.AddProperty(
                "RdcIP",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RdcIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rdcIP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rdcIP.AddAnnotation("Relational:ColumnType", "nvarchar");
            rdcIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDPin.
            var rDPin = runtimeEntityType.AddProperty(
                "RDPin",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDPin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDPin", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDPin.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDPin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters; the next two properties share its name
            // prefix but are mapped as separate columns.
            var iPPhone = runtimeEntityType.AddProperty(
                "IPPhone",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("IPPhone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_iPPhone", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            iPPhone.AddAnnotation("Relational:ColumnType", "nvarchar");
            iPPhone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _iPPhoneIPv, distinct from
            // IPPhoneIPVersion below.
            var iPPhoneIPv = runtimeEntityType.AddProperty(
                "IPPhoneIPv",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("IPPhoneIPv", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_iPPhoneIPv", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            iPPhoneIPv.AddAnnotation("Relational:ColumnType", "nvarchar");
            iPPhoneIPv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _iPPhoneIPVersion.
            var iPPhoneIPVersion = runtimeEntityType.AddProperty(
                "IPPhoneIPVersion",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("IPPhoneIPVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_iPPhoneIPVersion", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            iPPhoneIPVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            iPPhoneIPVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDPersistent.
            var rDPersistent = runtimeEntityType.AddProperty(
                "RDPersistent",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDPersistent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDPersistent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDPersistent.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDPersistent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDStatus.
            var rDStatus = runtimeEntityType.AddProperty(
                "RDStatus",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDStatus.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDUserName.
            var rDUserName = runtimeEntityType.AddProperty(
                "RDUserName",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDUserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDUserName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDUserName.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDUserName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _remoteRD.
            var remoteRD = runtimeEntityType.AddProperty(
                "RemoteRD",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RemoteRD", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_remoteRD", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            remoteRD.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteRD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a string rather than a bool, so whatever text AssetCustom assigns is
            // stored unchanged and queries must compare it as text.
            var rDUsePrivateIP = runtimeEntityType.AddProperty(
                "RDUsePrivateIP",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDUsePrivateIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDUsePrivateIP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDUsePrivateIP.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDUsePrivateIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters. Like IPPhone, it is followed by two
            // properties that share its prefix, each mapped to its own column.
            var rDPath = runtimeEntityType.AddProperty(
                "RDPath",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDPath", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDPathIPv.
            var rDPathIPv = runtimeEntityType.AddProperty(
                "RDPathIPv",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDPathIPv", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDPathIPv", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDPathIPv.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDPathIPv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _rDPathIPVersion.
            var rDPathIPVersion = runtimeEntityType.AddProperty(
                "RDPathIPVersion",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RDPathIPVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rDPathIPVersion", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            rDPathIPVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            rDPathIPVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 300 characters. It is a separate column from DuserName
            // and RDUserName, which have limits of 500 and 255.
            var userName = runtimeEntityType.AddProperty(
                "UserName",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("UserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_userName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            userName.AddAnnotation("Relational:ColumnType", "nvarchar");
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false. Because no nullable argument is given, the
            // column is required, and an entity that never sets Disabled is saved with false.
            var disabled = runtimeEntityType.AddProperty(
                "Disabled",
                typeof(bool),
                propertyInfo: typeof(AssetCustom).GetProperty("Disabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_disabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            disabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 500 characters, backed by _duserName.
            var duserName = runtimeEntityType.AddProperty(
                "DuserName",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("DuserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_duserName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            duserName.AddAnnotation("Relational:ColumnType", "nvarchar");
            duserName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so rows may have no value here. The second index at the end of this
            // method is built on this property, and NULL rows are included in it like any other
            // value.
            var assetCustomID = runtimeEntityType.AddProperty(
                "AssetCustomID",
                typeof(int?),
                propertyInfo: typeof(AssetCustom).GetProperty("AssetCustomID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_assetCustomID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            assetCustomID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters; the stored text is kept as given and not
            // parsed by the model.
            var locationFlagString = runtimeEntityType.AddProperty(
                "LocationFlagString",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LocationFlagString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_locationFlagString", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            locationFlagString.AddAnnotation("Relational:ColumnType", "nvarchar");
            locationFlagString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 500 characters, backed by _wINdomain.
            var wINdomain = runtimeEntityType.AddProperty(
                "WINdomain",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("WINdomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_wINdomain", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            wINdomain.AddAnnotation("Relational:ColumnType", "nvarchar");
            wINdomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a string of up to 500 characters, not as a date or duration type, so the
            // database cannot sort or compute with it as time.
            var executionTime = runtimeEntityType.AddProperty(
                "ExecutionTime",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("ExecutionTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_executionTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            executionTime.AddAnnotation("Relational:ColumnType", "nvarchar");
            executionTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 1000 characters, the largest fixed limit in this method.
            var currentUserInfo = runtimeEntityType.AddProperty(
                "CurrentUserInfo",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("CurrentUserInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_currentUserInfo", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            currentUserInfo.AddAnnotation("Relational:ColumnType", "nvarchar");
            currentUserInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a string of up to 500 characters; the model treats it as opaque text.
            var portsOpenBitmap = runtimeEntityType.AddProperty(
                "PortsOpenBitmap",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("PortsOpenBitmap", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_portsOpenBitmap", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            portsOpenBitmap.AddAnnotation("Relational:ColumnType", "nvarchar");
            portsOpenBitmap.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool; NULL, false and true are three distinct stored states.
            var limitedScan = runtimeEntityType.AddProperty(
                "LimitedScan",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("LimitedScan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_limitedScan", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            limitedScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime stored in a SQL Server datetime column. That type accepts dates
            // from 1753 onward and rounds times to about 3 milliseconds, so a value of
            // 12:00:00.001 is read back slightly different from what was written.
            var authDate = runtimeEntityType.AddProperty(
                "AuthDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            authDate.AddAnnotation("Relational:ColumnType", "datetime");
            authDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime mapped to datetime, with the same range and rounding as AuthDate.
            var lastDetectionDate = runtimeEntityType.AddProperty(
                "LastDetectionDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetCustom).GetProperty("LastDetectionDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastDetectionDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            lastDetectionDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastDetectionDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime mapped to datetime, kept separate from LastDetectionDate and
            // LastDetectionTryDate.
            var lastCompletedDetectionDate = runtimeEntityType.AddProperty(
                "LastCompletedDetectionDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetCustom).GetProperty("LastCompletedDetectionDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastCompletedDetectionDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            lastCompletedDetectionDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastCompletedDetectionDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other dates this one is required (nullable false) and its sentinel is the
            // CLR default DateTime, January 1 of year 1. That default lies below the datetime
            // column's lower bound of 1753, so code creating an AssetCustom must assign a real
            // date here before saving.
            var kerberosAttempted = runtimeEntityType.AddProperty(
                "KerberosAttempted",
                typeof(DateTime),
                propertyInfo: typeof(AssetCustom).GetProperty("KerberosAttempted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_kerberosAttempted", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The datetime column type also applies to this required date, so a value before 1753
            // cannot be stored.
            kerberosAttempted.AddAnnotation("Relational:ColumnType", "datetime");
            kerberosAttempted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 300 characters, backed by _authenticationID.
            var authenticationID = runtimeEntityType.AddProperty(
                "AuthenticationID",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthenticationID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authenticationID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            authenticationID.AddAnnotation("Relational:ColumnType", "nvarchar");
            authenticationID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool; it is one of several scanned flags on this type, each mapped to its
            // own independent column.
            var wmiScanned = runtimeEntityType.AddProperty(
                "WmiScanned",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("WmiScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_wmiScanned", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            wmiScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, independent of the other scanned flags.
            var sshScanned = runtimeEntityType.AddProperty(
                "SshScanned",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("SshScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_sshScanned", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sshScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 200 characters, backed by _lastCompletedDetectionMethod.
            var lastCompletedDetectionMethod = runtimeEntityType.AddProperty(
                "LastCompletedDetectionMethod",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LastCompletedDetectionMethod", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastCompletedDetectionMethod", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            lastCompletedDetectionMethod.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastCompletedDetectionMethod.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, independent of the other scanned flags.
            var snmpScanned = runtimeEntityType.AddProperty(
                "SnmpScanned",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("SnmpScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_snmpScanned", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            snmpScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 200 characters, backed by _authRealm.
            var authRealm = runtimeEntityType.AddProperty(
                "AuthRealm",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthRealm", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authRealm", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            authRealm.AddAnnotation("Relational:ColumnType", "nvarchar");
            authRealm.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, independent of the other scanned flags.
            var agentScanned = runtimeEntityType.AddProperty(
                "AgentScanned",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("AgentScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_agentScanned", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            agentScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters, backed by _vPpOrgID; the property name is
            // used as it stands.
            var vPpOrgID = runtimeEntityType.AddProperty(
                "VPpOrgID",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("VPpOrgID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_vPpOrgID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            vPpOrgID.AddAnnotation("Relational:ColumnType", "nvarchar");
            vPpOrgID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, the last of the scanned flags in this method.
            var cloudScanned = runtimeEntityType.AddProperty(
                "CloudScanned",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("CloudScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_cloudScanned", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            cloudScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable decimal with precision 18 and scale 0, so up to 18 digits and no fractional
            // part. A cost such as 12.75 cannot be stored with its fraction; only whole-number
            // amounts up to 999,999,999,999,999,999 fit.
            var purchaseCost = runtimeEntityType.AddProperty(
                "PurchaseCost",
                typeof(decimal?),
                propertyInfo: typeof(AssetCustom).GetProperty("PurchaseCost", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_purchaseCost", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            // The explicit "decimal(18, 0)" column type matches the precision and scale given to
            // AddProperty, so the model and the database column agree on the shape of the value.
            purchaseCost.AddAnnotation("Relational:ColumnType", "decimal(18, 0)");
            purchaseCost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 100 characters, backed by _ipV6RDP.
            var ipV6RDP = runtimeEntityType.AddProperty(
                "IpV6RDP",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("IpV6RDP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_ipV6RDP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            ipV6RDP.AddAnnotation("Relational:ColumnType", "nvarchar");
            ipV6RDP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime mapped to datetime, with the same range and rounding as the other
            // datetime columns.
            var lastDetectionTryDate = runtimeEntityType.AddProperty(
                "LastDetectionTryDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetCustom).GetProperty("LastDetectionTryDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastDetectionTryDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            lastDetectionTryDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastDetectionTryDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, backed by _isVirtual.
            var isVirtual = runtimeEntityType.AddProperty(
                "IsVirtual",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("IsVirtual", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_isVirtual", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            isVirtual.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 100 characters, backed by _wifiWlAdapterIP.
            var wifiWlAdapterIP = runtimeEntityType.AddProperty(
                "WifiWlAdapterIP",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("WifiWlAdapterIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_wifiWlAdapterIP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            wifiWlAdapterIP.AddAnnotation("Relational:ColumnType", "nvarchar");
            wifiWlAdapterIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 100 characters, backed by _authIP.
            var authIP = runtimeEntityType.AddProperty(
                "AuthIP",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authIP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            authIP.AddAnnotation("Relational:ColumnType", "nvarchar");
            authIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, separate from Archived and Disabled; only Disabled is required.
            var excluded = runtimeEntityType.AddProperty(
                "Excluded",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("Excluded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_excluded", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            excluded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 500 characters, backed by _rootFolderDetectionType.
            var rootFolderDetectionType = runtimeEntityType.AddProperty(
                "RootFolderDetectionType",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("RootFolderDetectionType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_rootFolderDetectionType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            rootFolderDetectionType.AddAnnotation("Relational:ColumnType", "nvarchar");
            rootFolderDetectionType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 150 characters; the name is used exactly as declared on
            // AssetCustom.
            var splitA = runtimeEntityType.AddProperty(
                "SplitA",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("SplitA", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_splitA", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            splitA.AddAnnotation("Relational:ColumnType", "nvarchar");
            splitA.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 255 characters, backed by _writeLocation.
            var writeLocation = runtimeEntityType.AddProperty(
                "WriteLocation",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("WriteLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_writeLocation", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            writeLocation.AddAnnotation("Relational:ColumnType", "nvarchar");
            writeLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0 and no generation, so an entity that never sets OptIn
            // is saved with 0 and that 0 is a real stored value.
            var optIn = runtimeEntityType.AddProperty(
                "OptIn",
                typeof(int),
                propertyInfo: typeof(AssetCustom).GetProperty("OptIn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_optIn", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            optIn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 200 characters, backed by _lastDetectionTryMethod.
            var lastDetectionTryMethod = runtimeEntityType.AddProperty(
                "LastDetectionTryMethod",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("LastDetectionTryMethod", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_lastDetectionTryMethod", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            lastDetectionTryMethod.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastDetectionTryMethod.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Only three characters are allowed here, far fewer than any other string on this
            // type. A value such as "ABCD" does not fit the column, so code filling AuthDomain
            // must keep it to three characters or fewer.
            var authDomain = runtimeEntityType.AddProperty(
                "AuthDomain",
                typeof(string),
                propertyInfo: typeof(AssetCustom).GetProperty("AuthDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_authDomain", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 3);
            authDomain.AddAnnotation("Relational:ColumnType", "nvarchar");
            authDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, backed by _archived.
            var archived = runtimeEntityType.AddProperty(
                "Archived",
                typeof(bool?),
                propertyInfo: typeof(AssetCustom).GetProperty("Archived", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetCustom).GetField("_archived", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            archived.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only property whose backing field is the auto-property field of Lastchanged
            // rather than a named private field, and the only one referenced through the fully
            // qualified global:: type name. The local variable is named lastChanged, but the EF
            // property name stays "Lastchanged", which is the name queries and configuration must
            // use.
            var lastChanged = runtimeEntityType.AddProperty(
                "Lastchanged",
                typeof(DateTime),
                propertyInfo: typeof(AssetCustom).GetProperty("Lastchanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetCustom).GetField("<Lastchanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Mapped to datetime, so the 1753 lower bound and roughly 3 millisecond rounding apply
            // here too.
            lastChanged.AddAnnotation("Relational:ColumnType", "datetime");
            lastChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key uses the AssetId property object created above; passing the captured
            // variable ties the key to that exact property instance in the model.
            var key = runtimeEntityType.AddKey(
                new[] { assetId });
            // Marking this key as primary is what makes AssetId the identity EF uses to track
            // entities and build UPDATE and DELETE statements. This must follow AddKey, because
            // SetPrimaryKey takes the key object that AddKey returned.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on SiteLocationID, so many assets may share one site location. It
            // is unnamed in the model, which is why it counts toward unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { siteLocationID });
            // Second unnamed, non-unique index, on the nullable AssetCustomID; together with the
            // first it accounts for the two indexes reserved when the type was added.
            var index0 = runtimeEntityType.AddIndex(
                new[] { assetCustomID });

            // At this point the type has its properties, primary key and indexes; anything else
            // the model needs for AssetCustom has to be attached to the returned object by the
            // caller.
            return runtimeEntityType;
        }
    }
}
