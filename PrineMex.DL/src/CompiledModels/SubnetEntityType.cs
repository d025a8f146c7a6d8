/*
 * Builds the runtime Entity Framework Core metadata for the Subnet entity, so a prebuilt model can
 * be used without building one from configuration at startup. Create registers the entity with its
 * eight scalar properties, its primary key and two indexes, and returns the RuntimeEntityType.
 * CreateForeignKey1 and CreateForeignKey2 look up properties that Create added by name, so they
 * must run after it. They also need the principal entity types to already expose an "Id" property
 * with a key on it. CreateAnnotations adds the table and schema mapping to the same entity type.
 */
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SubnetEntityType
    {
        /// <summary>
        /// Adds Subnet to the model under its full CLR name, optionally below a base entity type.
        /// It returns the entity type so the foreign-key and annotation methods can finish it. The
        /// property, foreign-key, unnamed-index and key counts match what this method and the two
        /// foreign-key methods add: eight properties, two foreign keys, two indexes and one key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.Subnet",
                typeof(global::PrineMex.Domain.AzureScanning.Subnet),
                baseEntityType,
                propertyCount: 8,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Most mapped properties live on AzureBaseType, and DeclaredOnly limits the reflection
            // lookups to that exact type. If such a property moved to another class, GetProperty
            // and GetField would return null for it. The fieldInfo lookups name the
            // compiler-generated backing field of each auto-property, so values can be read and
            // written without going through the setter.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Id", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The database fills the key as an identity column. With ValueGenerated.OnAdd and a
            // sentinel of 0, a new Subnet whose Id is still 0 is inserted without an Id, and the
            // generated value is read back. Because of PropertySaveBehavior.Throw, changing Id on
            // an entity that has already been saved makes SaveChanges throw.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            // Name is the only string column here limited to 25 characters, and it may be null.
            // The collation makes comparisons on this column case-insensitive and
            // accent-sensitive.
            name.AddAnnotation("Relational:Collation", "Latin1_General_CI_AS");
            // Each non-key column carries strategy None, so SQL Server never turns it into an
            // identity column.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AddressPrefixes is not marked nullable, so it maps to a required column of up to 500
            // characters. Address below is also required, with a limit of 255.
            var addressPrefixes = runtimeEntityType.AddProperty(
                "AddressPrefixes",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("AddressPrefixes", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<AddressPrefixes>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 500);
            addressPrefixes.AddAnnotation("Relational:Collation", "Latin1_General_CI_AS");
            addressPrefixes.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var address = runtimeEntityType.AddProperty(
                "Address",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Address", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Address>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 255);
            address.AddAnnotation("Relational:Collation", "Latin1_General_CI_AS");
            address.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NetworkId is a non-nullable int with a sentinel of 0. It serves as the required
            // foreign key to the owning network in CreateForeignKey1, so every Subnet row must
            // reference a network.
            var networkId = runtimeEntityType.AddProperty(
                "NetworkId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetProperty("NetworkId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetField("<NetworkId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            networkId.AddAnnotation("Relational:ColumnName", "NetworkId");
            networkId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The nullable int lets a subnet exist without a security group. CreateForeignKey2
            // uses this column as an optional foreign key.
            var networkSecurityGroupId = runtimeEntityType.AddProperty(
                "NetworkSecurityGroupId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetProperty("NetworkSecurityGroupId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetField("<NetworkSecurityGroupId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            networkSecurityGroupId.AddAnnotation("Relational:ColumnName", "NetworkSecurityGroupId");
            networkSecurityGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var operatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("OperatingSystem", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<OperatingSystem>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            operatingSystem.AddAnnotation("Relational:Collation", "Latin1_General_CI_AS");
            operatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Status", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            status.AddAnnotation("Relational:Collation", "Latin1_General_CI_AS");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on Id is the primary key, and it is the one key counted in
            // keyCount.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Both indexes cover the foreign-key columns and are not unique, so many subnets can
            // share one network or one security group.
            var index = runtimeEntityType.AddIndex(
                new[] { networkId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { networkSecurityGroupId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Subnet.NetworkId to the Id key of the principal entity type passed in. The
        /// navigation below is registered on that principal as Network.Subnets. It is a required,
        /// non-unique relationship, which makes it one network to many subnets. ClientCascade means
        /// Entity Framework deletes the tracked subnets of a deleted network itself, rather than
        /// relying on a cascade rule in the database.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientCascade,
                required: true,
                unique: false);

            // The navigation is added to the principal (onDependent false) as a List of subnets.
            // eagerLoaded false means queries do not fill it unless they ask for it.
            var subnets = principalEntityType.AddNavigation("Subnets",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.AzureScanning.Subnet>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Network).GetProperty("Subnets", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Network).GetField("<Subnets>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the optional NetworkSecurityGroupId to the principal's Id key. Required is not
        /// set, matching the nullable column. With SetNull, deleting a security group clears this
        /// column on its subnets instead of deleting them.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkSecurityGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull,
                unique: false);

            // This navigation sits on the dependent side (onDependent true). It gives each Subnet
            // a single NetworkSecurityGroup reference, backed by its auto-property field.
            var networkSecurityGroup = declaringEntityType.AddNavigation("NetworkSecurityGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetProperty("NetworkSecurityGroup", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetField("<NetworkSecurityGroup>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table Subnet in the AzureScanning schema. The null function, SQL
        /// query and view annotations mean it maps only to that table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:Schema", "AzureScanning");
            runtimeEntityType.AddAnnotation("Relational:TableName", "Subnet");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the Subnet table under migrations, so schema changes to it are still
            // generated.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
