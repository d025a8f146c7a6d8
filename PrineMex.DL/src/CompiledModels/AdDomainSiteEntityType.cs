/*
 * Builds the EF Core runtime metadata for the AdDomainSite entity. Create registers the entity
 * with three properties, a primary key on Id and an index on ScanningTargetAdDomainId.
 * CreateForeignKey1 links that column to the Id key of the AdDomainScanningTarget entity and adds
 * a navigation on each side. CreateAnnotations maps the entity to the AdDomainSites table.
 * CreateForeignKey1 finds properties and the principal key by name, so Create must first have run
 * for both entity types.
 */
namespace PrineMex.DL.CompiledModels;

using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

[Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
public class AdDomainSiteEntityType
{
    /// <summary>
    /// The counts given to AddEntityType must match what is added to this entity later: three
    /// properties, one key and one unnamed index here, plus one foreign key and one navigation from
    /// CreateForeignKey1. The principal-side AdDomainSites collection is counted on the other
    /// entity.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.ActiveDirectory.AdDomainSite",
            typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite),
            baseEntityType,
            propertyCount: 3,
            keyCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            navigationCount: 1,
            skipNavigationCount: 0,
            servicePropertyCount: 0);

        // The database generates Id on insert as an identity column. The sentinel 0 marks an unset
        // value, so a new entity with Id 0 gets its value from the database.
        // PropertySaveBehavior.Throw makes any change to Id after saving throw instead of being
        // written.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            sentinel: 0);
        id.AddAnnotation("BackingField", "<Id>k__BackingField");
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // Foreign key column with no value generation. PreferField makes EF read and write the
        // compiler backing field instead of the property accessors.
        var scanningTargetAdDomainId = runtimeEntityType.AddProperty(
            "ScanningTargetAdDomainId",
            typeof(int),
            propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetProperty("ScanningTargetAdDomainId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetField("<ScanningTargetAdDomainId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: 0);
        scanningTargetAdDomainId.AddAnnotation("BackingField", "<ScanningTargetAdDomainId>k__BackingField");
        scanningTargetAdDomainId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // String column with an explicit maximum length and an explicit relational column type.
        var name = runtimeEntityType.AddProperty(
            "Name",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            maxLength: 300);
        name.AddAnnotation("BackingField", "Name");
        name.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
        name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // Index on the foreign key column. It is the single unnamed index counted in
        // AddEntityType.
        var index = runtimeEntityType.AddIndex(
            new[] { scanningTargetAdDomainId });

        return runtimeEntityType;
    }

    /// <summary>
    /// Links sites to a scanning target in a one-to-many relation, since unique is false. Because
    /// required is true, every site must reference a target, and Cascade deletes a target's sites
    /// along with it.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(
            new[] { declaringEntityType.FindProperty("ScanningTargetAdDomainId") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
            principalEntityType,
            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            unique: false,
            required: true);

        // Dependent-side reference from a site to its single scanning target, stored through its
        // backing field.
        declaringEntityType.AddNavigation("ScanningTargetAdDomain",
            runtimeForeignKey,
            onDependent: true,
            typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget),
            typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetProperty("ScanningTargetAdDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            typeof(PrineMex.Domain.ActiveDirectory.AdDomainSite).GetField("<ScanningTargetAdDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false);

        // Principal-side collection on AdDomainScanningTarget, typed as List<AdDomainSite>, over
        // the same foreign key. Adding it here is what keeps the two navigations paired.
        principalEntityType.AddNavigation("AdDomainSites",
            runtimeForeignKey,
            onDependent: false,
            typeof(System.Collections.Generic.List<PrineMex.Domain.ActiveDirectory.AdDomainSite>),
            typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget).GetProperty("AdDomainSites", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget).GetField("<AdDomainSites>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false);

        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity to the AdDomainSites table in the default schema, because the schema
    /// annotation is null. The table stays included in migrations.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:Schema", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "AdDomainSites");
        runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
        runtimeEntityType.AddAnnotation("Relational:ViewName", "AdDomainSites");
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }
}
