/*
 * Builds the runtime Entity Framework Core metadata for the LinuxUserLogon entity: its table
 * mapping, five scalar properties, primary key, and its relationship to LinuxUser. Create
 * registers the entity type with its properties and key. CreateForeignKey1 then links it to the
 * LinuxUser entity type. CreateAnnotations sets the table and schema. CreateForeignKey1 looks up
 * the "Id" property and key on both entity types, so Create must already have run for
 * LinuxUserLogon and for LinuxUser.
 */
using System;
using System.Reflection;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class LinuxUserLogonEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, then its properties, then the primary key, and
        /// returns the type so the caller can pass it to CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's internal storage and should match what is added. Create
            // adds five properties and one key. CreateForeignKey1 adds the one navigation and one
            // foreign key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxUserLogon",
                typeof(LinuxUserLogon),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // Each property is bound to both its CLR property and its auto-property backing field,
            // so EF can read and write values without going through the setter. With
            // afterSaveBehavior Throw, changing Id on an entity that has already been saved
            // throws. With sentinel 0, an Id of 0 counts as unset.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Strategy None means SQL Server does not generate Id values, so callers must supply
            // Id themselves.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var logonAction = runtimeEntityType.AddProperty(
                "LogonAction",
                typeof(string),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("LogonAction", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<LogonAction>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 45);
            // The column type varchar(45) lines up with maxLength 45 above.
            logonAction.AddAnnotation("Relational:ColumnType", "varchar(45)");
            logonAction.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is DateTime.MinValue, so a LogonDateTime left at its default counts as
            // not set.
            var logonDateTime = runtimeEntityType.AddProperty(
                "LogonDateTime",
                typeof(DateTime),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("LogonDateTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<LogonDateTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            logonDateTime.AddAnnotation("Relational:ColumnType", "DATETIME");
            logonDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is declared nullable with no sentinel, so a null LogoffDateTime is
            // stored as NULL in a nullable DATETIME column.
            var logoffDateTime = runtimeEntityType.AddProperty(
                "LogoffDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("LogoffDateTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<LogoffDateTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            logoffDateTime.AddAnnotation("Relational:ColumnType", "DATETIME");
            logoffDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tty = runtimeEntityType.AddProperty(
                "Tty",
                typeof(string),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("Tty", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<Tty>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 40);
            tty.AddAnnotation("Relational:ColumnType", "varchar(45)");
            tty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id column. It is also the key that CreateForeignKey1
            // looks up on the principal side.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity, the dependent, to the principal type that is passed in, and adds a
        /// navigation on each side. It returns the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key column is the dependent's own Id, pointing at the principal's Id
            // key. Unique and required mean each logon row must match exactly one principal, and
            // no two logon rows can share that Id. Cascade delete removes the logon when its
            // principal is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Id")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // This navigation lives on the dependent side (onDependent: true). It exposes the
            // LinuxUser principal and is not loaded automatically.
            var linuxUser = declaringEntityType.AddNavigation("LinuxUser",
                runtimeForeignKey,
                onDependent: true,
                typeof(LinuxUser),
                propertyInfo: typeof(LinuxUserLogon).GetProperty("LinuxUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUserLogon).GetField("<LinuxUser>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // This is the inverse navigation on LinuxUser, bound to its LinuxUserLogons property.
            // It uses the same foreign key and is also not eagerly loaded.
            var linuxUserLogons = principalEntityType.AddNavigation("LinuxUserLogons",
                runtimeForeignKey,
                onDependent: false,
                typeof(LinuxUserLogon),
                propertyInfo: typeof(LinuxUser).GetProperty("LinuxUserLogons", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<LinuxUserLogons>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table dbo.LinuxUserLogon. The null function, SQL query and view
        /// annotations mean it is not mapped to any of those.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxUserLogon");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlOutputClause", false);
        }
    }
}
