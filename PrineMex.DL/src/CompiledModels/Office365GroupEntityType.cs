/*
 * Builds Entity Framework Core runtime metadata for the Office365Group entity and maps it to the
 * SQL Server table CloudSoftware.O365_GROUPS. Create runs first and registers the ten scalar
 * properties, the primary key on Id and an index on TenantKey. CreateForeignKey1 and
 * CreateSkipNavigation1 then look those properties and that key up by name, so they fail if Create
 * has not run on the same RuntimeEntityType. CreateForeignKey1 ties TenantKey to an
 * Office365Organization and gives that organization a group collection. CreateSkipNavigation1
 * links groups to users through a join entity, and CreateAnnotations supplies the table, schema
 * and save options.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.Office365;

#pragma warning disable 219, 612

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal API; its static methods only
    /// add to or link the RuntimeModel and RuntimeEntityType objects passed in, and hold no state
    /// of their own.
    /// </summary>
    [EntityFrameworkInternal]
    public class Office365GroupEntityType
    {
        /// <summary>
        /// Registers Office365Group in the model and returns the new entity type, which the other
        /// three methods receive as their declaring or principal entity type. baseEntityType stays
        /// null unless a caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // Each count equals what this file adds: ten AddProperty calls, one skip navigation in
            // CreateSkipNavigation1, one foreign key in CreateForeignKey1, one AddIndex and one
            // AddKey. Adding or removing a member means updating its count as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365Group",
                typeof(Office365Group),
                baseEntityType,
                propertyCount: 10,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes reads and writes go through the auto-property's backing field
            // rather than the Id accessor. Sentinel 0 with OnAdd means an Id of 0 counts as unset
            // and is left to the database on insert, while a nonzero Id such as 5 is sent as
            // given. Throw makes a change to Id after the row is saved fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Office365Group).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            // The property is Id, but the column it reads and writes is upper-case ID.
            id.AddAnnotation("Relational:ColumnName", "ID");
            // The identity column is the source of the Id values that OnAdd above waits for.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name may be null and is capped at 4000 characters, so a value of 4001 characters
            // exceeds the mapped column length.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(Office365Group).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 4000,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            name.AddAnnotation("Relational:ColumnName", "NAME");
            // None means that no database value generation applies to this column, which fits
            // ValueGenerated.Never above.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GivenName, JobTitle and SAMAccountName follow one pattern: an optional string capped
            // at 256 characters in an upper-case column of the same name.
            var givenName = runtimeEntityType.AddProperty(
                "GivenName",
                typeof(string),
                propertyInfo: typeof(Office365Group).GetProperty("GivenName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<GivenName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            givenName.AddAnnotation("Relational:ColumnName", "GIVENNAME");
            givenName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var jobTitle = runtimeEntityType.AddProperty(
                "JobTitle",
                typeof(string),
                propertyInfo: typeof(Office365Group).GetProperty("JobTitle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<JobTitle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            jobTitle.AddAnnotation("Relational:ColumnName", "JOBTITLE");
            jobTitle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required bool whose sentinel is false. Because no Relational:ColumnName annotation
            // follows, the column keeps the property name MsExchHideFromAddressLists rather than
            // an upper-case form.
            var msExchHideFromAddressLists = runtimeEntityType.AddProperty(
                "MsExchHideFromAddressLists",
                typeof(bool),
                propertyInfo: typeof(Office365Group).GetProperty("MsExchHideFromAddressLists", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<MsExchHideFromAddressLists>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: false);
            msExchHideFromAddressLists.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is spelled SAMAccountName, and the column SAMACCOUNTNAME below uses the
            // same letters in upper case.
            var samAccountName = runtimeEntityType.AddProperty(
                "SAMAccountName",
                typeof(string),
                propertyInfo: typeof(Office365Group).GetProperty("SAMAccountName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<SAMAccountName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            samAccountName.AddAnnotation("Relational:ColumnName", "SAMACCOUNTNAME");
            samAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required Guid that is never generated and is saved on both insert and update.
            // Unlike TenantKey, it takes part in no key, index or foreign key in this file.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantID",
                typeof(Guid),
                propertyInfo: typeof(Office365Group).GetProperty("TenantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<TenantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            tenantId.AddAnnotation("Relational:ColumnName", "TENANTID");
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantKey is the foreign key column used by CreateForeignKey1 and the column of the
            // index below. It is not nullable, which matches required: true on that foreign key,
            // and with no column annotation it keeps the name TenantKey.
            var tenantKey = runtimeEntityType.AddProperty(
                "TenantKey",
                typeof(int),
                propertyInfo: typeof(Office365Group).GetProperty("TenantKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<TenantKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            tenantKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserPrincipalName shares the 4000-character cap with Name, unlike the 256-character
            // fields above.
            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(Office365Group).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<UserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 4000,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            userPrincipalName.AddAnnotation("Relational:ColumnName", "USERPRINCIPALNAME");
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like MsExchHideFromAddressLists, this required bool has no column name annotation,
            // so its column is named SecurityEnabled.
            var securityEnabled = runtimeEntityType.AddProperty(
                "SecurityEnabled",
                typeof(bool),
                propertyInfo: typeof(Office365Group).GetProperty("SecurityEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<SecurityEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: false);
            securityEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds the single property id. CreateForeignKey1 finds it on the principal
            // side with FindKey over Id, and CreateSkipNavigation1 finds it here, so it must exist
            // before either of them runs.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Setting the primary key after AddKey is what makes Id the identity of each tracked
            // group, not merely an alternate key.
            runtimeEntityType.SetPrimaryKey(key);

            // The index is unnamed, which matches unnamedIndexCount: 1. It covers TenantKey, the
            // column that joins each group to its organization.
            var index = runtimeEntityType.AddIndex(
                new[] { tenantKey });

            // The caller keeps this instance and passes it to the other methods here, which look
            // properties and keys up on it by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// Declares the one-to-many link in which each group's TenantKey refers to the Id key of
        /// the principal entity type. The ! operators assume that Create for both entity types has
        /// already run, because FindProperty and FindKey return null when nothing matches. Cascade
        /// means deleting the principal row also deletes its groups, and required: true means a
        /// group cannot exist without one.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TenantKey")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation sits on the principal (onDependent: false) as the Office365_Groups
            // list of an Office365Organization, read through its backing field. It is loaded
            // lazily, not eagerly, and no navigation back to the organization is added on the
            // group side here.
            var office365Groups = principalEntityType.AddNavigation("Office365_Groups",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365Group>),
                propertyInfo: typeof(Office365Organization).GetProperty("Office365_Groups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<Office365_Groups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned even though the navigation above has already been
            // attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the many-to-many collection Office365_Users on the group. It is carried by the join
        /// entity's foreign key whose Office365_GroupGroupId column refers to the group's Id key,
        /// so that foreign key must already exist on joinEntityType when this runs.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Office365_Users",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("Office365_GroupGroupId")! },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id")! })!,
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<Office365User>),
                propertyInfo: typeof(Office365Group).GetProperty("Office365_Users", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Group).GetField("<Office365_Users>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The user side's matching collection is looked up by name, and when it is not found
            // nothing is linked here.
            var runtimeInverseSkipNavigation = targetEntityType.FindSkipNavigation("Office365_InGroup_Groups");
            if (runtimeInverseSkipNavigation != null)
            {
                // Both Inverse properties are set so that each side of the many-to-many pair can
                // reach the other; setting only one would leave the pair one-sided.
                runtimeSkipNavigation.Inverse = runtimeInverseSkipNavigation;
                runtimeInverseSkipNavigation.Inverse = runtimeSkipNavigation;
            }

            // The returned skip navigation is the one counted by skipNavigationCount: 1 in Create.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Applies the relational and SQL Server settings for the whole entity type, separate from
        /// the per-property annotations set in Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema values leave the entity
            // mapped only to the table set below, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "CloudSoftware");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema above, queries and saves target CloudSoftware.O365_GROUPS.
            runtimeEntityType.AddAnnotation("Relational:TableName", "O365_GROUPS");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SQL Server saves for this table skip the OUTPUT clause, so the identity
            // Id generated on insert is read back by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
