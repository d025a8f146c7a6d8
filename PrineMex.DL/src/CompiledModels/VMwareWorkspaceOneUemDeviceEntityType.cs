/*
 * Registers the VMwareWorkspaceOneUemDevice entity in an EF Core runtime model for SQL Server. It
 * maps each CLR property to a column of dbo.VMwareWorkspaceOneUemDevices. Create runs first and
 * adds the scalar properties, the primary key on Id and three indexes. CreateForeignKey1,
 * CreateForeignKey2 and CreateForeignKey3 then link the device to Asset, the organization group
 * and the user, and CreateAnnotations binds the table. The foreign key methods find properties and
 * keys by name, so Create must already have run for this type and for each principal type.
 * Reflection ties every scalar property to a public auto-property on the domain class and to its
 * compiler-generated backing field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Runtime metadata for the VMwareWorkspaceOneUemDevice entity. EF Core reads it at startup in
    /// place of building the model from the domain classes and configuration. Every name, type,
    /// length and column here must agree with the domain class and the database schema. A mismatch
    /// only shows up at run time, as a failed property lookup or a SQL error.
    /// </summary>
    [EntityFrameworkInternal]
    public class VMwareWorkspaceOneUemDeviceEntityType
    {
        /// <summary>
        /// Builds the entity's properties, primary key and indexes. Foreign keys and table
        /// annotations are added by the separate methods below. The model calls them after every
        /// entity type they link to exists, because a foreign key needs both the dependent and the
        /// principal type to be registered first.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's internal collections. If a property, navigation,
            // foreign key, index or key is added or removed below, update the matching count as
            // well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice",
                typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice),
                baseEntityType,
                propertyCount: 45,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // The CLR property Id is the primary key. The database assigns it on insert, so a 0
            // (the sentinel) marks an unsaved entity and triggers generation.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The key is stored in a column named DeviceId, not Id. Raw SQL and migrations must
            // use DeviceId.
            id.AddAnnotation("Relational:ColumnName", "DeviceId");
            // An IDENTITY column. afterSaveBehavior Throw above makes EF throw if code changes Id
            // on an entity that is already saved.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AutoId is the dependent side of the one-to-one link to Asset (see
            // CreateForeignKey1). It holds the Asset's Id and is never generated here, so code
            // must set it before saving.
            var autoId = runtimeEntityType.AddProperty(
                "AutoId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("AutoId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<AutoId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Unlike Id, this property keeps its own name as its column name.
            autoId.AddAnnotation("Relational:ColumnName", "AutoId");
            // Strategy None keeps SQL Server from treating this int column as a second identity
            // candidate. The same annotation on every non-key property below serves that purpose.
            autoId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not nullable, unlike most strings here, so a row cannot be saved with a null
            // ActivationDate. The value is kept as text, not as a date type.
            var activationDate = runtimeEntityType.AddProperty(
                "ActivationDate",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("ActivationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<ActivationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            // Column names are spelled out for each property. Renaming the C# property alone
            // leaves this string unchanged, and so leaves unchanged the column EF reads and
            // writes. The property and the column name must be edited together.
            activationDate.AddAnnotation("Relational:ColumnName", "ActivationDate");
            // Together with maxLength 200, this means text longer than 200 characters does not fit
            // and the save fails.
            activationDate.AddAnnotation("Relational:ColumnType", "nvarchar");
            // SQL Server identity applies only to integer columns, so the None strategy has no
            // practical effect on this string column.
            activationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The GetProperty lookup uses DeclaredOnly, so AgentManufacturer must be declared on
            // VMwareWorkspaceOneUemDevice itself. A property moved to a base class is no longer
            // found by this call. As a nullable int with no length or store type, it takes the
            // provider's default int mapping, and a NULL in the column reads back as null rather
            // than 0.
            var agentManufacturer = runtimeEntityType.AddProperty(
                "AgentManufacturer",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("AgentManufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<AgentManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The property and the column share one name here. A migration that renames the column
            // must also change this annotation, or EF will query a column that no longer exists.
            agentManufacturer.AddAnnotation("Relational:ColumnName", "AgentManufacturer");
            agentManufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetTag allows only 20 characters, the shortest string column in this entity.
            var assetTag = runtimeEntityType.AddProperty(
                "AssetTag",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("AssetTag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<AssetTag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            assetTag.AddAnnotation("Relational:ColumnName", "AssetTag");
            // nvarchar stores Unicode text. The 20-character cap from maxLength counts characters,
            // not bytes, so a tag made only of non-ASCII characters has the same 20-character
            // limit as a plain ASCII one.
            assetTag.AddAnnotation("Relational:ColumnType", "nvarchar");
            assetTag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The UUIDs are held as one string in a single 200-character column. The total length
            // of all assigned group values must stay within that limit.
            var assignedGroupUuids = runtimeEntityType.AddProperty(
                "AssignedGroupUuids",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("AssignedGroupUuids", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<AssignedGroupUuids>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            assignedGroupUuids.AddAnnotation("Relational:ColumnName", "AssignedGroupUuids");
            // Because the whole set is stored as one opaque string, the database cannot index,
            // filter or join on a single UUID inside it through this model. Code must split and
            // rebuild the string itself.
            assignedGroupUuids.AddAnnotation("Relational:ColumnType", "nvarchar");
            assignedGroupUuids.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A bool? maps to a nullable bit column on SQL Server, so the column has three states:
            // true, false, or NULL where no value was stored. NULL reads back as null, not as
            // false.
            var compromised = runtimeEntityType.AddProperty(
                "Compromised",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Compromised", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Compromised>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            compromised.AddAnnotation("Relational:ColumnName", "Compromised");
            compromised.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // <Name>k__BackingField is the name the C# compiler gives to an auto-property's hidden
            // field. If ComplianceStatus were turned into a property with an explicitly named
            // field, this GetField call would return null.
            var complianceStatus = runtimeEntityType.AddProperty(
                "ComplianceStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("ComplianceStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<ComplianceStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // This column gets no maxLength and no store type, unlike the capped strings around
            // it. The model puts no length limit on it, and SQL Server's default mapping for such
            // a string is nvarchar(max). No index is declared on it here.
            complianceStatus.AddAnnotation("Relational:ColumnName", "ComplianceStatus");
            complianceStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable with a 200-character cap. An empty string and null are different values
            // here, and EF stores whichever one the code assigns.
            var dataProtectionStatus = runtimeEntityType.AddProperty(
                "DataProtectionStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("DataProtectionStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<DataProtectionStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            dataProtectionStatus.AddAnnotation("Relational:ColumnName", "DataProtectionStatus");
            dataProtectionStatus.AddAnnotation("Relational:ColumnType", "nvarchar");
            dataProtectionStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Enrolled is a non-nullable int. A row always has a value, and 0 is its CLR default.
            var enrolled = runtimeEntityType.AddProperty(
                "Enrolled",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Enrolled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Enrolled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The column is not nullable and nothing generates its value. A device saved without
            // setting Enrolled therefore writes 0, the CLR default, rather than leaving the column
            // empty.
            enrolled.AddAnnotation("Relational:ColumnName", "Enrolled");
            enrolled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastComplianceCheckOn is capped at 50 characters, while the other "...On" text
            // columns allow 200.
            var lastComplianceCheckOn = runtimeEntityType.AddProperty(
                "LastComplianceCheckOn",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("LastComplianceCheckOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<LastComplianceCheckOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            lastComplianceCheckOn.AddAnnotation("Relational:ColumnName", "LastComplianceCheckOn");
            lastComplianceCheckOn.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastComplianceCheckOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastEnrolledOn = runtimeEntityType.AddProperty(
                "LastEnrolledOn",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("LastEnrolledOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<LastEnrolledOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            lastEnrolledOn.AddAnnotation("Relational:ColumnName", "LastEnrolledOn");
            lastEnrolledOn.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastEnrolledOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastReportedComplianceOn is a string in the domain class, so EF applies no date
            // conversion. Whatever text the code assigns, up to 200 characters, is what gets
            // stored and read back.
            var lastReportedComplianceOn = runtimeEntityType.AddProperty(
                "LastReportedComplianceOn",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("LastReportedComplianceOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<LastReportedComplianceOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            lastReportedComplianceOn.AddAnnotation("Relational:ColumnName", "LastReportedComplianceOn");
            lastReportedComplianceOn.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastReportedComplianceOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Managed is a 45-character string, while the neighbouring ManagedBy and ManagedById
            // are nullable bools.
            var managed = runtimeEntityType.AddProperty(
                "Managed",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Managed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Managed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 45);
            // The model constrains Managed only by its 45-character limit. Any text, including an
            // empty string, is stored as given.
            managed.AddAnnotation("Relational:ColumnName", "Managed");
            managed.AddAnnotation("Relational:ColumnType", "nvarchar");
            managed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ManagedBy and ManagedById are both nullable bools stored as bit columns. Neither one
            // takes part in a relationship, so changing them never affects which principal a
            // device belongs to.
            var managedBy = runtimeEntityType.AddProperty(
                "ManagedBy",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("ManagedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<ManagedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            managedBy.AddAnnotation("Relational:ColumnName", "ManagedBy");
            managedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var managedById = runtimeEntityType.AddProperty(
                "ManagedById",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("ManagedById", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<ManagedById>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            managedById.AddAnnotation("Relational:ColumnName", "ManagedById");
            managedById.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name differs from its column, mapped on the next line.
            var managementMode = runtimeEntityType.AddProperty(
                "ManagementMode",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("ManagementMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<ManagementMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // ManagementMode is read from and written to a column named ManagementModeEnabled.
            managementMode.AddAnnotation("Relational:ColumnName", "ManagementModeEnabled");
            managementMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OrganizationGroupId is a plain nullable column. It takes no part in the
            // organization-group relationship, which uses WorkspaceOneUemOrganizationGroupId
            // (column OrganizationGroupAutoId) instead.
            var organizationGroupId = runtimeEntityType.AddProperty(
                "OrganizationGroupId",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("OrganizationGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<OrganizationGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            organizationGroupId.AddAnnotation("Relational:ColumnName", "OrganizationGroupId");
            organizationGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var organizationGroupUuid = runtimeEntityType.AddProperty(
                "OrganizationGroupUuid",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("OrganizationGroupUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<OrganizationGroupUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            organizationGroupUuid.AddAnnotation("Relational:ColumnName", "OrganizationGroupUuid");
            organizationGroupUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like ComplianceStatus, Ownership has no maxLength and no store type, so the model
            // sets no length limit on it. OwnershipId and OwnershipUuid below are separate columns
            // of different types, and nothing here ties their values to this one.
            var ownership = runtimeEntityType.AddProperty(
                "Ownership",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Ownership", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Ownership>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ownership.AddAnnotation("Relational:ColumnName", "Ownership");
            ownership.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ownershipId = runtimeEntityType.AddProperty(
                "OwnershipId",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("OwnershipId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<OwnershipId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ownershipId.AddAnnotation("Relational:ColumnName", "OwnershipId");
            ownershipId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OwnershipUuid is a non-nullable DateTime. Its sentinel, 0001-01-01, is the CLR
            // default.
            var ownershipUuid = runtimeEntityType.AddProperty(
                "OwnershipUuid",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("OwnershipUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<OwnershipUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            ownershipUuid.AddAnnotation("Relational:ColumnName", "OwnershipUuid");
            // SQL Server datetime only holds dates from 1753-01-01 to 9999-12-31, stored in steps
            // of about 3.33 ms. An unset OwnershipUuid (0001-01-01) is therefore outside the
            // column's range, and reads can return a value rounded from what was written, e.g.
            // .001 s becomes .000 s.
            ownershipUuid.AddAnnotation("Relational:ColumnType", "datetime");
            ownershipUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SQL Server datetime stores neither a time zone nor a DateTimeKind. A value read back
            // from this column therefore has DateTimeKind.Unspecified, whatever Kind it had when
            // it was written.
            var performedComplianceCheck = runtimeEntityType.AddProperty(
                "PerformedComplianceCheck",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("PerformedComplianceCheck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<PerformedComplianceCheck>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            performedComplianceCheck.AddAnnotation("Relational:ColumnName", "PerformedComplianceCheck");
            // The datetime rounding described for OwnershipUuid applies to every datetime column
            // below. Null is allowed for these.
            performedComplianceCheck.AddAnnotation("Relational:ColumnType", "datetime");
            performedComplianceCheck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var platform = runtimeEntityType.AddProperty(
                "Platform",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Platform", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Platform>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            platform.AddAnnotation("Relational:ColumnName", "Platform");
            platform.AddAnnotation("Relational:ColumnType", "datetime");
            platform.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable datetime column. When the property is null, EF writes NULL rather
            // than any placeholder date, so the 1753 lower bound of datetime only matters for
            // non-null values.
            var powerState = runtimeEntityType.AddProperty(
                "PowerState",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("PowerState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<PowerState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            powerState.AddAnnotation("Relational:ColumnName", "PowerState");
            powerState.AddAnnotation("Relational:ColumnType", "datetime");
            powerState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var remoteManagementLastQueried = runtimeEntityType.AddProperty(
                "RemoteManagementLastQueried",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementLastQueried", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementLastQueried>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            remoteManagementLastQueried.AddAnnotation("Relational:ColumnName", "RemoteManagementLastQueried");
            // datetime has no offset, so values written from different time zones are stored side
            // by side with no marker of the zone they came from. Any conversion must happen in
            // code before saving.
            remoteManagementLastQueried.AddAnnotation("Relational:ColumnType", "datetime");
            remoteManagementLastQueried.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RemoteManagementSessionActive is stored as text, not as a bool, so any string of up
            // to 200 characters is kept as given. Code reading it must interpret the text itself.
            var remoteManagementSessionActive = runtimeEntityType.AddProperty(
                "RemoteManagementSessionActive",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementSessionActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementSessionActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            remoteManagementSessionActive.AddAnnotation("Relational:ColumnName", "RemoteManagementSessionActive");
            remoteManagementSessionActive.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteManagementSessionActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RemoteManagementSessionId holds at most 50 characters, while the other
            // RemoteManagement text columns allow 200.
            var remoteManagementSessionId = runtimeEntityType.AddProperty(
                "RemoteManagementSessionId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementSessionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementSessionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            remoteManagementSessionId.AddAnnotation("Relational:ColumnName", "RemoteManagementSessionId");
            remoteManagementSessionId.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteManagementSessionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The RemoteManagement text columns from here to RemoteManagementViewerAccessMode all
            // follow one pattern: nullable, at most 200 characters, store type nvarchar. The
            // exception is RemoteManagementSessionId above.
            var remoteManagementStorageProtocol = runtimeEntityType.AddProperty(
                "RemoteManagementStorageProtocol",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementStorageProtocol", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementStorageProtocol>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            remoteManagementStorageProtocol.AddAnnotation("Relational:ColumnName", "RemoteManagementStorageProtocol");
            remoteManagementStorageProtocol.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteManagementStorageProtocol.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var remoteManagementVersion = runtimeEntityType.AddProperty(
                "RemoteManagementVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            remoteManagementVersion.AddAnnotation("Relational:ColumnName", "RemoteManagementVersion");
            remoteManagementVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteManagementVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var remoteManagementViewerAccessMode = runtimeEntityType.AddProperty(
                "RemoteManagementViewerAccessMode",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("RemoteManagementViewerAccessMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<RemoteManagementViewerAccessMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            remoteManagementViewerAccessMode.AddAnnotation("Relational:ColumnName", "RemoteManagementViewerAccessMode");
            remoteManagementViewerAccessMode.AddAnnotation("Relational:ColumnType", "nvarchar");
            remoteManagementViewerAccessMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No index is declared on SerialNumber in this model. The three indexes at the end of
            // Create cover only the foreign key columns, so a lookup by serial number gets no
            // index from this mapping.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<SerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            serialNumber.AddAnnotation("Relational:ColumnName", "SerialNumber");
            serialNumber.AddAnnotation("Relational:ColumnType", "nvarchar");
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SerialNumber and SerialNumberId are separate 200-character columns. Nothing here
            // links or synchronises them.
            var serialNumberId = runtimeEntityType.AddProperty(
                "SerialNumberId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("SerialNumberId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<SerialNumberId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            serialNumberId.AddAnnotation("Relational:ColumnName", "SerialNumberId");
            serialNumberId.AddAnnotation("Relational:ColumnType", "nvarchar");
            serialNumberId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SerialNumberUuid is an int?, so only whole numbers or null can be stored in it,
            // unlike the text columns SerialNumber and SerialNumberId.
            var serialNumberUuid = runtimeEntityType.AddProperty(
                "SerialNumberUuid",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("SerialNumberUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<SerialNumberUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            serialNumberUuid.AddAnnotation("Relational:ColumnName", "SerialNumberUuid");
            serialNumberUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UDID (nvarchar) and UUID (int?) on the next property, and Uuid further down, are
            // three distinct properties and columns. Names that differ only by case must be
            // spelled exactly as shown when looked up.
            var uDID = runtimeEntityType.AddProperty(
                "Udid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Udid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Udid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            // The property is spelled Udid, but the column is UDID. Raw SQL and migrations must
            // use the column spelling, while LINQ queries and FindProperty use the property name.
            uDID.AddAnnotation("Relational:ColumnName", "UDID");
            uDID.AddAnnotation("Relational:ColumnType", "nvarchar");
            uDID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var uUID = runtimeEntityType.AddProperty(
                "UUID",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("UUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<UUID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // An int? column, so null reads back as null. Code must handle a missing value rather
            // than rely on 0.
            uUID.AddAnnotation("Relational:ColumnName", "UUID");
            uUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<UserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            userId.AddAnnotation("Relational:ColumnName", "UserId");
            userId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userUuid = runtimeEntityType.AddProperty(
                "UserUuid",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("UserUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<UserUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            userUuid.AddAnnotation("Relational:ColumnName", "UserUuid");
            userUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Uuid is a 50-character string, distinct from the int? UUID above and from
            // WorkspaceOneUemDeviceUuid below.
            var uuid = runtimeEntityType.AddProperty(
                "Uuid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Uuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Uuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            uuid.AddAnnotation("Relational:ColumnName", "Uuid");
            uuid.AddAnnotation("Relational:ColumnType", "nvarchar");
            uuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WorkspaceId is plain text, not a foreign key. The only relationships on this entity
            // run through AutoId, WorkspaceOneUemOrganizationGroupId and WorkspaceOneUemUserId.
            var workspaceId = runtimeEntityType.AddProperty(
                "WorkspaceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("WorkspaceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<WorkspaceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            workspaceId.AddAnnotation("Relational:ColumnName", "WorkspaceId");
            workspaceId.AddAnnotation("Relational:ColumnType", "nvarchar");
            workspaceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WorkspaceId and WorkspaceName are two independent 200-character columns. Nothing in
            // the model keeps them consistent with each other.
            var workspaceName = runtimeEntityType.AddProperty(
                "WorkspaceName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("WorkspaceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<WorkspaceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            workspaceName.AddAnnotation("Relational:ColumnName", "WorkspaceName");
            workspaceName.AddAnnotation("Relational:ColumnType", "nvarchar");
            workspaceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WorkspaceOneUemDeviceUuid is required (no nullable flag), so every row needs a
            // non-null value of at most 200 characters.
            var workspaceOneUemDeviceUuid = runtimeEntityType.AddProperty(
                "WorkspaceOneUemDeviceUuid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("WorkspaceOneUemDeviceUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<WorkspaceOneUemDeviceUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            workspaceOneUemDeviceUuid.AddAnnotation("Relational:ColumnName", "WorkspaceOneUemDeviceUuid");
            // The column is required and length-capped, but no unique index is declared on it
            // here. The model therefore does not stop two devices from holding the same
            // WorkspaceOneUemDeviceUuid.
            workspaceOneUemDeviceUuid.AddAnnotation("Relational:ColumnType", "nvarchar");
            workspaceOneUemDeviceUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WorkspaceOneUemOrganizationGroupId is the required foreign key to the organization
            // group (CreateForeignKey2). It is a non-nullable int, so every device must belong to
            // a group.
            var workspaceOneUemOrganizationGroupId = runtimeEntityType.AddProperty(
                "WorkspaceOneUemOrganizationGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("WorkspaceOneUemOrganizationGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<WorkspaceOneUemOrganizationGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // This foreign key is stored in the column OrganizationGroupAutoId, not in a column
            // named after the property.
            workspaceOneUemOrganizationGroupId.AddAnnotation("Relational:ColumnName", "OrganizationGroupAutoId");
            // This int column refers to the group's key, but its value is copied from the group
            // and never generated on the device row. The None strategy keeps it from being treated
            // as an identity.
            workspaceOneUemOrganizationGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WorkspaceOneUemUserId is the foreign key to the user (CreateForeignKey3). Being
            // int?, a device may have no user.
            var workspaceOneUemUserId = runtimeEntityType.AddProperty(
                "WorkspaceOneUemUserId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("WorkspaceOneUemUserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<WorkspaceOneUemUserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // This user foreign key is stored in the column UserAutoId.
            workspaceOneUemUserId.AddAnnotation("Relational:ColumnName", "UserAutoId");
            // Because the column is nullable, setting WorkspaceOneUemUserId to null, or clearing
            // the user navigation, removes the link between the device and its user on the next
            // save.
            workspaceOneUemUserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property organizationGroupId starts with a lower-case letter. It is separate
            // from OrganizationGroupId (bool?) above, which is why this variable carries the 0
            // suffix. Each maps to its own column name with matching case.
            var organizationGroupId0 = runtimeEntityType.AddProperty(
                "organizationGroupId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("organizationGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<organizationGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // organizationGroupId is an int? with no relationship attached. Only the properties
            // passed to AddForeignKey in the methods below take part in relationships, so a value
            // here does not load or check any organization group.
            organizationGroupId0.AddAnnotation("Relational:ColumnName", "organizationGroupId");
            organizationGroupId0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone (column DeviceId).
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // SetPrimaryKey takes the key object that AddKey just created, so it has to come after
            // AddKey. A FindKey call on this type with Id, like the ones the methods below make on
            // their principals, resolves to this key.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique indexes on the three foreign key columns support joins and lookups from
            // Asset, organization group and user.
            var index = runtimeEntityType.AddIndex(
                new[] { autoId });

            // index0 covers the organization group foreign key. Loading a group's device
            // collection, which CreateForeignKey2 marks as eager-loaded, filters on this column.
            var index0 = runtimeEntityType.AddIndex(
                new[] { workspaceOneUemOrganizationGroupId });

            // index1 covers the nullable user foreign key and serves the user's eager-loaded
            // device collection from CreateForeignKey3. A non-unique SQL Server index also holds
            // entries for the rows whose user id is NULL.
            var index1 = runtimeEntityType.AddIndex(
                new[] { workspaceOneUemUserId });

            // The returned entity type is what CreateForeignKey1 to CreateForeignKey3 expect as
            // declaringEntityType, and what CreateAnnotations expects as its argument, for the
            // device.
            return runtimeEntityType;
        }

        /// <summary>
        /// One-to-one link from a device to its Asset, through AutoId referencing the Asset's Id.
        /// unique: true allows at most one device per Asset. required: true means a device cannot
        /// exist without one. Cascade deletes the device when its Asset is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey look up names exactly as they were added. Renaming AutoId
            // in Create, or renaming Id on Asset, requires the same change here. FindKey also
            // needs the Asset type's key on Id to exist already, which is why Asset's own Create
            // has to run first.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AutoId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // The Asset navigation exists only on the device side. eagerLoaded makes every device
            // query include its Asset unless the query opts out with IgnoreAutoIncludes.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetProperty("Asset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice).GetField("<Asset>k__BackingField", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // The navigation added above holds this same foreign key object. The method returns
            // the key after the navigation is attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Many devices to one organization group, through WorkspaceOneUemOrganizationGroupId.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientNoAction stops EF from cascading or nulling tracked devices when their group
            // is deleted. The database constraint alone decides whether the delete succeeds.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WorkspaceOneUemOrganizationGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientNoAction,
                required: true);

            // Adds the devices collection to the organization-group side. Because it is
            // eager-loaded, loading a group also loads all of its devices.
            principalEntityType.AddNavigation("VMwareWorkspaceOneUemDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice>),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup).GetProperty("VMwareWorkspaceOneUemDevices", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup).GetField("<VMwareWorkspaceOneUemDevices>k__BackingField", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Auto-includes chain. A query for groups loads their devices through this eager
            // navigation, and each of those devices then loads its Asset through the eager
            // navigation from CreateForeignKey1. Queries on large groups can therefore pull in
            // many rows.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Many devices to one optional user, through the nullable WorkspaceOneUemUserId. No delete
        /// behaviour is passed, so the default of AddForeignKey applies.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // No required or unique argument is passed, so the relationship is optional and
            // many-to-one, which matches WorkspaceOneUemUserId being int?. A device whose user id
            // is null simply has no user.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WorkspaceOneUemUserId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType);

            // This is the user-side devices collection, also eager-loaded. It shares its name with
            // the collection on the organization group, but belongs to a different principal type.
            principalEntityType.AddNavigation("VMwareWorkspaceOneUemDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice>),
                propertyInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("VMwareWorkspaceOneUemDevices", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<VMwareWorkspaceOneUemDevices>k__BackingField", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Both device collections, on the user and on the group, are eager-loaded, and so is
            // each device's Asset. Loading a user therefore also loads that user's devices and
            // their Assets, unless the query uses IgnoreAutoIncludes.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table dbo.VMwareWorkspaceOneUemDevices. The null function, SQL
        /// query and view annotations mean it is bound only to that table, not to a view, function
        /// or raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Generated SQL qualifies the table as [dbo].[VMwareWorkspaceOneUemDevices]. Moving
            // the table to another schema means changing this string as well.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is stored as a fixed string and is not derived from the class name at
            // run time. Renaming the entity class therefore leaves the table name unchanged.
            runtimeEntityType.AddAnnotation("Relational:TableName", "VMwareWorkspaceOneUemDevices");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This SQLite annotation does not affect SQL Server, which is the provider in use
            // here.
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
        }
    }
}
