/*
 * Registers the Feature entity in a runtime EF Core model. Create adds its four scalar properties,
 * its primary key and two indexes; the two CreateForeignKey methods link it to a principal entity
 * type and attach navigations; CreateAnnotations maps it to the dbo.Features table. Create must
 * run for both Feature and the principal before either foreign-key method, because those methods
 * find properties and the principal key by name and null-forgive the results. The counts passed to
 * AddEntityType match what these methods add: four properties, two navigations, two foreign keys,
 * two indexes and one key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class FeatureEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The name string and the CLR type must describe the same Feature class. The counts
            // reserve room for members added later, including the navigations that the foreign-key
            // methods add.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Features.Feature",
                typeof(global::PrineMex.Domain.Features.Feature),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // OnAdd with sentinel 0 means an Id of 0 counts as unset. On insert the database
            // supplies the value: a new Feature saved with Id 0 comes back with whatever the
            // identity column assigned, and EF writes that value into the entity. With Throw, any
            // change to Id after saving fails.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate each key value, which is what the OnAdd
            // setting above relies on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the column for the first foreign key. It has no column-name annotation, so
            // the column keeps the name FeatureUniID. Never means the database does not generate
            // its value.
            var featureUniFeatureUniID = runtimeEntityType.AddProperty(
                "FeatureUniID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("FeatureUniID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<FeatureUniID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None stops SQL Server from treating this int as an identity column, as it might for
            // an int key.
            featureUniFeatureUniID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the column for the second foreign key. The property is PluginId, but the
            // annotation below stores it in a column spelled PluginID.
            var pluginId = runtimeEntityType.AddProperty(
                "PluginId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("PluginId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<PluginId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            pluginId.AddAnnotation("Relational:ColumnName", "PluginID");
            pluginId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The TsDetected property is stored in column TScreated. Its sentinel is
            // default(DateTime).
            var tsDetected = runtimeEntityType.AddProperty(
                "TsDetected",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("TsDetected", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<TsDetected>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            tsDetected.AddAnnotation("Relational:ColumnName", "TScreated");
            tsDetected.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey registers the single-column key on Id, and SetPrimaryKey then makes it the
            // entity's primary key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // There are two unnamed indexes, one on each foreign-key column, which matches
            // unnamedIndexCount of 2.
            var index = runtimeEntityType.AddIndex(
                new[] { featureUniFeatureUniID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { pluginId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links FeatureUniID to the principal key found through its ID property and adds one
        /// FeatureUni navigation on Feature, with no inverse. With Restrict, deleting the principal
        /// does not cascade to its Features. Required makes the foreign key non-nullable.
        /// eagerLoaded loads this navigation with every Feature query. The null-forgiving lookups
        /// assume the principal's Create has already run.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FeatureUniID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            declaringEntityType.AddNavigation("FeatureUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("FeatureUni", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<FeatureUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same pattern as CreateForeignKey1, but for PluginId. It adds an eager-loaded
        /// Plugin navigation on Feature and also the inverse Features collection on the principal;
        /// that collection fills the one navigation slot FeatureUni reserves.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PluginId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            declaringEntityType.AddNavigation("Plugin",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Features.FeatureUni),
                propertyInfo: typeof(global::PrineMex.Domain.Features.Feature).GetProperty("Plugin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.Feature).GetField("<Plugin>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Inverse collection on FeatureUni, not eager-loaded, so loading a FeatureUni pulls in
            // its Feature rows only when they are explicitly included.
            principalEntityType.AddNavigation("Features",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Features.Feature>),
                propertyInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetProperty("Features", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetField("<Features>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the plain table dbo.Features, with no function, SQL query or view
        /// mapping. SystemVersioning set to false keeps it from being a temporal table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Features");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:SystemVersioning", false);
        }
    }
}
