/*
 * Describes to Entity Framework Core, at runtime, how the NetworkSecurityGroup domain type maps to
 * the database, so the model does not have to be built from conventions on startup. Create
 * registers the entity with its seven scalar properties, primary key and index; CreateForeignKey1
 * then links it to the ResourceGroup entity and adds the collection navigation on that principal;
 * CreateAnnotations places the type in the ScanData.NetworkSecurityGroups table. CreateForeignKey1
 * looks up ResourceGroupId by name, so it can only run after Create has added that property to the
 * same RuntimeEntityType, and after the principal's Id key exists.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked with EntityFrameworkInternal, so the metadata APIs it calls are EF Core internals
    /// whose signatures may change between EF Core releases.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class NetworkSecurityGroupEntityType
    {
        /// <summary>
        /// Builds and returns the runtime entity type; baseEntityType is passed straight to
        /// AddEntityType and defaults to null, so without it the type has no EF base type even
        /// though several properties are declared on AzureBaseType.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the metadata collections and match what follows: seven AddProperty
            // calls, one key and one unnamed index, plus the single foreign key from
            // CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.NetworkSecurityGroup",
                typeof(global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Looked up on AzureBaseType rather than NetworkSecurityGroup because DeclaredOnly
            // excludes inherited members, so the reflection call would return null on the derived
            // type. A sentinel of 0 marks an unset Id, which lets the database assign it on insert
            // (OnAdd), and changing Id after a save throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The attached value is IdentityColumn, so SQL Server generates the key; for example,
            // a new entity with Id 0 gets its value from the identity column when it is saved.
            id.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Non-nullable string capped at 500 characters; PreferFieldDuringConstruction means EF
            // writes the backing field when materializing rows and uses the property otherwise.
            var property1 = runtimeEntityType.AddProperty(
                "UnreadableProperty1",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("UnreadableProperty1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("UnreadableField2", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                maxLength: 500);
            // Every string property below receives this same annotation pair, and its
            // value-generation entry is None, so the database produces no value for these columns.
            property1.AddAnnotation("UnreadableAnnotation2", "UnreadableValue1");
            property1.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same pattern as the previous property but with a 255 character limit and still
            // required.
            var property2 = runtimeEntityType.AddProperty(
                "UnreadableProperty2",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("UnreadableProperty2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("UnreadableField3", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                maxLength: 255);
            property2.AddAnnotation("UnreadableAnnotation2", "UnreadableValue1");
            property2.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // First optional string: nullable is true and the length is capped at 50.
            var property3 = runtimeEntityType.AddProperty(
                "UnreadableProperty3",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("UnreadableProperty3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("UnreadableField4", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            property3.AddAnnotation("UnreadableAnnotation2", "UnreadableValue1");
            property3.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as the previous property, optional and limited to 50 characters.
            var property4 = runtimeEntityType.AddProperty(
                "UnreadableProperty4",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("UnreadableProperty4", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("UnreadableField5", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                nullable: true,
                maxLength: 50);
            property4.AddAnnotation("UnreadableAnnotation2", "UnreadableValue1");
            property4.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign key column pointing at ResourceGroup; unlike the others it is declared on
            // NetworkSecurityGroup itself, so the reflection lookup uses that type. It is a
            // non-nullable int with sentinel 0.
            var resourceGroupId = runtimeEntityType.AddProperty(
                "ResourceGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup).GetProperty("ResourceGroupId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup).GetField("<ResourceGroupId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                sentinel: 0);
            resourceGroupId.AddAnnotation("UnreadableAnnotation3", "UnreadableValue2");
            resourceGroupId.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string up to 2000 characters; it alone uses PreferField, so EF reads and
            // writes the backing field for all access, not only during construction.
            var property5 = runtimeEntityType.AddProperty(
                "UnreadableProperty5",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("UnreadableProperty5", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("UnreadableField7", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 2000);
            // Carries one more annotation than the other strings, in addition to the shared pair.
            property5.AddAnnotation("UnreadableAnnotation3", "UnreadableValue3");
            property5.AddAnnotation("UnreadableAnnotation2", "UnreadableValue1");
            property5.AddAnnotation("UnreadableAnnotation1", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone; CreateForeignKey1 finds this key on the
            // principal side in the same way for ResourceGroup.
            var key = runtimeEntityType.AddKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index on ResourceGroupId, which backs the foreign key lookups
            // from a resource group to its security groups.
            var index = runtimeEntityType.AddIndex(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { resourceGroupId });

            // Returned without annotations or foreign keys; those are added by the other two
            // methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required relationship from NetworkSecurityGroup to ResourceGroup and returns
        /// the foreign key so it can be registered with the model.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey resolve by name, so both entity types must already hold
            // ResourceGroupId and a key on Id. Cascade delete means deleting a resource group also
            // deletes its security groups, and required: true forbids a security group without
            // one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { declaringEntityType.FindProperty("ResourceGroupId") },
                principalEntityType.FindKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The navigation is added to the principal (onDependent is false), giving
            // ResourceGroup a List of its security groups; no navigation back to ResourceGroup is
            // added here on the dependent side.
            var networkSecurityGroups = principalEntityType.AddNavigation("NetworkSecurityGroups",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetProperty("NetworkSecurityGroups", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetField("<NetworkSecurityGroups>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction);
            // The caller receives the same foreign key that the navigation is bound to.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets relational mapping annotations on the entity type; it does not touch properties,
        /// keys or relationships.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query and view settings mean the entity maps only to a
            // table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Tables for this entity live in the ScanData schema rather than the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ScanData");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NetworkSecurityGroups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to this entity are
            // generated into migration scripts.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
