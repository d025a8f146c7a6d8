/*
 * Registers the IntuneDevice entity type on an EF Core RuntimeModel and describes its columns,
 * primary key and indexes for SQL Server. Create receives the model being assembled and adds the
 * entity type with the sizes of its member collections. It then adds each mapped property in turn,
 * binding it by reflection to its public property and auto-property backing field and attaching
 * SQL Server column-type and value-generation annotations. The returned property objects are kept
 * in locals so the primary key on OperatingSystemVersion and the indexes on
 * ConfigurationManagerClientEnabledFeatures and RouterId can refer to them, which is why those
 * calls come last. The finished RuntimeEntityType is returned.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    public partial class IntuneDeviceEntityType
    {
        /// <summary>
        /// Adds the entity type to the RuntimeModel passed in and returns it. The model is changed
        /// in place, since the entity type and its properties are created through the model's own
        /// builder methods. baseEntityType defaults to null, which registers IntuneDevice as a root
        /// type with no inheritance parent; a non-null value would make it a derived type sharing
        /// the base's key. The method takes no other input: every column, length, type and key
        /// decision below is fixed in code.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The string name and the Type object must describe the same class,
            // PrineMex.Domain.Intune.IntuneDevice, because EF looks the type up by name and binds
            // members through the Type. The count arguments size the entity type's internal
            // collections for properties, navigations, skip navigations, foreign keys, unnamed
            // indexes and keys, so they describe the entity's shape before any member is added.
            // Only the properties, the key and the two unnamed indexes are added in this method.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Intune.IntuneDevice",
                typeof(PrineMex.Domain.Intune.IntuneDevice),
                baseEntityType,
                propertyCount: 89,
                navigationCount: 2,
                skipNavigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Non-nullable int that becomes the primary key at the end of Create. With
            // ValueGenerated.OnAdd and sentinel 0, EF treats a value of 0 on a new entity as "not
            // set" and lets the database supply one; a new entity holding 42 would instead have 42
            // sent as is. PropertySaveBehavior.Throw makes EF throw if this value is changed on an
            // entity that has already been saved, because a tracked key cannot be edited in place.
            var operatingSystemVersion = runtimeEntityType.AddProperty(
                "OperatingSystemVersion",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("OperatingSystemVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<OperatingSystemVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Makes the column a SQL Server IDENTITY column, which is what produces the OnAdd
            // value. SQL Server rejects explicit values for an identity column unless
            // IDENTITY_INSERT is on, so new entities are expected to leave the property at its
            // sentinel 0; after the insert EF reads the generated number back into the backing
            // field, for example turning 0 into 1001.
            operatingSystemVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string. GetProperty and GetField use DeclaredOnly, so only members declared
            // directly on IntuneDevice are found, not inherited ones. The field name is the
            // backing field of the EntraObjectId auto-property; if the property is renamed or
            // given an explicit field, these lookups return null and the mapping no longer reaches
            // the member.
            var entraObjectId = runtimeEntityType.AddProperty(
                "EntraObjectId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraObjectId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraObjectId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Fixes the store type to nvarchar(50), a Unicode column holding up to 50 characters,
            // instead of letting the SQL Server provider derive one from the CLR type and max
            // length. A value longer than the column is rejected by SQL Server with a truncation
            // error rather than being cut short silently.
            entraObjectId.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // Strategy None tells the SQL Server provider that this column is neither an identity
            // nor sequence-backed, so EF sends whatever the backing field holds on insert and
            // update, null included.
            entraObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 20. That facet
            // is kept on the property itself; the relational store type is set separately by the
            // annotation that follows.
            var deviceCategoryDisplayName = runtimeEntityType.AddProperty(
                "DeviceCategoryDisplayName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceCategoryDisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceCategoryDisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the explicit store type for DeviceCategoryDisplayName; with an explicit
            // Relational:ColumnType the provider uses this text as the column type rather than
            // building one from the CLR type.
            deviceCategoryDisplayName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // No value generation: the database does not fill this column, and a null property is
            // written as NULL.
            deviceCategoryDisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0 but, unlike the key, no ValueGenerated setting, so
            // 0 is an ordinary stored value here: a device whose property was never set is saved
            // with 0 in the column. This property is one of the two indexed at the end of Create.
            var configurationManagerClientEnabledFeatures = runtimeEntityType.AddProperty(
                "ConfigurationManagerClientEnabledFeatures",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationManagerClientEnabledFeatures", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationManagerClientEnabledFeatures>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // Strategy None keeps the SQL Server provider from treating this int as an identity
            // column, even though it is a non-nullable integer like the key.
            configurationManagerClientEnabledFeatures.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a metadata maximum length of 50. PreferField means EF reads and
            // writes the auto-property backing field directly when materializing and saving, so
            // any logic placed in the WiFiMacAddress getter or setter is bypassed for this column.
            var wiFiMacAddress = runtimeEntityType.AddProperty(
                "WiFiMacAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("WiFiMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<WiFiMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Store type nvarchar(50) for the Wi-Fi MAC address column; an input of 51 characters
            // or more is refused by SQL Server on save.
            wiFiMacAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // Written from the entity only; the database generates nothing for this column.
            wiFiMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with maximum length 50. Region, City and State below follow the same
            // shape: reflection-bound property and backing field, field access preferred,
            // nvarchar(50) column, no value generation.
            var region = runtimeEntityType.AddProperty(
                "Region",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Region", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Region>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // The Region column is typed nvarchar(50), matching the maximum length recorded on the
            // property.
            region.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // No generation strategy, so a null Region on the entity is written as NULL.
            region.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for City, bound to the public property and its backing field
            // declared on IntuneDevice.
            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("City", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<City>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for City.
            city.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            city.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for State with maximum length 50; the local is named state and is
            // not related to EF entity state.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for State.
            state.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for the Bluetooth MAC address, maximum length 50, read and written
            // through its backing field.
            var bluetoothMacAddress = runtimeEntityType.AddProperty(
                "BluetoothMacAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("BluetoothMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<BluetoothMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for BluetoothMacAddress.
            bluetoothMacAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            bluetoothMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for Manufacturer; if the property or backing field cannot be found
            // by reflection, the corresponding argument is null.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Manufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for Manufacturer.
            manufacturer.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local is named model0 because model already names the method's RuntimeModel
            // parameter. EF uses only the string "Model" and the reflected members, so the local's
            // name has no effect on the mapping.
            var model0 = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for the Model column.
            model0.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            model0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for Imei with maximum length 50. It is separate from the ImeiBoolean
            // property added further down, which maps its own nullable bool column.
            var imei = runtimeEntityType.AddProperty(
                "Imei",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Imei", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Imei>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for Imei.
            imei.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            imei.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for Meid, maximum length 50, field access preferred.
            var meid = runtimeEntityType.AddProperty(
                "Meid",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Meid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Meid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for Meid.
            meid.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            meid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for Udid, maximum length 50.
            var udid = runtimeEntityType.AddProperty(
                "Udid",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Udid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Udid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for Udid.
            udid.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            udid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SerialNumber, maximum length 50. It is not part of any key or
            // index here, so duplicates across rows are not prevented by this model.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SerialNumber.
            serialNumber.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime; a null backing field is written as NULL, and a NULL column is
            // read back as null.
            var archivedDateTime = runtimeEntityType.AddProperty(
                "ArchivedDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ArchivedDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ArchivedDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // SQL Server datetime covers the years 1753 through 9999 and rounds times to .000,
            // .003 or .007 seconds. DateTime.MinValue, in year 1, therefore cannot be stored, and
            // a value of 10:15:30.1235 is read back as 10:15:30.123.
            archivedDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            archivedDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for PhoneNumber whose property metadata records a maximum length of
            // 20.
            var phoneNumber = runtimeEntityType.AddProperty(
                "PhoneNumber",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("PhoneNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<PhoneNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the PhoneNumber store type explicitly, so the column type comes from this text
            // rather than from the length facet.
            phoneNumber.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            phoneNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ChassisType, maximum length 50.
            var chassisType = runtimeEntityType.AddProperty(
                "ChassisType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ChassisType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ChassisType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ChassisType.
            chassisType.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            chassisType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string column of its own. Nothing in this mapping derives it from
            // Manufacturer, Model or SerialNumber, so whatever the entity holds is stored.
            var manufacturerModelAndSerialNumber = runtimeEntityType.AddProperty(
                "ManufacturerModelAndSerialNumber",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ManufacturerModelAndSerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ManufacturerModelAndSerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ManufacturerModelAndSerialNumber.
            manufacturerModelAndSerialNumber.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            manufacturerModelAndSerialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local is named entraJoinType, but the mapped property, field and column are all
            // JoinType; EF uses only the string and reflected members, so renaming the local
            // changes nothing.
            var entraJoinType = runtimeEntityType.AddProperty(
                "JoinType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("JoinType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<JoinType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for JoinType.
            entraJoinType.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraJoinType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrier, maximum length 50. Several related carrier
            // columns follow, each mapped independently with no link between them in this model.
            var subscriberCarrier = runtimeEntityType.AddProperty(
                "SubscriberCarrier",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrier.
            subscriberCarrier.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for CellularTechnology, maximum length 50, read and written through
            // its backing field.
            var cellularTechnology = runtimeEntityType.AddProperty(
                "CellularTechnology",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("CellularTechnology", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<CellularTechnology>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for CellularTechnology.
            cellularTechnology.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            cellularTechnology.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierStd, maximum length 50.
            var subscriberCarrierStd = runtimeEntityType.AddProperty(
                "SubscriberCarrierStd",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierStd", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierStd>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierStd.
            subscriberCarrierStd.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierStd.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierStd2, a column separate from
            // SubscriberCarrierStd.
            var subscriberCarrierStd2 = runtimeEntityType.AddProperty(
                "SubscriberCarrierStd2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierStd2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierStd2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierStd2.
            subscriberCarrierStd2.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierStd2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierUpperCaseString. No conversion or casing rule
            // is attached here, so the text is stored exactly as the entity holds it.
            var subscriberCarrierUpperCaseString = runtimeEntityType.AddProperty(
                "SubscriberCarrierUpperCaseString",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierUpperCaseString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierUpperCaseString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierUpperCaseString.
            subscriberCarrierUpperCaseString.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierUpperCaseString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 255. As with the
            // other strings, the relational column type is given separately below.
            var subscriberCarrierLowerCaseString = runtimeEntityType.AddProperty(
                "SubscriberCarrierLowerCaseString",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierLowerCaseString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierLowerCaseString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            // Sets the explicit store type of SubscriberCarrierLowerCaseString; the provider uses
            // this text for the column rather than a type derived from the 255 length facet.
            subscriberCarrierLowerCaseString.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierLowerCaseString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for CellularTechnologyLowerCase; no value converter is attached, so
            // any casing is the caller's responsibility.
            var cellularTechnologyLowerCase = runtimeEntityType.AddProperty(
                "CellularTechnologyLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("CellularTechnologyLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<CellularTechnologyLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for CellularTechnologyLowerCase.
            cellularTechnologyLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            cellularTechnologyLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierOtherChars, maximum length 50.
            var subscriberCarrierOtherChars = runtimeEntityType.AddProperty(
                "SubscriberCarrierOtherChars",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierOtherChars", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierOtherChars>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierOtherChars.
            subscriberCarrierOtherChars.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierOtherChars.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. No ValueGenerated setting or computed SQL is attached in this
            // call, so EF treats it as a plain writable column and sends the entity's value on
            // both insert and update.
            var archivedDateTimeComputed = runtimeEntityType.AddProperty(
                "ArchivedDateTimeComputed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ArchivedDateTimeComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ArchivedDateTimeComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Stored as SQL Server datetime, so the same 1753 lower bound and the rounding to
            // three-hundredths of a second apply as for ArchivedDateTime.
            archivedDateTimeComputed.AddAnnotation("Relational:ColumnType", "datetime");
            archivedDateTimeComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, unlike the int OperatingSystemVersion key; the two are independent
            // columns with no link in this model.
            var operatingSystemVersionLowerCase = runtimeEntityType.AddProperty(
                "OperatingSystemVersionLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("OperatingSystemVersionLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<OperatingSystemVersionLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for OperatingSystemVersionLowerCase.
            operatingSystemVersionLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            operatingSystemVersionLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 100.
            var modelLowerCase = runtimeEntityType.AddProperty(
                "ModelLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ModelLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ModelLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // Sets the explicit store type for ModelLowerCase; this text decides the column type.
            modelLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            modelLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime; the underscore in the name is kept as is in the column name,
            // since no other column name is configured.
            var latestDeviceAttestationData_DateTime = runtimeEntityType.AddProperty(
                "LatestDeviceAttestationData_DateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("LatestDeviceAttestationData_DateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<LatestDeviceAttestationData_DateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column; a DateTime before 1753 cannot be saved here.
            latestDeviceAttestationData_DateTime.AddAnnotation("Relational:ColumnType", "datetime");
            latestDeviceAttestationData_DateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for OdataType, maximum length 50.
            var odataType = runtimeEntityType.AddProperty(
                "OdataType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("OdataType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<OdataType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for OdataType.
            odataType.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            odataType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for Model2, a column separate from Model; nothing here copies one
            // into the other.
            var model2 = runtimeEntityType.AddProperty(
                "Model2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("Model2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<Model2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for Model2.
            model2.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            model2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime for DeviceHealthAttestationState_LastUpdateDateTime, field access
            // preferred.
            var deviceHealthAttestationState_LastUpdateDateTime = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_LastUpdateDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_LastUpdateDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_LastUpdateDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column, subject to the 1753 to 9999 range and the
            // three-hundredths-of-a-second rounding.
            deviceHealthAttestationState_LastUpdateDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            deviceHealthAttestationState_LastUpdateDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable long, so sizes above the int limit fit: 16 GiB is 17,179,869,184 bytes,
            // past int's maximum of 2,147,483,647 but well inside long.
            var physicalMemoryInBytes = runtimeEntityType.AddProperty(
                "PhysicalMemoryInBytes",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("PhysicalMemoryInBytes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<PhysicalMemoryInBytes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // bigint is SQL Server's 64-bit integer type, the same range as long, so no value can
            // overflow on the way in or out.
            physicalMemoryInBytes.AddAnnotation("Relational:ColumnType", "bigint");
            physicalMemoryInBytes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool. No column type annotation is added, so the SQL Server provider's
            // default mapping for bool applies, and null is kept as NULL rather than false.
            var imeiBoolean = runtimeEntityType.AddProperty(
                "ImeiBoolean",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ImeiBoolean", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ImeiBoolean>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // No generation strategy; a null ImeiBoolean stays NULL and is not defaulted by the
            // database through this mapping.
            imeiBoolean.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for AudioRoutingCompatible, with the provider's default bool column
            // type.
            var audioRoutingCompatible = runtimeEntityType.AddProperty(
                "AudioRoutingCompatible",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("AudioRoutingCompatible", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<AudioRoutingCompatible>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for AudioRoutingCompatible.
            audioRoutingCompatible.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for LatestDeviceAttestationData_Ok, read and written through its
            // backing field.
            var latestDeviceAttestationData_Ok = runtimeEntityType.AddProperty(
                "LatestDeviceAttestationData_Ok",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("LatestDeviceAttestationData_Ok", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<LatestDeviceAttestationData_Ok>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None; the value is taken from the entity.
            latestDeviceAttestationData_Ok.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_AttestationIdentityKeySource; three
            // states are possible: true, false and null.
            var deviceHealthAttestationState_AttestationIdentityKeySource = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_AttestationIdentityKeySource",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_AttestationIdentityKeySource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_AttestationIdentityKeySource>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for this attestation flag.
            deviceHealthAttestationState_AttestationIdentityKeySource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_HealthAttestationSupportedStatus. A
            // separate long? property with the suffix _bool is mapped further down; the two are
            // not linked here.
            var deviceHealthAttestationState_HealthAttestationSupportedStatus = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_HealthAttestationSupportedStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_HealthAttestationSupportedStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_HealthAttestationSupportedStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for this attestation flag.
            deviceHealthAttestationState_HealthAttestationSupportedStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_BitLockerStatus, independent of the
            // long? DeviceHealthAttestationState_BitLockerStatus_bool column added later.
            var deviceHealthAttestationState_BitLockerStatus = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_BitLockerStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_BitLockerStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_BitLockerStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for BitLockerStatus.
            deviceHealthAttestationState_BitLockerStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for OSDescription, maximum length 50.
            var oSDescription = runtimeEntityType.AddProperty(
                "OSDescription",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("OSDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<OSDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for OSDescription.
            oSDescription.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            oSDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for DeviceRegistrationState, kept as free text; no conversion
            // restricts it to a set of values.
            var deviceRegistrationState = runtimeEntityType.AddProperty(
                "DeviceRegistrationState",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceRegistrationState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceRegistrationState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for DeviceRegistrationState.
            deviceRegistrationState.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            deviceRegistrationState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 150.
            var entraRegRegion = runtimeEntityType.AddProperty(
                "EntraRegRegion",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraRegRegion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraRegRegion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            // Sets the explicit store type for EntraRegRegion; this text decides the column type.
            entraRegRegion.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraRegRegion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0 and no value generation, so an unset RouterId is
            // saved as 0. It is the second property indexed at the end of Create.
            var routerId = runtimeEntityType.AddProperty(
                "RouterId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("RouterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<RouterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // Strategy None, so RouterId is never an identity column, unlike the key.
            routerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so this property takes the nullability default of
            // AddProperty instead of the explicit nullable: true given to the other strings. The
            // metadata maximum length is 100.
            var entraRegState = runtimeEntityType.AddProperty(
                "EntraRegState",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraRegState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraRegState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 100);
            // Sets the explicit store type for EntraRegState; this text decides the column type.
            entraRegState.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraRegState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_CodeIntegrityAttestationStatus.
            var deviceHealthAttestationState_CodeIntegrityAttestationStatus = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_CodeIntegrityAttestationStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_CodeIntegrityAttestationStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_CodeIntegrityAttestationStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for this attestation flag.
            deviceHealthAttestationState_CodeIntegrityAttestationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_SecureBootStatus; null means no value
            // was recorded, not false.
            var deviceHealthAttestationState_SecureBootStatus = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_SecureBootStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_SecureBootStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_SecureBootStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for SecureBootStatus.
            deviceHealthAttestationState_SecureBootStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_HealthStatusMismatchInfo.
            var deviceHealthAttestationState_HealthStatusMismatchInfo = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_HealthStatusMismatchInfo",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_HealthStatusMismatchInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_HealthStatusMismatchInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for this attestation flag.
            deviceHealthAttestationState_HealthStatusMismatchInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool for DeviceHealthAttestationState_BootDebuggingStatus.
            var deviceHealthAttestationState_BootDebuggingStatus = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_BootDebuggingStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_BootDebuggingStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_BootDebuggingStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None for BootDebuggingStatus.
            deviceHealthAttestationState_BootDebuggingStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime for EnrolledDateTime.
            var enrolledDateTime = runtimeEntityType.AddProperty(
                "EnrolledDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EnrolledDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EnrolledDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column; DateTime.MinValue and any date before 1753 cannot be saved.
            enrolledDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            enrolledDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for EntraRegSubscriberCarrier, maximum length 50, separate from the
            // SubscriberCarrier columns.
            var entraRegSubscriberCarrier = runtimeEntityType.AddProperty(
                "EntraRegSubscriberCarrier",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraRegSubscriberCarrier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraRegSubscriberCarrier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for EntraRegSubscriberCarrier.
            entraRegSubscriberCarrier.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraRegSubscriberCarrier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. Like the other names ending in Computed, it is mapped here as a
            // writable column with no generated or computed value.
            var enrolledDateTimeComputed = runtimeEntityType.AddProperty(
                "EnrolledDateTimeComputed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EnrolledDateTimeComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EnrolledDateTimeComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column for EnrolledDateTimeComputed.
            enrolledDateTimeComputed.AddAnnotation("Relational:ColumnType", "datetime");
            enrolledDateTimeComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, written from the entity on insert and update, since no generation
            // setting is attached.
            var deviceHealthAttestationState_LastUpdateDateTime_computed = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_LastUpdateDateTime_computed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_LastUpdateDateTime_computed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_LastUpdateDateTime_computed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column; values are rounded to .000, .003 or .007 seconds.
            deviceHealthAttestationState_LastUpdateDateTime_computed.AddAnnotation("Relational:ColumnType", "datetime");
            deviceHealthAttestationState_LastUpdateDateTime_computed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for EntraRegDeviceOwnership, maximum length 50.
            var entraRegDeviceOwnership = runtimeEntityType.AddProperty(
                "EntraRegDeviceOwnership",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraRegDeviceOwnership", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraRegDeviceOwnership>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for EntraRegDeviceOwnership.
            entraRegDeviceOwnership.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraRegDeviceOwnership.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a nullable DateTime, so it holds a date and time value, not text or a
            // flag.
            var deviceHealthAttestationState_DataExcutionPolicy = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_DataExcutionPolicy",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_DataExcutionPolicy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_DataExcutionPolicy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // datetime column for DeviceHealthAttestationState_DataExcutionPolicy.
            deviceHealthAttestationState_DataExcutionPolicy.AddAnnotation("Relational:ColumnType", "datetime");
            deviceHealthAttestationState_DataExcutionPolicy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 100.
            var entraRegICCID = runtimeEntityType.AddProperty(
                "EntraRegICCID",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EntraRegICCID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EntraRegICCID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // Sets the explicit store type for EntraRegICCID; this text decides the column type.
            entraRegICCID.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            entraRegICCID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 20. Note the
            // casing WifiMacAddressLowerCase, which differs from WiFiMacAddress; reflection
            // lookups are case-sensitive, so each must match its member exactly.
            var wifiMacAddressLowerCase = runtimeEntityType.AddProperty(
                "WifiMacAddressLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("WifiMacAddressLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<WifiMacAddressLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the explicit store type for WifiMacAddressLowerCase.
            wifiMacAddressLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            wifiMacAddressLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for BluetoothMacAddressLowerCase, maximum length 50.
            var bluetoothMacAddressLowerCase = runtimeEntityType.AddProperty(
                "BluetoothMacAddressLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("BluetoothMacAddressLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<BluetoothMacAddressLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for BluetoothMacAddressLowerCase.
            bluetoothMacAddressLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            bluetoothMacAddressLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 100.
            var hardwareInformation = runtimeEntityType.AddProperty(
                "HardwareInformation",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("HardwareInformation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<HardwareInformation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // Sets the explicit store type for HardwareInformation.
            hardwareInformation.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            hardwareInformation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 150.
            var deviceCategoryComputedLowerCase = runtimeEntityType.AddProperty(
                "DeviceCategoryComputedLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceCategoryComputedLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceCategoryComputedLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            // Sets the explicit store type for DeviceCategoryComputedLowerCase.
            deviceCategoryComputedLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            deviceCategoryComputedLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 100; it is a
            // stored column, not a database-computed one.
            var wifiMacAddressComputed = runtimeEntityType.AddProperty(
                "WifiMacAddressComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("WifiMacAddressComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<WifiMacAddressComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // Sets the explicit store type for WifiMacAddressComputed.
            wifiMacAddressComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            wifiMacAddressComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for BluetoothMacAddressComputed, maximum length 50.
            var bluetoothMacAddressComputed = runtimeEntityType.AddProperty(
                "BluetoothMacAddressComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("BluetoothMacAddressComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<BluetoothMacAddressComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for BluetoothMacAddressComputed.
            bluetoothMacAddressComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            bluetoothMacAddressComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for HardwareInformation2, a column separate from
            // HardwareInformation.
            var hardwareInformation2 = runtimeEntityType.AddProperty(
                "HardwareInformation2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("HardwareInformation2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<HardwareInformation2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for HardwareInformation2.
            hardwareInformation2.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            hardwareInformation2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for EnrollmentProfileNameLowerCase, maximum length 50.
            var enrollmentProfileNameLowerCase = runtimeEntityType.AddProperty(
                "EnrollmentProfileNameLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("EnrollmentProfileNameLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<EnrollmentProfileNameLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for EnrollmentProfileNameLowerCase.
            enrollmentProfileNameLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            enrollmentProfileNameLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ArchivedReason, maximum length 50, alongside the
            // ArchivedDateTime columns.
            var archivedReason = runtimeEntityType.AddProperty(
                "ArchivedReason",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ArchivedReason", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ArchivedReason>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ArchivedReason.
            archivedReason.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            archivedReason.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 20.
            var archivedReasonLowerCase = runtimeEntityType.AddProperty(
                "ArchivedReasonLowerCase",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ArchivedReasonLowerCase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ArchivedReasonLowerCase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the explicit store type for ArchivedReasonLowerCase.
            archivedReasonLowerCase.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            archivedReasonLowerCase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ArchivedReasonComputed; nothing here derives it from
            // ArchivedReason.
            var archivedReasonComputed = runtimeEntityType.AddProperty(
                "ArchivedReasonComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ArchivedReasonComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ArchivedReasonComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ArchivedReasonComputed.
            archivedReasonComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            archivedReasonComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierStdComputed, maximum length 50.
            var subscriberCarrierStdComputed = runtimeEntityType.AddProperty(
                "SubscriberCarrierStdComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierStdComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierStdComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierStdComputed.
            subscriberCarrierStdComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierStdComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 150.
            var subscriberCarrierStd2Computed = runtimeEntityType.AddProperty(
                "SubscriberCarrierStd2Computed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierStd2Computed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierStd2Computed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            // Sets the explicit store type for SubscriberCarrierStd2Computed.
            subscriberCarrierStd2Computed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierStd2Computed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 255.
            var subscriberCarrierUpperCaseStringComputed = runtimeEntityType.AddProperty(
                "SubscriberCarrierUpperCaseStringComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierUpperCaseStringComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierUpperCaseStringComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            // Sets the explicit store type for SubscriberCarrierUpperCaseStringComputed.
            subscriberCarrierUpperCaseStringComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierUpperCaseStringComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierLowerCaseStringComputed, maximum length 50.
            var subscriberCarrierLowerCaseStringComputed = runtimeEntityType.AddProperty(
                "SubscriberCarrierLowerCaseStringComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierLowerCaseStringComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierLowerCaseStringComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierLowerCaseStringComputed.
            subscriberCarrierLowerCaseStringComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierLowerCaseStringComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable long; the mapping applies no date conversion, so the stored number is
            // exactly the long the entity holds.
            var configurationManagerClientHealthStateTime = runtimeEntityType.AddProperty(
                "ConfigurationManagerClientHealthStateTime",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationManagerClientHealthStateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationManagerClientHealthStateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // bigint column, matching the 64-bit range of long.
            configurationManagerClientHealthStateTime.AddAnnotation("Relational:ColumnType", "bigint");
            configurationManagerClientHealthStateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite the _bool suffix, this is mapped as a nullable long, so values such as 0, 1
            // or any other 64-bit integer are accepted and stored as they are.
            var deviceHealthAttestationState_BitLockerStatus_bool = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_BitLockerStatus_bool",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_BitLockerStatus_bool", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_BitLockerStatus_bool>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // bigint column for DeviceHealthAttestationState_BitLockerStatus_bool.
            deviceHealthAttestationState_BitLockerStatus_bool.AddAnnotation("Relational:ColumnType", "bigint");
            deviceHealthAttestationState_BitLockerStatus_bool.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for CellularTechnologyLowerCaseComputed, maximum length 50.
            var cellularTechnologyLowerCaseComputed = runtimeEntityType.AddProperty(
                "CellularTechnologyLowerCaseComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("CellularTechnologyLowerCaseComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<CellularTechnologyLowerCaseComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for CellularTechnologyLowerCaseComputed.
            cellularTechnologyLowerCaseComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            cellularTechnologyLowerCaseComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for SubscriberCarrierOtherCharsComputed, maximum length 50.
            var subscriberCarrierOtherCharsComputed = runtimeEntityType.AddProperty(
                "SubscriberCarrierOtherCharsComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("SubscriberCarrierOtherCharsComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<SubscriberCarrierOtherCharsComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for SubscriberCarrierOtherCharsComputed.
            subscriberCarrierOtherCharsComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subscriberCarrierOtherCharsComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ManagementAgent, maximum length 50, stored as free text.
            var managementAgent = runtimeEntityType.AddProperty(
                "ManagementAgent",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ManagementAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ManagementAgent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ManagementAgent.
            managementAgent.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            managementAgent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 20.
            var configurationVersionPolicy = runtimeEntityType.AddProperty(
                "ConfigurationVersionPolicy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationVersionPolicy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationVersionPolicy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the explicit store type for ConfigurationVersionPolicy.
            configurationVersionPolicy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationVersionPolicy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ConfigurationSecurityPolicy, maximum length 50.
            var configurationSecurityPolicy = runtimeEntityType.AddProperty(
                "ConfigurationSecurityPolicy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationSecurityPolicy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationSecurityPolicy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ConfigurationSecurityPolicy.
            configurationSecurityPolicy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationSecurityPolicy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ConfigurationGeneralPolicy, maximum length 50.
            var configurationGeneralPolicy = runtimeEntityType.AddProperty(
                "ConfigurationGeneralPolicy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationGeneralPolicy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationGeneralPolicy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ConfigurationGeneralPolicy.
            configurationGeneralPolicy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationGeneralPolicy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a nullable long despite the _bool suffix, independent of the bool?
            // HealthAttestationSupportedStatus column above.
            var deviceHealthAttestationState_HealthAttestationSupportedStatus_bool = runtimeEntityType.AddProperty(
                "DeviceHealthAttestationState_HealthAttestationSupportedStatus_bool",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceHealthAttestationState_HealthAttestationSupportedStatus_bool", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceHealthAttestationState_HealthAttestationSupportedStatus_bool>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // bigint column for this value.
            deviceHealthAttestationState_HealthAttestationSupportedStatus_bool.AddAnnotation("Relational:ColumnType", "bigint");
            deviceHealthAttestationState_HealthAttestationSupportedStatus_bool.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ConfigurationCustomPolicy, maximum length 50.
            var configurationCustomPolicy = runtimeEntityType.AddProperty(
                "ConfigurationCustomPolicy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationCustomPolicy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationCustomPolicy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ConfigurationCustomPolicy.
            configurationCustomPolicy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationCustomPolicy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 100.
            var managementAgentComputed = runtimeEntityType.AddProperty(
                "ManagementAgentComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ManagementAgentComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ManagementAgentComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // Sets the explicit store type for ManagementAgentComputed.
            managementAgentComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            managementAgentComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ConfigurationVersionPolicyComputed, maximum length 50.
            var configurationVersionPolicyComputed = runtimeEntityType.AddProperty(
                "ConfigurationVersionPolicyComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationVersionPolicyComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationVersionPolicyComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ConfigurationVersionPolicyComputed.
            configurationVersionPolicyComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationVersionPolicyComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 255.
            var configurationSecurityPolicyComputed = runtimeEntityType.AddProperty(
                "ConfigurationSecurityPolicyComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationSecurityPolicyComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationSecurityPolicyComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            // Sets the explicit store type for ConfigurationSecurityPolicyComputed.
            configurationSecurityPolicyComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationSecurityPolicyComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string for ConfigurationGeneralPolicyComputed, maximum length 50.
            var configurationGeneralPolicyComputed = runtimeEntityType.AddProperty(
                "ConfigurationGeneralPolicyComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationGeneralPolicyComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationGeneralPolicyComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for ConfigurationGeneralPolicyComputed.
            configurationGeneralPolicyComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationGeneralPolicyComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose property metadata records a maximum length of 20.
            var configurationCustomPolicyComputed = runtimeEntityType.AddProperty(
                "ConfigurationCustomPolicyComputed",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("ConfigurationCustomPolicyComputed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<ConfigurationCustomPolicyComputed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            // Sets the explicit store type for ConfigurationCustomPolicyComputed.
            configurationCustomPolicyComputed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            configurationCustomPolicyComputed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last mapped property: a nullable string for DeviceActionResults, maximum length 50,
            // held as a single text value rather than a related table.
            var deviceActionResults = runtimeEntityType.AddProperty(
                "DeviceActionResults",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetProperty("DeviceActionResults", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneDevice).GetField("<DeviceActionResults>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Explicit store type nvarchar(50) for DeviceActionResults.
            deviceActionResults.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // Strategy None for DeviceActionResults, the last column annotation before the key and
            // indexes are defined.
            deviceActionResults.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Builds a single-column key from the RuntimeProperty object created for
            // OperatingSystemVersion. AddKey takes property objects, not names, so the property
            // has to exist before this call; that is why the key and indexes come after all
            // AddProperty calls.
            var key = runtimeEntityType.AddKey(
                new[] { operatingSystemVersion });
            // Makes that key the primary key, which EF uses for identity resolution and change
            // tracking: within one context, two rows loaded with the same OperatingSystemVersion,
            // say 7, resolve to one tracked IntuneDevice instance. Together with the Throw
            // after-save behavior, this is why the value must not change once saved.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on ConfigurationManagerClientEnabledFeatures, counted by
            // unnamedIndexCount. No name or unique flag is passed, so no uniqueness is set here,
            // and many devices may share a value such as 0.
            var index = runtimeEntityType.AddIndex(
                new[] { configurationManagerClientEnabledFeatures });

            // The local is index0 because index already holds the first index; this second unnamed
            // index covers RouterId alone, so lookups by RouterId can use it, and a RouterId of 0
            // on many devices does not conflict.
            var index0 = runtimeEntityType.AddIndex(
                new[] { routerId });

            // Returns the entity type that was added to the passed model, now holding its
            // properties, primary key and both indexes.
            return runtimeEntityType;
        }
    }
}
