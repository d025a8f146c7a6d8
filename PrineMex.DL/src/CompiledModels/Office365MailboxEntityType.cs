/*
 * Builds Entity Framework Core runtime metadata for the Office365Mailbox entity and maps it to the
 * SQL Server table Office365_Mailbox. Create registers the ten scalar properties, the primary key
 * on Id and an index on ParentId. CreateForeignKey1 then links ParentId to the Id key of an
 * Office365Organization entity type and adds that type's Mailboxes collection. CreateAnnotations
 * sets the table-level mapping. CreateForeignKey1 looks up ParentId and the principal's Id by
 * name, so it needs Create to have run on this type and the principal type to already have its key
 * on Id.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Office365;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable


namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class Office365MailboxEntityType
    {
        /// <summary>
        /// Returns the entity type after adding it to the model. The counts passed to AddEntityType
        /// must match what is added below: ten AddProperty calls, one AddKey, one unnamed AddIndex,
        /// and the one foreign key that CreateForeignKey1 adds. Navigations stay at zero because
        /// Mailboxes is added to the principal type, not to this one. Adding or removing a property
        /// means updating propertyCount too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // With Snapshot tracking, EF Core finds changes by comparing each tracked entity
            // against a copy of its values taken when it was attached or loaded. PreferField makes
            // EF read and write the backing fields directly, so property setters do not run during
            // materialization.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365Mailbox",
                typeof(Office365Mailbox),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 10,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // A sentinel of 0 means an Id still equal to 0 is treated as unset, so the database
            // generates the value on insert. Once the entity is saved, changing Id throws because
            // afterSaveBehavior is Throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Office365Mailbox).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The value "1, 1" gives the SQL Server IDENTITY column a seed of 1 and an increment
            // of 1, so the first row gets Id 1, the next 2, and so on.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each string property below declares a maxLength and a matching nvarchar column type.
            // If one value is changed, the other must change with it, or validation and the
            // database column will disagree. The strings are nullable, so a null value is stored
            // as NULL.
            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("Country", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("<Country>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            country.AddAnnotation("Relational:ColumnType", "nvarchar(256)");
            country.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var createdDateTime = runtimeEntityType.AddProperty(
                "CreatedDateTime",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("CreatedDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("CreatedDateTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            createdDateTime.AddAnnotation("Relational:ColumnType", "nvarchar(256)");
            createdDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Departments gets 4000 characters, the largest fixed nvarchar length SQL Server
            // allows. A longer limit would need nvarchar(max).
            var departments = runtimeEntityType.AddProperty(
                "Departments",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("Departments", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("<Departments>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 4000);
            departments.AddAnnotation("Relational:ColumnType", "nvarchar(4000)");
            departments.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Mailbox).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            displayName.AddAnnotation("Relational:ColumnType", "nvarchar(256)");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mail = runtimeEntityType.AddProperty(
                "Mail",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("Mail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("Mail", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            mail.AddAnnotation("Relational:ColumnType", "nvarchar(256)");
            mail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ParentId is a non-nullable int, and the foreign key in CreateForeignKey1 is
            // required. A new mailbox left at the sentinel 0 would point to an organization Id of
            // 0, and identity keys seeded at 1 never take that value.
            var parentId = runtimeEntityType.AddProperty(
                "ParentId",
                typeof(int),
                propertyInfo: typeof(Office365Mailbox).GetProperty("ParentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("ParentId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            parentId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State and Title are capped at 100 characters, while the other text columns allow 256
            // or 4000.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("State", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            state.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var title = runtimeEntityType.AddProperty(
                "Title",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("Title", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Mailbox).GetField("Title", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            title.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            title.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(Office365Mailbox).GetProperty("UserPrincipalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Mailbox).GetField("<UserPrincipalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            userPrincipalName.AddAnnotation("Relational:ColumnType", "nvarchar(256)");
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key must be set as primary before CreateForeignKey1 runs for any type that
            // points at this one. FindKey on Id only succeeds once this key exists.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on ParentId backs the foreign key. Lookups of all mailboxes for
            // one organization use it, and so do the cascade deletes.
            var index = runtimeEntityType.AddIndex(
                new[] { parentId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the required foreign key from this type's ParentId to the principal's Id key. It
        /// returns null-free metadata only if Create has already added ParentId here and the
        /// principal type has a key on its Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With Cascade and required set to true, deleting an organization also deletes all of
            // its mailboxes. A mailbox cannot exist without a ParentId pointing to an
            // organization.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // With onDependent false, the navigation belongs to the principal.
            // Office365Organization.Mailboxes becomes a List of mailboxes loaded through this key,
            // and the mailbox itself gets no reference back to its organization.
            principalEntityType.AddNavigation("Mailboxes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365Mailbox>),
                propertyInfo: typeof(Office365Organization).GetProperty("Mailboxes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<Mailboxes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the table-level relational annotations that map the entity to the Office365_Mailbox
        /// table. Apply them to the type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema values mean the entity maps
            // to a table and not to a function, raw query or view. A null Schema leaves the table
            // in the database's default schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365_Mailbox");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not use an OUTPUT clause to read back values such as
            // the generated Id, and uses a different statement pattern instead. SQL Server needs
            // this when a table has triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
