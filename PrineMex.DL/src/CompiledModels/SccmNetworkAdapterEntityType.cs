#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as part of Entity Framework Core's internal surface rather than an API for
    /// application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class SccmNetworkAdapterEntityType
    {
        public SccmNetworkAdapterEntityType()
        {
        }

        /// <summary>
        /// Registers the entity type on the shared RuntimeModel, adds its properties in a fixed
        /// sequence, then sets the key and index that depend on those property objects.
        /// baseEntityType is null for a type with no mapped base class.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what this class adds: seven AddProperty calls here, plus one
            // key, one index, and the single foreign key and dependent-side navigation added in
            // CreateForeignKey1. They have to change together with those calls.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Sccm.SccmNetworkAdapter",
                typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Both the public property and its auto-property backing field are looked up. With
            // PreferField, Entity Framework reads and writes the field and bypasses the accessors.
            // If Id stops being an auto-property, GetField returns null for that name. Sentinel 0
            // means an entity whose Id is still 0 counts as unset, so the database supplies the
            // value on insert. The Throw after-save behaviour makes any change to Id on an entity
            // that is already saved fail.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("Relational:ColumnName", "Id");
            // Id is stored as a SQL Server identity column, which is where the OnAdd value above
            // comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // InterfaceIndex is never generated, so 0 is stored as an ordinary value. Here the
            // sentinel only supplies the CLR default, and no database default takes its place.
            var interfaceIndex = runtimeEntityType.AddProperty(
                "InterfaceIndex",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("InterfaceIndex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<InterfaceIndex>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            interfaceIndex.AddAnnotation("Relational:ColumnName", "InterfaceIndex");
            interfaceIndex.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 25 characters. The limit shapes the column size and is
            // checked against values before saving. The same limit applies to Subnet and
            // DefaultGateway.
            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("MacAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<MacAddress>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 25);
            macAddress.AddAnnotation("Relational:ColumnName", "MacAddress");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Subnet follows the same rules as MacAddress: it is optional, limited to 25
            // characters and written on every save.
            var subnet = runtimeEntityType.AddProperty(
                "Subnet",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("Subnet", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<Subnet>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 25);
            subnet.AddAnnotation("Relational:ColumnName", "Subnet");
            subnet.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DefaultGateway is optional and capped at 25 characters, just like MacAddress and
            // Subnet.
            var defaultGateway = runtimeEntityType.AddProperty(
                "DefaultGateway",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("DefaultGateway", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<DefaultGateway>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 25);
            defaultGateway.AddAnnotation("Relational:ColumnName", "DefaultGateway");
            defaultGateway.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the foreign-key column used in CreateForeignKey1. It is non-nullable, which
            // fits the required relationship declared there. The variable keeps this property
            // object so the index below can be built from it.
            var sccmAssetID = runtimeEntityType.AddProperty(
                "SccmAssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("SccmAssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<SccmAssetId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // The column name uses "SccmAssetID" while the CLR property is "SccmAssetId". Lookups
            // by property name, such as FindProperty in CreateForeignKey1, must use the property
            // spelling.
            sccmAssetID.AddAnnotation("Relational:ColumnName", "SccmAssetID");
            sccmAssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DNS is the one string property with a larger cap, 100 characters, and it is also
            // nullable.
            var dNS = runtimeEntityType.AddProperty(
                "DNS",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("DNS", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<DNS>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 100);
            dNS.AddAnnotation("Relational:ColumnName", "DNS");
            dNS.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key must be built from the property object returned above, so it has to come
            // after the Id registration.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking this key as primary makes it the identity Entity Framework uses to track and
            // update rows of this type.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on SccmAssetId, matching unnamedIndexCount 1. It covers lookups of the
            // adapters that belong to one asset.
            var index = runtimeEntityType.AddIndex(
                new[] { sccmAssetID });

            // The returned type is the object that CreateForeignKey1 expects as
            // declaringEntityType and that CreateAnnotations decorates.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each adapter to its asset. declaringEntityType must already contain SccmAssetId,
        /// and principalEntityType must already have a key made of its Id property. Otherwise
        /// FindProperty or FindKey return null before AddForeignKey is called.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With Cascade, deleting an SccmAsset also deletes its adapters. With required true,
            // an adapter cannot be saved without an asset. For example, an adapter with
            // SccmAssetId 5 is removed when asset 5 is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SccmAssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference navigation SccmNetworkAdapter.SccmAsset. It is not included
            // in queries automatically (eagerLoaded false). lazyLoadingEnabled true allows it to
            // be loaded on first access when lazy loading is configured.
            var sccmAsset = declaringEntityType.AddNavigation("SccmAsset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Sccm.SccmAsset),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetProperty("SccmAsset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmNetworkAdapter).GetField("<SccmAsset>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Principal-side collection navigation on SccmAsset. The property is named
            // SccmNetworkAdapter in the singular, but its declared type is a List of adapters.
            // Both navigations share runtimeForeignKey, so setting one side lets Entity Framework
            // fix up the other.
            principalEntityType.AddNavigation("SccmNetworkAdapter",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Sccm.SccmNetworkAdapter>),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmAsset).GetProperty("SccmNetworkAdapter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmAsset).GetField("<SccmNetworkAdapter>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned so the caller can refer to the relationship it defines.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type. The null function, SQL query and
        /// view entries mean the type maps to a plain table, dbo.SccmNetworkAdapter, and not to a
        /// view, function or raw query.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SccmNetworkAdapter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This setting is read only by the SQLite provider. For SQL Server, the identity
            // strategy set on Id applies instead.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
