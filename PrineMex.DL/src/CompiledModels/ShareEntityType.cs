/*
 * Builds the runtime Entity Framework Core metadata for the Share entity: four scalar properties,
 * a primary key on Id, two indexes, two required foreign keys with their navigations, and the
 * relational table mapping. Create must run before either foreign-key method, because those look
 * up the AssetId and UniShareId properties by name with FindProperty. Each foreign-key method also
 * needs its principal entity type already built with a key on its own Id property.
 * CreateAnnotations then maps the entity to table Share in schema dbo.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ShareEntityType
    {
        /// <summary>
        /// A null baseEntityType registers Share with no base entity type; the entity is keyed by
        /// the full CLR type name.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: four properties (Id, AssetId, AssetUniKey,
            // UniShareId), two navigations on Share (Asset and UniShare), two foreign keys, two
            // unnamed indexes and one key. The Shares navigation is added to the principal type,
            // so it is not counted here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Shares.Share",
                typeof(global::PrineMex.Domain.Shares.Share),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // PreferField makes EF read and write the compiler backing field rather than the
            // property accessors. With OnAdd and sentinel 0, an Id still equal to 0 counts as
            // unset, so the database supplies the value on insert. Throw makes SaveChanges fail if
            // Id is changed after the row is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // This annotation only matters to the Cosmos provider; the SQL Server mapping uses the
            // annotation that follows.
            id.AddAnnotation("CosmosDB:PropertyName", "id");
            // IdentityColumn has SQL Server generate Id as an IDENTITY column, which is what OnAdd
            // above relies on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is the dependent column of the foreign key built in CreateForeignKey1. It is
            // never generated, so the caller or relationship fixup must set it.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("AssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<AssetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            // Strategy None keeps this int column from becoming an identity, even though it has
            // the same type as Id.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Save on both sides means the value is written on insert and on update. The sentinel
            // is default(DateTime), which is 0001-01-01 with Unspecified kind.
            var assetUniKey = runtimeEntityType.AddProperty(
                "AssetUniKey",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("AssetUniKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<AssetUniKey>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // The property is stored in a column named UniKey, so SQL and migrations see that name
            // rather than AssetUniKey.
            assetUniKey.AddAnnotation("Relational:ColumnName", "UniKey");
            assetUniKey.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UniShareId is the dependent column of the foreign key built in CreateForeignKey2.
            var uniShareId = runtimeEntityType.AddProperty(
                "UniShareId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("UniShareId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<UniShareId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            uniShareId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds only Id. The foreign-key methods find a principal's key by passing its
            // Id property to FindKey, so they depend on keys shaped like this one.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // These indexes are not marked unique. They cover the two foreign-key columns, which
            // lets many Share rows point at the same Asset or ShareUni.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { uniShareId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Share.AssetId to the key on the principal's Id. Cascade deletes a principal's
        /// Share rows when the principal is deleted. Required means every Share must reference an
        /// existing principal row.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts this single-valued Asset navigation on Share. No inverse
            // navigation is added to the principal, so this relationship can only be navigated
            // from Share.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, on UniShareId. Here the principal is expected to be
        /// ShareUni, because this method reads the Shares property from that CLR type.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UniShareId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // This navigation on Share points to the one ShareUni that UniShareId references.
            var uniShare = declaringEntityType.AddNavigation("UniShare",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Shares.ShareUni),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.Share).GetProperty("UniShare", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.Share).GetField("<UniShare>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // onDependent false makes this the inverse, a List<Share> collection on ShareUni. It
            // makes the relationship one ShareUni to many Shares, and both navigations share a
            // single foreign key.
            var shares = principalEntityType.AddNavigation("Shares",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Shares.Share>),
                propertyInfo: typeof(global::PrineMex.Domain.Shares.ShareUni).GetProperty("Shares", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Shares.ShareUni).GetField("<Shares>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query, view and view schema leave the entity mapped only to table
        /// dbo.Share. The false exclusion flag keeps that table under migrations.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Share");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
