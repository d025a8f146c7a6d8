/*
 * Builds the Entity Framework Core runtime metadata for DatastoreClusterDrsVmOverride rows held in
 * a SQL Server table. Create registers the six scalar properties, the primary key on Id and an
 * index on ParentClusterId. CreateForeignKey1 then links ParentClusterId to the principal entity's
 * Id and gives that principal a DrsVmOverrides collection. CreateAnnotations sets the table
 * mapping. CreateForeignKey1 finds both properties by name, so Create for this entity and the
 * principal's key on Id must already exist when it is called.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods, and the entity type that Create returns is the argument
    /// the other two methods take.
    /// </summary>
    [EntityFrameworkInternal]
    public class DatastoreClusterDrsVmOverrideEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the entity with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare how many of each member the entity will get, and exactly six
            // AddProperty calls follow.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride",
                typeof(DatastoreClusterDrsVmOverride),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The key is generated on insert and may not change once saved, since
            // PropertySaveBehavior.Throw makes a later change fail. The sentinel 0 marks an
            // unsaved row, so a new object with Id 0 gets its value from the database.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR name Id is stored in a column named IDENTITYID, so raw SQL must use that
            // column name.
            id.AddAnnotation("Relational:ColumnName", "IDENTITYID");
            // An identity column makes SQL Server assign the value, which agrees with
            // ValueGenerated.OnAdd above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is an optional string of at most 100 characters, and a longer value does not
            // fit the mapped column.
            var osSpecificIdentifier = runtimeEntityType.AddProperty(
                "OSSpecificIdentifier",
                typeof(string),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("OSSpecificIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<OSSpecificIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            osSpecificIdentifier.AddAnnotation("Relational:ColumnName", "OSSPECIFICIDENTIFIER");
            osSpecificIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is a non-nullable int with no column-name annotation, unlike Id and the two
            // identifier strings, so its column keeps the property name. It is the dependent side
            // of the foreign key that CreateForeignKey1 builds.
            var parentClusterId = runtimeEntityType.AddProperty(
                "ParentClusterId",
                typeof(int),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("ParentClusterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<ParentClusterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            parentClusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable bool gives three states: null, true and false.
            var drsEnabled = runtimeEntityType.AddProperty(
                "DrsEnabled",
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("DrsEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<DrsEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            drsEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var automationLevel = runtimeEntityType.AddProperty(
                "AutomationLevel",
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("AutomationLevel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<AutomationLevel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            automationLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vmOSSpecificIdentifier = runtimeEntityType.AddProperty(
                "VmOSSpecificIdentifier",
                typeof(string),
                propertyInfo: typeof(DatastoreClusterDrsVmOverride).GetProperty("VmOSSpecificIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreClusterDrsVmOverride).GetField("<VmOSSpecificIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            vmOSSpecificIdentifier.AddAnnotation("Relational:ColumnName", "VMOSSPECIFICIDENTIFIER");
            vmOSSpecificIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from Id alone, and SetPrimaryKey below makes it the entity's
            // primary key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // The index is non-unique because many override rows can share one ParentClusterId. It
            // speeds lookups of a cluster's overrides.
            runtimeEntityType.AddIndex(
                new[] { parentClusterId },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required, so every override must point at an existing principal
            // row. Cascade delete removes a cluster's overrides together with the cluster.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentClusterId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // The collection is placed on the principal, with onDependent set to false, and is
            // read and written through the DatastoreCluster property and its backing field. No
            // navigation is added on the override side.
            var drsVmOverrides = principalEntityType.AddNavigation("DrsVmOverrides",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<DatastoreClusterDrsVmOverride>),
                propertyInfo: typeof(DatastoreCluster).GetProperty("DrsVmOverrides", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(DatastoreCluster).GetField("<DrsVmOverrides>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned, and the navigation just attached to the principal goes
            // with it.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Maps the entity to the ralvorix.DatastoreClusterDrsVmOverride table only, with no
            // function, SQL query or view, and keeps that table under migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ralvorix");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DatastoreClusterDrsVmOverride");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
