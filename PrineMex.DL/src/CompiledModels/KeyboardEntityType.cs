/*
 * Describes the Keyboard domain entity to Entity Framework Core as runtime metadata: eight scalar
 * properties, their column types, a single-column primary key, and the table it maps to. Create
 * registers the entity type on a RuntimeModel and returns it. For each property it binds the
 * public property and its auto-property backing field, sets nullability, size and value-generation
 * rules, and adds SQL Server column annotations. CreateAnnotations then works on an entity type
 * that is already built, such as the one Create returns, and adds the table-level mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using System;
using System.Reflection;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks this class as EF Core infrastructure rather than an API for
    /// application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class KeyboardEntityType
    {
        /// <summary>
        /// A null baseEntityType leaves Keyboard without a base type. propertyCount 8 and keyCount
        /// 1 match the eight AddProperty calls and the one AddKey call below, so keep them in step
        /// when a member is added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Keyboard.Keyboard",
                typeof(PrineMex.Domain.Keyboard.Keyboard),
                baseEntityType,
                propertyCount: 8,
                keyCount: 1);

            // PreferField makes EF read and write the backing field rather than the setter. With
            // OnAdd and sentinel 0, an Id of 0 counts as unset, so the database supplies the
            // value. Throw makes SaveChanges fail if a saved entity's Id is changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The Id property is stored in a column named KeyboardID rather than Id.
            id.AddAnnotation("Relational:ColumnName", "KeyboardID");
            // IdentityColumn has SQL Server generate the key on insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Code is a non-nullable int with no generation, so the application must set it and 0
            // is saved as an ordinary value.
            var code = runtimeEntityType.AddProperty(
                "Code",
                typeof(int),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("Code", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<Code>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // Each non-key property gets the None strategy, so no identity or sequence is applied
            // to it.
            code.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Height has precision 18 and scale 0, so its column holds no digits after the decimal
            // point.
            var height = runtimeEntityType.AddProperty(
                "Height",
                typeof(decimal?),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("Height", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<Height>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            height.AddAnnotation("Relational:ColumnType", "decimal");
            height.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isEnabled = runtimeEntityType.AddProperty(
                "IsEnabled",
                typeof(bool?),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("IsEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<IsEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            isEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name may be null and is limited to 450 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 450);
            // varchar is a non-Unicode column type, unlike the nvarchar that EF uses by default
            // for strings.
            name.AddAnnotation("Relational:ColumnType", "varchar");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OnAddOrUpdate with Ignore before and after save means EF never writes this value in
            // an INSERT or UPDATE; the database supplies it. default(DateTime) is the sentinel for
            // an unset value.
            var timeChanged = runtimeEntityType.AddProperty(
                "TimeChanged",
                typeof(System.DateTime),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("TimeChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<TimeChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime is SQL Server's older date type and is less precise than .NET DateTime, so
            // values read back may differ slightly from ones set in memory.
            timeChanged.AddAnnotation("Relational:ColumnType", "datetime");
            timeChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // User is a nullable varchar limited to 50 characters.
            var user = runtimeEntityType.AddProperty(
                "User",
                typeof(string),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("User", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<User>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            user.AddAnnotation("Relational:ColumnType", "varchar");
            user.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var width = runtimeEntityType.AddProperty(
                "Width",
                typeof(decimal?),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetProperty("Width", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(PrineMex.Domain.Keyboard.Keyboard).GetField("<Width>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 18,
                scale: 0);
            width.AddAnnotation("Relational:ColumnType", "decimal");
            width.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. AddKey must run before SetPrimaryKey because the key
            // has to exist on the entity type first.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to table dbo.Keyboard. The null function, SQL query and view annotations
        /// mean it is not mapped to any of these.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Keyboard");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, EF reads generated values such as Id and
            // TimeChanged by another statement. SQL Server rejects a plain OUTPUT clause on tables
            // that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
