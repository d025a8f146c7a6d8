/*
 * Builds the Entity Framework Core runtime metadata for the SecurityRule entity so the model can
 * be used without being built from configuration at startup. Create registers the entity type with
 * fifteen scalar properties, mostly string columns with explicit names and length limits, plus a
 * primary key on Id and an index on NetworkSecurityGroupAzureObjectId. CreateForeignKey1 then ties
 * that column to the principal entity's Id key and adds the SecurityRuleIds collection navigation
 * on NetworkSecurityGroup. CreateAnnotations maps the type to the SECURITYRULE table in the APP
 * schema. CreateForeignKey1 finds its columns by name, so Create must already have run on the
 * dependent type, and the principal type must already have its key.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using PrineMex.Domain.AzureScanning;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 162

#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and keeps no state, so every call works only on the
    /// RuntimeModel and RuntimeEntityType instances passed in.
    /// </summary>
    [EntityFrameworkInternalAttribute]
    public class SecurityRuleEntityType
    {
        /// <summary>
        /// Adds the properties in alphabetical order of their names, then the key and the index,
        /// and returns the type. It adds no foreign key, because the principal type is needed for
        /// that and is passed to CreateForeignKey1 instead.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's storage ahead of time and must match what is added: 15
            // properties, 1 key and 1 unnamed index below, and 1 foreign key in CreateForeignKey1.
            // sharedClrType false means the SecurityRule class maps to this entity type alone.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.SecurityRule",
                typeof(SecurityRule),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 15,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);
            // Id is declared on AzureBaseType, so the reflection lookups must target that base
            // class: with DeclaredOnly, looking on SecurityRule would return null. With OnAdd and
            // sentinel 0, a new rule whose Id is still 0 gets its value from the database, and
            // Throw rejects any change to Id after it has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureBaseType).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks Id as a SQL Server identity column, so the database assigns the value on
            // insert instead of the client.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Access may be null and is limited to 50 characters. It is stored in the ACCESS
            // column, and the backing field lets EF set the value directly rather than through the
            // property setter.
            var access = runtimeEntityType.AddProperty(
                "Access",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("Access", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<Access>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            access.AddAnnotation("Relational:ColumnName", "ACCESS");
            access.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Has no nullable: true, so, unlike most string columns here, AzureObjectId is
            // required. It is inherited from AzureBaseType and is stored in the
            // NETWORKSECURITYGROUP_ID column with a limit of 500 characters.
            var azureObjectId = runtimeEntityType.AddProperty(
                "AzureObjectId",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("AzureObjectId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<AzureObjectId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 500,
                sentinel: null);
            azureObjectId.AddAnnotation("Relational:ColumnName", "NETWORKSECURITYGROUP_ID");
            azureObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Description is optional and capped at 255 characters.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                sentinel: null);
            description.AddAnnotation("Relational:ColumnName", "DESCRIPTION");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The destination prefix is optional and capped at 100 characters, the same as
            // SourceAddressPrefix further down.
            var destinationAddressPrefix = runtimeEntityType.AddProperty(
                "DestinationAddressPrefix",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("DestinationAddressPrefix", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<DestinationAddressPrefix>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                sentinel: null);
            destinationAddressPrefix.AddAnnotation("Relational:ColumnName", "DESTINATION_ADDRESS_PREFIX");
            destinationAddressPrefix.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // DestinationPortRange allows 255 characters, while SourcePortRange below allows only
            // 100.
            var destinationPortRange = runtimeEntityType.AddProperty(
                "DestinationPortRange",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("DestinationPortRange", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<DestinationPortRange>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                sentinel: null);
            destinationPortRange.AddAnnotation("Relational:ColumnName", "DESTINATION_PORT_RANGE");
            destinationPortRange.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var direction = runtimeEntityType.AddProperty(
                "Direction",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("Direction", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<Direction>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            direction.AddAnnotation("Relational:ColumnName", "DIRECTION");
            direction.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Name comes from AzureBaseType and, like AzureObjectId, is required, because nullable
            // is not set. Its limit is 255 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255,
                sentinel: null);
            name.AddAnnotation("Relational:ColumnName", "NAME");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The int foreign-key value that CreateForeignKey1 links to the principal's Id. It is
            // non-nullable and stored in the NETWORKSECURITYGROUPASSETID column, and a value of 0
            // counts as unset.
            var networkSecurityGroupAzureObjectId = runtimeEntityType.AddProperty(
                "NetworkSecurityGroupAzureObjectId",
                typeof(int),
                propertyInfo: typeof(SecurityRule).GetProperty("NetworkSecurityGroupAzureObjectId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<NetworkSecurityGroupAzureObjectId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            networkSecurityGroupAzureObjectId.AddAnnotation("Relational:ColumnName", "NETWORKSECURITYGROUPASSETID");
            networkSecurityGroupAzureObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Priority gets no Relational:ColumnName annotation, so its column keeps the default
            // name taken from the property, "Priority". Every other mapped property here has an
            // explicit upper-case name.
            var priority = runtimeEntityType.AddProperty(
                "Priority",
                typeof(int),
                propertyInfo: typeof(SecurityRule).GetProperty("Priority", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<Priority>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            priority.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Protocol has the tightest length limit of all the strings here: 20 characters.
            var protocol = runtimeEntityType.AddProperty(
                "Protocol",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("Protocol", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<Protocol>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20,
                sentinel: null);
            protocol.AddAnnotation("Relational:ColumnName", "PROTOCOL");
            protocol.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // ProvisioningState is inherited from AzureBaseType, so its property and field lookups
            // target the base class, as for Id, AzureObjectId and Name.
            var provisioningState = runtimeEntityType.AddProperty(
                "ProvisioningState",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("ProvisioningState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<ProvisioningState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                sentinel: null);
            provisioningState.AddAnnotation("Relational:ColumnName", "PROVISIONING_STATE");
            provisioningState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Like the destination prefix, the source prefix is optional and limited to 100
            // characters.
            var sourceAddressPrefix = runtimeEntityType.AddProperty(
                "SourceAddressPrefix",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("SourceAddressPrefix", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<SourceAddressPrefix>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                sentinel: null);
            sourceAddressPrefix.AddAnnotation("Relational:ColumnName", "SOURCE_ADDRESS_PREFIX");
            sourceAddressPrefix.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // SourcePortRange is optional with 100 characters, unlike DestinationPortRange, which
            // allows 255.
            var sourcePortRange = runtimeEntityType.AddProperty(
                "SourcePortRange",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("SourcePortRange", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<SourcePortRange>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                sentinel: null);
            sourcePortRange.AddAnnotation("Relational:ColumnName", "SOURCE_PORT_RANGE");
            sourcePortRange.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // State is optional and allows up to 255 characters.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(SecurityRule).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityRule).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                sentinel: null);
            state.AddAnnotation("Relational:ColumnName", "STATE");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The single-column key on Id is set as the primary key right away; any later FindKey
            // call on this type for Id resolves to it.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // This unnamed index on the foreign-key column accounts for unnamedIndexCount 1 above
            // and supports looking up the rules of one group.
            var index = runtimeEntityType.AddIndex(
                new[] { networkSecurityGroupAzureObjectId });

            // The returned type still lacks its foreign key and its table annotations;
            // CreateForeignKey1 and CreateAnnotations add them.
            return runtimeEntityType;
        }

        /// <summary>
        /// Resolves the dependent column and the principal key by name, so Create must have run on
        /// declaringEntityType, and principalEntityType must already have a key on its Id property.
        /// required: true means every rule must reference a group, and Cascade deletes a group's
        /// rules along with the group.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkSecurityGroupAzureObjectId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added on the principal only (onDependent: false), as a
            // List<SecurityRule> collection exposed through NetworkSecurityGroup.SecurityRuleIds.
            // No navigation back from SecurityRule is registered here.
            var securityRuleIds = principalEntityType.AddNavigation("SecurityRuleIds",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<SecurityRule>),
                propertyInfo: typeof(NetworkSecurityGroup).GetProperty("SecurityRuleIds", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(NetworkSecurityGroup).GetField("<SecurityRuleIds>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The key is returned to the caller, which is free to use it after the navigation is
            // attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level mapping only. The null function, SQL query and view annotations leave
        /// the type mapped to a plain table rather than to a function, raw query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The APP schema combines with the table name below, so queries address
            // APP.SECURITYRULE.
            runtimeEntityType.AddAnnotation("Relational:Schema", "APP");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SECURITYRULE");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps SECURITYRULE an ordinary table, not a SQL Server temporal table with a
            // history table.
            runtimeEntityType.AddAnnotation("SqlServer:IsTemporal", false);
        }
    }
}
