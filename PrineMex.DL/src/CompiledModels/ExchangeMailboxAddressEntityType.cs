/*
 * Describes to Entity Framework Core how ExchangeMailboxAddress objects map to rows of the
 * dbo.ExchangeMailboxAddresses table. Create registers the entity type with its three properties,
 * its primary key and an index. CreateForeignKey1 then ties the ExchangeMailboxId property to the
 * ExchangeMailbox entity's key and gives the mailbox a collection of its addresses.
 * CreateAnnotations sets the table and schema names. CreateForeignKey1 looks up ExchangeMailboxId
 * by name on both entity types, so both must already have been built by their Create methods.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class ExchangeMailboxAddressEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what this method adds: three properties, one
        /// key and one unnamed index, plus the one foreign key added later. A null baseEntityType
        /// means the type has no parent in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeMailboxAddress",
                typeof(ExchangeMailboxAddress),
                baseEntityType,
                propertyCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Sentinel 0 means an Id of 0 counts as unset, so a new row gets its value from the
            // database on insert. The Throw after-save behavior makes any change to the key after
            // saving raise an error.
            var exchangeMailboxAddressId = runtimeEntityType.AddProperty(
                "ExchangeMailboxAddressId",
                typeof(int),
                propertyInfo: typeof(ExchangeMailboxAddress).GetProperty("ExchangeMailboxAddressId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExchangeMailboxAddress).GetField("ExchangeMailboxAddressId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            exchangeMailboxAddressId.AddAnnotation("Relational:ColumnName", "ExchangeMailboxAddressId");
            // IdentityColumn makes SQL Server assign this value as an identity column.
            exchangeMailboxAddressId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var exchangeMailboxAddress = runtimeEntityType.AddProperty(
                "ExchangeMailboxAddressValue",
                typeof(string),
                propertyInfo: typeof(ExchangeMailboxAddress).GetProperty("ExchangeMailboxAddressValue", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExchangeMailboxAddress).GetField("ExchangeMailboxAddressValue", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 256);
            exchangeMailboxAddress.AddAnnotation("Relational:ColumnName", "ExchangeMailboxAddress");
            exchangeMailboxAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the column that CreateForeignKey1 links to the parent mailbox. Unlike the
            // Id, the database does not generate it.
            var exchangeMailboxId = runtimeEntityType.AddProperty(
                "ExchangeMailboxId",
                typeof(int),
                propertyInfo: typeof(ExchangeMailboxAddress).GetProperty("ExchangeMailboxId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExchangeMailboxAddress).GetField("ExchangeMailboxId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: false,
                sentinel: 0);
            exchangeMailboxId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { exchangeMailboxAddressId });
            runtimeEntityType.SetPrimaryKey(key);

            // The index covers the foreign key column that addresses are matched on when looking
            // them up by mailbox.
            var index = runtimeEntityType.AddIndex(
                new[] { exchangeMailboxId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Cascade means deleting a mailbox also deletes its addresses. Required means every
        /// address must belong to a mailbox.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeMailboxId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ExchangeMailboxId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // Only the mailbox side gets a navigation here. PreferField makes EF read and write
            // the _exchangeMailboxAddresses field rather than going through the
            // ExchangeMailboxAddresses property.
            var exchangeMailboxAddresses = principalEntityType.AddNavigation("ExchangeMailboxAddresses",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ExchangeMailboxAddress>),
                typeof(ExchangeMailbox).GetProperty("ExchangeMailboxAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(ExchangeMailbox).GetField("_exchangeMailboxAddresses", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries map the type to a plain table only.
            // The false flag keeps the table included in migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExchangeMailboxAddresses");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
