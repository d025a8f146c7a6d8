/*
 * Registers the LdapConfigurationServer entity in a prebuilt EF Core RuntimeModel. Create adds the
 * entity type with its eight properties, a primary key on ID and an index. CreateForeignKey1 then
 * ties serviceaccount to the LdapConfiguration principal and adds a list navigation on that
 * principal. CreateAnnotations sets the table name and store settings. The methods keep no state
 * of their own and connect only through the RuntimeEntityType objects passed in, with properties
 * found again by name string, so Create must run on both entity types before CreateForeignKey1.
 */
namespace PrineMex.DL.CompiledModels
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq.Expressions;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Threading;
    using global::PrineMex.Domain.ActiveDirectory;
    using global::PrineMex.DL;
    using global::Microsoft.EntityFrameworkCore;
    using global::Microsoft.EntityFrameworkCore.Infrastructure;
    using global::Microsoft.EntityFrameworkCore.Metadata;
    using global::Microsoft.EntityFrameworkCore.Metadata.Internal;
    using global::Microsoft.EntityFrameworkCore.Storage;
    using global::Microsoft.EntityFrameworkCore.Storage.Json;
    using global::Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using global::System.ComponentModel;
    using global::System.Diagnostics.CodeAnalysis;
    using global::Microsoft.EntityFrameworkCore.Migrations;

    [EntityFrameworkInternal]
    public class LdapConfigurationServerEntityType
    {
        /// <summary>
        /// Returns the new entity type with its key and index set but no foreign key yet;
        /// CreateForeignKey1 and CreateAnnotations take this returned object as their entity type
        /// argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added to this type: eight properties, one key on ID, one
            // unnamed index on HeartbeatFailedSinceCount and one foreign key on serviceaccount
            // from CreateForeignKey1. They should be kept in step when properties change.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ActiveDirectory.LdapConfigurationServer",
                typeof(LdapConfigurationServer),
                baseEntityType,
                propertyCount: 8,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on insert, and the sentinel of 0 tells EF that an ID still at 0 is
            // unset. For example, a new server whose ID is 0 is inserted without one and gets the
            // value the database produces. PropertySaveBehavior.Throw makes EF throw if the ID of
            // an already saved row is changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // SQL Server creates ID as an identity column, which is where the generated value set
            // up above comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DateModified is the only nullable value-type property here, so a null DateTime is
            // stored as NULL.
            var dateModified = runtimeEntityType.AddProperty(
                "DateModified",
                typeof(DateTime?),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("DateModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<DateModified>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            // The Cosmos name annotation records a stored name identical to the CLR property name.
            // The SqlServer None annotation, which every non-key property here carries, states
            // that no identity or sequence generates the value.
            dateModified.AddAnnotation("CosmosDB:PropertyName", "DateModified");
            dateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 4000 characters; SSLCertThumbprint below uses the same
            // settings.
            var dNSHostName = runtimeEntityType.AddProperty(
                "DNSHostName",
                typeof(string),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("DNSHostName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<DNSHostName>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4000);
            dNSHostName.AddAnnotation("CosmosDB:PropertyName", "DNSHostName");
            dNSHostName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not nullable, with sentinel 0. It is kept in a variable because the index at the end
            // of Create is built on it.
            var heartbeatFailedSinceCount = runtimeEntityType.AddProperty(
                "HeartbeatFailedSinceCount",
                typeof(int),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("HeartbeatFailedSinceCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<HeartbeatFailedSinceCount>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            heartbeatFailedSinceCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The result is not stored because nothing later in this file refers to
            // heartbeatfailinfo, so its annotation is chained straight onto AddProperty.
            runtimeEntityType.AddProperty(
                "heartbeatfailinfo",
                typeof(int),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("heartbeatfailinfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<heartbeatfailinfo>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sSLCertThumbprint = runtimeEntityType.AddProperty(
                "SSLCertThumbprint",
                typeof(string),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("SSLCertThumbprint", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<SSLCertThumbprint>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4000);
            sSLCertThumbprint.AddAnnotation("CosmosDB:PropertyName", "SSLCertThumbprint");
            sSLCertThumbprint.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // serviceaccount is the foreign key column. CreateForeignKey1 looks it up by this
            // exact name string, so the two must change together.
            runtimeEntityType.AddProperty(
                "serviceaccount",
                typeof(int),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("serviceaccount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<serviceaccount>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SNMPCommunity omits nullable, so unlike the other strings it is required, and it is
            // capped at 60 characters rather than 4000.
            var snmpCommunity = runtimeEntityType.AddProperty(
                "SNMPCommunity",
                typeof(string),
                propertyInfo: typeof(LdapConfigurationServer).GetProperty("SNMPCommunity", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfigurationServer).GetField("<SNMPCommunity>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 60);
            snmpCommunity.AddAnnotation("CosmosDB:PropertyName", "SNMPCommunity");
            snmpCommunity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key must exist before SetPrimaryKey marks it as the entity's identity. The index
            // that follows is not unique, so many servers may share one HeartbeatFailedSinceCount
            // value.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            runtimeEntityType.AddIndex(new[] { heartbeatFailedSinceCount });

            return runtimeEntityType;
        }

        /// <summary>
        /// This links each server's serviceaccount to the principal's primary key on Id. That key
        /// must already be added to the principal before this runs. Cascade deletes a principal's
        /// servers along with it, and required means every server must point at an existing
        /// principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty returns the serviceaccount property added in Create, and FindKey
            // returns the principal key on Id. Setting unique to false lets one LdapConfiguration
            // own many servers, which is why the navigation below is a List.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("serviceaccount") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation sits on the principal, since onDependent is false, so
            // LdapConfiguration.LdapConfigurationServer holds its servers. Setting eagerLoaded to
            // true makes EF load that list whenever an LdapConfiguration is queried. This method
            // adds no navigation on the server side back to its principal.
            var ldapConfigurationServer = principalEntityType.AddNavigation("LdapConfigurationServer",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LdapConfigurationServer>),
                propertyInfo: typeof(LdapConfiguration).GetProperty("LdapConfigurationServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("<LdapConfigurationServer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Rows map to the LdapConfigurationServerTable table with no view. For Cosmos, the
        /// container and partition key names are left null, while "$type" is named as the
        /// discriminator property.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Cosmos:ContainerName", null);
            runtimeEntityType.AddAnnotation("Cosmos:DiscriminatorProperty", "$type");
            runtimeEntityType.AddAnnotation("Cosmos:PartitionKeyPropertyName", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LdapConfigurationServerTable");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UsePropertyAccessMode", false);
        }
    }
}
