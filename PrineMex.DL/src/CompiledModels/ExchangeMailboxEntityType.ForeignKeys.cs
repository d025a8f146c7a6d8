/*
 * Builds Entity Framework Core runtime metadata for the mailbox entity: one method links each
 * mailbox to its Exchange server and gives the server a mailbox collection, the other attaches
 * provider annotations. CreateForeignKey1 looks up existing properties and keys by name, so both
 * entity types must already have an ExchangeServerID property and the principal its key on it.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    public partial class ExchangeMailboxEntityType
    {
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required and non-unique, so each mailbox needs a server and one server can own many
            // mailboxes; Cascade deletes a server's mailboxes along with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeServerID") }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ExchangeServerID") }), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, required: true, unique: false);

            // The navigation sits on the server side (onDependent false) and is read and written
            // through the auto-property backing field because access mode is Field.
            principalEntityType.AddNavigation("ExchangeMailboxes", runtimeForeignKey, onDependent: false, typeof(List<PrineMex.Domain.Exchange.ExchangeMailbox>), propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeServer).GetProperty("ExchangeMailboxes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeServer).GetField("<ExchangeMailboxes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.Field, eagerLoaded: false, lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null values record these annotations as explicitly unset.
            runtimeEntityType.AddAnnotation("Cosmos:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Cosmos:DiscriminatorValue", "ExchangeMailbox");
            runtimeEntityType.AddAnnotation("Cosmos:FunctionName", null);
            runtimeEntityType.AddAnnotation("Cosmos:UseOptimisticConcurrency", "[FDX7SEXGlpI=]");
            runtimeEntityType.AddAnnotation("Relational:ContainerName", null);
            runtimeEntityType.AddAnnotation("Relational:DefaultMappingFragment", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // False keeps the mapped table included in migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
