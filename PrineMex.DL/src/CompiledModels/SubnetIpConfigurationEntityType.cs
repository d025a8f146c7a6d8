/*
 * Builds the runtime Entity Framework Core metadata for the SubnetIpConfiguration entity. Create
 * registers the entity type with its seventeen scalar properties, a primary key and one index.
 * CreateForeignKey1 then links that type to a principal entity type and adds a collection
 * navigation on the Subnet side, and CreateAnnotations attaches entity-level annotations. Each
 * property is bound by reflection to a public property and a non-public field declared on
 * AzureBaseType, IpConfiguration or SubnetIpConfiguration. Create must run for both entity types
 * before CreateForeignKey1, because that method finds properties and the principal key by name.
 * Wherever two calls must refer to the same name, they pass the same p.apl argument.
 */
using PrineMex.DL.Mappings;
#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EF Core's internal-API attribute marks this type as part of the compiled model's plumbing
    /// rather than an application-facing API.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SubnetIpConfigurationEntityType
    {
        /// <summary>
        /// All members are static, so an instance holds no state and creating one has no effect on
        /// the model.
        /// </summary>
        public SubnetIpConfigurationEntityType()
        {
        }

        /// <summary>
        /// Adds the entity type to the given runtime model, optionally under a base entity type,
        /// and fills in its properties, key and index. The foreign key is left for
        /// CreateForeignKey1, because the principal type may not exist yet. The returned instance
        /// is the one later calls must receive.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this file adds: 17 AddProperty calls below, one key, one
            // unnamed index and one foreign key (added in CreateForeignKey1). There are no
            // navigations on this type; the only navigation is placed on the principal. Keep these
            // numbers in step when properties are added or removed.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003383472), typeof(global::PrineMex.Domain.AzureScanning.SubnetIpConfiguration), baseEntityType, sharedClrType: false, indexerPropertyInfo: (global::System.Reflection.PropertyInfo?)null, propertyCount: 17, navigationCount: 0, complexPropertyCount: 0, foreignKeyCount: 1, unnamedIndexCount: 1, keyCount: 1);

            // DeclaredOnly lookups find only members declared on that exact class, so each
            // property must name the class that declares it. Here the Id property lives on
            // AzureBaseType. Its field is looked up without the null-forgiving operator, so a
            // missing field passes null through. The database assigns the value on insert; a value
            // of 0 counts as unset, and changing the key after a save throws.
            var id = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd, afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, sentinel: 0);
            // Marks Id as a SQL Server identity column, which is what lets the database generate
            // the value on add.
            id.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AzureId is required (no nullable flag) and capped at 500 characters. Like the other
            // string columns, its property and field names are passed as separate arguments.
            var azureId = runtimeEntityType.AddProperty(p.apl(-2003509903), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty(p.apl(-2003509903), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField(p.apl(-2003509913), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), maxLength: 500);
            // Every string property in this type receives this same annotation key and value pair;
            // keep it when adding a new string column.
            azureId.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            // Non-key properties record the None strategy, so SQL Server generates no values for
            // them.
            azureId.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // First of the properties declared on IpConfiguration; optional, up to 100 characters.
            var ipAddress = runtimeEntityType.AddProperty(p.apl(-2003480546), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003480546), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003480559), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 100);
            ipAddress.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            ipAddress.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable bool; false is the sentinel, the CLR default that EF treats as not
            // set. No variable is kept because nothing later refers to it.
            runtimeEntityType.AddProperty(p.apl(-2003413001), typeof(bool), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413001), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413035), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: false)
                .AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable int with 0 as its sentinel; like the bool above, it needs only the
            // strategy annotation.
            runtimeEntityType.AddProperty(p.apl(-2003413084), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413084), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413105), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: 0)
                .AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another bool from IpConfiguration, with false as its sentinel.
            runtimeEntityType.AddProperty(p.apl(-2003413149), typeof(bool), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413149), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413165), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: false)
                .AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, up to 100 characters.
            var dnsAddress = runtimeEntityType.AddProperty(p.apl(-2003413204), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413204), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413222), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 100);
            dnsAddress.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            dnsAddress.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Declared on AzureBaseType; required and up to 255 characters, the only required
            // string besides AzureId.
            var dnsName = runtimeEntityType.AddProperty(p.apl(-2003542656), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty(p.apl(-2003542656), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField(p.apl(-2003542661), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), maxLength: 255);
            dnsName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            dnsName.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, limited to 20 characters.
            var gateway = runtimeEntityType.AddProperty(p.apl(-2003516086), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003516086), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003516111), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 20);
            gateway.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            gateway.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, limited to 5 characters.
            var ipAddressVersion = runtimeEntityType.AddProperty(p.apl(-2003413289), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413289), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413323), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 5);
            ipAddressVersion.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            ipAddressVersion.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, limited to 10 characters.
            var privateIpAllocationMethod = runtimeEntityType.AddProperty(p.apl(-2003413372), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413372), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413404), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 10);
            privateIpAllocationMethod.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            privateIpAllocationMethod.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Comes from AzureBaseType like Id, AzureId and the 255-character name; optional, up
            // to 50 characters.
            var resourceGroup = runtimeEntityType.AddProperty(p.apl(-2003508535), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty(p.apl(-2003508535), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField(p.apl(-2003508559), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 50);
            resourceGroup.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            resourceGroup.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, up to 20 characters.
            var state = runtimeEntityType.AddProperty(p.apl(-2003442659), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003442659), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003442677), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 20);
            state.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            state.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, limited to 5 characters; values longer than that will not fit the column.
            var subnetName = runtimeEntityType.AddProperty(p.apl(-2003413451), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413451), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413478), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 5);
            subnetName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            subnetName.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional, limited to 10 characters.
            var virtualNetwork = runtimeEntityType.AddProperty(p.apl(-2003413528), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413528), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413553), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 10);
            virtualNetwork.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            virtualNetwork.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Last IpConfiguration property; optional, up to 100 characters.
            var zones = runtimeEntityType.AddProperty(p.apl(-2003413601), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetProperty(p.apl(-2003413601), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.IpConfiguration).GetField(p.apl(-2003413623), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 100);
            zones.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            zones.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only property declared on SubnetIpConfiguration itself. It is a non-nullable int
            // and becomes the foreign key column in CreateForeignKey1, which finds it by the same
            // name argument. A value of 0 is the sentinel.
            var subnetId = runtimeEntityType.AddProperty(p.apl(-2003516272), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.SubnetIpConfiguration).GetProperty(p.apl(-2003516272), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.SubnetIpConfiguration).GetField(p.apl(-2003516281), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: 0);
            // Unlike the string properties, subnetId carries an annotation with its own key and
            // value, besides the strategy annotation below.
            subnetId.AddAnnotation(p.apl(-2003548639), p.apl(-2003383540));
            subnetId.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on Id becomes the primary key; CreateForeignKey1 relies on
            // this shape when it finds the principal's key by its Id property.
            var key = runtimeEntityType.AddKey(new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index over the same column the foreign key uses, matching
            // unnamedIndexCount: 1 above.
            var index = runtimeEntityType.AddIndex(new[] { subnetId });

            // CreateForeignKey1 expects this instance as declaringEntityType, since it looks up
            // subnetId on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Connects this entity, the dependent, to the principal entity type. Both types must
        /// already hold their properties and keys from their Create calls. The principal must have
        /// a key made of exactly the one property named like Id; otherwise FindKey returns null and
        /// the null-forgiving operator only hides that.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The foreign key has one column, subnetId, and targets the principal key on its Id
            // property. Cascade means deleting a principal row deletes its rows here. unique:
            // false lets many rows share one principal, and required: true means each row must
            // have one. For example, two configurations with subnetId 7 both depend on principal
            // Id 7, and deleting that principal removes both.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003516272))! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602))! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation lives on the principal (onDependent: false) as a List of
            // SubnetIpConfiguration, bound to the Subnet class's property and non-public field.
            // principalEntityType therefore has to map Subnet. This entity has no navigation back,
            // which is why navigationCount is 0 in Create.
            var subnetOne = principalEntityType.AddNavigation(p.apl(-2003383560), runtimeForeignKey, onDependent: false, typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.AzureScanning.SubnetIpConfiguration>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetProperty(p.apl(-2003383560), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Subnet).GetField(p.apl(-2003383587), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The caller receives the foreign key; the navigation is already attached to the
            // principal.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the entity-level annotations, separate from the per-property annotations set in
        /// Create. It needs the instance Create returned.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Records an annotation whose value is explicitly null, so the key is present but
            // carries no value.
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), (object?)null);
            // A string-valued annotation; its key and value are passed through unchanged.
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            // Another annotation recorded with a null value.
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), (object?)null);
            // The second string-valued annotation, with a value argument of its own that no other
            // call here shares.
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003383629));
            // Two more keys follow with null values; as with the others, presence of the key is
            // what this call records.
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), (object?)null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), (object?)null);
            // The last annotation is boolean and set to false.
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
