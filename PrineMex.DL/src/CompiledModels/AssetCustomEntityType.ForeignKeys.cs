/*
 * Builds part of the runtime Entity Framework Core model for AssetCustom rows: two relationships
 * and the table mapping. Each foreign key method looks up properties and the principal's Id key by
 * name, creates the key, then attaches navigations that reuse that key. The scalar properties and
 * primary keys must therefore already exist on both entity types before these methods run.
 * CreateAnnotations maps the type to the dbo.AssetCustom table.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.ExtendedDisplay;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    public partial class AssetCustomEntityType
    {
        /// <summary>
        /// Asset is passed as the principal, and the name lookups rely on AssetID and Asset's Id
        /// key having been added beforehand.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required foreign key from this record's AssetID to its owning asset's Id, and deleting an asset cascades to its custom field rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new [] { declaringEntityType.FindProperty("AssetID") }, 
                principalEntityType.FindKey(new [] { principalEntityType.FindProperty("Id") }), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, 
                required: true);

            // Only the Asset side gets a navigation here, a List<AssetCustom> collection, and
            // AssetCustom has no navigation back for this key. PreferField makes EF read and write
            // the auto-property's backing field directly, and the collection loads lazily on first
            // access rather than with the asset.
            principalEntityType.AddNavigation("AssetCustom", runtimeForeignKey, onDependent: false, typeof(List<AssetCustom>), typeof(Asset).GetProperty("AssetCustom", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Asset).GetField("<AssetCustom>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional link to an extended display record through ExtendedDisplayUniId.
            // ClientSetNull clears the key only on tracked entities when the principal is deleted,
            // so the database does not null it by itself.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new [] { declaringEntityType.FindProperty("ExtendedDisplayUniId") }, 
                principalEntityType.FindKey(new [] { principalEntityType.FindProperty("Id") }), principalEntityType, deleteBehavior: DeleteBehavior.ClientSetNull);

            // The dependent side gets a reference to its single ExtendedDisplayUni, added after
            // the key because the navigation is built on it.
            declaringEntityType.AddNavigation("ExtendedDisplayUni", runtimeForeignKey, onDependent: true, typeof(ExtendedDisplayUni), typeof(AssetCustom).GetProperty("ExtendedDisplayUni", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(AssetCustom).GetField("<ExtendedDisplayUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);

            // The inverse collection on ExtendedDisplayUni shares the same key, so the two
            // navigations form one bidirectional relationship.
            principalEntityType.AddNavigation("AssetCustoms", runtimeForeignKey, onDependent: false, typeof(List<AssetCustom>), typeof(ExtendedDisplayUni).GetProperty("AssetCustoms", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(ExtendedDisplayUni).GetField("<AssetCustoms>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, eagerLoaded: false, lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view settings leave the entity mapped to its table
            // alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetCustom");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // A custom annotation, kept beside the relational ones, set to false for this entity
            // type.
            runtimeEntityType.AddAnnotation("Ralvorix.BulkEditDB:ShowInBulkEdit", false);
        }
    }
}
