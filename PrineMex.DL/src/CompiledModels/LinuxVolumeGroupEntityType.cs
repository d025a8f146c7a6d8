/*
 * Builds precompiled EF Core runtime metadata for the PrineMex.Domain.Linux.LinuxVolumeGroup
 * entity. Create registers the entity type with its ten mapped properties, a primary key and one
 * index. CreateForeignKey1 then links the asset-id property to a principal entity's key and adds a
 * navigation. CreateAnnotations attaches entity-level annotations. Both foreign-key lookups search
 * by name for properties that Create added, so Create must run for both entity types before
 * CreateForeignKey1. Each property and its backing field are found by reflection from the string
 * that p.apl returns.
 */
namespace PrineMex.DL.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using PrineMex.DL.Mappings;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using System;
    using System.Numerics;
    using System.Reflection;
    
    [EntityFrameworkInternalAttribute()]
    public class LinuxVolumeGroupEntityType
    {
        /// <summary>
        /// Returns the new RuntimeEntityType so the caller can pass it on to CreateForeignKey1 and
        /// CreateAnnotations. baseEntityType is forwarded unchanged and stays null when the entity
        /// has no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Registers the entity with snapshot change tracking, so changes are found by
            // comparing current values against values captured when the entity was loaded. If the
            // set of properties, keys, indexes or navigations changes, review the trailing integer
            // arguments together with it.
            var runtimeEntityType = model.AddEntityType(
                p.apl(-2003415588), 
                typeof(PrineMex.Domain.Linux.LinuxVolumeGroup), 
                baseEntityType, 
                false, 
                ChangeTrackingStrategy.Snapshot, 
                null, 
                false, 
                null, 
                null, 
                0, 
                10, 
                0, 
                3, 
                0, 
                0, 
                1, 
                1, 
                0, 
                1, 
                0);

            // Every AddProperty call resolves the CLR property with DeclaredOnly. A property
            // inherited from a base class is therefore not found, and GetProperty returns null
            // instead. ValueGenerated.OnAdd with sentinel 0 means an id still equal to 0 on insert
            // counts as unset and gets a generated value. PropertySaveBehavior.Throw makes
            // changing the id of a saved entity raise an exception instead of being written.
            var id = runtimeEntityType.AddProperty(
                p.apl(-2003548602), 
                typeof(int), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003548602), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003548609), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                valueGenerated: ValueGenerated.OnAdd, 
                afterSaveBehavior: PropertySaveBehavior.Throw, 
                sentinel: 0);
            id.AddAnnotation(
                p.apl(-2003548639), 
                p.apl(-2003415637));
            // IdentityColumn is set only on id, so the SQL Server provider generates values only
            // for this column. Each other property sets SqlServerValueGenerationStrategy.None, so
            // the provider generates nothing for them.
            id.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.IdentityColumn);

            // This is one of five nullable string properties capped at 500 characters. They share
            // one setup, so a change to the length limit should be made on all five.
            var firstText = runtimeEntityType.AddProperty(
                p.apl(-2003415657), 
                typeof(string), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003415657), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003415676), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true, 
                maxLength: 500);
            // All five 500-character string properties carry this same annotation key and value.
            // Keep them identical unless one column is meant to differ.
            firstText.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549006));
            firstText.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            // This non-nullable int is the foreign-key column that CreateForeignKey1 looks up by
            // this same name string. Its sentinel of 0 marks an unset value, and it has no value
            // generation.
            var assetId = runtimeEntityType.AddProperty(
                p.apl(-2003548773), 
                typeof(int), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003548773), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003548791), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                sentinel: 0);
            assetId.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            var secondText = runtimeEntityType.AddProperty(
                p.apl(-2003415702), 
                typeof(string), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003415702), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003415713), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true, 
                maxLength: 500);
            secondText.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549006));
            secondText.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            // This nullable long has no sentinel, because null already marks it as unset. It
            // shares its annotation key and value with the second long? property below.
            var firstNumber = runtimeEntityType.AddProperty(
                p.apl(-2003453747), 
                typeof(long?), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003453747), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003453760), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true);
            firstNumber.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003555334));
            firstNumber.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), so an unassigned DateTime counts as unset. The
            // property is not nullable, so the column always holds a value.
            var dateValue = runtimeEntityType.AddProperty(
                p.apl(-2003542534), 
                typeof(DateTime), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003542534), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003542556), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            dateValue.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549999));
            dateValue.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            var thirdText = runtimeEntityType.AddProperty(
                p.apl(-2003542656), 
                typeof(string), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003542656), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003542661), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true, 
                maxLength: 500);
            thirdText.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549006));
            thirdText.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            // Its setup matches the first long? property exactly, including the same annotation
            // value. Change both together if the column mapping changes.
            var secondNumber = runtimeEntityType.AddProperty(
                p.apl(-2003508759), 
                typeof(long?), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003508759), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003508772), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true);
            secondNumber.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003555334));
            secondNumber.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            var fourthText = runtimeEntityType.AddProperty(
                p.apl(-2003516227), 
                typeof(string), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003516227), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003516238), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true, 
                maxLength: 500);
            fourthText.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549006));
            fourthText.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            var fifthText = runtimeEntityType.AddProperty(
                p.apl(-2003493353), 
                typeof(string), 
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003493353), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003493366), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), 
                nullable: true, 
                maxLength: 500);
            fifthText.AddAnnotation(
                p.apl(-2003548924), 
                p.apl(-2003549006));
            fifthText.AddAnnotation(
                p.apl(-2003548688), 
                SqlServerValueGenerationStrategy.None);

            // The primary key has a single column, id. It is created only after all properties
            // exist, because AddKey takes the property objects returned above.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // This unnamed index covers only assetId, the column CreateForeignKey1 uses as the
            // foreign key. Lookups from the principal side can use it.
            runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this only after Create has run for both this entity and the principal. It resolves
        /// properties through FindProperty by name and does not add them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is found through a principal property named with the same string
            // as this entity's own id property. DeleteBehavior.Cascade removes volume groups when
            // their principal row is deleted. required: true means a volume group cannot be saved
            // without a principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003548773)) },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602)) }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This adds a navigation on the dependent side, typed as PrineMex.Domain.Asset, backed
            // by the named property and field. It is not eager-loaded, and lazy loading is
            // enabled, so the related row loads on first access only when lazy loading is
            // configured for the context.
            declaringEntityType.AddNavigation(p.apl(-2003538657),
                runtimeForeignKey,
                onDependent: true,
                clrType: typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetProperty(p.apl(-2003538657), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxVolumeGroup).GetField(p.apl(-2003538669), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The caller receives the foreign key so it can be used for any further model wiring.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds seven entity-level annotations to an entity type that already exists. Entries with
        /// null or false still register their keys, with those values.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003415747));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            // Unlike the others, this annotation stores a boolean false instead of a string or
            // null.
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
