/*
 * Registers the NotificationUser entity with Entity Framework Core's runtime model for SQL Server,
 * covering its three columns, primary key, index, link to Notification and table mapping. Create
 * builds the entity type and its scalar members. CreateForeignKey1 then looks those members up by
 * name to join them to the Notification entity, so it must run after Create has been called for
 * both entity types. CreateAnnotations adds the relational mapping separately and needs only the
 * entity type that Create returned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class NotificationUserEntityType
    {
        /// <summary>
        /// Registers the entity under its CLR type's full name, optionally beneath baseEntityType,
        /// and returns it so the caller can pass it to CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts match what this type ends up holding: three properties, one
            // navigation (added in CreateForeignKey1), one foreign key, one unnamed index and one
            // key. Keep these numbers in step whenever a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Notifications.NotificationUser",
                typeof(PrineMex.Domain.Notifications.NotificationUser),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database fills Id on insert. Because its sentinel is 0, an Id of 0 is treated as
            // not yet assigned, and PropertySaveBehavior.Throw makes changing it after a save an
            // error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // A seed of 1 and an increment of 1 give the first row Id 1, the second Id 2, and so
            // on.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // NotificationId is never generated, so the caller must set it; CreateForeignKey1
            // later finds it by this exact name and uses it as the foreign-key column.
            var runtimeProperty = runtimeEntityType.AddProperty(
                "NotificationId",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetProperty("NotificationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetField("<NotificationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            runtimeProperty.AddAnnotation("SqlServer:Identity", "0");
            runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UserId is a plain int that the caller sets, with no value generation and no
            // relationship declared for it in this type.
            var userId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetField("<UserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            userId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key. The separate unnamed index on NotificationId speeds
            // up finding the rows that belong to one notification.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            runtimeEntityType.AddIndex(
                new[] { runtimeProperty });

            return runtimeEntityType;
        }

        /// <summary>
        /// Looks up NotificationId on this type and the Id key on the principal by name, so both
        /// Create calls must come first. The link is required, marked as ownership, and cascades
        /// deletes, so removing a Notification also removes its NotificationUser rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("NotificationId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: true);

            // Both ends of the link are eager-loaded, so a query for either side brings the other
            // side along without an explicit Include.
            declaringEntityType.AddNavigation(
                "Notification",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Notifications.Notification),
                propertyInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetProperty("Notification", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Notifications.NotificationUser).GetField("<Notification>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // The principal exposes its dependents as a List, which makes this the collection end
            // of a one-to-many link.
            principalEntityType.AddNavigation(
                "NotificationUsers",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Notifications.NotificationUser>),
                propertyInfo: typeof(PrineMex.Domain.Notifications.Notification).GetProperty("NotificationUsers", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Notifications.Notification).GetField("<NotificationUsers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the NotificationUser table with no schema, view, function or raw SQL,
        /// and keeps the table included in migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NotificationUser");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
