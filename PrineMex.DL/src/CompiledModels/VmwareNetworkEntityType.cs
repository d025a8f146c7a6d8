/*
 * Builds the Entity Framework Core runtime metadata for the VmwareNetwork entity, so the model is
 * assembled from direct calls instead of being discovered at startup. Create registers the entity
 * type with its twelve properties, its primary key on Id and an index on EsxiID. CreateForeignKey1
 * then ties EsxiID to the Id key of the principal Esxi type and gives Esxi a VmwareNetworks
 * collection. CreateAnnotations maps the type to its schema and table. CreateForeignKey1 looks up
 * the properties and key by name, so Create must already have run for both this type and the
 * principal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.vCenter;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders and no state; each method receives the model objects it changes.
    /// </summary>
    [EntityFrameworkInternal]
    public class VmwareNetworkEntityType
    {
        /// <summary>
        /// A null baseEntityType registers VmwareNetwork with no parent type. Snapshot tracking
        /// makes EF compare current values against copies taken at load time. The counts match what
        /// is added below: 12 properties, one foreign key, one unnamed index and one key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.VmwareNetwork",
                typeof(VmwareNetwork),
                baseEntityType,
                false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyCount: 12,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // OnAdd with sentinel 0 means an entity whose Id is still 0 is treated as new, and the
            // database supplies the value on insert. Throw makes any change to Id after a save
            // raise an error instead of being written.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(VmwareNetwork).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property is named Id but the column is ID, so raw SQL against this table must
            // use the column name.
            id.AddAnnotation("Relational:ColumnName", "ID");
            // An identity column is what fills the Id that OnAdd expects to come from the
            // database.
            id.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The private field is named explicitly, so EF can read and write the value through it
            // when loading rows, not only through the public property.
            var lastPerfSysTime = runtimeEntityType.AddProperty(
                "LastPerfSysTime",
                typeof(int?),
                propertyInfo: typeof(VmwareNetwork).GetProperty("LastPerfSysTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_lastPerfSysTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Each non-key property is marked with no generation strategy, so SQL Server never
            // supplies its value.
            lastPerfSysTime.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EsxiID is nullable, so a network row may exist without an owning Esxi. This property
            // is the one the index and the foreign key below refer to by name.
            var esxiId = runtimeEntityType.AddProperty(
                "EsxiID",
                typeof(int?),
                propertyInfo: typeof(VmwareNetwork).GetProperty("EsxiID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_esxiId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            esxiId.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A maxLength of 256 sets the size of the string column, and null is allowed.
            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256,
                sentinel: null);
            // The same custom annotation key and value appear on each string property with a
            // maxLength in this type. Nothing shown here reads them.
            macAddress.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            macAddress.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            name.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            name.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // At 1024 characters, Network has the widest column of the string properties.
            var network = runtimeEntityType.AddProperty(
                "Network",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("Network", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_network", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024,
                sentinel: null);
            network.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            network.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            state.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            state.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TimeOfMetric and the other int? time values are plain nullable integers. No
            // conversion to a date type is set up for them.
            var timeOfMetric = runtimeEntityType.AddProperty(
                "TimeOfMetric",
                typeof(int?),
                propertyInfo: typeof(VmwareNetwork).GetProperty("TimeOfMetric", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_timeOfMetric", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            timeOfMetric.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VmwareNetworkType is a free string of up to 255 characters and is separate from the
            // enum-typed NetworkType below.
            var vmwareNetworkType = runtimeEntityType.AddProperty(
                "VmwareNetworkType",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("VmwareNetworkType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_vmwareNetworkType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                sentinel: null);
            vmwareNetworkType.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            vmwareNetworkType.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable enum property with no value converter, so EF's default enum mapping to the
            // underlying numeric type applies.
            var networkType = runtimeEntityType.AddProperty(
                "NetworkType",
                typeof(NetworkType?),
                propertyInfo: typeof(VmwareNetwork).GetProperty("NetworkType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareNetwork).GetField("<NetworkType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            networkType.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var timeVMigrated = runtimeEntityType.AddProperty(
                "TimeVMigrated",
                typeof(int?),
                propertyInfo: typeof(VmwareNetwork).GetProperty("TimeVMigrated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_timeVMigrated", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            timeVMigrated.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A string property named Type, limited to 50 characters.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(VmwareNetwork).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VmwareNetwork).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            // Although the property is named Type, it is read from and written to the column named
            // NetworkType.
            type.AddAnnotation("Relational:ColumnName", "NetworkType");
            type.AddAnnotation("StringPropertyAnnotation", "StringPropertyAnnotationValue");
            type.AddAnnotation("Relational:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key contains only id, the property created above, so Id alone identifies a row.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on EsxiID speeds up lookups of the networks belonging to one Esxi,
            // which is the column the foreign key joins on.
            var index = runtimeEntityType.AddIndex(
                new[] { esxiId });

            // The finished type is returned so the caller can pass it on to CreateForeignKey1 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType must be the VmwareNetwork type and principalEntityType the Esxi
        /// type, both already built by their Create methods. The null-forgiving lookups by name
        /// expect EsxiID and Id to exist.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Restrict keeps EF from deleting dependent networks when their Esxi is deleted.
            // Because EsxiID is nullable, the relationship is optional.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("EsxiID")! },
                (RuntimeKey)principalEntityType.FindKey(new[] { (RuntimeProperty)principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // onDependent false places the navigation on Esxi only. VmwareNetwork gets no
            // reference back to its host, and the list is reached through the _vmwareNetworks
            // field.
            var esxi = principalEntityType.AddNavigation("VmwareNetworks",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VmwareNetwork>),
                propertyInfo: typeof(Esxi).GetProperty("VmwareNetworks", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Esxi).GetField("_vmwareNetworks", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep hold of the finished
            // relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Null function, SQL query and view annotations leave a table as the only mapping. The
        /// table is Datalayer.VmwareNetwork.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Datalayer");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VmwareNetwork");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so schema changes to it are produced along
            // with the rest of the model.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
