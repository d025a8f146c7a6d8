/*
 * Builds the runtime Entity Framework Core metadata for QuickFixEngineering entities. Create
 * registers the entity type with its six scalar properties, a single-column primary key and three
 * single-column indexes, and returns it. The three CreateForeignKey methods then treat that type
 * as the dependent and link one foreign key column each to a principal type's Id key, attaching
 * navigations as they go. CreateAnnotations maps the type to the dbo.QuickFixEngineering table.
 * Create has to run before the foreign key methods, because they look properties up by name on the
 * type it built, and each principal type must already carry a key over its Id.
 */
using PrineMex.Domain;
using PrineMex.Domain.QuickFixes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// A stateless static factory: each method adds metadata to the RuntimeModel or
    /// RuntimeEntityType it is handed and keeps nothing itself.
    /// </summary>
    [EntityFrameworkInternal]
    public class QuickFixEngineeringEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts pre-size the entity type's collections and match what this class adds.
            // Create adds six properties, one key and three indexes, and the CreateForeignKey
            // methods add three foreign keys with three dependent-side navigations.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.QuickFixes.QuickFixEngineering",
                typeof(QuickFixEngineering),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // The database fills Id on insert. Sentinel 0 tells EF Core that an entity whose Id is
            // still 0 has no key yet, and PropertySaveBehavior.Throw makes any change to Id after
            // it has been saved throw instead of being written.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Both the Jet and the SQL Server provider are told to use an identity column, so the
            // key is generated the same way whichever provider is configured.
            ID.AddAnnotation("Jet:ValueGenerationStrategy", "IdentityColumn");
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Plain int column that CreateForeignKey1 finds by the exact name AssetAssetId, so a
            // rename here must be matched there.
            var AssetAssetId = runtimeEntityType.AddProperty(
                "AssetAssetId",
                typeof(int),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("AssetAssetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<AssetAssetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            AssetAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared as int?, so a NULL in the column loads as null. CreateForeignKey2 finds
            // this property by the name InstalledById.
            var InstalledByID = runtimeEntityType.AddProperty(
                "InstalledById",
                typeof(int?),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("InstalledById", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<InstalledById>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            InstalledByID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 300 characters, with the column type annotation keeping
            // the database column at nvarchar(300) to match that length.
            var name = runtimeEntityType.AddProperty(
                "name",
                typeof(string),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            name.AddAnnotation("Relational:ColumnType", "nvarchar(300)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the default of an unset DateTime (year 1). The column is mapped to
            // the SQL Server datetime type rather than datetime2.
            var timestamp = runtimeEntityType.AddProperty(
                "timestamp",
                typeof(DateTime),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("timestamp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<timestamp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            timestamp.AddAnnotation("Relational:ColumnType", "datetime");
            timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UniID has no value generation for either provider, so the caller must supply it.
            // CreateForeignKey3 finds it by name.
            var UniID = runtimeEntityType.AddProperty(
                "UniID",
                typeof(int),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("UniID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<UniID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            UniID.AddAnnotation("Jet:ValueGenerationStrategy", "None");
            UniID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Primary key over Id alone. The CreateForeignKey methods call FindKey on a
            // principal's Id property in the same way, so every principal type needs a key like
            // this.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index for each foreign key column, three in all, matching
            // unnamedIndexCount above.
            var index = runtimeEntityType.AddIndex(
                new[] { AssetAssetId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { InstalledByID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { UniID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetAssetId to the principal's Id key and adds only the dependent-side
        /// navigation, so the principal type gets no collection back to these rows. With
        /// ClientSetNull, EF Core sets the key to null on tracked dependents when the principal is
        /// deleted, and no cascade is configured in the database.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetAssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // onDependent true places the navigation on QuickFixEngineering. EF Core reaches it
            // through the auto-property and its compiler-named backing field, both found by
            // reflection.
            var asset = declaringEntityType.AddNavigation("asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<asset>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same foreign key setup as CreateForeignKey1, applied to InstalledById, but this
        /// relationship gets navigations on both ends.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstalledById") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            var InstalledBy = declaringEntityType.AddNavigation("InstalledBy",
                runtimeForeignKey,
                onDependent: true,
                typeof(QuickFixEngineeringInstalledBy),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("InstalledBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<InstalledBy>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Inverse collection on QuickFixEngineeringInstalledBy. onDependent false places it on
            // the principal, and List<QuickFixEngineering> is the collection type that EF Core
            // fills when related rows are loaded.
            var quickFixEngineering = principalEntityType.AddNavigation("QuickFixEngineering",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<QuickFixEngineering>),
                propertyInfo: typeof(QuickFixEngineeringInstalledBy).GetProperty("QuickFixEngineering", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineeringInstalledBy).GetField("<QuickFixEngineering>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Repeats the two-way pattern for UniID against QuickFixEngineeringUni, again with a
        /// collection back on the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UniID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            var Uni = declaringEntityType.AddNavigation("Uni",
                runtimeForeignKey,
                onDependent: true,
                typeof(QuickFixEngineeringUni),
                propertyInfo: typeof(QuickFixEngineering).GetProperty("Uni", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineering).GetField("<Uni>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            var quickFixEngineering = principalEntityType.AddNavigation("QuickFixEngineering",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<QuickFixEngineering>),
                propertyInfo: typeof(QuickFixEngineeringUni).GetProperty("QuickFixEngineering", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(QuickFixEngineeringUni).GetField("<QuickFixEngineering>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, SQL query and view annotations to null leaves the table as the
            // type's only store mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves for this type target dbo.QuickFixEngineering, built from the
            // schema set above and the table name set here.
            runtimeEntityType.AddAnnotation("Relational:TableName", "QuickFixEngineering");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_QueryFilter", false);
        }
    }
}
