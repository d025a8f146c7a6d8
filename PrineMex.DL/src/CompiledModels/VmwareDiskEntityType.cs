/*
 * Registers the VmwareDisk entity with Entity Framework Core's runtime model, including SQL Server
 * settings. Create adds the entity type with seven properties, a primary key on id and one index
 * on slot. CreateForeignKey1 then makes slot a required foreign key to the principal Datastore
 * type and gives Datastore a collection navigation to its disks. CreateAnnotations attaches
 * entity-level annotations. Create has to run for both this type and the principal before
 * CreateForeignKey1, because that method looks up properties and a key that already exist. Every
 * property, field, navigation and annotation name here comes from a p.apl call with a fixed
 * integer argument.
 */
using PrineMex.DL.Mappings;
namespace PrineMex.DL.CompiledModels;

[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class VmwareDiskEntityType
{
    /// <summary>
    /// Returns the entity type after adding it to model. baseEntityType stays null unless a caller
    /// passes a parent type, in which case VmwareDisk is registered as derived from it.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
    {
        // These counts match what this class adds: seven AddProperty calls below, one key, one
        // unnamed index, and the single foreign key that CreateForeignKey1 adds later. Keep the
        // matching count in step when a property, key, index or foreign key is added or removed.
        var runtimeEntityType = model.AddEntityType(
            name: p.apl(-2003394617),
            type: typeof(global::PrineMex.Domain.vCenter.VmwareDisk),
            baseEntityType,
            propertyCount: 7,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // The key property is a non-null long, read and written through its non-public backing
        // field (PreferField) rather than the public setter. ValueGenerated.OnAdd with sentinel 0L
        // means an entity whose id is still 0 is inserted without a value, and the store supplies
        // one. PropertySaveBehavior.Throw after save makes SaveChanges throw if id is changed on
        // an entity that is already saved.
        var id = runtimeEntityType.AddProperty(
            name: p.apl(-2003548602),
            clrType: typeof(long),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0L);
        id.AddAnnotation(p.apl(-2003548639), p.apl(-2003394670));
        // The same annotation key and value pair is also applied to datastoreCapacity and
        // devicePath, the other long-typed properties.
        id.AddAnnotation(p.apl(-2003548924), p.apl(-2003555334));
        // Marks id as a SQL Server identity column, which is the store-side source of the OnAdd
        // value above. Every other property below is set to None, so id is the only value SQL
        // Server generates for this entity.
        id.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // vmId is a nullable int that is never generated. A disk can therefore be stored without
        // it, and it can still be changed after the entity is saved.
        var vmId = runtimeEntityType.AddProperty(
            name: p.apl(-2003548773),
            clrType: typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003548773), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003548791), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        vmId.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // slot is a non-null int. CreateForeignKey1 uses it as the foreign key to Datastore, and
        // the index near the end of Create covers it.
        var slot = runtimeEntityType.AddProperty(
            name: p.apl(-2003394681),
            clrType: typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003394681), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003394703), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        slot.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // datastoreCapacity is a nullable long that is never generated and stays writable after
        // save. It is configured the same way as devicePath.
        var datastoreCapacity = runtimeEntityType.AddProperty(
            name: p.apl(-2003475022),
            clrType: typeof(long?),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003475022), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003475038), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        datastoreCapacity.AddAnnotation(p.apl(-2003548924), p.apl(-2003555334));
        datastoreCapacity.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // device is a nullable string with a maximum length of 255, which sets the column length
        // the provider uses for it.
        var device = runtimeEntityType.AddProperty(
            name: p.apl(-2003542656),
            clrType: typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003542656), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003542661), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 255);
        // Uses the same annotation key as the long properties but with a different value. fileName
        // receives that same pair.
        device.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
        device.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // devicePath holds a nullable long and is set up like datastoreCapacity, including the
        // identical annotation pair below.
        var devicePath = runtimeEntityType.AddProperty(
            name: p.apl(-2003394740),
            clrType: typeof(long?),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003394740), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003394755), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        devicePath.AddAnnotation(p.apl(-2003548924), p.apl(-2003555334));
        devicePath.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // fileName is a nullable string with a maximum length of 1024, four times the 255 allowed
        // for device.
        var fileName = runtimeEntityType.AddProperty(
            name: p.apl(-2003471987),
            clrType: typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetProperty(p.apl(-2003471987), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareDisk).GetField(p.apl(-2003471993), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 1024);
        fileName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
        fileName.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // SetPrimaryKey must follow AddKey, because it takes the key object that AddKey returns.
        // That key is the single key counted in keyCount above.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // The unnamed index covers slot, the same column CreateForeignKey1 turns into the foreign
        // key, so the database has an index on the dependent side of that relationship.
        var index = runtimeEntityType.AddIndex(
            new[] { slot });

        return runtimeEntityType;
    }

    /// <summary>
    /// Makes slot on declaringEntityType a required foreign key to a key of principalEntityType and
    /// adds the principal-side navigation. The lookups use the null-forgiving operator, so if
    /// either entity type lacks the expected property or key, null is passed on to AddForeignKey.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // The principal key is found by the same p.apl(-2003548602) value that names id in Create,
        // so the principal needs a property of that name with a key on it. required: true matches
        // slot being non-nullable. DeleteBehavior.Cascade means deleting a principal also deletes
        // the disks that reference it.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003394681))! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602))! })!,
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // Adds a navigation on the principal side only (onDependent: false). It is typed as
        // List<VmwareDisk> and backed by a non-public field on Datastore, and no navigation from a
        // disk back to its datastore is added here. With lazy loading enabled and eager loading
        // off, the list is filled on first access when lazy loading is set up, or through an
        // explicit Include.
        var datastore = principalEntityType.AddNavigation(p.apl(-2003469738),
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareDisk>),
            propertyInfo: typeof(global::PrineMex.Domain.vCenter.Datastore).GetProperty(p.apl(-2003469738), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.vCenter.Datastore).GetField(p.apl(-2003469750), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false,
            lazyLoadingEnabled: true);

        // Returns the foreign key itself; the navigation remains registered on the principal type.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Attaches seven entity-level annotations: four are set to null, two to values from p.apl
    /// calls, and the last to false.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
        runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
        runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
        runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003394785));
        runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
        runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
        runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
    }
}
