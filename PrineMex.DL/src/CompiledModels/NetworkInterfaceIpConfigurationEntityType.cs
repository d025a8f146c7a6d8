/*
 * Describes to Entity Framework Core, in prebuilt runtime form, how
 * NetworkInterfaceIpConfiguration objects map to a SQL Server table. Create registers the entity
 * type with its properties, primary key and index. CreateForeignKey1 then ties NetworkInterfaceId
 * to a principal entity's Id and adds the collection navigation on NetworkInterface.
 * CreateAnnotations places the type in the dbo table NetworkInterfaceIpConfiguration.
 * CreateForeignKey1 looks up properties and keys by name, so Create must already have run for both
 * the dependent and the principal entity types before it is called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using PrineMex.Domain.AzureScanning;

    /// <summary>
    /// The methods of this class share no state. Each one acts only on the RuntimeModel or
    /// RuntimeEntityType passed to it, so the model that is being built holds everything these
    /// calls produce.
    /// </summary>
    [EntityFrameworkInternal]
    public class NetworkInterfaceIpConfigurationEntityType
    {
        /// <summary>
        /// Builds the entity type by adding each property, the key and the index to a fresh
        /// RuntimeEntityType, and returns it for the later foreign key and annotation steps. When
        /// baseEntityType is null, the type is registered with no base entity.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here equal what the method actually adds below: seventeen
            // AddProperty calls, one AddKey call and one AddIndex call. The single foreign key
            // comes later from CreateForeignKey1. Adding or removing a property below means
            // changing propertyCount to match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration",
                typeof(NetworkInterfaceIpConfiguration),
                baseEntityType,
                propertyCount: 17,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each lookup uses DeclaredOnly, so it must name the type that declares the member. Id
            // is declared on AzureBaseType, so looking it up on NetworkInterfaceIpConfiguration
            // with these flags would return null. The fieldInfo points at the auto-property
            // backing field, so EF can read and write the value without going through the
            // property.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureBaseType).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Makes Id a SQL Server identity column. Because the sentinel is 0, a new entity whose
            // Id is still 0 is inserted without an Id value and gets one from the database. Since
            // afterSaveBehavior is Throw, changing Id on an entity that is already saved throws
            // when changes are saved.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AzEntityId omits nullable: true, so it is a required column. A null value here is
            // rejected rather than stored. Its maximum length is 500.
            var azEntityId = runtimeEntityType.AddProperty(
                "AzEntityId",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("AzEntityId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("_AzEntityId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 500,
                sentinel: null);
            // The column type is given as plain "nvarchar", while the length limit is recorded
            // separately through maxLength above. The same pattern repeats for every string
            // property below.
            azEntityId.AddAnnotation("Relational:ColumnType", "nvarchar");
            azEntityId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PrimaryAddress is declared on IpConfiguration, an intermediate type between
            // AzureBaseType and this entity. It is nullable and limited to 100 characters.
            var primaryAddress = runtimeEntityType.AddProperty(
                "PrimaryAddress",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("PrimaryAddress", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_PrimaryAddress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                sentinel: null);
            primaryAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            primaryAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // For the value-typed properties Public, Public2SI and Public3SI, the sentinel is the
            // CLR default (false or 0). EF therefore treats that default as "not set" for these
            // properties. The annotation is chained straight onto the returned property because no
            // local variable is needed.
            runtimeEntityType.AddProperty(
                "Public",
                typeof(bool),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            runtimeEntityType.AddProperty(
                "Public2SI",
                typeof(int),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public2SI", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public2SI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            runtimeEntityType.AddProperty(
                "Public3SI",
                typeof(bool),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public3SI", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public3SI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Public2, Public11 and PrimaryAddress share the 100-character limit. The other
            // optional strings use smaller limits: 20 for PIN and Public5, 10 for Public6 and
            // Public8, and 5 for Public4 and Public7.
            var public2 = runtimeEntityType.AddProperty(
                "Public2",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public2", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                sentinel: null);
            public2.AddAnnotation("Relational:ColumnType", "nvarchar");
            public2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RegKey comes from AzureBaseType and is required like AzEntityId, with a maximum
            // length of 255.
            var regKey = runtimeEntityType.AddProperty(
                "RegKey",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("RegKey", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("_RegKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 255,
                sentinel: null);
            regKey.AddAnnotation("Relational:ColumnType", "nvarchar");
            regKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NetworkInterfaceId is declared on NetworkInterfaceIpConfiguration itself and backed
            // by a compiler-named auto-property field. It is later used as the foreign key column
            // by CreateForeignKey1, so its name must stay in step with the FindProperty call
            // there.
            var networkInterfaceId = runtimeEntityType.AddProperty(
                "NetworkInterfaceId",
                typeof(int),
                propertyInfo: typeof(NetworkInterfaceIpConfiguration).GetProperty("NetworkInterfaceId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceIpConfiguration).GetField("<NetworkInterfaceId>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Pins the column name explicitly to NetworkInterfaceId, so renaming the CLR property
            // alone would not rename the column.
            networkInterfaceId.AddAnnotation("Relational:ColumnName", "NetworkInterfaceId");
            networkInterfaceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PIN and Public5 are both optional and capped at 20 characters.
            var pin = runtimeEntityType.AddProperty(
                "PIN",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("PIN", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_PIN", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20,
                sentinel: null);
            pin.AddAnnotation("Relational:ColumnType", "nvarchar");
            pin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Public4 and Public7 have the smallest limit in this entity, at 5 characters.
            var public4 = runtimeEntityType.AddProperty(
                "Public4",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public4", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public4", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 5,
                sentinel: null);
            public4.AddAnnotation("Relational:ColumnType", "nvarchar");
            public4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var public6 = runtimeEntityType.AddProperty(
                "Public6",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public6", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public6", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 10,
                sentinel: null);
            public6.AddAnnotation("Relational:ColumnType", "nvarchar");
            public6.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type is another AzureBaseType member. Unlike AzEntityId and RegKey, it is nullable,
            // with a 50-character limit.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Type", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("_Type", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                sentinel: null);
            type.AddAnnotation("Relational:ColumnType", "nvarchar");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var public5 = runtimeEntityType.AddProperty(
                "Public5",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public5", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public5", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20,
                sentinel: null);
            public5.AddAnnotation("Relational:ColumnType", "nvarchar");
            public5.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var public7 = runtimeEntityType.AddProperty(
                "Public7",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public7", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public7", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 5,
                sentinel: null);
            public7.AddAnnotation("Relational:ColumnType", "nvarchar");
            public7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var public8 = runtimeEntityType.AddProperty(
                "Public8",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public8", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public8", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 10,
                sentinel: null);
            public8.AddAnnotation("Relational:ColumnType", "nvarchar");
            public8.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Public11 is the last property added. It brings the total to the seventeen declared
            // in propertyCount.
            var public11 = runtimeEntityType.AddProperty(
                "Public11",
                typeof(string),
                propertyInfo: typeof(IpConfiguration).GetProperty("Public11", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpConfiguration).GetField("_Public11", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                sentinel: null);
            public11.AddAnnotation("Relational:ColumnType", "nvarchar");
            public11.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone. CreateForeignKey1 depends on this when it
            // calls FindKey with an Id property on the principal side.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on NetworkInterfaceId backs the foreign key lookups, such as
            // loading all configurations of one network interface.
            var index = runtimeEntityType.AddIndex(
                new[] { networkInterfaceId });

            // The returned entity type is the declaringEntityType that CreateForeignKey1 and the
            // runtimeEntityType that CreateAnnotations expect.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each configuration to one principal entity through NetworkInterfaceId. For
        /// example, a row with NetworkInterfaceId 7 belongs to the principal whose Id is 7.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because required is true, every configuration must reference an existing principal.
            // With DeleteBehavior.Cascade, deleting the principal with Id 7 also deletes every
            // configuration whose NetworkInterfaceId is 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkInterfaceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation goes on the principal (onDependent: false) as a List of
            // configurations. Its property and field are looked up on NetworkInterface, so the
            // principal passed in must be the NetworkInterface entity type. The dependent side
            // gets no navigation of its own.
            var networkInterfaceIpConfigations = principalEntityType.AddNavigation("NetworkInterfaceIpConfigations",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<NetworkInterfaceIpConfiguration>),
                propertyInfo: typeof(NetworkInterface).GetProperty("NetworkInterfaceIpConfigations", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NetworkInterface).GetField("_NetworkInterfaceIpConfigations", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller holds the relationship that this method
            // created.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity type. Both Create and CreateForeignKey1 may
        /// already have run, because these annotations only describe table placement.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is dbo.NetworkInterfaceIpConfiguration. Setting the function, SQL query,
            // view and view schema annotations to null marks the type as mapped to that table
            // only.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NetworkInterfaceIpConfiguration");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the value false, migrations create and alter this table, rather than treating
            // it as managed outside EF.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
