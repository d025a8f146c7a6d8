/*
 * Builds the Entity Framework Core compiled-model metadata for the DatastoreClusterStorageDrs
 * entity. Create registers the entity type with ten scalar properties and a primary key on its int
 * id. CreateForeignKey1 then links that id one-to-one to a principal entity type and puts the
 * navigation on the principal. CreateAnnotations attaches entity-level annotations. Create must
 * already have run for both this type and the principal before CreateForeignKey1, because that
 * method looks up existing properties and the principal's key. Every property is accessed through
 * its backing field and carries a SqlServerValueGenerationStrategy.None annotation.
 */
using Microsoft.EntityFrameworkCore;
using PrineMex.DL.Mappings;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.vCenter;

#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    #pragma warning disable 219, 612, 618
    public class DatastoreClusterStorageDrsEntityType
    {
        /// <summary>
        /// Returns the populated entity type. Foreign keys are not added here; CreateForeignKey1
        /// adds them once every entity type exists. A non-null baseEntityType would place this type
        /// under it in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts must agree with the code below: ten AddProperty calls, one key here,
            // and the one foreign key added in CreateForeignKey1. Change them together whenever a
            // member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                p.apl(-2003475171),
                typeof(DatastoreClusterStorageDrs),
                baseEntityType,
                propertyCount: 10,
                foreignKeyCount: 1,
                skipNavigationCount: 0,
                keyCount: 1);

            // The reflection lookups use DeclaredOnly, so they only find members declared directly
            // on DatastoreClusterStorageDrs, not inherited ones. A sentinel of 0 means an id of 0
            // is treated as unset. Because afterSaveBehavior is Throw, changing the id after it
            // has been saved raises an exception instead of updating the row.
            var id = runtimeEntityType.AddProperty(
                p.apl(-2003548602),
                typeof(int),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003548602), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003548609), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation(p.apl(-2003548639), p.apl(-2003474893));
            // With no SQL Server value-generation strategy, the column is not an identity column.
            // The id value has to come from the application or from the principal through the
            // shared-key relationship built in CreateForeignKey1.
            id.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // Nullable bool, so a null property value is stored as a missing value rather than
            // false.
            var drsAnalysisCompleted = runtimeEntityType.AddProperty(
                p.apl(-2003475240),
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475240), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475267), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsAnalysisCompleted.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // This is a string capped at 50 characters, not a date type. Values must already be
            // text, and anything longer than 50 characters does not fit the column.
            var drsAnalysisDatetime = runtimeEntityType.AddProperty(
                p.apl(-2003475309),
                typeof(string),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475309), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475340), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            drsAnalysisDatetime.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            drsAnalysisDatetime.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // Typed as a nullable bool, so only true, false or null can be stored here.
            var drsAutomationLevel = runtimeEntityType.AddProperty(
                p.apl(-2003549787),
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003549787), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003549797), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsAutomationLevel.AddAnnotation(p.apl(-2003548639), p.apl(-2003475378));
            drsAutomationLevel.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The remaining int? and bool? properties follow the same pattern: nullable,
            // field-backed, and with no generation strategy.
            var drsConfigDefaultVmBehavior = runtimeEntityType.AddProperty(
                p.apl(-2003475393),
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475393), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475424), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsConfigDefaultVmBehavior.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var drsConfigDefaultVmBehaviorOverridesSupported = runtimeEntityType.AddProperty(
                p.apl(-2003475462),
                typeof(bool?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475462), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475491), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsConfigDefaultVmBehaviorOverridesSupported.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var drsConfigEnabled = runtimeEntityType.AddProperty(
                p.apl(-2003475535),
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475535), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475568), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsConfigEnabled.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var drsConfigOption = runtimeEntityType.AddProperty(
                p.apl(-2003475616),
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475616), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475638), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsConfigOption.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var drsConfigOptionOverridesSupported = runtimeEntityType.AddProperty(
                p.apl(-2003475683),
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475683), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475719), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            drsConfigOptionOverridesSupported.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // A plain nullable int. It takes no part in the key or in the foreign key that
            // CreateForeignKey1 builds, which uses the id property instead.
            var datastoreClusterId = runtimeEntityType.AddProperty(
                p.apl(-2003475770),
                typeof(int?),
                propertyInfo: typeof(DatastoreClusterStorageDrs).GetProperty(p.apl(-2003475770), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreClusterStorageDrs).GetField(p.apl(-2003475802), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            datastoreClusterId.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The key contains only the id property. SetPrimaryKey turns it into the primary key,
            // which the shared-key foreign key relies on.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects entity types already built by their Create methods. principalEntityType must be
        /// the DatastoreCluster type, because the navigation below is resolved by reflection on
        /// DatastoreCluster. Returns the foreign key so the caller can keep wiring up the model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent's own id property is the foreign key, pointing at the principal key
            // found on the principal's property of the same name. Being unique and required makes
            // the relationship one-to-one, so each row needs a matching principal. Cascade means
            // deleting the principal deletes this row. The ! operators only quiet the compiler; a
            // failed lookup still passes null on.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003548602))! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602))! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            // onDependent is false, so the navigation belongs to the principal, and the dependent
            // gets no inverse navigation here. The lookups include non-public members of
            // DatastoreCluster. FieldDuringConstruction makes EF write the backing field while
            // materializing entities and use the property afterwards.
            var drsAnalysis = principalEntityType.AddNavigation(p.apl(-2003475849),
                runtimeForeignKey,
                onDependent: false,
                typeof(DatastoreClusterStorageDrs),
                propertyInfo: typeof(DatastoreCluster).GetProperty(p.apl(-2003475849), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField(p.apl(-2003475888), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction);

            // The navigation is not returned; it is reached through this foreign key or through
            // the principal type.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds seven entity-level annotations to a type created by Create: three with null values,
        /// one set to false, and three with string values. Run it after Create on the same
        /// runtimeEntityType instance.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003475140));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
    #pragma warning restore 219, 612, 618
}
