/*
 * Describes the CiscoWirelessClient entity to Entity Framework Core as runtime metadata, so the
 * model can be used without building it from conventions at startup. Create registers the entity
 * type on a RuntimeModel, adds its sixteen mapped properties with their SQL Server column types,
 * lengths, nullability and value-generation rules, and sets Idx as the primary key.
 * CreateAnnotations then takes the entity type that Create returned and attaches table-level
 * settings that place it in the dbo.CiscoWirelessClients table. Each property is bound by
 * reflection to both its public property and its auto-property backing field, so renaming or
 * reshaping a member of CiscoWirelessClient means updating the matching block here.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework internal infrastructure rather than API for application
    /// code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class CiscoWirelessClientEntityType
    {
        /// <summary>
        /// Builds and returns the entity type. It adds properties first and the key last, because
        /// AddKey needs the already-created Idx property object. baseEntityType stays null unless a
        /// parent entity type is passed in.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here (16 properties, 0 foreign keys, 0 unnamed indexes, 1 key)
            // match the AddProperty and AddKey calls below. Keep them in step when a property, key
            // or index is added or removed. sharedClrType false means this CLR type maps to
            // exactly one entity type.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.CiscoWirelessClient",
                typeof(global::PrineMex.Domain.CiscoWirelessClient),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 16,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // Idx is the identity key. ValueGenerated.OnAdd with sentinel 0L means an entity whose
            // Idx is still 0 counts as new, and the database supplies the value on insert. For
            // example, a new object with Idx == 0 is inserted without an Idx, and the generated
            // number is read back. afterSaveBehavior Throw makes changing Idx on an already saved
            // entity an error instead of a silent update.
            var idx = runtimeEntityType.AddProperty(
                "Idx",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("Idx", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<Idx>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Stored as a SQL Server bigint, which matches the CLR long.
            idx.AddAnnotation("Relational:ColumnType", "bigint");
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY, which
            // is where the OnAdd value above comes from.
            idx.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The reflection lookups use DeclaredOnly, so the property and its
            // "<Name>k__BackingField" field must be declared on CiscoWirelessClient itself.
            // GetField returns null if the member is not an auto-property with that exact name.
            // nullable true with maxLength 255 allows NULL and caps the value at 255 characters.
            var systemName = runtimeEntityType.AddProperty(
                "SystemName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("SystemName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<SystemName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255,
                sentinel: null);
            // nvarchar stores Unicode text. The length limit comes from maxLength on the property
            // rather than from this type name.
            systemName.AddAnnotation("Relational:ColumnType", "nvarchar");
            // None means SQL Server generates nothing for this column. This is consistent with
            // ValueGenerated.Never above, so the application always provides the value.
            systemName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SKUName is an optional string capped at 50 characters.
            var sKUName = runtimeEntityType.AddProperty(
                "SKUName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("SKUName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<SKUName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            // varchar is non-Unicode. Characters outside the column's code page may not
            // round-trip, unlike the nvarchar columns in this entity.
            sKUName.AddAnnotation("Relational:ColumnType", "varchar");
            sKUName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SerialNumber follows the same pattern as SystemName: optional, up to 255 characters,
            // with the value always set by the application.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("SerialNumber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<SerialNumber>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255,
                sentinel: null);
            serialNumber.AddAnnotation("Relational:ColumnType", "nvarchar");
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AssetID is a non-nullable int because nullable is not passed and defaults to false,
            // so it is required. Sentinel 0 is the unset marker, but with ValueGenerated.Never the
            // value 0 is still written as is. No column type annotation is added, so the
            // provider's default mapping for int applies. The annotation is chained straight onto
            // the call because no variable is kept for this property.
            runtimeEntityType.AddProperty(
                "AssetID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("AssetID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<AssetID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0).AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AuthenticationStatus is an optional Unicode string of at most 50 characters.
            var authenticationStatus = runtimeEntityType.AddProperty(
                "AuthenticationStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("AuthenticationStatus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<AuthenticationStatus>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            authenticationStatus.AddAnnotation("Relational:ColumnType", "nvarchar");
            authenticationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Channel is an int? and the only nullable numeric column here. A null channel is
            // stored as NULL and no sentinel is given. Like AssetID, it relies on the provider's
            // default int mapping.
            runtimeEntityType.AddProperty(
                "Channel",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("Channel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<Channel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save).AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WLCIP omits nullable: true, unlike the other strings, so it is a required column.
            // Saving a client with a null WLCIP is rejected instead of storing NULL.
            var wLCIP = runtimeEntityType.AddProperty(
                "WLCIP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("WLCIP", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<WLCIP>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            // Non-Unicode, with the 50-character limit set on the property above.
            wLCIP.AddAnnotation("Relational:ColumnType", "varchar");
            wLCIP.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WLCMac is an optional varchar limited to 50 characters.
            var wLCMac = runtimeEntityType.AddProperty(
                "WLCMac",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("WLCMac", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<WLCMac>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            wLCMac.AddAnnotation("Relational:ColumnType", "varchar");
            wLCMac.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status allows up to 100 characters, more than the other short text columns, and is
            // optional.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 100,
                sentinel: null);
            status.AddAnnotation("Relational:ColumnType", "varchar");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DateFirstSeen uses ValueGenerated.OnAddOrUpdate with Ignore before and after save.
            // Entity Framework never sends this column in INSERT or UPDATE statements, so any
            // value set in code is dropped, and the database value is read back after each save.
            // The sentinel is DateTime.MinValue (0001-01-01, Unspecified kind), the default for an
            // unset non-nullable DateTime.
            var dateFirstSeen = runtimeEntityType.AddProperty(
                "DateFirstSeen",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("DateFirstSeen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<DateFirstSeen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // Mapped to SQL Server datetime, whose range and precision are narrower than
            // System.DateTime's.
            dateFirstSeen.AddAnnotation("Relational:ColumnType", "datetime");
            // No SQL Server value-generation strategy is attached here. Whatever fills the column
            // on insert or update comes from the database side, not from this metadata.
            dateFirstSeen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The CLR member is named Username, and that spelling must match the property and
            // backing-field lookups. The local variable's different casing has no effect on the
            // mapping.
            var userName = runtimeEntityType.AddProperty(
                "Username",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("Username", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<Username>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            userName.AddAnnotation("Relational:ColumnType", "nvarchar");
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // HostName is an optional Unicode string of up to 255 characters.
            var hostName = runtimeEntityType.AddProperty(
                "HostName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("HostName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<HostName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255,
                sentinel: null);
            hostName.AddAnnotation("Relational:ColumnType", "nvarchar");
            hostName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IpAddress is stored as optional text of up to 50 characters, with no format check in
            // this mapping.
            var ipAddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("IpAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<IpAddress>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            ipAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            ipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MacAddress is optional Unicode text of at most 50 characters. The WLCMac column
            // above, by contrast, uses varchar.
            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("MacAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<MacAddress>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            macAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ModelNumber is optional and allows up to 255 characters. It is the last of the
            // sixteen properties counted in AddEntityType.
            var modelNumber = runtimeEntityType.AddProperty(
                "ModelNumber",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetProperty("ModelNumber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.CiscoWirelessClient).GetField("<ModelNumber>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255,
                sentinel: null);
            modelNumber.AddAnnotation("Relational:ColumnType", "nvarchar");
            modelNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Builds the single key from the idx property object created above. This is the one
            // key promised by keyCount: 1.
            var key = runtimeEntityType.AddKey(
                new[] { idx });
            // Making that key primary is what lets Entity Framework track, find and update rows by
            // Idx.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the entity type with properties and key in place, but without
            // the table annotations from CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational and SQL Server settings to the entity type returned by Create. These
        /// settings decide which database object queries and saves target.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the dbo schema. Together with TableName below, this gives the
            // target object dbo.CiscoWirelessClients.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // A null SQL query means rows come from the table itself, not from a raw SQL
            // definition.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // All queries and saves for this entity go to this table. Renaming the table in the
            // database requires changing this value.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CiscoWirelessClients");
            // A null view name and view schema keep reads on the table instead of redirecting them
            // to a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False maps the entity to an ordinary disk-based SQL Server table, not a
            // memory-optimized one.
            runtimeEntityType.AddAnnotation("SqlServer:IsMemoryOptimized", false);
        }
    }
}
