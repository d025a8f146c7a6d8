/*
 * Describes to Entity Framework Core, at runtime, how DatastoreClusterDrsPodConfigRule rows are
 * stored in SQL Server. Create builds the entity type with its five columns, primary key and
 * index. CreateForeignKey1 then links each rule to its owning DatastoreCluster and gives the
 * cluster a collection of its rules. CreateAnnotations maps the type to its schema and table.
 * CreateForeignKey1 needs the DatastoreClusterId property that Create adds, so Create must run
 * first.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using PrineMex.Domain.vCenter;

    [EntityFrameworkInternal]
    public class DatastoreClusterDrsPodConfigRuleEntityType
    {
        public DatastoreClusterDrsPodConfigRuleEntityType()
        {
        }

        /// <summary>
        /// Returns the entity type so that the foreign key and the annotations can be attached to
        /// it afterwards.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what this method and CreateForeignKey1 add: five properties, one
            // key, one unnamed index and one foreign key. The navigation count is zero because the
            // only navigation is added to DatastoreCluster, not to this type.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.DatastoreClusterDrsPodConfigRule",
                typeof(DatastoreClusterDrsPodConfigRule),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 5,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Field access makes EF read and write the auto-property backing field directly,
            // bypassing the property accessors. Sentinel 0 marks an unsaved entity, so an Id of 0
            // lets the database assign the value on insert. Changing Id after the row is saved
            // throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(DatastoreClusterDrsPodConfigRule).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterDrsPodConfigRule).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The database column name differs from the property name, so queries use
            // DatastoreClusterDrsPodConfigRuleId.
            id.AddAnnotation("Relational:ColumnName", "DatastoreClusterDrsPodConfigRuleId");
            // Identity column: SQL Server generates Id values as rows are inserted.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable int whose sentinel is 0, so a rule still holding 0 has not been
            // assigned to a cluster. It becomes the foreign key in CreateForeignKey1.
            var datastoreClusterId = runtimeEntityType.AddProperty(
                "DatastoreClusterId",
                typeof(int),
                propertyInfo: typeof(DatastoreClusterDrsPodConfigRule).GetProperty("DatastoreClusterId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterDrsPodConfigRule).GetField("<DatastoreClusterId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                sentinel: 0);
            datastoreClusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the column can hold null as well as true or false.
            var enabled = runtimeEntityType.AddProperty(
                "Enabled",
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterDrsPodConfigRule).GetProperty("Enabled", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterDrsPodConfigRule).GetField("<Enabled>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Limited to 255 characters. The limit applies to the column and to EF validation.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(DatastoreClusterDrsPodConfigRule).GetProperty("Key", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterDrsPodConfigRule).GetField("<Key>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                maxLength: 255);
            // Lower-case column name, so the column is "key" while the property is Key.
            key.AddAnnotation("Relational:ColumnName", "key");
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing value is stored as null rather than as 0.
            var mandatory = runtimeEntityType.AddProperty(
                "Mandatory",
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterDrsPodConfigRule).GetProperty("Mandatory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterDrsPodConfigRule).GetField("<Mandatory>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            mandatory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key has the single column Id. CreateForeignKey1 looks up the matching
            // key on the principal type in the same way.
            var key0 = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key0);

            // Indexes the foreign-key column, so looking up all rules of one cluster avoids a
            // table scan.
            var index = runtimeEntityType.AddIndex(
                new[] { datastoreClusterId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already be built, and DatastoreCluster must already have its key
        /// over Id. Otherwise FindProperty or FindKey returns null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because the key is required, every rule needs a cluster. With cascade delete,
            // deleting a DatastoreCluster also deletes all of its rules.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatastoreClusterId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false places the navigation on DatastoreCluster as a List of rules. The
            // rule type gets no navigation back to its cluster.
            var drspdconfigrules = principalEntityType.AddNavigation("DrsPodConfigRules",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<DatastoreClusterDrsPodConfigRule>),
                propertyInfo: typeof(DatastoreCluster).GetProperty("DrsPodConfigRules", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("<DrsPodConfigRules>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to a table rather than to a view, a function or a SQL query. Those three
        /// mappings are set to null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the OcToVC schema, so its full name is
            // OcToVC.DatastoreClusterDrsPodConfigRule.
            runtimeEntityType.AddAnnotation("Relational:Schema", "OcToVC");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DatastoreClusterDrsPodConfigRule");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so they create and alter it.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
