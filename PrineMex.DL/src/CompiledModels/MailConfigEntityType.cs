/*
 * Builds the Entity Framework Core runtime metadata that maps MailConfig to the dbo.MailConfig
 * table on SQL Server, so the model can be loaded without convention-based model building at
 * startup. Create registers the entity type on the shared RuntimeModel. It adds the 24 scalar
 * properties with their column types, lengths and nullability, and makes Id the single primary
 * key. CreateAnnotations then attaches table-level annotations to that same entity type. Create
 * must run first, because CreateAnnotations only receives the entity type Create returns, and no
 * static state is kept between the two calls.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked as EF Core infrastructure. The class holds no state and exposes two static steps used
    /// while the runtime model is assembled.
    /// </summary>
    [EntityFrameworkInternal]
    public class MailConfigEntityType
    {
        /// <summary>
        /// Adds the MailConfig entity type to the model and returns it so the caller can pass it on
        /// to CreateAnnotations. baseEntityType defaults to null, so unless one is supplied the
        /// type is registered with no base type. Each property is found by reflection on MailConfig
        /// with DeclaredOnly, so only members declared on MailConfig itself are matched, not
        /// inherited ones.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount size the entity's internal collections up front. They
            // agree with the 24 AddProperty calls and the single AddKey call below, so adding or
            // removing a property means changing the count too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AlertMailing.MailConfig",
                typeof(global::PrineMex.Domain.AlertMailing.MailConfig),
                baseEntityType,
                propertyCount: 24,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property backing field directly instead
            // of going through the accessors, so setter logic is bypassed when entities are
            // materialized. sentinel 0 is the value EF treats as unassigned: an entity added with
            // Id 0 gets a database-generated key, while a nonzero Id is sent on insert because
            // beforeSaveBehavior is Save. afterSaveBehavior Throw makes SaveChanges raise an
            // exception if Id is changed on an entity that is already saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.OnAdd);
            // IdentityColumn tells the SQL Server provider that Id is an IDENTITY column. The
            // INSERT therefore omits it, and EF reads the generated value back into the entity,
            // which pairs with ValueGenerated.OnAdd above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable Guid with no value generation. EF never creates one, so PublicId stays
            // null unless the application assigns it.
            var publicId = runtimeEntityType.AddProperty(
                "PublicId",
                typeof(Guid?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("PublicId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<PublicId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // uniqueidentifier is the SQL Server column type for Guid, and stating it here fixes
            // the mapping instead of leaving it to provider defaults.
            publicId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            // None opts this column out of identity or sequence generation, and the same
            // annotation repeats on every non-key property below for the same reason.
            publicId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 200 matches the nvarchar(200) column declared next. EF uses it to size
            // parameters, and SQL Server rejects a longer value with a truncation error instead of
            // cutting it.
            var address = runtimeEntityType.AddProperty(
                "Address",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("Address", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<Address>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            // nvarchar stores Unicode, unlike the varchar columns used for the other text
            // properties in this entity, so Address keeps characters those columns may not.
            address.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            address.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No ColumnType annotation is given, so the SQL Server provider uses its default
            // mapping for int, a nullable int column. The same default applies to the other int?
            // properties below.
            var daysForReaddingEvent = runtimeEntityType.AddProperty(
                "DaysForReaddingEvent",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("DaysForReaddingEvent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<DaysForReaddingEvent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            daysForReaddingEvent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With SmtpServer, this is one of the two longest strings in the entity, at 4000
            // characters.
            var highImportanceQueryRule = runtimeEntityType.AddProperty(
                "HighImportanceQueryRule",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("HighImportanceQueryRule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<HighImportanceQueryRule>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            // varchar is non-Unicode, so characters outside the column's code page may be stored
            // as substitutes. The explicit length keeps the column at 4000 rather than
            // varchar(max).
            highImportanceQueryRule.AddAnnotation("Relational:ColumnType", "varchar(4000)");
            highImportanceQueryRule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a plain nullable int, and the mapping enforces no range, so any int value
            // is accepted.
            var digestDayOfWeek = runtimeEntityType.AddProperty(
                "DigestDayOfWeek",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("DigestDayOfWeek", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<DigestDayOfWeek>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            digestDayOfWeek.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime, where null means no value has been set.
            var emailTypeDigestMailPausedUntil = runtimeEntityType.AddProperty(
                "EmailTypeDigestMailPausedUntil",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("EmailTypeDigestMailPausedUntil", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<EmailTypeDigestMailPausedUntil>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // The datetime column type has coarser precision than DateTime. Values are rounded to
            // steps of about three milliseconds on save, so a value read back can differ slightly
            // from the one written.
            emailTypeDigestMailPausedUntil.AddAnnotation("Relational:ColumnType", "datetime");
            emailTypeDigestMailPausedUntil.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var emailTypeImmediateMailPausedUntil = runtimeEntityType.AddProperty(
                "EmailTypeImmediateMailPausedUntil",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("EmailTypeImmediateMailPausedUntil", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<EmailTypeImmediateMailPausedUntil>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            emailTypeImmediateMailPausedUntil.AddAnnotation("Relational:ColumnType", "datetime");
            emailTypeImmediateMailPausedUntil.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? maps by provider default to a nullable bit column with three states: true,
            // false and null. The other bool? properties below use the same mapping.
            var enableDigestMail = runtimeEntityType.AddProperty(
                "EnableDigestMail",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("EnableDigestMail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<EnableDigestMail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            enableDigestMail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With no column name annotation, the column takes the property name, so the table
            // column must be spelled ErropDelayMinutes exactly.
            var erropDelayMinutes = runtimeEntityType.AddProperty(
                "ErropDelayMinutes",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("ErropDelayMinutes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<ErropDelayMinutes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            erropDelayMinutes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable flag with no explicit column type, where null is kept apart from false on
            // every round trip.
            var immediateMail = runtimeEntityType.AddProperty(
                "ImmediateMail",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("ImmediateMail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<ImmediateMail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            immediateMail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Uses the same nullable bit mapping, and EF stores whatever the entity holds without
            // applying a default.
            var ignoreSSLErrors = runtimeEntityType.AddProperty(
                "IgnoreSSLErrors",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("IgnoreSSLErrors", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<IgnoreSSLErrors>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            ignoreSSLErrors.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LoginId is limited to 60 characters, both by maxLength and by the varchar(60) column
            // declared below.
            var loginId = runtimeEntityType.AddProperty(
                "LoginId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("LoginId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<LoginId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 60);
            loginId.AddAnnotation("Relational:ColumnType", "varchar(60)");
            loginId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as bool?, so the column holds only true, false or null, stored as bit.
            var oAuthType = runtimeEntityType.AddProperty(
                "OAuthType",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("OAuthType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<OAuthType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            oAuthType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FromDisplayName, FromEmail and ReplyEmail share the same varchar(250) limit. A
            // 251-character value fails on save for any of them.
            var fromDisplayName = runtimeEntityType.AddProperty(
                "FromDisplayName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("FromDisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<FromDisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 250);
            fromDisplayName.AddAnnotation("Relational:ColumnType", "varchar(250)");
            fromDisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var fromEmail = runtimeEntityType.AddProperty(
                "FromEmail",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("FromEmail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<FromEmail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 250);
            fromEmail.AddAnnotation("Relational:ColumnType", "varchar(250)");
            fromEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SmtpServer matches HighImportanceQueryRule at varchar(4000), which stays below
            // varchar(max).
            var smtpServer = runtimeEntityType.AddProperty(
                "SmtpServer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("SmtpServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<SmtpServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            smtpServer.AddAnnotation("Relational:ColumnType", "varchar(4000)");
            smtpServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Port is a nullable int with no limit in the mapping, so values outside the TCP port
            // range are still stored.
            var port = runtimeEntityType.AddProperty(
                "Port",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("Port", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<Port>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            port.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Time1 is stored as a nullable int column, with no explicit type or range.
            var time1 = runtimeEntityType.AddProperty(
                "Time1",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("Time1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<Time1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            time1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var replyEmail = runtimeEntityType.AddProperty(
                "ReplyEmail",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("ReplyEmail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<ReplyEmail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 250);
            replyEmail.AddAnnotation("Relational:ColumnType", "varchar(250)");
            replyEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // byte? maps by provider default to tinyint, which holds 0 to 255. Null is still
            // possible because the property is nullable.
            var tlsTypeId = runtimeEntityType.AddProperty(
                "TlsTypeId",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("TlsTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<TlsTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            tlsTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var useAnonymousSmtp = runtimeEntityType.AddProperty(
                "UseAnonymousSmtp",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("UseAnonymousSmtp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<UseAnonymousSmtp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            useAnonymousSmtp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 255 matches the varchar(255) column, the only string limit of that length
            // in this entity.
            var userExplicitMailServer = runtimeEntityType.AddProperty(
                "UserExplicitMailServer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("UserExplicitMailServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<UserExplicitMailServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            userExplicitMailServer.AddAnnotation("Relational:ColumnType", "varchar(255)");
            userExplicitMailServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WebBaseUrl is declared as Guid? and mapped to uniqueidentifier, so it holds a Guid
            // value rather than text.
            var webBaseUrl = runtimeEntityType.AddProperty(
                "WebBaseUrl",
                typeof(Guid?),
                propertyInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetProperty("WebBaseUrl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AlertMailing.MailConfig).GetField("<WebBaseUrl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            webBaseUrl.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            webBaseUrl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created first, so Id must be added
            // before this point.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this the primary key lets EF track entities by Id and use it in the WHERE
            // clauses of UPDATE and DELETE statements.
            runtimeEntityType.SetPrimaryKey(key);

            // Returned so the caller can later pass this same instance to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches relational mapping annotations to an entity type returned by Create. It adds
        /// nothing else and returns nothing.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null for FunctionName, SqlQuery, ViewName and ViewSchema records that the entity is
            // not mapped to a function, a raw SQL query or a view, leaving the table as its only
            // mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together, the schema and table name address the table as dbo.MailConfig in generated
            // SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MailConfig");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Only the SQLite provider reads this. On SQL Server, identity behaviour comes from
            // the IdentityColumn annotation on Id instead.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
