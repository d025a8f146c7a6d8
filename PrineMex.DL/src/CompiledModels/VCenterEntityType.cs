/*
 * Describes to Entity Framework Core how VCenter objects map to the dbo.vCenter table. Create
 * registers the AssetId primary key, the CredentialID column and an index on CredentialID.
 * CreateForeignKey1 ties AssetId to a principal's Id key and adds the Asset navigation, and
 * CreateAnnotations sets the table mapping. The primary key column also serves as the foreign key,
 * so each VCenter row shares its key value with one principal row. The foreign key step looks
 * properties up by name and must follow Create for both entity types.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.Domain;

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class VCenterEntityType
    {
        /// <summary>
        /// Returns the registered entity so the same instance can be passed to CreateForeignKey1
        /// and CreateAnnotations; a null baseEntityType makes VCenter a root entity.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's collections for the members registered against it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.VCenter",
                typeof(PrineMex.Domain.vCenter.VCenter),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The property is named AssetId, but the annotation below names its column AssetID. As
            // with the key in the credential type, 0 is the sentinel for not yet set, the value is
            // filled on insert, and changing it after saving throws.
            var assetID = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetProperty("AssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetField("<AssetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            assetID.AddAnnotation("Relational:ColumnName", "AssetID");
            // IdentityColumn lets SQL Server generate AssetID values.
            assetID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // CredentialID is required and not generated, so it is stored exactly as the
            // application sets it, with 0 treated as unset. No column-name annotation is added, so
            // the column takes the property name.
            var credentialID = runtimeEntityType.AddProperty(
                "CredentialID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetProperty("CredentialID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetField("<CredentialID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            credentialID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AssetId alone forms the primary key, and CreateForeignKey1 reuses that same property
            // as the dependent side of the foreign key.
            var key = runtimeEntityType.AddKey(
                new[] { assetID });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on CredentialID serves lookups by credential.
            var index = runtimeEntityType.AddIndex(
                new[] { credentialID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The dependent column is AssetID, joined to the asset's key on its Id property. Whatever
        /// type is supplied must expose an Id key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because the key is required and deletes cascade, removing the principal asset also
            // removes its VCenter row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The Asset navigation on VCenter is tied to the foreign key built from AssetId.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps VCenter to a plain dbo.vCenter table, leaving the function, SQL query and view
        /// entries null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "vCenter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityTypeAllowsNullForeignKeys", false);
        }
    }
}
