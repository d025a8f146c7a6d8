/*
 * Describes to Entity Framework Core how AzureAdScanningTargetCredential is stored, as a prebuilt
 * runtime model piece. Create adds the entity type with its five scalar properties, its primary
 * key and two indexes. CreateForeignKey1 and CreateForeignKey2 then link it to the credential and
 * scanning-target entity types, and CreateAnnotations sets the table mapping. The foreign-key
 * methods look up properties by name on both entity types, so they work only after Create has run
 * for this type and for each principal type. Each scalar property and each navigation on this type
 * is bound to a backing field on the closed generic base
 * ScanningTargetCredential<AzureAdScanningTarget>.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.ScanningTargetCredentials;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AzureAdScanningTargetCredentialEntityType
    {
        /// <summary>
        /// Takes the RuntimeModel being assembled and an optional base type; with the default null,
        /// the entity is registered without a base type. It returns the new entity type so the
        /// caller can pass it to the foreign-key and annotation methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts let the runtime type size its member collections up front. They match
            // what gets added to this type: five properties, one key and two indexes below, plus
            // two foreign keys and two navigations from the CreateForeignKey methods.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdScanningTargetCredential",
                typeof(AzureAdScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The database fills UID on insert. Sentinel 0 tells EF Core that 0 means "not set
            // yet", so a new entity with UID 0 gets an identity value. PropertySaveBehavior.Throw
            // makes saving a changed UID fail once the row exists.
            var UID = runtimeEntityType.AddProperty(
                "UID",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("UID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_uID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            UID.AddAnnotation("FieldName", "UID");
            // IdentityColumn maps UID to a SQL Server IDENTITY column, which is the source of the
            // OnAdd value above.
            UID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the only reference-type property: it is nullable, null is its unset value,
            // and it is limited to 128 characters.
            var credentialKey = runtimeEntityType.AddProperty(
                "CredentialKey",
                typeof(string),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("CredentialKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_credentialKey", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 128);
            credentialKey.AddAnnotation("FieldName", "CredentialKey");
            credentialKey.AddAnnotation("Relational:ColumnName", "CredentialKey");
            credentialKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CredentialUID, ScanningTargetUID and ScanningTargetType are plain ints with no
            // generation strategy, so the application must set them; EF Core treats 0 as unset.
            var credentialUID = runtimeEntityType.AddProperty(
                "CredentialUID",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("CredentialUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_credentialUID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            credentialUID.AddAnnotation("FieldName", "CredentialUID");
            credentialUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scanningTargetUID = runtimeEntityType.AddProperty(
                "ScanningTargetUID",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("ScanningTargetUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_scanningTargetUID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanningTargetUID.AddAnnotation("FieldName", "ScanningTargetUID");
            scanningTargetUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scanningTargetType = runtimeEntityType.AddProperty(
                "ScanningTargetType",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("ScanningTargetType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_scanningTargetType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanningTargetType.AddAnnotation("FieldName", "ScanningTargetType");
            scanningTargetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UID alone forms the primary key. The foreign keys added later point from this type's
            // columns to the UID keys of the principal types.
            var key = runtimeEntityType.AddKey(
                new[] { UID });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own index, one per foreign key added later, so
            // lookups by credential or by scanning target can use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { credentialUID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { scanningTargetUID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal passed in must have a property named UID with a key on it, because the
        /// lookups below go by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Restrict blocks deleting a principal row while rows here still reference it.
            // Required means every row must point at an existing principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CredentialUID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("UID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            // Only the dependent side gets a navigation for this link, so the principal has no
            // collection leading back to these rows.
            var credential = declaringEntityType.AddNavigation("Credential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("Credential", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_credential", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same pattern as CreateForeignKey1, but over ScanningTargetUID. A scanning target
            // can't be deleted while credential rows reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanningTargetUID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("UID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            var scanningTarget = declaringEntityType.AddNavigation("ScanningTarget",
                runtimeForeignKey,
                onDependent: true,
                typeof(AzureAdScanningTarget),
                propertyInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetProperty("ScanningTarget", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<AzureAdScanningTarget>).GetField("_scanningTarget", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Unlike the first link, this one is navigable both ways. The principal's Credentials
            // list is filled through the auto-property backing field of
            // AzureAdScanningTarget.Credentials.
            var credentials = principalEntityType.AddNavigation("Credentials",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AzureAdScanningTargetCredential>),
                propertyInfo: typeof(AzureAdScanningTarget).GetProperty("Credentials", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdScanningTarget).GetField("<Credentials>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Meant to run after Create on the same entity type, to attach type-level mapping
        /// metadata.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DiscriminatorMappingComplete", false);
            // A null discriminator property and value mean this type's rows are not told apart by
            // a discriminator column.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", (IProperty)null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", (string)null);
            runtimeEntityType.AddAnnotation("Relational:Schema", (string)null);
            runtimeEntityType.AddAnnotation("Relational:SchemaDelimiter", ".");
            // Rows live in table CredCache. With a null schema, the database's default schema
            // applies.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CredCache");
        }
    }
}
