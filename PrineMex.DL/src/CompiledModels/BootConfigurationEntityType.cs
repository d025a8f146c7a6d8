/*
 * Builds the precompiled EF Core metadata for BootConfiguration, so the runtime model is assembled
 * without model building at startup. Create adds the four scalar properties, the single-column
 * primary key and one index per foreign key column, and returns the entity type that the other
 * methods then extend. CreateForeignKey1 and CreateForeignKey2 attach the required links to Asset
 * and BootConfigurationUni. Each of them looks up the principal's key on Id, so the principal's
 * Create must already have run. CreateAnnotations supplies the table and schema mapping.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Boot;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Runtime model metadata for BootConfiguration: a scan row tied to one Asset and one
    /// BootConfigurationUni, stored in dbo.AHBootConfig.
    /// </summary>
    [EntityFrameworkInternal]
    public class BootConfigurationEntityType
    {
        /// <summary>
        /// Registers the entity and its columns on the given model. The relationships are not added
        /// here, only the columns they use, so Create must run before either CreateForeignKey
        /// method.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts describe what this class adds to the dependent side: four properties, the
            // Asset and Uni navigations, two foreign keys, two unnamed indexes and one key.
            // BootConfigurationList is added to the principal, so it is not counted here.
            var runtimeEntityType = model.AddEntityType("PrineMex.Domain.Boot.BootConfiguration", typeof(BootConfiguration), baseEntityType, propertyCount: 4, navigationCount: 2, foreignKeyCount: 2, unnamedIndexCount: 2, keyCount: 1);
            // Mapped to column "Id" while the C# property is ID; queries against the table have to
            // use the column name.
            var BootID = runtimeEntityType.AddProperty("Id", typeof(int), propertyInfo: typeof(BootConfiguration).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfiguration).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), valueGenerated: ValueGenerated.OnAdd, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            // The column name equals the property name, so this annotation leaves the schema name
            // unchanged.
            BootID.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn together with ValueGenerated.OnAdd means that a new row saved with Id
            // 0 receives its value from SQL Server.
            BootID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // This foreign key column has no value generation. Because the link to Asset is
            // required, the caller has to set it to an existing asset Id before saving. It is read
            // and written through the field _AssetFkBootId.
            var Asset_Fk_BootID = runtimeEntityType.AddProperty("Asset_Fk_BootID", typeof(int), propertyInfo: typeof(BootConfiguration).GetProperty("Asset_Fk_BootID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfiguration).GetField("_AssetFkBootId", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: 0);
            Asset_Fk_BootID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Same pattern for the BootConfigurationUni link, read and written through the field
            // _UniFkBootID.
            var Uni_Fk_BootID = runtimeEntityType.AddProperty("Uni_Fk_BootID", typeof(int), propertyInfo: typeof(BootConfiguration).GetProperty("Uni_Fk_BootID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfiguration).GetField("_UniFkBootID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: 0);
            Uni_Fk_BootID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Sentinel DateTime.MinValue counts as "not set"; the value is stored in column
            // bootTime, not WinPeScanTime.
            var WinPeScanTime = runtimeEntityType.AddProperty("WinPeScanTime", typeof(DateTime), propertyInfo: typeof(BootConfiguration).GetProperty("WinPeScanTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfiguration).GetField("_WinPeScanTime", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: new DateTime(0001, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            WinPeScanTime.AddAnnotation("Relational:ColumnName", "bootTime");
            WinPeScanTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The key covers Id alone, so a row is identified only by its generated value and not
            // by its asset or Uni.
            var key = runtimeEntityType.AddKey(new[] { BootID });
            runtimeEntityType.SetPrimaryKey(key);
            // One index per foreign key column, to support lookups by asset and by Uni.
            var index = runtimeEntityType.AddIndex(new[] { Asset_Fk_BootID });
            // Neither index is unique, so several BootConfiguration rows may point to the same
            // asset or the same Uni.
            var index0 = runtimeEntityType.AddIndex(new[] { Uni_Fk_BootID });
            // The entity is returned without relationships or table annotations; the later calls
            // add those.
            return runtimeEntityType;
        }
        /// <summary>
        /// Expects principalEntityType to be the Asset entity, already registered with a key on its
        /// Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is the asset's Id. The relationship is required with NoAction, so
            // deleting an asset that still has scans is rejected by the database instead of
            // cascading.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Asset_Fk_BootID")! }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!, principalEntityType, deleteBehavior: DeleteBehavior.NoAction, required: true);
            // Navigation only on the dependent side; Asset has no collection back to its boot
            // configurations in this mapping.
            var asset = declaringEntityType.AddNavigation("Asset", runtimeForeignKey, onDependent: true, typeof(Asset), propertyInfo: typeof(BootConfiguration).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfiguration).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The created foreign key is handed back to the caller.
            return runtimeForeignKey;
        }
        /// <summary>
        /// Expects principalEntityType to be BootConfigurationUni with its key on Id. Unlike the
        /// asset link, this relationship can be navigated from both sides.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same required, NoAction rule as the asset link, so a BootConfigurationUni cannot be
            // deleted while scans still reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Uni_Fk_BootID")! }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!, principalEntityType, deleteBehavior: DeleteBehavior.NoAction, required: true);
            // The Uni navigation is backed by the field _Uni. Asset, by contrast, uses its
            // auto-property's backing field.
            var Uni = declaringEntityType.AddNavigation("Uni", runtimeForeignKey, onDependent: true, typeof(BootConfigurationUni), propertyInfo: typeof(BootConfiguration).GetProperty("Uni", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfiguration).GetField("_Uni", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Inverse collection on BootConfigurationUni, populated through the backing field
            // _BootConfigurationList.
            var BootConfigurationList = principalEntityType.AddNavigation("BootConfigurationList", runtimeForeignKey, onDependent: false, typeof(List<BootConfiguration>), propertyInfo: typeof(BootConfigurationUni).GetProperty("BootConfigurationList", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BootConfigurationUni).GetField("_BootConfigurationList", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }
        /// <summary>
        /// Applies the relational mapping after Create has registered the entity type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // No discriminator column is mapped, so no inheritance column exists in the table.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table name differs from the class name; migrations and raw SQL must use
            // AHBootConfig.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AHBootConfig");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:Sql", null);
            // False keeps the table under migrations, so changes to these columns appear in
            // generated migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
