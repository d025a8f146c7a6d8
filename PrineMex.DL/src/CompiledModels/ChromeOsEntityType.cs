/*
 * Builds the Entity Framework Core runtime metadata for the ChromeOs entity. Create registers the
 * type on a RuntimeModel with its 25 scalar properties, an integer primary key on Id and one index
 * on DeviceId. CreateForeignKey1 links DeviceId to the Id key of a principal entity and adds the
 * Device navigation. CreateAnnotations sets the table mapping. All three methods work on the same
 * RuntimeEntityType, so Create has to run first, and CreateForeignKey1 needs the principal type to
 * already hold an Id property and a key over it.
 */
#nullable enable
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;
    using PrineMex.Domain.ChromeOs;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Marks the class as Entity Framework Core internal API. The class has only static members and
    /// keeps no state, so the order in which callers invoke its methods is the only thing that
    /// links them.
    /// </summary>
    [EntityFrameworkInternal]
    public class ChromeOsEntityType
    {
        /// <summary>
        /// Returns the entity type it creates, for the other two methods to use. The model is
        /// declared nullable but is dereferenced with the null-forgiving operator, so passing null
        /// throws at the AddEntityType call. Leaving baseEntityType as null registers ChromeOs with
        /// no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel? model, RuntimeEntityType? baseEntityType = null)
        {
            // The entity type is registered under its full CLR name. propertyCount 25 matches the
            // number of AddProperty calls below, and keyCount 1 and unnamedIndexCount 1 match the
            // single AddKey and AddIndex calls at the end.
            var runtimeEntityType = model!.AddEntityType(
                "PrineMex.Domain.ChromeOs.ChromeOs",
                typeof(global::PrineMex.Domain.ChromeOs.ChromeOs),
                baseEntityType,
                propertyCount: 25,
                navigationCount: 5,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The ! on GetProperty only silences the nullable warning, and GetField has none. A
            // renamed member would pass null rather than fail here. PreferField makes EF read and
            // write the backing field directly rather than the property accessors. With OnAdd and
            // sentinel 0, an Id still at 0 when the entity is added counts as unset, so the store
            // supplies the value. afterSaveBehavior Throw makes any later change to Id after a
            // save raise an exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each property below gets a ProviderClrType annotation whose string equals its own
            // property name. Id is the one exception: it carries a different string.
            id.AddAnnotation("ProviderClrType", "ChromeOsId");
            // An identity column lets SQL Server produce the key on insert. This matches the OnAdd
            // value generation and the 0 sentinel declared just above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the pattern for most columns that follow: a nullable string, read through
            // its backing field, never generated, and saved both before and after the first save.
            // maxLength 200 is the declared column length. The string and nullability, the length
            // and the annotations are the only things that vary from one property to the next.
            var aadDeviceId = runtimeEntityType.AddProperty(
                "AadDeviceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("AadDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<AadDeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            // The string passed to ProviderClrType here repeats the property name, as it does for
            // every property except Id.
            aadDeviceId.AddAnnotation("ProviderClrType", "AadDeviceId");
            // This string annotation is attached to every string property except DeviceId. The
            // DateTime properties get "datetime" under the same key instead.
            aadDeviceId.AddAnnotation("SqlServer:IsUnicode", "varchar");
            // A strategy of None means SQL Server generates nothing for this column, so the value
            // written is whatever the entity holds.
            aadDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AadDeviceId, with the same 200 length.
            var addressIp = runtimeEntityType.AddProperty(
                "AddressIP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("AddressIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<AddressIP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            addressIp.AddAnnotation("ProviderClrType", "AddressIP");
            addressIp.AddAnnotation("SqlServer:IsUnicode", "varchar");
            addressIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This nullable tag has a shorter declared length of 100.
            var annotatedAssetTag = runtimeEntityType.AddProperty(
                "AnnotatedAssetTag",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("AnnotatedAssetTag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<AnnotatedAssetTag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            annotatedAssetTag.AddAnnotation("ProviderClrType", "AnnotatedAssetTag");
            annotatedAssetTag.AddAnnotation("SqlServer:IsUnicode", "varchar");
            annotatedAssetTag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceId is required and is the dependent column of the foreign key built in
            // CreateForeignKey1. It is also the column of the index added at the end of Create. It
            // declares no max length and, unlike the other strings, gets no SqlServer:IsUnicode
            // annotation.
            var deviceId = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("DeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<DeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Only the ProviderClrType and strategy annotations are set here. Keep this in mind
            // before copying the annotation block from a neighbouring string property.
            deviceId.AddAnnotation("ProviderClrType", "DeviceId");
            deviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a declared length of 50.
            var bootMode = runtimeEntityType.AddProperty(
                "BootMode",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("BootMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<BootMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            bootMode.AddAnnotation("ProviderClrType", "BootMode");
            bootMode.AddAnnotation("SqlServer:IsUnicode", "varchar");
            bootMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BrowserVersion is the one string property besides DeviceId declared with nullable
            // false. A row cannot store NULL here, and the declared length is 100.
            var browserVersion = runtimeEntityType.AddProperty(
                "BrowserVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("BrowserVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<BrowserVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            browserVersion.AddAnnotation("ProviderClrType", "BrowserVersion");
            browserVersion.AddAnnotation("SqlServer:IsUnicode", "varchar");
            browserVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a short declared length of 20.
            var deviceManufacturer = runtimeEntityType.AddProperty(
                "DeviceManufacturer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("DeviceManufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<DeviceManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20);
            deviceManufacturer.AddAnnotation("ProviderClrType", "DeviceManufacturer");
            deviceManufacturer.AddAnnotation("SqlServer:IsUnicode", "varchar");
            deviceManufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, declared length 50.
            var diskUsage = runtimeEntityType.AddProperty(
                "DiskUsage",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("DiskUsage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<DiskUsage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            diskUsage.AddAnnotation("ProviderClrType", "DiskUsage");
            diskUsage.AddAnnotation("SqlServer:IsUnicode", "varchar");
            diskUsage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Enrolled is a required non-nullable DateTime. Its sentinel, new DateTime(1, 1, 1),
            // equals default(DateTime), which is the value an unassigned field holds.
            var enrolled = runtimeEntityType.AddProperty(
                "Enrolled",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Enrolled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Enrolled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1));
            enrolled.AddAnnotation("ProviderClrType", "Enrolled");
            // DateTime columns carry "datetime" under the same key that string columns use for
            // "varchar".
            enrolled.AddAnnotation("SqlServer:IsUnicode", "datetime");
            enrolled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SupportEndDate is nullable, so an unknown end date is stored as NULL. No length or
            // sentinel applies to a nullable DateTime.
            var supportEndDate = runtimeEntityType.AddProperty(
                "SupportEndDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("SupportEndDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<SupportEndDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            supportEndDate.AddAnnotation("ProviderClrType", "SupportEndDate");
            supportEndDate.AddAnnotation("SqlServer:IsUnicode", "datetime");
            supportEndDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with the same settings as SupportEndDate.
            var upgradeDate = runtimeEntityType.AddProperty(
                "UpgradeDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("UpgradeDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<UpgradeDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            upgradeDate.AddAnnotation("ProviderClrType", "UpgradeDate");
            upgradeDate.AddAnnotation("SqlServer:IsUnicode", "datetime");
            upgradeDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a declared length of 20, the same as DeviceManufacturer.
            var lastKnownIp = runtimeEntityType.AddProperty(
                "LastKnownIP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("LastKnownIP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<LastKnownIP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20);
            lastKnownIp.AddAnnotation("ProviderClrType", "LastKnownIP");
            lastKnownIp.AddAnnotation("SqlServer:IsUnicode", "varchar");
            lastKnownIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with the shortest declared length in the type, 15.
            var lastKnownUser = runtimeEntityType.AddProperty(
                "LastKnownUser",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("LastKnownUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<LastKnownUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 15);
            lastKnownUser.AddAnnotation("ProviderClrType", "LastKnownUser");
            lastKnownUser.AddAnnotation("SqlServer:IsUnicode", "varchar");
            lastKnownUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, declared length 100.
            var location = runtimeEntityType.AddProperty(
                "Location",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Location", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Location>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            location.AddAnnotation("ProviderClrType", "Location");
            location.AddAnnotation("SqlServer:IsUnicode", "varchar");
            location.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Notes and OsVersion share the longest declared length in the type, 500.
            var notes = runtimeEntityType.AddProperty(
                "Notes",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Notes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Notes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500);
            notes.AddAnnotation("ProviderClrType", "Notes");
            notes.AddAnnotation("SqlServer:IsUnicode", "varchar");
            notes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a declared length of 200.
            var orgUnitPath = runtimeEntityType.AddProperty(
                "OrgUnitPath",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("OrgUnitPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<OrgUnitPath>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            orgUnitPath.AddAnnotation("ProviderClrType", "OrgUnitPath");
            orgUnitPath.AddAnnotation("SqlServer:IsUnicode", "varchar");
            orgUnitPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a declared length of 500, equal to Notes.
            var osVersion = runtimeEntityType.AddProperty(
                "OsVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("OsVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<OsVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500);
            osVersion.AddAnnotation("ProviderClrType", "OsVersion");
            osVersion.AddAnnotation("SqlServer:IsUnicode", "varchar");
            osVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RecentUsers is mapped as a single nullable string column of declared length 50, not
            // as a related collection.
            var recentUsers = runtimeEntityType.AddProperty(
                "RecentUsers",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("RecentUsers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<RecentUsers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            recentUsers.AddAnnotation("ProviderClrType", "RecentUsers");
            recentUsers.AddAnnotation("SqlServer:IsUnicode", "varchar");
            recentUsers.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, declared length 100.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<SerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serialNumber.AddAnnotation("ProviderClrType", "SerialNumber");
            serialNumber.AddAnnotation("SqlServer:IsUnicode", "varchar");
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, declared length 50.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            status.AddAnnotation("ProviderClrType", "Status");
            status.AddAnnotation("SqlServer:IsUnicode", "varchar");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string, declared length 50.
            var workgroup = runtimeEntityType.AddProperty(
                "Workgroup",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Workgroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Workgroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            workgroup.AddAnnotation("ProviderClrType", "Workgroup");
            workgroup.AddAnnotation("SqlServer:IsUnicode", "varchar");
            workgroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. Like the other date columns it gets the "datetime" annotation,
            // and NULL stands for no value.
            var lastCheckin = runtimeEntityType.AddProperty(
                "LastCheckin",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("LastCheckin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<LastCheckin>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            lastCheckin.AddAnnotation("ProviderClrType", "LastCheckin");
            lastCheckin.AddAnnotation("SqlServer:IsUnicode", "datetime");
            lastCheckin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AutoUpdateExpiration is a nullable long with no length. It is the only property
            // whose SqlServer:IsUnicode annotation is set to "-1".
            var autoUpdateExpiration = runtimeEntityType.AddProperty(
                "AutoUpdateExpiration",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("AutoUpdateExpiration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<AutoUpdateExpiration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            autoUpdateExpiration.AddAnnotation("ProviderClrType", "AutoUpdateExpiration");
            autoUpdateExpiration.AddAnnotation("SqlServer:IsUnicode", "-1");
            autoUpdateExpiration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool, so it holds true, false or NULL. It is the only property that gets
            // no SqlServer:IsUnicode annotation at all, just ProviderClrType and the strategy.
            var isAutoUpdateExpired = runtimeEntityType.AddProperty(
                "IsAutoUpdateExpired",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("IsAutoUpdateExpired", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<IsAutoUpdateExpired>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            isAutoUpdateExpired.AddAnnotation("ProviderClrType", "IsAutoUpdateExpired");
            isAutoUpdateExpired.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the Id property object created above. Because of that, AddKey
            // has to come after the AddProperty call for Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Promoting the key to primary is what makes Id the row identity used for tracking. It
            // also relies on the afterSaveBehavior Throw rule set on Id.
            runtimeEntityType.SetPrimaryKey(key);

            // This is the single unnamed index counted in AddEntityType, over DeviceId alone. No
            // name or uniqueness argument is passed, so the call itself places no uniqueness rule
            // on DeviceId.
            runtimeEntityType.AddIndex(
                new[] { deviceId });

            // The returned type is the declaringEntityType that CreateForeignKey1 and
            // CreateAnnotations expect.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the ChromeOs type returned by Create, and principalEntityType is
        /// the type that owns the Id key being referenced. Only one foreign key is added, matching
        /// foreignKeyCount 1.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Both FindProperty results and the FindKey result use the null-forgiving operator. If
            // a property or the key is missing, the call is not stopped here; null simply flows
            // on. Cascade deletes ChromeOs rows along with their principal, and required true
            // means each ChromeOs must point at a principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DeviceId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Device is placed on the dependent ChromeOs side and is typed as Asset. These lookups
            // add NonPublic to the binding flags, unlike the scalar properties.
            // PreferFieldDuringConstruction sets the backing field while materializing and uses
            // the property otherwise. The navigation is not eager loaded but may load lazily.
            declaringEntityType.AddNavigation("Device",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("Device", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<Device>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferFieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned so the caller can attach further metadata to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Called with the type from Create. It only adds annotations, so it can run before or
        /// after CreateForeignKey1.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The three Batching annotations hold a null mapping strategy, the table in bracketed
            // dbo form and null store-generated columns.
            runtimeEntityType.AddAnnotation("Batching:MappingStrategy", null);
            runtimeEntityType.AddAnnotation("Batching:TableToLoad", "[dbo].[ChromeOs]");
            runtimeEntityType.AddAnnotation("Batching:StoreGeneratedColumns", null);
            // The relational table name is ChromeOs. No schema annotation is set in this method.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ChromeOs");
            // Null view name and schema mean the type is mapped to the table only, not to a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False marks the type as not mapped to a raw SQL query.
            runtimeEntityType.AddAnnotation("Relational:SqlQueryExists", false);
        }
    }
}
