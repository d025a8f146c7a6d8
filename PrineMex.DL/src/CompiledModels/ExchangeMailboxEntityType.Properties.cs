/*
 * Builds the Entity Framework Core runtime metadata for PrineMex.Domain.Exchange.ExchangeMailbox
 * in the form that EF Core compiled models use. Create registers the entity type on the
 * RuntimeModel it is given. It then adds each mapped property, binding each one by reflection to
 * its public auto-property and that property's backing field, and records nullability, maximum
 * length and per-provider annotations. Only after the properties exist does it build the primary
 * key over Id and the one index over UMEnabled, because both take the property objects created
 * earlier. The caller's model is changed in place, and the new entity type is also returned.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    public partial class ExchangeMailboxEntityType
    {
        /// <summary>
        /// Takes the RuntimeModel being assembled and an optional base entity type. Passing null,
        /// the default, makes ExchangeMailbox a root type with no inheritance parent. There are no
        /// guard clauses, so a null model fails with a NullReferenceException on the first call.
        /// Every later step reads runtimeEntityType, so AddEntityType has to run first.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The name string and the CLR type identify the entity. EF Core uses the counts as
            // capacity hints when it sizes its collections of properties, navigations, foreign
            // keys, unnamed indexes and keys. Create itself adds properties, one key and one
            // unnamed index, but no navigations or foreign keys.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeMailbox",
                typeof(PrineMex.Domain.Exchange.ExchangeMailbox),
                baseEntityType,
                propertyCount: 100,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is the store-generated int key. ValueGenerated.OnAdd with sentinel 0 means an
            // entity added with Id == 0 counts as having no key yet, so the value comes from the
            // database on insert; a non-zero Id is sent as given. PropertySaveBehavior.Throw makes
            // SaveChanges throw if Id changes after the entity has been saved, for example when a
            // persisted, tracked mailbox has its Id set from 5 to 6.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Identity-by-default on PostgreSQL: the database supplies Id when the insert leaves
            // the column out, and it still accepts an explicit value when one is sent.
            id.AddAnnotation("PostgreSQL:ValueGenerationStrategy", "IdentityByDefaultColumn");
            // The matching SQL Server strategy, an IDENTITY column. Because both prefixed
            // annotations are present, the same compiled model can be used with either provider,
            // and each provider reads only its own key.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional bool?, so null, true and false are three distinct stored states. The
            // DeclaredOnly flag in both reflection lookups finds only members declared on
            // ExchangeMailbox itself, so a property inherited from a base class would not be found
            // this way.
            var aliasesEnabled = runtimeEntityType.AddProperty(
                "AliasesEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("AliasesEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<AliasesEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // SqlServerValueGenerationStrategy.None stops SQL Server from treating this column as
            // identity-backed or sequence-backed. Every property added after Id carries this same
            // annotation, so within this entity type only Id is store-generated.
            aliasesEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 256 characters. EF Core does not truncate it: a
            // 300-character value is sent as it is, and the database rejects it, as with a
            // truncation error on SQL Server's nvarchar(256).
            var aliasesString = runtimeEntityType.AddProperty(
                "AliasesString",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("AliasesString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<AliasesString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            // IsFixedLength false selects a variable-length type, such as nvarchar rather than
            // nchar on SQL Server. A 10-character value therefore takes 10 characters instead of
            // being padded with spaces to 256.
            aliasesString.AddAnnotation("Relational:IsFixedLength", false);
            aliasesString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AliasesString: nullable, at most 256 characters and variable length.
            // The two are independent columns, and the model places no rule linking their values.
            var aliasesString2 = runtimeEntityType.AddProperty(
                "AliasesString2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("AliasesString2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<AliasesString2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            aliasesString2.AddAnnotation("Relational:IsFixedLength", false);
            aliasesString2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, mapped to bit on SQL Server and to boolean on PostgreSQL. No
            // maxLength is given, because that setting applies only to string and binary data.
            var antiSpoofingEnforcementEnabled = runtimeEntityType.AddProperty(
                "AntiSpoofingEnforcementEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("AntiSpoofingEnforcementEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<AntiSpoofingEnforcementEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            antiSpoofingEnforcementEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional Guid?, stored as uniqueidentifier on SQL Server or uuid on PostgreSQL. A
            // null value is written as NULL, not as Guid.Empty.
            var createdByUser = runtimeEntityType.AddProperty(
                "CreatedByUser",
                typeof(Guid?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("CreatedByUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<CreatedByUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            createdByUser.AddAnnotation("Relational:IsFixedLength", false);
            createdByUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 256-character limit. Because nullable is true, an empty
            // string and null stay different values: "" is stored as an empty string and null as
            // NULL.
            var currentEvents = runtimeEntityType.AddProperty(
                "CurrentEvents",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("CurrentEvents", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<CurrentEvents>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            currentEvents.AddAnnotation("Relational:IsFixedLength", false);
            currentEvents.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Capped at 50 characters, a much tighter limit than the 256 used by most strings
            // here. A 51-character value is rejected by the database on save, not cut short by EF
            // Core.
            var customFields = runtimeEntityType.AddProperty(
                "CustomFields",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("CustomFields", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<CustomFields>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            customFields.AddAnnotation("Relational:IsFixedLength", false);
            customFields.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional string of at most 50 characters. Beyond that length the model places no
            // restriction on its content.
            var disabled = runtimeEntityType.AddProperty(
                "Disabled",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Disabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Disabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            disabled.AddAnnotation("Relational:IsFixedLength", false);
            disabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool? with no default value in the model. A new entity left at null is
            // inserted as NULL rather than becoming false.
            var elcProcessingDisabled = runtimeEntityType.AddProperty(
                "ELCProcessingDisabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ELCProcessingDisabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ELCProcessingDisabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            elcProcessingDisabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool? here and on the CLR property, so it stores only null, true or false.
            // EmailAddressesItems, just below, is a separate 256-character string column.
            var emailAddresses = runtimeEntityType.AddProperty(
                "EmailAddresses",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            emailAddresses.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters. Both reflection lookups match by exact name,
            // so renaming the CLR property without updating these strings makes GetProperty and
            // GetField return null.
            var emailAddressesItems = runtimeEntityType.AddProperty(
                "EmailAddressesItems",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailAddressesItems", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailAddressesItems>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            emailAddressesItems.AddAnnotation("Relational:IsFixedLength", false);
            emailAddressesItems.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. Because fieldInfo is supplied, EF Core's default field access writes
            // the backing field directly when it loads rows, instead of going through the property
            // setter.
            var emailBCCStatus = runtimeEntityType.AddProperty(
                "EmailBCCStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailBCCStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailBCCStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            emailBCCStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike every other property added after Id, EmailCC leaves out nullable: true. EF
            // Core therefore treats it as required and maps it to a NOT NULL column: inserting a
            // null EmailCC fails at the database, while an empty string is accepted.
            var emailCC = runtimeEntityType.AddProperty(
                "EmailCC",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailCC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailCC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 256);
            emailCC.AddAnnotation("Relational:IsFixedLength", false);
            emailCC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. In LINQ queries EF Core keeps C# null semantics, so a filter such as
            // EmailCCStatus == false matches only stored false values and skips NULL rows.
            var emailCCStatus = runtimeEntityType.AddProperty(
                "EmailCCStatus",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailCCStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailCCStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            emailCCStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. A row where it is NULL loads as null, so code that reads .Value on
            // it throws InvalidOperationException for such rows.
            var emailForwardingEnabled = runtimeEntityType.AddProperty(
                "EmailForwardingEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailForwardingEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailForwardingEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            emailForwardingEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional DateTime?, which SQL Server stores as datetime2 by default. A null value is
            // written as NULL rather than DateTime.MinValue.
            var emailForwardingToStatement = runtimeEntityType.AddProperty(
                "EmailForwardingToStatement",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailForwardingToStatement", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailForwardingToStatement>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            emailForwardingToStatement.AddAnnotation("Relational:IsFixedLength", false);
            emailForwardingToStatement.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters. The declared length becomes the column size,
            // for example nvarchar(256) on SQL Server.
            var emailMessageRecipientStatus = runtimeEntityType.AddProperty(
                "EmailMessageRecipientStatus",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailMessageRecipientStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailMessageRecipientStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            emailMessageRecipientStatus.AddAnnotation("Relational:IsFixedLength", false);
            emailMessageRecipientStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same nullable, 256-character, variable-length mapping as
            // EmailMessageRecipientStatus. The two are independent columns, so either can be NULL
            // while the other holds text.
            var emailMessageSenderStatus = runtimeEntityType.AddProperty(
                "EmailMessageSenderStatus",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailMessageSenderStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailMessageSenderStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            emailMessageSenderStatus.AddAnnotation("Relational:IsFixedLength", false);
            emailMessageSenderStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters. EF Core sends whatever the CLR property holds
            // and does no format check, so any text within the limit is stored.
            var emailTo = runtimeEntityType.AddProperty(
                "EmailTo",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("EmailTo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<EmailTo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            emailTo.AddAnnotation("Relational:IsFixedLength", false);
            emailTo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeEnabled is mapped as a nullable string of at most 256 characters, not as a
            // bool. Comparisons on it in queries are therefore string comparisons and follow the
            // database collation.
            var exchangeEnabled = runtimeEntityType.AddProperty(
                "ExchangeEnabled",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ExchangeEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ExchangeEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeEnabled.AddAnnotation("Relational:IsFixedLength", false);
            exchangeEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 256-character string. As with every property here, the model name must
            // agree with the names used in both lookups, including the backing-field form
            // <ExchSysCasMbxName>k__BackingField.
            var exchSysCasMbxName = runtimeEntityType.AddProperty(
                "ExchSysCasMbxName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ExchSysCasMbxName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ExchSysCasMbxName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchSysCasMbxName.AddAnnotation("Relational:IsFixedLength", false);
            exchSysCasMbxName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 256 characters, variable length and with no default. A
            // 256-character value fits exactly; a 257-character value does not.
            var exchSysMdbDN = runtimeEntityType.AddProperty(
                "ExchSysMdbDN",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ExchSysMdbDN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ExchSysMdbDN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchSysMdbDN.AddAnnotation("Relational:IsFixedLength", false);
            exchSysMdbDN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool? in the model. The typeof(bool?) passed here is the type EF Core uses
            // when it reads and writes this value through the backing field.
            var exchSysPfRootUrl = runtimeEntityType.AddProperty(
                "ExchSysPfRootUrl",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ExchSysPfRootUrl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ExchSysPfRootUrl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            exchSysPfRootUrl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool?, so only null, true or false can be stored. No maxLength is given
            // because the property is not a string.
            var firstName = runtimeEntityType.AddProperty(
                "FirstName",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("FirstName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<FirstName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firstName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with neither maxLength nor an IsFixedLength annotation, so providers
            // choose an unbounded type, such as nvarchar(max) on SQL Server or text on PostgreSQL.
            // Long values are not rejected for length.
            var forwardingAddress = runtimeEntityType.AddProperty(
                "ForwardingAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ForwardingAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ForwardingAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            forwardingAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, separate from the ForwardingAddress string above. The model has no
            // rule tying the two values together.
            var forwardingSmtpAddress = runtimeEntityType.AddProperty(
                "ForwardingSmtpAddress",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ForwardingSmtpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ForwardingSmtpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            forwardingSmtpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. On SQL Server it is stored as bit, where true becomes 1, false
            // becomes 0 and null becomes NULL.
            var groups = runtimeEntityType.AddProperty(
                "Groups",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Groups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Groups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            groups.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. Because the column is nullable, EF Core loads a NULL as null instead
            // of failing, which a non-nullable bool property could not hold.
            var hasArchive = runtimeEntityType.AddProperty(
                "HasArchive",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("HasArchive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<HasArchive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            hasArchive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. A filter such as Hidden != true also matches NULL rows, because EF
            // Core adds an IS NULL check to keep the C# result where null != true.
            var hidden = runtimeEntityType.AddProperty(
                "Hidden",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Hidden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Hidden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            hidden.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool? with no value generation and no default. EF Core includes it in every
            // insert and sends NULL when it is null.
            var imChildren = runtimeEntityType.AddProperty(
                "IMChildren",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("IMChildren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<IMChildren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            imChildren.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. The change tracker finds changes by comparing against a snapshot, so
            // flipping it from true to false on a tracked entity marks only this column as
            // modified.
            var imEnabled = runtimeEntityType.AddProperty(
                "IMEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("IMEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<IMEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            imEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, mapped the same way as IMEnabled above. Each flag is its own column,
            // and none depends on another.
            var imFederationEnabled = runtimeEntityType.AddProperty(
                "IMFederationEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("IMFederationEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<IMFederationEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            imFederationEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The model name is IMSMSEnabled while the local variable is imSmsEnabled. Only the
            // string literals matter to EF Core, and they must match the CLR property name
            // exactly, including case.
            var imSmsEnabled = runtimeEntityType.AddProperty(
                "IMSMSEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("IMSMSEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<IMSMSEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            imSmsEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool?, like the flags around it. GetProperty with these binding flags returns
            // null if ExchangeMailbox declares no public instance property named Initials.
            var initials = runtimeEntityType.AddProperty(
                "Initials",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Initials", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Initials>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            initials.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters: a 50-character value fits, but a
            // 51-character value fails at the database. IsFixedLength false keeps it variable
            // length.
            var inPlaceHolds = runtimeEntityType.AddProperty(
                "InPlaceHolds",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("InPlaceHolds", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<InPlaceHolds>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            inPlaceHolds.AddAnnotation("Relational:IsFixedLength", false);
            inPlaceHolds.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters, stored in a single column. No value converter
            // is set, so EF Core does no splitting or conversion of the text.
            var languages = runtimeEntityType.AddProperty(
                "Languages",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Languages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Languages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            languages.AddAnnotation("Relational:IsFixedLength", false);
            languages.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as an optional string of at most 100 characters rather than a date type.
            // Ordering or comparing it in queries is therefore textual, so "9" sorts after "10".
            var lastExchDSReplTime = runtimeEntityType.AddProperty(
                "LastExchDSReplTime",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("LastExchDSReplTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<LastExchDSReplTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            lastExchDSReplTime.AddAnnotation("Relational:IsFixedLength", false);
            lastExchDSReplTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 256-character limit and variable length. Null and the empty
            // string are stored as different values.
            var lastName = runtimeEntityType.AddProperty(
                "LastName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("LastName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<LastName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            lastName.AddAnnotation("Relational:IsFixedLength", false);
            lastName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as text of up to 256 characters rather than as a number. The database sees a
            // string column, so any arithmetic needs parsing in application code first.
            var latency = runtimeEntityType.AddProperty(
                "Latency",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Latency", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Latency>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            latency.AddAnnotation("Relational:IsFixedLength", false);
            latency.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with no maxLength, so it is unbounded in the database, for example
            // nvarchar(max) on SQL Server. IsFixedLength false is still recorded even though no
            // length is set.
            var mailboxPlan = runtimeEntityType.AddProperty(
                "MailboxPlan",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("MailboxPlan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<MailboxPlan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mailboxPlan.AddAnnotation("Relational:IsFixedLength", false);
            mailboxPlan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters. Like every string here it has no value
            // converter, so the CLR string is written unchanged.
            var messages = runtimeEntityType.AddProperty(
                "Messages",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Messages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Messages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            messages.AddAnnotation("Relational:IsFixedLength", false);
            messages.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. The underscore is part of the identifier and must appear exactly
            // like this in both reflection lookups.
            var message_Recipients = runtimeEntityType.AddProperty(
                "Message_Recipients",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Message_Recipients", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Message_Recipients>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            message_Recipients.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters, in a separate column from the bool?
            // Message_Recipients above even though they share a prefix. EF Core matches properties
            // by full name only.
            var message_Recipients_1_ = runtimeEntityType.AddProperty(
                "Message_Recipients_1_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Message_Recipients_1_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Message_Recipients_1_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            message_Recipients_1_.AddAnnotation("Relational:IsFixedLength", false);
            message_Recipients_1_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 256 characters, whereas CreatedByUser above is a Guid?.
            // The two therefore map to different column types.
            var modifiedByUser = runtimeEntityType.AddProperty(
                "ModifiedByUser",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ModifiedByUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ModifiedByUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            modifiedByUser.AddAnnotation("Relational:IsFixedLength", false);
            modifiedByUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with the larger 1024-character limit, nvarchar(1024) on SQL Server.
            // Values up to 1024 characters fit, and longer ones are rejected.
            var modifyTableStatus = runtimeEntityType.AddProperty(
                "ModifyTableStatus",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ModifyTableStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ModifyTableStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            modifyTableStatus.AddAnnotation("Relational:IsFixedLength", false);
            modifyTableStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters and variable length. It differs from the next
            // two properties, which are an int? and a 50-character string.
            var moveToDestinationEmailAddress = runtimeEntityType.AddProperty(
                "MoveToDestinationEmailAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("MoveToDestinationEmailAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<MoveToDestinationEmailAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            moveToDestinationEmailAddress.AddAnnotation("Relational:IsFixedLength", false);
            moveToDestinationEmailAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?, so it holds null or a whole number from -2,147,483,648 to 2,147,483,647.
            // It is numeric, while the similarly named properties on either side are strings.
            var moveToDestinationEmailAddresses = runtimeEntityType.AddProperty(
                "MoveToDestinationEmailAddresses",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("MoveToDestinationEmailAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<MoveToDestinationEmailAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            moveToDestinationEmailAddresses.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters. The _2010_ suffix is part of the property
            // name and appears unchanged in the backing-field name.
            var moveToDestinationEmailAddresses_2010_ = runtimeEntityType.AddProperty(
                "MoveToDestinationEmailAddresses_2010_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("MoveToDestinationEmailAddresses_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<MoveToDestinationEmailAddresses_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            moveToDestinationEmailAddresses_2010_.AddAnnotation("Relational:IsFixedLength", false);
            moveToDestinationEmailAddresses_2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name is typed int?, so it stores an integer or NULL. No length limit applies.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters. With no index on it, queries that filter
            // by it scan rather than seek.
            var objectClass = runtimeEntityType.AddProperty(
                "ObjectClass",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ObjectClass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ObjectClass>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            objectClass.AddAnnotation("Relational:IsFixedLength", false);
            objectClass.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, three-valued like the other flags. A null value is written as NULL
            // because no default is configured.
            var organizationName = runtimeEntityType.AddProperty(
                "OrganizationName",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("OrganizationName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<OrganizationName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            organizationName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool?, so it records only null, true or false. TotalTransferredBytes further
            // down shares the stem but is an int? column.
            var otherTotalTransferredBytes = runtimeEntityType.AddProperty(
                "OtherTotalTransferredBytes",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("OtherTotalTransferredBytes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<OtherTotalTransferredBytes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            otherTotalTransferredBytes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, the same type as TotalTransferredMessages below. Each is its own
            // column.
            var otherTotalTransferredMessages = runtimeEntityType.AddProperty(
                "OtherTotalTransferredMessages",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("OtherTotalTransferredMessages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<OtherTotalTransferredMessages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            otherTotalTransferredMessages.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool? and not part of any key or index, so it is neither unique nor required.
            // Only Id is keyed in this entity type.
            var peopleID = runtimeEntityType.AddProperty(
                "PeopleID",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("PeopleID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<PeopleID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            peopleID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters, variable length and with no default.
            var peoples = runtimeEntityType.AddProperty(
                "Peoples",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Peoples", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Peoples>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            peoples.AddAnnotation("Relational:IsFixedLength", false);
            peoples.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 256-character string. Peoples, Peoples_0_ and Peoples_1_ are three separate
            // columns with identical mappings, so each can be set or left NULL on its own.
            var peoples_0_ = runtimeEntityType.AddProperty(
                "Peoples_0_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Peoples_0_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Peoples_0_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            peoples_0_.AddAnnotation("Relational:IsFixedLength", false);
            peoples_0_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The third Peoples column, mapped exactly like the two above: nullable, at most 256
            // characters and variable length.
            var peoples_1_ = runtimeEntityType.AddProperty(
                "Peoples_1_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Peoples_1_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Peoples_1_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            peoples_1_.AddAnnotation("Relational:IsFixedLength", false);
            peoples_1_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters with no unique index. Several rows may hold the
            // same value, and duplicates are not rejected.
            var primarySmtpAddress = runtimeEntityType.AddProperty(
                "PrimarySmtpAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("PrimarySmtpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<PrimarySmtpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            primarySmtpAddress.AddAnnotation("Relational:IsFixedLength", false);
            primarySmtpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a nullable string of up to 256 characters. The local variable spells it
            // pstProviderEnabled, but the literal PSTProviderEnabled is what binds it.
            var pstProviderEnabled = runtimeEntityType.AddProperty(
                "PSTProviderEnabled",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("PSTProviderEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<PSTProviderEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            pstProviderEnabled.AddAnnotation("Relational:IsFixedLength", false);
            pstProviderEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters and variable length.
            var quotaMessage = runtimeEntityType.AddProperty(
                "QuotaMessage",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("QuotaMessage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<QuotaMessage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            quotaMessage.AddAnnotation("Relational:IsFixedLength", false);
            quotaMessage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters, while its _2010_ counterpart below allows
            // 256. A 100-character value fits there but not here.
            var quotaMessageRecipient = runtimeEntityType.AddProperty(
                "QuotaMessageRecipient",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("QuotaMessageRecipient", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<QuotaMessageRecipient>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            quotaMessageRecipient.AddAnnotation("Relational:IsFixedLength", false);
            quotaMessageRecipient.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The variable name drops the underscore before 2010, but the model name
            // QuotaMessageRecipient_2010_ keeps it. The strings, not the variable, must match the
            // CLR property.
            var quotaMessageRecipient2010_ = runtimeEntityType.AddProperty(
                "QuotaMessageRecipient_2010_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("QuotaMessageRecipient_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<QuotaMessageRecipient_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            quotaMessageRecipient2010_.AddAnnotation("Relational:IsFixedLength", false);
            quotaMessageRecipient2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 50 characters. Unlike the recipient pair above, its
            // _2010_ counterpart below has the same 50-character limit.
            var quotaMessageSender = runtimeEntityType.AddProperty(
                "QuotaMessageSender",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("QuotaMessageSender", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<QuotaMessageSender>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            quotaMessageSender.AddAnnotation("Relational:IsFixedLength", false);
            quotaMessageSender.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same mapping as QuotaMessageSender: nullable, at most 50 characters and variable
            // length.
            var quotaMessageSender2010_ = runtimeEntityType.AddProperty(
                "QuotaMessageSender_2010_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("QuotaMessageSender_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<QuotaMessageSender_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            quotaMessageSender2010_.AddAnnotation("Relational:IsFixedLength", false);
            quotaMessageSender2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as text of up to 256 characters, not as an enum or a number. No value
            // converter is set, so the string passes through unchanged.
            var recipientDisplayType = runtimeEntityType.AddProperty(
                "RecipientDisplayType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecipientDisplayType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecipientDisplayType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            recipientDisplayType.AddAnnotation("Relational:IsFixedLength", false);
            recipientDisplayType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters. Values longer than that fail on save rather
            // than being shortened.
            var recipientTypeDetails = runtimeEntityType.AddProperty(
                "RecipientTypeDetails",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecipientTypeDetails", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecipientTypeDetails>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            recipientTypeDetails.AddAnnotation("Relational:IsFixedLength", false);
            recipientTypeDetails.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters and variable length.
            var recoverableItems = runtimeEntityType.AddProperty(
                "RecoverableItems",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecoverableItems", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecoverableItems>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            recoverableItems.AddAnnotation("Relational:IsFixedLength", false);
            recoverableItems.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with neither maxLength nor IsFixedLength, so it maps to an unbounded
            // text type. Unlike RecoverableItemsWarningQuota below, it has no 256-character cap.
            var recoverableItemsQuota = runtimeEntityType.AddProperty(
                "RecoverableItemsQuota",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecoverableItemsQuota", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecoverableItemsQuota>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            recoverableItemsQuota.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?, so it holds null or a 32-bit integer. It is not a string, so no length
            // or fixed-length setting applies.
            var recoverableItemsState = runtimeEntityType.AddProperty(
                "RecoverableItemsState",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecoverableItemsState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecoverableItemsState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            recoverableItemsState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters and variable length.
            var recoverableItemsWarningQuota = runtimeEntityType.AddProperty(
                "RecoverableItemsWarningQuota",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RecoverableItemsWarningQuota", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RecoverableItemsWarningQuota>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            recoverableItemsWarningQuota.AddAnnotation("Relational:IsFixedLength", false);
            recoverableItemsWarningQuota.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 100-character limit, so a 101-character value is rejected by
            // the database.
            var remoteRecipientType = runtimeEntityType.AddProperty(
                "RemoteRecipientType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("RemoteRecipientType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<RemoteRecipientType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            remoteRecipientType.AddAnnotation("Relational:IsFixedLength", false);
            remoteRecipientType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 256 characters and variable length.
            var responsibleForArchiving = runtimeEntityType.AddProperty(
                "ResponsibleForArchiving",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("ResponsibleForArchiving", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<ResponsibleForArchiving>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            responsibleForArchiving.AddAnnotation("Relational:IsFixedLength", false);
            responsibleForArchiving.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool?, so it stores only null, true or false. The _2010_ property just below
            // is a separate 1024-character string column.
            var samAccountName = runtimeEntityType.AddProperty(
                "SamAccountName",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("SamAccountName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<SamAccountName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            samAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 1024-character limit, one of the largest caps in this entity
            // type. The variable drops the underscore before 2010, but the model name keeps it.
            var samAccountName2010_ = runtimeEntityType.AddProperty(
                "SamAccountName_2010_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("SamAccountName_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<SamAccountName_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            samAccountName2010_.AddAnnotation("Relational:IsFixedLength", false);
            samAccountName2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, with no default and no value generation.
            var scope = runtimeEntityType.AddProperty(
                "Scope",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Scope", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Scope>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            scope.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Size is text of up to 256 characters, so sorting by it is alphabetical: "900" sorts
            // after "1000".
            var size = runtimeEntityType.AddProperty(
                "Size",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Size>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            size.AddAnnotation("Relational:IsFixedLength", false);
            size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 500-character limit, the only property here sized at 500. It
            // is variable length, so short values do not take up the full size.
            var sourceAnchor = runtimeEntityType.AddProperty(
                "SourceAnchor",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("SourceAnchor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<SourceAnchor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            sourceAnchor.AddAnnotation("Relational:IsFixedLength", false);
            sourceAnchor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 100-character limit and variable length.
            var sourceEnv = runtimeEntityType.AddProperty(
                "SourceEnv",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("SourceEnv", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<SourceEnv>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            sourceEnv.AddAnnotation("Relational:IsFixedLength", false);
            sourceEnv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TimeStamp is an ordinary nullable string of up to 50 characters. It is not
            // configured as a concurrency token or a store-generated row version, so EF Core
            // neither checks nor refreshes it on save.
            var timeStamp = runtimeEntityType.AddProperty(
                "TimeStamp",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TimeStamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TimeStamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            timeStamp.AddAnnotation("Relational:IsFixedLength", false);
            timeStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, stored as bit on SQL Server and boolean on PostgreSQL.
            var timeZone = runtimeEntityType.AddProperty(
                "TimeZone",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TimeZone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TimeZone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            timeZone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?, holding null or a value from -2,147,483,648 to 2,147,483,647.
            var tokenSize = runtimeEntityType.AddProperty(
                "TokenSize",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TokenSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TokenSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tokenSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. TotalItemSize, next, is an int? column, so the two differ in type.
            var totalDeletedSize = runtimeEntityType.AddProperty(
                "TotalDeletedSize",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TotalDeletedSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TotalDeletedSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalDeletedSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?. A value above 2,147,483,647 cannot be held in this property at all, so
            // it never reaches the database.
            var totalItemSize = runtimeEntityType.AddProperty(
                "TotalItemSize",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TotalItemSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TotalItemSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalItemSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, three-valued like the other flags in this entity type.
            var totalSize = runtimeEntityType.AddProperty(
                "TotalSize",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TotalSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TotalSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?, so 3,000,000,000 does not fit while 2,000,000,000 does.
            // OtherTotalTransferredBytes above is a bool? instead.
            var totalTransferredBytes = runtimeEntityType.AddProperty(
                "TotalTransferredBytes",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TotalTransferredBytes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TotalTransferredBytes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalTransferredBytes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, the same type as OtherTotalTransferredMessages above.
            var totalTransferredMessages = runtimeEntityType.AddProperty(
                "TotalTransferredMessages",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("TotalTransferredMessages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<TotalTransferredMessages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            totalTransferredMessages.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed int?, holding null or a 32-bit integer. It has no value generation, so the
            // application supplies the value.
            var transfers = runtimeEntityType.AddProperty(
                "Transfers",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("Transfers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<Transfers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            transfers.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UMEnabled is a nullable bool and has no value generation.
            var umEnabled = runtimeEntityType.AddProperty(
                "UMEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UMEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UMEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // UMEnabled is the only property this method indexes (see AddIndex below). The index
            // is not unique, so many rows may share null, true or false.
            umEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters. It has no unique index, so duplicate values
            // are allowed.
            var userName = runtimeEntityType.AddProperty(
                "UserName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            userName.AddAnnotation("Relational:IsFixedLength", false);
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed bool?, so only null, true or false can be stored. The _2010_ property below is
            // a DateTime?.
            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional DateTime?, stored as datetime2 on SQL Server by default. A null value is
            // written as NULL.
            var userPrincipalName2010_ = runtimeEntityType.AddProperty(
                "UserPrincipalName_2010_",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UserPrincipalName_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UserPrincipalName_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            userPrincipalName2010_.AddAnnotation("Relational:IsFixedLength", false);
            userPrincipalName2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 256 characters and variable length.
            var usersWithFullAccess = runtimeEntityType.AddProperty(
                "UsersWithFullAccess",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UsersWithFullAccess", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UsersWithFullAccess>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            usersWithFullAccess.AddAnnotation("Relational:IsFixedLength", false);
            usersWithFullAccess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. UsersWithFullAccess above is a 256-character string, so the two map
            // to different column types.
            var usersWithNamesAndFullAccess = runtimeEntityType.AddProperty(
                "UsersWithNamesAndFullAccess",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("UsersWithNamesAndFullAccess", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<UsersWithNamesAndFullAccess>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            usersWithNamesAndFullAccess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?, with no default and no value generation.
            var whenChanged = runtimeEntityType.AddProperty(
                "WhenChanged",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("WhenChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<WhenChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            whenChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional bool?. EF Core does not fill it in on insert, because only Id is
            // store-generated here.
            var whenCreated = runtimeEntityType.AddProperty(
                "WhenCreated",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("WhenCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<WhenCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            whenCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional DateTime?. No value generation is configured, so EF Core does not set it on
            // insert; it stays null unless the application assigns it.
            var whenMailboxCreated = runtimeEntityType.AddProperty(
                "WhenMailboxCreated",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("WhenMailboxCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<WhenMailboxCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            whenMailboxCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a 1024-character limit, a separate column from the DateTime?
            // WhenMailboxCreated above. Ordering by it is textual.
            var whenMailboxCreated2010_ = runtimeEntityType.AddProperty(
                "WhenMailboxCreated_2010_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("WhenMailboxCreated_2010_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<WhenMailboxCreated_2010_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            whenMailboxCreated2010_.AddAnnotation("Relational:IsFixedLength", false);
            whenMailboxCreated2010_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional DateTime?, stored as NULL when it has no value. It is added after the
            // alphabetical run above, but that order does not affect how it is mapped.
            var jazzSourceAnchor = runtimeEntityType.AddProperty(
                "JazzSourceAnchor",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("JazzSourceAnchor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<JazzSourceAnchor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            jazzSourceAnchor.AddAnnotation("Relational:IsFixedLength", false);
            jazzSourceAnchor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional DateTime?, the last property added. Both key and index creation come after
            // it, so all properties exist before they are referenced.
            var collectServiceRowNotes = runtimeEntityType.AddProperty(
                "CollectServiceRowNotes",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetProperty("CollectServiceRowNotes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeMailbox).GetField("<CollectServiceRowNotes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            collectServiceRowNotes.AddAnnotation("Relational:IsFixedLength", false);
            collectServiceRowNotes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created at the start, not from a name.
            // Id must therefore be added before this call, and the key makes Id both unique and
            // required.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // AddKey only registers the key; SetPrimaryKey makes it the entity's identity for
            // change tracking. Attaching two instances with the same Id to one context makes the
            // tracker throw.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index over UMEnabled alone, built from the umEnabled property
            // object. It is the single index that unnamedIndexCount: 1 above accounts for.
            var index = runtimeEntityType.AddIndex(
                new[] { umEnabled });

            // Returns the same object that AddEntityType already registered on the model, now
            // holding its properties, primary key and index.
            return runtimeEntityType;
        }
    }
}
