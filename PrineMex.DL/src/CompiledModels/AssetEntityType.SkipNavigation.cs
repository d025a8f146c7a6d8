/*
 * Builds the Asset entity type's runtime metadata for Entity Framework Core: its many-to-many
 * AssetGroups navigation through a join entity, and the annotations that map it to a table. Both
 * methods only add to entity types that must already be registered in the model.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    public partial class AssetEntityType
    {
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // The foreign key is looked up on the join entity by its AssetID property, referencing
            // the Asset key on AssetID. Because this is a lookup, that key and foreign key must
            // already be added before this method runs. onDependent false puts Asset on the
            // principal side of that key.
            var skipNavigation = declaringEntityType.AddSkipNavigation(
                "AssetGroups",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("AssetID") }, declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("AssetID") }), declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(IEnumerable<AssetGroup>),
                propertyInfo: null,
                fieldInfo: null,
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // If the target has no AssetProperties skip navigation yet, nothing is linked here.
            // Otherwise both sides are set to point at each other, so either navigation leads back
            // to its partner.
            var inverse = targetEntityType.FindSkipNavigation("AssetProperties");
            if (inverse != null)
            {
                skipNavigation.Inverse = inverse;
                inverse.Inverse = skipNavigation;
            }

            return skipNavigation;
        }

        /// <summary>
        /// The type maps to the table dbo.asset. Null function, SQL query and view names leave it
        /// as a plain table mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "asset");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
