/*
 * Describes to Entity Framework Core how the Office365ActiveSyncDevice entity maps to a SQL Server
 * table, by building its runtime metadata directly. Create registers the entity type with 31
 * columns, the Id primary key and an index on Office365OrganizationId. CreateForeignKey1 then
 * links that column to the organization entity's Id key and adds the organization's
 * ActiveSyncDevices collection, and CreateAnnotations names the dbo table. The foreign-key step
 * looks up properties and keys by name, so Create must already have run for this type and the
 * principal type must already have its Id key. Most columns bind by reflection to auto-property
 * backing fields declared on ActiveSyncDevice, while the organization column is declared on
 * Office365ActiveSyncDevice itself.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain;
    using PrineMex.Domain.Office365;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;

    /// <summary>
    /// EntityFrameworkInternal marks the type as EF Core infrastructure API; its static methods
    /// keep no state and only add metadata to the model objects passed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class Office365ActiveSyncDeviceEntityType
    {
        /// <summary>
        /// Registers the entity under its full type name and fills in every scalar property, the
        /// primary key and the index. It returns the entity type, which CreateForeignKey1 and
        /// CreateAnnotations take as their argument. baseEntityType defaults to null, which makes
        /// this a root type with no inheritance parent in the model; any other value goes straight
        /// to AddEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added afterwards: 31 AddProperty calls below, one key on
            // Id, one unnamed index, and the one foreign key from CreateForeignKey1. Adding or
            // removing a property, key, index or relationship means changing the matching count
            // here too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365ActiveSyncDevice",
                typeof(Office365ActiveSyncDevice),
                baseEntityType,
                propertyCount: 31,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is read and written through the C# auto-property backing field on
            // ActiveSyncDevice. DeclaredOnly makes the lookup succeed only when the member is
            // declared on that exact class. Moving the property to another class, or giving it an
            // explicit body, leaves propertyInfo or fieldInfo null. OnAdd with sentinel 0 treats
            // an entity whose Id is still 0 as new, so the value comes from the database.
            // PropertySaveBehavior.Throw makes EF throw if Id is changed after the row has been
            // saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Seed 1 and increment 1: the first inserted row gets Id 1 and the next gets 2, with
            // SQL Server assigning each value on insert.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            // Marks Id as an IDENTITY column, which is what lets the OnAdd generation above be
            // done by the database rather than by EF.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each nullable string column follows the same pattern: the CLR property on
            // ActiveSyncDevice, nullable: true so that null is stored as NULL, and its own
            // maxLength, which is 150 characters for SerialNumber.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<SerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            // Sets the store type name to nvarchar, SQL Server's Unicode string type, for this
            // column.
            serialNumber.AddAnnotation("Relational:ColumnType", "nvarchar");
            // Strategy None keeps SQL Server from treating this column as an identity or sequence
            // column, so EF sends the value the application set.
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var clientType = runtimeEntityType.AddProperty(
                "ClientType",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("ClientType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<ClientType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            clientType.AddAnnotation("Relational:ColumnType", "nvarchar");
            clientType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var deviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            deviceType.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OS allows 256 characters instead of 150, like FriendlyName, Version and several
            // others. The limits vary per column, so check each maxLength before assuming a size.
            var os = runtimeEntityType.AddProperty(
                "OS",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("OS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<OS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            os.AddAnnotation("Relational:ColumnType", "nvarchar");
            os.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var oSLanguage = runtimeEntityType.AddProperty(
                "OSLanguage",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("OSLanguage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<OSLanguage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            oSLanguage.AddAnnotation("Relational:ColumnType", "nvarchar");
            oSLanguage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var friendlyName = runtimeEntityType.AddProperty(
                "FriendlyName",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("FriendlyName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<FriendlyName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            friendlyName.AddAnnotation("Relational:ColumnType", "nvarchar");
            friendlyName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local is named model_ because C# does not allow a local named model in a method
            // whose parameter is already called model.
            var model_ = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            model_.AddAnnotation("Relational:ColumnType", "nvarchar");
            model_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WindowsBuild is limited to 20 characters, the shortest limit in this type.
            var windowsBuild = runtimeEntityType.AddProperty(
                "WindowsBuild",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WindowsBuild", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WindowsBuild>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            windowsBuild.AddAnnotation("Relational:ColumnType", "nvarchar");
            windowsBuild.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var windowsOSDescription = runtimeEntityType.AddProperty(
                "WindowsOSDescription",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WindowsOSDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WindowsOSDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            windowsOSDescription.AddAnnotation("Relational:ColumnType", "nvarchar");
            windowsOSDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var windowsProductName = runtimeEntityType.AddProperty(
                "WindowsProductName",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WindowsProductName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WindowsProductName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            windowsProductName.AddAnnotation("Relational:ColumnType", "nvarchar");
            windowsProductName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var wSManAPIVersion = runtimeEntityType.AddProperty(
                "WSManAPIVersion",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WSManAPIVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WSManAPIVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            wSManAPIVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            wSManAPIVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<Version>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            version.AddAnnotation("Relational:ColumnType", "nvarchar");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var biosVersion = runtimeEntityType.AddProperty(
                "BiosVersion",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("BiosVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<BiosVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            biosVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            biosVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var activeSyncID = runtimeEntityType.AddProperty(
                "ActiveSyncID",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("ActiveSyncID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<ActiveSyncID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            activeSyncID.AddAnnotation("Relational:ColumnType", "nvarchar");
            activeSyncID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var adminDisplayName = runtimeEntityType.AddProperty(
                "AdminDisplayName",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("AdminDisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<AdminDisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            adminDisplayName.AddAnnotation("Relational:ColumnType", "nvarchar");
            adminDisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserAgent has the largest limit here, 500 characters.
            var userAgent = runtimeEntityType.AddProperty(
                "UserAgent",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("UserAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<UserAgent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            userAgent.AddAnnotation("Relational:ColumnType", "nvarchar");
            userAgent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Date properties use DateTime? with nullable: true, so a missing value is stored as
            // NULL and no maxLength applies.
            var lastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The SQL Server datetime type holds dates from 1753 onward, rounded to about 3 ms.
            // Values outside that range, or finer than that, are not kept exactly as given.
            lastUpdated.AddAnnotation("Relational:ColumnType", "datetime");
            lastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var biosDate = runtimeEntityType.AddProperty(
                "BiosDate",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("BiosDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<BiosDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            biosDate.AddAnnotation("Relational:ColumnType", "datetime");
            biosDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var allowOverRule = runtimeEntityType.AddProperty(
                "AllowOverRule",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("AllowOverRule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<AllowOverRule>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            allowOverRule.AddAnnotation("Relational:ColumnType", "datetime");
            allowOverRule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var androidSecurityPatchLevel = runtimeEntityType.AddProperty(
                "AndroidSecurityPatchLevel",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("AndroidSecurityPatchLevel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<AndroidSecurityPatchLevel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            androidSecurityPatchLevel.AddAnnotation("Relational:ColumnType", "datetime");
            androidSecurityPatchLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantId maps Guid? to uniqueidentifier; null is allowed, and no value is generated
            // for it.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(Guid?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("TenantId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<TenantId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tenantId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastUpdatedLocation = runtimeEntityType.AddProperty(
                "LastUpdatedLocation",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastUpdatedLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastUpdatedLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            lastUpdatedLocation.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastUpdatedLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ipAddress = runtimeEntityType.AddProperty(
                "IPAddress",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("IPAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<IPAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            ipAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            ipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ssPatchLevel = runtimeEntityType.AddProperty(
                "SSPatchLevel",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("SSPatchLevel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<SSPatchLevel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ssPatchLevel.AddAnnotation("Relational:ColumnType", "datetime");
            ssPatchLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var windowsCurrentBuild = runtimeEntityType.AddProperty(
                "WindowsCurrentBuild",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WindowsCurrentBuild", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WindowsCurrentBuild>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            windowsCurrentBuild.AddAnnotation("Relational:ColumnType", "datetime");
            windowsCurrentBuild.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other string columns, DeviceId gets no maxLength, so no length limit is
            // recorded for it in this model.
            var deviceID = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            deviceID.AddAnnotation("Relational:ColumnType", "datetime");
            deviceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var iCCID = runtimeEntityType.AddProperty(
                "ICCID",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("ICCID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<ICCID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            iCCID.AddAnnotation("Relational:ColumnType", "nvarchar");
            iCCID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            macAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PhysicalMemoryMB has no column-type annotation, so the provider's default mapping
            // for int applies; null means the value is absent.
            var physicalMemoryMB = runtimeEntityType.AddProperty(
                "PhysicalMemoryMB",
                typeof(int?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("PhysicalMemoryMB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<PhysicalMemoryMB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            physicalMemoryMB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Office365OrganizationId is the only property looked up on Office365ActiveSyncDevice
            // instead of ActiveSyncDevice. Besides Id, it is the only property without nullable:
            // true, so every row must hold a value. Sentinel 0 marks the unset value, and
            // CreateForeignKey1 finds this property by its exact name.
            var office365OrganizationId = runtimeEntityType.AddProperty(
                "Office365OrganizationId",
                typeof(int),
                propertyInfo: typeof(Office365ActiveSyncDevice).GetProperty("Office365OrganizationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365ActiveSyncDevice).GetField("<Office365OrganizationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            office365OrganizationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds the single property Id. SetPrimaryKey takes the key object that AddKey
            // returns, so the two calls must stay in this order.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on Office365OrganizationId supports lookups of one organization's
            // devices, such as loading the organization's ActiveSyncDevices collection.
            var index = runtimeEntityType.AddIndex(
                new[] { office365OrganizationId });

            // The returned type is what CreateForeignKey1 expects as declaringEntityType and what
            // CreateAnnotations takes as its argument.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each device row to one organization. declaringEntityType must be the type built by
        /// Create, and principalEntityType must already have a key on its Id property. FindProperty
        /// and FindKey look up by name, so if Create has not run, or a name differs, they return
        /// null. AddForeignKey would then get null in place of the property or key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete removes an organization's devices when the organization is deleted.
            // required: true means a device cannot exist without an organization, which matches
            // the non-nullable Office365OrganizationId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Office365OrganizationId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the collection navigation only on the organization side (onDependent: false),
            // so Office365Organization.ActiveSyncDevices holds the devices and this call adds no
            // navigation back from the device. eagerLoaded: true makes EF load the devices
            // whenever organizations are queried, without an explicit Include. Unlike the lookups
            // in Create, these reflection flags also accept non-public members.
            principalEntityType.AddNavigation("ActiveSyncDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365ActiveSyncDevice>),
                propertyInfo: typeof(Office365Organization).GetProperty("ActiveSyncDevices", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<ActiveSyncDevices>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Records the relational mapping for the whole entity: rows live in a table, and the
        /// function, SQL query and view annotations are set to null so that no other source
        /// applies.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the dbo schema, so SQL refers to it as
            // dbo.Office365ActiveSyncDevice.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is fixed here, so renaming the class does not rename the table as
            // long as this annotation stays.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365ActiveSyncDevice");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps the table under migrations, so schema changes to this entity show up in
            // the migrations EF creates.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
