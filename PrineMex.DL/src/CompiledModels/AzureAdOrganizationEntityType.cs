/*
 * Builds the Entity Framework Core runtime metadata for AzureAdOrganization. Create registers the
 * entity type, its eleven scalar properties with their SQL Server column settings, and a primary
 * key on Id. CreateForeignKey1 then ties that same Id to the Id key of AzureAdContainer as a
 * required one-to-one link, with a navigation on each side. CreateAnnotations attaches
 * string-keyed settings to the entity type. The foreign key looks up properties and keys by name,
 * so Create has to run for both entity types before CreateForeignKey1.
 */
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Reflection;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AzureAdOrganizationEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the entity's member collections. They match what this class
            // adds: eleven properties, one key, one foreign key and one navigation. Adding or
            // removing a member here or in CreateForeignKey1 means changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdOrganization",
                typeof(AzureAdOrganization),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 1,
                foreignKeyCount: 1,
                keyCount: 1);

            // Each member is bound by reflection with DeclaredOnly, so the property must be
            // declared directly on AzureAdOrganization, not inherited. PropertySaveBehavior.Throw
            // makes a save fail if Id changes after the entity was saved. The sentinel 0 marks an
            // Id that has not been set yet.
            var idDataAccess = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            idDataAccess.AddAnnotation("ANNOTATION_NAME", "ANNOTATION_VALUE");
            // With strategy None, SQL Server does not generate Id as an identity. Because Id is
            // also the foreign key in CreateForeignKey1, EF Core fills it from the related
            // AzureAdContainer's Id. Every property below carries the same annotation, so none of
            // these columns is an identity column.
            idDataAccess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The length limit lives in maxLength, while the column type annotation below names
            // only NVARCHAR. The two together describe the column, for example NVARCHAR with at
            // most 50 characters here.
            var azureAdTenantIdentifier = runtimeEntityType.AddProperty(
                "AzureAdTenantIdentifier",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("AzureAdTenantIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<AzureAdTenantIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            azureAdTenantIdentifier.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            azureAdTenantIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GetProperty matches names case-sensitively, so the string must match the domain
            // member's exact spelling "Displayname". The backing field name must match in the same
            // way. If either lookup finds nothing, EF Core gets null for that member instead of an
            // error here.
            var displayName = runtimeEntityType.AddProperty(
                "Displayname",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("Displayname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<Displayname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            displayName.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both the CLR type DateTime? and nullable: true allow a missing value. The column
            // type annotation sets the SQL Server type to DATETIME rather than leaving the choice
            // to the provider.
            var firstCreatedOn = runtimeEntityType.AddProperty(
                "FirstCreatedOn",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("FirstCreatedOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<FirstCreatedOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firstCreatedOn.AddAnnotation("Relational:ColumnType", "DATETIME");
            firstCreatedOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mergeAction = runtimeEntityType.AddProperty(
                "MergeAction",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("MergeAction", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<MergeAction>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 16);
            mergeAction.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            mergeAction.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var siteIdentifier = runtimeEntityType.AddProperty(
                "SiteIdentifier",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("SiteIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<SiteIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            siteIdentifier.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            siteIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State has no maxLength and no column type annotation, unlike the other strings. Its
            // column mapping is left to the provider's default for string.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tenantName = runtimeEntityType.AddProperty(
                "TenantName",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("TenantName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<TenantName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            tenantName.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            tenantName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantToken is limited to 60 characters. Keep this in step with any database column
            // and any validation of the same value.
            var tenantToken = runtimeEntityType.AddProperty(
                "TenantToken",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("TenantToken", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<TenantToken>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 60);
            tenantToken.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            tenantToken.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userDomain = runtimeEntityType.AddProperty(
                "UserDomain",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("UserDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<UserDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            userDomain.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            userDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<UserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            userPrincipalName.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id property. CreateForeignKey1 later finds this key by
            // the same property, so renaming Id affects both the key and the relationship.
            var key = runtimeEntityType.AddKey(
                new[] { idDataAccess });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes the dependent (declaringEntityType, read as AzureAdOrganization by the navigation
        /// code) and the principal (AzureAdContainer). Both must already exist in the model with an
        /// Id property and a key on it. Returns the foreign key after attaching a navigation to
        /// each side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent's Id is both its primary key and the foreign key to the principal's Id
            // key, a shared-key one-to-one link. Setting unique to true allows at most one
            // organization per container, and required demands a matching container for each
            // organization. Cascade means deleting the container with Id 7 also deletes the
            // organization with Id 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Id") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // This is the dependent-side navigation from an organization to its container. With
            // eagerLoaded false, queries do not load the container unless it is requested
            // explicitly.
            var azureAdContainerNavigationBase = declaringEntityType.AddNavigation("AzureAdContainer",
                runtimeForeignKey,
                onDependent: true,
                typeof(AzureAdContainer),
                propertyInfo: typeof(AzureAdOrganization).GetProperty("AzureAdContainer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdOrganization).GetField("<AzureAdContainer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // This is the inverse navigation on the principal, bound to members of
            // AzureAdContainer, not AzureAdOrganization. It shares the same foreign key, so EF
            // Core keeps both ends of one relationship in sync.
            var azureAdOrganizationNavigationBase = principalEntityType.AddNavigation("AzureAdOrganization",
                runtimeForeignKey,
                onDependent: false,
                typeof(AzureAdOrganization),
                propertyInfo: typeof(AzureAdContainer).GetProperty("AzureAdOrganization", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdContainer).GetField("<AzureAdOrganization>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds entity-level annotations under fixed string keys. Anything that reads them must use
        /// the exact same key spelling.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Keys with a null value are still added, so a lookup finds the key present but empty.
            // That is different from a key that was never added.
            runtimeEntityType.AddAnnotation("Lsn:CreateMethodName", null);
            runtimeEntityType.AddAnnotation("Lsn:DeleteMethodName", "SpDeleteAzureAdOrganization");
            runtimeEntityType.AddAnnotation("Lsn:InsertMethodName", null);
            runtimeEntityType.AddAnnotation("Lsn:ProcReturnValueName", "RetVal");
            runtimeEntityType.AddAnnotation("Lsn:ReadMethodName", null);
            runtimeEntityType.AddAnnotation("Lsn:UpdateMethodName", null);
            // Only the delete procedure name and the return value name carry text. UseProcedures
            // is stored as the boolean false, not as a string.
            runtimeEntityType.AddAnnotation("Lsn:UseProcedures", false);
        }
    }
}
