/*
 * Describes the AdDomainOu entity to an EF Core RuntimeModel: its three properties, primary key,
 * one non-unique index, a required foreign key to AdDomainScanningTarget with navigations on both
 * ends, and entity-level annotations. Create must run before CreateForeignKey1, because the
 * foreign key finds its dependent property by name on the type Create built. The principal type
 * must already have its key registered. CreateAnnotations adds the remaining metadata to the same
 * RuntimeEntityType. The sizes passed to AddEntityType mirror what these methods add: three
 * properties, one navigation, one foreign key, one unnamed index and one key.
 */
using System.Reflection;
using PrineMex.DL.Mappings;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AdDomainOuEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(p.apl(-2003549303), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu), baseEntityType, sharedClrType: false, changeTrackingStrategy: ChangeTrackingStrategy.Snapshot, indexerPropertyInfo: (PropertyInfo)null, propertyBag: false, derivedTypesCount: 0, propertyCount: 3, complexPropertyCount: 0, navigationCount: 1, skipNavigationCount: 0, servicePropertyCount: 0, foreignKeyCount: 1, unnamedIndexCount: 1, namedIndexCount: 0, keyCount: 1, triggerCount: 0);

            // The key property is read and written through its backing field where possible.
            // Because the sentinel is 0, an entity whose id is still 0 counts as having no key
            // yet, so a value is generated on add. Afterwards, changing it throws on save.
            var id = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(int), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetProperty(p.apl(-2003548602), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetField(p.apl(-2003548609), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, valueGenerated: ValueGenerated.OnAdd, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            id.AddAnnotation(p.apl(-2003548639), p.apl(-2003549364));
            // The id is produced by a SQL Server identity column.
            id.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.IdentityColumn);

            // This holds the foreign key value and is never generated. A sentinel of 0 again marks
            // it as unset.
            var adDomainScanningTargetId = runtimeEntityType.AddProperty(p.apl(-2003549375), typeof(int), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetProperty(p.apl(-2003549375), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetField(p.apl(-2003549390), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, sentinel: 0);
            adDomainScanningTargetId.AddAnnotation(p.apl(-2003548639), p.apl(-2003549428));
            adDomainScanningTargetId.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The string is limited to 380 characters and carries one annotation more than the
            // other two properties.
            var distinguishedName = runtimeEntityType.AddProperty(p.apl(-2003548969), typeof(string), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetProperty(p.apl(-2003548969), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetField(p.apl(-2003548984), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, maxLength: 380);
            distinguishedName.AddAnnotation(p.apl(-2003548639), p.apl(-2003549443));
            distinguishedName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            distinguishedName.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // CreateForeignKey1 relies on this key when the type acts as a principal, and the
            // index of the relationship needs it to exist.
            var key = runtimeEntityType.AddKey(new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This non-unique index over the foreign key column lets many OUs share one scanning
            // target value.
            var index = runtimeEntityType.AddIndex(new[] { adDomainScanningTargetId }, unique: false);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required and non-unique, so each target can own many OUs. With
            // Cascade, deleting a target also deletes its OUs. FindKey looks up the principal key
            // over its identifier property, so the principal must have been built first.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003549375)) }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602)) }), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, unique: false, required: true, requiredDependent: false, ownership: false);

            // This reference from the OU to its target is lazily loaded and not eagerly included.
            var adDomainScanningTarget = declaringEntityType.AddNavigation(p.apl(-2003549450), runtimeForeignKey, onDependent: true, typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetProperty(p.apl(-2003549450), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(PrineMex.Domain.ActiveDirectory.AdDomainOu).GetField(p.apl(-2003549467), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);

            // This is the inverse collection on the target, typed as List<AdDomainOu>. It shares
            // the same foreign key and also loads lazily.
            var adDomainOus = principalEntityType.AddNavigation(p.apl(-2003549499), runtimeForeignKey, onDependent: false, typeof(List<PrineMex.Domain.ActiveDirectory.AdDomainOu>), typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget).GetProperty(p.apl(-2003549499), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(PrineMex.Domain.ScanningTargets.AdDomainScanningTarget).GetField(p.apl(-2003549513), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Entity-level annotations are stored as given. Several take a null value, and the
            // last takes a false flag.
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), (string)null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), (string)null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003549550));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), (string)null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), (string)null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
