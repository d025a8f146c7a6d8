/*
 * Describes the AzureAdUser entity to Entity Framework Core as a prebuilt runtime model, so the
 * mapping does not have to be worked out from the entity class at startup. Create registers the
 * entity type, adds its 42 scalar properties with their nullability, length limits and column
 * order, and makes Id the primary key. CreateForeignKey1 then ties AzureAdUser.Id to the Id key of
 * AzureAdObject as a required one-to-one link, with a navigation on each side. CreateAnnotations
 * maps the type to the dbo.AzureAdUser table. Create must already have run for both entity types
 * before CreateForeignKey1, because that method finds the Id properties and the principal key by
 * name.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.AzureAd;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks these members as framework infrastructure, and EF Core's
    /// analyzers warn when application code uses such members.
    /// </summary>
    [EntityFrameworkInternal]
    public class AzureAdUserEntityType
    {
        /// <summary>
        /// Builds the entity type, adds every property and the primary key, and returns it. The
        /// foreign key and the table mapping are added later by the other two methods.
        /// baseEntityType stays null unless the entity is part of an inheritance hierarchy. Each
        /// reflection lookup below uses DeclaredOnly, so each property and backing field must be
        /// declared on AzureAdUser itself. GetProperty and GetField return null when a name no
        /// longer matches, so renaming a member in the class without changing the string here
        /// breaks the lookup.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
#pragma warning disable CS8604, CS9274 // Possible null reference argument.
            // The counts describe what this type will hold. There are 42 properties, all added
            // below, and one key on Id. The single foreign key and single navigation are added
            // afterwards by CreateForeignKey1. If a property is added or removed, propertyCount
            // has to change with it. The first argument is the entity's full CLR type name.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdUser",
                typeof(AzureAdUser),
                baseEntityType,
                propertyCount: 42,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // Id is the primary key, and CreateForeignKey1 also makes it the foreign key to
            // AzureAdObject, so its value comes from the related object and is not generated here.
            // afterSaveBehavior Throw makes EF raise an error if the key of an already saved
            // entity is changed. The sentinel 0 is the value EF treats as unset for this int. The
            // backing field k__BackingField is the auto-property's storage, which EF can read and
            // write directly.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureAdUser).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // ColumnOrder only affects where a column is placed when the table is created. Id's 64
            // is the highest order in this type, so it comes after every other ordered column,
            // including LastAdminLogin at 58.
            id.AddAnnotation("Relational:ColumnOrder", 64);
            // With strategy None, SQL Server supplies no IDENTITY value for Id, which fits a key
            // copied from AzureAdObject. Every property below carries the same annotation, so none
            // of this table's columns gets a database-generated value.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AgentScanExecutive is a non-nullable bool, so its column is required. Its sentinel
            // is false, the CLR default that EF treats as the unset value.
            var agentScanExecutive = runtimeEntityType.AddProperty(
                "AgentScanExecutive",
                typeof(bool),
                propertyInfo: typeof(AzureAdUser).GetProperty("AgentScanExecutive", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AgentScanExecutive>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // Unlike most properties, this one has no ColumnOrder annotation, so its position is
            // left to EF's default ordering. ReferredBy is the only other property without one.
            agentScanExecutive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ApplicationId is a non-nullable Guid with no nullable flag, so every row must carry
            // a value in this column.
            var applicationId = runtimeEntityType.AddProperty(
                "ApplicationId",
                typeof(Guid),
                propertyInfo: typeof(AzureAdUser).GetProperty("ApplicationId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ApplicationId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Order 45 puts ApplicationId directly after EndDate (44) and ahead of
            // ApplicationSecret (47). No property here uses 46.
            applicationId.AddAnnotation("Relational:ColumnOrder", 45);
            applicationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Strings are reference types, and each one here is explicitly marked nullable, so its
            // column accepts NULL. maxLength 500 sets the declared column size. AdminEmail and the
            // two AdminEmail properties that follow all share that limit.
            var adminEmail = runtimeEntityType.AddProperty(
                "AdminEmail",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("AdminEmail", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AdminEmail>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            // AdminEmail at 51 comes right after AdminEmailNotVerified at 50, while
            // AdminEmailVerificationSent sits much earlier at 21.
            adminEmail.AddAnnotation("Relational:ColumnOrder", 51);
            adminEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var adminEmailNotVerified = runtimeEntityType.AddProperty(
                "AdminEmailNotVerified",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("AdminEmailNotVerified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AdminEmailNotVerified>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            adminEmailNotVerified.AddAnnotation("Relational:ColumnOrder", 50);
            adminEmailNotVerified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var adminEmailVerificationSent = runtimeEntityType.AddProperty(
                "AdminEmailVerificationSent",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("AdminEmailVerificationSent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AdminEmailVerificationSent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            adminEmailVerificationSent.AddAnnotation("Relational:ColumnOrder", 21);
            adminEmailVerificationSent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Compliancy has a 100-character limit, the only property with that length. Longer
            // values exceed the column's declared size.
            var compliancy = runtimeEntityType.AddProperty(
                "Compliancy",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("Compliancy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Compliancy>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            compliancy.AddAnnotation("Relational:ColumnOrder", 18);
            compliancy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime properties carry no maxLength. Only their nullability and column
            // order are set. AgentScanLastScan (27) is placed right after AgentScanLastIP (26).
            var agentScanLastScan = runtimeEntityType.AddProperty(
                "AgentScanLastScan",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdUser).GetProperty("AgentScanLastScan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AgentScanLastScan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            agentScanLastScan.AddAnnotation("Relational:ColumnOrder", 27);
            agentScanLastScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BillingCycleStart is nullable, so a row can have no billing start. Its order of 36
            // places it after the mail settings block (29 to 33) and ExpiryDate (34).
            var billingCycleStart = runtimeEntityType.AddProperty(
                "BillingCycleStart",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdUser).GetProperty("BillingCycleStart", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<BillingCycleStart>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            billingCycleStart.AddAnnotation("Relational:ColumnOrder", 36);
            billingCycleStart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AgentScanLastIP is stored as text up to 500 characters, not as a dedicated address
            // type.
            var agentScanLastIP = runtimeEntityType.AddProperty(
                "AgentScanLastIP",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("AgentScanLastIP", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<AgentScanLastIP>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            agentScanLastIP.AddAnnotation("Relational:ColumnOrder", 26);
            agentScanLastIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var applicationSecret = runtimeEntityType.AddProperty(
                "ApplicationSecret",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("ApplicationSecret", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ApplicationSecret>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            applicationSecret.AddAnnotation("Relational:ColumnOrder", 47);
            applicationSecret.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CompilerCreditLanguage (23) and CreditOwner (24) are adjacent in column order, just
            // after UnavailableDates at 22.
            var compilerCreditLanguage = runtimeEntityType.AddProperty(
                "CompilerCreditLanguage",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("CompilerCreditLanguage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<CompilerCreditLanguage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            compilerCreditLanguage.AddAnnotation("Relational:ColumnOrder", 23);
            compilerCreditLanguage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var confirmAdminEmail = runtimeEntityType.AddProperty(
                "ConfirmAdminEmail",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("ConfirmAdminEmail", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ConfirmAdminEmail>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            confirmAdminEmail.AddAnnotation("Relational:ColumnOrder", 17);
            confirmAdminEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreditOwner is limited to 50 characters. LicenseType and Status are the only other
            // properties with that limit.
            var creditOwner = runtimeEntityType.AddProperty(
                "CreditOwner",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("CreditOwner", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<CreditOwner>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            creditOwner.AddAnnotation("Relational:ColumnOrder", 24);
            creditOwner.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Customer is ordered 10. The only properties that come before it are
            // UserPrincipalName (2) and UserEmail (3).
            var customer = runtimeEntityType.AddProperty(
                "Customer",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("Customer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Customer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            customer.AddAnnotation("Relational:ColumnOrder", 10);
            customer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Directory is a separate column from DirectoryID further down. The two differ in
            // length limit (500 against 4000) and in order (15 against 48).
            var directory = runtimeEntityType.AddProperty(
                "Directory",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("Directory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Directory>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            directory.AddAnnotation("Relational:ColumnOrder", 15);
            directory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var feedback = runtimeEntityType.AddProperty(
                "Feedback",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("Feedback", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Feedback>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            feedback.AddAnnotation("Relational:ColumnOrder", 42);
            feedback.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EndDate is the only non-nullable DateTime, so unlike the DateTime? properties its
            // column is required. Its sentinel is default(DateTime), the value an unassigned field
            // holds, which EF treats as unset.
            var endDate = runtimeEntityType.AddProperty(
                "EndDate",
                typeof(DateTime),
                propertyInfo: typeof(AzureAdUser).GetProperty("EndDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<EndDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            endDate.AddAnnotation("Relational:ColumnOrder", 44);
            endDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExpiryDate and LicenseExpiryDate are separate nullable columns, at orders 34 and 55.
            // A value in one is independent of the other.
            var expiryDate = runtimeEntityType.AddProperty(
                "ExpiryDate",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdUser).GetProperty("ExpiryDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ExpiryDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            expiryDate.AddAnnotation("Relational:ColumnOrder", 34);
            expiryDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastAdminLogin is nullable, so a user with no recorded admin login keeps NULL here.
            // Order 58 places it near the end of the table.
            var lastAdminLogin = runtimeEntityType.AddProperty(
                "LastAdminLogin",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdUser).GetProperty("LastAdminLogin", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<LastAdminLogin>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastAdminLogin.AddAnnotation("Relational:ColumnOrder", 58);
            lastAdminLogin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InspectorsGroup is a free-text column of up to 500 characters. Nothing in the model
            // links it to another table.
            var inspectorsGroup = runtimeEntityType.AddProperty(
                "InspectorsGroup",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("InspectorsGroup", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<InspectorsGroup>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            inspectorsGroup.AddAnnotation("Relational:ColumnOrder", 52);
            inspectorsGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LicenseKey (56) comes after LicenseType (53) and LicenseExpiryDate (55) in column
            // order.
            var licenseKey = runtimeEntityType.AddProperty(
                "LicenseKey",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("LicenseKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<LicenseKey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            licenseKey.AddAnnotation("Relational:ColumnOrder", 56);
            licenseKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LicenseType is capped at 50 characters, much shorter than the 500 used for most
            // strings here.
            var licenseType = runtimeEntityType.AddProperty(
                "LicenseType",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("LicenseType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<LicenseType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            licenseType.AddAnnotation("Relational:ColumnOrder", 53);
            licenseType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The mail settings fill one run of column orders: MailFromUsername 29,
            // MailFromAddress 30, MailFromPassword 31, MailServer 32 and MailServerPort 33.
            var mailFromAddress = runtimeEntityType.AddProperty(
                "MailFromAddress",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("MailFromAddress", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<MailFromAddress>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mailFromAddress.AddAnnotation("Relational:ColumnOrder", 30);
            mailFromAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MailFromPassword is mapped like any other nullable string of up to 500 characters.
            // The model attaches no value converter to it.
            var mailFromPassword = runtimeEntityType.AddProperty(
                "MailFromPassword",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("MailFromPassword", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<MailFromPassword>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mailFromPassword.AddAnnotation("Relational:ColumnOrder", 31);
            mailFromPassword.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mailFromUsername = runtimeEntityType.AddProperty(
                "MailFromUsername",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("MailFromUsername", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<MailFromUsername>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mailFromUsername.AddAnnotation("Relational:ColumnOrder", 29);
            mailFromUsername.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mailServer = runtimeEntityType.AddProperty(
                "MailServer",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("MailServer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<MailServer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mailServer.AddAnnotation("Relational:ColumnOrder", 32);
            mailServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var licenseExpiryDate = runtimeEntityType.AddProperty(
                "LicenseExpiryDate",
                typeof(DateTime?),
                propertyInfo: typeof(AzureAdUser).GetProperty("LicenseExpiryDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<LicenseExpiryDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            licenseExpiryDate.AddAnnotation("Relational:ColumnOrder", 55);
            licenseExpiryDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MailServerPort is typed as string, so it is read and written as text. Code that
            // needs a numeric port has to parse it after loading.
            var mailServerPort = runtimeEntityType.AddProperty(
                "MailServerPort",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("MailServerPort", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<MailServerPort>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            mailServerPort.AddAnnotation("Relational:ColumnOrder", 33);
            mailServerPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PartnerName at 19 sits between Compliancy (18) and TimezoneID (20).
            var partnerName = runtimeEntityType.AddProperty(
                "PartnerName",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("PartnerName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<PartnerName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            partnerName.AddAnnotation("Relational:ColumnOrder", 19);
            partnerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReferrerKey is a string column, separate from the ReferredBy flag below, and nothing
            // in the model ties the two together.
            var referrerKey = runtimeEntityType.AddProperty(
                "ReferrerKey",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("ReferrerKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ReferrerKey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            referrerKey.AddAnnotation("Relational:ColumnOrder", 38);
            referrerKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property named SqlServer is an ordinary string column. The "SqlServer:" prefix
            // on the annotation keys is a provider namespace and has no connection to it.
            var sqlServer = runtimeEntityType.AddProperty(
                "SqlServer",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("SqlServer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<SqlServer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            sqlServer.AddAnnotation("Relational:ColumnOrder", 54);
            sqlServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReferredBy is a nullable bool, so it has three states: true, false and NULL. Like
            // AgentScanExecutive, it has no ColumnOrder.
            var referredBy = runtimeEntityType.AddProperty(
                "ReferredBy",
                typeof(bool?),
                propertyInfo: typeof(AzureAdUser).GetProperty("ReferredBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<ReferredBy>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            referredBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var supportKey = runtimeEntityType.AddProperty(
                "SupportKey",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("SupportKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<SupportKey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            supportKey.AddAnnotation("Relational:ColumnOrder", 39);
            supportKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnavailableDates allows 4000 characters. DirectoryID is the only other property with
            // that limit, which is the largest used in this type.
            var unavailableDates = runtimeEntityType.AddProperty(
                "UnavailableDates",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("UnavailableDates", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<UnavailableDates>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4000);
            unavailableDates.AddAnnotation("Relational:ColumnOrder", 22);
            unavailableDates.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserPrincipalName has order 2, the lowest in this type, so it is the first ordered
            // column when the table is created.
            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<UserPrincipalName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            userPrincipalName.AddAnnotation("Relational:ColumnOrder", 2);
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status allows 50 characters and has no fixed set of values in the model, so any text
            // within that length is accepted.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            status.AddAnnotation("Relational:ColumnOrder", 32);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DirectoryID shares the 4000-character limit with UnavailableDates.
            var directoryID = runtimeEntityType.AddProperty(
                "DirectoryID",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("DirectoryID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<DirectoryID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4000);
            directoryID.AddAnnotation("Relational:ColumnOrder", 48);
            directoryID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantId is stored as a string of up to 500 characters, while ApplicationId is a
            // Guid, so the two identifiers are handled as different types.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("TenantId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<TenantId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            tenantId.AddAnnotation("Relational:ColumnOrder", 49);
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TimezoneID is stored as text. Nothing in the model checks it against a list of time
            // zones.
            var timezoneID = runtimeEntityType.AddProperty(
                "TimezoneID",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("TimezoneID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<TimezoneID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            timezoneID.AddAnnotation("Relational:ColumnOrder", 20);
            timezoneID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserEmail at order 3 follows UserPrincipalName, so the table's first two ordered
            // columns hold these two values.
            var userEmail = runtimeEntityType.AddProperty(
                "UserEmail",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("UserEmail", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<UserEmail>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            userEmail.AddAnnotation("Relational:ColumnOrder", 3);
            userEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WebUsername is the last property added, and it brings the total to the 42 declared
            // in AddEntityType.
            var webUsername = runtimeEntityType.AddProperty(
                "WebUsername",
                typeof(string),
                propertyInfo: typeof(AzureAdUser).GetProperty("WebUsername", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdUser).GetField("<WebUsername>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            webUsername.AddAnnotation("Relational:ColumnOrder", 39);
            webUsername.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has a single column, Id, the same property that CreateForeignKey1 later also
            // uses as the foreign key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // SetPrimaryKey makes this key the one EF uses to track entity identity and to create
            // the table's primary key. CreateForeignKey1 depends on AzureAdObject having a
            // matching key on its own Id.
            runtimeEntityType.SetPrimaryKey(key);

#pragma warning restore CS8604, CS9274
            // At this point the type still has no foreign key, navigation or table mapping.
            // CreateForeignKey1 and CreateAnnotations add those afterwards.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AzureAdUser as the dependent to AzureAdObject as the principal through their Id
        /// columns. Both entity types must already have been created, because the properties and
        /// key are looked up by name. The two navigations added below expect the principal to be
        /// AzureAdObject.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because Id is both the primary key and the foreign key, each user row shares its key
            // with one object row. unique true makes the link one-to-one, and required true means
            // a user cannot exist without its object. With Cascade, deleting AzureAdObject 7 also
            // deletes AzureAdUser 7. The ! operators assume FindProperty and FindKey find Id on
            // both sides.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Id")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // Adds the Object navigation on the dependent side, so loading a user can bring its
            // AzureAdObject along. It is read and written through the Object auto-property's
            // backing field.
            declaringEntityType.AddNavigation("Object", runtimeForeignKey, onDependent: true, typeof(AzureAdObject), propertyInfo: typeof(AzureAdUser).GetProperty("Object", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(AzureAdUser).GetField("<Object>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds the inverse User navigation on AzureAdObject. Both navigations share the one
            // foreign key, so EF can fix up either side when the other is set or loaded.
            principalEntityType.AddNavigation("User", runtimeForeignKey, onDependent: false, typeof(AzureAdUser), propertyInfo: typeof(AzureAdObject).GetProperty("User", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(AzureAdObject).GetField("<User>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key so the code that assembles the full model can keep a
            // reference to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Records how the entity maps to a relational object. This runs separately from Create,
        /// once the properties and key exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, SqlQuery, ViewName and ViewSchema record that the entity is not
            // mapped to a function, a raw query or a view, which leaves the table as its only
            // mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and saves for this entity target the dbo schema. Changing the schema here
            // without changing the database would point EF at a missing table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the class name, AzureAdUser, so the full target is
            // dbo.AzureAdUser.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AzureAdUser");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
