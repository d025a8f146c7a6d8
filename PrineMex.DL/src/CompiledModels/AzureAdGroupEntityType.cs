/*
 * Describes, for Entity Framework Core's prebuilt runtime model, how AzureAdGroup maps to the
 * dbo.AzureGroup table on SQL Server. Create registers the entity with its 21 scalar properties,
 * their column types and length limits, and makes Id the primary key. CreateForeignKey1 then ties
 * that same Id to the Id key of the AzureAdObject entity and adds a navigation on each side, while
 * CreateAnnotations supplies the table, schema and mapping annotations. The methods keep no state
 * of their own and work only on the RuntimeEntityType objects handed to them, so the foreign key
 * step needs both entity types already built. Every property is read and written through its
 * auto-property's backing field rather than through its getter and setter.
 */
using System;
using System.Reflection;
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods and no fields, so nothing is shared between calls except
    /// the model objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AzureAdGroupEntityType
    {
        /// <summary>
        /// Adds the AzureAdGroup entity to model and returns it. baseEntityType goes straight to
        /// AddEntityType and stays null unless the caller supplies a parent type. The returned
        /// object is the one that CreateForeignKey1 and CreateAnnotations later receive.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this method and CreateForeignKey1 add: 21 properties, one
            // navigation (BaseObject), one foreign key and one key. Adding or removing a mapped
            // member means changing the matching count as well. sharedClrType and propertyBag set
            // to false mark the entity as an ordinary class rather than a dictionary-shaped type.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdGroup",
                typeof(AzureAdGroup),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 21,
                navigationCount: 1,
                foreignKeyCount: 1,
                keyCount: 1);

            // Id is both the primary key and, through CreateForeignKey1, the foreign key to
            // AzureAdObject. It is written on insert, but afterSaveBehavior Throw makes
            // SaveChanges fail if it changes once the row exists, and the sentinel of 0 tells EF
            // to treat 0 as not yet set. DeclaredOnly means every GetProperty and GetField lookup
            // in this class finds only members declared on AzureAdGroup itself, not inherited
            // ones.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            iD.AddAnnotation("Relational:ColumnType", "int");
            // No IDENTITY or sequence is configured, so the database never produces Id. The value
            // comes from the application or, through the foreign key, from the related
            // AzureAdObject: attaching a group to an object whose Id is 42 gives the group Id 42.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AzureObjectID cannot be null because it is a plain Guid. Unlike Id it is saved both
            // on insert and on later updates, so it may change after the row exists.
            var azureObjectID = runtimeEntityType.AddProperty(
                "AzureObjectID",
                typeof(Guid),
                propertyInfo: typeof(AzureAdGroup).GetProperty("AzureObjectID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<AzureObjectID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // uniqueidentifier is SQL Server's GUID column type, so the Guid is stored as-is.
            azureObjectID.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            azureObjectID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime stored as smalldatetime, which keeps only whole minutes and
            // covers a narrower range than DateTime. Seconds are rounded away, and values outside
            // that range fail when saved.
            var dateCreated = runtimeEntityType.AddProperty(
                "DateCreated",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("DateCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<DateCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            dateCreated.AddAnnotation("Relational:ColumnType", "smalldatetime");
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Uses the same smalldatetime mapping and limits as DateCreated. Neither date gets a
            // value generator in this mapping, so the application must set them.
            var dateLastUpdated = runtimeEntityType.AddProperty(
                "DateLastUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("DateLastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<DateLastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            dateLastUpdated.AddAnnotation("Relational:ColumnType", "smalldatetime");
            dateLastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 500 bounds the string in the model, and the varchar column type stores the
            // text as non-Unicode. Most string properties below repeat this pattern of a length of
            // 500 plus varchar.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            description.AddAnnotation("Relational:ColumnType", "varchar");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            displayName.AddAnnotation("Relational:ColumnType", "varchar");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a nullable smalldatetime with the same rounding and range limits as the
            // date columns above.
            var dynamic = runtimeEntityType.AddProperty(
                "Dynamic",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Dynamic", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Dynamic>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            dynamic.AddAnnotation("Relational:ColumnType", "smalldatetime");
            dynamic.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            macAddress.AddAnnotation("Relational:ColumnType", "varchar");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? properties carry no column type annotation, so the SQL Server provider's
            // default boolean mapping, bit, applies, and a null value is stored as NULL.
            var onPremiseDomain = runtimeEntityType.AddProperty(
                "OnPremiseDomain",
                typeof(bool?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("OnPremiseDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<OnPremiseDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            onPremiseDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var onPremiseSecurityIdentifier = runtimeEntityType.AddProperty(
                "OnPremiseSecurityIdentifier",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("OnPremiseSecurityIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<OnPremiseSecurityIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            onPremiseSecurityIdentifier.AddAnnotation("Relational:ColumnType", "varchar");
            onPremiseSecurityIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A string column limited to 500 characters and stored as varchar, like the other text
            // columns in this entity.
            var onPremiseSyncEnabled = runtimeEntityType.AddProperty(
                "OnPremiseSyncEnabled",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("OnPremiseSyncEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<OnPremiseSyncEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            onPremiseSyncEnabled.AddAnnotation("Relational:ColumnType", "varchar");
            onPremiseSyncEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var onPremiseUserPrincipalName = runtimeEntityType.AddProperty(
                "OnPremiseUserPrincipalName",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("OnPremiseUserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<OnPremiseUserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            onPremiseUserPrincipalName.AddAnnotation("Relational:ColumnType", "smalldatetime");
            onPremiseUserPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var prefix = runtimeEntityType.AddProperty(
                "Prefix",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Prefix", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Prefix>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            prefix.AddAnnotation("Relational:ColumnType", "varchar");
            prefix.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var processedDate = runtimeEntityType.AddProperty(
                "ProcessedDate",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("ProcessedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<ProcessedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            processedDate.AddAnnotation("Relational:ColumnType", "varchar");
            processedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var securityIdentifier = runtimeEntityType.AddProperty(
                "SecurityIdentifier",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("SecurityIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<SecurityIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            securityIdentifier.AddAnnotation("Relational:ColumnType", "varchar");
            securityIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var siteID = runtimeEntityType.AddProperty(
                "SiteID",
                typeof(bool?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("SiteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<SiteID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            siteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State allows up to 4000 characters, the largest limit in this entity. Longer text
            // has to be trimmed before saving.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 4000);
            state.AddAnnotation("Relational:ColumnType", "varchar");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var syncEnabled = runtimeEntityType.AddProperty(
                "SyncEnabled",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("SyncEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<SyncEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            syncEnabled.AddAnnotation("Relational:ColumnType", "smalldatetime");
            syncEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var unprocessable = runtimeEntityType.AddProperty(
                "Unprocessable",
                typeof(bool?),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Unprocessable", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Unprocessable>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            unprocessable.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The CLR property is UserID, and the mapping uses that same spelling for the property
            // and its backing field.
            var userId = runtimeEntityType.AddProperty(
                "UserID",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("UserID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<UserID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            userId.AddAnnotation("Relational:ColumnType", "varchar");
            userId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Valid is capped at 50 characters, far shorter than the 500 used by most string
            // columns here.
            var valid = runtimeEntityType.AddProperty(
                "Valid",
                typeof(string),
                propertyInfo: typeof(AzureAdGroup).GetProperty("Valid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<Valid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            valid.AddAnnotation("Relational:ColumnType", "varchar");
            valid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from Id alone. SetPrimaryKey has to follow AddKey because it takes
            // the key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the one-to-one link in which AzureAdGroup is the dependent and
        /// principalEntityType, AzureAdObject, is the principal, with both sharing the Id value.
        /// Both entity types must already have an Id property, and the principal must already have
        /// a key on it, because FindProperty and FindKey here only look these up and never create
        /// them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique true makes the link one-to-one, and required true means every group needs an
            // AzureAdObject with the same Id. requiredDependent false lets an object exist with no
            // group. Cascade deletes the group along with its object, so deleting the
            // AzureAdObject with Id 7 also deletes the group with Id 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("Id") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false);

            // BaseObject on the group points to its principal object. eagerLoaded false means
            // queries leave it unloaded unless they ask for it, for example through Include.
            var baseObject = declaringEntityType.AddNavigation("BaseObject",
                runtimeForeignKey,
                onDependent: true,
                typeof(AzureAdObject),
                propertyInfo: typeof(AzureAdGroup).GetProperty("BaseObject", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdGroup).GetField("<BaseObject>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse navigation, AzureGroup on AzureAdObject, lets EF keep both sides
            // consistent when either one is set. It is looked up with the same declared-only
            // flags, so it must be declared on AzureAdObject itself.
            var azureGroup = principalEntityType.AddNavigation("AzureGroup",
                runtimeForeignKey,
                onDependent: false,
                typeof(AzureAdGroup),
                propertyInfo: typeof(AzureAdObject).GetProperty("AzureGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdObject).GetField("<AzureGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping so the entity reads from and writes to a table rather than a
        /// query, function or view. IsTableExcludedFromMigrations false keeps the table under
        /// migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DefiningQuery", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name AzureGroup differs from the type name AzureAdGroup, so any raw SQL
            // against this entity must use dbo.AzureGroup.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AzureGroup");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        }
    }
}
