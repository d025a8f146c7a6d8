/*
 * Builds the runtime Entity Framework Core metadata for Office365User: its 43 scalar properties
 * with their column types, lengths and nullability, its primary key, an index, a foreign key to
 * the organization type, two many-to-many skip navigations and its table mapping. Create has to
 * run first, because each of the other methods looks up members it adds, such as the
 * OrganizationUid and AzureAdUserId properties and the key on AzureAdUserId. CreateForeignKey1
 * ties OrganizationUid to the principal's Id key and gives the principal a collection of its
 * users. The two skip-navigation methods reach groups and licenses through join types whose UserId
 * foreign key points at this type's key, and pair each with a navigation already on the target.
 * CreateAnnotations maps the type to the dbo.Office365Users table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.Office365;
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static builder for one entity type of a prebuilt model. It holds no state: every method
    /// works only on the RuntimeModel or RuntimeEntityType instances passed in. The metadata it
    /// records has to agree with the Office365User and Office365Organization classes, because
    /// property and field lookups are made by name through reflection.
    /// </summary>
    [EntityFrameworkInternal]
    public class Office365UserEntityType
    {
        /// <summary>
        /// Registers the entity type and all of its scalar properties, then its key and index, and
        /// returns the type so the other methods can attach relationships and table annotations to
        /// it. baseEntityType is null unless the caller passes a parent type for an inheritance
        /// hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments declare up front how many members the type will hold. The 43
            // matches the properties added below, the single key and single unnamed index match
            // the AddKey and AddIndex calls, and the two skip navigations match
            // CreateSkipNavigation1 and CreateSkipNavigation2. If a property is added or removed,
            // this count has to change with it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365User",
                typeof(Office365User),
                baseEntityType,
                propertyCount: 43,
                navigationCount: 1,
                skipNavigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Key property. ValueGenerated.OnAdd with a sentinel of 0 means an entity whose
            // AzureAdUserId is still 0 is treated as new, and the value comes from the database on
            // insert. PropertySaveBehavior.Throw makes EF Core raise an exception if code changes
            // the key of an entity that has already been saved.
            var azureAdUserId = runtimeEntityType.AddProperty(
                "AzureAdUserId",
                typeof(int),
                propertyInfo: typeof(Office365User).GetProperty("AzureAdUserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<AzureAdUserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Only this property is mapped to a column name that differs from its property name.
            // The database column is UserId, and the join types in the skip-navigation methods
            // also use a UserId property for their foreign key to this key.
            azureAdUserId.AddAnnotation("Relational:ColumnName", "UserId");
            // Marks UserId as a SQL Server IDENTITY column. The database assigns the number on
            // insert, which is why the property above is value-generated on add.
            azureAdUserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable bool with no column type annotation, so the SQL Server provider maps it
            // with its default bool mapping. Null here is a third state, distinct from false.
            var confirmChangeLog = runtimeEntityType.AddProperty(
                "ConfirmChangeLog",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("ConfirmChangeLog", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<ConfirmChangeLog>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Each non-key property carries an explicit ValueGenerationStrategy of None. SQL
            // Server therefore never treats these columns as identity or sequence columns, and EF
            // Core sends whatever value the entity holds.
            confirmChangeLog.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like most string properties here, this one is nullable and length-limited. maxLength
            // 50 sets the declared size, so EF Core sizes string parameters for this column at 50.
            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<UserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // The varchar column type selects a non-Unicode string mapping for this column instead
            // of the default nvarchar. Together with maxLength it shapes the parameters EF Core
            // sends. The same pair of annotations repeats for each string property below, with
            // different lengths.
            userPrincipalName.AddAnnotation("Relational:ColumnType", "varchar");
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same pattern as UserPrincipalName but with room for 500 characters. Lengths in this
            // type vary per column (40, 50, 150, 250, 256, 300, 500), so a change to a length has
            // to match the database column.
            var adUserName = runtimeEntityType.AddProperty(
                "ADUserName",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("ADUserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<ADUserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            adUserName.AddAnnotation("Relational:ColumnType", "varchar");
            adUserName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mail = runtimeEntityType.AddProperty(
                "Mail",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Mail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Mail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mail.AddAnnotation("Relational:ColumnType", "varchar");
            mail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            displayName.AddAnnotation("Relational:ColumnType", "varchar");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var personalMail = runtimeEntityType.AddProperty(
                "PersonalMail",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("PersonalMail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<PersonalMail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            personalMail.AddAnnotation("Relational:ColumnType", "varchar");
            personalMail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a single varchar(500) string, not as a collection. Any splitting into
            // separate values happens outside this mapping.
            var proxyAddresses = runtimeEntityType.AddProperty(
                "ProxyAddresses",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("ProxyAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<ProxyAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            proxyAddresses.AddAnnotation("Relational:ColumnType", "varchar");
            proxyAddresses.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var azureManaged = runtimeEntityType.AddProperty(
                "AzureManaged",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("AzureManaged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<AzureManaged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            azureManaged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AzureAdId is a separate string column of up to 256 characters. It is not the key:
            // the primary key is the integer AzureAdUserId above.
            var azureAdId = runtimeEntityType.AddProperty(
                "AzureAdId",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("AzureAdId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<AzureAdId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            azureAdId.AddAnnotation("Relational:ColumnType", "varchar");
            azureAdId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var email = runtimeEntityType.AddProperty(
                "Email",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Email", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Email>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            email.AddAnnotation("Relational:ColumnType", "varchar");
            email.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var firstName = runtimeEntityType.AddProperty(
                "FirstName",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("FirstName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<FirstName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            firstName.AddAnnotation("Relational:ColumnType", "varchar");
            firstName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastName = runtimeEntityType.AddProperty(
                "LastName",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("LastName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<LastName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            lastName.AddAnnotation("Relational:ColumnType", "varchar");
            lastName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var licenseType = runtimeEntityType.AddProperty(
                "LicenseType",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("LicenseType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<LicenseType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            licenseType.AddAnnotation("Relational:ColumnType", "varchar");
            licenseType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var archiveFlag = runtimeEntityType.AddProperty(
                "ArchiveFlag",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("ArchiveFlag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<ArchiveFlag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            archiveFlag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var onPremisesSyncEnabled = runtimeEntityType.AddProperty(
                "OnPremisesSyncEnabled",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("OnPremisesSyncEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<OnPremisesSyncEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            onPremisesSyncEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var teamsLicensed = runtimeEntityType.AddProperty(
                "TeamsLicensed",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("TeamsLicensed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<TeamsLicensed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            teamsLicensed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mfasterEmail = runtimeEntityType.AddProperty(
                "MfasterEmail",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("MfasterEmail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<MfasterEmail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mfasterEmail.AddAnnotation("Relational:ColumnType", "varchar");
            mfasterEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. The property name is used exactly as spelled here, and reflection
            // finds the CLR property and its backing field by that exact name. Renaming either
            // side without the other breaks the lookup.
            var athenticationMethodsUpdated = runtimeEntityType.AddProperty(
                "AthenticationMethodsUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(Office365User).GetProperty("AthenticationMethodsUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<AthenticationMethodsUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The datetime column type maps the value to SQL Server's older datetime type rather
            // than datetime2. Stored values are rounded to that type's precision of roughly 1/300
            // of a second.
            athenticationMethodsUpdated.AddAnnotation("Relational:ColumnType", "datetime");
            athenticationMethodsUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mfaster = runtimeEntityType.AddProperty(
                "Mfaster",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Mfaster", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Mfaster>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            mfaster.AddAnnotation("Relational:ColumnType", "varchar");
            mfaster.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as varchar text up to 256 characters, not as a date type. Any parsing or
            // comparison as a point in time has to be done by the code that reads it.
            var lastLogon = runtimeEntityType.AddProperty(
                "LastLogon",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("LastLogon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<LastLogon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            lastLogon.AddAnnotation("Relational:ColumnType", "varchar");
            lastLogon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastPwdSet is a string, while PwdLastSet further down is a nullable bool. They are
            // two separate columns with similar names and different types.
            var lastPwdSet = runtimeEntityType.AddProperty(
                "LastPwdSet",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("LastPwdSet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<LastPwdSet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            lastPwdSet.AddAnnotation("Relational:ColumnType", "varchar");
            lastPwdSet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var employeeType = runtimeEntityType.AddProperty(
                "EmployeeType",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("EmployeeType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<EmployeeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            employeeType.AddAnnotation("Relational:ColumnType", "varchar");
            employeeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userType = runtimeEntityType.AddProperty(
                "UserType",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("UserType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<UserType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            userType.AddAnnotation("Relational:ColumnType", "varchar");
            userType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var officePhone = runtimeEntityType.AddProperty(
                "OfficePhone",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("OfficePhone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<OfficePhone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            officePhone.AddAnnotation("Relational:ColumnType", "varchar");
            officePhone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // JunctionID is a non-nullable Guid with no valueGenerated setting. EF Core creates no
            // value for it, so whatever Guid the entity holds when saved is written to the column.
            var junctionID = runtimeEntityType.AddProperty(
                "JunctionID",
                typeof(Guid),
                propertyInfo: typeof(Office365User).GetProperty("JunctionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<JunctionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Maps the Guid to SQL Server's uniqueidentifier column type.
            junctionID.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            junctionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var validation = runtimeEntityType.AddProperty(
                "Validation",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Validation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Validation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            validation.AddAnnotation("Relational:ColumnType", "varchar");
            validation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int that serves as the foreign key to the organization in
            // CreateForeignKey1 and as the indexed column below. Because it is not nullable and
            // the foreign key is required, every user row needs a valid organization Id.
            var organizationUid = runtimeEntityType.AddProperty(
                "OrganizationUid",
                typeof(int),
                propertyInfo: typeof(Office365User).GetProperty("OrganizationUid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<OrganizationUid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The foreign key value is copied from the related organization's key or set by the
            // caller. SQL Server does not generate it.
            organizationUid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mfasterEmailAlt = runtimeEntityType.AddProperty(
                "MfasterEmailAlt",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("MfasterEmailAlt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<MfasterEmailAlt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mfasterEmailAlt.AddAnnotation("Relational:ColumnType", "varchar");
            mfasterEmailAlt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like LastLogon, this holds text, not a number or count, in a varchar(256) column.
            var mfasterRecords = runtimeEntityType.AddProperty(
                "MfasterRecords",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("MfasterRecords", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<MfasterRecords>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            mfasterRecords.AddAnnotation("Relational:ColumnType", "varchar");
            mfasterRecords.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var office365Last = runtimeEntityType.AddProperty(
                "Office365Last",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Office365Last", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Office365Last>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            office365Last.AddAnnotation("Relational:ColumnType", "varchar");
            office365Last.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var office365Url = runtimeEntityType.AddProperty(
                "Office365Url",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Office365Url", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Office365Url>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            office365Url.AddAnnotation("Relational:ColumnType", "varchar");
            office365Url.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Company has the shortest limit in this type, 40 characters. Longer text does not fit
            // the declared size.
            var company = runtimeEntityType.AddProperty(
                "Company",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Company", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Company>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40);
            company.AddAnnotation("Relational:ColumnType", "varchar");
            company.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("City", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<City>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            city.AddAnnotation("Relational:ColumnType", "varchar");
            city.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second datetime column. The same SQL Server datetime rounding applies as for
            // AthenticationMethodsUpdated.
            var lastNonInteractiveSignIn = runtimeEntityType.AddProperty(
                "LastNonInteractiveSignIn",
                typeof(DateTime?),
                propertyInfo: typeof(Office365User).GetProperty("LastNonInteractiveSignIn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<LastNonInteractiveSignIn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastNonInteractiveSignIn.AddAnnotation("Relational:ColumnType", "datetime");
            lastNonInteractiveSignIn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, unlike the string LastPwdSet. It gets the provider's default bool
            // column mapping because it has no ColumnType annotation.
            var pwdLastSet = runtimeEntityType.AddProperty(
                "PwdLastSet",
                typeof(bool?),
                propertyInfo: typeof(Office365User).GetProperty("PwdLastSet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<PwdLastSet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            pwdLastSet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var department = runtimeEntityType.AddProperty(
                "Department",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Department", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Department>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            department.AddAnnotation("Relational:ColumnType", "varchar");
            department.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var jobTitle = runtimeEntityType.AddProperty(
                "JobTitle",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("JobTitle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<JobTitle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            jobTitle.AddAnnotation("Relational:ColumnType", "varchar");
            jobTitle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("Country", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<Country>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            country.AddAnnotation("Relational:ColumnType", "varchar");
            country.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var onMicrosoft = runtimeEntityType.AddProperty(
                "OnMicrosoft",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("OnMicrosoft", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<OnMicrosoft>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            onMicrosoft.AddAnnotation("Relational:ColumnType", "varchar");
            onMicrosoft.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var officeLocation = runtimeEntityType.AddProperty(
                "OfficeLocation",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("OfficeLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<OfficeLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            officeLocation.AddAnnotation("Relational:ColumnType", "varchar");
            officeLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var usageLocation = runtimeEntityType.AddProperty(
                "UsageLocation",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("UsageLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<UsageLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            usageLocation.AddAnnotation("Relational:ColumnType", "varchar");
            usageLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var streetAddress = runtimeEntityType.AddProperty(
                "StreetAddress",
                typeof(string),
                propertyInfo: typeof(Office365User).GetProperty("StreetAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365User).GetField("<StreetAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            streetAddress.AddAnnotation("Relational:ColumnType", "varchar");
            streetAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key on AzureAdUserId, which is the UserId identity column. The
            // skip-navigation methods find this key by that property, so they depend on it
            // existing before they run.
            var key = runtimeEntityType.AddKey(
                new[] { azureAdUserId });
            // Makes the key just added the primary key. Without this call the key would be
            // registered only as an alternate key.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index on OrganizationUid, the foreign key column. It supports
            // looking up all users of one organization, including the cascade delete set up in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { organizationUid });

            // The returned type has properties, a key and an index, but no relationships or table
            // mapping yet. Those are added by the other methods of this class.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required many-to-one relationship from this type, the dependent, to the
        /// organization type, the principal. It returns the new foreign key. Both entity types must
        /// already exist, and the principal must already have a key on a property named Id.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // OrganizationUid is matched to the principal's key on Id. required: true makes each
            // user belong to exactly one organization. DeleteBehavior.Cascade means that deleting
            // an organization also deletes its users; for example, removing an organization that
            // has 3 users removes all 3.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OrganizationUid") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation lives on the principal side (onDependent: false) as a
            // List<Office365User> named Office365Users. It is bound to Office365Organization's
            // public property and its auto-property backing field, so EF Core fills that list when
            // users are loaded or fixed up. This method adds no navigation on the dependent side.
            var organization = principalEntityType.AddNavigation("Office365Users",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365User>),
                propertyInfo: typeof(Office365Organization).GetProperty("Office365Users", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<Office365Users>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can refer to the relationship it just
            // built.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the many-to-many Groups navigation from users to the target type, Office365Group.
        /// It goes through a join entity type rather than a direct foreign key. The join type must
        /// already have a foreign key on its UserId property that points to this type's
        /// AzureAdUserId key. Otherwise the FindForeignKey lookup has nothing to return.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // collection: true with the declared type IEnumerable<Office365Group> means each user
            // can relate to many groups. onDependent: false means the navigation starts from the
            // principal end of the join foreign key. No CLR property or field is passed for it.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Groups",
                targetEntityType,
                foreignKey: joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("UserId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("AzureAdUserId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(IEnumerable<Office365Group>),
                propertyInfo: null,
                fieldInfo: null);
            // Looks for the matching navigation named Office365Users on the group type. A
            // many-to-many pair is only complete when each side's Inverse points to the other.
            var inverse = targetEntityType.FindSkipNavigation("Office365Users");
            if (inverse != null)
            {
                // Both assignments are needed: setting only one side would leave the pair
                // one-directional. When the target navigation does not exist yet, this method
                // leaves Inverse unset on both sides.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Same construction as CreateSkipNavigation1, but for Licenses. It targets
        /// Office365License through its own join type, whose UserId foreign key must point to this
        /// type's AzureAdUserId key.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation2(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // Builds a collection of IEnumerable<Office365License> from the principal side of the
            // join foreign key. The navigation is named Licenses and has no CLR member passed for
            // it.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Licenses",
                targetEntityType,
                foreignKey: joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("UserId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("AzureAdUserId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(IEnumerable<Office365License>),
                propertyInfo: null,
                fieldInfo: null);
            // The license type is also expected to name its side Office365Users, the same name the
            // group type uses. Each lookup runs on a different target type, so the two names do
            // not collide.
            var inverse = targetEntityType.FindSkipNavigation("Office365Users");
            if (inverse != null)
            {
                // Links the two sides in both directions. This only happens when the license-side
                // navigation was found.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Sets the relational mapping for the type. Run it after Create, on the entity type that
        /// Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view name and view schema mean the type maps to no
            // table-valued function, raw SQL query or view. The table below is its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the dbo schema. SQL is issued as dbo.Office365Users.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name. The entity type's own name is different, so queries and saves use this
            // name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365Users");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the plain OUTPUT clause that SQL Server saves would otherwise use to read
            // back database-generated values, such as the identity UserId after an insert. EF Core
            // then uses a different statement shape to fetch those values.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
