/*
 * Describes to Entity Framework Core, in prebuilt runtime form, how the IomtScannedBy domain type
 * maps to SQL Server. Create registers the entity with five properties, a primary key on Id and an
 * index on IomtDeviceId. CreateForeignKey1 links IomtDeviceId to the Id key of the IomtDevice
 * entity and gives the device a collection navigation back to these rows. CreateAnnotations maps
 * the entity to the IomtScannedBy table in the DBO schema. Create must run for both entity types
 * before CreateForeignKey1, because that method looks up properties and keys by name on each of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class IomtScannedByEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this file adds: five properties, one key and one unnamed index
            // here, plus the foreign key added by CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtScannedBy",
                typeof(PrineMex.Domain.IoMT.IomtScannedBy),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound by reflection to its public property and its auto-property
            // backing field. A sentinel of 0 marks an unset key, so an Id of 0 is left for the
            // database to fill on insert. Throw makes any change to Id after saving fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("Relational:ColumnType", "int");
            // Maps Id to a SQL Server IDENTITY column, which is where the value generated on add
            // comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF read and write the backing field directly, so any logic in the
            // property setter is skipped when rows are loaded.
            var iomtDeviceId = runtimeEntityType.AddProperty(
                "IomtDeviceId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetProperty("IomtDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetField("<IomtDeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            iomtDeviceId.AddAnnotation("Relational:ColumnType", "int");
            // None means the application must supply this value, because the database will not
            // generate it.
            iomtDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is DateTime's default value, so a freshly constructed entity counts as
            // having no LastUpdated set.
            var lastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetField("<LastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastUpdated.AddAnnotation("Relational:ColumnType", "datetime2");
            lastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(Guid), and with no value generation the application must
            // assign a real Guid itself.
            var iomtScannedByGuid = runtimeEntityType.AddProperty(
                "IomtScannedByGuid",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetProperty("IomtScannedByGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetField("<IomtScannedByGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            iomtScannedByGuid.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            iomtScannedByGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable and maxLength 50 give an optional column limited to 50 characters, matching
            // nvarchar(50) below.
            var scannedByDeviceName = runtimeEntityType.AddProperty(
                "ScannedByDeviceName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetProperty("ScannedByDeviceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtScannedBy).GetField("<ScannedByDeviceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            scannedByDeviceName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            scannedByDeviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on the foreign-key column speeds up fetching all rows that belong to one
            // device.
            var index = runtimeEntityType.AddIndex(
                new[] { iomtDeviceId });

            return runtimeEntityType;
        }

        /// <summary>
        /// FindProperty and FindKey resolve names on entity types that Create has already built.
        /// Cascade deletes a device's rows together with the device. Required means every row must
        /// reference an existing device.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IomtDeviceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added only on the principal side, as IomtDevice.IoMTScannedBy,
            // because onDependent is false. No reference back to the device is declared on
            // IomtScannedBy here.
            var ioMTScannedBy = principalEntityType.AddNavigation("IoMTScannedBy",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<PrineMex.Domain.IoMT.IomtScannedBy>),
                propertyInfo: typeof(PrineMex.Domain.IoMT.IomtDevice).GetProperty("IoMTScannedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.IoMT.IomtDevice).GetField("<IoMTScannedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view entries keep the entity mapped to a plain table
        /// rather than a function, raw query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "DBO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IomtScannedBy");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps this table inside migrations, so schema changes to it are still
            // scripted.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
