/*
 * Tells Entity Framework Core at run time how the LinuxNetworkDetection domain class maps to a SQL
 * Server table: its columns, key and index, and its required link to Asset. Create registers the
 * entity type with 17 scalar properties, an identity primary key and a non-unique index on
 * fkAssetID. CreateForeignKey1 looks up fkAssetID on that type and the Id key on the principal, so
 * it must run after both entity types have been built. CreateAnnotations attaches the schema and
 * table name. All three methods only add metadata to the RuntimeModel or entity type passed in and
 * keep no state of their own.
 */
namespace PrineMex.DL.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    
    /// <summary>
    /// The attribute marks the class as Entity Framework infrastructure, not as an API for
    /// application code to call directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class LinuxNetworkDetectionEntityType
    {
        /// <summary>
        /// Registers the entity type under the full CLR name of the domain class, then adds every
        /// scalar property, the primary key and the index, and returns the type so later steps can
        /// attach the foreign key and table annotations. baseEntityType is passed through
        /// unchanged, so null leaves the type without a base in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: 17 properties below, one navigation and one
            // foreign key in CreateForeignKey1, and one unnamed index and one key in this method.
            // Update them together with any member that is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxNetworkDetection",
                typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection),
                baseEntityType,
                propertyCount: 17,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound by reflection to a public instance property declared directly
            // on LinuxNetworkDetection, since DeclaredOnly excludes inherited members, and to that
            // auto-property's backing field. Renaming the property on the domain class without
            // changing these strings makes the lookups return null. The database fills the key on
            // insert. Sentinel 0 marks an unsaved row, so a new detection with key 0 is inserted
            // without that column and receives the identity value. Throw makes any change to the
            // key of a saved row fail.
            var pkLinuxNetworkDetectionID = runtimeEntityType.AddProperty(
                "pkLinuxNetworkDetectionID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("pkLinuxNetworkDetectionID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<pkLinuxNetworkDetectionID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column name equals the property name. Properties without this annotation take
            // their property name as the column name, so the outcome is the same for them.
            pkLinuxNetworkDetectionID.AddAnnotation("Relational:ColumnName", "pkLinuxNetworkDetectionID");
            // IdentityColumn pairs the OnAdd generation above with a SQL Server IDENTITY column.
            pkLinuxNetworkDetectionID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The foreign key to Asset is never generated. The caller must set it to the Id of an
            // existing Asset, and 0 is its unset value.
            var fkAssetID = runtimeEntityType.AddProperty(
                "fkAssetID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("fkAssetID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<fkAssetID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // None means SQL Server produces no value for this column. Every non-key property in
            // this method carries the same annotation.
            fkAssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The nullable text properties share one shape: maxLength 200 in the model agrees with
            // nvarchar(200) in the database, so a 201-character value does not fit the column. A
            // null value is stored as NULL.
            var AgentVersion = runtimeEntityType.AddProperty(
                "AgentVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("AgentVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<AgentVersion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            AgentVersion.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            AgentVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IP, IPv4 and IPv6 are three separate columns of the same string shape, and the model
            // checks no address format on any of them.
            var IP = runtimeEntityType.AddProperty(
                "IP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("IP", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<IP>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            IP.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            IP.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var IPv4 = runtimeEntityType.AddProperty(
                "IPv4",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("IPv4", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<IPv4>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            IPv4.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            IPv4.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IPv6 names its column explicitly, but the name matches the property, so the column
            // is the same as it would be by default.
            var IPv6 = runtimeEntityType.AddProperty(
                "IPv6",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("IPv6", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<IPv6>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            IPv6.AddAnnotation("Relational:ColumnName", "IPv6");
            IPv6.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            IPv6.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The MAC address is kept as free text of up to 200 characters. The model enforces no
            // separator or length pattern beyond that limit.
            var MACAddress = runtimeEntityType.AddProperty(
                "MACAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("MACAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<MACAddress>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            MACAddress.AddAnnotation("Relational:ColumnName", "MACAddress");
            MACAddress.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            MACAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the only DateTime property and it is not nullable. Its sentinel is
            // default(DateTime), the value an unassigned property holds.
            var LastDetectionTime = runtimeEntityType.AddProperty(
                "LastDetectionTime",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("LastDetectionTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<LastDetectionTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // SQL Server datetime stores time in steps of roughly 3.33 ms, rounding to .000, .003
            // or .007 seconds. A value read back can therefore differ from the one written in the
            // last fraction of a second; for example, .001 s is stored as .000.
            LastDetectionTime.AddAnnotation("Relational:ColumnType", "datetime");
            LastDetectionTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MachineName follows the same nullable nvarchar(200) pattern as the other text
            // columns.
            var MachineName = runtimeEntityType.AddProperty(
                "MachineName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("MachineName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<MachineName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            MachineName.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            MachineName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The Origin* properties are separate columns from AgentVersion, IP and MachineName,
            // and no link between their values is set in the model.
            var OriginAgentVersion = runtimeEntityType.AddProperty(
                "OriginAgentVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("OriginAgentVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<OriginAgentVersion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            OriginAgentVersion.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            OriginAgentVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var OriginHostname = runtimeEntityType.AddProperty(
                "OriginHostname",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("OriginHostname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<OriginHostname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            // OriginHostname also names its column explicitly, and that name equals the property
            // name.
            OriginHostname.AddAnnotation("Relational:ColumnName", "OriginHostname");
            OriginHostname.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            OriginHostname.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var OriginIP = runtimeEntityType.AddProperty(
                "OriginIP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("OriginIP", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<OriginIP>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            OriginIP.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            OriginIP.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RecordID is the only nullable integer. Null is both its sentinel and a valid stored
            // value, and it has no generation or length limit.
            var RecordID = runtimeEntityType.AddProperty(
                "RecordID",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("RecordID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<RecordID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            RecordID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RecordReceived is held as nvarchar text rather than a date type. Any sorting or
            // comparison on it in SQL therefore follows string order, not time order.
            var RecordReceived = runtimeEntityType.AddProperty(
                "RecordReceived",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("RecordReceived", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<RecordReceived>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            RecordReceived.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            RecordReceived.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AssetType is a text column on the detection itself and is separate from the related
            // Asset row reached through fkAssetID.
            var AssetType = runtimeEntityType.AddProperty(
                "AssetType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("AssetType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<AssetType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            AssetType.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            AssetType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Domain follows the same nullable nvarchar(200) pattern.
            var Domain = runtimeEntityType.AddProperty(
                "Domain",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("Domain", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<Domain>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            Domain.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            Domain.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OSCaption is the last of the 17 properties counted in AddEntityType.
            var OSCaption = runtimeEntityType.AddProperty(
                "OSCaption",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("OSCaption", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<OSCaption>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            OSCaption.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            OSCaption.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a single-column primary key over the identity property. SetPrimaryKey must
            // follow AddKey because it takes the key object that AddKey returns.
            var pk = runtimeEntityType.AddKey(
                new[] { pkLinuxNetworkDetectionID });
            runtimeEntityType.SetPrimaryKey(pk);

            // The index on fkAssetID is not unique, so many detections may point to the same
            // Asset. Queries that filter or join by asset can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { fkAssetID },
                unique: false);

            // The entity type is returned with properties, key and index in place, but with no
            // foreign key or table annotations yet.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links fkAssetID on the detection to the key over Asset's Id property. FindProperty and
        /// FindKey only see members that already exist, so Create must have run on the declaring
        /// type, and the principal must already have its Id key, before this method is called.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting an Asset also deletes every detection that points to it.
            // Required means fkAssetID must name an existing Asset when the row is saved.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("fkAssetID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds a navigation on the dependent side named LinuxNetworkDetection and typed as
            // Asset, bound through the same property and backing-field lookup as the scalar
            // properties. No inverse navigation is added on the principal here. Because
            // eagerLoaded is false, the related Asset is loaded only when a query asks for it, for
            // example with Include.
            var linuxNetworkDetection = declaringEntityType.AddNavigation("LinuxNetworkDetection",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetProperty("LinuxNetworkDetection", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxNetworkDetection).GetField("<LinuxNetworkDetection>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The foreign key is returned after its navigation has been attached, so callers
            // receive the complete relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the store mapping for the entity: the table Linux_Network_Detection in schema
        /// lansystem.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query, view and view-schema names mean the entity maps only to
            // the table above.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "lansystem");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Linux_Network_Detection");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Autoincrement false applies only under the SQLite provider. On SQL Server the key
            // uses the identity strategy set in Create.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
