/*
 * Describes the LinuxMemoryDevice entity to Entity Framework Core at run time, so the model does
 * not have to be built from conventions and attributes when the program starts. Create registers
 * the entity, its 15 scalar columns, its primary key on Id and an index on AssetId.
 * CreateForeignKey1 then links AssetId to the Id key of the Asset entity and adds the Asset
 * navigation. CreateAnnotations sets the table mapping. The three methods share only the
 * RuntimeEntityType they receive, and Create must run for both entities before CreateForeignKey1
 * can find the properties and key it looks up.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the type as Entity Framework internal API, which the model-building code
    /// calls rather than application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxMemoryDeviceEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations later; baseEntityType stays null unless the caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here describe what the rest of Create and CreateForeignKey1 add:
            // 15 properties, one navigation, one foreign key, one unnamed index and one key.
            // Adding or removing a property below means changing these numbers to match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxMemoryDevice",
                typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 15,
                navigationCount: 1,
                complexPropertyCount: 0,
                derivedTypesCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // DeclaredOnly limits both reflection lookups to members declared on LinuxMemoryDevice
            // itself, so a property moved to a base class would no longer be found here.
            // PreferField makes EF read and write the auto-property backing field directly instead
            // of calling the property accessors. OnAdd with sentinel 0 means a new entity whose Id
            // is still 0 is treated as having no key yet, so the database assigns one. Throw as
            // the after-save behavior makes EF raise an error if the Id of an already saved row is
            // changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The annotation names the same field that fieldInfo located above; the two must stay
            // in step.
            id.AddAnnotation("BackingField", "<Id>k__BackingField");
            // IdentityColumn tells the SQL Server provider to map Id to an identity column, which
            // is where the OnAdd value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is never generated and has sentinel 0, so a value of 0 counts as unset. It
            // is the dependent side of the required foreign key built in CreateForeignKey1, and it
            // also carries the index created at the end of Create.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None switches off SQL Server value generation for this column. Every other non-key
            // column below gets the same annotation.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The clock speed is stored as a nullable string of at most 40 characters rather than
            // as a number, so any units or formatting stay in the text. MaxSpeed has the same
            // limit, while most of the other string columns allow 20.
            var configuredClockSpeed = runtimeEntityType.AddProperty(
                "ConfiguredClockSpeed",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("ConfiguredClockSpeed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<ConfiguredClockSpeed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 40,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            configuredClockSpeed.AddAnnotation("BackingField", "<ConfiguredClockSpeed>k__BackingField");
            configuredClockSpeed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like the other nullable string columns, a null DeviceLocator is stored as SQL NULL,
            // and maxLength 20 caps what the column accepts.
            var deviceLocator = runtimeEntityType.AddProperty(
                "DeviceLocator",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("DeviceLocator", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<DeviceLocator>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            deviceLocator.AddAnnotation("BackingField", "<DeviceLocator>k__BackingField");
            deviceLocator.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceType follows the same pattern as DeviceLocator: nullable, 20 characters, read
            // and written through its backing field.
            var deviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("DeviceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<DeviceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            deviceType.AddAnnotation("BackingField", "<DeviceType>k__BackingField");
            deviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastChangeDate is a non-nullable DateTime. Its sentinel is default(DateTime), the
            // first instant of year 1 with Kind Unspecified, and EF treats that value as "not
            // set".
            var lastChangeDate = runtimeEntityType.AddProperty(
                "LastChangeDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("LastChangeDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<LastChangeDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // This annotation is kept in step with the fieldInfo lookup, as for the other
            // properties.
            lastChangeDate.AddAnnotation("BackingField", "<LastChangeDate>k__BackingField");
            lastChangeDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Manufacturer is nullable and limited to 20 characters.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Manufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            manufacturer.AddAnnotation("BackingField", "<Manufacturer>k__BackingField");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MaxSpeed uses the same 40-character limit as ConfiguredClockSpeed; the remaining
            // speed and voltage columns allow 20.
            var maxSpeed = runtimeEntityType.AddProperty(
                "MaxSpeed",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("MaxSpeed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<MaxSpeed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 40,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            maxSpeed.AddAnnotation("BackingField", "<MaxSpeed>k__BackingField");
            maxSpeed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MinimumVoltage, like Voltage below, is text rather than a numeric type, so
            // comparisons on it in queries are string comparisons.
            var minimumVoltage = runtimeEntityType.AddProperty(
                "MinimumVoltage",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("MinimumVoltage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<MinimumVoltage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            minimumVoltage.AddAnnotation("BackingField", "<MinimumVoltage>k__BackingField");
            minimumVoltage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Size is a string of at most 20 characters, so a value such as a number with a unit
            // suffix is stored exactly as given.
            var size = runtimeEntityType.AddProperty(
                "Size",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Size>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            size.AddAnnotation("BackingField", "<Size>k__BackingField");
            size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Speed follows the 20-character limit rather than the 40 used for MaxSpeed and
            // ConfiguredClockSpeed.
            var speed = runtimeEntityType.AddProperty(
                "Speed",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Speed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Speed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            speed.AddAnnotation("BackingField", "<Speed>k__BackingField");
            speed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A property named Type is only an ordinary string column here; it has nothing to do
            // with EF discriminators, and derivedTypesCount is 0 above.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The property is named Type and its backing field is <Type>k__BackingField. This
            // annotation and the fieldInfo above must both keep naming that field, or reads and
            // writes will not reach the stored value.
            type.AddAnnotation("BackingField", "<Type>k__BackingField");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Voltage is nullable, 20 characters, and mapped through its backing field like the
            // other string columns.
            var voltage = runtimeEntityType.AddProperty(
                "Voltage",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Voltage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Voltage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            voltage.AddAnnotation("BackingField", "<Voltage>k__BackingField");
            voltage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // XuserId is a plain nullable string column of at most 20 characters. Nothing in this
            // class makes it a foreign key; the only foreign key is on AssetId.
            var xuserId = runtimeEntityType.AddProperty(
                "XuserId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("XuserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<XuserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            xuserId.AddAnnotation("BackingField", "<XuserId>k__BackingField");
            xuserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name starts with a lowercase letter, and the reflection lookups use the
            // same spelling, so renaming the domain property means changing all three strings
            // here. It is the only column allowing 60 characters.
            var lastChangeUserName = runtimeEntityType.AddProperty(
                "lastChangeUserName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("lastChangeUserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<lastChangeUserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                ValueGenerated.Never,
                maxLength: 60,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            lastChangeUserName.AddAnnotation("BackingField", "<lastChangeUserName>k__BackingField");
            lastChangeUserName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone. CreateForeignKey1, run with this entity as
            // principal, looks up a key on Id with FindKey, so that key must already exist when it
            // runs.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Registering the key as primary is a separate step from adding it.
            runtimeEntityType.SetPrimaryKey(key);

            // This is the one unnamed index announced in AddEntityType. It covers AssetId, the
            // column that CreateForeignKey1 later uses as the foreign key to Asset.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            // At this point the entity still has no foreign key, navigation or table annotations;
            // those come from the other two methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// The declaring entity is the one holding AssetId, and the principal is the Asset entity.
        /// Both must already have been built by their own Create methods. It returns the foreign
        /// key so the caller can keep it with the model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators only silence compiler nullability warnings and do not
            // check anything, so a missing AssetId property or Id key would pass null on into
            // AddForeignKey. Cascade deletes a device row when its Asset is deleted, and required:
            // true means every device must reference an existing Asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is named Asset and is typed as the Asset domain class. The third
            // argument, true, places it on the dependent side, so it points from a device to its
            // single Asset. It uses the same DeclaredOnly lookups and PreferField access as the
            // scalar properties. Its local variable is not used after this call.
            var linuxMemoryDevices = declaringEntityType.AddNavigation(
                "Asset",
                runtimeForeignKey,
                true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryDevice).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);
            // The caller receives the foreign key, not the navigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the whole entity once its members exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, together with the null Sql and view annotations, means the
            // entity is not mapped to a table-valued function, a SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema leaves the table in the connection's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:Sql", null);
            // Rows are stored in a table called LinuxMemoryDevice. Renaming the database table
            // means changing this string.
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxMemoryDevice");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False records that no constructor binding is set for this entity type, so no
            // constructor parameters are mapped here.
            runtimeEntityType.AddAnnotation("ConstructorBinding", false);
        }
    }
}
