/*
 * Builds Entity Framework Core runtime metadata that maps IomtDevice objects onto the SQL Server
 * table IomtDevices. Create registers the entity type on a RuntimeModel and adds 29 scalar
 * properties, each with its CLR type, nullability, length limit and SQL column type, then makes
 * the Guid Id the primary key. CreateAnnotations takes the entity type that Create returned and
 * adds the table-level settings, so Create must run first. Every property is tied by name to a
 * public auto-property and its backing field on IomtDevice, so renaming or retyping a member there
 * means changing the matching strings here.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using PrineMex.Domain.IoMT;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal API, meant for EF's own use
    /// rather than for calls from application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class IomtDeviceEntityType
    {
        /// <summary>
        /// A null baseEntityType registers IomtDevice as a standalone type with no parent in an
        /// inheritance hierarchy. The entity type returned has its properties and key, but no table
        /// name until CreateAnnotations runs on it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string must equal the full name of the IomtDevice class passed beside it.
            // propertyCount 29 matches the AddProperty calls below one for one, and keyCount 1
            // matches the single AddKey at the end.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtDevice",
                typeof(IomtDevice),
                baseEntityType,
                propertyCount: 29,
                navigationCount: 4,
                keyCount: 1);

            // ValueGenerated.OnAdd tells EF a key value is produced when the row is inserted.
            // beforeSaveBehavior Save still sends a value the application set itself.
            // afterSaveBehavior Throw makes SaveChanges throw if Id is changed on an entity that
            // was already saved, so the key stays fixed once stored. The sentinel is the value EF
            // compares against to decide that the key has not been set yet.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(IomtDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            Id.AddAnnotation("Relational:IsFixedLength", false);
            // Only Id is given SQL Server's identity strategy. Every other property below uses
            // None, so Id is the only value this model leaves to the database to produce.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each AddProperty call passes both the public property and the field named
            // "<Name>k__BackingField", which is how an auto-implemented property's hidden field is
            // named. PreferField makes EF read and write that field directly, bypassing any logic
            // in the setter. Because the lookups use DeclaredOnly, a member that is moved to a
            // base class, or an auto-property rewritten with a hand-written field, makes
            // GetProperty or GetField return null.
            var DevIknowMacAddress = runtimeEntityType.AddProperty(
                "DevIknowMacAddress",
                typeof(int?),
                propertyInfo: typeof(IomtDevice).GetProperty("DevIknowMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<DevIknowMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            DevIknowMacAddress.AddAnnotation("Relational:IsFixedLength", false);
            // An int column holds 32-bit signed values, from -2,147,483,648 to 2,147,483,647, the
            // same range as the CLR int, so no value is lost in either direction.
            DevIknowMacAddress.AddAnnotation("Relational:ColumnType", "int");
            // None means SQL Server generates nothing for this column. The value stored is exactly
            // what the application put on the object, or NULL when it was left null.
            DevIknowMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 64 and nvarchar(64) limit the value to 64 UTF-16 code units. For example,
            // a 65-character location sent in an insert or update is refused by SQL Server with a
            // truncation error under its default settings.
            var DevLocation = runtimeEntityType.AddProperty(
                "DevLocation",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("DevLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<DevLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            // The ColumnType annotation fixes the exact SQL type used for the column, while
            // maxLength stays in the model as metadata beside it.
            DevLocation.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            DevLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // long? maps to bigint, which holds 64-bit signed values, so serial numbers above the
            // 32-bit int limit of 2,147,483,647 still fit.
            var DevSerialNumber = runtimeEntityType.AddProperty(
                "DevSerialNumber",
                typeof(long?),
                propertyInfo: typeof(IomtDevice).GetProperty("DevSerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<DevSerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            DevSerialNumber.AddAnnotation("Relational:ColumnType", "bigint");
            DevSerialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Up to 100 characters, and NULL is allowed because the property is marked nullable.
            var assetDeviceClass = runtimeEntityType.AddProperty(
                "assetDeviceClass",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetDeviceClass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetDeviceClass>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            assetDeviceClass.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            assetDeviceClass.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable false makes this string required, so its column is NOT NULL. A device whose
            // assetDeviceClassInternalID is null cannot be inserted, and a non-null value may be
            // up to 150 characters long.
            var assetDeviceClassInternalID = runtimeEntityType.AddProperty(
                "assetDeviceClassInternalID",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetDeviceClassInternalID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetDeviceClassInternalID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 150);
            assetDeviceClassInternalID.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            assetDeviceClassInternalID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both model-related strings allow up to 200 characters, the widest columns on this
            // entity, and both accept NULL.
            var assetDeviceModel = runtimeEntityType.AddProperty(
                "assetDeviceModel",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetDeviceModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetDeviceModel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            assetDeviceModel.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            assetDeviceModel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var assetDeviceModelInternalID = runtimeEntityType.AddProperty(
                "assetDeviceModelInternalID",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetDeviceModelInternalID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetDeviceModelInternalID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            assetDeviceModelInternalID.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            assetDeviceModelInternalID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DevStatus is required: the column is NOT NULL and takes up to 100 characters, so
            // every saved device needs a status value.
            var DevStatus = runtimeEntityType.AddProperty(
                "DevStatus",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("DevStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<DevStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 100);
            // IsFixedLength false keeps the type as nvarchar rather than nchar, so short values
            // are stored as they are and are not padded with spaces out to 100 characters.
            DevStatus.AddAnnotation("Relational:IsFixedLength", false);
            DevStatus.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            DevStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DevStatusAggregated = runtimeEntityType.AddProperty(
                "DevStatusAggregated",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("DevStatusAggregated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<DevStatusAggregated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            DevStatusAggregated.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            DevStatusAggregated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both manufacturer strings are optional and limited to 64 characters each.
            var assetManufacturer = runtimeEntityType.AddProperty(
                "assetManufacturer",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetManufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            assetManufacturer.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            assetManufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var assetManufacturerOrProvider = runtimeEntityType.AddProperty(
                "assetManufacturerOrProvider",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetManufacturerOrProvider", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetManufacturerOrProvider>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            assetManufacturerOrProvider.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            assetManufacturerOrProvider.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // long? mapped to bigint. A null EncounterId is stored as NULL, and no value is filled
            // in by the database.
            var EncounterId = runtimeEntityType.AddProperty(
                "EncounterId",
                typeof(long?),
                propertyInfo: typeof(IomtDevice).GetProperty("EncounterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<EncounterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            EncounterId.AddAnnotation("Relational:ColumnType", "bigint");
            EncounterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PatientId is held as text rather than as a number, optional, and up to 64 characters
            // long.
            var PatientId = runtimeEntityType.AddProperty(
                "PatientId",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("PatientId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<PatientId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            PatientId.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            PatientId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The department string is optional and may be up to 64 characters long.
            var assetRtlsDepartment = runtimeEntityType.AddProperty(
                "assetRtlsDepartment",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("assetRtlsDepartment", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<assetRtlsDepartment>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            assetRtlsDepartment.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            assetRtlsDepartment.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // long? mapped to bigint with NULL allowed.
            var edgeClusterIdLmt = runtimeEntityType.AddProperty(
                "edgeClusterIdLmt",
                typeof(long?),
                propertyInfo: typeof(IomtDevice).GetProperty("edgeClusterIdLmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<edgeClusterIdLmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            edgeClusterIdLmt.AddAnnotation("Relational:ColumnType", "bigint");
            edgeClusterIdLmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The cluster and edge name strings on this and the following entries are each
            // optional and limited to 64 characters.
            var edgeClusterName = runtimeEntityType.AddProperty(
                "edgeClusterName",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("edgeClusterName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<edgeClusterName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            edgeClusterName.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            edgeClusterName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var edgeClusterNameLmt = runtimeEntityType.AddProperty(
                "edgeClusterNameLmt",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("edgeClusterNameLmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<edgeClusterNameLmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            edgeClusterNameLmt.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            edgeClusterNameLmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // int? mapped to int, so values must fit the 32-bit signed range, and null is stored
            // as NULL.
            var edgeIdLmt = runtimeEntityType.AddProperty(
                "edgeIdLmt",
                typeof(int?),
                propertyInfo: typeof(IomtDevice).GetProperty("edgeIdLmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<edgeIdLmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            edgeIdLmt.AddAnnotation("Relational:ColumnType", "int");
            edgeIdLmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var edgeName = runtimeEntityType.AddProperty(
                "edgeName",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("edgeName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<edgeName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            edgeName.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            edgeName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PostDate is a non-nullable DateTime. Its sentinel, year 1, January 1, midnight,
            // Unspecified kind, equals default(DateTime), which is DateTime.MinValue.
            var PostDate = runtimeEntityType.AddProperty(
                "PostDate",
                typeof(DateTime),
                propertyInfo: typeof(IomtDevice).GetProperty("PostDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<PostDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime2 covers the years 0001 through 9999, so even an unset PostDate of
            // 0001-01-01 can be stored; the older datetime type starts in 1753 and could not hold
            // it. datetime2 stores no time zone, so the DateTimeKind of the value is not kept in
            // the column.
            PostDate.AddAnnotation("Relational:ColumnType", "datetime2");
            PostDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PrevIpAddress is required and its column is NOT NULL, so a device without this value
            // cannot be saved; the text may be up to 100 characters.
            var PrevIpAddress = runtimeEntityType.AddProperty(
                "PrevIpAddress",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("PrevIpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<PrevIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 100);
            PrevIpAddress.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            PrevIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OrganizationID is an optional string of up to 100 characters.
            var OrganizationID = runtimeEntityType.AddProperty(
                "OrganizationID",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("OrganizationID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<OrganizationID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            OrganizationID.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            OrganizationID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OrganizationName = runtimeEntityType.AddProperty(
                "OrganizationName",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("OrganizationName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<OrganizationName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            OrganizationName.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            OrganizationName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PostTime is a separate string column next to PostDate, limited to 64 characters. The
            // database checks only its length, not whether the text is a valid time.
            var PostTime = runtimeEntityType.AddProperty(
                "PostTime",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("PostTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<PostTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            PostTime.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            PostTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Project identifier and name are both optional strings limited to 64 characters.
            var ProjectID = runtimeEntityType.AddProperty(
                "ProjectID",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("ProjectID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<ProjectID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            ProjectID.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            ProjectID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProjectName = runtimeEntityType.AddProperty(
                "ProjectName",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("ProjectName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<ProjectName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            ProjectName.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            ProjectName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // long? mapped to bigint with NULL allowed.
            var rmtLmt = runtimeEntityType.AddProperty(
                "rmtLmt",
                typeof(long?),
                propertyInfo: typeof(IomtDevice).GetProperty("rmtLmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<rmtLmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            rmtLmt.AddAnnotation("Relational:ColumnType", "bigint");
            rmtLmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional string of up to 64 characters.
            var rmtModel = runtimeEntityType.AddProperty(
                "rmtModel",
                typeof(string),
                propertyInfo: typeof(IomtDevice).GetProperty("rmtModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDevice).GetField("<rmtModel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 64);
            rmtModel.AddAnnotation("Relational:ColumnType", "nvarchar(64)");
            rmtModel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey needs the property objects returned by AddProperty, which is why the key can
            // only be built after the properties exist. Here it is a single-column key on Id.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            // Setting it as the primary key lets EF use Id to track each loaded entity and to find
            // the row in the WHERE clause of updates and deletes.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the entity type with its properties and key. Table mapping is
            // still missing at this point and is added when CreateAnnotations is called with this
            // same object.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds entity-level relational settings to the entity type that Create built. Calling it
        /// on a type that Create has not filled in would attach a table mapping to an entity with
        /// no properties or key.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name and a null SQL query mean the entity is not read from a
            // table-valued function or from a raw SQL statement.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema puts no schema prefix on the table name, so the connection's default
            // schema applies.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The entity is stored in the table IomtDevices. Renaming that table in the database
            // requires changing this string.
            runtimeEntityType.AddAnnotation("Relational:TableName", "IomtDevices");
            // A null view name and a null view schema mean the entity is not mapped to a view, so
            // both reads and writes use the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateSqlServerIdentitySeed+Range", false);
        }
    }
}
