/*
 * Builds the runtime Entity Framework Core metadata for the `CitrixHostPhysicalCpu` entity, mapped
 * to the table `dbo.CitrixHostPhysicalCpus`. `Create` registers the entity type with its eleven
 * properties, a primary key on `Id` and an index on `HostId`. `CreateForeignKey1` then ties
 * `HostId` to the principal's `Id` and adds the `Cpus` collection on `CitrixHost`. It needs
 * `Create` to have run for both entity types first, because it looks up `HostId` and the
 * principal's key on `Id` by name. `CreateAnnotations` adds the table mapping to the finished
 * type.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static helper with no instance state; callers pass the same `RuntimeModel` and
    /// `RuntimeEntityType` objects through its three methods in turn.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixHostPhysicalCpuEntityType
    {
        /// <summary>
        /// Adds the entity type to `model` and returns it so the caller can later hand it to
        /// `CreateForeignKey1` and `CreateAnnotations`. A null `baseEntityType` registers it
        /// without a parent type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added afterwards: eleven properties, one key and one
            // unnamed index here, and one foreign key added by `CreateForeignKey1`.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixHostPhysicalCpu",
                typeof(CitrixHostPhysicalCpu),
                baseEntityType,
                propertyCount: 11,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // `Id` is generated on insert, so a value equal to the sentinel 0 tells EF the key is
            // unset. `afterSaveBehavior` `Throw` makes EF throw if `Id` is changed on an entity
            // that is already saved. EF reads and writes the value through the backing field named
            // here rather than the property setter.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps `Id` to a SQL Server identity column, so the database, not the application,
            // supplies the value on insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // `AffinityMask` is never generated, and saves both on insert and on update. A value
            // of 0L is the sentinel EF uses as "not set" for this property.
            var affinityMask = runtimeEntityType.AddProperty(
                "AffinityMask",
                typeof(long),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("AffinityMask", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<AffinityMask>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0L);
            affinityMask.AddAnnotation("CosmosDB:PropertyName", "affMask");
            // Strategy `None` keeps SQL Server from treating this numeric column as an identity or
            // sequence column. The same annotation is repeated on each non-key property below.
            affinityMask.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 300 characters; EF validates the length and uses it for
            // the column size.
            var brand = runtimeEntityType.AddProperty(
                "Brand",
                typeof(string),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Brand", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Brand>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300,
                sentinel: null);
            brand.AddAnnotation("CosmosDB:PropertyName", "brd");
            brand.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var brandString = runtimeEntityType.AddProperty(
                "BrandString",
                typeof(string),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("BrandString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<BrandString>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300,
                sentinel: null);
            brandString.AddAnnotation("CosmosDB:PropertyName", "brd");
            brandString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column to the host. `CreateForeignKey1` finds it by the name `"HostId"`,
            // so renaming it here requires the same change there. Since the relationship is
            // required, a saved row needs a real host id.
            var hostId = runtimeEntityType.AddProperty(
                "HostId",
                typeof(int),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("HostId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<HostId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            hostId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like `AffinityMask`, a plain 64-bit value written on insert and update, with 0L as
            // its sentinel.
            var capabilities = runtimeEntityType.AddProperty(
                "Capabilities",
                typeof(long),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Capabilities", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Capabilities>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0L);
            capabilities.AddAnnotation("CosmosDB:PropertyName", "affMask");
            capabilities.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var family = runtimeEntityType.AddProperty(
                "Family",
                typeof(long),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Family", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Family>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                sentinel: null);
            family.AddAnnotation("CosmosDB:PropertyName", "brd");
            family.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // `Features1` and `Features2` follow the same `long` pattern as `Capabilities`: never
            // generated and saved on every insert and update.
            var features1 = runtimeEntityType.AddProperty(
                "Features1",
                typeof(long),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Features1", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Features1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0L);
            features1.AddAnnotation("CosmosDB:PropertyName", "affMask");
            features1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var features2 = runtimeEntityType.AddProperty(
                "Features2",
                typeof(long),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Features2", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Features2>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0L);
            features2.AddAnnotation("CosmosDB:PropertyName", "affMask");
            features2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // `Stepping` and `VendorString` are nullable strings capped at 150 characters.
            var stepping = runtimeEntityType.AddProperty(
                "Stepping",
                typeof(string),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("Stepping", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<Stepping>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                sentinel: null);
            stepping.AddAnnotation("CosmosDB:PropertyName", "brd");
            stepping.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vendorString = runtimeEntityType.AddProperty(
                "VendorString",
                typeof(string),
                propertyInfo: typeof(CitrixHostPhysicalCpu).GetProperty("VendorString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostPhysicalCpu).GetField("<VendorString>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                sentinel: null);
            vendorString.AddAnnotation("CosmosDB:PropertyName", "brd");
            vendorString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column key on `Id`. `CreateForeignKey1` resolves the principal side through a
            // key on `Id` in the same way, so `FindKey` there depends on such a key existing.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on `HostId`, which serves lookups of all CPUs for one host and the
            // foreign-key join.
            var index = runtimeEntityType.AddIndex(
                new[] { hostId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each CPU row to one `CitrixHost` through `HostId`, and returns the foreign key
        /// after adding the host's navigation. `declaringEntityType` must be the type built by
        /// `Create`. `principalEntityType` must already have its `Id` property and key. Cascade
        /// delete removes a host's CPU rows along with the host. `required: true` makes `HostId`
        /// mandatory. `unique: false` lets one host own many CPUs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("HostId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // Adds the collection navigation `Cpus` on the principal side only (`onDependent:
            // false`); no navigation from a CPU back to its host is added here. With `eagerLoaded:
            // false`, `Cpus` is filled only when a query asks for it, for example through
            // `Include`.
            var citrixHosts = principalEntityType.AddNavigation("Cpus",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixHostPhysicalCpu>),
                propertyInfo: typeof(CitrixHost).GetProperty("Cpus", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHost).GetField("<Cpus>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping on the entity type. Call it after `Create` so the type
        /// exists.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped to the table
            // alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixHostPhysicalCpus");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // `false` keeps this table under the control of EF migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
