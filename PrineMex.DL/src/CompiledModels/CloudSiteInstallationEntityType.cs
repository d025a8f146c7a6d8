/*
 * Describes the CloudSiteInstallation entity to Entity Framework Core as ready-made runtime
 * metadata. Create registers the entity type on a RuntimeModel, adds its ten scalar properties
 * with their CLR accessors, column limits and SQL Server value-generation settings, then makes Id
 * the sole primary key. CreateAnnotations takes the entity type that Create returned and attaches
 * its table mapping. Property metadata and table mapping are thus split across two calls on the
 * same RuntimeEntityType.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;

    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CloudSiteInstallationEntityType
    {
        /// <summary>
        /// Returns the new entity type; baseEntityType is passed straight to AddEntityType, so a
        /// caller that supplies one places this entity under that base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what follows: ten AddProperty calls (Id through ProductId) and one
            // AddKey, so keep them in step when a property is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.CloudSiteInstallation",
                typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation),
                baseEntityType,
                propertyCount: 10,
                keyCount: 1);

            // Id binds to the public Id property declared on the entity class itself (DeclaredOnly
            // excludes inherited members) and to its auto-property backing field.
            // ValueGenerated.OnAdd with sentinel 0 means an entity whose Id is still 0 gets a
            // generated value on insert, while afterSaveBehavior Throw makes changing Id after it
            // is saved an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps the generated Id to a SQL Server IDENTITY column, so the key
            // value comes from the database on insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CompanyId is required, since nullable is left at its default, and is limited to 1000
            // characters.
            var companyId = runtimeEntityType.AddProperty(
                "CompanyId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("CompanyId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<CompanyId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 1000);
            // Fixed length together with maxLength 1000 gives a fixed-width string column, so
            // shorter stored values are padded to that width.
            companyId.AddAnnotation("Relational:IsFixedLength", true);
            // None opts the column out of any SQL Server generation strategy; the same pair of
            // annotations recurs on every property below.
            companyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var countryCode = runtimeEntityType.AddProperty(
                "CountryCode",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("CountryCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<CountryCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 40);
            countryCode.AddAnnotation("Relational:IsFixedLength", true);
            countryCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CryptedEmail and, further down, ErrorMessage are the only properties with nullable:
            // true, so they alone may be saved as NULL.
            var cryptedEmail = runtimeEntityType.AddProperty(
                "CryptedEmail",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("CryptedEmail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<CryptedEmail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 512);
            cryptedEmail.AddAnnotation("Relational:IsFixedLength", true);
            cryptedEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // afterSaveBehavior Save lets this value be changed and written again after the first
            // save, unlike Id, which throws.
            var cspProviderPartyID = runtimeEntityType.AddProperty(
                "CspProviderPartyID",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("CspProviderPartyID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<CspProviderPartyID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            cspProviderPartyID.AddAnnotation("Relational:IsFixedLength", true);
            cspProviderPartyID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is DateTime.MinValue with Unspecified kind, the default for DateTime;
            // no value generation is configured here, so DateCreated is stored as the entity holds
            // it.
            var dateCreated = runtimeEntityType.AddProperty(
                "DateCreated",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("DateCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<DateCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            dateCreated.AddAnnotation("Relational:IsFixedLength", true);
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ErrorMessage allows up to 2000 characters, the widest column in this entity.
            var errorMessage = runtimeEntityType.AddProperty(
                "ErrorMessage",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("ErrorMessage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<ErrorMessage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2000);
            errorMessage.AddAnnotation("Relational:IsFixedLength", true);
            errorMessage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lecSiteInstallationID = runtimeEntityType.AddProperty(
                "LecSiteInstallationID",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("LecSiteInstallationID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<LecSiteInstallationID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            lecSiteInstallationID.AddAnnotation("Relational:IsFixedLength", true);
            lecSiteInstallationID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OrganizationID and ProductId are both required strings capped at 50 characters.
            var organizationID = runtimeEntityType.AddProperty(
                "OrganizationID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("OrganizationID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<OrganizationID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            organizationID.AddAnnotation("Relational:IsFixedLength", true);
            organizationID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var productId = runtimeEntityType.AddProperty(
                "ProductId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetProperty("ProductId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudSiteInstallation).GetField("<ProductId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            productId.AddAnnotation("Relational:IsFixedLength", true);
            productId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created above, so it refers to that
            // same metadata instance rather than looking the property up by name.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Id is the only key, so the identity of each tracked entity rests on it alone.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type returned by Create; it adds only entity-level annotations and
        /// leaves the properties and key as Create set them.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null discriminator property means no discriminator column is configured, even
            // though a discriminator value naming the CLR type is recorded.
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("DiscriminatorValue", "PrineMex.Domain.Lec.CloudSiteInstallation");
            // With function, view and view schema all null, the entity maps only to the
            // CloudSiteInstallation table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CloudSiteInstallation");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations rather than treating it as managed outside
            // them.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
