/*
 * Describes the Office365Contact entity to Entity Framework Core's runtime model: four columns, an
 * identity primary key, one index and a table in the dbo schema. Create registers the entity type
 * with its properties, key and index. CreateForeignKey1 then ties each contact to an organization
 * and gives the organization a Contacts collection. CreateAnnotations sets the table mapping.
 * Create has to run for this type and the organization type before CreateForeignKey1, which looks
 * up properties and a key that must already exist.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using PrineMex.Domain.Office365;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class Office365ContactEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added here and later: four properties, one key, one unnamed
            // index, and the one foreign key added in CreateForeignKey1. Zero navigations means a
            // contact has no reference back to its organization.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365Contact",
                typeof(Office365Contact),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 4,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // Mapped through the auto-property's backing field. A value of 0 is the sentinel for
            // "not set", so a new contact with ContactId 0 gets its value from the database on
            // insert. Changing the key after it is saved throws.
            var contactId = runtimeEntityType.AddProperty(
                "ContactId",
                typeof(int),
                propertyInfo: typeof(Office365Contact).GetProperty("ContactId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Contact).GetField("<ContactId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            contactId.AddAnnotation("Relational:ColumnName", "ContactId");
            // IdentityColumn makes SQL Server assign ContactId on insert, which matches
            // ValueGenerated.OnAdd above.
            contactId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Not marked nullable, so DisplayName is required, and it is limited to 256
            // characters.
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(Office365Contact).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Contact).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 256);
            displayName.AddAnnotation("Relational:ColumnName", "DisplayName");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike DisplayName, EmailAddress may be null; it has the same 256-character limit.
            var emailAddress = runtimeEntityType.AddProperty(
                "EmailAddress",
                typeof(string),
                propertyInfo: typeof(Office365Contact).GetProperty("EmailAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Contact).GetField("<EmailAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            emailAddress.AddAnnotation("Relational:ColumnName", "EmailAddress");
            emailAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Holds the owning organization's InternalId. Because it is required, 0 only marks it
            // as unset.
            var organizationInternalId = runtimeEntityType.AddProperty(
                "OrganizationInternalId",
                typeof(int),
                propertyInfo: typeof(Office365Contact).GetProperty("OrganizationInternalId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Contact).GetField("<OrganizationInternalId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            organizationInternalId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { contactId });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on the foreign-key column helps lookups of an organization's contacts.
            var index = runtimeEntityType.AddIndex(
                new[] { organizationInternalId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already be built: FindProperty and FindKey look up
        /// OrganizationInternalId here and the principal's key on InternalId.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: every contact must point at an organization, and
            // deleting that organization deletes its contacts too.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OrganizationInternalId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("InternalId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts the navigation on the organization, so
            // Office365Organization.Contacts, a List of contacts, holds every contact whose
            // OrganizationInternalId equals that organization's InternalId.
            var contacts = principalEntityType.AddNavigation("Contacts",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365Contact>),
                propertyInfo: typeof(Office365Organization).GetProperty("Contacts", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<Contacts>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Called after Create; sets table-level mapping rather than per-column settings.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped only to the
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365Contact");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps dbo.Office365Contact an ordinary disk-based SQL Server table.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
